/*
 * Runs the Sentinel-3 demo form, supplying the form type, layout file and per-form values that its
 * base class asks for through overrides, and adds tests for this form's own controls. Most tests
 * open the form, change a reading in motion.txt or power.txt with SetReading, or click buttons,
 * then check label text, the pose from Gps, or the command log in Out. Log checks first take Out's
 * length as a mark and read only OutSince(mark), so text logged before the action cannot satisfy
 * them. Conditions that change over time are checked through Pump with a limit in ms.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using ElveVio.Sentinel_3Demo;
using Xunit;

namespace ElveVio.Tests
{
    // The Sentinel-3 form run as Program runs it, against the board, joystick and camera stand-ins.
    [Collection("Forms")]
    public class Sentinel3DemoTests : TwinFormJobTests
    {
        protected override Type FormType => typeof(ValraNix3DemoForm);
        protected override string LayoutFile => "IrSensorConfig.xml";
        protected override string LayoutMessage => "Unable to find IR Ranger Sensor configure file";
        protected override string NearSonar => "SensorSonar1";
        protected override string[] JoystickWheels => new[] { "30672", "2096" };
        protected override double WanderDistance => 0.3;

        protected override FormTestHelper Open()
        {
            FormTestHelper h = base.Open();
            // Each run starts on the first tab.
            h.Find<TabControl>("tabControl1").SelectedIndex = 0;
            return h;
        }

        [Fact]
        public void MotionBoardReadingsFollowMotionTxt()
        {
            using (FormTestHelper h = Open())
            {
                // A sonar value of 150 shows as 1.5m, and a motor current of 364 shows as 0.50A.
                h.SetReading("motion.txt", "SensorSonar1", 150);
                h.SetReading("motion.txt", "CustomAD3", 2000);
                h.SetReading("motion.txt", "SensorHumanAlarm1", 1);
                h.SetReading("motion.txt", "MotorCurrent1", 364);
                // The sonar label is the first change awaited, and the 300 ms Pump whose condition
                // never holds gives the other labels time to refresh before they are read.
                Assert.True(Pump(() => h.Text("lblUsDis1") == "1.5m"));
                Pump(() => false, 300);
                Assert.Equal("0.16m", h.Text("lblIRDis2"));
                Assert.Equal("0.81m", h.Text("lblIRDis1"));
                Assert.Equal("1", h.Text("lblLeftHumanAlarm"));
                Assert.Equal("0.50A", h.Text("lblLeftMotorCurrentFeedBack"));
                Assert.Equal("7.00V", h.Text("lblBoardVol"));
                Assert.Equal("12.00V", h.Text("lblMotorVol"));
                Assert.Equal("1", h.Text("lblInputIO"));
                Assert.Equal("False", h.Text("lblLeftMotorStuckState"));
            }
        }

        [Fact]
        public void ChargeStationInputSetsOutputBit0()
        {
            using (FormTestHelper h = Open())
            {
                // A 0 on CustomDIN makes the form send SetCustomDOUT(1), show 1 in the output box
                // and 0 as the input.
                int mark = h.Out.Length;
                h.SetReading("motion.txt", "CustomDIN", 0);
                Assert.True(Pump(() => h.Text("txtOutputIO") == "1"));
                Assert.Contains("motion: SetCustomDOUT(1)", h.OutSince(mark));
                Assert.Equal("0", h.Text("lblInputIO"));
            }
        }

        [Fact]
        public void PowerBoardReadingsFollowPowerTxt()
        {
            using (FormTestHelper h = Open())
            {
                // These path values must show battery 1 charging, battery 2 in use and DC input
                // unused; a temperature of 3500 turns only battery 1's label red.
                h.SetReading("power.txt", "CHGPath", 0x80);
                h.SetReading("power.txt", "PowerPath", 0x40);
                h.SetReading("power.txt", "Bat1Temp", 3500);
                Assert.True(Pump(() => h.Text("lblBattery1State") == "Charging"));
                Assert.Equal("Using", h.Text("lblBattery2State"));
                Assert.Equal("NotUsed", h.Text("lblDCINState"));
                Assert.Equal("3500", h.Text("lblBattery1Temp"));
                Assert.Equal(Color.Red, h.Find<Label>("lblBattery1Temp").BackColor);
                Assert.NotEqual(Color.Red, h.Find<Label>("lblBattery2Temp").BackColor);
                Assert.Equal("12.30V", h.Text("lblBattery1Vol"));
                Assert.Equal("0.00V", h.Text("lblDCINVol"));
            }
        }

        [Fact]
        public void DriveByPwmSpeedDegreesAndDistance()
        {
            using (FormTestHelper h = Open())
            {
                // The first click starts PWM driving and relabels the button Stop; the pose must
                // move past 0.1 along x.
                h.Click("btnSetDrivePower");
                Assert.Equal("Stop", h.Text("btnSetDrivePower"));
                Assert.True(Pump(() => h.Gps()[0] > 0.1));
                int mark = h.Out.Length;
                // The log after the second click holds the PWM call with 16384 on both wheels.
                h.Click("btnSetDrivePower");
                Assert.Contains("DcMotorPwmNonTimeCtrAll(16384, 16384", h.OutSince(mark));
                h.Click("btnSetDriveSpeed");
                double x = h.Gps()[0];
                Assert.True(Pump(() => h.Gps()[0] > x + 0.1));
                h.Click("btnSetDriveSpeed");
                // After the second speed click the left encoder speed must read 0.
                Assert.True(Pump(() => h.Text("lblLeftMotorEncoderSpeed") == "0"));
                h.Click("btnRotateDegree");
                // The rotate button is expected to turn the heading to 45 degrees, within 2.
                Assert.True(Pump(() => Math.Abs(h.Gps()[2] - 45) < 2));
                x = h.Gps()[0];
                h.Click("btnDriveDistance");
                // After the 45-degree turn, x grows by the distance over sqrt(2): 0.5 m of travel
                // moves x by about 0.354, and the check allows 0.03.
                Assert.True(Pump(() => Math.Abs(Math.Sqrt(2) * (h.Gps()[0] - x) - 0.5) < 0.03));
            }
        }

        [Fact]
        public void BadTextInDriveBoxesFallsBackAsCoded()
        {
            using (FormTestHelper h = Open())
            {
                // Text that is not a number goes into every drive box before each button is
                // pressed once.
                foreach (string box in new[] { "txtLeftDrivePower", "txtLeftSpeed", "txtRotateDegree", "txtRotateDegreePower", "txtDriveDistance", "txtDriveDistancePower" })
                    h.Find<TextBox>(box).Text = "x";
                int mark = h.Out.Length;
                h.Click("btnSetDrivePower");
                h.Click("btnSetDriveSpeed");
                h.Click("btnRotateDegree");
                h.Click("btnDriveDistance");
                string o = h.OutSince(mark);
                // The fallbacks are PWM 16384, speed 0, and 0 degrees or 0 distance at power 1000,
                // and they are written back into the boxes, the right-wheel boxes included.
                Assert.Equal("16384", h.Text("txtLeftDrivePower"));
                Assert.Equal("16384", h.Text("txtRightDrivePower"));
                Assert.Contains("DcMotorPwmNonTimeCtrAll(16384, 16384", o);
                Assert.Equal("0", h.Text("txtRightSpeed"));
                Assert.Contains("DcMotorVelocityNonTimeCtrAll(0, 0", o);
                Assert.Equal("0", h.Text("txtRotateDegree"));
                Assert.Equal("1000", h.Text("txtRotateDegreePower"));
                Assert.Equal("0", h.Text("txtDriveDistance"));
                Assert.Equal("1000", h.Text("txtDriveDistancePower"));
                Assert.Contains(", 1000)", o);
            }
        }

        [Fact]
        public void PowerManagementSendsTheChargeByte()
        {
            using (FormTestHelper h = Open())
            {
                int mark = h.Out.Length;
                // These options plus the stop-charge click must put the listed power-board entries
                // into the log in this order.
                h.Find<CheckBox>("chkPowerByDCIN").Checked = true;
                h.Find<CheckBox>("chkChargeBattery1").Checked = true;
                h.Find<RadioButton>("radioButton3").Checked = true;
                h.Find<RadioButton>("radioChannel2Off").Checked = true;
                h.Click("btnStopCharge");
                AssertSentInOrder(h.OutSince(mark), "power", "SendCmdCHG(0x0F)", "SendCmdCHG(0x8F)", "ChgCtrl(2)", "SendCmdCHG(0x8D)", "SendCmdCHG(0x0D)");
            }
        }

        [Fact]
        public void CameraConnectSnapshotPanAndRecord()
        {
            // The listener takes the camera's part; the form connects to its loopback port.
            TcpListener camera = new TcpListener(IPAddress.Loopback, 0);
            camera.Start();
            try
            {
                using (FormTestHelper h = Open())
                {
                    h.Find<TextBox>("txtCameraIP").Text = "127.0.0.1";
                    h.Find<TextBox>("txtCameraPort").Text = ((IPEndPoint)camera.LocalEndpoint).Port.ToString();
                    h.Click("btnCameraConnect");
                    Assert.Equal("Connected", h.Text("lblCameraStatus"));
                    Assert.True(h.Find<GroupBox>("groupBoxCamera").Enabled);
                    int mark = h.Out.Length;
                    // Each camera button is clicked once; the record button switches its text to
                    // AVI Stop, and a second click switches it back.
                    foreach (string b in new[] { "btnSnapShot", "btnPan", "btnStopPan", "btnResetPos", "btnAVIRecord" })
                        h.Click(b);
                    Assert.Equal("AVI Stop", h.Text("btnAVIRecord"));
                    h.Click("btnAVIRecord");
                    Assert.Equal("AVI Rec", h.Text("btnAVIRecord"));
                    string o = h.OutSince(mark);
                    foreach (string c in new[] { "SendCameraCommand(\"pan\")", "SendCameraCommand(\"stop\")", "SendCameraCommand(\"home\")", "StartAVIConversion()", "StopAVIConversion()" })
                        Assert.Contains("camera: " + c, o);
                    // Mono keeps the Windows path as a file name in the working folder.
                    Assert.Contains(Directory.GetFiles(h.Dir), f => f.EndsWith("temp1.jpg"));
                    // Clicking connect again disconnects and disables the camera group.
                    h.Click("btnCameraConnect");
                    Assert.False(h.Find<GroupBox>("groupBoxCamera").Enabled);
                    // With the listener stopped, the next connect fails and the status turns to a
                    // red Error.
                    camera.Stop();
                    h.Click("btnCameraConnect");
                    Assert.Equal("Error", h.Text("lblCameraStatus"));
                    Assert.Equal(Color.Red, h.Find<Label>("lblCameraStatus").ForeColor);
                }
            }
            finally
            {
                camera.Stop();
            }
        }

        [Fact]
        public void StarGazerMessagesFillLabelsAndResetPosition()
        {
            TcpListener beacon = new TcpListener(IPAddress.Loopback, 0);
            beacon.Start();
            try
            {
                using (FormTestHelper h = Open())
                {
                    h.Find<TextBox>("txtIPAddress").Text = "127.0.0.1";
                    h.Find<TextBox>("txtPortNumber").Text = ((IPEndPoint)beacon.LocalEndpoint).Port.ToString();
                    // The check box is set before connecting, and the test expects the form to
                    // connect to the beacon as well.
                    h.Find<CheckBox>("chkStarGazer").Checked = true;
                    h.Click("btnWiFiConnect");
                    Assert.Equal("WiFi DisConnect", h.Text("btnWiFiConnect"));
                    using (TcpClient reader = beacon.AcceptTcpClient())
                    {
                        byte[] msg = Encoding.ASCII.GetBytes("~^I90|100|50|7`");
                        // The beacon reader repeats its message, as the real one does.
                        Assert.True(Pump(() => { reader.GetStream().Write(msg, 0, msg.Length); return Pump(() => h.Text("lblMarkID") == "7", 200); }));
                        Assert.Equal("1.00", h.Text("lblPositionX"));
                        Assert.Equal("0.63", h.Text("lblPositionY"));
                        Assert.Equal("90.00", h.Text("lblPositionDir"));
                        Assert.NotEqual("info", h.Text("lblStarGazerInfo"));
                        // The form's pose takes the beacon's values: Gps equals the X, Y and
                        // direction labels.
                        Assert.Equal(new[] { 1.0, 0.63, 90.0 }, h.Gps());
                        h.Click("btnWiFiConnect");
                        Assert.Equal("WiFi Connect", h.Text("btnWiFiConnect"));
                    }
                }
            }
            finally
            {
                beacon.Stop();
            }
        }

        [Fact]
        public void PathFileEditMapClickAndMapOrigin()
        {
            using (FormTestHelper h = Open())
            {
                DataGridView grid = h.Find<DataGridView>("dataGridViewPointConfig");
                PictureBox map = h.Find<PictureBox>("pictureBoxMap");
                // One click on the map adds one row to the point table, with a positive first cell
                // and 0 in the second.
                ClickMap(h, 0, -40);
                Assert.Equal(1, ((DataTable)grid.DataSource).Rows.Count);
                Assert.True((double)grid.Rows[0].Cells[0].Value > 0);
                Assert.Equal(0.0, grid.Rows[0].Cells[1].Value);
                h.Click("btnP2PGo");
                Assert.True(Pump(() => h.Text("lblP2PStatus") == "P2PGo"));
                h.Click("btnP2PStop");

                Image before = map.BackgroundImage;
                h.Find<TextBox>("txtMapX0").Text = "30";
                // Enter in the origin box redraws the map as a new image, and the old one must be
                // disposed.
                FormTestHelper.Raise(h.Find<TextBox>("txtMapX0"), "OnKeyPress", new KeyPressEventArgs('\r'));
                Assert.NotSame(before, map.BackgroundImage);
                AssertDisposed(before);
                before = map.BackgroundImage;
                h.Find<TextBox>("txtMapRatio").Text = "20";
                FormTestHelper.Raise(h.Find<TextBox>("txtMapRatio"), "OnKeyPress", new KeyPressEventArgs('\r'));
                Assert.NotSame(before, map.BackgroundImage);
                // Bad text falls back to ratio 35, which is drawn too.
                before = map.BackgroundImage;
                h.Find<TextBox>("txtMapRatio").Text = "abc";
                FormTestHelper.Raise(h.Find<TextBox>("txtMapRatio"), "OnKeyPress", new KeyPressEventArgs('\r'));
                Assert.NotSame(before, map.BackgroundImage);

                string path = Path.Combine(h.Dir, "path-test.xml");
                DataTable points = (DataTable)grid.DataSource;
                // The copied row gives the table two rows, and the file is written with both;
                // AddPoint then makes three rows in the grid.
                points.ImportRow(points.Rows[0]);
                points.DataSet.WriteXml(path);
                h.AddPoint(0.5, 0.5);
                OpenBadFileThenPathFileTwice(h, path);
                Assert.Equal(path, h.Text("txtOpenPathFile"));
                // Opening the file replaces the grid's three rows with the file's two.
                Assert.Equal(2, ((DataTable)grid.DataSource).Rows.Count);
                File.Delete(path);
            }
        }

        [Fact]
        public void TaskAdvancesOnP2POverAndPatrolLoops()
        {
            using (FormTestHelper h = Open())
            {
                DataGridView grid = h.Find<DataGridView>("dataGridViewPointConfig");
                // One point at (-1, 0.4) with the second task type; y must pass 0.3 and then fall
                // below 0.1, so the task keeps going after the point is reached.
                h.AddPoint(-1.0, 0.4);
                h.Find<ComboBox>("comboBoxP2PTask").SelectedIndex = 1;
                h.Click("btnP2PGo");
                Assert.True(Pump(() => h.Gps()[1] > 0.3, 40000));
                Assert.True(Pump(() => h.Gps()[1] < 0.1, 30000));
                h.Click("btnP2PStop");
            }
        }

        [Fact]
        public void ChargeTaskHandsOverToTheChargeTimer()
        {
            using (FormTestHelper h = Open())
            {
                // CustomDIN 0, a DC input of 2000 and this path value make battery 2 show Charging
                // before the run starts.
                h.SetReading("motion.txt", "CustomDIN", 0);
                h.SetReading("power.txt", "DCINVol", 2000);
                h.SetReading("power.txt", "CHGPath", 0xC0);
                h.AddPoint(-1.0, 0.5);
                h.Find<ComboBox>("comboBoxP2PTask").SelectedIndex = 2;
                Assert.True(Pump(() => h.Text("lblBattery2State") == "Charging"));
                h.Click("btnP2PGo");
                ProgressBar bar = h.Find<ProgressBar>("progressBarCharge");
                // The charge progress bar reaching 1 within 5 s shows that the task handed over to
                // charging.
                Assert.True(Pump(() => bar.Value >= 1, 5000));
            }
        }

        [Fact]
        public void HeatProtectionDisablesBothMotors()
        {
            using (FormTestHelper h = Open())
            {
                // A current of 32767 sets the heat-protect flag; the Go click must then disable
                // the motors, send no velocity command and leave x at 0.
                h.SetReading("motion.txt", "MotorCurrent1", 32767);
                Assert.True(Pump(() => h.Text("lblLeftMotorHeatProtectState") == "True"));
                int mark = h.Out.Length;
                h.Click("btnP2PGo");
                Pump(() => false, 1500);
                string o = h.OutSince(mark);
                Assert.Contains("motion: DisableDcMotor(1)", o);
                Assert.DoesNotContain("DcMotorVelocityNonTimeCtrAll", o);
                Assert.Equal(0.0, h.Gps()[0]);
            }
        }

        [Fact]
        public void StuckProtectionReversesTheCommand()
        {
            using (FormTestHelper h = Open())
            {
                // A current of 728 sets the stuck flag without the heat-protect one.
                h.SetReading("motion.txt", "MotorCurrent1", 728);
                Assert.True(Pump(() => h.Text("lblLeftMotorStuckState") == "True"));
                h.Click("btnP2PGo");
                // The point lies 1 m behind; the reversed command drives ahead.
                Assert.True(Pump(() => h.Gps()[0] > 0.05));
            }
        }
    }
}
