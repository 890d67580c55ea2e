using System;
using System.Drawing;
using System.Text;

namespace Project2
{
// The ballast as the window sees it: the Modbus link, the last register values read from the
// device, the status of the exchange and the register range the window highlights.
public class EpraModbusClass : EasyModbus.ModbusClient
	{
	public volatile bool	bLockModbus;
	public bool				bConnectStatus;
	public bool				bHighlighting;
	public int				iHighlighStartAdr;
	public int				iHighlighEndAdr;
	public string			StatusString				= "";
	public Color			StatusColor					= Color.Black;
	public uint				TXPackets;
	public uint				RXPackets;
	public int?[]			WorkAnalogInputRegister		= new int?[42];
	public int?[]			WorkHoldingInputRegister	= new int?[46];
	public string			sDeviceName					= "";
	public string			sDeviceSoftVersion			= "";

	public void Highlight(int iAdr)
		{
		Highlight(iAdr, iAdr);
		}

	public void Highlight(int iStartAdr, int iEndAdr)
		{
		iHighlighStartAdr	= iStartAdr;
		iHighlighEndAdr		= iEndAdr;
		bHighlighting		= true;
		}

	public void UnHighlight()
		{
		bHighlighting		= false;
		}

	// Value of an input (3xxxx) or holding (4xxxx) register from the last poll, 0 if none.
	public int GetRegister(int iAdr)
		{
		if(iAdr >= 40001)
			{
			return WorkHoldingInputRegister[iAdr - 40001] ?? 0;
			}
		return WorkAnalogInputRegister[iAdr - 30001] ?? 0;
		}

	// One poll: reads both register tables and sets the link status from the answers.
	public void ReadDeviceData()
		{
		int[]	iInput, iHolding;

		try
			{
			TXPackets++;
			iInput		= ReadInputRegisters(0, WorkAnalogInputRegister.Length);
			RXPackets++;
			TXPackets++;
			iHolding	= ReadHoldingRegisters(0, WorkHoldingInputRegister.Length);
			RXPackets++;
			}
		catch(Exception ex)
			{
			bConnectStatus	= false;
			StatusString	= "Нет ответа от ЭПРА: " + ex.Message;
			StatusColor		= Color.Red;
			return;
			}

		for(int i = 0; i < iInput.Length; i++)
			{
			WorkAnalogInputRegister[i]	= iInput[i];
			}
		for(int i = 0; i < iHolding.Length; i++)
			{
			WorkHoldingInputRegister[i]	= iHolding[i];
			}

		sDeviceName			= RegistersToText(30016, 4);
		sDeviceSoftVersion	= RegistersToText(30028, 3);
		bConnectStatus		= true;
		StatusString		= "Связь с ЭПРА установлена";
		StatusColor			= Color.Green;
		}

	// ASCII text, two characters a register, high byte first; trailing zero bytes dropped.
	private string RegistersToText(int iStartAdr, int iCount)
		{
		byte[]	bText	= new byte[iCount * 2];

		for(int i = 0; i < iCount; i++)
			{
			bText[2 * i]		= (byte)(GetRegister(iStartAdr + i) >> 8);
			bText[2 * i + 1]	= (byte)GetRegister(iStartAdr + i);
			}
		return Encoding.ASCII.GetString(bText).TrimEnd('\0');
		}
	}
}
