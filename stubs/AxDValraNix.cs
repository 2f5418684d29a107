// A stand-in for the robot maker's WiFi board control, so the programs run here without the
// robot. One instance stands for one board: connectRobot("motion") or connectRobot("power").
// It is written from the programs' own calls and has only the members they use.
//
// What it does:
// - connectRobot starts reports on a UI timer, 10 a second. The motion board raises
//   MotorSensorEvent, StandardSensorEvent and CustomSensorEvent; the power board raises
//   CustomSensorEvent.
// - The two drive wheels (channels 0 and 1) move as commanded, so the encoder counts and
//   speeds follow the drive commands and the programs' odometry closes its loop.
// - All other readings come from "<board>.txt" (motion.txt, power.txt) in the current
//   directory, plain Name=value lines named after the getters without "Get". The file is read
//   again on each report, so it can be edited while the program runs.
// - Each command is written to standard output as one line: board, member, arguments.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace AxValraNixCONTROLLib
{
    public class AxDValraNix : Control, ISupportInitialize
    {
        // A channel given this value is left as it is.
        private const short NoControl = -32767;
        // Encoder counts wrap within 0..32767.
        private const int EncoderCounts = 32768;
        // PWM value that means "no drive"; a wheel moves in proportion to (value - PwmCentre).
        private const int PwmCentre = 16384;
        // Encoder counts per second for one PWM step away from the centre.
        private const double PwmCountsPerStep = 0.1;

        private string board = "";
        private System.Windows.Forms.Timer reportTimer;
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private long lastMs = 0;
        private readonly Wheel[] wheels = { new Wheel(), new Wheel() };
        private Dictionary<string, int> readings = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private bool missingFileTold = false;
        private Bitmap photo;

        public event EventHandler StandardSensorEvent;
        public event EventHandler MotorSensorEvent;
        public event EventHandler CustomSensorEvent;

        // Kept only because the designer sets it; there is no ActiveX object behind it.
        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void connectRobot(string name)
        {
            board = (name ?? "").Trim().ToLowerInvariant();
            Tell("connectRobot", Quote(name));
            if (board != "motion" && board != "power")
            {
                Console.WriteLine(BoardName + ": no such board, no reports");
                return;
            }
            if (reportTimer == null)
            {
                reportTimer = new System.Windows.Forms.Timer();
                reportTimer.Interval = 100;
                reportTimer.Tick += new EventHandler(reportTimer_Tick);
            }
            missingFileTold = false;
            ReadReadings();
            reportTimer.Start();
        }

        private void reportTimer_Tick(object sender, EventArgs e)
        {
            ReadReadings();
            if (board == "motion")
            {
                MoveWheels();
                Raise(MotorSensorEvent);
                Raise(StandardSensorEvent);
                Raise(CustomSensorEvent);
            }
            else
            {
                Raise(CustomSensorEvent);
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #region motion board commands

        // Wheel speeds in encoder counts per second.
        public void DcMotorVelocityNonTimeCtrAll(short ch0, short ch1, short ch2, short ch3, short ch4, short ch5)
        {
            Tell("DcMotorVelocityNonTimeCtrAll", ch0, ch1, ch2, ch3, ch4, ch5);
            MoveWheels();
            SetSpeed(0, ch0, ch0);
            SetSpeed(1, ch1, ch1);
        }

        // PWM values around 16384; 16384 stands still.
        public void DcMotorPwmNonTimeCtrAll(short ch0, short ch1, short ch2, short ch3, short ch4, short ch5)
        {
            Tell("DcMotorPwmNonTimeCtrAll", ch0, ch1, ch2, ch3, ch4, ch5);
            MoveWheels();
            SetSpeed(0, ch0, (ch0 - PwmCentre) * PwmCountsPerStep);
            SetSpeed(1, ch1, (ch1 - PwmCentre) * PwmCountsPerStep);
        }

        // Each wheel goes to its target count within timeMs milliseconds.
        public void DcMotorPositionTimeCtrAll(short ch0, short ch1, short ch2, short ch3, short ch4, short ch5, short timeMs)
        {
            Tell("DcMotorPositionTimeCtrAll", ch0, ch1, ch2, ch3, ch4, ch5, timeMs);
            MoveWheels();
            SetTarget(0, ch0, timeMs);
            SetTarget(1, ch1, timeMs);
        }

        public void SetDcMotorPositionControlPID(short channel, short gain1, short gain2, short gain3)
        {
            Tell("SetDcMotorPositionControlPID", channel, gain1, gain2, gain3);
        }

        public void DisableDcMotor(short channel)
        {
            Tell("DisableDcMotor", channel);
            MoveWheels();
            if (channel == 0 || channel == 1)
            {
                wheels[channel].Stop();
            }
        }

        public void SetCustomDOUT(short value)
        {
            Tell("SetCustomDOUT", value);
        }

        public void ServoTimeCtr(short channel, short position, short timeMs)
        {
            Tell("ServoTimeCtr", channel, position, timeMs);
        }

        public void ServoTimeCtrAll(short ch0, short ch1, short ch2, short ch3, short ch4, short ch5, short timeMs)
        {
            Tell("ServoTimeCtrAll", ch0, ch1, ch2, ch3, ch4, ch5, timeMs);
        }

        // Loads the bitmap the LCD would show; a file that is not a bitmap fails here.
        public void LcdDisplayPMS(string bmpPath)
        {
            using (Bitmap picture = new Bitmap(bmpPath))
            {
                Console.WriteLine(Line("LcdDisplayPMS", Quote(bmpPath)) + " shows " + picture.Width + "x" + picture.Height);
            }
        }

        #endregion

        #region motion board readings

        public short GetSensorSonar1()
        {
            return Reading("SensorSonar1");
        }

        public short GetSensorSonar2()
        {
            return Reading("SensorSonar2");
        }

        public short GetSensorSonar3()
        {
            return Reading("SensorSonar3");
        }

        public short GetSensorIRRange()
        {
            return Reading("SensorIRRange");
        }

        public short GetSensorBatteryAD1()
        {
            return Reading("SensorBatteryAD1");
        }

        public short GetSensorBatteryAD2()
        {
            return Reading("SensorBatteryAD2");
        }

        public short GetSensorHumanAlarm1()
        {
            return Reading("SensorHumanAlarm1");
        }

        public short GetSensorHumanAlarm2()
        {
            return Reading("SensorHumanAlarm2");
        }

        public short GetSensorHumanMotion1()
        {
            return Reading("SensorHumanMotion1");
        }

        public short GetSensorHumanMotion2()
        {
            return Reading("SensorHumanMotion2");
        }

        public short GetCustomAD3()
        {
            return Reading("CustomAD3");
        }

        public short GetCustomAD4()
        {
            return Reading("CustomAD4");
        }

        public short GetCustomAD5()
        {
            return Reading("CustomAD5");
        }

        public short GetCustomAD6()
        {
            return Reading("CustomAD6");
        }

        public short GetCustomAD7()
        {
            return Reading("CustomAD7");
        }

        public short GetCustomAD8()
        {
            return Reading("CustomAD8");
        }

        public short GetCustomDIN()
        {
            return Reading("CustomDIN");
        }

        public short GetMotorCurrent1()
        {
            return Reading("MotorCurrent1");
        }

        public short GetMotorCurrent2()
        {
            return Reading("MotorCurrent2");
        }

        // Encoder values are those of the last report.
        public short GetEncoderPulse1()
        {
            return wheels[0].ReportedCount;
        }

        public short GetEncoderPulse2()
        {
            return wheels[1].ReportedCount;
        }

        public short GetEncoderSpeed1()
        {
            return wheels[0].ReportedSpeed;
        }

        public short GetEncoderSpeed2()
        {
            return wheels[1].ReportedSpeed;
        }

        #endregion

        #region power board commands

        public void SendCmdCHG(short command)
        {
            Tell("SendCmdCHG", "0x" + (command & 0xffff).ToString("X2"));
        }

        public void ChgCtrl(short level)
        {
            Tell("ChgCtrl", level);
        }

        // Reports playing the file only if it starts as a RIFF/WAVE file.
        public void PlayAudioFile(string wavPath)
        {
            byte[] head = new byte[12];
            int got;
            using (FileStream stream = File.OpenRead(wavPath))
            {
                got = stream.Read(head, 0, head.Length);
            }
            bool isWave = got == 12
                && head[0] == 'R' && head[1] == 'I' && head[2] == 'F' && head[3] == 'F'
                && head[8] == 'W' && head[9] == 'A' && head[10] == 'V' && head[11] == 'E';
            Console.WriteLine(Line("PlayAudioFile", Quote(wavPath)) + (isWave ? " playing" : " not a RIFF/WAVE file, not played"));
        }

        // There is no camera; a frame is a blank placeholder picture.
        public void TakePhoto()
        {
            Tell("TakePhoto");
            Bitmap frame = new Bitmap(320, 240, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(frame))
            {
                g.Clear(Color.DimGray);
            }
            if (photo != null)
            {
                photo.Dispose();
            }
            photo = frame;
            Invalidate();
        }

        // Writes the last frame; without one, a frame is taken first.
        public void SavePhotoAsBMP(string path)
        {
            if (photo == null)
            {
                TakePhoto();
            }
            photo.Save(path, ImageFormat.Bmp);
            Tell("SavePhotoAsBMP", Quote(path));
        }

        #endregion

        #region power board readings

        public short GetCHGStatus()
        {
            return Reading("CHGStatus");
        }

        public short GetCHGPath()
        {
            return Reading("CHGPath");
        }

        public short GetPowerPath()
        {
            return Reading("PowerPath");
        }

        public short GetVolRef()
        {
            return Reading("VolRef");
        }

        public short GetBat1Vol()
        {
            return Reading("Bat1Vol");
        }

        public short GetBat2Vol()
        {
            return Reading("Bat2Vol");
        }

        public short GetDCINVol()
        {
            return Reading("DCINVol");
        }

        public short GetBat1Temp()
        {
            return Reading("Bat1Temp");
        }

        public short GetBat2Temp()
        {
            return Reading("Bat2Temp");
        }

        #endregion

        #region readings file

        private short Reading(string key)
        {
            int value;
            if (!readings.TryGetValue(key, out value))
            {
                return 0;
            }
            return (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, value));
        }

        // Reads "<board>.txt": Name=value lines; blank lines and lines starting with # are
        // skipped. A file that cannot be read now (being saved, say) keeps the last readings.
        private void ReadReadings()
        {
            string path = board + ".txt";
            if (!File.Exists(path))
            {
                if (!missingFileTold)
                {
                    Console.WriteLine(BoardName + ": " + Path.GetFullPath(path) + " not found, readings are 0");
                    missingFileTold = true;
                }
                readings.Clear();
                return;
            }
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch (IOException)
            {
                return;
            }
            Dictionary<string, int> fresh = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in lines)
            {
                string text = line.Trim();
                int equals = text.IndexOf('=');
                if (text.Length == 0 || text.StartsWith("#") || equals <= 0)
                {
                    continue;
                }
                int value;
                if (int.TryParse(text.Substring(equals + 1).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    fresh[text.Substring(0, equals).Trim()] = value;
                }
            }
            readings = fresh;
        }

        #endregion

        #region wheels

        // One drive wheel: its count moves at a set speed, or by a number of counts within a time.
        private class Wheel
        {
            public double Count;
            public double Speed;
            public bool Positioning;
            public double ToGo;
            public double MsLeft;
            public short ReportedCount;
            public short ReportedSpeed;

            public void Stop()
            {
                Speed = 0;
                Positioning = false;
            }

            public void Advance(double ms)
            {
                double moved;
                if (Positioning)
                {
                    if (ms >= MsLeft)
                    {
                        moved = ToGo;
                        Positioning = false;
                        Speed = 0;
                    }
                    else
                    {
                        Speed = ToGo / MsLeft * 1000.0;
                        moved = ToGo * ms / MsLeft;
                        ToGo -= moved;
                        MsLeft -= ms;
                    }
                }
                else
                {
                    moved = Speed * ms / 1000.0;
                }
                Count = Count + moved;
                Count = Count - Math.Floor(Count / EncoderCounts) * EncoderCounts;
                ReportedCount = (short)((int)Math.Round(Count) % EncoderCounts);
                ReportedSpeed = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(Speed)));
            }
        }

        // Moves both wheels on by the time since they last moved.
        private void MoveWheels()
        {
            long now = clock.ElapsedMilliseconds;
            double ms = now - lastMs;
            lastMs = now;
            wheels[0].Advance(ms);
            wheels[1].Advance(ms);
        }

        private void SetSpeed(int channel, short value, double countsPerSecond)
        {
            if (value == NoControl)
            {
                return;
            }
            wheels[channel].Positioning = false;
            wheels[channel].Speed = countsPerSecond;
        }

        // The wheel takes the shorter way round to the target count.
        private void SetTarget(int channel, short target, short timeMs)
        {
            if (target == NoControl)
            {
                return;
            }
            Wheel wheel = wheels[channel];
            double togo = ((target - wheel.Count) % EncoderCounts + EncoderCounts) % EncoderCounts;
            if (togo > EncoderCounts / 2)
            {
                togo -= EncoderCounts;
            }
            wheel.ToGo = togo;
            wheel.MsLeft = Math.Max(1, (int)timeMs);
            wheel.Positioning = true;
        }

        #endregion

        #region output

        private string BoardName
        {
            get { return board.Length > 0 ? board : Name; }
        }

        // One line naming the board, the member and its arguments.
        private string Line(string member, params object[] args)
        {
            string[] parts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                parts[i] = Convert.ToString(args[i], CultureInfo.InvariantCulture);
            }
            return BoardName + ": " + member + "(" + string.Join(", ", parts) + ")";
        }

        private void Tell(string member, params object[] args)
        {
            Console.WriteLine(Line(member, args));
        }

        private static string Quote(string text)
        {
            return "\"" + text + "\"";
        }

        #endregion

        // A visible board control shows the last photo frame.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (photo != null)
            {
                e.Graphics.DrawImage(photo, ClientRectangle);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (reportTimer != null)
                {
                    reportTimer.Dispose();
                    reportTimer = null;
                }
                if (photo != null)
                {
                    photo.Dispose();
                    photo = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
