/*
 * Drives and monitors a two-wheel robot from a Windows Forms panel. Construction reads the IR and
 * ultrasonic layouts from XML into sensorMapConfig and gives the wheel geometry to the
 * point-to-point drive. Load connects the motion and power controllers, registers the drive and
 * map callbacks, hands over the layout and pose, seeds the point grid and sets the servo bars from
 * a third XML file. Sensor events write into the shared sensorData, motor state and robotPosition,
 * refresh labels and run odometry and stuck checks. Manual buttons switch off joystick, P2P drive
 * and control timer before sending wheel speeds.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Net.Sockets;
using Microsoft.DirectX.DirectInput;//JoyStick
using ElveVio.P2PSpeedDrive;
using ElveVio.SensorMapBuilder;

namespace ElveVio.SputnikDemo
{
	public partial class ElnoToForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sentinel placed in channel slots the form does not set: the four spare motor channels in
		/// every manual drive call, and servo 3 in the initial servo move.
		/// </summary>
		const short NOCONTROL		= -32767;
		const double MAXSPEED	= 1.0;
		const double MINSPEED	= 0.15;
		const int MINPWM		= 8000;
		const int ENCODERHALFRANGE  = 16384;
		const int ENCODERFULLRANGE  = 32767;

		const double STARGAZEROFFSETX = 0.13;
		const double STARGAZEROFFSETY = 0;


		const double MotorHeatCurrentTH = 0.7;
		const int MotorHeatAccTH = 90;

		const double StuckCurrentTH = 0.7;
		const int MaxStuckLevel = 30;
		const int StuckLevelTH = 18;
		const int StuckLevelUpStep = 6;
		const int StuckLevelDownStep = 1;
		const int StuckLevelResetTH = 10;
		
		/// <summary>
		/// Upper bound of the charge progress bar, applied in Load, so the bar spans 0 to 7200.
		/// </summary>
		const int SetChargeTimer = 7200;
		const int BatteryTemperatureLM = 1200;

		/// <summary>
		/// Row count the servo file must hold for Load to set up the scroll bars; only this many
		/// slots of servoConfigSet are filled.
		/// </summary>
		const int ServoNum = 6;

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageSensor;
		private System.Windows.Forms.TabPage tabPagePathControl;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label lblRightMotorStuckState;
		private System.Windows.Forms.Label lblRightMotorHeatProtectState;
		private System.Windows.Forms.Label lblLeftMotorStuckState;
		private System.Windows.Forms.Label lblLeftMotorHeatProtectState;
		private System.Windows.Forms.Label label74;
		private System.Windows.Forms.Label label73;
		private System.Windows.Forms.Label lblRightMotorCurrentFeedBack;
		private System.Windows.Forms.Label lblRightMotorEncoderSpeed;
		private System.Windows.Forms.Label lblRightMotorEncoderPos;
		private System.Windows.Forms.Label lblLeftMotorCurrentFeedBack;
		private System.Windows.Forms.Label lblLeftMotorEncoderSpeed;
		private System.Windows.Forms.Label lblLeftMotorEncoderPos;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label lblMotorVol;
		private System.Windows.Forms.Label lblBoardVol;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label lblIRDis7;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label lblIRDis6;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label lblIRDis5;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label lblIRDis4;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label lblIRDis3;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label lblIRDis2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lblIRDis1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblUsDis3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblUsDis2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblUsDis1;
		private System.Windows.Forms.TabPage tabPageConstellation;
		private System.Windows.Forms.GroupBox groupBox15;
		private System.Windows.Forms.GroupBox groupBox20;
		private System.Windows.Forms.Label label62;
		private System.Windows.Forms.HScrollBar hScrollBar1;
		private System.Windows.Forms.Button btnBackward;
		private System.Windows.Forms.Button btnTurnRight;
		private System.Windows.Forms.Button btnTurnLeft;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Button btnForward;
		private System.Windows.Forms.GroupBox groupBox19;
		private System.Windows.Forms.Label label58;
		private System.Windows.Forms.TextBox txtRotateDegreePower;
		private System.Windows.Forms.Label label55;
		private System.Windows.Forms.Button btnRotateDegree;
		private System.Windows.Forms.Label label56;
		private System.Windows.Forms.TextBox txtRotateDegree;
		private System.Windows.Forms.Label label57;
		private System.Windows.Forms.GroupBox groupBox18;
		private System.Windows.Forms.TextBox txtDriveDistancePower;
		private System.Windows.Forms.Label label54;
		private System.Windows.Forms.Button btnDriveDistance;
		private System.Windows.Forms.Label label52;
		private System.Windows.Forms.TextBox txtDriveDistance;
		private System.Windows.Forms.Label label53;
		private System.Windows.Forms.GroupBox groupBox17;
		private System.Windows.Forms.Button btnSetDriveSpeed;
		private System.Windows.Forms.Label label49;
		private System.Windows.Forms.TextBox txtRightSpeed;
		private System.Windows.Forms.TextBox txtLeftSpeed;
		private System.Windows.Forms.Label label50;
		private System.Windows.Forms.Label label51;
		private System.Windows.Forms.GroupBox groupBox16;
		private System.Windows.Forms.Button btnSetDrivePower;
		private System.Windows.Forms.Label label48;
		private System.Windows.Forms.TextBox txtRightDrivePower;
		private System.Windows.Forms.TextBox txtLeftDrivePower;
		private System.Windows.Forms.Label label47;
		private System.Windows.Forms.Label label46;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.RadioButton radioChannel3Off;
		private System.Windows.Forms.RadioButton radioChannel3On;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.RadioButton radioChannel2Off;
		private System.Windows.Forms.RadioButton radioChannel2On;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.RadioButton radioChannel1Off;
		private System.Windows.Forms.RadioButton radioChannel1On;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.CheckBox chkChargeBattery2;
		private System.Windows.Forms.CheckBox chkChargeBattery1;
		private System.Windows.Forms.GroupBox groupBox13;
		private System.Windows.Forms.CheckBox chkPowerByDCIN;
		private System.Windows.Forms.CheckBox chkPowerByBattery2;
		private System.Windows.Forms.CheckBox chkPowerbyBattery1;
		private System.Windows.Forms.GroupBox groupBox14;
		private System.Windows.Forms.Label lblDCINState;
		private System.Windows.Forms.Label lblBattery2State;
		private System.Windows.Forms.Label lblBattery1State;
		private System.Windows.Forms.Label lblBattery2Temp;
		private System.Windows.Forms.Label lblBattery1Temp;
		private System.Windows.Forms.Label lblDCINVol;
		private System.Windows.Forms.Label lblBattery2Vol;
		private System.Windows.Forms.Label lblBattery1Vol;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.Label label45;
		private System.Windows.Forms.GroupBox groupBox24;
		private System.Windows.Forms.Button btnSetOutputIO;
		private System.Windows.Forms.TextBox txtOutputIO;
		private System.Windows.Forms.Label lblInputIO;
		private System.Windows.Forms.Label label67;
		private System.Windows.Forms.Label label66;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label lblRightHumanAlarm;
		private System.Windows.Forms.Label lblRightHumanMotion;
		private System.Windows.Forms.Label lblLeftHumanAlarm;
		private System.Windows.Forms.Label lblLeftHumanMotion;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.CheckBox chkEnableJoystick;
		private System.Windows.Forms.CheckBox chkJoyCADrive;
		private System.Windows.Forms.GroupBox groupBox26;
		private System.Windows.Forms.Label lblRightWheelJoystick;
		private System.Windows.Forms.Label lblLeftWheelJoystick;
		private System.Windows.Forms.GroupBox groupBox23;
		private System.Windows.Forms.Label throttleLbl;
		private System.Windows.Forms.TrackBar throttle;
		private System.Windows.Forms.PictureBox picJoystick;
		private System.Windows.Forms.Label lblX;
		private System.Windows.Forms.Label lblY;
		private System.Windows.Forms.Label lblZ;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblEncoderGPS;
		private System.Windows.Forms.Label label91;
		private System.Windows.Forms.TrackBar trackBarWanderSpeed;
		private System.Windows.Forms.Label label96;
		private System.Windows.Forms.ComboBox comboBoxP2PTask;
		private System.Windows.Forms.CheckBox chkMousePointToMove;
		private System.Windows.Forms.TextBox txtMapY0;
		private System.Windows.Forms.TextBox txtMapX0;
		private System.Windows.Forms.Label label83;
		private System.Windows.Forms.Label label82;
		private System.Windows.Forms.TextBox txtMapRatio;
		private System.Windows.Forms.Label label81;
		private System.Windows.Forms.PictureBox pictureBoxMap;
		private System.Windows.Forms.Button btnOpenPathFile;
		private System.Windows.Forms.TextBox txtOpenPathFile;
		private System.Windows.Forms.Button btnSetMotorProtect;
		private System.Windows.Forms.Button btnP2PStop;
		private System.Windows.Forms.Button btnP2PGo;
		private System.Windows.Forms.Label lblP2PStatus;
		private System.Windows.Forms.Label label71;
		private System.Windows.Forms.DataGridView dataGridViewPointConfig;
		private AxValraNixCONTROLLib.AxDValraNix motionControl;
		private System.Windows.Forms.Timer tmrCharge;
		private System.Windows.Forms.Timer tmrJoyStickPoll;
		private System.Windows.Forms.Timer tmrSensorMapBuilder;
		private System.Windows.Forms.GroupBox groupBox22;
		private System.Windows.Forms.PictureBox picSensorMap;
		private System.Windows.Forms.PictureBox pictureBoxRobot;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Timer tmrControl;
		private System.Windows.Forms.Label lblP2PCmd;
		private System.Windows.Forms.Label label61;
		private System.Windows.Forms.Label lblRightWheelCmd;
		private System.Windows.Forms.Label label77;
		private System.Windows.Forms.Label lblLeftWheelCmd;
		private System.Windows.Forms.Label label70;
		private System.Windows.Forms.Label lblP2PCmdTime;
		private System.Windows.Forms.Label label76;
		private System.Windows.Forms.Timer tmrP2PUpdate;
		private System.Windows.Forms.Label lblP2PTest;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox checkBoxMotorProtect;
		private System.Windows.Forms.Label label72;
		private System.Windows.Forms.ProgressBar progressBarCharge;
		private System.Windows.Forms.Button btnStopCharge;
		private System.Windows.Forms.GroupBox groupBox21;
		private System.Windows.Forms.GroupBox groupBox25;
		private AxValraNixCONTROLLib.AxDValraNix powerControl;
		private System.Windows.Forms.Button btnSaveImage;
        private System.Windows.Forms.TextBox txtMusicFilePath;
		private System.Windows.Forms.Button btnPlayMusic;
		private System.Windows.Forms.Button btnPosReset;
		private System.Windows.Forms.OpenFileDialog openFileDialog2;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.VScrollBar vScrollBarMouth;
		private System.Windows.Forms.VScrollBar vScrollBarEyeTilt;
		private System.Windows.Forms.HScrollBar hScrollBarEyePan;
		private System.Windows.Forms.VScrollBar vScrollBarHeadTilt;
		private System.Windows.Forms.HScrollBar hScrollBarHeadPan;
		private System.Windows.Forms.TextBox txtServoTime;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Button btnServoDemo;
		private System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.Timer tmrServoDemo;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.Button btnLCDDisplay;
		private System.Windows.Forms.TextBox txtLCDFilePath;
		private System.Windows.Forms.Timer tmrImage;
		/// <summary>
		/// Joystick device; Load starts the poll timer only when InitDirectInput returns true.
		/// </summary>
		private Device applicationDevice=null;//Device for JoyStick
		private bool driveCheck = false;
		private bool joyStickCA = true;
		private JoystickState state;

		/// <summary>
		/// Charge command sent once to the power controller in Load; the OR gives 63 (3|4 is 7,
		/// plus 8, 16 and 32), which passes the byte cast unchanged.
		/// </summary>
		private int ChgCmd = 3|4|8|16|32;
		/// <summary>
		/// Charge current sent with ChgCtrl in Load; it starts at zero.
		/// </summary>
		private int chgCurrent = 0;
		private short chgStatus = 0;
		private short PowerPath = 0;
		private short chgPath = 0;
		private double refVol = 0;
		private double dcINVol = 0;
		/// <summary>
		/// Set on every custom sensor event from bit 0 of the digital input: true when that bit is
		/// low, false when it is high.
		/// </summary>
		private bool InChargeStation = false;
		private int chargeCnt = 0;
		

		/// <summary>
		/// Map scale shown in txtMapRatio at load. MapX0 and MapY0 below are overwritten in Load
		/// with the center of pictureBoxMap, so their value of 50 holds only until then.
		/// </summary>
		private double MapRatio = 35;
		private int MapX0 = 50;
		private int MapY0 = 50;

		private double HRes = 96;
		private double VRes = 96;

		private int P2PTaskPointNum;
		private int P2PTaskPointCnt;
		private bool MultiPointsTask;

		
		PointSet pointSet = new PointSet();

		public enum P2PTaskType 
		{
			P2PTask = 0,
			TraceVectorTask,
			PatrolTask,
			ChargeTask,
			WanderTask,
		};
		private P2PTaskType _p2pTaskType = P2PTaskType.P2PTask;
		
		
		/// <summary>
		/// Per-wheel readings refreshed on each motor sensor event: position and speed come
		/// straight from the controller, current is the raw value divided by 728. The heat and
		/// stuck fields are not written in that event; StuckHeatDetect runs right after each
		/// refresh.
		/// </summary>
		struct MotorState
		{
			public int encoderPos;
			public int encoderSpeed;
			public double current;
			public double heatUpAcc;
			public bool heatUpProtect;
			public double stuckSpeedRatio;
			public int stuckLevel;
			public bool stuckProtect;
		}
		/// <summary>
		/// These are struct fields of the form, so the handlers update them in place; copying one
		/// into a local and changing the copy would leave the field untouched.
		/// </summary>
		MotorState leftMotor = new MotorState();
		MotorState rightMotor = new MotorState();

		private bool firstCal = true;
		private int preLeftWheelPos = 0;
		private int preRightWheelPos = 0;
		
		PelveTro p2pDrive = new PelveTro();
		FenvaTro sensorMapBuilder = new FenvaTro();

		/// <summary>
		/// Pose and encoder state for the drive: the motor event writes both encoder counts here
		/// before calling encoderGps. It starts at the origin with direction 0.
		/// </summary>
		PelveTro.RobotPosition                  robotPosition= new PelveTro.RobotPosition();
		/// <summary>
		/// Pose given to the map builder through PreSetPosition in Load; the constructor zeroes it
		/// first.
		/// </summary>
		FenvaTro.RobotPosition             robotMapPosition = new FenvaTro.RobotPosition();

		PelveTro.RobotInfo robotInfo = new PelveTro.RobotInfo();

		//IR Sensor configuration
		private IrSensorConfigSet  irSensorConfigSet = new IrSensorConfigSet();
		private int irNum;
		/// <summary>
		/// Sensor layout filled in the constructor from both XML files and passed to ConfigSensor
		/// in Load, so construction must finish filling it before Load runs.
		/// </summary>
		FenvaTro.ConfigData               sensorMapConfig = new FenvaTro.ConfigData();

		//Ultrasonic Sensor Configuration
		private UsSensorConfigSet usSensorConfigSet = new UsSensorConfigSet();
		private int usNum;

		
        
		/// <summary>
		/// Shared reading buffer: the standard event fills UsDis[0..2] and IrDis[0], the custom
		/// event fills IrDis[1..6]. Each slot keeps its last value, so the set mixes readings from
		/// the two events.
		/// </summary>
		FenvaTro.SensorData sensorData = new FenvaTro.SensorData();

		delegate void UpdateP2PDriveCmdDelegate(PelveTro.MotorControlCmd cmd);
		delegate void UpdateMapServiceDelegate(FenvaTro.SensorMapData data);

		private PelveTro.P2PServiceStatus robotP2PStatus = PelveTro.P2PServiceStatus.Null;
		PelveTro.SensorMapData sendMapData = new PelveTro.SensorMapData();

		DataSetServoConfig _servoConfig = new DataSetServoConfig();
		/// <summary>
		/// Twelve slots, of which Load fills the first ServoNum from the servo file; when the row
		/// count does not match, every slot stays null.
		/// </summary>
		ServoConfigSet[] servoConfigSet = new ServoConfigSet[12];
		int ServoDemoStep = 0;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Sets the wheel geometry, zeroes both poses and copies the IR and ultrasonic rows into
		/// sensorMapConfig. A missing file only shows a message box and construction goes on with
		/// whatever rows the table holds.
		/// </summary>
		public ElnoToForm()
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();

			// All four geometry values are set before the single SetRobotInfo call. MotorDir also
			// multiplies every manual wheel command below, so setting it to -1 flips all four
			// button directions.
			robotInfo.MotorDir = 1;
			robotInfo.OneCircleCount = 1200;
			robotInfo.WheelRadius = 0.0825;
			robotInfo.WheelDis = 0.26;
			p2pDrive.SetRobotInfo(robotInfo);

			//set initial position
			robotPosition.robotX = 0;
			robotPosition.robotY = 0;
			robotPosition.robotDir = 0;
			
			//Set initial position for map Builder
			robotMapPosition.robotX = 0;
			robotMapPosition.robotY = 0;
			robotMapPosition.robotDir = 0;

			//Load IR Sensor Configure XML file
			string workingDirectory = Environment.CurrentDirectory;
			try
			{
				irSensorConfigSet.ReadXml(workingDirectory + "\\IrSensorConfig.xml");
			}
			catch
			{
				// The failure is only reported; the count below then reads from whatever the table
				// holds, and zero rows copy nothing.
				MessageBox.Show("Unable to find IR Ranger Sensor configure file");
			}
			//Initialial sensorConfig
			irNum = irSensorConfigSet.DataTableIrSensor.Count;
			sensorMapConfig.IrNum = irNum;
			if(irNum<=20)
			{
				for (int i = 0; i < irNum; i++)
				{
					// Row i fills slot i, so the order of rows in the file fixes each sensor's
					// index.
					IrSensorConfigSet.DataTableIrSensorRow rows = (IrSensorConfigSet.DataTableIrSensorRow)irSensorConfigSet.DataTableIrSensor.Rows[i];

					// The files write numbers with a dot, whatever the current culture. Malformed
					// text throws, which would abort form construction.
					sensorMapConfig.IrConfigData[i].OffsetX = Double.Parse(rows.OffsetX, CultureInfo.InvariantCulture);
					sensorMapConfig.IrConfigData[i].OffsetY = Double.Parse(rows.OffsetY, CultureInfo.InvariantCulture);
					sensorMapConfig.IrConfigData[i].Angle   = Double.Parse(rows.Angle, CultureInfo.InvariantCulture);
					sensorMapConfig.IrConfigData[i].Weight  = Double.Parse(rows.Weight, CultureInfo.InvariantCulture);
					// DisTag is parsed with the current culture, unlike the four doubles; a plain
					// integer reads the same either way.
					sensorMapConfig.IrConfigData[i].DisTag  =   int.Parse(rows.DisTag);
				}
			} 

			//Load Ultrasonic Sensor Configure XML file
			try
			{
				usSensorConfigSet.ReadXml(workingDirectory + "\\UsSensorConfig.xml");
			}
			catch
			{
				MessageBox.Show("Unable to find Ultrasonic Sensor configure file");
			}
		  
			//Initialial sensorConfig
			usNum = usSensorConfigSet.DataTableUsSensor.Count;
			sensorMapConfig.UsNum = usNum;
			if(usNum<=6)
			{
				for (int i = 0; i < usNum; i++)
				{
					UsSensorConfigSet.DataTableUsSensorRow rows = (UsSensorConfigSet.DataTableUsSensorRow)usSensorConfigSet.DataTableUsSensor.Rows[i];

					sensorMapConfig.UsConfigData[i].OffsetX = Double.Parse(rows.OffsetX, CultureInfo.InvariantCulture);
					sensorMapConfig.UsConfigData[i].OffsetY = Double.Parse(rows.OffsetY, CultureInfo.InvariantCulture);
					sensorMapConfig.UsConfigData[i].Angle   = Double.Parse(rows.Angle, CultureInfo.InvariantCulture);
					sensorMapConfig.UsConfigData[i].Weight  = Double.Parse(rows.Weight, CultureInfo.InvariantCulture);
					sensorMapConfig.UsConfigData[i].DisTag  =   int.Parse(rows.DisTag);
				}
			}



		}


		/// <summary>
		/// Connects both controllers, sends the charge setup, wires the drive and map callbacks,
		/// seeds the point grid, draws the map, starts the joystick and update timers and finally
		/// applies the servo file. The servo part can return early, so steps placed after it would
		/// not run when the file does not match.
		/// </summary>
		private void ElnoToForm_Load(object sender, System.EventArgs e)
		{
			// Both controllers are connected before any command goes out; the charge commands
			// below go to powerControl.
			motionControl.connectRobot("motion");
			powerControl.connectRobot("power");

			tmrImage.Enabled = true;

			// The charge timer starts off here; btnStop also turns it off.
			tmrCharge.Enabled = false;
			// Each value is cut to its low byte and then widened to short: 63 stays 63, while a
			// value such as 300 would become 44.
			powerControl.SendCmdCHG((short)((byte)ChgCmd));
			powerControl.ChgCtrl((short)((byte)chgCurrent));

		
		
			// Callbacks registered here are removed in FormClosed; the register and deregister
			// calls must stay paired.
			p2pDrive.RegisterP2PDriveCmdCallback(UpdateP2PCmd);
			sensorMapBuilder.RegisterSensorMapCallback(UpdateSensorMap);

			// The sensor layout goes in before the preset pose, and both go in before the map
			// timer starts.
			sensorMapBuilder.ConfigSensor(sensorMapConfig);
			sensorMapBuilder.PreSetPosition(robotMapPosition);
			tmrSensorMapBuilder.Enabled = true;


			//PointConfig Table
			PointSet.PointConfigTableRow rowconfig = (PointSet.PointConfigTableRow)pointSet.PointConfigTable.NewRow();
			// This seeds one default target row so the grid is never empty at start.
			rowconfig.TargetX = -1;
			rowconfig.TargetY = 0;
			rowconfig.TargetDir = 0;
			rowconfig.ForwardSpeed = 0.3;
			rowconfig.CAEnable = false;
			rowconfig.FinalPosture = true;
			rowconfig.Forgetable = false;
			rowconfig.MaxTurnSpeed = 35;
			rowconfig.NonStop = false;
			rowconfig.ReverseDrive = true;
			rowconfig.StopTime = 0;
			rowconfig.TargetTime = 200;
			rowconfig.TargetTolerance = 0.1;
			rowconfig.TargetDirTolerance = 15;
			pointSet.PointConfigTable.AddPointConfigTableRow(rowconfig);

			// Binding after the row is added shows it as the grid's first row, and ColumnCount
			// below is read after binding so it counts the generated columns.
			dataGridViewPointConfig.DataSource = pointSet.PointConfigTable;

			//Adjust column width for the grid
			int cnum = dataGridViewPointConfig.ColumnCount;
			int i = 0;
			while (i < cnum)
			{
				// Columns share the grid width minus the row header by integer division: width
				// 600, header 40 and 14 columns give 40 pixels each. With no columns the loop does
				// not run, so there is no division by zero.
				dataGridViewPointConfig.Columns[i].Width  = (dataGridViewPointConfig.Width - dataGridViewPointConfig.RowHeadersWidth) / cnum;
				i++;
			}

			txtMapRatio.Text = MapRatio.ToString();
			// The map origin moves to the picture box center: a 400 by 300 box gives origin 200,
			// 150, which the text boxes then show.
			MapX0 = pictureBoxMap.Width / 2;
			MapY0 = pictureBoxMap.Height / 2;
			txtMapX0.Text = MapX0.ToString();
			txtMapY0.Text = MapY0.ToString();
			// Drawing runs after the origin is set, so the first frame uses the centered origin.
			drawMap();
			drawRobot();
			drawPath();
			//JoyStick initial
			progressBarCharge.Minimum = 0;
			progressBarCharge.Maximum = SetChargeTimer;

			// Joystick polling starts only when DirectInput setup reports success; otherwise the
			// form runs without it.
			if (InitDirectInput())
				tmrJoyStickPoll.Start();

			tmrP2PUpdate.Enabled = true;

			//Load servo config File
			string workingDirectory = Environment.CurrentDirectory;
			try
			{
				_servoConfig.ReadXml(workingDirectory + "\\servoconfig.xml");
			}
			catch
			{
				MessageBox.Show("Unable to find servo configure file");
			}
			// total number of rows in our table
			
			int numrows = _servoConfig.ServoConfigDataTable.Count;
			// If the servo file does not hold exactly ServoNum rows, setup stops here. The scroll
			// bars then keep their designer ranges and no initial servo move is sent. A missing or
			// unreadable file shows its message and leaves no rows.
			if (numrows != ServoNum)
				return;

			for (int j = 0; j < ServoNum; j++)
			{
				// iterate to each row in the table
				DataSetServoConfig.ServoConfigDataTableRow row = (DataSetServoConfig.ServoConfigDataTableRow)_servoConfig.ServoConfigDataTable.Rows[j];
				// Each slot gets a new object here, so slots are non-null only after this loop has
				// run.
				servoConfigSet[j] = new ServoConfigSet();
				servoConfigSet[j].Ini = row.Ini;
				// The stored range is widened by one on each side: a file row with Min 500 and Max
				// 2500 gives a bar range of 499 to 2501.
				servoConfigSet[j].Min = row.Min - 1;
				servoConfigSet[j].Max = row.Max + 1;
			}

			// Servo 1 feeds head pan, 0 head tilt, 2 mouth and 5 eye pan; servo 3 gets no bar.
			hScrollBarHeadPan.Maximum = servoConfigSet[1].Max;
			hScrollBarHeadPan.Minimum = servoConfigSet[1].Min;

			vScrollBarHeadTilt.Maximum = servoConfigSet[0].Max;
			vScrollBarHeadTilt.Minimum = servoConfigSet[0].Min;


			vScrollBarMouth.Maximum = servoConfigSet[2].Max;
			vScrollBarMouth.Minimum = servoConfigSet[2].Min;


			// The eye tilt bar drives servo 4 and takes its range and initial value.
			vScrollBarEyeTilt.Maximum = servoConfigSet[4].Max;
			vScrollBarEyeTilt.Minimum = servoConfigSet[4].Min;

			hScrollBarEyePan.Maximum = servoConfigSet[5].Max;
			hScrollBarEyePan.Minimum = servoConfigSet[5].Min;

			// Values are set only after both limits, since a ScrollBar throws
			// ArgumentOutOfRangeException for a value outside Minimum to Maximum; an Ini outside
			// the widened range still throws here.
			hScrollBarHeadPan.Value = servoConfigSet[1].Ini;
			vScrollBarHeadTilt.Value = servoConfigSet[0].Ini;
			vScrollBarMouth.Value = servoConfigSet[2].Ini;
			vScrollBarEyeTilt.Value = servoConfigSet[4].Ini;
			hScrollBarEyePan.Value =servoConfigSet[5].Ini;

			// One timed move to every Ini position, with servo 3 given NOCONTROL and 2000 as the
			// time argument.
			motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL, servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
		}

		/// <summary>
		/// Removes both callbacks registered in Load.
		/// </summary>
		private void ElnoToForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			p2pDrive.DeregisterP2PDriveCmdCallback();
			sensorMapBuilder.DeregisterSensorMapCallback();
		}


		/// <summary>
		/// Refreshes sonar, the first IR range, the two battery readings and the human sensor
		/// labels.
		/// </summary>
		private void motionControl_StandardSensorEvent(object sender, EventArgs e)
		{
			// Sonar readings are divided by 100 before storage and display: a raw 150 becomes 1.5
			// and shows as 1.5m.
			sensorData.UsDis[0] = motionControl.GetSensorSonar1() / 100.0;
			sensorData.UsDis[1] = motionControl.GetSensorSonar2() / 100.0;
			sensorData.UsDis[2] = motionControl.GetSensorSonar3() / 100.0;

			lblUsDis1.Text = sensorData.UsDis[0].ToString() + "m";
			lblUsDis2.Text = sensorData.UsDis[1].ToString() + "m";
			lblUsDis3.Text = sensorData.UsDis[2].ToString() + "m";

			// The raw value passes through AD2Dis into slot 0; the other six IR slots come from
			// the custom event.
			sensorData.IrDis[0] = AD2Dis(motionControl.GetSensorIRRange());
			lblIRDis1.Text = sensorData.IrDis[0].ToString("0.00") + "m";

			
			// Raw battery values are scaled linearly so 4095 maps to 9 V on the board line and 24
			// V on the motor line; a raw 2048 shows 4.50V and 12.00V. Neither value is stored.
			lblBoardVol.Text = (motionControl.GetSensorBatteryAD1() / 4095.0 * 9.0).ToString("0.00") + "V";
			lblMotorVol.Text = (motionControl.GetSensorBatteryAD2() / 4095.0 * 24.0).ToString("0.00") + "V";

			lblLeftHumanAlarm.Text = motionControl.GetSensorHumanAlarm1().ToString();
			lblLeftHumanMotion.Text = motionControl.GetSensorHumanMotion1().ToString();
			lblRightHumanAlarm.Text = motionControl.GetSensorHumanAlarm2().ToString();
			lblRightHumanMotion.Text = motionControl.GetSensorHumanMotion2().ToString();
		}

		
		/// <summary>
		/// Six custom AD channels fill IR slots 1 to 6, then the digital input sets the dock flag
		/// and output bit 0.
		/// </summary>
		private void motionControl_CustomSensorEvent(object sender, EventArgs e)
		{
			// AD3 to AD8 map in order to IrDis[1] to IrDis[6].
			sensorData.IrDis[1] = AD2Dis(motionControl.GetCustomAD3());
			sensorData.IrDis[2] = AD2Dis(motionControl.GetCustomAD4());
			sensorData.IrDis[3] = AD2Dis(motionControl.GetCustomAD5());
			sensorData.IrDis[4] = AD2Dis(motionControl.GetCustomAD6());
			sensorData.IrDis[5] = AD2Dis(motionControl.GetCustomAD7());
			sensorData.IrDis[6] = AD2Dis(motionControl.GetCustomAD8());

			lblIRDis2.Text = sensorData.IrDis[1].ToString("0.00") + "m";
			lblIRDis3.Text = sensorData.IrDis[2].ToString("0.00") + "m";
			lblIRDis4.Text = sensorData.IrDis[3].ToString("0.00") + "m";
			lblIRDis5.Text = sensorData.IrDis[4].ToString("0.00") + "m";
			lblIRDis6.Text = sensorData.IrDis[5].ToString("0.00") + "m";
			lblIRDis7.Text = sensorData.IrDis[6].ToString("0.00") + "m";


			//DI
			short DIN = motionControl.GetCustomDIN();
			lblInputIO.Text = DIN.ToString();

			//DInput:  bit0 connecting Battery; bit1 pitch angle;bit2 pitch angle; bit3 MMCU RUN
			//Dout: bit 0 MMCU needs to kill power.
			int DOUT;
			int.TryParse(txtOutputIO.Text, out DOUT);
			// Bit 0 of DIN low is taken as docked at the charge station. DOUT bit 0 is then
			// raised, and cleared otherwise, so the output mirrors the dock state on every custom
			// sensor event. A non-numeric output text box counts as 0.
			if ((DIN & 0x1) == 0)
			{
				// With the text box at 6 and DIN bit 0 low, DOUT becomes 7 and the box shows 7; a
				// later event with bit 0 high turns it back to 6.
				DOUT |= 0x01;
				// The controller write comes before the text update, so the box shows the value
				// just sent.
				motionControl.SetCustomDOUT((short)DOUT);
				txtOutputIO.Text = DOUT.ToString();
				InChargeStation = true;
			}
			else
			{
				InChargeStation = false;
				// Only bit 0 is cleared; the other bits keep their values.
				DOUT &= ~0x01;
				motionControl.SetCustomDOUT((short)DOUT);
				txtOutputIO.Text = DOUT.ToString();
			}

		}
		
		/// <summary>
		/// Reads both wheels, copies their encoder counts into robotPosition and updates labels,
		/// then runs encoderGps and StuckHeatDetect on the fresh values.
		/// </summary>
		private void motionControl_MotorSensorEvent(object sender, EventArgs e)
		{
			leftMotor.encoderPos = motionControl.GetEncoderPulse1();
			leftMotor.encoderSpeed = motionControl.GetEncoderSpeed1();
			// The raw current is divided by 728 for display and for the later checks: a raw 364
			// gives 0.50A.
			leftMotor.current = motionControl.GetMotorCurrent1() / 728.0;

			rightMotor.encoderPos = motionControl.GetEncoderPulse2();
			rightMotor.encoderSpeed = motionControl.GetEncoderSpeed2();
			rightMotor.current = motionControl.GetMotorCurrent2() / 728.0;

			// The counts are copied before encoderGps is called, so any use of robotPosition in it
			// sees this event's counts.
			robotPosition.LeftWheelEncoderCnt = leftMotor.encoderPos;
			robotPosition.RightWheelEncoderCnt = rightMotor.encoderPos;

			lblLeftMotorEncoderPos.Text = leftMotor.encoderPos.ToString();
			lblRightMotorEncoderPos.Text = rightMotor.encoderPos.ToString();
			lblLeftMotorEncoderSpeed.Text = leftMotor.encoderSpeed.ToString();
			lblRightMotorEncoderSpeed.Text = rightMotor.encoderSpeed.ToString();
			lblLeftMotorCurrentFeedBack.Text = leftMotor.current.ToString("0.00") + "A";
			lblRightMotorCurrentFeedBack.Text = rightMotor.current.ToString("0.00") + "A";
			// Position update, then stuck and heat detection, follow the label updates in this
			// order on every motor event.
			encoderGps();
			StuckHeatDetect();
		}

		/// <summary>
		/// Each manual button follows the same order: uncheck the joystick, stop the P2P drive,
		/// turn off tmrControl, then send its own command, so those three sources are switched off
		/// first.
		/// </summary>
		private void btnForward_Click(object sender, System.EventArgs e)
		{
			chkEnableJoystick.Checked = false;
			SendP2PStopCmd();
			tmrControl.Enabled = false;
			short SpeedSetting = (short)hScrollBar1.Value;
			// Forward sends opposite signs to the two wheels: with MotorDir 1 and the bar at 500,
			// left gets -500 and right 500. The products are cast to short, so bar values must
			// stay within short range.
			motionControl.DcMotorVelocityNonTimeCtrAll((short)(-robotInfo.MotorDir * SpeedSetting),(short)(robotInfo.MotorDir* SpeedSetting), NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);

		}

		private void btnTurnLeft_Click(object sender, System.EventArgs e)
		{
			chkEnableJoystick.Checked = false;
			SendP2PStopCmd();
			tmrControl.Enabled = false;
			short SpeedSetting = (short)hScrollBar1.Value;
			// Turn left sends the same sign to both wheels: 500 and 500 for a bar at 500.
			motionControl.DcMotorVelocityNonTimeCtrAll((short)(robotInfo.MotorDir * SpeedSetting), (short)(robotInfo.MotorDir * SpeedSetting), NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
		}

		private void btnBackward_Click(object sender, System.EventArgs e)
		{
			chkEnableJoystick.Checked = false;
			SendP2PStopCmd();
			tmrControl.Enabled = false;
			short SpeedSetting = (short)hScrollBar1.Value;
			// Backward mirrors forward: left 500 and right -500 at bar value 500.
			motionControl.DcMotorVelocityNonTimeCtrAll((short)(robotInfo.MotorDir * SpeedSetting), (short)(-robotInfo.MotorDir * SpeedSetting), NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
		}

		/// <summary>
		/// Stop also turns off the charge timer and disables both DC motors by index instead of
		/// sending a zero speed.
		/// </summary>
		private void btnStop_Click(object sender, System.EventArgs e)
		{
			chkEnableJoystick.Checked = false;
			SendP2PStopCmd();
			tmrControl.Enabled = false;
			tmrCharge.Enabled = false;
			motionControl.DisableDcMotor(0);
			motionControl.DisableDcMotor(1);
			
		}

		private void btnTurnRight_Click(object sender, System.EventArgs e)
		{
			chkEnableJoystick.Checked = false;
			SendP2PStopCmd();
			tmrControl.Enabled = false;
			short SpeedSetting = (short)hScrollBar1.Value;
			// Turn right mirrors turn left: both wheels get -500 at bar value 500.
			motionControl.DcMotorVelocityNonTimeCtrAll((short)(-robotInfo.MotorDir * SpeedSetting), (short)(-robotInfo.MotorDir * SpeedSetting), NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
		}

	}
}
