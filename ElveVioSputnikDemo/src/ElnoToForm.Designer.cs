namespace ElveVio.SputnikDemo
{
    partial class ElnoToForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label59;
            System.Windows.Forms.Label label63;
            System.Windows.Forms.Label label64;
            System.Windows.Forms.Label label65;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElnoToForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageSensor = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.btnLCDDisplay = new System.Windows.Forms.Button();
            this.txtLCDFilePath = new System.Windows.Forms.TextBox();
            this.groupBox25 = new System.Windows.Forms.GroupBox();
            this.powerControl = new AxValraNixCONTROLLib.AxDValraNix();
            this.btnSaveImage = new System.Windows.Forms.Button();
            this.txtMusicFilePath = new System.Windows.Forms.TextBox();
            this.btnPlayMusic = new System.Windows.Forms.Button();
            this.groupBox21 = new System.Windows.Forms.GroupBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnServoDemo = new System.Windows.Forms.Button();
            this.txtServoTime = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.vScrollBarMouth = new System.Windows.Forms.VScrollBar();
            this.vScrollBarEyeTilt = new System.Windows.Forms.VScrollBar();
            this.hScrollBarEyePan = new System.Windows.Forms.HScrollBar();
            this.vScrollBarHeadTilt = new System.Windows.Forms.VScrollBar();
            this.hScrollBarHeadPan = new System.Windows.Forms.HScrollBar();
            this.motionControl = new AxValraNixCONTROLLib.AxDValraNix();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnPosReset = new System.Windows.Forms.Button();
            this.lblEncoderGPS = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.chkEnableJoystick = new System.Windows.Forms.CheckBox();
            this.chkJoyCADrive = new System.Windows.Forms.CheckBox();
            this.groupBox26 = new System.Windows.Forms.GroupBox();
            this.lblRightWheelJoystick = new System.Windows.Forms.Label();
            this.lblLeftWheelJoystick = new System.Windows.Forms.Label();
            this.groupBox23 = new System.Windows.Forms.GroupBox();
            this.throttleLbl = new System.Windows.Forms.Label();
            this.throttle = new System.Windows.Forms.TrackBar();
            this.picJoystick = new System.Windows.Forms.PictureBox();
            label59 = new System.Windows.Forms.Label();
            this.lblX = new System.Windows.Forms.Label();
            label63 = new System.Windows.Forms.Label();
            this.lblY = new System.Windows.Forms.Label();
            label64 = new System.Windows.Forms.Label();
            this.lblZ = new System.Windows.Forms.Label();
            label65 = new System.Windows.Forms.Label();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.label62 = new System.Windows.Forms.Label();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.btnBackward = new System.Windows.Forms.Button();
            this.btnTurnRight = new System.Windows.Forms.Button();
            this.btnTurnLeft = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnForward = new System.Windows.Forms.Button();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.label58 = new System.Windows.Forms.Label();
            this.txtRotateDegreePower = new System.Windows.Forms.TextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.btnRotateDegree = new System.Windows.Forms.Button();
            this.label56 = new System.Windows.Forms.Label();
            this.txtRotateDegree = new System.Windows.Forms.TextBox();
            this.label57 = new System.Windows.Forms.Label();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.txtDriveDistancePower = new System.Windows.Forms.TextBox();
            this.label54 = new System.Windows.Forms.Label();
            this.btnDriveDistance = new System.Windows.Forms.Button();
            this.label52 = new System.Windows.Forms.Label();
            this.txtDriveDistance = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.btnSetDriveSpeed = new System.Windows.Forms.Button();
            this.label49 = new System.Windows.Forms.Label();
            this.txtRightSpeed = new System.Windows.Forms.TextBox();
            this.txtLeftSpeed = new System.Windows.Forms.TextBox();
            this.label50 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnSetDrivePower = new System.Windows.Forms.Button();
            this.label48 = new System.Windows.Forms.Label();
            this.txtRightDrivePower = new System.Windows.Forms.TextBox();
            this.txtLeftDrivePower = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.radioChannel3Off = new System.Windows.Forms.RadioButton();
            this.radioChannel3On = new System.Windows.Forms.RadioButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.radioChannel2Off = new System.Windows.Forms.RadioButton();
            this.radioChannel2On = new System.Windows.Forms.RadioButton();
            this.label39 = new System.Windows.Forms.Label();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.radioChannel1Off = new System.Windows.Forms.RadioButton();
            this.radioChannel1On = new System.Windows.Forms.RadioButton();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.btnStopCharge = new System.Windows.Forms.Button();
            this.label72 = new System.Windows.Forms.Label();
            this.progressBarCharge = new System.Windows.Forms.ProgressBar();
            this.chkChargeBattery2 = new System.Windows.Forms.CheckBox();
            this.chkChargeBattery1 = new System.Windows.Forms.CheckBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.chkPowerByDCIN = new System.Windows.Forms.CheckBox();
            this.chkPowerByBattery2 = new System.Windows.Forms.CheckBox();
            this.chkPowerbyBattery1 = new System.Windows.Forms.CheckBox();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.lblDCINState = new System.Windows.Forms.Label();
            this.lblBattery2State = new System.Windows.Forms.Label();
            this.lblBattery1State = new System.Windows.Forms.Label();
            this.lblBattery2Temp = new System.Windows.Forms.Label();
            this.lblBattery1Temp = new System.Windows.Forms.Label();
            this.lblDCINVol = new System.Windows.Forms.Label();
            this.lblBattery2Vol = new System.Windows.Forms.Label();
            this.lblBattery1Vol = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.groupBox24 = new System.Windows.Forms.GroupBox();
            this.btnSetOutputIO = new System.Windows.Forms.Button();
            this.txtOutputIO = new System.Windows.Forms.TextBox();
            this.lblInputIO = new System.Windows.Forms.Label();
            this.label67 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.lblRightHumanAlarm = new System.Windows.Forms.Label();
            this.lblRightHumanMotion = new System.Windows.Forms.Label();
            this.lblLeftHumanAlarm = new System.Windows.Forms.Label();
            this.lblLeftHumanMotion = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxMotorProtect = new System.Windows.Forms.CheckBox();
            this.lblRightMotorStuckState = new System.Windows.Forms.Label();
            this.lblRightMotorHeatProtectState = new System.Windows.Forms.Label();
            this.lblLeftMotorStuckState = new System.Windows.Forms.Label();
            this.lblLeftMotorHeatProtectState = new System.Windows.Forms.Label();
            this.label74 = new System.Windows.Forms.Label();
            this.label73 = new System.Windows.Forms.Label();
            this.lblRightMotorCurrentFeedBack = new System.Windows.Forms.Label();
            this.lblRightMotorEncoderSpeed = new System.Windows.Forms.Label();
            this.lblRightMotorEncoderPos = new System.Windows.Forms.Label();
            this.lblLeftMotorCurrentFeedBack = new System.Windows.Forms.Label();
            this.lblLeftMotorEncoderSpeed = new System.Windows.Forms.Label();
            this.lblLeftMotorEncoderPos = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblMotorVol = new System.Windows.Forms.Label();
            this.lblBoardVol = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.lblIRDis7 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.lblIRDis6 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.lblIRDis5 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.lblIRDis4 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lblIRDis3 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblIRDis2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblIRDis1 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblUsDis3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblUsDis2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblUsDis1 = new System.Windows.Forms.Label();
            this.tabPagePathControl = new System.Windows.Forms.TabPage();
            this.lblP2PTest = new System.Windows.Forms.Label();
            this.lblP2PCmdTime = new System.Windows.Forms.Label();
            this.label76 = new System.Windows.Forms.Label();
            this.lblRightWheelCmd = new System.Windows.Forms.Label();
            this.label77 = new System.Windows.Forms.Label();
            this.lblLeftWheelCmd = new System.Windows.Forms.Label();
            this.label70 = new System.Windows.Forms.Label();
            this.lblP2PCmd = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.pictureBoxRobot = new System.Windows.Forms.PictureBox();
            this.label91 = new System.Windows.Forms.Label();
            this.trackBarWanderSpeed = new System.Windows.Forms.TrackBar();
            this.label96 = new System.Windows.Forms.Label();
            this.comboBoxP2PTask = new System.Windows.Forms.ComboBox();
            this.chkMousePointToMove = new System.Windows.Forms.CheckBox();
            this.txtMapY0 = new System.Windows.Forms.TextBox();
            this.txtMapX0 = new System.Windows.Forms.TextBox();
            this.label83 = new System.Windows.Forms.Label();
            this.label82 = new System.Windows.Forms.Label();
            this.txtMapRatio = new System.Windows.Forms.TextBox();
            this.label81 = new System.Windows.Forms.Label();
            this.pictureBoxMap = new System.Windows.Forms.PictureBox();
            this.btnOpenPathFile = new System.Windows.Forms.Button();
            this.txtOpenPathFile = new System.Windows.Forms.TextBox();
            this.btnSetMotorProtect = new System.Windows.Forms.Button();
            this.btnP2PStop = new System.Windows.Forms.Button();
            this.btnP2PGo = new System.Windows.Forms.Button();
            this.lblP2PStatus = new System.Windows.Forms.Label();
            this.label71 = new System.Windows.Forms.Label();
            this.dataGridViewPointConfig = new System.Windows.Forms.DataGridView();
            this.tabPageConstellation = new System.Windows.Forms.TabPage();
            this.groupBox22 = new System.Windows.Forms.GroupBox();
            this.picSensorMap = new System.Windows.Forms.PictureBox();
            this.tmrCharge = new System.Windows.Forms.Timer(this.components);
            this.tmrJoyStickPoll = new System.Windows.Forms.Timer(this.components);
            this.tmrSensorMapBuilder = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tmrControl = new System.Windows.Forms.Timer(this.components);
            this.tmrP2PUpdate = new System.Windows.Forms.Timer(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.tmrServoDemo = new System.Windows.Forms.Timer(this.components);
            this.tmrImage = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPageSensor.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox25.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.powerControl)).BeginInit();
            this.groupBox21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.motionControl)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox26.SuspendLayout();
            this.groupBox23.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.throttle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picJoystick)).BeginInit();
            this.groupBox20.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox24.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPagePathControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRobot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarWanderSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPointConfig)).BeginInit();
            this.tabPageConstellation.SuspendLayout();
            this.groupBox22.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSensorMap)).BeginInit();
            this.SuspendLayout();
            // 
            // label59
            // 
            label59.AutoSize = true;
            label59.Location = new System.Drawing.Point(6, 109);
            label59.Name = "label59";
            label59.Size = new System.Drawing.Size(46, 13);
            label59.TabIndex = 14;
            label59.Text = "Throttle:";
            // 
            // label63
            // 
            label63.AutoSize = true;
            label63.Location = new System.Drawing.Point(6, 84);
            label63.Name = "label63";
            label63.Size = new System.Drawing.Size(17, 13);
            label63.TabIndex = 7;
            label63.Text = "Z:";
            // 
            // label64
            // 
            label64.AutoSize = true;
            label64.Location = new System.Drawing.Point(6, 67);
            label64.Name = "label64";
            label64.Size = new System.Drawing.Size(17, 13);
            label64.TabIndex = 6;
            label64.Text = "Y:";
            label64.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label65
            // 
            label65.AutoSize = true;
            label65.Location = new System.Drawing.Point(6, 50);
            label65.Name = "label65";
            label65.Size = new System.Drawing.Size(17, 13);
            label65.TabIndex = 5;
            label65.Text = "X:";
            label65.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageSensor);
            this.tabControl1.Controls.Add(this.tabPagePathControl);
            this.tabControl1.Controls.Add(this.tabPageConstellation);
            this.tabControl1.Location = new System.Drawing.Point(12, 2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1040, 702);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPageSensor
            // 
            this.tabPageSensor.Controls.Add(this.groupBox9);
            this.tabPageSensor.Controls.Add(this.groupBox25);
            this.tabPageSensor.Controls.Add(this.groupBox21);
            this.tabPageSensor.Controls.Add(this.motionControl);
            this.tabPageSensor.Controls.Add(this.groupBox1);
            this.tabPageSensor.Controls.Add(this.groupBox15);
            this.tabPageSensor.Controls.Add(this.groupBox6);
            this.tabPageSensor.Controls.Add(this.groupBox12);
            this.tabPageSensor.Controls.Add(this.groupBox13);
            this.tabPageSensor.Controls.Add(this.groupBox14);
            this.tabPageSensor.Controls.Add(this.groupBox24);
            this.tabPageSensor.Controls.Add(this.groupBox5);
            this.tabPageSensor.Controls.Add(this.groupBox3);
            this.tabPageSensor.Controls.Add(this.groupBox4);
            this.tabPageSensor.Controls.Add(this.groupBox2);
            this.tabPageSensor.Location = new System.Drawing.Point(4, 22);
            this.tabPageSensor.Name = "tabPageSensor";
            this.tabPageSensor.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSensor.Size = new System.Drawing.Size(1032, 676);
            this.tabPageSensor.TabIndex = 0;
            this.tabPageSensor.Text = "Main Sensor Info";
            this.tabPageSensor.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.btnLCDDisplay);
            this.groupBox9.Controls.Add(this.txtLCDFilePath);
            this.groupBox9.Location = new System.Drawing.Point(618, 297);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(398, 52);
            this.groupBox9.TabIndex = 56;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "LCD Display";
            // 
            // btnLCDDisplay
            // 
            this.btnLCDDisplay.BackColor = System.Drawing.Color.Transparent;
            this.btnLCDDisplay.Location = new System.Drawing.Point(272, 15);
            this.btnLCDDisplay.Name = "btnLCDDisplay";
            this.btnLCDDisplay.Size = new System.Drawing.Size(64, 28);
            this.btnLCDDisplay.TabIndex = 57;
            this.btnLCDDisplay.Text = "Display";
            this.btnLCDDisplay.UseVisualStyleBackColor = false;
            this.btnLCDDisplay.Click += new System.EventHandler(this.btnLCDDisplay_Click);
            // 
            // txtLCDFilePath
            // 
            this.txtLCDFilePath.Enabled = false;
            this.txtLCDFilePath.Location = new System.Drawing.Point(13, 19);
            this.txtLCDFilePath.Name = "txtLCDFilePath";
            this.txtLCDFilePath.Size = new System.Drawing.Size(225, 20);
            this.txtLCDFilePath.TabIndex = 56;
            // 
            // groupBox25
            // 
            this.groupBox25.Controls.Add(this.powerControl);
            this.groupBox25.Controls.Add(this.btnSaveImage);
            this.groupBox25.Controls.Add(this.txtMusicFilePath);
            this.groupBox25.Controls.Add(this.btnPlayMusic);
            this.groupBox25.Location = new System.Drawing.Point(6, 0);
            this.groupBox25.Name = "groupBox25";
            this.groupBox25.Size = new System.Drawing.Size(203, 283);
            this.groupBox25.TabIndex = 55;
            this.groupBox25.TabStop = false;
            this.groupBox25.Text = "groupBox25";
            // 
            // powerControl
            // 
            this.powerControl.Enabled = true;
            this.powerControl.Location = new System.Drawing.Point(16, 23);
            this.powerControl.Name = "powerControl";
            this.powerControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("powerControl.OcxState")));
            this.powerControl.Size = new System.Drawing.Size(165, 141);
            this.powerControl.TabIndex = 58;
            this.powerControl.CustomSensorEvent += new System.EventHandler(this.powerControl_CustomSensorEvent);
            // 
            // btnSaveImage
            // 
            this.btnSaveImage.Location = new System.Drawing.Point(29, 245);
            this.btnSaveImage.Name = "btnSaveImage";
            this.btnSaveImage.Size = new System.Drawing.Size(112, 23);
            this.btnSaveImage.TabIndex = 56;
            this.btnSaveImage.Text = "SaveImage";
            this.btnSaveImage.UseVisualStyleBackColor = true;
            this.btnSaveImage.Click += new System.EventHandler(this.btnSaveImage_Click);
            // 
            // txtMusicFilePath
            // 
            this.txtMusicFilePath.Enabled = false;
            this.txtMusicFilePath.Location = new System.Drawing.Point(16, 180);
            this.txtMusicFilePath.Name = "txtMusicFilePath";
            this.txtMusicFilePath.Size = new System.Drawing.Size(155, 20);
            this.txtMusicFilePath.TabIndex = 55;
            // 
            // btnPlayMusic
            // 
            this.btnPlayMusic.Location = new System.Drawing.Point(29, 219);
            this.btnPlayMusic.Name = "btnPlayMusic";
            this.btnPlayMusic.Size = new System.Drawing.Size(112, 20);
            this.btnPlayMusic.TabIndex = 54;
            this.btnPlayMusic.Text = "PlayMusic";
            this.btnPlayMusic.UseVisualStyleBackColor = true;
            this.btnPlayMusic.Click += new System.EventHandler(this.btnPlayMusic_Click);
            // 
            // groupBox21
            // 
            this.groupBox21.Controls.Add(this.btnReset);
            this.groupBox21.Controls.Add(this.btnServoDemo);
            this.groupBox21.Controls.Add(this.txtServoTime);
            this.groupBox21.Controls.Add(this.label29);
            this.groupBox21.Controls.Add(this.label28);
            this.groupBox21.Controls.Add(this.label23);
            this.groupBox21.Controls.Add(this.label19);
            this.groupBox21.Controls.Add(this.label4);
            this.groupBox21.Controls.Add(this.label2);
            this.groupBox21.Controls.Add(this.vScrollBarMouth);
            this.groupBox21.Controls.Add(this.vScrollBarEyeTilt);
            this.groupBox21.Controls.Add(this.hScrollBarEyePan);
            this.groupBox21.Controls.Add(this.vScrollBarHeadTilt);
            this.groupBox21.Controls.Add(this.hScrollBarHeadPan);
            this.groupBox21.Location = new System.Drawing.Point(215, 0);
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.Size = new System.Drawing.Size(397, 283);
            this.groupBox21.TabIndex = 0;
            this.groupBox21.TabStop = false;
            this.groupBox21.Text = "Head && Eye Control";
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(310, 120);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(69, 20);
            this.btnReset.TabIndex = 58;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnServoDemo
            // 
            this.btnServoDemo.Location = new System.Drawing.Point(310, 58);
            this.btnServoDemo.Name = "btnServoDemo";
            this.btnServoDemo.Size = new System.Drawing.Size(69, 20);
            this.btnServoDemo.TabIndex = 57;
            this.btnServoDemo.Text = "Demo";
            this.btnServoDemo.UseVisualStyleBackColor = true;
            this.btnServoDemo.Click += new System.EventHandler(this.btnServoDemo_Click);
            // 
            // txtServoTime
            // 
            this.txtServoTime.Enabled = false;
            this.txtServoTime.Location = new System.Drawing.Point(97, 242);
            this.txtServoTime.Name = "txtServoTime";
            this.txtServoTime.Size = new System.Drawing.Size(89, 20);
            this.txtServoTime.TabIndex = 56;
            this.txtServoTime.Text = "2000";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.BackColor = System.Drawing.Color.Transparent;
            this.label29.ForeColor = System.Drawing.Color.Blue;
            this.label29.Location = new System.Drawing.Point(26, 245);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(33, 13);
            this.label29.TabIndex = 10;
            this.label29.Text = "Time:";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.BackColor = System.Drawing.Color.Transparent;
            this.label28.ForeColor = System.Drawing.Color.Blue;
            this.label28.Location = new System.Drawing.Point(180, 206);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(39, 13);
            this.label28.TabIndex = 9;
            this.label28.Text = "Mouse";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.BackColor = System.Drawing.Color.Transparent;
            this.label23.ForeColor = System.Drawing.Color.Blue;
            this.label23.Location = new System.Drawing.Point(177, 130);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(42, 13);
            this.label23.TabIndex = 8;
            this.label23.Text = "Eye Tilt";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.ForeColor = System.Drawing.Color.Blue;
            this.label19.Location = new System.Drawing.Point(6, 94);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(47, 13);
            this.label19.TabIndex = 7;
            this.label19.Text = "Eye Pan";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(169, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Head Tilt";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(2, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Head Pan";
            // 
            // vScrollBarMouth
            // 
            this.vScrollBarMouth.Location = new System.Drawing.Point(262, 188);
            this.vScrollBarMouth.Name = "vScrollBarMouth";
            this.vScrollBarMouth.Size = new System.Drawing.Size(18, 80);
            this.vScrollBarMouth.SmallChange = 10;
            this.vScrollBarMouth.TabIndex = 4;
            this.vScrollBarMouth.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarMouth_Scroll);
            // 
            // vScrollBarEyeTilt
            // 
            this.vScrollBarEyeTilt.Location = new System.Drawing.Point(261, 102);
            this.vScrollBarEyeTilt.Name = "vScrollBarEyeTilt";
            this.vScrollBarEyeTilt.Size = new System.Drawing.Size(18, 80);
            this.vScrollBarEyeTilt.SmallChange = 10;
            this.vScrollBarEyeTilt.TabIndex = 3;
            this.vScrollBarEyeTilt.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarEyeTilt_Scroll);
            // 
            // hScrollBarEyePan
            // 
            this.hScrollBarEyePan.Location = new System.Drawing.Point(9, 130);
            this.hScrollBarEyePan.Name = "hScrollBarEyePan";
            this.hScrollBarEyePan.Size = new System.Drawing.Size(127, 18);
            this.hScrollBarEyePan.SmallChange = 10;
            this.hScrollBarEyePan.TabIndex = 2;
            this.hScrollBarEyePan.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarEyePan_Scroll);
            // 
            // vScrollBarHeadTilt
            // 
            this.vScrollBarHeadTilt.Location = new System.Drawing.Point(261, 17);
            this.vScrollBarHeadTilt.Name = "vScrollBarHeadTilt";
            this.vScrollBarHeadTilt.Size = new System.Drawing.Size(18, 80);
            this.vScrollBarHeadTilt.SmallChange = 10;
            this.vScrollBarHeadTilt.TabIndex = 1;
            this.vScrollBarHeadTilt.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarHeadTilt_Scroll);
            // 
            // hScrollBarHeadPan
            // 
            this.hScrollBarHeadPan.Location = new System.Drawing.Point(9, 43);
            this.hScrollBarHeadPan.Name = "hScrollBarHeadPan";
            this.hScrollBarHeadPan.Size = new System.Drawing.Size(127, 18);
            this.hScrollBarHeadPan.SmallChange = 10;
            this.hScrollBarHeadPan.TabIndex = 0;
            this.hScrollBarHeadPan.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarHeadPan_Scroll);
            // 
            // motionControl
            // 
            this.motionControl.Enabled = true;
            this.motionControl.Location = new System.Drawing.Point(538, 298);
            this.motionControl.Name = "motionControl";
            this.motionControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("motionControl.OcxState")));
            this.motionControl.Size = new System.Drawing.Size(25, 24);
            this.motionControl.TabIndex = 46;
            this.motionControl.Visible = false;
            this.motionControl.StandardSensorEvent += new System.EventHandler(this.motionControl_StandardSensorEvent);
            this.motionControl.MotorSensorEvent += new System.EventHandler(this.motionControl_MotorSensorEvent);
            this.motionControl.CustomSensorEvent += new System.EventHandler(this.motionControl_CustomSensorEvent);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnPosReset);
            this.groupBox1.Controls.Add(this.lblEncoderGPS);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(6, 583);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(525, 87);
            this.groupBox1.TabIndex = 45;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Position Information";
            // 
            // btnPosReset
            // 
            this.btnPosReset.Location = new System.Drawing.Point(404, 32);
            this.btnPosReset.Name = "btnPosReset";
            this.btnPosReset.Size = new System.Drawing.Size(90, 20);
            this.btnPosReset.TabIndex = 33;
            this.btnPosReset.Text = "Set Position";
            this.btnPosReset.UseVisualStyleBackColor = true;
            // 
            // lblEncoderGPS
            // 
            this.lblEncoderGPS.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblEncoderGPS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblEncoderGPS.Location = new System.Drawing.Point(128, 29);
            this.lblEncoderGPS.Name = "lblEncoderGPS";
            this.lblEncoderGPS.Size = new System.Drawing.Size(208, 20);
            this.lblEncoderGPS.TabIndex = 31;
            this.lblEncoderGPS.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(13, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 29;
            this.label3.Text = "Encoder GPS:";
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.chkEnableJoystick);
            this.groupBox15.Controls.Add(this.chkJoyCADrive);
            this.groupBox15.Controls.Add(this.groupBox26);
            this.groupBox15.Controls.Add(this.groupBox23);
            this.groupBox15.Controls.Add(this.groupBox20);
            this.groupBox15.Controls.Add(this.groupBox19);
            this.groupBox15.Controls.Add(this.groupBox18);
            this.groupBox15.Controls.Add(this.groupBox17);
            this.groupBox15.Controls.Add(this.groupBox16);
            this.groupBox15.Location = new System.Drawing.Point(537, 349);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(479, 321);
            this.groupBox15.TabIndex = 44;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "Motion Control";
            // 
            // chkEnableJoystick
            // 
            this.chkEnableJoystick.AutoSize = true;
            this.chkEnableJoystick.Location = new System.Drawing.Point(349, 299);
            this.chkEnableJoystick.Name = "chkEnableJoystick";
            this.chkEnableJoystick.Size = new System.Drawing.Size(100, 17);
            this.chkEnableJoystick.TabIndex = 42;
            this.chkEnableJoystick.Text = "Enable Joystick";
            this.chkEnableJoystick.UseVisualStyleBackColor = true;
            // 
            // chkJoyCADrive
            // 
            this.chkJoyCADrive.AutoSize = true;
            this.chkJoyCADrive.Location = new System.Drawing.Point(212, 299);
            this.chkJoyCADrive.Name = "chkJoyCADrive";
            this.chkJoyCADrive.Size = new System.Drawing.Size(111, 17);
            this.chkJoyCADrive.TabIndex = 41;
            this.chkJoyCADrive.Text = "JoyStick CA Drive";
            this.chkJoyCADrive.UseVisualStyleBackColor = true;
            // 
            // groupBox26
            // 
            this.groupBox26.Controls.Add(this.lblRightWheelJoystick);
            this.groupBox26.Controls.Add(this.lblLeftWheelJoystick);
            this.groupBox26.Location = new System.Drawing.Point(18, 266);
            this.groupBox26.Name = "groupBox26";
            this.groupBox26.Size = new System.Drawing.Size(188, 41);
            this.groupBox26.TabIndex = 40;
            this.groupBox26.TabStop = false;
            this.groupBox26.Text = "JoySitck send out Wheel Power";
            // 
            // lblRightWheelJoystick
            // 
            this.lblRightWheelJoystick.Location = new System.Drawing.Point(108, 16);
            this.lblRightWheelJoystick.Name = "lblRightWheelJoystick";
            this.lblRightWheelJoystick.Size = new System.Drawing.Size(55, 13);
            this.lblRightWheelJoystick.TabIndex = 1;
            this.lblRightWheelJoystick.Text = "0";
            // 
            // lblLeftWheelJoystick
            // 
            this.lblLeftWheelJoystick.Location = new System.Drawing.Point(19, 16);
            this.lblLeftWheelJoystick.Name = "lblLeftWheelJoystick";
            this.lblLeftWheelJoystick.Size = new System.Drawing.Size(52, 13);
            this.lblLeftWheelJoystick.TabIndex = 0;
            this.lblLeftWheelJoystick.Text = "0";
            // 
            // groupBox23
            // 
            this.groupBox23.Controls.Add(this.throttleLbl);
            this.groupBox23.Controls.Add(this.throttle);
            this.groupBox23.Controls.Add(this.picJoystick);
            this.groupBox23.Controls.Add(label59);
            this.groupBox23.Controls.Add(this.lblX);
            this.groupBox23.Controls.Add(label63);
            this.groupBox23.Controls.Add(this.lblY);
            this.groupBox23.Controls.Add(label64);
            this.groupBox23.Controls.Add(this.lblZ);
            this.groupBox23.Controls.Add(label65);
            this.groupBox23.Location = new System.Drawing.Point(269, 143);
            this.groupBox23.Name = "groupBox23";
            this.groupBox23.Size = new System.Drawing.Size(195, 147);
            this.groupBox23.TabIndex = 31;
            this.groupBox23.TabStop = false;
            this.groupBox23.Text = "Direct Input Device";
            // 
            // throttleLbl
            // 
            this.throttleLbl.Location = new System.Drawing.Point(61, 109);
            this.throttleLbl.Name = "throttleLbl";
            this.throttleLbl.Size = new System.Drawing.Size(50, 13);
            this.throttleLbl.TabIndex = 15;
            this.throttleLbl.Text = "75%";
            // 
            // throttle
            // 
            this.throttle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.throttle.Location = new System.Drawing.Point(135, 34);
            this.throttle.Maximum = 100;
            this.throttle.Name = "throttle";
            this.throttle.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.throttle.Size = new System.Drawing.Size(45, 93);
            this.throttle.TabIndex = 13;
            this.throttle.TickFrequency = 10;
            this.throttle.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.throttle.Value = 75;
            // 
            // picJoystick
            // 
            this.picJoystick.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picJoystick.Location = new System.Drawing.Point(72, 50);
            this.picJoystick.Name = "picJoystick";
            this.picJoystick.Size = new System.Drawing.Size(49, 49);
            this.picJoystick.TabIndex = 10;
            this.picJoystick.TabStop = false;
            // 
            // lblX
            // 
            this.lblX.Location = new System.Drawing.Point(32, 50);
            this.lblX.Name = "lblX";
            this.lblX.Size = new System.Drawing.Size(35, 13);
            this.lblX.TabIndex = 2;
            this.lblX.Text = "0";
            this.lblX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblY
            // 
            this.lblY.Location = new System.Drawing.Point(32, 67);
            this.lblY.Name = "lblY";
            this.lblY.Size = new System.Drawing.Size(35, 13);
            this.lblY.TabIndex = 3;
            this.lblY.Text = "0";
            this.lblY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblZ
            // 
            this.lblZ.Location = new System.Drawing.Point(32, 84);
            this.lblZ.Name = "lblZ";
            this.lblZ.Size = new System.Drawing.Size(35, 13);
            this.lblZ.TabIndex = 4;
            this.lblZ.Text = "0";
            this.lblZ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.label62);
            this.groupBox20.Controls.Add(this.hScrollBar1);
            this.groupBox20.Controls.Add(this.btnBackward);
            this.groupBox20.Controls.Add(this.btnTurnRight);
            this.groupBox20.Controls.Add(this.btnTurnLeft);
            this.groupBox20.Controls.Add(this.btnStop);
            this.groupBox20.Controls.Add(this.btnForward);
            this.groupBox20.Location = new System.Drawing.Point(304, 6);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(125, 131);
            this.groupBox20.TabIndex = 5;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "Chasis Control";
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.ForeColor = System.Drawing.Color.Blue;
            this.label62.Location = new System.Drawing.Point(9, 95);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(38, 13);
            this.label62.TabIndex = 6;
            this.label62.Text = "Speed";
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(15, 108);
            this.hScrollBar1.Maximum = 800;
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(98, 14);
            this.hScrollBar1.SmallChange = 10;
            this.hScrollBar1.TabIndex = 5;
            this.hScrollBar1.Value = 400;
            // 
            // btnBackward
            // 
            this.btnBackward.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBackward.Location = new System.Drawing.Point(49, 69);
            this.btnBackward.Name = "btnBackward";
            this.btnBackward.Size = new System.Drawing.Size(32, 27);
            this.btnBackward.TabIndex = 4;
            this.btnBackward.Text = "v";
            this.btnBackward.UseVisualStyleBackColor = true;
            this.btnBackward.Click += new System.EventHandler(this.btnBackward_Click);
            // 
            // btnTurnRight
            // 
            this.btnTurnRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTurnRight.Location = new System.Drawing.Point(81, 43);
            this.btnTurnRight.Name = "btnTurnRight";
            this.btnTurnRight.Size = new System.Drawing.Size(32, 27);
            this.btnTurnRight.TabIndex = 3;
            this.btnTurnRight.Text = ">";
            this.btnTurnRight.UseVisualStyleBackColor = true;
            this.btnTurnRight.Click += new System.EventHandler(this.btnTurnRight_Click);
            // 
            // btnTurnLeft
            // 
            this.btnTurnLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTurnLeft.Location = new System.Drawing.Point(15, 43);
            this.btnTurnLeft.Name = "btnTurnLeft";
            this.btnTurnLeft.Size = new System.Drawing.Size(32, 27);
            this.btnTurnLeft.TabIndex = 2;
            this.btnTurnLeft.Text = "<";
            this.btnTurnLeft.UseVisualStyleBackColor = true;
            this.btnTurnLeft.Click += new System.EventHandler(this.btnTurnLeft_Click);
            // 
            // btnStop
            // 
            this.btnStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStop.Location = new System.Drawing.Point(49, 43);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(32, 27);
            this.btnStop.TabIndex = 1;
            this.btnStop.Text = "O";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnForward
            // 
            this.btnForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnForward.Location = new System.Drawing.Point(49, 17);
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new System.Drawing.Size(32, 27);
            this.btnForward.TabIndex = 0;
            this.btnForward.Text = "^";
            this.btnForward.UseVisualStyleBackColor = true;
            this.btnForward.Click += new System.EventHandler(this.btnForward_Click);
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this.label58);
            this.groupBox19.Controls.Add(this.txtRotateDegreePower);
            this.groupBox19.Controls.Add(this.label55);
            this.groupBox19.Controls.Add(this.btnRotateDegree);
            this.groupBox19.Controls.Add(this.label56);
            this.groupBox19.Controls.Add(this.txtRotateDegree);
            this.groupBox19.Controls.Add(this.label57);
            this.groupBox19.Location = new System.Drawing.Point(9, 126);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(125, 135);
            this.groupBox19.TabIndex = 4;
            this.groupBox19.TabStop = false;
            this.groupBox19.Text = "Set Rotate Degree";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.ForeColor = System.Drawing.Color.Blue;
            this.label58.Location = new System.Drawing.Point(7, 41);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(60, 13);
            this.label58.TabIndex = 24;
            this.label58.Text = "unit:degree";
            // 
            // txtRotateDegreePower
            // 
            this.txtRotateDegreePower.Location = new System.Drawing.Point(58, 58);
            this.txtRotateDegreePower.Name = "txtRotateDegreePower";
            this.txtRotateDegreePower.Size = new System.Drawing.Size(50, 20);
            this.txtRotateDegreePower.TabIndex = 23;
            this.txtRotateDegreePower.Text = "2000";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.ForeColor = System.Drawing.Color.Blue;
            this.label55.Location = new System.Drawing.Point(6, 61);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(33, 13);
            this.label55.TabIndex = 22;
            this.label55.Text = "Time:";
            // 
            // btnRotateDegree
            // 
            this.btnRotateDegree.Location = new System.Drawing.Point(61, 88);
            this.btnRotateDegree.Name = "btnRotateDegree";
            this.btnRotateDegree.Size = new System.Drawing.Size(47, 24);
            this.btnRotateDegree.TabIndex = 21;
            this.btnRotateDegree.Text = "Go";
            this.btnRotateDegree.UseVisualStyleBackColor = true;
            this.btnRotateDegree.Click += new System.EventHandler(this.btnRotateDegree_Click);
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.ForeColor = System.Drawing.Color.Blue;
            this.label56.Location = new System.Drawing.Point(8, 87);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(40, 13);
            this.label56.TabIndex = 20;
            this.label56.Text = "unit:ms";
            // 
            // txtRotateDegree
            // 
            this.txtRotateDegree.Location = new System.Drawing.Point(61, 18);
            this.txtRotateDegree.Name = "txtRotateDegree";
            this.txtRotateDegree.Size = new System.Drawing.Size(50, 20);
            this.txtRotateDegree.TabIndex = 19;
            this.txtRotateDegree.Text = "45";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.ForeColor = System.Drawing.Color.Blue;
            this.label57.Location = new System.Drawing.Point(7, 24);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(45, 13);
            this.label57.TabIndex = 18;
            this.label57.Text = "Degree:";
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.txtDriveDistancePower);
            this.groupBox18.Controls.Add(this.label54);
            this.groupBox18.Controls.Add(this.btnDriveDistance);
            this.groupBox18.Controls.Add(this.label52);
            this.groupBox18.Controls.Add(this.txtDriveDistance);
            this.groupBox18.Controls.Add(this.label53);
            this.groupBox18.Location = new System.Drawing.Point(140, 126);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(123, 135);
            this.groupBox18.TabIndex = 3;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "Set Drive Distance";
            // 
            // txtDriveDistancePower
            // 
            this.txtDriveDistancePower.Location = new System.Drawing.Point(59, 38);
            this.txtDriveDistancePower.Name = "txtDriveDistancePower";
            this.txtDriveDistancePower.Size = new System.Drawing.Size(50, 20);
            this.txtDriveDistancePower.TabIndex = 17;
            this.txtDriveDistancePower.Text = "2000";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.ForeColor = System.Drawing.Color.Blue;
            this.label54.Location = new System.Drawing.Point(12, 41);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(33, 13);
            this.label54.TabIndex = 16;
            this.label54.Text = "Time:";
            // 
            // btnDriveDistance
            // 
            this.btnDriveDistance.Location = new System.Drawing.Point(55, 82);
            this.btnDriveDistance.Name = "btnDriveDistance";
            this.btnDriveDistance.Size = new System.Drawing.Size(47, 24);
            this.btnDriveDistance.TabIndex = 15;
            this.btnDriveDistance.Text = "Go";
            this.btnDriveDistance.UseVisualStyleBackColor = true;
            this.btnDriveDistance.Click += new System.EventHandler(this.btnDriveDistance_Click);
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.ForeColor = System.Drawing.Color.Blue;
            this.label52.Location = new System.Drawing.Point(6, 69);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(40, 13);
            this.label52.TabIndex = 14;
            this.label52.Text = "unit:ms";
            // 
            // txtDriveDistance
            // 
            this.txtDriveDistance.Location = new System.Drawing.Point(59, 12);
            this.txtDriveDistance.Name = "txtDriveDistance";
            this.txtDriveDistance.Size = new System.Drawing.Size(50, 20);
            this.txtDriveDistance.TabIndex = 13;
            this.txtDriveDistance.Text = "0.5";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.ForeColor = System.Drawing.Color.Blue;
            this.label53.Location = new System.Drawing.Point(5, 18);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(52, 13);
            this.label53.TabIndex = 12;
            this.label53.Text = "Distance:";
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.btnSetDriveSpeed);
            this.groupBox17.Controls.Add(this.label49);
            this.groupBox17.Controls.Add(this.txtRightSpeed);
            this.groupBox17.Controls.Add(this.txtLeftSpeed);
            this.groupBox17.Controls.Add(this.label50);
            this.groupBox17.Controls.Add(this.label51);
            this.groupBox17.Location = new System.Drawing.Point(140, 15);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(123, 99);
            this.groupBox17.TabIndex = 2;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "Set Drive Speed";
            // 
            // btnSetDriveSpeed
            // 
            this.btnSetDriveSpeed.Location = new System.Drawing.Point(53, 71);
            this.btnSetDriveSpeed.Name = "btnSetDriveSpeed";
            this.btnSetDriveSpeed.Size = new System.Drawing.Size(47, 24);
            this.btnSetDriveSpeed.TabIndex = 11;
            this.btnSetDriveSpeed.Text = "Go";
            this.btnSetDriveSpeed.UseVisualStyleBackColor = true;
            this.btnSetDriveSpeed.Click += new System.EventHandler(this.btnSetDriveSpeed_Click);
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.ForeColor = System.Drawing.Color.Blue;
            this.label49.Location = new System.Drawing.Point(7, 75);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(0, 13);
            this.label49.TabIndex = 10;
            // 
            // txtRightSpeed
            // 
            this.txtRightSpeed.Location = new System.Drawing.Point(53, 47);
            this.txtRightSpeed.Name = "txtRightSpeed";
            this.txtRightSpeed.Size = new System.Drawing.Size(50, 20);
            this.txtRightSpeed.TabIndex = 9;
            this.txtRightSpeed.Text = "-200";
            // 
            // txtLeftSpeed
            // 
            this.txtLeftSpeed.Location = new System.Drawing.Point(53, 19);
            this.txtLeftSpeed.Name = "txtLeftSpeed";
            this.txtLeftSpeed.Size = new System.Drawing.Size(50, 20);
            this.txtLeftSpeed.TabIndex = 8;
            this.txtLeftSpeed.Text = "200";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.ForeColor = System.Drawing.Color.Blue;
            this.label50.Location = new System.Drawing.Point(4, 54);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(35, 13);
            this.label50.TabIndex = 7;
            this.label50.Text = "Right:";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.ForeColor = System.Drawing.Color.Blue;
            this.label51.Location = new System.Drawing.Point(4, 22);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(28, 13);
            this.label51.TabIndex = 6;
            this.label51.Text = "Left:";
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.label5);
            this.groupBox16.Controls.Add(this.btnSetDrivePower);
            this.groupBox16.Controls.Add(this.label48);
            this.groupBox16.Controls.Add(this.txtRightDrivePower);
            this.groupBox16.Controls.Add(this.txtLeftDrivePower);
            this.groupBox16.Controls.Add(this.label47);
            this.groupBox16.Controls.Add(this.label46);
            this.groupBox16.Location = new System.Drawing.Point(6, 13);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(128, 99);
            this.groupBox16.TabIndex = 1;
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "Set Drive Power";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Blue;
            this.label5.Location = new System.Drawing.Point(10, 83);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "16384 Stop";
            // 
            // btnSetDrivePower
            // 
            this.btnSetDrivePower.Location = new System.Drawing.Point(78, 73);
            this.btnSetDrivePower.Name = "btnSetDrivePower";
            this.btnSetDrivePower.Size = new System.Drawing.Size(47, 24);
            this.btnSetDrivePower.TabIndex = 5;
            this.btnSetDrivePower.Text = "Go";
            this.btnSetDrivePower.UseVisualStyleBackColor = true;
            this.btnSetDrivePower.Click += new System.EventHandler(this.btnSetDrivePower_Click);
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.ForeColor = System.Drawing.Color.Blue;
            this.label48.Location = new System.Drawing.Point(10, 66);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(46, 13);
            this.label48.TabIndex = 4;
            this.label48.Text = "0-32767";
            // 
            // txtRightDrivePower
            // 
            this.txtRightDrivePower.Location = new System.Drawing.Point(66, 48);
            this.txtRightDrivePower.Name = "txtRightDrivePower";
            this.txtRightDrivePower.Size = new System.Drawing.Size(50, 20);
            this.txtRightDrivePower.TabIndex = 3;
            this.txtRightDrivePower.Text = "6384";
            // 
            // txtLeftDrivePower
            // 
            this.txtLeftDrivePower.Location = new System.Drawing.Point(66, 16);
            this.txtLeftDrivePower.Name = "txtLeftDrivePower";
            this.txtLeftDrivePower.Size = new System.Drawing.Size(50, 20);
            this.txtLeftDrivePower.TabIndex = 2;
            this.txtLeftDrivePower.Text = "26384";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.ForeColor = System.Drawing.Color.Blue;
            this.label47.Location = new System.Drawing.Point(9, 51);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(35, 13);
            this.label47.TabIndex = 1;
            this.label47.Text = "Right:";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.ForeColor = System.Drawing.Color.Blue;
            this.label46.Location = new System.Drawing.Point(9, 19);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(28, 13);
            this.label46.TabIndex = 0;
            this.label46.Text = "Left:";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.groupBox8);
            this.groupBox6.Controls.Add(this.groupBox7);
            this.groupBox6.Controls.Add(this.label39);
            this.groupBox6.Controls.Add(this.groupBox10);
            this.groupBox6.Controls.Add(this.label37);
            this.groupBox6.Controls.Add(this.label38);
            this.groupBox6.Location = new System.Drawing.Point(618, 225);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(401, 66);
            this.groupBox6.TabIndex = 43;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Power Switch Control";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.radioChannel3Off);
            this.groupBox8.Controls.Add(this.radioChannel3On);
            this.groupBox8.Location = new System.Drawing.Point(251, 27);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(115, 33);
            this.groupBox8.TabIndex = 11;
            this.groupBox8.TabStop = false;
            // 
            // radioChannel3Off
            // 
            this.radioChannel3Off.AutoSize = true;
            this.radioChannel3Off.ForeColor = System.Drawing.Color.Blue;
            this.radioChannel3Off.Location = new System.Drawing.Point(63, 10);
            this.radioChannel3Off.Name = "radioChannel3Off";
            this.radioChannel3Off.Size = new System.Drawing.Size(45, 17);
            this.radioChannel3Off.TabIndex = 10;
            this.radioChannel3Off.TabStop = true;
            this.radioChannel3Off.Text = "OFF";
            this.radioChannel3Off.UseVisualStyleBackColor = true;
            this.radioChannel3Off.CheckedChanged += new System.EventHandler(this.radioChannel3Off_CheckedChanged);
            // 
            // radioChannel3On
            // 
            this.radioChannel3On.AutoSize = true;
            this.radioChannel3On.Checked = true;
            this.radioChannel3On.ForeColor = System.Drawing.Color.Blue;
            this.radioChannel3On.Location = new System.Drawing.Point(16, 8);
            this.radioChannel3On.Name = "radioChannel3On";
            this.radioChannel3On.Size = new System.Drawing.Size(41, 17);
            this.radioChannel3On.TabIndex = 9;
            this.radioChannel3On.TabStop = true;
            this.radioChannel3On.Text = "ON";
            this.radioChannel3On.UseVisualStyleBackColor = true;
            this.radioChannel3On.CheckedChanged += new System.EventHandler(this.radioChannel3On_CheckedChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.radioChannel2Off);
            this.groupBox7.Controls.Add(this.radioChannel2On);
            this.groupBox7.Location = new System.Drawing.Point(130, 28);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(115, 32);
            this.groupBox7.TabIndex = 10;
            this.groupBox7.TabStop = false;
            // 
            // radioChannel2Off
            // 
            this.radioChannel2Off.AutoSize = true;
            this.radioChannel2Off.ForeColor = System.Drawing.Color.Blue;
            this.radioChannel2Off.Location = new System.Drawing.Point(63, 9);
            this.radioChannel2Off.Name = "radioChannel2Off";
            this.radioChannel2Off.Size = new System.Drawing.Size(45, 17);
            this.radioChannel2Off.TabIndex = 8;
            this.radioChannel2Off.Text = "OFF";
            this.radioChannel2Off.UseVisualStyleBackColor = true;
            this.radioChannel2Off.CheckedChanged += new System.EventHandler(this.radioChannel2Off_CheckedChanged);
            // 
            // radioChannel2On
            // 
            this.radioChannel2On.AutoSize = true;
            this.radioChannel2On.Checked = true;
            this.radioChannel2On.ForeColor = System.Drawing.Color.Blue;
            this.radioChannel2On.Location = new System.Drawing.Point(16, 9);
            this.radioChannel2On.Name = "radioChannel2On";
            this.radioChannel2On.Size = new System.Drawing.Size(41, 17);
            this.radioChannel2On.TabIndex = 7;
            this.radioChannel2On.TabStop = true;
            this.radioChannel2On.Text = "ON";
            this.radioChannel2On.UseVisualStyleBackColor = true;
            this.radioChannel2On.CheckedChanged += new System.EventHandler(this.radioChannel2On_CheckedChanged);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.ForeColor = System.Drawing.Color.Blue;
            this.label39.Location = new System.Drawing.Point(44, 15);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(52, 13);
            this.label39.TabIndex = 0;
            this.label39.Text = "Channel-I";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.radioChannel1Off);
            this.groupBox10.Controls.Add(this.radioChannel1On);
            this.groupBox10.Location = new System.Drawing.Point(9, 30);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(115, 30);
            this.groupBox10.TabIndex = 9;
            this.groupBox10.TabStop = false;
            // 
            // radioChannel1Off
            // 
            this.radioChannel1Off.AutoSize = true;
            this.radioChannel1Off.ForeColor = System.Drawing.Color.Blue;
            this.radioChannel1Off.Location = new System.Drawing.Point(63, 10);
            this.radioChannel1Off.Name = "radioChannel1Off";
            this.radioChannel1Off.Size = new System.Drawing.Size(45, 17);
            this.radioChannel1Off.TabIndex = 6;
            this.radioChannel1Off.Text = "OFF";
            this.radioChannel1Off.UseVisualStyleBackColor = true;
            this.radioChannel1Off.CheckedChanged += new System.EventHandler(this.radioChannel1Off_CheckedChanged);
            // 
            // radioChannel1On
            // 
            this.radioChannel1On.AutoSize = true;
            this.radioChannel1On.Checked = true;
            this.radioChannel1On.ForeColor = System.Drawing.Color.Blue;
            this.radioChannel1On.Location = new System.Drawing.Point(16, 10);
            this.radioChannel1On.Name = "radioChannel1On";
            this.radioChannel1On.Size = new System.Drawing.Size(41, 17);
            this.radioChannel1On.TabIndex = 5;
            this.radioChannel1On.TabStop = true;
            this.radioChannel1On.Text = "ON";
            this.radioChannel1On.UseVisualStyleBackColor = true;
            this.radioChannel1On.CheckedChanged += new System.EventHandler(this.radioChannel1On_CheckedChanged);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.ForeColor = System.Drawing.Color.Blue;
            this.label37.Location = new System.Drawing.Point(268, 15);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(58, 13);
            this.label37.TabIndex = 2;
            this.label37.Text = "Channel-III";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.ForeColor = System.Drawing.Color.Blue;
            this.label38.Location = new System.Drawing.Point(159, 12);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(55, 13);
            this.label38.TabIndex = 1;
            this.label38.Text = "Channel-II";
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.btnStopCharge);
            this.groupBox12.Controls.Add(this.label72);
            this.groupBox12.Controls.Add(this.progressBarCharge);
            this.groupBox12.Controls.Add(this.chkChargeBattery2);
            this.groupBox12.Controls.Add(this.chkChargeBattery1);
            this.groupBox12.Location = new System.Drawing.Point(618, 172);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(401, 47);
            this.groupBox12.TabIndex = 41;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Charge Path Control";
            // 
            // btnStopCharge
            // 
            this.btnStopCharge.BackColor = System.Drawing.Color.Transparent;
            this.btnStopCharge.Location = new System.Drawing.Point(358, 13);
            this.btnStopCharge.Name = "btnStopCharge";
            this.btnStopCharge.Size = new System.Drawing.Size(37, 28);
            this.btnStopCharge.TabIndex = 4;
            this.btnStopCharge.Text = "Stop";
            this.btnStopCharge.UseVisualStyleBackColor = false;
            this.btnStopCharge.Click += new System.EventHandler(this.btnStopCharge_Click);
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.ForeColor = System.Drawing.Color.Blue;
            this.label72.Location = new System.Drawing.Point(4, 28);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(73, 13);
            this.label72.TabIndex = 3;
            this.label72.Text = "Charge Timer:";
            // 
            // progressBarCharge
            // 
            this.progressBarCharge.Location = new System.Drawing.Point(96, 28);
            this.progressBarCharge.Maximum = SetChargeTimer;
            this.progressBarCharge.Name = "progressBarCharge";
            this.progressBarCharge.Size = new System.Drawing.Size(192, 13);
            this.progressBarCharge.Step = 1;
            this.progressBarCharge.TabIndex = 2;
            // 
            // chkChargeBattery2
            // 
            this.chkChargeBattery2.AutoSize = true;
            this.chkChargeBattery2.ForeColor = System.Drawing.Color.Blue;
            this.chkChargeBattery2.Location = new System.Drawing.Point(248, 10);
            this.chkChargeBattery2.Name = "chkChargeBattery2";
            this.chkChargeBattery2.Size = new System.Drawing.Size(105, 17);
            this.chkChargeBattery2.TabIndex = 1;
            this.chkChargeBattery2.Text = "Charge Battery-II";
            this.chkChargeBattery2.UseVisualStyleBackColor = true;
            this.chkChargeBattery2.CheckedChanged += new System.EventHandler(this.chkChargeBattery2_CheckedChanged);
            // 
            // chkChargeBattery1
            // 
            this.chkChargeBattery1.AutoSize = true;
            this.chkChargeBattery1.ForeColor = System.Drawing.Color.Blue;
            this.chkChargeBattery1.Location = new System.Drawing.Point(119, 10);
            this.chkChargeBattery1.Name = "chkChargeBattery1";
            this.chkChargeBattery1.Size = new System.Drawing.Size(102, 17);
            this.chkChargeBattery1.TabIndex = 0;
            this.chkChargeBattery1.Text = "Charge Battery-I";
            this.chkChargeBattery1.UseVisualStyleBackColor = true;
            this.chkChargeBattery1.CheckedChanged += new System.EventHandler(this.chkChargeBattery1_CheckedChanged);
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.chkPowerByDCIN);
            this.groupBox13.Controls.Add(this.chkPowerByBattery2);
            this.groupBox13.Controls.Add(this.chkPowerbyBattery1);
            this.groupBox13.Location = new System.Drawing.Point(618, 120);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(401, 44);
            this.groupBox13.TabIndex = 40;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Power Path Control";
            // 
            // chkPowerByDCIN
            // 
            this.chkPowerByDCIN.AutoSize = true;
            this.chkPowerByDCIN.ForeColor = System.Drawing.Color.Blue;
            this.chkPowerByDCIN.Location = new System.Drawing.Point(232, 19);
            this.chkPowerByDCIN.Name = "chkPowerByDCIN";
            this.chkPowerByDCIN.Size = new System.Drawing.Size(94, 17);
            this.chkPowerByDCIN.TabIndex = 2;
            this.chkPowerByDCIN.Text = "PowerByDCIN";
            this.chkPowerByDCIN.UseVisualStyleBackColor = true;
            this.chkPowerByDCIN.CheckedChanged += new System.EventHandler(this.chkPowerByDCIN_CheckedChanged);
            // 
            // chkPowerByBattery2
            // 
            this.chkPowerByBattery2.AutoSize = true;
            this.chkPowerByBattery2.ForeColor = System.Drawing.Color.Blue;
            this.chkPowerByBattery2.Location = new System.Drawing.Point(119, 19);
            this.chkPowerByBattery2.Name = "chkPowerByBattery2";
            this.chkPowerByBattery2.Size = new System.Drawing.Size(110, 17);
            this.chkPowerByBattery2.TabIndex = 1;
            this.chkPowerByBattery2.Text = "PowerByBattery-II";
            this.chkPowerByBattery2.UseVisualStyleBackColor = true;
            this.chkPowerByBattery2.CheckedChanged += new System.EventHandler(this.chkPowerByBattery2_CheckedChanged);
            // 
            // chkPowerbyBattery1
            // 
            this.chkPowerbyBattery1.AutoSize = true;
            this.chkPowerbyBattery1.ForeColor = System.Drawing.Color.Blue;
            this.chkPowerbyBattery1.Location = new System.Drawing.Point(6, 19);
            this.chkPowerbyBattery1.Name = "chkPowerbyBattery1";
            this.chkPowerbyBattery1.Size = new System.Drawing.Size(107, 17);
            this.chkPowerbyBattery1.TabIndex = 0;
            this.chkPowerbyBattery1.Text = "PowerByBattery-I";
            this.chkPowerbyBattery1.UseVisualStyleBackColor = true;
            this.chkPowerbyBattery1.CheckedChanged += new System.EventHandler(this.chkPowerbyBattery1_CheckedChanged);
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.lblDCINState);
            this.groupBox14.Controls.Add(this.lblBattery2State);
            this.groupBox14.Controls.Add(this.lblBattery1State);
            this.groupBox14.Controls.Add(this.lblBattery2Temp);
            this.groupBox14.Controls.Add(this.lblBattery1Temp);
            this.groupBox14.Controls.Add(this.lblDCINVol);
            this.groupBox14.Controls.Add(this.lblBattery2Vol);
            this.groupBox14.Controls.Add(this.lblBattery1Vol);
            this.groupBox14.Controls.Add(this.label40);
            this.groupBox14.Controls.Add(this.label41);
            this.groupBox14.Controls.Add(this.label42);
            this.groupBox14.Controls.Add(this.label43);
            this.groupBox14.Controls.Add(this.label44);
            this.groupBox14.Controls.Add(this.label45);
            this.groupBox14.Location = new System.Drawing.Point(618, 6);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(401, 108);
            this.groupBox14.TabIndex = 39;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Power State";
            // 
            // lblDCINState
            // 
            this.lblDCINState.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblDCINState.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDCINState.Location = new System.Drawing.Point(229, 86);
            this.lblDCINState.Name = "lblDCINState";
            this.lblDCINState.Size = new System.Drawing.Size(70, 15);
            this.lblDCINState.TabIndex = 15;
            this.lblDCINState.Text = "OK";
            // 
            // lblBattery2State
            // 
            this.lblBattery2State.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblBattery2State.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBattery2State.Location = new System.Drawing.Point(229, 59);
            this.lblBattery2State.Name = "lblBattery2State";
            this.lblBattery2State.Size = new System.Drawing.Size(70, 15);
            this.lblBattery2State.TabIndex = 14;
            this.lblBattery2State.Text = "OK";
            // 
            // lblBattery1State
            // 
            this.lblBattery1State.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblBattery1State.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBattery1State.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblBattery1State.Location = new System.Drawing.Point(227, 35);
            this.lblBattery1State.Name = "lblBattery1State";
            this.lblBattery1State.Size = new System.Drawing.Size(70, 15);
            this.lblBattery1State.TabIndex = 13;
            this.lblBattery1State.Text = "OK";
            // 
            // lblBattery2Temp
            // 
            this.lblBattery2Temp.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblBattery2Temp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBattery2Temp.Location = new System.Drawing.Point(157, 59);
            this.lblBattery2Temp.Name = "lblBattery2Temp";
            this.lblBattery2Temp.Size = new System.Drawing.Size(43, 15);
            this.lblBattery2Temp.TabIndex = 12;
            this.lblBattery2Temp.Text = "0";
            // 
            // lblBattery1Temp
            // 
            this.lblBattery1Temp.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblBattery1Temp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBattery1Temp.Location = new System.Drawing.Point(157, 35);
            this.lblBattery1Temp.Name = "lblBattery1Temp";
            this.lblBattery1Temp.Size = new System.Drawing.Size(43, 15);
            this.lblBattery1Temp.TabIndex = 11;
            this.lblBattery1Temp.Text = "0";
            // 
            // lblDCINVol
            // 
            this.lblDCINVol.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblDCINVol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDCINVol.Location = new System.Drawing.Point(98, 86);
            this.lblDCINVol.Name = "lblDCINVol";
            this.lblDCINVol.Size = new System.Drawing.Size(43, 15);
            this.lblDCINVol.TabIndex = 10;
            this.lblDCINVol.Text = "0";
            // 
            // lblBattery2Vol
            // 
            this.lblBattery2Vol.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblBattery2Vol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBattery2Vol.Location = new System.Drawing.Point(98, 59);
            this.lblBattery2Vol.Name = "lblBattery2Vol";
            this.lblBattery2Vol.Size = new System.Drawing.Size(43, 15);
            this.lblBattery2Vol.TabIndex = 9;
            this.lblBattery2Vol.Text = "0";
            // 
            // lblBattery1Vol
            // 
            this.lblBattery1Vol.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblBattery1Vol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBattery1Vol.Location = new System.Drawing.Point(98, 35);
            this.lblBattery1Vol.Name = "lblBattery1Vol";
            this.lblBattery1Vol.Size = new System.Drawing.Size(43, 15);
            this.lblBattery1Vol.TabIndex = 8;
            this.lblBattery1Vol.Text = "0";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.ForeColor = System.Drawing.Color.Blue;
            this.label40.Location = new System.Drawing.Point(225, 16);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(32, 13);
            this.label40.TabIndex = 5;
            this.label40.Text = "State";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.ForeColor = System.Drawing.Color.Blue;
            this.label41.Location = new System.Drawing.Point(143, 16);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(67, 13);
            this.label41.TabIndex = 4;
            this.label41.Text = "Temperature";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.ForeColor = System.Drawing.Color.Blue;
            this.label42.Location = new System.Drawing.Point(88, 16);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(43, 13);
            this.label42.TabIndex = 3;
            this.label42.Text = "Voltage";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.ForeColor = System.Drawing.Color.Blue;
            this.label43.Location = new System.Drawing.Point(19, 86);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(36, 13);
            this.label43.TabIndex = 2;
            this.label43.Text = "DCIN:";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.ForeColor = System.Drawing.Color.Blue;
            this.label44.Location = new System.Drawing.Point(19, 59);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(49, 13);
            this.label44.TabIndex = 1;
            this.label44.Text = "Battery-II";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.ForeColor = System.Drawing.Color.Blue;
            this.label45.Location = new System.Drawing.Point(19, 37);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(49, 13);
            this.label45.TabIndex = 0;
            this.label45.Text = "Battery-I:";
            // 
            // groupBox24
            // 
            this.groupBox24.Controls.Add(this.btnSetOutputIO);
            this.groupBox24.Controls.Add(this.txtOutputIO);
            this.groupBox24.Controls.Add(this.lblInputIO);
            this.groupBox24.Controls.Add(this.label67);
            this.groupBox24.Controls.Add(this.label66);
            this.groupBox24.Location = new System.Drawing.Point(6, 510);
            this.groupBox24.Name = "groupBox24";
            this.groupBox24.Size = new System.Drawing.Size(361, 67);
            this.groupBox24.TabIndex = 38;
            this.groupBox24.TabStop = false;
            this.groupBox24.Text = "Extend IO";
            // 
            // btnSetOutputIO
            // 
            this.btnSetOutputIO.Location = new System.Drawing.Point(299, 26);
            this.btnSetOutputIO.Name = "btnSetOutputIO";
            this.btnSetOutputIO.Size = new System.Drawing.Size(47, 20);
            this.btnSetOutputIO.TabIndex = 6;
            this.btnSetOutputIO.Text = "Set";
            this.btnSetOutputIO.UseVisualStyleBackColor = true;
            this.btnSetOutputIO.Click += new System.EventHandler(this.btnSetOutputIO_Click);
            // 
            // txtOutputIO
            // 
            this.txtOutputIO.Location = new System.Drawing.Point(258, 26);
            this.txtOutputIO.Name = "txtOutputIO";
            this.txtOutputIO.Size = new System.Drawing.Size(35, 20);
            this.txtOutputIO.TabIndex = 5;
            this.txtOutputIO.Text = "0";
            // 
            // lblInputIO
            // 
            this.lblInputIO.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblInputIO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblInputIO.Location = new System.Drawing.Point(78, 31);
            this.lblInputIO.Name = "lblInputIO";
            this.lblInputIO.Size = new System.Drawing.Size(43, 15);
            this.lblInputIO.TabIndex = 4;
            this.lblInputIO.Text = "255";
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.ForeColor = System.Drawing.Color.Blue;
            this.label67.Location = new System.Drawing.Point(183, 29);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(59, 13);
            this.label67.TabIndex = 3;
            this.label67.Text = "Output IO :";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.ForeColor = System.Drawing.Color.Blue;
            this.label66.Location = new System.Drawing.Point(19, 29);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(48, 13);
            this.label66.TabIndex = 2;
            this.label66.Text = "Input IO:";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.lblRightHumanAlarm);
            this.groupBox5.Controls.Add(this.lblRightHumanMotion);
            this.groupBox5.Controls.Add(this.lblLeftHumanAlarm);
            this.groupBox5.Controls.Add(this.lblLeftHumanMotion);
            this.groupBox5.Controls.Add(this.label27);
            this.groupBox5.Controls.Add(this.label26);
            this.groupBox5.Controls.Add(this.label25);
            this.groupBox5.Controls.Add(this.label22);
            this.groupBox5.Location = new System.Drawing.Point(378, 287);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(153, 119);
            this.groupBox5.TabIndex = 37;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Human Sensor";
            // 
            // lblRightHumanAlarm
            // 
            this.lblRightHumanAlarm.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblRightHumanAlarm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRightHumanAlarm.Location = new System.Drawing.Point(103, 78);
            this.lblRightHumanAlarm.Name = "lblRightHumanAlarm";
            this.lblRightHumanAlarm.Size = new System.Drawing.Size(35, 15);
            this.lblRightHumanAlarm.TabIndex = 7;
            this.lblRightHumanAlarm.Text = "0";
            // 
            // lblRightHumanMotion
            // 
            this.lblRightHumanMotion.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblRightHumanMotion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRightHumanMotion.Location = new System.Drawing.Point(40, 76);
            this.lblRightHumanMotion.Name = "lblRightHumanMotion";
            this.lblRightHumanMotion.Size = new System.Drawing.Size(42, 15);
            this.lblRightHumanMotion.TabIndex = 6;
            this.lblRightHumanMotion.Text = "0";
            // 
            // lblLeftHumanAlarm
            // 
            this.lblLeftHumanAlarm.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblLeftHumanAlarm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLeftHumanAlarm.Location = new System.Drawing.Point(103, 45);
            this.lblLeftHumanAlarm.Name = "lblLeftHumanAlarm";
            this.lblLeftHumanAlarm.Size = new System.Drawing.Size(35, 15);
            this.lblLeftHumanAlarm.TabIndex = 5;
            this.lblLeftHumanAlarm.Text = "0";
            // 
            // lblLeftHumanMotion
            // 
            this.lblLeftHumanMotion.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblLeftHumanMotion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLeftHumanMotion.Location = new System.Drawing.Point(40, 45);
            this.lblLeftHumanMotion.Name = "lblLeftHumanMotion";
            this.lblLeftHumanMotion.Size = new System.Drawing.Size(42, 15);
            this.lblLeftHumanMotion.TabIndex = 4;
            this.lblLeftHumanMotion.Text = "0";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.ForeColor = System.Drawing.Color.Blue;
            this.label27.Location = new System.Drawing.Point(105, 20);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(33, 13);
            this.label27.TabIndex = 3;
            this.label27.Text = "Alarm";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.ForeColor = System.Drawing.Color.Blue;
            this.label26.Location = new System.Drawing.Point(41, 20);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(39, 13);
            this.label26.TabIndex = 2;
            this.label26.Text = "Motion";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ForeColor = System.Drawing.Color.Blue;
            this.label25.Location = new System.Drawing.Point(6, 78);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(35, 13);
            this.label25.TabIndex = 1;
            this.label25.Text = "Right:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.ForeColor = System.Drawing.Color.Blue;
            this.label22.Location = new System.Drawing.Point(6, 46);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(28, 13);
            this.label22.TabIndex = 0;
            this.label22.Text = "Left:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBoxMotorProtect);
            this.groupBox3.Controls.Add(this.lblRightMotorStuckState);
            this.groupBox3.Controls.Add(this.lblRightMotorHeatProtectState);
            this.groupBox3.Controls.Add(this.lblLeftMotorStuckState);
            this.groupBox3.Controls.Add(this.lblLeftMotorHeatProtectState);
            this.groupBox3.Controls.Add(this.label74);
            this.groupBox3.Controls.Add(this.label73);
            this.groupBox3.Controls.Add(this.lblRightMotorCurrentFeedBack);
            this.groupBox3.Controls.Add(this.lblRightMotorEncoderSpeed);
            this.groupBox3.Controls.Add(this.lblRightMotorEncoderPos);
            this.groupBox3.Controls.Add(this.lblLeftMotorCurrentFeedBack);
            this.groupBox3.Controls.Add(this.lblLeftMotorEncoderSpeed);
            this.groupBox3.Controls.Add(this.lblLeftMotorEncoderPos);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Location = new System.Drawing.Point(6, 412);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(525, 92);
            this.groupBox3.TabIndex = 36;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Motor Sensor";
            // 
            // checkBoxMotorProtect
            // 
            this.checkBoxMotorProtect.AutoSize = true;
            this.checkBoxMotorProtect.Checked = true;
            this.checkBoxMotorProtect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMotorProtect.Location = new System.Drawing.Point(335, 71);
            this.checkBoxMotorProtect.Name = "checkBoxMotorProtect";
            this.checkBoxMotorProtect.Size = new System.Drawing.Size(126, 17);
            this.checkBoxMotorProtect.TabIndex = 17;
            this.checkBoxMotorProtect.Text = "Enable Motor Protect";
            this.checkBoxMotorProtect.UseVisualStyleBackColor = true;
            // 
            // lblRightMotorStuckState
            // 
            this.lblRightMotorStuckState.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblRightMotorStuckState.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRightMotorStuckState.Location = new System.Drawing.Point(409, 50);
            this.lblRightMotorStuckState.Name = "lblRightMotorStuckState";
            this.lblRightMotorStuckState.Size = new System.Drawing.Size(43, 15);
            this.lblRightMotorStuckState.TabIndex = 16;
            this.lblRightMotorStuckState.Text = "False";
            // 
            // lblRightMotorHeatProtectState
            // 
            this.lblRightMotorHeatProtectState.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblRightMotorHeatProtectState.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRightMotorHeatProtectState.Location = new System.Drawing.Point(334, 50);
            this.lblRightMotorHeatProtectState.Name = "lblRightMotorHeatProtectState";
            this.lblRightMotorHeatProtectState.Size = new System.Drawing.Size(43, 15);
            this.lblRightMotorHeatProtectState.TabIndex = 15;
            this.lblRightMotorHeatProtectState.Text = "False";
            // 
            // lblLeftMotorStuckState
            // 
            this.lblLeftMotorStuckState.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblLeftMotorStuckState.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLeftMotorStuckState.Location = new System.Drawing.Point(409, 29);
            this.lblLeftMotorStuckState.Name = "lblLeftMotorStuckState";
            this.lblLeftMotorStuckState.Size = new System.Drawing.Size(43, 15);
            this.lblLeftMotorStuckState.TabIndex = 14;
            this.lblLeftMotorStuckState.Text = "False";
            // 
            // lblLeftMotorHeatProtectState
            // 
            this.lblLeftMotorHeatProtectState.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblLeftMotorHeatProtectState.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLeftMotorHeatProtectState.Location = new System.Drawing.Point(334, 28);
            this.lblLeftMotorHeatProtectState.Name = "lblLeftMotorHeatProtectState";
            this.lblLeftMotorHeatProtectState.Size = new System.Drawing.Size(43, 15);
            this.lblLeftMotorHeatProtectState.TabIndex = 13;
            this.lblLeftMotorHeatProtectState.Text = "False";
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.ForeColor = System.Drawing.Color.Blue;
            this.label74.Location = new System.Drawing.Point(401, 13);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(60, 13);
            this.label74.TabIndex = 12;
            this.label74.Text = "StuckState";
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.ForeColor = System.Drawing.Color.Blue;
            this.label73.Location = new System.Drawing.Point(331, 13);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(64, 13);
            this.label73.TabIndex = 11;
            this.label73.Text = "HeatProtect";
            // 
            // lblRightMotorCurrentFeedBack
            // 
            this.lblRightMotorCurrentFeedBack.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblRightMotorCurrentFeedBack.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRightMotorCurrentFeedBack.Location = new System.Drawing.Point(238, 50);
            this.lblRightMotorCurrentFeedBack.Name = "lblRightMotorCurrentFeedBack";
            this.lblRightMotorCurrentFeedBack.Size = new System.Drawing.Size(43, 15);
            this.lblRightMotorCurrentFeedBack.TabIndex = 10;
            this.lblRightMotorCurrentFeedBack.Text = "0";
            // 
            // lblRightMotorEncoderSpeed
            // 
            this.lblRightMotorEncoderSpeed.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblRightMotorEncoderSpeed.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRightMotorEncoderSpeed.Location = new System.Drawing.Point(160, 50);
            this.lblRightMotorEncoderSpeed.Name = "lblRightMotorEncoderSpeed";
            this.lblRightMotorEncoderSpeed.Size = new System.Drawing.Size(43, 15);
            this.lblRightMotorEncoderSpeed.TabIndex = 9;
            this.lblRightMotorEncoderSpeed.Text = "0";
            // 
            // lblRightMotorEncoderPos
            // 
            this.lblRightMotorEncoderPos.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblRightMotorEncoderPos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRightMotorEncoderPos.Location = new System.Drawing.Point(78, 49);
            this.lblRightMotorEncoderPos.Name = "lblRightMotorEncoderPos";
            this.lblRightMotorEncoderPos.Size = new System.Drawing.Size(43, 15);
            this.lblRightMotorEncoderPos.TabIndex = 8;
            this.lblRightMotorEncoderPos.Text = "0";
            // 
            // lblLeftMotorCurrentFeedBack
            // 
            this.lblLeftMotorCurrentFeedBack.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblLeftMotorCurrentFeedBack.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLeftMotorCurrentFeedBack.Location = new System.Drawing.Point(238, 28);
            this.lblLeftMotorCurrentFeedBack.Name = "lblLeftMotorCurrentFeedBack";
            this.lblLeftMotorCurrentFeedBack.Size = new System.Drawing.Size(43, 15);
            this.lblLeftMotorCurrentFeedBack.TabIndex = 7;
            this.lblLeftMotorCurrentFeedBack.Text = "0";
            // 
            // lblLeftMotorEncoderSpeed
            // 
            this.lblLeftMotorEncoderSpeed.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblLeftMotorEncoderSpeed.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLeftMotorEncoderSpeed.Location = new System.Drawing.Point(160, 28);
            this.lblLeftMotorEncoderSpeed.Name = "lblLeftMotorEncoderSpeed";
            this.lblLeftMotorEncoderSpeed.Size = new System.Drawing.Size(43, 15);
            this.lblLeftMotorEncoderSpeed.TabIndex = 6;
            this.lblLeftMotorEncoderSpeed.Text = "0";
            // 
            // lblLeftMotorEncoderPos
            // 
            this.lblLeftMotorEncoderPos.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblLeftMotorEncoderPos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLeftMotorEncoderPos.Location = new System.Drawing.Point(78, 28);
            this.lblLeftMotorEncoderPos.Name = "lblLeftMotorEncoderPos";
            this.lblLeftMotorEncoderPos.Size = new System.Drawing.Size(43, 15);
            this.lblLeftMotorEncoderPos.TabIndex = 5;
            this.lblLeftMotorEncoderPos.Text = "0";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.Color.Blue;
            this.label17.Location = new System.Drawing.Point(235, 13);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(90, 13);
            this.label17.TabIndex = 4;
            this.label17.Text = "CurrentFeedBack";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Blue;
            this.label15.Location = new System.Drawing.Point(148, 13);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(81, 13);
            this.label15.TabIndex = 3;
            this.label15.Text = "Encoder Speed";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.Color.Blue;
            this.label13.Location = new System.Drawing.Point(64, 13);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(87, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "Encoder Position";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Blue;
            this.label11.Location = new System.Drawing.Point(6, 50);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(62, 13);
            this.label11.TabIndex = 1;
            this.label11.Text = "Right Motor";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Blue;
            this.label8.Location = new System.Drawing.Point(6, 28);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(55, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Left Motor";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lblMotorVol);
            this.groupBox4.Controls.Add(this.lblBoardVol);
            this.groupBox4.Controls.Add(this.label24);
            this.groupBox4.Controls.Add(this.label21);
            this.groupBox4.Location = new System.Drawing.Point(378, 510);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(153, 67);
            this.groupBox4.TabIndex = 35;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Board Sensor";
            // 
            // lblMotorVol
            // 
            this.lblMotorVol.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblMotorVol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMotorVol.Location = new System.Drawing.Point(96, 42);
            this.lblMotorVol.Name = "lblMotorVol";
            this.lblMotorVol.Size = new System.Drawing.Size(43, 15);
            this.lblMotorVol.TabIndex = 3;
            this.lblMotorVol.Text = "0.00V";
            // 
            // lblBoardVol
            // 
            this.lblBoardVol.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblBoardVol.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBoardVol.Location = new System.Drawing.Point(96, 16);
            this.lblBoardVol.Name = "lblBoardVol";
            this.lblBoardVol.Size = new System.Drawing.Size(43, 15);
            this.lblBoardVol.TabIndex = 2;
            this.lblBoardVol.Text = "0.00V";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.ForeColor = System.Drawing.Color.Blue;
            this.label24.Location = new System.Drawing.Point(12, 42);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(70, 13);
            this.label24.TabIndex = 1;
            this.label24.Text = "Motor Power:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.ForeColor = System.Drawing.Color.Blue;
            this.label21.Location = new System.Drawing.Point(11, 16);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(71, 13);
            this.label21.TabIndex = 0;
            this.label21.Text = "Board Power:";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.lblIRDis7);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.lblIRDis6);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.lblIRDis5);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.lblIRDis4);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.lblIRDis3);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.lblIRDis2);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.lblIRDis1);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.lblUsDis3);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.lblUsDis2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.lblUsDis1);
            this.groupBox2.Location = new System.Drawing.Point(6, 287);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(365, 119);
            this.groupBox2.TabIndex = 34;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Range Sensor";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.Color.Blue;
            this.label20.Location = new System.Drawing.Point(6, 97);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(69, 13);
            this.label20.TabIndex = 19;
            this.label20.Text = "IR Range #7";
            // 
            // lblIRDis7
            // 
            this.lblIRDis7.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblIRDis7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblIRDis7.Location = new System.Drawing.Point(81, 97);
            this.lblIRDis7.Name = "lblIRDis7";
            this.lblIRDis7.Size = new System.Drawing.Size(38, 15);
            this.lblIRDis7.TabIndex = 18;
            this.lblIRDis7.Text = "0.00m";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ForeColor = System.Drawing.Color.Blue;
            this.label18.Location = new System.Drawing.Point(244, 78);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(69, 13);
            this.label18.TabIndex = 17;
            this.label18.Text = "IR Range #6";
            // 
            // lblIRDis6
            // 
            this.lblIRDis6.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblIRDis6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblIRDis6.Location = new System.Drawing.Point(319, 76);
            this.lblIRDis6.Name = "lblIRDis6";
            this.lblIRDis6.Size = new System.Drawing.Size(38, 15);
            this.lblIRDis6.TabIndex = 16;
            this.lblIRDis6.Text = "0.00m";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.Blue;
            this.label16.Location = new System.Drawing.Point(125, 78);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(69, 13);
            this.label16.TabIndex = 15;
            this.label16.Text = "IR Range #5";
            // 
            // lblIRDis5
            // 
            this.lblIRDis5.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblIRDis5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblIRDis5.Location = new System.Drawing.Point(200, 78);
            this.lblIRDis5.Name = "lblIRDis5";
            this.lblIRDis5.Size = new System.Drawing.Size(38, 15);
            this.lblIRDis5.TabIndex = 14;
            this.lblIRDis5.Text = "0.00m";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.Color.Blue;
            this.label14.Location = new System.Drawing.Point(6, 76);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(69, 13);
            this.label14.TabIndex = 13;
            this.label14.Text = "IR Range #4";
            // 
            // lblIRDis4
            // 
            this.lblIRDis4.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblIRDis4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblIRDis4.Location = new System.Drawing.Point(81, 76);
            this.lblIRDis4.Name = "lblIRDis4";
            this.lblIRDis4.Size = new System.Drawing.Size(38, 15);
            this.lblIRDis4.TabIndex = 12;
            this.lblIRDis4.Text = "0.00m";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Blue;
            this.label12.Location = new System.Drawing.Point(244, 55);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(69, 13);
            this.label12.TabIndex = 11;
            this.label12.Text = "IR Range #3";
            // 
            // lblIRDis3
            // 
            this.lblIRDis3.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblIRDis3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblIRDis3.Location = new System.Drawing.Point(319, 53);
            this.lblIRDis3.Name = "lblIRDis3";
            this.lblIRDis3.Size = new System.Drawing.Size(38, 15);
            this.lblIRDis3.TabIndex = 10;
            this.lblIRDis3.Text = "0.00m";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Blue;
            this.label10.Location = new System.Drawing.Point(125, 53);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(69, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "IR Range #2";
            // 
            // lblIRDis2
            // 
            this.lblIRDis2.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblIRDis2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblIRDis2.Location = new System.Drawing.Point(200, 53);
            this.lblIRDis2.Name = "lblIRDis2";
            this.lblIRDis2.Size = new System.Drawing.Size(38, 15);
            this.lblIRDis2.TabIndex = 8;
            this.lblIRDis2.Text = "0.00m";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.Blue;
            this.label6.Location = new System.Drawing.Point(6, 51);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "IR Range #1";
            // 
            // lblIRDis1
            // 
            this.lblIRDis1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblIRDis1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblIRDis1.Location = new System.Drawing.Point(81, 51);
            this.lblIRDis1.Name = "lblIRDis1";
            this.lblIRDis1.Size = new System.Drawing.Size(38, 15);
            this.lblIRDis1.TabIndex = 6;
            this.lblIRDis1.Text = "0.00m";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.Blue;
            this.label9.Location = new System.Drawing.Point(244, 27);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(70, 13);
            this.label9.TabIndex = 5;
            this.label9.Text = "Ultrasonic #3";
            // 
            // lblUsDis3
            // 
            this.lblUsDis3.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblUsDis3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUsDis3.Location = new System.Drawing.Point(319, 25);
            this.lblUsDis3.Name = "lblUsDis3";
            this.lblUsDis3.Size = new System.Drawing.Size(38, 15);
            this.lblUsDis3.TabIndex = 4;
            this.lblUsDis3.Text = "0.00m";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Blue;
            this.label7.Location = new System.Drawing.Point(125, 27);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "Ultrasonic #2";
            // 
            // lblUsDis2
            // 
            this.lblUsDis2.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblUsDis2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUsDis2.Location = new System.Drawing.Point(200, 27);
            this.lblUsDis2.Name = "lblUsDis2";
            this.lblUsDis2.Size = new System.Drawing.Size(38, 15);
            this.lblUsDis2.TabIndex = 2;
            this.lblUsDis2.Text = "0.00m";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(6, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Ultrasonic #1";
            // 
            // lblUsDis1
            // 
            this.lblUsDis1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblUsDis1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUsDis1.Location = new System.Drawing.Point(81, 25);
            this.lblUsDis1.Name = "lblUsDis1";
            this.lblUsDis1.Size = new System.Drawing.Size(38, 15);
            this.lblUsDis1.TabIndex = 0;
            this.lblUsDis1.Text = "0.00m";
            // 
            // tabPagePathControl
            // 
            this.tabPagePathControl.BackColor = System.Drawing.Color.White;
            this.tabPagePathControl.Controls.Add(this.lblP2PTest);
            this.tabPagePathControl.Controls.Add(this.lblP2PCmdTime);
            this.tabPagePathControl.Controls.Add(this.label76);
            this.tabPagePathControl.Controls.Add(this.lblRightWheelCmd);
            this.tabPagePathControl.Controls.Add(this.label77);
            this.tabPagePathControl.Controls.Add(this.lblLeftWheelCmd);
            this.tabPagePathControl.Controls.Add(this.label70);
            this.tabPagePathControl.Controls.Add(this.lblP2PCmd);
            this.tabPagePathControl.Controls.Add(this.label61);
            this.tabPagePathControl.Controls.Add(this.pictureBoxRobot);
            this.tabPagePathControl.Controls.Add(this.label91);
            this.tabPagePathControl.Controls.Add(this.trackBarWanderSpeed);
            this.tabPagePathControl.Controls.Add(this.label96);
            this.tabPagePathControl.Controls.Add(this.comboBoxP2PTask);
            this.tabPagePathControl.Controls.Add(this.chkMousePointToMove);
            this.tabPagePathControl.Controls.Add(this.txtMapY0);
            this.tabPagePathControl.Controls.Add(this.txtMapX0);
            this.tabPagePathControl.Controls.Add(this.label83);
            this.tabPagePathControl.Controls.Add(this.label82);
            this.tabPagePathControl.Controls.Add(this.txtMapRatio);
            this.tabPagePathControl.Controls.Add(this.label81);
            this.tabPagePathControl.Controls.Add(this.pictureBoxMap);
            this.tabPagePathControl.Controls.Add(this.btnOpenPathFile);
            this.tabPagePathControl.Controls.Add(this.txtOpenPathFile);
            this.tabPagePathControl.Controls.Add(this.btnSetMotorProtect);
            this.tabPagePathControl.Controls.Add(this.btnP2PStop);
            this.tabPagePathControl.Controls.Add(this.btnP2PGo);
            this.tabPagePathControl.Controls.Add(this.lblP2PStatus);
            this.tabPagePathControl.Controls.Add(this.label71);
            this.tabPagePathControl.Controls.Add(this.dataGridViewPointConfig);
            this.tabPagePathControl.Location = new System.Drawing.Point(4, 22);
            this.tabPagePathControl.Name = "tabPagePathControl";
            this.tabPagePathControl.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePathControl.Size = new System.Drawing.Size(1032, 676);
            this.tabPagePathControl.TabIndex = 1;
            this.tabPagePathControl.Text = "Path Control";
            // 
            // lblP2PTest
            // 
            this.lblP2PTest.AutoSize = true;
            this.lblP2PTest.Location = new System.Drawing.Point(936, 160);
            this.lblP2PTest.Name = "lblP2PTest";
            this.lblP2PTest.Size = new System.Drawing.Size(35, 13);
            this.lblP2PTest.TabIndex = 76;
            this.lblP2PTest.Text = "label5";
            // 
            // lblP2PCmdTime
            // 
            this.lblP2PCmdTime.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblP2PCmdTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblP2PCmdTime.Location = new System.Drawing.Point(742, 12);
            this.lblP2PCmdTime.Name = "lblP2PCmdTime";
            this.lblP2PCmdTime.Size = new System.Drawing.Size(45, 15);
            this.lblP2PCmdTime.TabIndex = 75;
            this.lblP2PCmdTime.Text = "0";
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(658, 12);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(80, 13);
            this.label76.TabIndex = 74;
            this.label76.Text = "P2P Cmd Time:";
            // 
            // lblRightWheelCmd
            // 
            this.lblRightWheelCmd.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblRightWheelCmd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRightWheelCmd.Location = new System.Drawing.Point(597, 10);
            this.lblRightWheelCmd.Name = "lblRightWheelCmd";
            this.lblRightWheelCmd.Size = new System.Drawing.Size(45, 15);
            this.lblRightWheelCmd.TabIndex = 73;
            this.lblRightWheelCmd.Text = "0";
            // 
            // label77
            // 
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(498, 10);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(93, 13);
            this.label77.TabIndex = 72;
            this.label77.Text = "Right Wheel Cmd:";
            // 
            // lblLeftWheelCmd
            // 
            this.lblLeftWheelCmd.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblLeftWheelCmd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLeftWheelCmd.Location = new System.Drawing.Point(447, 10);
            this.lblLeftWheelCmd.Name = "lblLeftWheelCmd";
            this.lblLeftWheelCmd.Size = new System.Drawing.Size(45, 15);
            this.lblLeftWheelCmd.TabIndex = 71;
            this.lblLeftWheelCmd.Text = "0";
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(358, 10);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(86, 13);
            this.label70.TabIndex = 70;
            this.label70.Text = "Left Wheel Cmd:";
            // 
            // lblP2PCmd
            // 
            this.lblP2PCmd.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblP2PCmd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblP2PCmd.Location = new System.Drawing.Point(260, 8);
            this.lblP2PCmd.Name = "lblP2PCmd";
            this.lblP2PCmd.Size = new System.Drawing.Size(92, 15);
            this.lblP2PCmd.TabIndex = 69;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(184, 10);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(66, 13);
            this.label61.TabIndex = 68;
            this.label61.Text = "P2P Control:";
            // 
            // pictureBoxRobot
            // 
            this.pictureBoxRobot.Location = new System.Drawing.Point(51, 228);
            this.pictureBoxRobot.Name = "pictureBoxRobot";
            this.pictureBoxRobot.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxRobot.TabIndex = 67;
            this.pictureBoxRobot.TabStop = false;
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Location = new System.Drawing.Point(249, 180);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(96, 13);
            this.label91.TabIndex = 66;
            this.label91.Text = "Wandering Speed:";
            // 
            // trackBarWanderSpeed
            // 
            this.trackBarWanderSpeed.AutoSize = false;
            this.trackBarWanderSpeed.Location = new System.Drawing.Point(369, 177);
            this.trackBarWanderSpeed.Maximum = 50;
            this.trackBarWanderSpeed.Minimum = 5;
            this.trackBarWanderSpeed.Name = "trackBarWanderSpeed";
            this.trackBarWanderSpeed.Size = new System.Drawing.Size(135, 20);
            this.trackBarWanderSpeed.TabIndex = 65;
            this.trackBarWanderSpeed.Value = 25;
            // 
            // label96
            // 
            this.label96.AutoSize = true;
            this.label96.Location = new System.Drawing.Point(19, 180);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(84, 13);
            this.label96.TabIndex = 64;
            this.label96.Text = "P2P Task Type:";
            // 
            // comboBoxP2PTask
            // 
            this.comboBoxP2PTask.FormattingEnabled = true;
            this.comboBoxP2PTask.Items.AddRange(new object[] {
            "P2P Task",
            "Patrol Task",
            "Charge Task",
            "Wander Task"});
            this.comboBoxP2PTask.Location = new System.Drawing.Point(130, 175);
            this.comboBoxP2PTask.Name = "comboBoxP2PTask";
            this.comboBoxP2PTask.Size = new System.Drawing.Size(109, 21);
            this.comboBoxP2PTask.TabIndex = 63;
            this.comboBoxP2PTask.Text = "P2P Task";
            this.comboBoxP2PTask.SelectedIndexChanged += new System.EventHandler(this.comboBoxP2PTask_SelectedIndexChanged);
            // 
            // chkMousePointToMove
            // 
            this.chkMousePointToMove.AutoSize = true;
            this.chkMousePointToMove.Location = new System.Drawing.Point(786, 144);
            this.chkMousePointToMove.Name = "chkMousePointToMove";
            this.chkMousePointToMove.Size = new System.Drawing.Size(131, 17);
            this.chkMousePointToMove.TabIndex = 62;
            this.chkMousePointToMove.Text = "Mouse Point To Move";
            this.chkMousePointToMove.UseVisualStyleBackColor = true;
            // 
            // txtMapY0
            // 
            this.txtMapY0.Location = new System.Drawing.Point(869, 175);
            this.txtMapY0.Name = "txtMapY0";
            this.txtMapY0.Size = new System.Drawing.Size(32, 20);
            this.txtMapY0.TabIndex = 61;
            this.txtMapY0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMapY0_KeyPress);
            // 
            // txtMapX0
            // 
            this.txtMapX0.Location = new System.Drawing.Point(738, 176);
            this.txtMapX0.Name = "txtMapX0";
            this.txtMapX0.Size = new System.Drawing.Size(45, 20);
            this.txtMapX0.TabIndex = 60;
            this.txtMapX0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMapX0_KeyPress);
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.Location = new System.Drawing.Point(811, 177);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(47, 13);
            this.label83.TabIndex = 59;
            this.label83.Text = "Map Y0:";
            // 
            // label82
            // 
            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(683, 179);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(47, 13);
            this.label82.TabIndex = 58;
            this.label82.Text = "Map X0:";
            // 
            // txtMapRatio
            // 
            this.txtMapRatio.Location = new System.Drawing.Point(600, 176);
            this.txtMapRatio.Name = "txtMapRatio";
            this.txtMapRatio.Size = new System.Drawing.Size(62, 20);
            this.txtMapRatio.TabIndex = 57;
            this.txtMapRatio.Text = "35";
            this.txtMapRatio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMapRatio_KeyPress);
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(538, 179);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(56, 13);
            this.label81.TabIndex = 56;
            this.label81.Text = "MapRatio:";
            // 
            // pictureBoxMap
            // 
            this.pictureBoxMap.Location = new System.Drawing.Point(6, 202);
            this.pictureBoxMap.Name = "pictureBoxMap";
            this.pictureBoxMap.Size = new System.Drawing.Size(1020, 467);
            this.pictureBoxMap.TabIndex = 55;
            this.pictureBoxMap.TabStop = false;
            this.pictureBoxMap.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxMap_MouseClick);
            // 
            // btnOpenPathFile
            // 
            this.btnOpenPathFile.Location = new System.Drawing.Point(252, 140);
            this.btnOpenPathFile.Name = "btnOpenPathFile";
            this.btnOpenPathFile.Size = new System.Drawing.Size(86, 26);
            this.btnOpenPathFile.TabIndex = 54;
            this.btnOpenPathFile.Text = "Open PathFile";
            this.btnOpenPathFile.UseVisualStyleBackColor = true;
            this.btnOpenPathFile.Click += new System.EventHandler(this.btnOpenPathFile_Click);
            // 
            // txtOpenPathFile
            // 
            this.txtOpenPathFile.Location = new System.Drawing.Point(15, 144);
            this.txtOpenPathFile.Name = "txtOpenPathFile";
            this.txtOpenPathFile.Size = new System.Drawing.Size(231, 20);
            this.txtOpenPathFile.TabIndex = 53;
            // 
            // btnSetMotorProtect
            // 
            this.btnSetMotorProtect.Location = new System.Drawing.Point(565, 141);
            this.btnSetMotorProtect.Name = "btnSetMotorProtect";
            this.btnSetMotorProtect.Size = new System.Drawing.Size(138, 26);
            this.btnSetMotorProtect.TabIndex = 52;
            this.btnSetMotorProtect.Text = "Enable Motor Protect";
            this.btnSetMotorProtect.UseVisualStyleBackColor = true;
            // 
            // btnP2PStop
            // 
            this.btnP2PStop.Location = new System.Drawing.Point(479, 140);
            this.btnP2PStop.Name = "btnP2PStop";
            this.btnP2PStop.Size = new System.Drawing.Size(62, 26);
            this.btnP2PStop.TabIndex = 51;
            this.btnP2PStop.Text = "Stop";
            this.btnP2PStop.UseVisualStyleBackColor = true;
            this.btnP2PStop.Click += new System.EventHandler(this.btnP2PStop_Click);
            // 
            // btnP2PGo
            // 
            this.btnP2PGo.Location = new System.Drawing.Point(369, 140);
            this.btnP2PGo.Name = "btnP2PGo";
            this.btnP2PGo.Size = new System.Drawing.Size(75, 26);
            this.btnP2PGo.TabIndex = 50;
            this.btnP2PGo.Text = "Go";
            this.btnP2PGo.UseVisualStyleBackColor = true;
            this.btnP2PGo.Click += new System.EventHandler(this.btnP2PGo_Click);
            // 
            // lblP2PStatus
            // 
            this.lblP2PStatus.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.lblP2PStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblP2PStatus.Location = new System.Drawing.Point(109, 8);
            this.lblP2PStatus.Name = "lblP2PStatus";
            this.lblP2PStatus.Size = new System.Drawing.Size(69, 15);
            this.lblP2PStatus.TabIndex = 48;
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(43, 10);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(60, 13);
            this.label71.TabIndex = 45;
            this.label71.Text = "P2PStatus:";
            // 
            // dataGridViewPointConfig
            // 
            this.dataGridViewPointConfig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPointConfig.Location = new System.Drawing.Point(15, 38);
            this.dataGridViewPointConfig.Name = "dataGridViewPointConfig";
            this.dataGridViewPointConfig.Size = new System.Drawing.Size(1011, 96);
            this.dataGridViewPointConfig.TabIndex = 43;
            this.dataGridViewPointConfig.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPointConfig_CellEndEdit);
            // 
            // tabPageConstellation
            // 
            this.tabPageConstellation.Controls.Add(this.groupBox22);
            this.tabPageConstellation.Location = new System.Drawing.Point(4, 22);
            this.tabPageConstellation.Name = "tabPageConstellation";
            this.tabPageConstellation.Size = new System.Drawing.Size(1032, 676);
            this.tabPageConstellation.TabIndex = 2;
            this.tabPageConstellation.Text = "Constellation-StarGazer & SensorMap";
            this.tabPageConstellation.UseVisualStyleBackColor = true;
            // 
            // groupBox22
            // 
            this.groupBox22.Controls.Add(this.picSensorMap);
            this.groupBox22.Location = new System.Drawing.Point(16, 13);
            this.groupBox22.Name = "groupBox22";
            this.groupBox22.Size = new System.Drawing.Size(513, 320);
            this.groupBox22.TabIndex = 43;
            this.groupBox22.TabStop = false;
            this.groupBox22.Text = "SensorMap";
            // 
            // picSensorMap
            // 
            this.picSensorMap.Location = new System.Drawing.Point(122, 46);
            this.picSensorMap.Name = "picSensorMap";
            this.picSensorMap.Size = new System.Drawing.Size(243, 227);
            this.picSensorMap.TabIndex = 24;
            this.picSensorMap.TabStop = false;
            // 
            // tmrCharge
            // 
            this.tmrCharge.Interval = 1000;
            this.tmrCharge.Tick += new System.EventHandler(this.tmrCharge_Tick);
            // 
            // tmrJoyStickPoll
            // 
            this.tmrJoyStickPoll.Tick += new System.EventHandler(this.tmrJoyStickPoll_Tick);
            // 
            // tmrSensorMapBuilder
            // 
            this.tmrSensorMapBuilder.Tick += new System.EventHandler(this.tmrSensorMapBuilder_Tick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // tmrControl
            // 
            this.tmrControl.Tick += new System.EventHandler(this.tmrControl_Tick);
            // 
            // tmrP2PUpdate
            // 
            this.tmrP2PUpdate.Tick += new System.EventHandler(this.tmrP2PUpdate_Tick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "icon1.ico");
            this.imageList1.Images.SetKeyName(1, "icon2.ico");
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.FileName = "openFileDialog2";
            // 
            // tmrServoDemo
            // 
            this.tmrServoDemo.Interval = 2000;
            this.tmrServoDemo.Tick += new System.EventHandler(this.tmrServoDemo_Tick);
            // 
            // tmrImage
            // 
            this.tmrImage.Interval = 500;
            this.tmrImage.Tick += new System.EventHandler(this.tmrImage_Tick);
            // 
            // ElnoToForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1064, 716);
            this.Controls.Add(this.tabControl1);
            this.MaximizeBox = false;
            this.Name = "ElnoToForm";
            this.Text = "ElveVio Sputnik Demo";
            this.Load += new System.EventHandler(this.ElnoToForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ElnoToForm_FormClosed);
            this.tabControl1.ResumeLayout(false);
            this.tabPageSensor.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox25.ResumeLayout(false);
            this.groupBox25.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.powerControl)).EndInit();
            this.groupBox21.ResumeLayout(false);
            this.groupBox21.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.motionControl)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.groupBox26.ResumeLayout(false);
            this.groupBox23.ResumeLayout(false);
            this.groupBox23.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.throttle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picJoystick)).EndInit();
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            this.groupBox19.ResumeLayout(false);
            this.groupBox19.PerformLayout();
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox24.ResumeLayout(false);
            this.groupBox24.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPagePathControl.ResumeLayout(false);
            this.tabPagePathControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRobot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarWanderSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPointConfig)).EndInit();
            this.tabPageConstellation.ResumeLayout(false);
            this.groupBox22.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picSensorMap)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


    }
}
