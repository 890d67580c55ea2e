/*
 * Defines numeric Modbus addresses in the 3xxxx and 4xxxx form that EpraModbusClass.GetRegister
 * takes, where 3xxxx addresses index the input register array and 4xxxx addresses index the
 * holding register array, plus a pause wrapper.
 */
using System.Threading;

namespace Project2
{
// Modbus register addresses of the ballast, one constant per value the window shows,
// and the pause used between Modbus exchanges.
static class Module1
	{
	// Input registers (function 04)
	public const int wq	= 30001;
	public const int ux	= 30002;
	public const int vg	= 30003;
	public const int xi	= 30004;
	public const int uj	= 30005;
	public const int wy	= 30006;
	public const int xm	= 30007;
	public const int un	= 30008;
	public const int xu	= 30009;
	public const int xq	= 30010;
	public const int uf	= 30011;
	public const int wi	= 30012;
	public const int wu	= 30013;
	public const int ws	= 30014;
	/// <summary>
	/// No constant covers 30015 to 30019; ReadDeviceData decodes 30016 to 30019 as the
	/// four-register device name text instead.
	/// </summary>
	public const int xk	= 30020;
	public const int vi	= 30021;
	public const int uv	= 30022;
	public const int vm	= 30023;
	public const int vo	= 30024;
	public const int xt	= 30025;
	public const int vy	= 30026;
	public const int ul	= 30027;
	/// <summary>
	/// The gap from 30028 to 30030 is the three-register software version text read by
	/// RegistersToText.
	/// </summary>
	public const int wm	= 30033;
	public const int xa	= 30034;
	public const int wo	= 30035;
	public const int wc	= 30036;

	// Holding registers (function 03)
	public const int ve	= 40001;
	/// <summary>
	/// GetRegister subtracts 40001, so 40002 reads WorkHoldingInputRegister[1]; the highest address
	/// here, 40038, stays inside the 46-element array.
	/// </summary>
	public const int xj	= 40002;
	/// <summary>
	/// This is WorkHoldingInputRegister[13], the element the tests set to 30345 or 29298 to get the
	/// service-mode label.
	/// </summary>
	public const int wg	= 40014;
	public const int xw	= 40015;
	public const int xo	= 40016;
	public const int xc	= 40017;
	public const int vq	= 40020;
	public const int up	= 40021;
	public const int xp	= 40022;
	public const int xv	= 40023;
	public const int xg	= 40024;
	public const int xe	= 40025;
	public const int vs	= 40027;
	public const int xf	= 40028;
	public const int xs	= 40029;
	public const int uh	= 40030;
	public const int vk	= 40031;
	public const int wa	= 40032;
	public const int xh	= 40033;
	public const int we	= 40034;
	public const int uz	= 40035;
	public const int vb	= 40036;
	public const int xd	= 40037;
	public const int wk	= 40038;

	/// <summary>
	/// Blocks whichever thread calls it for the whole time given.
	/// </summary>
	public static void Sleep(int iMilliseconds)
		{
		Thread.Sleep(iMilliseconds);
		}
	}
}
