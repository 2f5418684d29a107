/*
 * Drives a Windows Forms console for a robot. It links two instances of one ActiveX controller,
 * connected as "motion" and "power", an IP camera control, and three service objects: p2pDrive,
 * sensorMapBuilder and starGazer. Their callbacks are registered in Load and removed when the form
 * closes. The constructor fills sensorMapConfig from two XML layout files in the current
 * directory, and Load passes it to sensorMapBuilder, seeds a one-row point table bound to a grid,
 * centres the map origin and starts the timers. Controller events copy sonar, IR, voltage,
 * human-sensor, encoder and current readings into sensorData, leftMotor, rightMotor and
 * robotPosition and onto labels. The motor event then calls encoderGps and StuckHeatDetect.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.DirectX.DirectInput;
using ElveVio.P2PSpeedDrive;
using ElveVio.SensorMapBuilder;
using ElveVio.StarGazer;
using System.Threading;


namespace ElveVio.Sentinel_3Demo
{
    public partial class ValraNix3DemoForm : Form
    {
        /// <summary>
        /// Held as a short; -32767 is one above short.MinValue.
        /// </summary>
        private const short NOCONTROL = -32767;

        private const double MAXSPEED = 1.0;

        private const double MINSPEED = 0.15;

        private const int MINPWM = 8000;

        private const int ENCODERHALFRANGE = 16384;

        /// <summary>
        /// 32767 equals short.MaxValue, and ENCODERHALFRANGE above is 16384, one more than half of
        /// it.
        /// </summary>
        private const int ENCODERFULLRANGE = 32767;

        private const double STARGAZEROFFSETX = 0.13; //meter;

        private const double STARGAZEROFFSETY = 0.0;



        private const double MotorHeatCurrentTH = 0.7;

        private const int MotorHeatAccTH = 90;

        private const double StuckCurrentTH = 0.7;

        /// <summary>
        /// The stuck-level values keep fixed relations: an up step of 6 against a down step of 1,
        /// and the thresholds 18 and 10 both below the cap of 30.
        /// </summary>
        private const int MaxStuckLevel = 30;

        private const int StuckLevelTH = 18;

        private const int StuckLevelUpStep = 6;

        private const int StuckLevelDownStep = 1;

        private const int StuckLevelResetTH = 10;


        /// <summary>
        /// 60 * 120 = 7200. Load uses this as the maximum of progressBarCharge, with a minimum of
        /// 0.
        /// </summary>
        private const int SetChargeTimer = 60 * 120;

        private const int BatteryTemperatureLM = 1200;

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
        private System.Windows.Forms.GroupBox groupBox21;
        private System.Windows.Forms.Label lblCameraStatus;
        private System.Windows.Forms.TextBox txtCameraPWD;
        private System.Windows.Forms.TextBox txtCameraID;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.GroupBox groupBoxCamera;
        private System.Windows.Forms.Button btnResetPos;
        private System.Windows.Forms.Button btnStopPan;
        private System.Windows.Forms.Button btnPan;
        private System.Windows.Forms.Button btnAVIRecord;
        private System.Windows.Forms.Button btnSnapShot;
        private System.Windows.Forms.Button btnCameraConnect;
        private System.Windows.Forms.TextBox txtCameraPort;
        private System.Windows.Forms.TextBox txtCameraIP;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private AxVITAMINDECODERLib.AxVitaminCtrl axVitaminCtrl1;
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
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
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
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblStarGazerGPS;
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
        /// <summary>
        /// powerControl and motionControl are two instances of the same control type, told apart
        /// only by the name each is given in Load. Charge commands go to powerControl, and the
        /// sensor and motor events handled below come from motionControl.
        /// </summary>
        private AxValraNixCONTROLLib.AxDValraNix powerControl;
        private AxValraNixCONTROLLib.AxDValraNix motionControl;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label lblStarGazerInfo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblMarkID;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label lblPositionDir;
        private System.Windows.Forms.Label lblPositionY;
        private System.Windows.Forms.Label lblPositionX;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.Button btnWiFiConnect;
        private System.Windows.Forms.TextBox txtPortNumber;
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.Label label75;
        /// <summary>
        /// Of these timers, Load disables tmrCharge, enables tmrSensorMapBuilder after the map
        /// builder is configured, starts tmrJoyStickPoll only when InitDirectInput succeeds, and
        /// enables tmrP2PUpdate last.
        /// </summary>
        private System.Windows.Forms.Timer tmrCharge;
        private System.Windows.Forms.Timer tmrJoyStickPoll;
        private System.Windows.Forms.Timer tmrSensorMapBuilder;
        private System.Windows.Forms.GroupBox groupBox22;
        private System.Windows.Forms.PictureBox picSensorMap;
        private System.Windows.Forms.CheckBox chkStarGazer;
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
        private System.Windows.Forms.PictureBox pictureBoxStarGazer;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBoxMotorProtect;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.ProgressBar progressBarCharge;
        private System.Windows.Forms.Button btnStopCharge;

        private Device applicationDevice = null;

        private JoystickState state;

        /// <summary>
        /// Number of IR rows read from IrSensorConfig.xml in the constructor. It is also copied
        /// into sensorMapConfig.IrNum.
        /// </summary>
        private int irNum = 0;

        /// <summary>
        /// Number of ultrasonic rows read from UsSensorConfig.xml, also copied into
        /// sensorMapConfig.UsNum.
        /// </summary>
        private int usNum = 0;

        private int chargeCnt = 0;

        /// <summary>
        /// Delegate types whose parameters match the four callbacks Load registers: a drive
        /// command, sensor map data, a StarGazer message and a status string.
        /// </summary>
        private delegate void UpdateP2PDriveCmdDelegate(PelveTro.MotorControlCmd cmd);

        private delegate void UpdateMapServiceDelegate(FenvaTro.SensorMapData data);

        private delegate void UpdateStarGazerPosDelegate(SeldeVio.SeldeVioCommMsg msg);

        private delegate void UpdateStarGazerServiceDelegate(string msg);

        private bool driveCheck = false;

        private bool joyStickCA = true;


        /// <summary>
        /// Load sends ChgCmd &amp; 0xff as a short. For 0x3f the mask leaves the value unchanged,
        /// and only the low byte of a larger value would be sent.
        /// </summary>
        private int ChgCmd = 0x3f;

        /// <summary>
        /// Sent to powerControl.ChgCtrl in Load with the same low-byte mask, so 0 goes out as 0.
        /// </summary>
        private int chgCurrent = 0;

        private short chgStatus = 0x00;

        private short PowerPath = 0x00;

        private short chgPath = 0x00;

        private double refVol = 0.0;

        private double dcINVol = 0.0;

        /// <summary>
        /// Rewritten on every custom sensor event: true when input bit 0 reads 0, false otherwise.
        /// </summary>
        private bool InChargeStation = false;

        private bool commOK = false;

        /// <summary>
        /// Shown in txtMapRatio when the form loads.
        /// </summary>
        private double MapRatio = 35.0;

        /// <summary>
        /// The start values of 50 are replaced in Load by half the map picture box's width and
        /// height.
        /// </summary>
        private int MapX0 = 50;

        private int MapY0 = 50;

        private double HRes = 96;

        private double VRes = 96;

        private int P2PTaskPointNum = 0;

        private int P2PTaskPointCnt = 0;

        private bool MultiPointsTask = false;

        private PointSet pointSet = new PointSet();

        /// <summary>
        /// LoadPathFile is set to 1, so the members that follow are 2 through 6. P2PTask, the
        /// default below, is 3.
        /// </summary>
        private enum P2PTaskType { LoadPathFile = 1, SetPoints, P2PTask, PatrolTask, ChargeTask, WanderTask };

        private P2PTaskType _p2pTaskType = P2PTaskType.P2PTask;

        /// <summary>
        /// Readings kept per motor. The encoder and current fields are overwritten on every motor
        /// sensor event.
        /// </summary>
        private struct MotorState
        {
            public int encoderSpeed;

            public int encoderPos;

            /// <summary>
            /// Current in amperes, the raw reading divided by 728. It is shown on the form with two
            /// decimals.
            /// </summary>
            public double current;

            public double heatUpAcc;

            public bool heatUpProtect;

            public double stuckSpeedRatio;

            public int stuckLevel;

            public bool stuckProtect;
        }

        /// <summary>
        /// MotorState is a struct held in a field, so assignments such as leftMotor.encoderPos =
        /// ... write straight into the form's own copy.
        /// </summary>
        private MotorState leftMotor;

        private MotorState rightMotor;



        private bool firstCal = true;

        private int preLeftWheelPos = 0;

        private int preRightWheelPos = 0;


        private PelveTro p2pDrive = new PelveTro();
        private FenvaTro sensorMapBuilder = new FenvaTro();
        private SeldeVio starGazer = new SeldeVio();



        /// <summary>
        /// The constructor zeroes the pose, and each motor sensor event writes both wheel encoder
        /// counts into it.
        /// </summary>
        private PelveTro.RobotPosition robotPosition = new PelveTro.RobotPosition();
        /// <summary>
        /// The zero pose here is handed to sensorMapBuilder.PreSetPosition in Load, before the
        /// map-builder timer is enabled.
        /// </summary>
        private FenvaTro.RobotPosition robotMapPosition = new FenvaTro.RobotPosition();

        /// <summary>
        /// The constructor fills in the wheel geometry and motor direction, then passes this object
        /// to p2pDrive.SetRobotInfo.
        /// </summary>
        private PelveTro.RobotInfo robotInfo = new PelveTro.RobotInfo();

        private IrSensorConfigSet irSensorConfigSet = new IrSensorConfigSet();

        /// <summary>
        /// Filled in the constructor from the two XML files, then passed to
        /// sensorMapBuilder.ConfigSensor in Load.
        /// </summary>
        private FenvaTro.ConfigData sensorMapConfig = new FenvaTro.ConfigData();

        private UsSensorConfigSet usSensorConfigSet = new UsSensorConfigSet();

        /// <summary>
        /// UsDis[0..2] come from the three sonars in the standard sensor event. IrDis[0] also comes
        /// from that event, and IrDis[1..6] come from the custom sensor event.
        /// </summary>
        private FenvaTro.SensorData sensorData = new FenvaTro.SensorData();

        private PelveTro.P2PServiceStatus robotP2PStatus = PelveTro.P2PServiceStatus.Null;

        private PelveTro.SensorMapData sendMapData = new PelveTro.SensorMapData();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Sets the wheel geometry and reads the sensor layout files. Both must be done before
        /// ValraNix3DemoForm_Load hands sensorMapConfig to the map builder.
        /// </summary>
        public ValraNix3DemoForm()
        {
            // This has to run first, because the last line of the constructor reads imageList1 and
            // pictureBoxStarGazer, and those controls are created here.
            InitializeComponent();

            // Fixed geometry: MotorDir -1, 800 counts per wheel circle, wheel radius 0.0825 and
            // wheel distance 0.3. It is set before SetRobotInfo hands robotInfo to p2pDrive.
            robotInfo.MotorDir = -1;
            robotInfo.OneCircleCount = 800;
            robotInfo.WheelRadius = 0.0825;
            robotInfo.WheelDis = 0.3;
            p2pDrive.SetRobotInfo(robotInfo);

            // Both poses start at x 0, y 0 and heading 0.
            robotPosition.robotX = 0;
            robotPosition.robotY = 0;
            robotPosition.robotDir = 0;

            robotMapPosition.robotX = 0;
            robotMapPosition.robotY = 0;
            robotMapPosition.robotDir = 0;

            //load irconfig file
            string curDir = System.Environment.CurrentDirectory;
            // A failed read only shows a message. The constructor then goes on, and the count
            // taken below is whatever the table holds at that point.
            try
            {
                irSensorConfigSet.ReadXml(curDir + "\\IrSensorConfig.xml");
            }
            catch
            {
                MessageBox.Show("Unable to find IR Ranger Sensor configure file");
            }

            // The row count sets both the local irNum and IrNum in the config sent to the map
            // builder.
            irNum = irSensorConfigSet.DataTableIrSensor.Count;
            sensorMapConfig.IrNum = irNum;

            // Rows are copied only when there are 20 or fewer. With more rows the loop is skipped
            // and only IrNum is set.
            if (irNum <= 20)
            {
                for (int i = 0; i < irNum; i++)
                {
                    // Row i of the table fills IrConfigData[i], so the table order fixes the
                    // sensor index.
                    IrSensorConfigSet.DataTableIrSensorRow data = (IrSensorConfigSet.DataTableIrSensorRow)irSensorConfigSet.DataTableIrSensor.Rows[i];
                    // The row fields are parsed as the files write them, with a
                    // dot. A malformed number throws here, in the constructor.
                    sensorMapConfig.IrConfigData[i].OffsetX = double.Parse(data.OffsetX, CultureInfo.InvariantCulture);
                    sensorMapConfig.IrConfigData[i].OffsetY = double.Parse(data.OffsetY, CultureInfo.InvariantCulture);
                    sensorMapConfig.IrConfigData[i].Angle = double.Parse(data.Angle, CultureInfo.InvariantCulture);
                    sensorMapConfig.IrConfigData[i].Weight = double.Parse(data.Weight, CultureInfo.InvariantCulture);
                    // DisTag is parsed as an integer with the current culture. A non-integer value
                    // throws here, in the constructor.
                    sensorMapConfig.IrConfigData[i].DisTag = int.Parse(data.DisTag);
                }
            }

            // load usconfig file
            try
            {
                // Handled like the IR file. A missing or unreadable file only shows a message.
                usSensorConfigSet.ReadXml(curDir + "\\UsSensorConfig.xml");
            }
            catch
            {
                MessageBox.Show("Unable to find Ultrasonic Sensor configure file");
            }

            usNum = usSensorConfigSet.DataTableUsSensor.Count;
            sensorMapConfig.UsNum = usNum;
            // Same copy as the IR block, here limited to 6 rows. Above that, only UsNum is set.
            if (usNum <= 6)
            {
                for (int i = 0; i < usNum; i++)
                {
                    UsSensorConfigSet.DataTableUsSensorRow data = (UsSensorConfigSet.DataTableUsSensorRow)usSensorConfigSet.DataTableUsSensor.Rows[i];
                    sensorMapConfig.UsConfigData[i].OffsetX = double.Parse(data.OffsetX, CultureInfo.InvariantCulture);
                    sensorMapConfig.UsConfigData[i].OffsetY = double.Parse(data.OffsetY, CultureInfo.InvariantCulture);
                    sensorMapConfig.UsConfigData[i].Angle = double.Parse(data.Angle, CultureInfo.InvariantCulture);
                    sensorMapConfig.UsConfigData[i].Weight = double.Parse(data.Weight, CultureInfo.InvariantCulture);
                    sensorMapConfig.UsConfigData[i].DisTag = int.Parse(data.DisTag);
                }
            }

            // The StarGazer picture box starts with the first image in imageList1.
            pictureBoxStarGazer.Image = this.imageList1.Images[0];
        }

        private void ValraNix3DemoForm_Load(object sender, EventArgs e)
        {
            // The two controller instances are connected by name. The "motion" one supplies the
            // sensor and motor events handled below.
            motionControl.connectRobot("motion");
            powerControl.connectRobot("power");
            // The charge timer stays off when the form loads.
            tmrCharge.Enabled = false;

            // Sends the start charge command and charge current, each cut to its low byte. With
            // the field defaults these are 0x3f and 0.
            powerControl.SendCmdCHG((short)(ChgCmd & 0xff));
            powerControl.ChgCtrl((short)(chgCurrent & 0xff));

            // Each callback is registered before its service is configured or its timer is
            // enabled. FormClosed removes all four.
            p2pDrive.RegisterP2PDriveCmdCallback(new PelveTro.ElveVio_P2PDrive_Command_CALLBACK_FUNC(UpdateP2PCmd));
            sensorMapBuilder.RegisterSensorMapCallback(new FenvaTro.ElveVio_MapBuilderService_CALLBACK_FUNC(UpdateSensorMap));
            starGazer.RegisterStarGazerDataCallback(new SeldeVio.StarGazer_DATA_CALLBACK_FUNC(UpdateStarGazerData));
            starGazer.RegisterStarGazerServiceCallback(new SeldeVio.StarGazer_Service_CALLBACK_FUNC(UpdateStarGazerState));

            // The order matters: ConfigSensor takes the sensor layout built in the constructor,
            // PreSetPosition takes the zero pose, and only then does the map-builder timer start.
            sensorMapBuilder.ConfigSensor(sensorMapConfig);
            sensorMapBuilder.PreSetPosition(robotMapPosition);
            tmrSensorMapBuilder.Enabled = true;

            // Seeds the point table with one default target at x -1.0, y 0.0 and heading 0, with
            // ReverseDrive on and collision avoidance off. It is then bound to the grid, so the
            // user edits this row directly.
            PointSet.PointConfigTableRow newRow = (PointSet.PointConfigTableRow)pointSet.PointConfigTable.NewRow();
            newRow.TargetX = -1.0;
            newRow.TargetY = 0.0;
            newRow.TargetDir = 0.0;
            newRow.ForwardSpeed = 0.3;
            newRow.CAEnable = false;
            newRow.FinalPosture = true;
            newRow.Forgetable = false;
            newRow.MaxTurnSpeed = 35;
            newRow.NonStop = false;
            newRow.ReverseDrive = true;
            newRow.StopTime = 0;
            newRow.TargetTime = 200;
            newRow.TargetTolerance = 0.1;
            newRow.TargetDirTolerance = 15.0;
            pointSet.PointConfigTable.AddPointConfigTableRow(newRow);
            dataGridViewPointConfig.DataSource = pointSet.PointConfigTable;
            // Columns share the grid's width minus the row header equally, by integer division.
            // For example, a width of 600, a header of 40 and 8 columns give 70 each. With no
            // columns the loop body, and so the division, never runs.
            int column_num = dataGridViewPointConfig.ColumnCount;
            for (int i = 0; i < column_num; i++)
            {
                dataGridViewPointConfig.Columns[i].Width = (dataGridViewPointConfig.Width - dataGridViewPointConfig.RowHeadersWidth)/column_num;
            }

            txtMapRatio.Text = MapRatio.ToString();
            // The map origin is moved to the centre of pictureBoxMap. A 400 by 300 box gives MapX0
            // 200 and MapY0 150.
            MapX0 = pictureBoxMap.Width / 2;
            MapY0 = pictureBoxMap.Height / 2;
            txtMapX0.Text = MapX0.ToString();
            txtMapY0.Text = MapY0.ToString();
            // The three draw calls run after MapRatio, MapX0 and MapY0 hold their start values.
            drawMap();
            drawRobot();
            drawPath();

            // One step of the bar for each of the SetChargeTimer counts, 0 to 7200.
            progressBarCharge.Minimum = 0;
            progressBarCharge.Maximum = SetChargeTimer;

            // Joystick polling starts only if InitDirectInput returns true. Otherwise
            // tmrJoyStickPoll stays stopped.
            if (InitDirectInput())
                tmrJoyStickPoll.Start();

            tmrP2PUpdate.Enabled = true;
        }

        private void ValraNix3DemoForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // starGazer is shut down before its two callbacks are deregistered. The drive and map
            // builder callbacks are removed after that.
            starGazer.ShutDown();
            starGazer.DeregisterStarGazerDataCallback();
            starGazer.DeregisterStarGazerServiceCallback();
            p2pDrive.DeregisterP2PDriveCmdCallback();
            sensorMapBuilder.DeregisterSensorMapCallback();
        }

        private void btnCameraConnect_Click(object sender, System.EventArgs e)
        {
            // The button text holds the connect state: "Connect" means no session, and
            // "DisConnect" means connected.
            if (this.btnCameraConnect.Text == "Connect")
            {
                // Drops any earlier session before the new credentials, address and port are set.
                axVitaminCtrl1.Disconnect();
                axVitaminCtrl1.Password = this.txtCameraPWD.Text;
                axVitaminCtrl1.UserName = txtCameraID.Text;
                axVitaminCtrl1.RemoteIPAddr = this.txtCameraIP.Text;
                // A non-numeric port is taken as 0, which no camera answers.
                int port;
                int.TryParse(this.txtCameraPort.Text, out port);
                axVitaminCtrl1.HttpPort = port;
                // A nonzero result counts as failure. The button keeps the text "Connect", so the
                // next click tries again, and the camera buttons stay disabled.
                if (axVitaminCtrl1.Connect() != 0)
                {
                    lblCameraStatus.ForeColor = System.Drawing.Color.Red;
                    this.lblCameraStatus.Text = "Error";
                    groupBoxCamera.Enabled = false;
                }
                else
                {
                    lblCameraStatus.ForeColor = System.Drawing.SystemColors.ControlText;
                    this.lblCameraStatus.Text = "Connected";
                    btnCameraConnect.Text = "DisConnect";
                    groupBoxCamera.Enabled = true;
                }
            }
            else
            {
                // Disconnects and returns the button and the camera group to their unconnected
                // state.
                axVitaminCtrl1.Disconnect();
                btnCameraConnect.Text = "Connect";
                groupBoxCamera.Enabled = false;
            }
        }

        private void btnSnapShot_Click(object sender, System.EventArgs e)
        {
            this.axVitaminCtrl1.SaveSnapshot(VITAMINDECODERLib.EPictureFormat.PF_JPEG, "c:\\temp1.jpg");
        }

        private void btnPan_Click(object sender, System.EventArgs e)
        {
            this.axVitaminCtrl1.SendCameraCommand("pan");
        }

        private void btnStopPan_Click(object sender, System.EventArgs e)
        {
            this.axVitaminCtrl1.SendCameraCommand("stop");
        }

        private void btnResetPos_Click(object sender, System.EventArgs e)
        {
            this.axVitaminCtrl1.SendCameraCommand("home");
        }

        private void btnAVIRecord_Click(object sender, EventArgs e)
        {
            // Recording starts only when the control reports AVIRECORD_Stop, and any other state
            // stops it. The file goes to the current directory.
            if (axVitaminCtrl1.AVIStatus == VITAMINDECODERLib.EAVIRecordState.AVIRECORD_Stop)
            {
                axVitaminCtrl1.AVIPath = System.Environment.CurrentDirectory;
                axVitaminCtrl1.StartAVIConversion();
                btnAVIRecord.Text = "AVI Stop";
            }
            else
            {
                axVitaminCtrl1.StopAVIConversion();
                btnAVIRecord.Text = "AVI Rec";
            }
        }

        /// <summary>
        /// The camera buttons follow the control's own connection events, apart from the connect
        /// button.
        /// </summary>
        private void axVitaminCtrl1_OnConnectionBroken(object sender, AxVITAMINDECODERLib._IVitaminCtrlEvents_OnConnectionBrokenEvent e)
        {
            this.groupBoxCamera.Enabled = false;
        }

        private void axVitaminCtrl1_OnConnectionOK(object sender, AxVITAMINDECODERLib._IVitaminCtrlEvents_OnConnectionOKEvent e)
        {
            this.groupBoxCamera.Enabled = true;
        }

        private void motionControl_StandardSensorEvent(object sender, EventArgs e)
        {
            // Each sonar reading is divided by 100 and shown in metres, so a raw 150 becomes 1.5m.
            // The labels use the default number format, while the IR labels use two decimals.
            sensorData.UsDis[0] = motionControl.GetSensorSonar1() / 100.0;
            sensorData.UsDis[1] = motionControl.GetSensorSonar2() / 100.0;
            sensorData.UsDis[2] = motionControl.GetSensorSonar3() / 100.0;
            lblUsDis1.Text = sensorData.UsDis[0].ToString() + "m";
            lblUsDis2.Text = sensorData.UsDis[1].ToString() + "m";
            lblUsDis3.Text = sensorData.UsDis[2].ToString() + "m";
            // Only IR sensor 0 is read in this event. The other six are read in the custom sensor
            // event.
            sensorData.IrDis[0] = AD2Dis(motionControl.GetSensorIRRange());
            lblIRDis1.Text = sensorData.IrDis[0].ToString("0.00") + "m";
            // Raw readings scale linearly against 4095: the board reading against 9 V and the
            // motor reading against 24 V. For example, a raw 2730 shows as 6.00V on the board
            // label and 16.00V on the motor label.
            lblBoardVol.Text = (motionControl.GetSensorBatteryAD1() / 4095.0 * 9.0).ToString("0.00") + "V";
            lblMotorVol.Text = (motionControl.GetSensorBatteryAD2() / 4095.0 * 24.0).ToString("0.00") + "V";
            // Human alarm and motion values are shown as they are read and are not stored.
            lblLeftHumanAlarm.Text = motionControl.GetSensorHumanAlarm1().ToString();
            lblLeftHumanMotion.Text = motionControl.GetSensorHumanMotion1().ToString();
            lblRightHumanAlarm.Text = motionControl.GetSensorHumanAlarm2().ToString();
            lblRightHumanMotion.Text = motionControl.GetSensorHumanMotion2().ToString();
        }

        private void motionControl_CustomSensorEvent(object sender, EventArgs e)
        {
            // AD3 to AD8 fill IrDis[1] to IrDis[6] in order, after index 0 was filled by the
            // standard event.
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

            // The input word is shown on the form before its bit 0 is tested.
            short din = motionControl.GetCustomDIN();
            lblInputIO.Text = din.ToString();
            // Output bits are rebuilt from the text box; a non-numeric value counts as 0, as in Set.
            int dout;
            int.TryParse(txtOutputIO.Text, out dout);
            if ((din & 1) == 0)   //find charge station
            {
                // Sets bit 0 while keeping the other bits from the text box. For example, "4"
                // becomes 5, which is written to the controller and back to the text box.
                dout = dout | 1;
                motionControl.SetCustomDOUT((short)(dout));
                txtOutputIO.Text = dout.ToString();
                InChargeStation = true;
            }
            else
            {
                InChargeStation = false;
                // Clears only bit 0 of the outputs. The other bits keep the values entered in the
                // text box.
                dout = dout & ~1;
                // With "5" in the text box this writes 4. The output is rewritten on every event,
                // in this branch as well as the other.
                motionControl.SetCustomDOUT((short)(dout));
                txtOutputIO.Text = dout.ToString();
            }
        }

        /// <summary>
        /// Runs on each motor sensor event. It copies both encoder counts into robotPosition before
        /// encoderGps runs, so the odometry always uses the counts from this same event.
        /// StuckHeatDetect runs last, after the currents for this event are stored.
        /// </summary>
        private void motionControl_MotorSensorEvent(object sender, EventArgs e)
        {
            // Both wheels are read in the same event, so the left and right values come from one
            // sample.
            leftMotor.encoderPos = motionControl.GetEncoderPulse1();
            leftMotor.encoderSpeed = motionControl.GetEncoderSpeed1();
            // The raw current is divided by 728, so a reading of 364 gives 0.50 A.
            leftMotor.current = motionControl.GetMotorCurrent1() / 728.0;
            rightMotor.encoderPos = motionControl.GetEncoderPulse2();
            rightMotor.encoderSpeed = motionControl.GetEncoderSpeed2();
            rightMotor.current = motionControl.GetMotorCurrent2() / 728.0;



            // These counts must be stored before encoderGps runs below, in the same event.
            robotPosition.LeftWheelEncoderCnt = leftMotor.encoderPos;
            robotPosition.RightWheelEncoderCnt = rightMotor.encoderPos;

            lblLeftMotorEncoderPos.Text = leftMotor.encoderPos.ToString();
            lblRightMotorEncoderPos.Text = rightMotor.encoderPos.ToString();
            lblLeftMotorEncoderSpeed.Text = leftMotor.encoderSpeed.ToString();
            lblRightMotorEncoderSpeed.Text = rightMotor.encoderSpeed.ToString();

            lblLeftMotorCurrentFeedBack.Text = leftMotor.current.ToString("0.00") + "A";
            lblRightMotorCurrentFeedBack.Text = rightMotor.current.ToString("0.00") + "A";

            // encoderGps runs first and StuckHeatDetect second, once all readings from this event
            // have been stored.
            encoderGps();
            StuckHeatDetect();
        }
    }
}
