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
	private Font			HighlightFont	= new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point);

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

	#region - Initialize Component Region

	public delegate void InvokeDelegateDisplayMainScreen();

	private void InitializeComponent()
		{
		string[] sSpeeds	= { "1200", "2400", "4800", "9600", "14400", "19200", "28800", "38400", "57600", "76800", "115200" };
		string[] sStopBits	= { "1", "2" };
		string[] sParities	= { "Нет", "Чет", "Нечет" };

		this.components				= new Container();
		this.serialPort1			= new SerialPort(this.components);
		this.serialPort1.PortName	= "NULL";
		this.toolTip1				= new ToolTip(this.components);
		this.timerForDisplay		= new System.Windows.Forms.Timer(this.components);

		this.SuspendLayout();
		this.Text				= "Сервисная программа ЭПРА";
		this.ClientSize			= new Size(1250, 950);
		this.StartPosition		= FormStartPosition.CenterScreen;

		// Подключение
		AddControl(this, this.groupBox1 = new GroupBox(), "Подключение", 8, 8, 300, 250);
		AddControl(this.groupBox1, this.label1 = new Label(), "Порт:", 10, 24, 90, 20);
		AddControl(this.groupBox1, this.cmbCommPort = new ComboBox(), "", 100, 20, 190, 21);
		AddControl(this.groupBox1, this.label2 = new Label(), "Скорость:", 10, 52, 90, 20);
		AddControl(this.groupBox1, this.cmbCommSpeed = new ComboBox(), "", 100, 48, 190, 21);
		AddControl(this.groupBox1, this.label20 = new Label(), "Стоп-биты:", 10, 80, 90, 20);
		AddControl(this.groupBox1, this.cmbCommStopBits = new ComboBox(), "", 100, 76, 190, 21);
		AddControl(this.groupBox1, this.label8 = new Label(), "Чётность:", 10, 108, 90, 20);
		AddControl(this.groupBox1, this.cmbCommParity = new ComboBox(), "", 100, 104, 190, 21);
		AddControl(this.groupBox1, this.label3 = new Label(), "Адрес ЭПРА:", 10, 136, 90, 20);
		AddControl(this.groupBox1, this.numericUpDownMbAdr = new NumericUpDown(), "", 100, 132, 70, 20);
		AddControl(this.groupBox1, this.buttonConnect = new Button(), "Подключить", 10, 162, 135, 28);
		AddControl(this.groupBox1, this.buttonSetMBAdr100 = new Button(), "100 / 9600 / 1 / Нет", 155, 162, 135, 28);
		AddControl(this.groupBox1, this.checkBox1 = new CheckBox(), "Подсказки", 10, 196, 135, 20);
		AddControl(this.groupBox1, this.label38 = new Label(), "TX/RX:", 155, 198, 50, 20);
		AddControl(this.groupBox1, this.labelRXTXPackets = new Label(), "", 205, 198, 85, 20);
		AddControl(this.groupBox1, this.labelEPRAStatus = new Label(), "", 10, 222, 280, 20);

		this.cmbCommSpeed.Items.AddRange(sSpeeds);
		this.cmbCommStopBits.Items.AddRange(sStopBits);
		this.cmbCommParity.Items.AddRange(sParities);
		this.numericUpDownMbAdr.Minimum		= 1;
		this.numericUpDownMbAdr.Maximum		= 247;
		this.checkBox1.Checked				= true;

		this.toolTip1.SetToolTip(this.cmbCommPort, "Последовательный порт");
		this.toolTip1.SetToolTip(this.cmbCommSpeed, "Скорость обмена, бод");
		this.toolTip1.SetToolTip(this.cmbCommStopBits, "Число стоп-битов");
		this.toolTip1.SetToolTip(this.cmbCommParity, "Контроль чётности");
		this.toolTip1.SetToolTip(this.numericUpDownMbAdr, "Адрес ЭПРА в сети Modbus");
		this.toolTip1.SetToolTip(this.buttonConnect, "Подключиться к ЭПРА или отключиться");
		this.toolTip1.SetToolTip(this.buttonSetMBAdr100, "Адрес 100, 9600 бод, 1 стоп-бит, без чётности");

		// Имя и версия
		AddControl(this, this.groupBoxTypeAndSoftVer = new GroupBox(), "Устройство", 8, 266, 300, 72);
		AddControl(this.groupBoxTypeAndSoftVer, this.label15 = new Label(), "Имя:", 10, 22, 90, 20);
		AddControl(this.groupBoxTypeAndSoftVer, this.labelDeviceName = new Label(), "", 100, 22, 190, 20);
		AddControl(this.groupBoxTypeAndSoftVer, this.label16 = new Label(), "Версия ПО:", 10, 44, 90, 20);
		AddControl(this.groupBoxTypeAndSoftVer, this.labelSoftVer = new Label(), "", 100, 44, 190, 20);

		// Регистры
		AddControl(this, this.groupBoxModbusRegisters = new GroupBox(), "Регистры Modbus", 8, 346, 300, 570);
		AddControl(this.groupBoxModbusRegisters, this.richTextBoxMBAnRegData = new RichTextBox(), "", 8, 20, 138, 540);
		AddControl(this.groupBoxModbusRegisters, this.richTextBoxMBHoldRegData = new RichTextBox(), "", 154, 20, 138, 540);

		AddControl(this, this.labelSoftState = new Label(), "", 8, 924, 1234, 20);

		// Мониторинг
		AddControl(this, this.groupBoxMonitoring = new GroupBox(), "Мониторинг", 316, 8, 456, 336);
		AddControl(this.groupBoxMonitoring, this.label5 = new Label(), "Состояние системы:", 10, 24, 200, 20);
		AddControl(this.groupBoxMonitoring, this.labelSystemState = new Label(), "", 220, 24, 100, 20);
		AddControl(this.groupBoxMonitoring, this.labelVoltage = new Label(), "Напряжение, В:", 10, 52, 200, 20);
		AddControl(this.groupBoxMonitoring, this.textBoxVoltage = new TextBox(), "", 220, 50, 100, 20);
		AddControl(this.groupBoxMonitoring, this.labelLoadPower = new Label(), "Мощность, Вт:", 10, 78, 200, 20);
		AddControl(this.groupBoxMonitoring, this.textBoxPower = new TextBox(), "", 220, 76, 100, 20);
		AddControl(this.groupBoxMonitoring, this.labelLampCurrent = new Label(), "Ток лампы, мА:", 10, 104, 200, 20);
		AddControl(this.groupBoxMonitoring, this.textBoxLampCurrent = new TextBox(), "", 220, 102, 100, 20);
		AddControl(this.groupBoxMonitoring, this.labelTemperature = new Label(), "Температура, °C:", 10, 130, 200, 20);
		AddControl(this.groupBoxMonitoring, this.textBoxTemperature = new TextBox(), "", 220, 128, 100, 20);
		AddControl(this.groupBoxMonitoring, this.label6 = new Label(), "Частота лампы, Гц:", 10, 156, 200, 20);
		AddControl(this.groupBoxMonitoring, this.textBoxFreqLamp = new TextBox(), "", 220, 154, 100, 20);
		AddControl(this.groupBoxMonitoring, this.label4 = new Label(), "Частота накала катодов, Гц:", 10, 182, 200, 20);
		AddControl(this.groupBoxMonitoring, this.textBoxFreqCathodes = new TextBox(), "", 220, 180, 100, 20);
		AddControl(this.groupBoxMonitoring, this.label9 = new Label(), "Время до пуска, с:", 10, 208, 200, 20);
		AddControl(this.groupBoxMonitoring, this.textBoxTimeBeforStart = new TextBox(), "", 220, 206, 100, 20);
		AddControl(this.groupBoxMonitoring, this.label7 = new Label(), "Ошибки UART:", 10, 234, 200, 20);
		AddControl(this.groupBoxMonitoring, this.textBoxUARTErrors = new TextBox(), "", 220, 232, 100, 20);
		AddControl(this.groupBoxMonitoring, this.label14 = new Label(), "Готовность к стабилизации:", 10, 262, 200, 20);
		AddControl(this.groupBoxMonitoring, this.progressBarGetSetupForStabPrc = new ProgressBar(), "", 220, 260, 160, 18);
		AddControl(this.groupBoxMonitoring, this.labelGetSetupForStabPrc = new Label(), "", 390, 262, 56, 20);
		AddControl(this.groupBoxMonitoring, this.label18 = new Label(), "Нагрузка по мощности:", 10, 286, 200, 20);
		AddControl(this.groupBoxMonitoring, this.progressBarGetLoadPowerPrc = new ProgressBar(), "", 220, 284, 160, 18);
		AddControl(this.groupBoxMonitoring, this.labelGetLoadPowerPrc = new Label(), "", 390, 286, 56, 20);
		AddControl(this.groupBoxMonitoring, this.label19 = new Label(), "Нагрузка по току лампы:", 10, 310, 200, 20);
		AddControl(this.groupBoxMonitoring, this.progressBarGetLampCurrentPrc = new ProgressBar(), "", 220, 308, 160, 18);
		AddControl(this.groupBoxMonitoring, this.labelGetLampCurrentPrc = new Label(), "", 390, 310, 56, 20);

		// Флаги ошибок
		AddControl(this, this.groupBoxErrorFlags = new GroupBox(), "Флаги ошибок", 316, 352, 456, 120);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF0 = new CheckBox(), "Ошибка 0", 10, 20, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF1 = new CheckBox(), "Ошибка 1", 120, 20, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF2 = new CheckBox(), "Ошибка 2", 230, 20, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF3 = new CheckBox(), "Ошибка 3", 340, 20, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF4 = new CheckBox(), "Ошибка 4", 10, 44, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF5 = new CheckBox(), "Ошибка 5", 120, 44, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF6 = new CheckBox(), "Ошибка 6", 230, 44, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF7 = new CheckBox(), "Ошибка 7", 340, 44, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF8 = new CheckBox(), "Ошибка 8", 10, 68, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF9 = new CheckBox(), "Ошибка 9", 120, 68, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF10 = new CheckBox(), "Ошибка 10", 230, 68, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF11 = new CheckBox(), "Ошибка 11", 340, 68, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF12 = new CheckBox(), "Ошибка 12", 10, 92, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF13 = new CheckBox(), "Ошибка 13", 120, 92, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF14 = new CheckBox(), "Ошибка 14", 230, 92, 105, 20);
		AddControl(this.groupBoxErrorFlags, this.checkBoxErrorF15 = new CheckBox(), "Ошибка 15", 340, 92, 105, 20);

		// Управление в реальном времени
		AddControl(this, this.groupBoxControlOnLine = new GroupBox(), "Управление лампой", 316, 480, 456, 58);
		AddControl(this.groupBoxControlOnLine, this.label13 = new Label(), "Лампа, мощность:", 10, 26, 130, 20);
		AddControl(this.groupBoxControlOnLine, this.butOnOffOnline = new Button(), "", 140, 20, 70, 28);
		AddControl(this.groupBoxControlOnLine, this.hScrollBarSetPowerOnLine = new HScrollBar(), "", 220, 24, 160, 20);
		AddControl(this.groupBoxControlOnLine, this.labelSetPowerOnLineView = new Label(), "", 390, 26, 56, 20);

		// Ресурс и максимальные точки
		AddControl(this, this.groupBoxResource = new GroupBox(), "Ресурс", 316, 546, 456, 280);
		AddControl(this.groupBoxResource, this.label24 = new Label(), "Наработка лампы:", 10, 24, 200, 20);
		AddControl(this.groupBoxResource, this.labelLampResource = new Label(), "", 220, 24, 220, 20);
		AddControl(this.groupBoxResource, this.label25 = new Label(), "Наработка ЭПРА:", 10, 48, 200, 20);
		AddControl(this.groupBoxResource, this.labelEPRAResource = new Label(), "", 220, 48, 220, 20);
		AddControl(this.groupBoxResource, this.buttonResetLampResource = new Button(), "Сбросить ресурс лампы", 10, 74, 210, 28);
		AddControl(this.groupBoxResource, this.buttonResetMaxPoints = new Button(), "Сбросить максимумы", 230, 74, 210, 28);
		AddControl(this.groupBoxResource, this.groupMaxPoint = new GroupBox(), "Максимальные значения", 10, 110, 436, 76);
		AddControl(this.groupMaxPoint, this.label50 = new Label(), "Напряжение:", 10, 22, 150, 20);
		AddControl(this.groupMaxPoint, this.labelMaxVoltagePoint = new Label(), "", 170, 22, 256, 20);
		AddControl(this.groupMaxPoint, this.label36 = new Label(), "Температура:", 10, 46, 150, 20);
		AddControl(this.groupMaxPoint, this.labelMaxTemperaturePoint = new Label(), "", 170, 46, 256, 20);
		AddControl(this.groupBoxResource, this.groupLeakagePoint = new GroupBox(), "Утечки", 10, 194, 436, 76);
		AddControl(this.groupLeakagePoint, this.label45 = new Label(), "Утечка из кабеля:", 10, 22, 150, 20);
		AddControl(this.groupLeakagePoint, this.labelLeakageFromCablePoint = new Label(), "", 170, 22, 256, 20);
		AddControl(this.groupLeakagePoint, this.label55 = new Label(), "Утечка в кабеле:", 10, 46, 150, 20);
		AddControl(this.groupLeakagePoint, this.labelLeakageInCablePoint = new Label(), "", 170, 46, 256, 20);

		// Настройки ЭПРА
		AddControl(this, this.groupBoxSetupSetting = new GroupBox(), "Настройки ЭПРА", 780, 8, 460, 690);
		AddControl(this.groupBoxSetupSetting, this.labelServiceModeIndicator = new Label(), "", 10, 24, 150, 20);
		AddControl(this.groupBoxSetupSetting, this.buttonInputService = new Button(), "Войти в сервис", 170, 18, 150, 28);
		AddControl(this.groupBoxSetupSetting, this.buttonSaveSetting = new Button(), "Сохранить", 330, 18, 120, 28);

		AddControl(this.groupBoxSetupSetting, this.groupBoxStartAfterPowerOn = new GroupBox(), "После включения питания", 10, 54, 440, 136);
		AddControl(this.groupBoxStartAfterPowerOn, this.label32 = new Label(), "Режим пуска:", 10, 24, 220, 20);
		AddControl(this.groupBoxStartAfterPowerOn, this.labelStartModeSelector = new Label(), "", 240, 24, 190, 20);
		AddControl(this.groupBoxStartAfterPowerOn, this.label37 = new Label(), "Включение лампы:", 10, 50, 220, 20);
		AddControl(this.groupBoxStartAfterPowerOn, this.butOnOffAfterStart = new Button(), "", 240, 46, 70, 26);
		AddControl(this.groupBoxStartAfterPowerOn, this.label21 = new Label(), "Мощность, %:", 10, 78, 220, 20);
		AddControl(this.groupBoxStartAfterPowerOn, this.hScrollBarSetPowerAfterStart = new HScrollBar(), "", 240, 78, 130, 20);
		AddControl(this.groupBoxStartAfterPowerOn, this.labelSetPowerAfterStart = new Label(), "", 380, 78, 50, 20);
		AddControl(this.groupBoxStartAfterPowerOn, this.label22 = new Label(), "Время до пуска, с:", 10, 106, 220, 20);
		AddControl(this.groupBoxStartAfterPowerOn, this.numericUpDownTimeBeforStart = new NumericUpDown(), "", 240, 104, 90, 20);

		AddControl(this.groupBoxSetupSetting, this.groupBoxMainLampSetting = new GroupBox(), "Лампа", 10, 196, 440, 262);
		AddControl(this.groupBoxMainLampSetting, this.label31 = new Label(), "Номинальная мощность, Вт:", 10, 26, 220, 20);
		AddControl(this.groupBoxMainLampSetting, this.numericUpDownNominalLampPower = new NumericUpDown(), "", 240, 24, 90, 20);
		AddControl(this.groupBoxMainLampSetting, this.label39 = new Label(), "Номинальный ток, мА:", 10, 52, 220, 20);
		AddControl(this.groupBoxMainLampSetting, this.numericUpDownNominalLampCurrent = new NumericUpDown(), "", 240, 50, 90, 20);
		AddControl(this.groupBoxMainLampSetting, this.label28 = new Label(), "Режим стабилизации:", 10, 78, 220, 20);
		AddControl(this.groupBoxMainLampSetting, this.labelStabModeSelector = new Label(), "", 240, 78, 190, 20);
		AddControl(this.groupBoxMainLampSetting, this.label26 = new Label(), "Прогрев лампы, %:", 10, 104, 220, 20);
		AddControl(this.groupBoxMainLampSetting, this.numericUpDownHeatingLampPrc = new NumericUpDown(), "", 240, 102, 90, 20);
		AddControl(this.groupBoxMainLampSetting, this.label27 = new Label(), "Время прогрева лампы, с:", 10, 130, 220, 20);
		AddControl(this.groupBoxMainLampSetting, this.numericUpDownHeatingLampTime = new NumericUpDown(), "", 240, 128, 90, 20);
		AddControl(this.groupBoxMainLampSetting, this.label33 = new Label(), "Ток накала катодов, мА:", 10, 156, 220, 20);
		AddControl(this.groupBoxMainLampSetting, this.numericUpDownHeatingCathodesCurrent = new NumericUpDown(), "", 240, 154, 90, 20);
		AddControl(this.groupBoxMainLampSetting, this.label23 = new Label(), "Время накала катодов, с:", 10, 182, 220, 20);
		AddControl(this.groupBoxMainLampSetting, this.numericUpDownHeatingCathodesTime = new NumericUpDown(), "", 240, 180, 90, 20);
		AddControl(this.groupBoxMainLampSetting, this.label35 = new Label(), "Защита от утечки из кабеля:", 10, 208, 220, 20);
		AddControl(this.groupBoxMainLampSetting, this.labelSwitchEnableProtectionLeakageFromLampCable = new Label(), "", 240, 208, 90, 20);
		AddControl(this.groupBoxMainLampSetting, this.label34 = new Label(), "Защита от утечки в кабеле:", 10, 234, 220, 20);
		AddControl(this.groupBoxMainLampSetting, this.labelSwitchEnableProtectionLeakageInLampCable = new Label(), "", 240, 234, 90, 20);

		AddControl(this.groupBoxSetupSetting, this.groupBox3 = new GroupBox(), "Modbus ЭПРА", 10, 464, 440, 214);
		AddControl(this.groupBox3, this.label44 = new Label(), "Адрес:", 10, 26, 220, 20);
		AddControl(this.groupBox3, this.numericUpDownDeviceMBAdr = new NumericUpDown(), "", 240, 24, 90, 20);
		AddControl(this.groupBox3, this.label30 = new Label(), "Скорость, бод:", 10, 52, 220, 20);
		AddControl(this.groupBox3, this.comboBoxDeviceMBBaudRate = new ComboBox(), "", 240, 50, 120, 21);
		AddControl(this.groupBox3, this.label41 = new Label(), "Стоп-биты:", 10, 78, 220, 20);
		AddControl(this.groupBox3, this.comboBoxDeviceMBStopBits = new ComboBox(), "", 240, 76, 120, 21);
		AddControl(this.groupBox3, this.label42 = new Label(), "Чётность:", 10, 104, 220, 20);
		AddControl(this.groupBox3, this.comboBoxDeviceMBParity = new ComboBox(), "", 240, 102, 120, 21);
		AddControl(this.groupBox3, this.label48 = new Label(), "Автоотключение без связи, с:", 10, 130, 220, 20);
		AddControl(this.groupBox3, this.numericUpDownDeviceMBAutoOffTimeIfDisconnected = new NumericUpDown(), "", 240, 128, 90, 20);
		AddControl(this.groupBox3, this.label46 = new Label(), "Автоотключение:", 10, 156, 220, 20);
		AddControl(this.groupBox3, this.labelSwitchDeviceMBAutoOffEnableIfDisconnected = new Label(), "", 240, 156, 90, 20);
		AddControl(this.groupBox3, this.buttonDeviceMBSetDefaultAdr = new Button(), "Адрес по умолчанию", 10, 178, 220, 28);

		this.comboBoxDeviceMBBaudRate.Items.AddRange(sSpeeds);
		this.comboBoxDeviceMBStopBits.Items.AddRange(sStopBits);
		this.comboBoxDeviceMBParity.Items.AddRange(sParities);

		foreach(ComboBox comboBox in new ComboBox[] { cmbCommPort, cmbCommSpeed, cmbCommStopBits, cmbCommParity, comboBoxDeviceMBBaudRate, comboBoxDeviceMBStopBits, comboBoxDeviceMBParity })
			{
			comboBox.DropDownStyle	= ComboBoxStyle.DropDownList;
			}

		foreach(NumericUpDown numericUpDown in new NumericUpDown[] { numericUpDownTimeBeforStart, numericUpDownNominalLampPower, numericUpDownNominalLampCurrent, numericUpDownHeatingLampPrc, numericUpDownHeatingLampTime, numericUpDownHeatingCathodesCurrent, numericUpDownHeatingCathodesTime, numericUpDownDeviceMBAdr, numericUpDownDeviceMBAutoOffTimeIfDisconnected })
			{
			numericUpDown.Maximum	= 65535;
			}

		// События
		this.FormClosing							+= new FormClosingEventHandler(this.MyForm_FormClosing);
		this.timerForDisplay.Tick					+= new EventHandler(this.timerForDisplay_Tick);
		this.cmbCommPort.DropDown					+= new EventHandler(this.cmbCommPort_DropDown);
		this.cmbCommPort.DropDownClosed				+= new EventHandler(this.cmbCommPort_DropDownClosed);
		this.cmbCommSpeed.DropDownClosed			+= new EventHandler(this.cmbCommSpeed_DropDownClosed);
		this.cmbCommStopBits.DropDownClosed			+= new EventHandler(this.cmbCommStopBits_DropDownClosed);
		this.cmbCommParity.DropDownClosed			+= new EventHandler(this.cmbCommParity_DropDownClosed);
		this.numericUpDownMbAdr.ValueChanged		+= new EventHandler(this.numericUpDownMbAdr_ValueChanged);
		this.buttonConnect.Click					+= new EventHandler(this.buttonConnect_Click);
		this.buttonSetMBAdr100.Click				+= new EventHandler(this.buttonSetMBAdr100_Click);
		this.checkBox1.CheckedChanged				+= new EventHandler(this.checkBox1_CheckedChanged);
		this.progressBarGetSetupForStabPrc.MouseClick	+= new MouseEventHandler(this.progressBarGetSetupForStabPrc_MouseClick);
		this.comboBoxDeviceMBBaudRate.SelectedIndexChanged	+= new EventHandler(this.comboBoxDeviceMBBaudRate_SelectedIndexChanged);
		this.comboBoxDeviceMBStopBits.SelectedIndexChanged	+= new EventHandler(this.comboBoxDeviceMBStopBits_SelectedIndexChanged);
		this.comboBoxDeviceMBParity.SelectedIndexChanged	+= new EventHandler(this.comboBoxDeviceMBParity_SelectedIndexChanged);

		// Подсветка регистров
		AddHighlight(this.labelSystemState, this.labelSystemState_MouseHover, this.labelSystemState_MouseLeave);
		AddHighlight(this.textBoxVoltage, this.textBoxVoltage_MouseHover, this.textBoxVoltage_MouseLeave);
		AddHighlight(this.textBoxPower, this.textBoxPower_MouseHover, this.textBoxPower_MouseLeave);
		AddHighlight(this.textBoxLampCurrent, this.textBoxLampCurrent_MouseHover, this.textBoxLampCurrent_MouseLeave);
		AddHighlight(this.textBoxTemperature, this.textBoxTemperature_MouseHover, this.textBoxTemperature_MouseLeave);
		AddHighlight(this.textBoxFreqLamp, this.textBoxFreqLamp_MouseHover, this.textBoxFreqLamp_MouseLeave);
		AddHighlight(this.textBoxFreqCathodes, this.textBoxFreqCathodes_MouseHover, this.textBoxFreqCathodes_MouseLeave);
		AddHighlight(this.textBoxTimeBeforStart, this.textBoxTimeBeforStart_MouseHover, this.textBoxTimeBeforStart_MouseLeave);
		AddHighlight(this.textBoxUARTErrors, this.textBoxUARTErrors_MouseHover, this.textBoxUARTErrors_MouseLeave);
		AddHighlight(this.progressBarGetSetupForStabPrc, this.progressBarGetSetupForStabPrc_MouseHover, this.progressBarGetSetupForStabPrc_MouseLeave);
		AddHighlight(this.progressBarGetLoadPowerPrc, this.progressBarGetLoadPowerPrc_MouseHover, this.progressBarGetLoadPowerPrc_MouseLeave);
		AddHighlight(this.progressBarGetLampCurrentPrc, this.progressBarGetLampCurrentPrc_MouseHover, this.progressBarGetLampCurrentPrc_MouseLeave);
		AddHighlight(this.groupBoxErrorFlags, this.groupBoxErrorFlags_MouseHover, this.groupBoxErrorFlags_MouseLeave);
		AddHighlight(this.checkBoxErrorF0, this.checkBoxErrorF0_MouseHover, this.checkBoxErrorF0_MouseLeave);
		AddHighlight(this.checkBoxErrorF1, this.checkBoxErrorF1_MouseHover, this.checkBoxErrorF1_MouseLeave);
		AddHighlight(this.checkBoxErrorF2, this.checkBoxErrorF2_MouseHover, this.checkBoxErrorF2_MouseLeave);
		AddHighlight(this.checkBoxErrorF3, this.checkBoxErrorF3_MouseHover, this.checkBoxErrorF3_MouseLeave);
		AddHighlight(this.checkBoxErrorF4, this.checkBoxErrorF4_MouseHover, this.checkBoxErrorF4_MouseLeave);
		AddHighlight(this.checkBoxErrorF5, this.checkBoxErrorF5_MouseHover, this.checkBoxErrorF5_MouseLeave);
		AddHighlight(this.checkBoxErrorF6, this.checkBoxErrorF6_MouseHover, this.checkBoxErrorF6_MouseLeave);
		AddHighlight(this.checkBoxErrorF7, this.checkBoxErrorF7_MouseHover, this.checkBoxErrorF7_MouseLeave);
		AddHighlight(this.checkBoxErrorF8, this.checkBoxErrorF8_MouseHover, this.checkBoxErrorF8_MouseLeave);
		AddHighlight(this.checkBoxErrorF9, this.checkBoxErrorF9_MouseHover, this.checkBoxErrorF9_MouseLeave);
		AddHighlight(this.checkBoxErrorF10, this.checkBoxErrorF10_MouseHover, this.checkBoxErrorF10_MouseLeave);
		AddHighlight(this.checkBoxErrorF11, this.checkBoxErrorF11_MouseHover, this.checkBoxErrorF11_MouseLeave);
		AddHighlight(this.checkBoxErrorF12, this.checkBoxErrorF12_MouseHover, this.checkBoxErrorF12_MouseLeave);
		AddHighlight(this.checkBoxErrorF13, this.checkBoxErrorF13_MouseHover, this.checkBoxErrorF13_MouseLeave);
		AddHighlight(this.checkBoxErrorF14, this.checkBoxErrorF14_MouseHover, this.checkBoxErrorF14_MouseLeave);
		AddHighlight(this.checkBoxErrorF15, this.checkBoxErrorF15_MouseHover, this.checkBoxErrorF15_MouseLeave);
		AddHighlight(this.butOnOffOnline, this.butOnOffOnline_MouseHover, this.butOnOffOnline_MouseLeave);
		AddHighlight(this.hScrollBarSetPowerOnLine, this.hScrollBarSetPowerOnLine_MouseHover, this.hScrollBarSetPowerOnLine_MouseLeave);
		AddHighlight(this.labelLampResource, this.labelLampResource_MouseHover, this.labelLampResource_MouseLeave);
		AddHighlight(this.labelEPRAResource, this.labelEPRAResource_MouseHover, this.labelEPRAResource_MouseLeave);
		AddHighlight(this.buttonResetLampResource, this.buttonResetLampResource_MouseHover, this.buttonResetLampResource_MouseLeave);
		AddHighlight(this.buttonResetMaxPoints, this.buttonResetMaxPoints_MouseHover, this.buttonResetMaxPoints_MouseLeave);
		AddHighlight(this.labelMaxVoltagePoint, this.labelMaxVoltagePoint_MouseHover, this.labelMaxVoltagePoint_MouseLeave);
		AddHighlight(this.labelMaxTemperaturePoint, this.labelMaxTemperaturePoint_MouseHover, this.labelMaxTemperaturePoint_MouseLeave);
		AddHighlight(this.labelLeakageFromCablePoint, this.labelLeakageFromCablePoint_MouseHover, this.labelLeakageFromCablePoint_MouseLeave);
		AddHighlight(this.labelLeakageInCablePoint, this.labelLeakageInCablePoint_MouseHover, this.labelLeakageInCablePoint_MouseLeave);
		AddHighlight(this.buttonInputService, this.buttonInputService_MouseHover, this.buttonInputService_MouseLeave);
		AddHighlight(this.buttonSaveSetting, this.buttonSaveSetting_MouseHover, this.buttonSaveSetting_MouseLeave);
		AddHighlight(this.labelStartModeSelector, this.labelStartModeSelector_MouseHover, this.labelStartModeSelector_MouseLeave);
		AddHighlight(this.butOnOffAfterStart, this.butOnOffAfterStart_MouseHover, this.butOnOffAfterStart_MouseLeave);
		AddHighlight(this.hScrollBarSetPowerAfterStart, this.hScrollBarSetPowerAfterStart_MouseHover, this.hScrollBarSetPowerAfterStart_MouseLeave);
		AddHighlight(this.numericUpDownTimeBeforStart, this.numericUpDownTimeBeforStart_MouseHover, this.numericUpDownTimeBeforStart_MouseLeave);
		AddHighlight(this.numericUpDownNominalLampPower, this.numericUpDownNominalLampPower_MouseHover, this.numericUpDownNominalLampPower_MouseLeave);
		AddHighlight(this.numericUpDownNominalLampCurrent, this.numericUpDownNominalLampCurrent_MouseHover, this.numericUpDownNominalLampCurrent_MouseLeave);
		AddHighlight(this.labelStabModeSelector, this.labelStabModeSelector_MouseHover, this.labelStabModeSelector_MouseLeave);
		AddHighlight(this.numericUpDownHeatingLampPrc, this.numericUpDownHeatingLampPrc_MouseHover, this.numericUpDownHeatingLampPrc_MouseLeave);
		AddHighlight(this.numericUpDownHeatingLampTime, this.numericUpDownHeatingLampTime_MouseHover, this.numericUpDownHeatingLampTime_MouseLeave);
		AddHighlight(this.numericUpDownHeatingCathodesCurrent, this.numericUpDownHeatingCathodesCurrent_MouseHover, this.numericUpDownHeatingCathodesCurrent_MouseLeave);
		AddHighlight(this.numericUpDownHeatingCathodesTime, this.numericUpDownHeatingCathodesTime_MouseHover, this.numericUpDownHeatingCathodesTime_MouseLeave);
		AddHighlight(this.labelSwitchEnableProtectionLeakageFromLampCable, this.labelSwitchEnableProtectionLeakageFromLampCable_MouseHover, this.labelSwitchEnableProtectionLeakageFromLampCable_MouseLeave);
		AddHighlight(this.labelSwitchEnableProtectionLeakageInLampCable, this.labelSwitchEnableProtectionLeakageInLampCable_MouseHover, this.labelSwitchEnableProtectionLeakageInLampCable_MouseLeave);
		AddHighlight(this.numericUpDownDeviceMBAdr, this.numericUpDownDeviceMBAdr_MouseHover, this.numericUpDownDeviceMBAdr_MouseLeave);
		AddHighlight(this.comboBoxDeviceMBBaudRate, this.comboBoxDeviceMBBaudRate_MouseHover, this.comboBoxDeviceMBBaudRate_MouseLeave);
		AddHighlight(this.comboBoxDeviceMBStopBits, this.comboBoxDeviceMBStopBits_MouseHover, this.comboBoxDeviceMBStopBits_MouseLeave);
		AddHighlight(this.comboBoxDeviceMBParity, this.comboBoxDeviceMBParity_MouseHover, this.comboBoxDeviceMBParity_MouseLeave);
		AddHighlight(this.numericUpDownDeviceMBAutoOffTimeIfDisconnected, this.numericUpDownDeviceMBAutoOffTimeIfDisconnected_MouseHover, this.numericUpDownDeviceMBAutoOffTimeIfDisconnected_MouseLeave);
		AddHighlight(this.labelSwitchDeviceMBAutoOffEnableIfDisconnected, this.labelSwitchDeviceMBAutoOffEnableIfDisconnected_MouseHover, this.labelSwitchDeviceMBAutoOffEnableIfDisconnected_MouseLeave);
		AddHighlight(this.buttonDeviceMBSetDefaultAdr, this.buttonDeviceMBSetDefaultAdr_MouseHover, this.buttonDeviceMBSetDefaultAdr_MouseLeave);

		this.timerForDisplay.Enabled	= true;
		this.ResumeLayout(false);

		DisplayCOMPortSetting();
		}

	private void AddControl(Control parent, Control control, string text, int x, int y, int width, int height)
		{
		control.Text		= text;
		control.Location	= new Point(x, y);
		control.Size		= new Size(width, height);
		parent.Controls.Add(control);
		}

	private void AddHighlight(Control control, EventHandler hover, EventHandler leave)
		{
		control.MouseHover	+= hover;
		control.MouseLeave	+= leave;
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

			if(iHighlitingStart != -1 && iHighlitingEnd == -1)
				{
				iHighlitingEnd = iTextPos;
				}

			sArrayMessages[iRow] += "   ";

			// Mono's Lines setter fails on null lines: unused rows go in empty
			richTextBoxMBAnRegData.Lines		= Array.ConvertAll(sArrayMessages, sLine => sLine ?? "");

			// Подсвечиваем
			if(iHighlitingStart != -1 && iHighlitingEnd != -1)
				{
				richTextBoxMBAnRegData.Select(iHighlitingStart, iHighlitingEnd - iHighlitingStart);
				richTextBoxMBAnRegData.SelectionColor = Color.Navy;
				richTextBoxMBAnRegData.SelectionFont = HighlightFont;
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
					if(iRegAdr == Module1.wg && usValMMIWork == 29298)
						{
						usValMMIWork = 30345;
						}

					s_temp = Convert.ToString(usValMMIWork);
					}

				sArrayMessages[iRow] += s_temp;

				iTextPos += sArrayMessages[iRow].Length+1;

				iRow				++;
				}

			if(iHighlitingStart != -1 && iHighlitingEnd == -1)
				{
				iHighlitingEnd = iTextPos;
				}

			sArrayMessages[iRow] += "  ";

			richTextBoxMBHoldRegData.Lines	= Array.ConvertAll(sArrayMessages, sLine => sLine ?? "");

			// Подсвечиваем
			if(iHighlitingStart != -1 && iHighlitingEnd != -1)
				{
				richTextBoxMBHoldRegData.Select(iHighlitingStart, iHighlitingEnd - iHighlitingStart);
				richTextBoxMBHoldRegData.SelectionColor = Color.Navy;
				richTextBoxMBHoldRegData.SelectionFont = HighlightFont;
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


	private	void DisplayStatus()
		{
		if(EpraModbus.Connected == true)
			{
			buttonConnect.Text			= "Отключить";
			}
		else
			{
			buttonConnect.Text			= "Подключить";
			}

		if(EpraModbus.bConnectStatus == true)
			{
			labelEPRAStatus.Text		= "ЭПРА на связи";
			labelEPRAStatus.ForeColor	= Color.Green;
			}
		else
			{
			labelEPRAStatus.Text		= "Нет связи с ЭПРА";
			labelEPRAStatus.ForeColor	= Color.Red;
			}

		labelSystemState.Text			= RegisterText(Module1.wq, "");

		GC.KeepAlive(this);
		}

	private	void DisplayMonitoringData()
		{
		groupBoxMonitoring.Enabled				= EpraModbus.Connected;

		textBoxVoltage.Text						= RegisterText(Module1.xi, "");
		textBoxPower.Text						= RegisterText(Module1.uj, "");
		textBoxLampCurrent.Text					= RegisterText(Module1.wy, "");
		textBoxTemperature.Text					= RegisterText(Module1.xm, "");
		textBoxFreqLamp.Text					= RegisterText(Module1.un, "");
		textBoxFreqCathodes.Text				= RegisterText(Module1.xu, "");
		textBoxTimeBeforStart.Text				= RegisterText(Module1.xq, "");
		textBoxUARTErrors.Text					= RegisterText(Module1.ws, "");

		progressBarGetSetupForStabPrc.Value		= PercentValue(Module1.uf);
		labelGetSetupForStabPrc.Text			= RegisterText(Module1.uf, " %");
		progressBarGetLoadPowerPrc.Value		= PercentValue(Module1.wi);
		labelGetLoadPowerPrc.Text				= RegisterText(Module1.wi, " %");
		progressBarGetLampCurrentPrc.Value		= PercentValue(Module1.wu);
		labelGetLampCurrentPrc.Text				= RegisterText(Module1.wu, " %");

		GC.KeepAlive(this);
		}

	private	void DisplayErrorsFlags()
		{
		CheckBox[]	checkBoxErrors	= { checkBoxErrorF0, checkBoxErrorF1, checkBoxErrorF2, checkBoxErrorF3,
										checkBoxErrorF4, checkBoxErrorF5, checkBoxErrorF6, checkBoxErrorF7,
										checkBoxErrorF8, checkBoxErrorF9, checkBoxErrorF10, checkBoxErrorF11,
										checkBoxErrorF12, checkBoxErrorF13, checkBoxErrorF14, checkBoxErrorF15 };
		int			iFlags			= 0;

		groupBoxErrorFlags.Enabled	= EpraModbus.Connected;

		if(EpraModbus.bConnectStatus == true)
			{
			iFlags					= EpraModbus.GetRegister(Module1.ux);
			}

		for(int iBit = 0; iBit < checkBoxErrors.Length; iBit++)
			{
			checkBoxErrors[iBit].Checked	= ((iFlags >> iBit) & 1) != 0;
			}

		GC.KeepAlive(this);
		}

	private	void DisplayControlOnline()
		{
		groupBoxControlOnLine.Enabled		= EpraModbus.Connected;

		butOnOffOnline.Text					= SwitchText(Module1.ve);
		hScrollBarSetPowerOnLine.Value		= PercentValue(Module1.xj);
		labelSetPowerOnLineView.Text		= RegisterText(Module1.xj, " %");

		GC.KeepAlive(this);
		}

	private	void DisplayResourceData()
		{
		groupBoxResource.Enabled			= EpraModbus.Connected;

		labelLampResource.Text				= HoursText(Module1.xk, Module1.vi);
		labelEPRAResource.Text				= HoursText(Module1.uv, Module1.vm);
		labelMaxVoltagePoint.Text			= PointText(Module1.vo, Module1.xt);
		labelMaxTemperaturePoint.Text		= PointText(Module1.vy, Module1.ul);
		labelLeakageFromCablePoint.Text		= PointText(Module1.wm, Module1.xa);
		labelLeakageInCablePoint.Text		= PointText(Module1.wo, Module1.wc);

		GC.KeepAlive(this);
		}

	private	void DisplayServiceButtons()
		{
		int		iServiceMode	= EpraModbus.GetRegister(Module1.wg);
		bool	bServiceMode	= EpraModbus.bConnectStatus == true && (iServiceMode == 30345 || iServiceMode == 29298);

		groupBoxSetupSetting.Enabled		= EpraModbus.Connected;
		buttonSaveSetting.Enabled			= bServiceMode;

		if(EpraModbus.bConnectStatus == false)
			{
			labelServiceModeIndicator.Text	= "---";
			}
		else if(bServiceMode == true)
			{
			labelServiceModeIndicator.Text	= "Сервисный режим";
			}
		else
			{
			labelServiceModeIndicator.Text	= "Рабочий режим";
			}

		if(bServiceMode == true)
			{
			buttonInputService.Text			= "Выйти из сервиса";
			}
		else
			{
			buttonInputService.Text			= "Войти в сервис";
			}

		GC.KeepAlive(this);
		}

	private	void DisplaySetupSetting()
		{
		labelStartModeSelector.Text			= RegisterText(Module1.vq, "");
		butOnOffAfterStart.Text				= SwitchText(Module1.up);
		hScrollBarSetPowerAfterStart.Value	= PercentValue(Module1.xp);
		labelSetPowerAfterStart.Text		= RegisterText(Module1.xp, " %");
		DisplayNumericValue(numericUpDownTimeBeforStart, Module1.xv);

		DisplayNumericValue(numericUpDownNominalLampPower, Module1.xg);
		DisplayNumericValue(numericUpDownNominalLampCurrent, Module1.xe);
		labelStabModeSelector.Text			= RegisterText(Module1.vs, "");
		DisplayNumericValue(numericUpDownHeatingLampPrc, Module1.xf);
		DisplayNumericValue(numericUpDownHeatingLampTime, Module1.xs);
		DisplayNumericValue(numericUpDownHeatingCathodesCurrent, Module1.uh);
		DisplayNumericValue(numericUpDownHeatingCathodesTime, Module1.vk);
		labelSwitchEnableProtectionLeakageFromLampCable.Text	= SwitchText(Module1.wa);
		labelSwitchEnableProtectionLeakageInLampCable.Text		= SwitchText(Module1.xh);

		DisplayNumericValue(numericUpDownDeviceMBAdr, Module1.we);
		DisplayIndex(comboBoxDeviceMBStopBits, Module1.uz);
		DisplayIndex(comboBoxDeviceMBBaudRate, Module1.vb);
		DisplayIndex(comboBoxDeviceMBParity, Module1.xd);
		DisplayNumericValue(numericUpDownDeviceMBAutoOffTimeIfDisconnected, Module1.wk);
		labelSwitchDeviceMBAutoOffEnableIfDisconnected.Text	= SwitchText(Module1.wk);

		GC.KeepAlive(this);
		}

	// Register value as text, "---" while the device does not answer.
	private	string RegisterText(int iAdr, string sUnit)
		{
		if(EpraModbus.bConnectStatus == false)
			{
			return "---";
			}
		return Convert.ToString(EpraModbus.GetRegister(iAdr)) + sUnit;
		}

	private	string SwitchText(int iAdr)
		{
		if(EpraModbus.bConnectStatus == false)
			{
			return "---";
			}
		return EpraModbus.GetRegister(iAdr) != 0 ? "Вкл" : "Выкл";
		}

	// 32-bit hour counter: high word, then low word.
	private	string HoursText(int iAdrHigh, int iAdrLow)
		{
		if(EpraModbus.bConnectStatus == false)
			{
			return "---";
			}
		return Convert.ToString((uint)EpraModbus.GetRegister(iAdrHigh) << 16 | (uint)EpraModbus.GetRegister(iAdrLow)) + " ч";
		}

	// Maximum point: the value and the hour of operation it was reached at.
	private	string PointText(int iAdrValue, int iAdrHour)
		{
		if(EpraModbus.bConnectStatus == false)
			{
			return "---";
			}
		return RegisterText(iAdrValue, " на ") + RegisterText(iAdrHour, " ч");
		}

	private	int PercentValue(int iAdr)
		{
		return EpraModbus.bConnectStatus == true ? Math.Min(100, Math.Max(0, EpraModbus.GetRegister(iAdr))) : 0;
		}

	private	void DisplayNumericValue(NumericUpDown numericUpDown, int iAdr)
		{
		numericUpDown.Value	= EpraModbus.bConnectStatus == true ? EpraModbus.GetRegister(iAdr) : 0;
		}

	private	void DisplayIndex(ComboBox comboBox, int iAdr)
		{
		int iIndex	= EpraModbus.GetRegister(iAdr);

		if(EpraModbus.bConnectStatus == false || iIndex >= comboBox.Items.Count)
			{
			iIndex	= -1;
			}
		comboBox.SelectedIndex	= iIndex;
		}

	#endregion

	#region - Function Region
	//-------------------------------------------------------------------------
	// Fills AvailableSerialPorts and the port list in one order and keeps the chosen port selected.
	private void ScanCOMPorts()
		{
		AvailableSerialPorts	= SerialPort.GetPortNames();
		Array.Sort(AvailableSerialPorts);

		cmbCommPort.Items.Clear();
		cmbCommPort.Items.AddRange(AvailableSerialPorts);
		cmbCommPort.SelectedIndex	= Array.IndexOf(AvailableSerialPorts, serialPort1.PortName);

		GC.KeepAlive(this);
		}

	//!!! ДОПОЛНЕНИЕ ДЛЯ СОЕДИНЕНИЯ !!! 
	private void SetTimerSettingsBySpeedConnection(uint baudrate)
		{
		int iSettingTimeout = 500;

		switch(baudrate)
			{
			case 1200 :
				iSettingTimeout		= 2500;
				break;

			case 2400 :
				iSettingTimeout		= 1250;
				break;

			case 4800 :
				iSettingTimeout		= 750;
				break;
            
			case 9600 :
				iSettingTimeout		= 500;
				break;

			case 14400 :
				iSettingTimeout		= 500;
				break;

			case 19200 :
				iSettingTimeout		= 500;
				break;

			case 28800 :
				iSettingTimeout		= 500;
				break;

			case 38400 :
				iSettingTimeout		= 250;
				break;

			case 57600 :
				iSettingTimeout		= 250;
				break;

			case 76800 :
				iSettingTimeout		= 250;
				break;

			case 115200 :
				iSettingTimeout		= 250;
				break;
			}


		EpraModbus.ConnectionTimeout	= iSettingTimeout;

		GC.KeepAlive(this);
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
