/*
 * Exercises MyForm through reflection: private fields are fetched by name and private handlers are
 * invoked directly with a null sender, so each test makes the choices and clicks a user would
 * without showing the window. Every test opens the same DevicePort, so parallel runs are turned
 * off. Each test gets a fresh form whose constructor already starts ModbusThread, and Dispose
 * stops that thread before releasing the form. Checks that depend on the poll thread go through
 * WaitFor rather than asserting at once.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Project2.Tests
{
// Drives MyForm as the program joins it: each handler is called as its control calls it.
// Run under stubs/device/run.sh, which links /dev/ttyUSB0 to the ballast stand-in (unit 100).
public class MyFormTests : IDisposable
	{
	const string	DevicePort	= "/dev/ttyUSB0";
	/// <summary>
	/// Only this unit answers; tests use DeviceUnit + 1 to get an address with no reply.
	/// </summary>
	const int		DeviceUnit	= 100;

	readonly MyForm	form		= new MyForm();

	/// <summary>
	/// Join has no timeout, so if the closing handler does not end ModbusThread the test run hangs
	/// here rather than failing.
	/// </summary>
	public void Dispose()
		{
		Handle("MyForm_FormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false));
		form.ModbusThread.Join();
		form.Dispose();
		}

	/// <summary>
	/// A misspelled name makes GetField return null, and the call then throws
	/// NullReferenceException instead of a clear assertion.
	/// </summary>
	T Get<T>(string sName)
		{
		return (T)typeof(MyForm).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

	/// <summary>
	/// Exceptions thrown inside the method reach the test wrapped in TargetInvocationException, and
	/// an overloaded name makes GetMethod throw AmbiguousMatchException.
	/// </summary>
	void Call(string sName, params object[] args)
		{
		typeof(MyForm).GetMethod(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(form, args);
		}

	/// <summary>
	/// The sender is always null, so handlers under test cannot rely on it; omitted arguments
	/// become EventArgs.Empty.
	/// </summary>
	void Handle(string sHandler, EventArgs e = null)
		{
		Call(sHandler, null, e ?? EventArgs.Empty);
		}

	/// <summary>
	/// Up to 100 checks at 100 ms, about ten seconds, then one final check, so a condition that
	/// turns true on the last try still passes.
	/// </summary>
	static void WaitFor(Func<bool> condition)
		{
		for(int i = 0; i < 100 && !condition(); i++)
			{
			Thread.Sleep(100);
			}
		Assert.True(condition());
		}

	/// <summary>
	/// Setting SelectedIndex is followed by the DropDownClosed handler, the one these tests expect
	/// to act on the choice; index -1 clears the selection.
	/// </summary>
	void Choose(string sComboBox, int iIndex)
		{
		Get<ComboBox>(sComboBox).SelectedIndex	= iIndex;
		Handle(sComboBox + "_DropDownClosed");
		}

	/// <summary>
	/// The DropDown handler runs first so the list is filled from AvailableSerialPorts; a port
	/// missing from it gives index -1 from Array.IndexOf, which acts as choosing no port.
	/// </summary>
	void ChoosePort(string sPort)
		{
		Handle("cmbCommPort_DropDown");
		Choose("cmbCommPort", Array.IndexOf(form.AvailableSerialPorts, sPort));
		}

	void Connect(int iUnit)
		{
		ChoosePort(DevicePort);
		// AddressBoxSetsTheUnitIdentifier shows this value reaches EpraModbus.UnitIdentifier as
		// soon as it changes.
		Get<NumericUpDown>("numericUpDownMbAdr").Value	= iUnit;
		Handle("buttonConnect_Click");
		}

	string[] Lines(string sRichTextBox)
		{
		// Redrawing first makes the lines reflect the latest poll instead of waiting for the next
		// timer tick.
		Call("DisplayMainScreen");
		return Get<RichTextBox>(sRichTextBox).Lines;
		}

	[Fact]
	public void StartListsPortsRunsPollingAndTimerAndClosingStopsThePoll()
		{
		ComboBox cmbCommPort	= Get<ComboBox>("cmbCommPort");

		Assert.Contains(DevicePort, form.AvailableSerialPorts);
		Assert.Equal(form.AvailableSerialPorts, cmbCommPort.Items.Cast<string>());
		Assert.Equal(-1, cmbCommPort.SelectedIndex);
		Assert.Equal("NULL", Get<SerialPort>("serialPort1").PortName);
		Assert.False(Get<Button>("buttonConnect").Enabled);
		Assert.False(Get<ComboBox>("cmbCommSpeed").Enabled);
		Assert.True(form.ModbusThread.IsAlive);
		Assert.True(Get<System.Windows.Forms.Timer>("timerForDisplay").Enabled);
		Assert.Equal(500, Get<System.Windows.Forms.Timer>("timerForDisplay").Interval);

		Handle("MyForm_FormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false));
		// Dispose raises the closing handler again later; Join on a thread that has already ended
		// returns at once.
		Assert.True(form.ModbusThread.Join(5000));
		}

	[Fact]
	public void ChoosingAPortEnablesTheLinkAndNoPortDisablesIt()
		{
		ChoosePort(DevicePort);
		Assert.Equal(DevicePort, Get<SerialPort>("serialPort1").PortName);
		Assert.True(Get<Button>("buttonConnect").Enabled);
		Assert.Equal("9600", Get<ComboBox>("cmbCommSpeed").Text);

		// Reopening the list keeps the chosen port.
		Handle("cmbCommPort_DropDown");
		Assert.Equal(DevicePort, Get<ComboBox>("cmbCommPort").Text);

		// Index -1 is how these tests deselect a port.
		Choose("cmbCommPort", -1);
		Assert.Equal("NULL", Get<SerialPort>("serialPort1").PortName);
		Assert.False(Get<Button>("buttonConnect").Enabled);
		Assert.False(Get<ComboBox>("cmbCommParity").Enabled);
		Assert.Equal(-1, Get<ComboBox>("cmbCommStopBits").SelectedIndex);
		}

	[Fact]
	public void LinkSpeedStopBitsAndParityApplyOnlyWithAPort()
		{
		SerialPort serialPort1	= Get<SerialPort>("serialPort1");

		// Without a port every choice is refused: the SerialPort keeps its defaults and the speed
		// box itself is reset to no selection.
		Choose("cmbCommSpeed", 5);
		Choose("cmbCommStopBits", 1);
		Choose("cmbCommParity", 2);
		Assert.Equal(9600, serialPort1.BaudRate);
		Assert.Equal(StopBits.One, serialPort1.StopBits);
		Assert.Equal(Parity.None, serialPort1.Parity);
		Assert.Equal(-1, Get<ComboBox>("cmbCommSpeed").SelectedIndex);

		ChoosePort(DevicePort);
		// An empty speed choice keeps the earlier rate; speed index 5 is expected to mean 19200,
		// stop-bit index 1 Two and parity index 2 Odd.
		Choose("cmbCommSpeed", -1);
		Assert.Equal(9600, serialPort1.BaudRate);
		Choose("cmbCommSpeed", 5);
		Choose("cmbCommStopBits", 1);
		Choose("cmbCommParity", 2);
		Assert.Equal(19200, serialPort1.BaudRate);
		Assert.Equal(StopBits.Two, serialPort1.StopBits);
		Assert.Equal(Parity.Odd, serialPort1.Parity);
		}

	[Fact]
	public void AddressBoxSetsTheUnitIdentifier()
		{
		Get<NumericUpDown>("numericUpDownMbAdr").Value	= 17;
		Assert.Equal(17, form.EpraModbus.UnitIdentifier);
		}

	[Fact]
	public void CheckBoxTurnsTooltipsOffAndOn()
		{
		CheckBox checkBox1	= Get<CheckBox>("checkBox1");

		Assert.True(Get<ToolTip>("toolTip1").Active);
		checkBox1.Checked	= false;
		Assert.False(Get<ToolTip>("toolTip1").Active);
		checkBox1.Checked	= true;
		Assert.True(Get<ToolTip>("toolTip1").Active);
		}

	[Fact]
	public void ConnectPollsTheDeviceAndDisconnectEndsThePoll()
		{
		ChoosePort(DevicePort);
		// Index 7 is expected to yield a 250 ms ConnectionTimeout, the value the timeout table
		// gives for 38400 and 115200 baud.
		Choose("cmbCommSpeed", 7);
		Connect(DeviceUnit);
		WaitFor(() => form.EpraModbus.bConnectStatus);

		Assert.Equal(250, form.EpraModbus.ConnectionTimeout);
		// Index 3 is register 30004 and index 13 is 40014, since GetRegister subtracts 30001 or
		// 40001.
		Assert.Equal(230, form.EpraModbus.WorkAnalogInputRegister[3]);
		Assert.Equal(29298, form.EpraModbus.WorkHoldingInputRegister[13]);
		Assert.Equal("EPRA-250", form.EpraModbus.sDeviceName);
		Assert.Equal("v1.05", form.EpraModbus.sDeviceSoftVersion);
		Assert.True(form.EpraModbus.RXPackets >= 2);
		// ReadDeviceData counts TX before each request and RX after its reply, so with every
		// request answered TX leads RX by at most the one request in flight.
		Assert.True(form.EpraModbus.TXPackets - form.EpraModbus.RXPackets <= 1);
		Assert.Equal(Color.Green, form.EpraModbus.StatusColor);

		// A second press disconnects: Connected is false at once, while bConnectStatus only clears
		// once the poll thread gets there, hence the wait.
		Handle("buttonConnect_Click");
		Assert.False(form.EpraModbus.Connected);
		WaitFor(() => !form.EpraModbus.bConnectStatus);
		}

	[Fact]
	public void WrongAddressGetsNoAnswerAndARedStatus()
		{
		// No reply comes, so the port stays open, each read times out and is retried, and
		// RXPackets stays 0 because it only rises after a reply.
		Connect(DeviceUnit + 1);
		WaitFor(() => form.EpraModbus.StatusColor == Color.Red);

		Assert.True(form.EpraModbus.Connected);
		Assert.False(form.EpraModbus.bConnectStatus);
		Assert.Equal(0u, form.EpraModbus.RXPackets);
		Call("DisplayMainScreen");
		Assert.Equal(Color.Red, Get<Label>("labelSoftState").ForeColor);
		// Dashes are what the window is expected to show for values while bConnectStatus is false.
		Assert.Equal("---", Get<TextBox>("textBoxVoltage").Text);
		}

	[Fact]
	public void PortThatCannotBeOpenedLeavesTheLinkClosedWithAStatus()
		{
		ChoosePort(DevicePort);
		// Renaming the port after choosing it points Connect at a name with no device behind it,
		// so the open is expected to fail.
		Get<SerialPort>("serialPort1").PortName	= "/dev/ttyUSB99";
		Handle("buttonConnect_Click");

		Assert.False(form.EpraModbus.Connected);
		Assert.False(form.EpraModbus.bLockModbus);
		Assert.Contains("/dev/ttyUSB99", form.EpraModbus.StatusString);
		Assert.Equal(Color.Red, form.EpraModbus.StatusColor);
		}

	[Fact]
	public void SetAddress100ReopensAnOpenLinkAndPollingGoesOn()
		{
		ChoosePort(DevicePort);
		Choose("cmbCommStopBits", 1);
		Choose("cmbCommParity", 1);
		Connect(DeviceUnit + 1);

		// Stop bits, parity and unit chosen before are expected not to survive: afterwards the
		// client talks to unit 100 at 9600 baud, one stop bit and no parity.
		Handle("buttonSetMBAdr100_Click");
		Assert.True(form.EpraModbus.Connected);
		Assert.Equal(100, form.EpraModbus.UnitIdentifier);
		Assert.Equal(9600, form.EpraModbus.Baudrate);
		Assert.Equal(StopBits.One, form.EpraModbus.StopBits);
		Assert.Equal(Parity.None, form.EpraModbus.Parity);
		WaitFor(() => form.EpraModbus.bConnectStatus);

		// The adapter is gone: the reopen fails, says so and releases the lock.
		form.EpraModbus.SerialPort	= "/dev/ttyUSB99";
		Handle("buttonSetMBAdr100_Click");
		Assert.False(form.EpraModbus.Connected);
		Assert.False(form.EpraModbus.bLockModbus);
		Assert.Contains("/dev/ttyUSB99", form.EpraModbus.StatusString);
		}

	[Fact]
	public void ConnectionTimeoutFollowsTheLinkSpeed()
		{
		uint[]	uSpeeds		= { 1200, 2400, 4800, 9600, 28800, 38400, 115200, 300 };
		// Timeouts shrink as speed rises but level off at 500 ms from 9600 to 28800 and at 250 ms
		// from 38400; 300 baud, slower than 1200, also gives 500.
		int[]	iTimeouts	= { 2500, 1250, 750, 500, 500, 250, 250, 500 };

		for(int i = 0; i < uSpeeds.Length; i++)
			{
			// The argument is a boxed uint, and reflection does not convert it, so the method's
			// parameter must be uint for Invoke to accept it.
			Call("SetTimerSettingsBySpeedConnection", uSpeeds[i]);
			Assert.Equal(iTimeouts[i], form.EpraModbus.ConnectionTimeout);
			}
		}

	[Fact]
	public void DisplayShowsTheDeviceValuesAndDashesAfterDisconnect()
		{
		Connect(DeviceUnit);
		WaitFor(() => form.EpraModbus.bConnectStatus);

		Assert.Contains("40014:    30345", Lines("richTextBoxMBHoldRegData"));
		Assert.Equal("230", Get<TextBox>("textBoxVoltage").Text);
		// 87 comes from input register 30011, index 10, the element the clamp test sets to 150.
		Assert.Equal(87, Get<ProgressBar>("progressBarGetSetupForStabPrc").Value);
		Assert.True(Get<CheckBox>("checkBoxErrorF1").Checked);
		Assert.True(Get<CheckBox>("checkBoxErrorF5").Checked);
		Assert.False(Get<CheckBox>("checkBoxErrorF0").Checked);
		Assert.Equal("Вкл", Get<Button>("butOnOffOnline").Text);
		Assert.Equal("70000 ч", Get<Label>("labelLampResource").Text);
		Assert.Equal("245 на 1020 ч", Get<Label>("labelMaxVoltagePoint").Text);
		Assert.Equal("Сервисный режим", Get<Label>("labelServiceModeIndicator").Text);
		Assert.True(Get<Button>("buttonSaveSetting").Enabled);
		Assert.Equal(250, Get<NumericUpDown>("numericUpDownNominalLampPower").Value);
		Assert.Equal("9600", Get<ComboBox>("comboBoxDeviceMBBaudRate").Text);
		Assert.Equal("Выкл", Get<Label>("labelSwitchEnableProtectionLeakageInLampCable").Text);

		Handle("buttonConnect_Click");
		WaitFor(() => !form.EpraModbus.bConnectStatus);
		// The register arrays still hold the last poll, since a failed read returns without
		// clearing them, yet the display is expected to blank everything.
		Assert.Empty(Lines("richTextBoxMBHoldRegData"));
		Assert.Equal("---", Get<TextBox>("textBoxVoltage").Text);
		Assert.False(Get<CheckBox>("checkBoxErrorF1").Checked);
		Assert.Equal("---", Get<Label>("labelLampResource").Text);
		Assert.False(Get<GroupBox>("groupBoxMonitoring").Enabled);
		}

	[Fact]
	public void ServiceModeIsOnAt30345Or29298AndPercentsAreClamped()
		{
		int[]	iModes		= { 30345, 29298, 0, 30346 };
		bool[]	bService	= { true, true, false, false };

		// Stopped polling keeps the values set here.
		Handle("MyForm_FormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false));
		form.ModbusThread.Join();
		// Set by hand because the display is expected to show dashes rather than values while it
		// is false.
		form.EpraModbus.bConnectStatus	= true;

		for(int i = 0; i < iModes.Length; i++)
			{
			// Only the exact values 30345 and 29298 count as service mode; 0 and 30346, one above,
			// both read as working mode.
			form.EpraModbus.WorkHoldingInputRegister[13]	= iModes[i];
			Call("DisplayServiceButtons");
			Assert.Equal(bService[i] ? "Сервисный режим" : "Рабочий режим", Get<Label>("labelServiceModeIndicator").Text);
			}

		// 150 exceeds the bar's range: the bar is expected to stop at 100 while the label keeps
		// the raw 150 %.
		form.EpraModbus.WorkAnalogInputRegister[10]	= 150;
		Call("DisplayMonitoringData");
		Assert.Equal(100, Get<ProgressBar>("progressBarGetSetupForStabPrc").Value);
		Assert.Equal("150 %", Get<Label>("labelGetSetupForStabPrc").Text);
		}

	[Fact]
	public void HoverMarksTheRegisterRowAndLeaveClearsIt()
		{
		Connect(DeviceUnit);
		WaitFor(() => form.EpraModbus.bConnectStatus);

		Handle("textBoxVoltage_MouseHover");
		// The hovered value's row, 30004 for the voltage, is expected to lose its padding to a
		// single space after the colon; leaving restores the usual four.
		Assert.Contains("30004: 230", Lines("richTextBoxMBAnRegData"));
		Handle("textBoxVoltage_MouseLeave");
		Assert.Contains("30004:    230", Lines("richTextBoxMBAnRegData"));
		}
	}
}
