using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace ElveVio.Tests
{
    // Runs a program's form as its Main does, from the folder of its exe (layout files and the
    // board stand-ins' motion.txt / power.txt sit there). Start the runner with MONO_IOMAP=all
    // under a display. Stand-in command lines on standard output are kept in Out.
    public sealed class FormTestHelper : IDisposable
    {
        public readonly Form Form;
        public readonly string Dir;
        public readonly StringBuilder Out = new StringBuilder();
        public readonly StringBuilder Boxes = new StringBuilder();
        private readonly TextWriter oldOut = Console.Out;
        private readonly string oldDir = Environment.CurrentDirectory;
        private readonly string[] kept = { "motion.txt", "power.txt" };
        private readonly string[] keptText;
        private readonly Timer boxCloser = new Timer();
        // The libraries keep their state in statics and their finalizers stop it, so no form
        // of a test may be collected while the run goes on.
        private static readonly System.Collections.Generic.List<Form> alive = new System.Collections.Generic.List<Form>();

        // Set to a path to answer the next file dialog with it (Open / OK).
        public string FileToOpen;

        public FormTestHelper(Type formType)
        {
            Dir = Path.GetDirectoryName(formType.Assembly.Location);
            Environment.CurrentDirectory = Dir;
            keptText = kept.Select(f => File.Exists(f) ? File.ReadAllText(f) : null).ToArray();
            Console.SetOut(new StringWriter(Out));
            // A message box runs its own loop; this timer still ticks there and closes it.
            boxCloser.Interval = 50;
            boxCloser.Tick += delegate { CloseBoxes(); };
            boxCloser.Start();
            Form = (Form)Activator.CreateInstance(formType);
            alive.Add(Form);
            Form.Show();
            Pump(300);
        }

        public static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        // Pumps events until the condition holds or the time is up; returns the condition.
        public static bool PumpUntil(Func<bool> condition, int timeoutMs = 5000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > timeoutMs)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
            return true;
        }

        public T Find<T>(string name) where T : Control
        {
            Control[] found = Form.Controls.Find(name, true);
            if (found.Length == 0)
                throw new ArgumentException("no control " + name);
            return (T)found[0];
        }

        public string Text(string name)
        {
            return Find<Control>(name).Text;
        }

        // Output of the stand-ins since a mark taken from Out.Length.
        public string OutSince(int mark)
        {
            return Out.ToString(mark, Out.Length - mark);
        }

        // PerformClick does nothing on a hidden button, so its tab is shown first, as a user does.
        public void Click(string name)
        {
            Button b = Find<Button>(name);
            ShowTab(b);
            b.PerformClick();
        }

        static void ShowTab(Control control)
        {
            for (Control c = control; c != null; c = c.Parent)
                if (c is TabPage)
                    ((TabControl)c.Parent).SelectedTab = (TabPage)c;
        }

        // Raises a control's event as a user's input does, through its protected On... method.
        public static void Raise(Control c, string onMethod, EventArgs e)
        {
            c.GetType().GetMethod(onMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        // Edits a grid cell as a user does: types the text, then presses Enter.
        public static void EditCell(DataGridView grid, int row, int column, string text)
        {
            ShowTab(grid);
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            Message enter = Message.Create(grid.EditingControl.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
            grid.EditingControl.PreProcessMessage(ref enter);
        }

        // Sets one Name=value line of a stand-in's readings file (restored on Dispose).
        public void SetReading(string file, string key, int value)
        {
            string[] lines = File.ReadAllLines(file)
                .Where(l => !l.Trim().StartsWith(key + "=", StringComparison.OrdinalIgnoreCase)).ToArray();
            File.WriteAllLines(file, lines.Concat(new[] { key + "=" + value }).ToArray());
        }

        // Text of message boxes closed so far goes to Boxes.
        public void CloseBoxes()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (f != Form && f.Modal && FileToOpen != null && f.AcceptButton != null)
                {
                    f.ActiveControl.Text = FileToOpen;
                    FileToOpen = null;
                    f.AcceptButton.PerformClick();
                }
                else if (f != Form && f.Modal)
                {
                    // Mono's message box paints its text from a private field.
                    var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Boxes.AppendLine(f.Text + ": " + (text != null ? text.GetValue(f) : ""));
                    f.Close();
                }
            }
        }

        // "(  x,  y,  dir  )" of the Encoder GPS label, the form's odometry.
        public double[] Gps()
        {
            return Text("lblEncoderGPS").Trim('(', ')', ' ').Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        }

        // Appends a point to the point table the grid shows.
        public void AddPoint(double x, double y)
        {
            System.Data.DataTable t = (System.Data.DataTable)Find<DataGridView>("dataGridViewPointConfig").DataSource;
            System.Data.DataRow r = t.NewRow();
            r.ItemArray = new object[] { x, y, 0.0, 0, 0.5, false, true, false, 200, 0.1, 35.0, false, false, 15.0 };
            t.Rows.Add(r);
        }

        public void Dispose()
        {
            boxCloser.Stop();
            Form.Close();
            Form.Dispose();
            Pump(100);
            for (int i = 0; i < kept.Length; i++)
                if (keptText[i] != null)
                    File.WriteAllText(Path.Combine(Dir, kept[i]), keptText[i]);
            Console.SetOut(oldOut);
            Environment.CurrentDirectory = oldDir;
        }
    }
}
