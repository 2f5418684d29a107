/*
 * Drives the form that the base class opens through FormTestHelper, using its knobs: a test writes
 * board readings into motion.txt and power.txt, clicks buttons or changes controls, then waits
 * with Pump until labels, GPS position or logged board commands match. Command checks record
 * h.Out.Length as a mark before acting and read only OutSince(mark), so text the form wrote at
 * start-up or in earlier steps cannot satisfy them. The servo test edits the shared
 * servoconfig.xml beside the form's assembly and restores it in a finally block. The xUnit "Forms"
 * collection keeps these tests from running in parallel with the other tests in that collection.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ElveVio.SputnikDemo;
using Xunit;

namespace ElveVio.Tests
{
    // The Sputnik form run as Program runs it, against the board and joystick stand-ins.
    [Collection("Forms")]
    public class SputnikDemoTests : TwinFormJobTests
    {
        /// <summary>
        /// These overrides are the values the inherited base tests run with for this form: its
        /// type, its layout file and the message shown when that file is missing, which sonar
        /// counts as near, the joystick wheel values and the wander distance.
        /// </summary>
        protected override Type FormType => typeof(ElnoToForm);
        protected override string LayoutFile => "UsSensorConfig.xml";
        protected override string LayoutMessage => "Unable to find Ultrasonic Sensor configure file";
        protected override string NearSonar => "SensorSonar3";
        protected override string[] JoystickWheels => new[] { "2096", "30672" };
        protected override double WanderDistance => 0.5;

        /// <summary>
        /// Moves a named scroll bar the way a user drag would, so the form's Scroll handler runs.
        /// </summary>
        static void Scroll(FormTestHelper h, string bar, int value)
        {
            ScrollBar b = h.Find<ScrollBar>(bar);
            b.Value = value;
            // Setting Value in code does not raise a WinForms ScrollBar's Scroll event, so the
            // protected OnScroll is raised directly with a ThumbPosition event carrying the same
            // value.
            FormTestHelper.Raise(b, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, value));
        }

        [Fact]
        public void MotionBoardReadingsAndChargeStationInput()
        {
            using (FormTestHelper h = Open())
            {
                // Each reading lands in the motion board's file under its sensor name; the form
                // turns it into a label, so 150 must show as "1.5m" and a current of 364 as
                // "0.50A".
                h.SetReading("motion.txt", "SensorSonar2", 150);
                h.SetReading("motion.txt", "CustomAD8", 2000);
                h.SetReading("motion.txt", "SensorHumanMotion2", 1);
                h.SetReading("motion.txt", "MotorCurrent2", 364);
                h.SetReading("motion.txt", "CustomDIN", 0);
                // The wait ends once both the sonar label and the output box have updated; the
                // remaining labels are then read directly, with no wait of their own.
                Assert.True(Pump(() => h.Text("lblUsDis2") == "1.5m" && h.Text("txtOutputIO") == "1"));
                Assert.Equal("0.16m", h.Text("lblIRDis7"));
                Assert.Equal("1", h.Text("lblRightHumanMotion"));
                Assert.Equal("0.50A", h.Text("lblRightMotorCurrentFeedBack"));
                Assert.Equal("12.00V", h.Text("lblMotorVol"));
                Assert.Equal("0", h.Text("lblInputIO"));
                // With CustomDIN at 0, the form must have sent output 1 to the motion board, which
                // also shows in txtOutputIO.
                Assert.Contains("motion: SetCustomDOUT(1)", h.Out.ToString());
                // Only MotorCurrent2 was set, so the left heat-protection state must still read
                // False.
                Assert.Equal("False", h.Text("lblLeftMotorHeatProtectState"));
            }
        }

        [Fact]
        public void PowerBoardReadings()
        {
            using (FormTestHelper h = Open())
            {
                h.SetReading("power.txt", "CHGPath", 0x40);
                h.SetReading("power.txt", "PowerPath", 0xA0);
                h.SetReading("power.txt", "Bat2Temp", 1000);
                // CHGPath 0x40 with PowerPath 0xA0 must show battery 2 charging while battery 1
                // and DC-in are in use.
                Assert.True(Pump(() => h.Text("lblBattery2State") == "Charging"));
                Assert.Equal("Using", h.Text("lblBattery1State"));
                Assert.Equal("Using", h.Text("lblDCINState"));
                // A Bat2Temp of 1000 must turn only battery 2's temperature label red.
                Assert.Equal(Color.Red, h.Find<Label>("lblBattery2Temp").BackColor);
                Assert.NotEqual(Color.Red, h.Find<Label>("lblBattery1Temp").BackColor);
                // Bat2Vol was never set, so this voltage comes from the board's reading with
                // nothing written for it.
                Assert.Equal("12.20V", h.Text("lblBattery2Vol"));
                // Dropping PowerPath to 0x80 must flip DC-in to NotUsed on a later update.
                h.SetReading("power.txt", "PowerPath", 0x80);
                Assert.True(Pump(() => h.Text("lblDCINState") == "NotUsed"));
            }
        }

        [Fact]
        public void DriveByPwmSpeedDegreesAndDistance()
        {
            using (FormTestHelper h = Open())
            {
                // The boxes' start values (PWM 26384/6384, speed 200/-200) both drive backward.
                h.Click("btnSetDrivePower");
                Assert.True(Pump(() => h.Gps()[0] < -0.1));
                // The same button toggles: a second click stops driving and restores its "Go"
                // caption.
                h.Click("btnSetDrivePower");
                Assert.Equal("Go", h.Text("btnSetDrivePower"));
                double x = h.Gps()[0];
                h.Click("btnSetDriveSpeed");
                // Speed driving is measured from where PWM driving left off, so it must move a
                // further 0.1 backward.
                Assert.True(Pump(() => h.Gps()[0] < x - 0.1));
                h.Click("btnSetDriveSpeed");
                // A zero encoder speed is how the test sees that the second speed click stopped
                // the motors.
                Assert.True(Pump(() => h.Text("lblLeftMotorEncoderSpeed") == "0"));
                double dir = h.Gps()[2];
                h.Click("btnRotateDegree");
                // The heading must end 45 degrees past its start, within 2 degrees.
                Assert.True(Pump(() => Math.Abs(h.Gps()[2] - dir - 45) < 2));
                double[] p = h.Gps();
                h.Click("btnDriveDistance");
                // The straight-line distance from the start point must reach 0.5 within 0.03.
                Assert.True(Pump(() => Math.Abs(Math.Sqrt(Math.Pow(h.Gps()[0] - p[0], 2) + Math.Pow(h.Gps()[1] - p[1], 2)) - 0.5) < 0.03));
                h.Find<TextBox>("txtLeftDrivePower").Text = "x";
                h.Find<TextBox>("txtDriveDistancePower").Text = "x";
                // Text that will not parse goes into the left PWM box and the distance power box;
                // the commands after this mark show what the form used instead.
                int mark = h.Out.Length;
                h.Click("btnSetDrivePower");
                h.Click("btnDriveDistance");
                // With the left box unreadable, the PWM command must carry 16384 for both wheels.
                Assert.Contains("DcMotorPwmNonTimeCtrAll(16384, 16384", h.OutSince(mark));
                // The distance power box is rewritten with 1000 once its text fails to parse.
                Assert.Equal("1000", h.Text("txtDriveDistancePower"));
            }
        }

        [Fact]
        public void PowerManagementSendsTheChargeByte()
        {
            using (FormTestHelper h = Open())
            {
                int mark = h.Out.Length;
                h.Find<CheckBox>("chkPowerbyBattery1").Checked = true;
                h.Find<CheckBox>("chkChargeBattery2").Checked = true;
                h.Find<RadioButton>("radioChannel3Off").Checked = true;
                h.Click("btnStopCharge");
                // Each of the four changes must send its own charge byte on the power board, in
                // the same order as the actions above.
                AssertSentInOrder(h.OutSince(mark), "power", "SendCmdCHG(0x27)", "SendCmdCHG(0x67)", "SendCmdCHG(0x63)", "SendCmdCHG(0x23)");
            }
        }

        [Fact]
        public void PathFileEditAndMapClick()
        {
            using (FormTestHelper h = Open())
            {
                DataGridView grid = h.Find<DataGridView>("dataGridViewPointConfig");
                PictureBox map = h.Find<PictureBox>("pictureBoxMap");
                // A click 40 pixels left of the map's reference point must put a point in the
                // grid's first row with a positive second column.
                ClickMap(h, -40, 0);
                Assert.True((double)grid.Rows[0].Cells[1].Value > 0);
                h.Click("btnP2PGo");
                Assert.True(Pump(() => h.Text("lblP2PStatus") == "P2PGo"));
                h.Click("btnP2PStop");
                Image before = map.BackgroundImage;
                h.Find<TextBox>("txtMapY0").Text = "30";
                FormTestHelper.Raise(h.Find<TextBox>("txtMapY0"), "OnKeyPress", new KeyPressEventArgs('\r'));
                Assert.NotSame(before, map.BackgroundImage);
                // A redraw after Enter in the Y0 box must install a new map image and dispose of
                // the old one.
                AssertDisposed(before);
                // Bad ratio text falls back to 35, which is drawn too.
                before = map.BackgroundImage;
                h.Find<TextBox>("txtMapRatio").Text = "abc";
                FormTestHelper.Raise(h.Find<TextBox>("txtMapRatio"), "OnKeyPress", new KeyPressEventArgs('\r'));
                Assert.NotSame(before, map.BackgroundImage);
                string path = Path.Combine(h.Dir, "path-6.xml");
                // A second point is added so the saved file holds more than the clicked one.
                h.AddPoint(0.5, 0.5);
                ((DataTable)grid.DataSource).DataSet.WriteXml(path);
                // The shared helper opens an unreadable file first and then this file twice.
                OpenBadFileThenPathFileTwice(h, path);
                File.Delete(path);
                // The row count is read after the file is deleted, so it reflects what the loads
                // left in the grid: two rows, not four.
                Assert.Equal(2, ((DataTable)grid.DataSource).Rows.Count);
            }
        }

        [Fact]
        public void TaskAdvancesOnP2POverThenStops()
        {
            using (FormTestHelper h = Open())
            {
                // The added point lies at x -1.0, y 0.4; the wait allows up to 40000 for the robot
                // to pass y 0.3 and then up to 20000 for the status to reach P2POver.
                h.AddPoint(-1.0, 0.4);
                h.Click("btnP2PGo");
                Assert.True(Pump(() => h.Gps()[1] > 0.3, 40000));
                Assert.True(Pump(() => h.Text("lblP2PStatus") == "P2POver", 20000));
            }
        }

        [Fact]
        public void HeatProtectionDisablesAndStuckReverses()
        {
            using (FormTestHelper h = Open())
            {
                h.Find<CheckBox>("checkBoxMotorProtect").Checked = true;
                // A left motor current of 728 with protection on must mark the left motor stuck.
                h.SetReading("motion.txt", "MotorCurrent1", 728);
                Assert.True(Pump(() => h.Text("lblLeftMotorStuckState") == "True"));
                h.Click("btnP2PGo");
                // While stuck, P2P must still move the robot, which is seen as x passing 0.05.
                Assert.True(Pump(() => h.Gps()[0] > 0.05));
                h.Click("btnP2PStop");
                // The largest short value, 32767, must trip heat protection.
                h.SetReading("motion.txt", "MotorCurrent1", 32767);
                Assert.True(Pump(() => h.Text("lblLeftMotorHeatProtectState") == "True"));
                int mark = h.Out.Length;
                h.Click("btnP2PGo");
                // The condition never holds, so this call only gives the form time to act on the
                // click.
                Pump(() => false, 1000);
                // Under heat protection the click must send no velocity command and must disable
                // motor 1 instead.
                Assert.DoesNotContain("DcMotorVelocityNonTimeCtrAll", h.OutSince(mark));
                Assert.Contains("motion: DisableDcMotor(1)", h.OutSince(mark));
            }
        }

        [Fact]
        public void ServoBarsStartResetAndDemo()
        {
            // Row 4 (eye tilt) starts at 1400, apart from row 0's 1500; the file is put back after.
            string config = Path.Combine(Path.GetDirectoryName(FormType.Assembly.Location), "servoconfig.xml");
            // The file's text is kept so the finally block can write it back exactly.
            string kept = File.ReadAllText(config);
            XmlDocument servos = new XmlDocument();
            servos.LoadXml(kept);
            // The fifth servo row's Ini is set to 1400 so a value tied to channel 4 can be told
            // apart from the 1500 of row 0.
            servos.DocumentElement.ChildNodes[4]["Ini"].InnerText = "1400";
            servos.Save(config);
            try
            {
                using (FormTestHelper h = Open())
                {
                    // The start sets every servo to its Ini.
                    Assert.Contains("motion: ServoTimeCtrAll(1500, 1500, 1500, -32767, 1400, 1500, 2000)", h.Out.ToString());
                    // Bar limits come from the rows' ranges: head pan must start at 899, eye tilt
                    // must run from 999 to 2001.
                    Assert.Equal(899, h.Find<ScrollBar>("hScrollBarHeadPan").Minimum);
                    Assert.Equal(1500, h.Find<ScrollBar>("vScrollBarMouth").Value);
                    // The eye tilt bar drives channel 4 and takes row 4's range.
                    Assert.Equal(999, h.Find<ScrollBar>("vScrollBarEyeTilt").Minimum);
                    Assert.Equal(2001, h.Find<ScrollBar>("vScrollBarEyeTilt").Maximum);
                    int mark = h.Out.Length;
                    Scroll(h, "hScrollBarHeadPan", 1200);
                    Scroll(h, "vScrollBarHeadTilt", 1300);
                    Scroll(h, "vScrollBarMouth", 1400);
                    Scroll(h, "vScrollBarEyeTilt", 1600);
                    Scroll(h, "hScrollBarEyePan", 1700);
                    string o = h.OutSince(mark);
                    // The five bars must map to channels 1, 0, 2, 4 and 5 in that order, each sent
                    // with time 2000.
                    foreach (string s in new[] { "(1, 1200, 2000)", "(0, 1300, 2000)", "(2, 1400, 2000)", "(4, 1600, 2000)", "(5, 1700, 2000)" })
                        Assert.Contains("motion: ServoTimeCtr" + s, o);
                    mark = h.Out.Length;
                    h.Click("btnReset");
                    // Reset must put every bar back to its row's Ini and resend the all-servo
                    // command with those values.
                    Assert.Equal(1500, h.Find<ScrollBar>("hScrollBarEyePan").Value);
                    Assert.Equal(1400, h.Find<ScrollBar>("vScrollBarEyeTilt").Value);
                    Assert.Contains("ServoTimeCtrAll(1500, 1500, 1500, -32767, 1400, 1500, 2000)", h.OutSince(mark));
                    mark = h.Out.Length;
                    h.Click("btnServoDemo");
                    // Within 6000 the demo must send an all-servo command whose first channel is
                    // at 1000.
                    Assert.True(Pump(() => h.OutSince(mark).Contains("ServoTimeCtrAll(1000, 1500, 1500, -32767, 1400, 1500, 2000)"), 6000));
                }
                // A missing file shows its message, and the start goes on without the servo move.
                File.Delete(config);
                using (FormTestHelper h = Open())
                {
                    // A missing file must produce this message box text and no all-servo command
                    // at start-up.
                    Assert.Contains("Unable to find servo configure file", h.Boxes.ToString());
                    Assert.DoesNotContain("ServoTimeCtrAll", h.Out.ToString());
                }
            }
            finally
            {
                // Runs even when an assertion fails, since the file is shared by every later test
                // that opens the form.
                File.WriteAllText(config, kept);
            }
        }

        [Fact]
        public void ServoMoveTimeFallsBackTo1000()
        {
            using (FormTestHelper h = Open())
            {
                h.Find<TextBox>("txtServoTime").Text = "slow";
                int mark = h.Out.Length;
                Scroll(h, "vScrollBarMouth", 1300);
                Assert.Contains("motion: ServoTimeCtr(2, 1300, 1000)", h.OutSince(mark));
                // A time of "slow" falls back to 1000, which is both sent and written back into
                // the box.
                Assert.Equal("1000", h.Text("txtServoTime"));
            }
        }

        [Fact]
        public void LcdShowsTheChosenBitmap()
        {
            using (FormTestHelper h = Open())
            {
                // Not in the dialog's start folder: Mono's dialog deadlocks if Open comes while it
                // still makes thumbnails of the bitmaps it lists.
                string bmp = Path.Combine(Directory.CreateDirectory(Path.Combine(h.Dir, "lcd-6")).FullName, "lcd.bmp");
                new Bitmap(128, 64).Save(bmp, System.Drawing.Imaging.ImageFormat.Bmp);
                // The file dialog will return this path when the button opens it.
                h.FileToOpen = bmp;
                h.Click("btnLCDDisplay");
                // The folder is removed right after the click, so the display and the size check
                // must have read the bitmap during it.
                Directory.Delete(Path.GetDirectoryName(bmp), true);
                Assert.Equal(bmp, h.Text("txtLCDFilePath"));
                // The motion board must report the chosen file shown at 128 by 64.
                Assert.Contains("motion: LcdDisplayPMS(\"" + bmp + "\") shows 128x64", h.Out.ToString());
            }
        }

        [Fact]
        public void PlaysTheChosenWav()
        {
            using (FormTestHelper h = Open())
            {
                string wav = Path.Combine(h.Dir, "sound-6.wav");
                // Only the RIFF and WAVE markers are written, around four zero bytes for the size.
                File.WriteAllText(wav, "RIFF\0\0\0\0WAVE");
                h.FileToOpen = wav;
                h.Click("btnPlayMusic");
                File.Delete(wav);
                Assert.Equal(wav, h.Text("txtMusicFilePath"));
                Assert.Contains("power: PlayAudioFile(\"" + wav + "\") playing", h.Out.ToString());
                // Playing switches the button caption to StopMusic.
                Assert.Equal("StopMusic", h.Text("btnPlayMusic"));
            }
        }

        [Fact]
        public void ImageTimerTakesPhotosAndSaveWritesPhotoBmp()
        {
            using (FormTestHelper h = Open())
            {
                string photo = Path.Combine(h.Dir, "photo.bmp");
                // Deleting any photo left from an earlier run means the width check below can only
                // pass on a file written by this save.
                File.Delete(photo);
                Assert.True(Pump(() => h.Out.ToString().Contains("power: TakePhoto()")));
                h.Click("btnSaveImage");
                Assert.Equal(320, new Bitmap(photo).Width);
                File.Delete(photo);
            }
        }

        [Fact]
        public void ChargeTimerStopsOnLowTemperatureAndAtFullTime()
        {
            using (FormTestHelper h = Open())
            {
                // chargeCnt is private, so the test reaches it by reflection to skip the wait for
                // a full charge.
                FieldInfo chargeCnt = typeof(ElnoToForm).GetField("chargeCnt", BindingFlags.NonPublic | BindingFlags.Instance);
                ProgressBar bar = h.Find<ProgressBar>("progressBarCharge");
                h.Find<CheckBox>("chkChargeBattery1").Checked = true;
                h.SetReading("power.txt", "CHGPath", 0x80);
                // With battery 1 chosen and CHGPath at 0x80, the charge bar must begin to rise
                // within 5000.
                Assert.True(Pump(() => bar.Value >= 1, 5000));
                int mark = h.Out.Length;
                // 7199 sits just below the bar's Maximum of 7200, so the charge timer's next
                // counts reach the full time and must send stop byte 0x3F.
                chargeCnt.SetValue(h.Form, 7199);
                Assert.True(Pump(() => h.OutSince(mark).Contains("power: SendCmdCHG(0x3F)"), 3000));
                Assert.Equal(7200, bar.Maximum);
                h.Find<CheckBox>("chkChargeBattery2").Checked = true;
                mark = h.Out.Length;
                // With battery 2 also chosen, a Bat1Temp of 1000 must send the same 0x3F stop.
                h.SetReading("power.txt", "Bat1Temp", 1000);
                Assert.True(Pump(() => h.OutSince(mark).Contains("power: SendCmdCHG(0x3F)"), 3000));
            }
        }
    }
}
