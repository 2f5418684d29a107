using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ElveVio.Tests
{
    // The jobs the Sentinel-3 and Sputnik forms share: the two forms have the same control names
    // and job code there. Each derived class runs these facts on its own form.
    public abstract class TwinFormJobTests
    {
        protected abstract Type FormType { get; }

        // The sensor layout file whose absence MissingLayoutFileShowsMessageAndStartGoesOn tests, and the message it shows then.
        protected abstract string LayoutFile { get; }
        protected abstract string LayoutMessage { get; }

        // The sonar whose near reading shows on the sensor map.
        protected abstract string NearSonar { get; }

        // Left and right wheel PWM for the stick at X=5000, Y=0.
        protected abstract string[] JoystickWheels { get; }

        // How far the wander task is seen to go ahead.
        protected abstract double WanderDistance { get; }

        protected virtual FormTestHelper Open()
        {
            FormTestHelper h = new FormTestHelper(FormType);
            // The drive's state is static and outlives a form: start each run from a stopped drive.
            // A drive tick already on its way lands first, as it does between a user's clicks.
            h.Click("btnP2PStop");
            Pump(() => false, 200);
            return h;
        }

        protected static bool Pump(Func<bool> condition, int ms = 8000)
        {
            return FormTestHelper.PumpUntil(condition, ms);
        }

        static int GreenPixels(Image image)
        {
            Bitmap b = (Bitmap)image;
            int n = 0;
            for (int x = 0; x < b.Width; x += 2)
                for (int y = 0; y < b.Height; y += 2)
                    if (b.GetPixel(x, y).ToArgb() == Color.Green.ToArgb())
                        n++;
            return n;
        }

        // A redraw disposes the picture that it replaces: a disposed image has no size.
        protected static void AssertDisposed(Image image)
        {
            Assert.Throws<ArgumentException>(() => image.Width);
        }

        // Waits for the picture to be drawn again and checks that the old one is disposed.
        protected static void AssertRedrawDisposes(Func<Image> picture)
        {
            Image old = picture();
            Assert.True(Pump(() => picture() != old));
            AssertDisposed(old);
        }

        // Each command is found in the output after the one before it.
        protected static void AssertSentInOrder(string o, string board, params string[] sent)
        {
            int at = 0;
            foreach (string s in sent)
            {
                at = o.IndexOf(board + ": " + s, at);
                Assert.True(at >= 0, s + " in " + o);
            }
        }

        // Ticks "Mouse Point To Move" and clicks the map this far from its middle.
        protected static void ClickMap(FormTestHelper h, int dx, int dy)
        {
            PictureBox map = h.Find<PictureBox>("pictureBoxMap");
            h.Find<CheckBox>("chkMousePointToMove").Checked = true;
            FormTestHelper.Raise(map, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, map.Width / 2 + dx, map.Height / 2 + dy, 0));
        }

        // After a point added through the grid's "*" row, a file that is no path is reported; the
        // second open of the path clears the table that the grid shows, whose last row is the file's:
        // P2P Go reads the points from the grid's rows.
        protected static void OpenBadFileThenPathFileTwice(FormTestHelper h, string path)
        {
            DataGridView grid = h.Find<DataGridView>("dataGridViewPointConfig");
            FormTestHelper.EditCell(grid, grid.NewRowIndex, 0, "0.7");
            h.FileToOpen = Path.Combine(h.Dir, "motion.txt");
            h.Click("btnOpenPathFile");
            Assert.Contains("Error opening file", h.Boxes.ToString());
            // Go on the emptied table drives no point, and the program goes on.
            h.Click("btnP2PGo");
            Assert.True(Pump(() => h.Text("lblP2PStatus") == "P2POver"));
            for (int i = 0; i < 2; i++)
            {
                h.FileToOpen = path;
                h.Click("btnOpenPathFile");
            }
            System.Data.DataSet file = ((System.Data.DataTable)grid.DataSource).DataSet.Clone();
            file.ReadXml(path);
            System.Data.DataRowCollection rows = file.Tables[0].Rows;
            Assert.Equal(rows[rows.Count - 1].ItemArray, grid.Rows[rows.Count - 1].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
        }

        [Fact]
        public void StartConnectsChargesAndDraws()
        {
            using (FormTestHelper h = Open())
            {
                string o = h.Out.ToString();
                Assert.Contains("motion: connectRobot(\"motion\")", o);
                Assert.Contains("power: connectRobot(\"power\")", o);
                Assert.Contains("power: SendCmdCHG(0x3F)", o);
                Assert.Contains("No joystick found", h.Boxes.ToString());
                DataGridView grid = h.Find<DataGridView>("dataGridViewPointConfig");
                Assert.Equal(1, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                Assert.Equal(-1.0, grid.Rows[0].Cells[0].Value);
                Assert.NotNull(h.Find<PictureBox>("pictureBoxMap").BackgroundImage);
                Assert.NotNull(h.Find<PictureBox>("pictureBoxMap").Image);
                Assert.NotNull(h.Find<PictureBox>("pictureBoxRobot").Image);
                AssertRedrawDisposes(() => h.Find<PictureBox>("pictureBoxRobot").Image);
            }
        }

        [Fact]
        public void MissingLayoutFileShowsMessageAndStartGoesOn()
        {
            string file = Path.Combine(Path.GetDirectoryName(FormType.Assembly.Location), LayoutFile);
            File.Move(file, file + ".away");
            try
            {
                using (FormTestHelper h = Open())
                {
                    Assert.Contains(LayoutMessage, h.Boxes.ToString());
                    Assert.True(h.Form.Visible);
                    Assert.Equal(-1.0, h.Find<DataGridView>("dataGridViewPointConfig").Rows[0].Cells[0].Value);
                }
            }
            finally
            {
                File.Move(file + ".away", file);
            }
        }

        [Fact]
        public void ManualDriveMovesTheWheelsAndOdometry()
        {
            using (FormTestHelper h = Open())
            {
                h.Click("btnForward");
                Assert.True(Pump(() => h.Gps()[0] > 0.1));
                h.Click("btnTurnLeft");
                Assert.True(Pump(() => h.Gps()[2] > 20));
                h.Click("btnTurnRight");
                Assert.True(Pump(() => h.Gps()[2] < 0));
                double x = h.Gps()[0];
                h.Click("btnBackward");
                Assert.True(Pump(() => h.Gps()[0] < x - 0.1));
                h.Click("btnStop");
                Assert.True(Pump(() => h.Text("lblLeftMotorEncoderSpeed") == "0" && h.Text("lblRightMotorEncoderSpeed") == "0"));
            }
        }

        [Fact]
        public void DigitalOutputSendsTheBoxOrZero()
        {
            using (FormTestHelper h = Open())
            {
                int mark = h.Out.Length;
                h.Find<TextBox>("txtOutputIO").Text = "6";
                h.Click("btnSetOutputIO");
                Assert.Contains("motion: SetCustomDOUT(6)", h.OutSince(mark));
                h.Find<TextBox>("txtOutputIO").Text = "z";
                mark = h.Out.Length;
                h.Click("btnSetOutputIO");
                Assert.Equal("0", h.Text("txtOutputIO"));
                Assert.StartsWith("motion: SetCustomDOUT(0)", h.OutSince(mark));
                // Bad text left in the box while the board reports is read as 0 there too.
                h.Find<TextBox>("txtOutputIO").Text = "abc";
                Pump(() => false, 300);
                Assert.Equal("0", h.Text("txtOutputIO"));
                mark = h.Out.Length;
                h.Click("btnSetOutputIO");
                Assert.StartsWith("motion: SetCustomDOUT(0)", h.OutSince(mark));
            }
        }

        [Fact]
        public void JoystickDrivesByPwmAndByCaPoint()
        {
            string js = Path.Combine(Path.GetDirectoryName(FormType.Assembly.Location), "joystick.txt");
            File.WriteAllText(js, "X=5000\nY=0\nButtons=0,0\n");
            try
            {
                using (FormTestHelper h = Open())
                {
                    Assert.DoesNotContain("No joystick found", h.Boxes.ToString());
                    h.Find<CheckBox>("chkEnableJoystick").Checked = true;
                    Assert.True(Pump(() => h.Text("lblLeftWheelJoystick") == JoystickWheels[0]));
                    Assert.Equal(JoystickWheels[1], h.Text("lblRightWheelJoystick"));
                    AssertRedrawDisposes(() => h.Find<PictureBox>("picJoystick").Image);
                    Assert.True(Pump(() => h.Gps()[0] > 0.1));
                    h.Find<CheckBox>("chkJoyCADrive").Checked = true;
                    DataGridView grid = h.Find<DataGridView>("dataGridViewPointConfig");
                    Assert.True(Pump(() => (double)grid.Rows[0].Cells[0].Value > h.Gps()[0] + 0.5 && h.Text("lblP2PStatus") == "P2PGo"));
                    // The stick let go to its centre stops the CA drive.
                    File.WriteAllText(js, "X=5000\nY=5000\nButtons=0,0\n");
                    Assert.True(Pump(() => h.Text("lblP2PStatus") == "P2POver"));
                }
            }
            finally
            {
                File.Delete(js);
            }
        }

        [Fact]
        public void SensorMapShowsANearSonarReading()
        {
            using (FormTestHelper h = Open())
            {
                PictureBox map = h.Find<PictureBox>("picSensorMap");
                Assert.True(Pump(() => map.Image != null));
                AssertRedrawDisposes(() => map.Image);
                Assert.Equal(0, GreenPixels(map.Image));
                h.SetReading("motion.txt", NearSonar, 30);
                Assert.True(Pump(() => GreenPixels(map.Image) > 0));
            }
        }

        [Fact]
        public void EnterInTheGridKeepsTheEditAndCommitsAWholePoint()
        {
            using (FormTestHelper h = Open())
            {
                DataGridView grid = h.Find<DataGridView>("dataGridViewPointConfig");
                PictureBox map = h.Find<PictureBox>("pictureBoxMap");
                Image before = map.Image;
                // Enter in the start table's one row moves onto the grid's new row, where Mono
                // commits a row and keeps one more pending.
                FormTestHelper.EditCell(grid, 0, 1, "0.5");
                Assert.NotSame(before, map.Image);
                System.Data.DataTable points = (System.Data.DataTable)grid.DataSource;
                Assert.Equal(new object[] { -1.0, 0.5 }, new[] { points.Rows[0][0], points.Rows[0][1] });
                Assert.Equal(0.3, points.Rows[1]["ForwardSpeed"]);
                // A point added through the grid's "*" row.
                FormTestHelper.EditCell(grid, grid.NewRowIndex, 0, "0.7");
                // The grid is bound again after the Enters: a map click, then Go.
                ClickMap(h, 0, -40);
                h.Click("btnP2PGo");
                Assert.True(Pump(() => h.Text("lblP2PStatus") == "P2PGo"));
                h.Click("btnP2PStop");
            }
        }

        [Fact]
        public void P2PGoReachesThePointAndStops()
        {
            using (FormTestHelper h = Open())
            {
                h.Click("btnP2PGo");
                Assert.True(Pump(() => h.Text("lblP2PStatus") == "P2PGo"));
                Assert.True(Pump(() => h.Text("lblP2PStatus") == "P2POver", 30000));
                double[] p = h.Gps();
                Assert.InRange(p[0], -1.15, -0.85);
                Assert.InRange(p[1], -0.15, 0.15);
            }
        }

        [Fact]
        public void WanderTaskKeepsGoingAheadThenP2PDrivesThePath()
        {
            using (FormTestHelper h = Open())
            {
                DataGridView grid = h.Find<DataGridView>("dataGridViewPointConfig");
                object points = grid.DataSource;
                h.AddPoint(-1.0, 0.0);
                // The second point's Y is typed in the grid's last row, so Mono's grid is left
                // with a pending new row when the wander point is bound.
                FormTestHelper.EditCell(grid, 1, 1, "0.4");
                // A third point is added through the grid's "*" row before the wander point.
                FormTestHelper.EditCell(grid, grid.NewRowIndex, 0, "0.7");
                h.Find<ComboBox>("comboBoxP2PTask").SelectedIndex = 3;
                h.Click("btnP2PGo");
                Assert.True(Pump(() => h.Gps()[0] > WanderDistance, 15000));
                Assert.True((double)grid.Rows[0].Cells[0].Value > h.Gps()[0]);
                h.Click("btnP2PStop");
                // A P2P task then drives the form's own points, not the wander point.
                h.Find<ComboBox>("comboBoxP2PTask").SelectedIndex = 0;
                h.Click("btnP2PGo");
                Assert.Same(points, grid.DataSource);
                Assert.Equal(-1.0, grid.Rows[0].Cells[0].Value);
                Assert.Equal(0.4, grid.Rows[1].Cells[1].Value);
                Assert.True(Pump(() => h.Text("lblP2PStatus") == "P2PGo"));
                h.Click("btnP2PStop");
                // The grid is bound again after that: a map click behind the robot, then Go.
                ClickMap(h, 0, 80);
                h.Click("btnP2PGo");
                Assert.True(Pump(() => h.Text("lblP2PStatus") == "P2PGo"));
                h.Click("btnP2PStop");
            }
        }
    }
}
