using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.Media;

namespace Project2
{
public partial class MyForm : Form
	{
	#region - Variable Region

	public string[]			AvailableSerialPorts;
	public EpraModbusClass	EpraModbus;
	public Thread			ModbusThread;
	public SoundPlayer		simpleSound;

	private Label labelGetSetupForStabPrc;
	private Label label14;
	private Label labelGetLampCurrentPrc;
	private Label labelGetLoadPowerPrc;
	private Label label19;
	private ProgressBar progressBarGetLampCurrentPrc;
	private ProgressBar progressBarGetLoadPowerPrc;
	private Label label18;
	private ComboBox cmbCommParity;
	private Label label8;
	private ComboBox cmbCommStopBits;
	private Label label20;
	private ImageList imgLConDisc;
	private Button butOnOffOnline;
	private ImageList imgLOnOff2;
	private Button buttonSetMBAdr100;
	private Label labelStartModeSelector;
	private ImageList imgLLampStartMode;
	private GroupBox groupBoxStartAfterPowerOn;
	private Button butOnOffAfterStart;
	private Label labelSetPowerAfterStart;
	private Label label21;
	private HScrollBar hScrollBarSetPowerAfterStart;
	private NumericUpDown numericUpDownTimeBeforStart;
	private Label label22;
	private TextBox textBoxLogin;
	private GroupBox groupBoxErrorFlags;
	private CheckBox checkBoxErrorF14;
	private CheckBox checkBoxErrorF15;
	private CheckBox checkBoxErrorF13;
	private CheckBox checkBoxErrorF0;
	private CheckBox checkBoxErrorF1;
	private CheckBox checkBoxErrorF2;
	private CheckBox checkBoxErrorF3;
	private CheckBox checkBoxErrorF4;
	private CheckBox checkBoxErrorF5;
	private CheckBox checkBoxErrorF6;
	private CheckBox checkBoxErrorF7;
	private CheckBox checkBoxErrorF8;
	private CheckBox checkBoxErrorF9;
	private CheckBox checkBoxErrorF10;
	private CheckBox checkBoxErrorF11;
	private CheckBox checkBoxErrorF12;
	private Label labelTextFlagError13;
	private Label labelTextFlagError14;
	private Label labelTextFlagError15;
	private Label labelTextFlagError0;
	private Label labelTextFlagError8;
	private Label labelTextFlagError1;
	private Label labelTextFlagError2;
	private Label labelTextFlagError3;
	private Label labelTextFlagError4;
	private Label labelTextFlagError5;
	private Label labelTextFlagError6;
	private Label labelTextFlagError7;
	private Label labelTextFlagError9;
	private Label labelTextFlagError10;
	private Label labelTextFlagError11;
	private Button buttonInputService;
	private ImageList imgLServBut;
	private Button buttonSaveSetting;
	private ImageList imgLSaveBut;
	private GroupBox groupBoxResource;
	private Label labelEPRAResource;
	private Label labelLampResource;
	private Label label24;
	private Label label25;
	private Label labelSoftVer;
	private Label label16;
	private Button button1;
	private PictureBox pictureBox1;
	private GroupBox groupBoxMainLampSetting;
	private Label label17;
	private ComboBox comboBox1;
	private Button buttonApplyTemplate;
	private ImageList imgLOkClose;
	private Button buttonAddTemplate;
	private Button buttonDeleteTemplate;
	private ImageList imgLSlideSwitch;
	private Label label31;
	private NumericUpDown numericUpDownNominalLampPower;
	private NumericUpDown numericUpDownNominalLampCurrent;
	private GroupBox groupBox7;
	private Label labelAttentionOnOffAfterStart;
	private Label label32;
	private Label label37;
	private Label label39;
	private Label labelSwitchEnableProtectionLeakageInLampCable;
	private Label label34;
	private Label label35;
	private Label labelSwitchEnableProtectionLeakageFromLampCable;
	private Label label33;
	private NumericUpDown numericUpDownHeatingCathodesCurrent;
	private Label label23;
	private NumericUpDown numericUpDownHeatingCathodesTime;
	private Label label12;
	private Label labelStabMode1;
	private Label label29;
	private Label label28;
	private Label labelStabModeSelector;
	private GroupBox groupBox4;
	private NumericUpDown numericUpDownHeatingLampPrc;
	private Label label26;
	private Label label27;
	private NumericUpDown numericUpDownHeatingLampTime;
	private GroupBox groupBox2;
	private GroupBox groupBox3;
	private Label label30;
	private ComboBox comboBoxDeviceMBBaudRate;
	private Label label40;
	private Label label44;
	private NumericUpDown numericUpDownDeviceMBAdr;
	private Label label41;
	private ComboBox comboBoxDeviceMBStopBits;
	private ComboBox comboBoxDeviceMBParity;
	private Label label42;
	private NumericUpDown numericUpDownDeviceMBAutoOffTimeIfDisconnected;
	private Label label48;
	private Label labelSwitchDeviceMBAutoOffEnableIfDisconnected;
	private Label label46;
	private Label label47;
	private Label label43;
	private Label label49;
	private CheckBox checkBox1;
	private Label labelServiceModeIndicator;
	private GroupBox groupBoxCalibr;
	private GroupBox groupMaxPoint;
	private Label labelMaxVoltagePoint;
	private Label label50;
	private Label label53;
	private Label label52;
	private NumericUpDown numericUpDownPowerCalibr;
	private Label label51;
	private NumericUpDown numericUpDownLampCurrentCalibr;
	private NumericUpDown numericUpDownVoltageCalibr;
	private CheckBox checkBoxAutoConnect;
	private System.Windows.Forms.Timer timerForDisplay;
	private RichTextBox richTextBoxMBAnRegData;
	private RichTextBox richTextBoxMBHoldRegData;
	private Label labelMaxTemperaturePoint;
	private Label label36;
	private GroupBox groupLeakagePoint;
	private Label labelLeakageInCablePoint;
	private Label label45;
	private Label labelLeakageFromCablePoint;
	private Label label55;
	private Button buttonDeviceMBSetDefaultAdr;
	private CheckBox checkBoxResetLampResource;
	private Button buttonResetLampResource;
	private Button buttonResetMaxPoints;
	private LinkLabel linkLabel1;
	private Button buttonResetCalibrateLampCurrent;
	private Button buttonResetCalibratePower;
	private Button buttonResetCalibrateVoltage;
	private ImageList imageList1;
	private Label label38;
	private Label labelRXTXPackets;
	private Label labelTextFlagError12;
	private ComboBox cmbCommPort;
	private Label label2;
	private ComboBox cmbCommSpeed;
	private Label label3;
	private NumericUpDown numericUpDownMbAdr;
	private ProgressBar progressBarGetSetupForStabPrc;
	private ToolTip toolTip1;
	private ImageList imgLSysState;
	private Label label10;
	private Label label11;
	private GroupBox groupBox1;
	private GroupBox groupBoxSetupSetting;
	private GroupBox groupBoxMonitoring;
	private TableLayoutPanel tableLayoutPanel2;
	private TableLayoutPanel tableLayoutPanel3;
	private Label label5;
	private Label labelSystemState;
	private TableLayoutPanel tableLayoutPanelMonitoring;
	private TextBox textBoxTimeBeforStart;
	private Label label9;
	private Label labelVoltage;
	private TextBox textBoxVoltage;
	private Label labelLoadPower;
	private TextBox textBoxPower;
	private Label labelLampCurrent;
	private TextBox textBoxLampCurrent;
	private Label labelTemperature;
	private TextBox textBoxTemperature;
	private TextBox textBoxUARTErrors;
	private Label label7;
	private TextBox textBoxFreqLamp;
	private Label label6;
	private TextBox textBoxFreqCathodes;
	private Label label4;
	private GroupBox groupBoxControlOnLine;
	private HScrollBar hScrollBarSetPowerOnLine;
	private Label label13;
	private Label labelSetPowerOnLineView;
	private Label labelDeviceName;
	private Label label15;
	private GroupBox groupBoxTypeAndSoftVer;
	private GroupBox groupBoxModbusRegisters;
	private Label labelEPRAStatus;
	private Label labelSoftState;
	private Button buttonConnect;
	private SerialPort serialPort1;
	private Label label1;
	private IContainer components;

	public MyForm()
		{
		//----------------------------------
		ModbusThread = new Thread(ModbusDataExchange);
		simpleSound = new SoundPlayer("C:a.wav"); 


		//----------------------------------
		bool bIsSuccess = false;

		try
			{
			// Требуется для поддержки конструктора Windows Forms
			InitializeComponent();

			EpraModbus					= new EpraModbusClass();
			EpraModbus.NumberOfRetries	= 1;
			EpraModbus.ConnectionTimeout= 500;
			

			timerForDisplay.Interval	= 500;

			if(this.checkBox1.CheckState== CheckState.Checked)
				{
				this.toolTip1.Active		= true;
				}
			else
				{
				this.toolTip1.Active		= false;
				}

			ScanCOMPorts();
			ModbusThread.Start();

			GC.KeepAlive(this);
			bIsSuccess		= true;
			}

		finally
			{
			if(!bIsSuccess)
				{
				base.Dispose(true);
				}
			}
		}

	#endregion

	#region - Display Function Region

	public void DisplayMainScreen()
		{
		DisplayModbusRegisters();
		DisplayStatus();
		DisplayMonitoringData();
		DisplayTypeAndSoftVersion();
		DisplayErrorsFlags();
		DisplayControlOnline();
		DisplayResourceData();
		DisplayServiceButtons();
		DisplaySetupSetting();
		ShowStatusMessage();		
		}

	public void ShowStatusMessage()
		{
		string	s_temp;

		// Добавил, чтобы ошибок не было в строке состояния
		s_temp						= "";

		labelSoftState.Text			= EpraModbus.StatusString;
		labelSoftState.ForeColor	= EpraModbus.StatusColor;

		s_temp						= Convert.ToString(EpraModbus.TXPackets) + "/" + Convert.ToString(EpraModbus.RXPackets);

		labelRXTXPackets.Text		= s_temp;

		GC.KeepAlive(this);
		}

	private void DisplayCOMPortSetting()
		{
		//-------------------------
		if(serialPort1.PortName != "NULL")
			{
			cmbCommSpeed.Text		= Convert.ToString(serialPort1.BaudRate);

			switch(serialPort1.StopBits)
				{
				case StopBits.One :
					cmbCommStopBits.SelectedIndex	= 0;
					break;

				case StopBits.Two :
					cmbCommStopBits.SelectedIndex	= 1;
					break;

				default :
					cmbCommStopBits.SelectedIndex	= -1;
					break;
				}

			switch(serialPort1.Parity)
				{
				case Parity.None :
					cmbCommParity.SelectedIndex		= 0;
					break;

				case Parity.Even :
					cmbCommParity.SelectedIndex		= 1;
					break;

				case Parity.Odd :
					cmbCommParity.SelectedIndex		= 2;
					break;

				default :
					cmbCommParity.SelectedIndex		= -1;
					break;
				}

			buttonConnect.Enabled		= true;
			cmbCommSpeed.Enabled		= true;
			cmbCommStopBits.Enabled		= true;
			cmbCommParity.Enabled		= true;
			}
		else
			{
			buttonConnect.Enabled		= false;
			cmbCommSpeed.Enabled		= false;
			cmbCommSpeed.SelectedIndex	= -1;
			cmbCommStopBits.Enabled		= false;
			cmbCommStopBits.SelectedIndex = -1;
			cmbCommParity.Enabled		= false;
			cmbCommParity.SelectedIndex = -1;
			}
		//-------------------------
		GC.KeepAlive(this);
		}


	private	void DisplayModbusRegisters()
		{
		// Были добавлены настройки для подсветки MB регистров

		string			s_temp		= null;
		int				iRow		= 0;
		string[]		sArrayMessages = null;
		int				iHighlitingStart = -1;
		int				iHighlitingEnd = -1;
		int				iTextPos	= 0;

		int				iC2, iR1;

		sArrayMessages	= new string[50];

		if(EpraModbus.Connected == true)
			{
			groupBoxModbusRegisters.Enabled	= true;
			}
		else
			{
			groupBoxModbusRegisters.Enabled	= false;
			richTextBoxMBAnRegData.Clear();
			richTextBoxMBHoldRegData.Clear();
			}

		if(EpraModbus.bConnectStatus == true)
			{
			// Аналоговые входы

			iRow				= 0;
			iHighlitingStart	= -1;
			iHighlitingEnd		= -1;
			iTextPos			= 0;
			sArrayMessages[iRow] = "Aдрес:" + "  " + "Данные";
			iTextPos += sArrayMessages[iRow].Length+1;

			iRow				++;
			sArrayMessages[iRow] = "--------------------------";
			iTextPos += sArrayMessages[iRow].Length+1;

			iRow				++;

			// Display

			for(iR1 = 0; iR1< 42; ++iR1)
				{
				// Спираем не показываемые регистры
				if(iR1 + 30001	== 30016 ||
					iR1 + 30001	== 30017 ||
					iR1 + 30001	== 30018 ||
					iR1 + 30001	== 30019
					)
					{
					continue;
					}

				if(iR1 + 30001	== 30028 ||
					iR1 + 30001	== 30029 ||
					iR1 + 30001	== 30030
					)
					{
					continue;
					}

				if(iR1 + 30001	== 30032)
					{
					continue;
					}


				bool bIsHiglighted = false;
				// Выбираем диапазон подсвечиваемых MB регистров
				if(EpraModbus.bHighlighting == true)
					{
					if(iR1 + 30001 >= EpraModbus.iHighlighStartAdr &&
						iR1 + 30001 <= EpraModbus.iHighlighEndAdr)
						{
						bIsHiglighted = true;
						if(iHighlitingStart == -1)
							{
							iHighlitingStart = iTextPos;
							}
						}
					else
						{
						if(iHighlitingStart != -1 && iHighlitingEnd == -1)
							{
							iHighlitingEnd = iTextPos;
							}
						}
					}


				sArrayMessages[iRow] = Convert.ToString(iR1 + 30001) + ": ";

				if(bIsHiglighted == false)
					{
					sArrayMessages[iRow] += "   ";
					}

				s_temp = "---";
				if(EpraModbus.bConnectStatus == true && EpraModbus.WorkAnalogInputRegister[iR1] != null)
					{
					s_temp = Convert.ToString(EpraModbus.WorkAnalogInputRegister[iR1]);
					}
				sArrayMessages[iRow] += s_temp;
				iTextPos += sArrayMessages[iRow].Length+1;

				iRow++;
				}

			sArrayMessages[iRow] += "   ";

			richTextBoxMBAnRegData.Lines		= sArrayMessages;

			// Подсвечиваем
			if(iHighlitingStart != -1 && iHighlitingEnd != -1)
				{
				richTextBoxMBAnRegData.Select(iHighlitingStart, iHighlitingEnd - iHighlitingStart);
				System.Drawing.Color colNavy = System.Drawing.Color.Navy;
				richTextBoxMBAnRegData.SelectionColor = colNavy;
				richTextBoxMBAnRegData.SelectionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
				}
			else
				{
				richTextBoxMBAnRegData.Select(0, 0);
				}


			// Холдинг регистры

			sArrayMessages		= new string[50];
			iRow				= 0;


			iHighlitingStart = -1;
			iHighlitingEnd = -1;
			iTextPos			= 0;
			s_temp				= null;
			sArrayMessages[iRow] = "Aдрес:" + "  " + "Данные";
			iTextPos += sArrayMessages[iRow].Length+1;

			iRow				++;
			sArrayMessages[iRow] = "--------------------------";
			iTextPos += sArrayMessages[iRow].Length+1;

			iRow				++;

			// Display
			for(iC2 = 0; iC2< 46; ++iC2)
				{
				// прспускаем регистры не выводимые на экран
				if(iC2 >= 2 && iC2 <= 12)
					{
					continue;
					}

				if(iC2 >= 17 && iC2 <= 18)
					{
					continue;
					}

				if(iC2 == 25)
					{
					continue;
					}

				if(iC2 >= 40 && iC2 <= 41)
					{
					continue;
					}

				// Выбираем диапазон подсвечиваемых MB регистров
				bool bIsHiglighted = false;
				int iRegAdr = iC2 + 40001;
				bIsHiglighted = false;
				if(EpraModbus.bHighlighting == true)
					{
					if(iRegAdr >= EpraModbus.iHighlighStartAdr &&
						iRegAdr <= EpraModbus.iHighlighEndAdr)
						{
						bIsHiglighted = true;
						if(iHighlitingStart == -1)
							{
							iHighlitingStart = iTextPos;
							}
						}
					else
						{
						if(iHighlitingStart != -1 && iHighlitingEnd == -1)
							{
							iHighlitingEnd = iTextPos;
							}
						}
					}


				sArrayMessages[iRow] = Convert.ToString(iC2 + 40001) + ": ";
				if(bIsHiglighted == false)
					{
					sArrayMessages[iRow] += "   ";
					}

				s_temp = "---";
				if(EpraModbus.bConnectStatus == true && EpraModbus.WorkHoldingInputRegister[iC2] != null)
					{
					ushort usValMMIWork;

					usValMMIWork = (ushort)EpraModbus.WorkHoldingInputRegister[iC2];

					// В МЯГКОМ текущий рабочий режим 30345, а в ПЛК также 29298
					// Но выводим 30345 для МЯГКОГО
					if(iRegAdr == 40014 && usValMMIWork == 29298)
						{
						usValMMIWork = 30345;
						}

					s_temp = Convert.ToString(usValMMIWork);
					}

				sArrayMessages[iRow] += s_temp;

				iTextPos += sArrayMessages[iRow].Length+1;

				iRow				++;
				}

			sArrayMessages[iRow] += "  ";

			richTextBoxMBHoldRegData.Lines	= sArrayMessages;

			// Подсвечиваем
			if(iHighlitingStart != -1 && iHighlitingEnd != -1)
				{
				richTextBoxMBHoldRegData.Select(iHighlitingStart, iHighlitingEnd - iHighlitingStart);
				System.Drawing.Color colNavy = System.Drawing.Color.Navy;
				richTextBoxMBHoldRegData.SelectionColor = colNavy;
				richTextBoxMBHoldRegData.SelectionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
				}
			else
				{
				richTextBoxMBHoldRegData.Select(0, 0);
				}
			}

		GC.KeepAlive(this);
		}

	private	void DisplayTypeAndSoftVersion()
		{
		//-------------------------
		if(EpraModbus.Connected == true)
			{
			groupBoxTypeAndSoftVer.Enabled	= true;
			}
		else
			{
			labelDeviceName.Text			= "";
			labelSoftVer.Text				= "";
			groupBoxTypeAndSoftVer.Enabled	= false;
			}

		if(EpraModbus.bConnectStatus == true)
			{
			labelDeviceName.Text			= EpraModbus.sDeviceName;
			labelSoftVer.Text				= EpraModbus.sDeviceSoftVersion;
			}
		else
			{
			labelDeviceName.Text			= "---";
			labelSoftVer.Text				= "---";
			}

		GC.KeepAlive(this);
		}

	#endregion

	#region - Function Region
	//-------------------------------------------------------------------------
	//!!! ДОПОЛНЕНИЕ ДЛЯ СОЕДИНЕНИЯ !!! 
	private void SetTimerSettingsBySpeedConnection(uint baudrate)
		{
		int iSettingTimeout = 500;
		int iSettingTOHoldRegLimitTime = 500;

		switch(baudrate)
			{
			case 1200 :
				iSettingTimeout		= 2500;
				iSettingTOHoldRegLimitTime = 2500;
				break;

			case 2400 :
				iSettingTimeout		= 1250;
				iSettingTOHoldRegLimitTime = 1250;
				break;

			case 4800 :
				iSettingTimeout		= 750;
				iSettingTOHoldRegLimitTime = 750;
				break;
            
			case 9600 :
				iSettingTimeout		= 500;
				iSettingTOHoldRegLimitTime = 500;
				break;

			case 14400 :
				iSettingTimeout		= 500;
				iSettingTOHoldRegLimitTime = 500;
				break;

			case 19200 :
				iSettingTimeout		= 500;
				iSettingTOHoldRegLimitTime = 500;
				break;

			case 28800 :
				iSettingTimeout		= 500;
				iSettingTOHoldRegLimitTime = 500;
				break;

			case 38400 :
				iSettingTimeout		= 250;
				iSettingTOHoldRegLimitTime = 250;
				break;

			case 57600 :
				iSettingTimeout		= 250;
				iSettingTOHoldRegLimitTime = 250;
				break;

			case 76800 :
				iSettingTimeout		= 250;
				iSettingTOHoldRegLimitTime = 250;
				break;

			case 115200 :
				iSettingTimeout		= 250;
				iSettingTOHoldRegLimitTime = 250;
				break;
			}


		EpraModbus.ConnectionTimeout	= iSettingTimeout;

		GC.KeepAlive(this);
		return;
		}
	#endregion
	#region - Dispose Function Region

	//Form overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
		{
		if(disposing)
			{
			if(components != null)
				{
				components.Dispose();
				}
			}

		GC.KeepAlive(this);
		base.Dispose(disposing);
		}
	#endregion
	}

}
