/*
 * Runs a robot demo form: a timer-driven servo sweep, joystick driving through DirectInput,
 * handling of callbacks from the point-to-point drive and sensor map services, wheel-encoder dead
 * reckoning, and drawing of the joystick, sensor map, grid and planned path. InitDirectInput must
 * succeed before GetData does anything; GetData stores the stick reading in state, and
 * UpdateControl turns it into the driveCheck and joyStickCA flags and the values passed to
 * RobotDrive. RobotDrive either sends PWM commands directly or builds a one-row point table and
 * starts a goal drive, whose status comes back through UpdateP2PCmd and ExeP2PCmd. robotPosition
 * is shared: encoderGps updates it, while RobotDrive, UpdateMap and the path drawing read it.
 * drawMap stores the screen DPI in HRes and VRes, and drawPath uses them, so drawMap has to run
 * first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ElveVio.SputnikDemo;
using Microsoft.DirectX.DirectInput;
using ElveVio.P2PSpeedDrive;
using ElveVio.SensorMapBuilder;

namespace ElveVio.SputnikDemo
{
    public partial class ElnoToForm : Form
    {
        /// <summary>
        /// Each tick advances one step. Channels 0 and 1 swing ±500 around their Ini value, channel
        /// 2 goes +200, channel 4 swings ±400 and channel 5 ±500. Between channels every servo
        /// returns to Ini. Channel 3 is always sent NOCONTROL, like every channel this form leaves
        /// unset, and each move is given 2000 as its last argument.
        /// </summary>
        private void tmrServoDemo_Tick(object sender, EventArgs e)
        {
            // The counter is raised before it is tested, so the first tick after it reaches 0 runs
            // step 1, and odd and even steps alternate the two ends of a swing.
            ServoDemoStep++;
            if (ServoDemoStep == 1)
            {
                // The offset is added before the cast to short, and that cast truncates in the
                // default unchecked context, so an Ini near the short limit would wrap instead of
                // saturating.
                motionControl.ServoTimeCtrAll((short)(servoConfigSet[0].Ini + 500 ), servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000); 
            }
            else if (ServoDemoStep == 2)
            {
                motionControl.ServoTimeCtrAll((short)(servoConfigSet[0].Ini - 500), servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 3)
            {
                motionControl.ServoTimeCtrAll((short)(servoConfigSet[0].Ini + 500), servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 4)
            {
                motionControl.ServoTimeCtrAll((short)(servoConfigSet[0].Ini - 500), servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 5)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 6)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, (short)(servoConfigSet[1].Ini + 500), servoConfigSet[2].Ini, NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 7)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, (short)(servoConfigSet[1].Ini - 500), servoConfigSet[2].Ini, NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 8)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, (short)(servoConfigSet[1].Ini + 500), servoConfigSet[2].Ini, NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 9)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, (short)(servoConfigSet[1].Ini - 500), servoConfigSet[2].Ini, NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 10)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 11)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, (short)(servoConfigSet[2].Ini + 200), NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 12)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 13)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, (short)(servoConfigSet[2].Ini + 200), NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 14)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                    servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 15)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                    (short)(servoConfigSet[4].Ini + 400), servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 16)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                    (short)(servoConfigSet[4].Ini - 400), servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 17)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                    (short)(servoConfigSet[4].Ini + 400), servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 18)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                    (short)(servoConfigSet[4].Ini - 400), servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 19)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                     servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 20)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                     servoConfigSet[4].Ini, (short)(servoConfigSet[5].Ini + 500), 2000);
            }
            else if (ServoDemoStep == 21)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                     servoConfigSet[4].Ini, (short)(servoConfigSet[5].Ini - 500), 2000);
            }
            else if (ServoDemoStep == 22)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                     servoConfigSet[4].Ini, (short)(servoConfigSet[5].Ini + 500), 2000);
            }
            else if (ServoDemoStep == 23)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                     servoConfigSet[4].Ini, (short)(servoConfigSet[5].Ini - 500), 2000);
            }
            else if (ServoDemoStep == 24)
            {
                motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini, servoConfigSet[1].Ini, servoConfigSet[2].Ini, NOCONTROL,
                     servoConfigSet[4].Ini, servoConfigSet[5].Ini, 2000);
            }
            else if (ServoDemoStep == 25)
            {
                // Setting -1 means the first tick after a restart brings the counter to 0, which
                // matches no branch, so motion starts one tick later. Turning the timer off stops
                // further ticks after the final return to Ini at step 24.
                ServoDemoStep = -1;
                tmrServoDemo.Enabled = false;
            }
        }

        private void btnLCDDisplay_Click(object sender, EventArgs e)
        {
            openFileDialog1.InitialDirectory = ".\\";
            // Only .bmp files are listed. Cancelling the dialog returns before the text box or the
            // display changes.
            openFileDialog1.Filter = "bml Files (*.bmp)|*.bmp";
            openFileDialog1.Title = "Type File";
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            txtLCDFilePath.Text = openFileDialog1.FileName;
            // The path is read back from the text box just filled, so what is shown is exactly
            // what is sent to the display call.
            motionControl.LcdDisplayPMS(txtLCDFilePath.Text);
        }

        private void tmrImage_Tick(object sender, EventArgs e)
        {
            // Each tick only asks powerControl for a photo; the timer interval alone sets how
            // often that happens.
            powerControl.TakePhoto();
        }

        private bool InitDirectInput()
        {   

            // The loop takes the first attached game controller and stops, so when several are
            // attached only the one enumerated first is used. If none is attached,
            // applicationDevice keeps whatever value it already had.
            foreach (DeviceInstance device in Manager.GetDevices(DeviceClass.GameControl, EnumDevicesFlags.AttachedOnly))
            {
                applicationDevice = new Device(device.InstanceGuid);
                break;
            }

            // This is the only failure path: false means no device, and GetData then returns at
            // once on each call.
            if (null == applicationDevice)
            {
                MessageBox.Show("Unable to create a joystick device.", "No joystick found");
                return false;
            }
            applicationDevice.SetDataFormat(DeviceDataFormat.Joystick);
            // Exclusive foreground access ties the device to this form, so input is lost when the
            // form loses focus; GetData reacquires it when that happens.
            applicationDevice.SetCooperativeLevel(this, CooperativeLevelFlags.Exclusive | CooperativeLevelFlags.Foreground);

            foreach (DeviceObjectInstance deviceObject in applicationDevice.Objects)
            {
                // Every axis object is given the range 0 to 10000. RobotDrive and DrawJoystick
                // rely on this by treating 5000 as the stick centre and ±5000 as full deflection.
                if (0 != (deviceObject.ObjectId & (int)DeviceObjectTypeFlags.Axis))
                {
                    applicationDevice.Properties.SetRange(
                        ParameterHow.ById,
                        deviceObject.ObjectId,
                        new InputRange(0, 10000));
                }
            }
            return true;
        }

        private void GetData()
        {
            // Returning early keeps every later step from touching a device that was never
            // created.
            if (null == applicationDevice)
                return;

            try
            {
                // Poll the device for info.
                applicationDevice.Poll();
            }
            catch (InputException inputEx)
            {
                // Only a lost or unacquired device leads to Acquire. Any other InputException from
                // Poll is ignored, and the code still tries to read the state below.
                if (inputEx is NotAcquiredException || inputEx is InputLostException)
                {
                    // Attempt to acquire the device.
                    try
                    {
                        applicationDevice.Acquire();
                    }
                    catch (InputException)
                    {
                        // Failed to acquire the device.
                        // We'll try again on the next pass.
                        return;
                    }
                }
            }

            try
            {
                // Retrieve the joystick state
                state = applicationDevice.CurrentJoystickState;
            }
            catch (InputException)
            {
                // A failed read leaves state as it was and skips UpdateControl, so no drive
                // command is sent from a stale or partial reading.
                return;
            }

            // UpdateControl runs only after a successful read, so it always sees the latest state.
            UpdateControl();
        }

        private void UpdateControl()
        {
            // Buttons Event

            byte[] buttons = state.GetButtons();
            int buttonGas = 0;
            int buttonSteer = 0;

            // A set high bit marks a pressed button. Holding button 0 clears driveCheck, which
            // RobotDrive treats as "do not drive". This indexing expects the device to report at
            // least two buttons.
            if ((buttons[0] & 0x80) != 0)
                driveCheck = false;
            else
                driveCheck = true;

            // Holding button 1 clears joyStickCA, which becomes CAEnable false on the point sent
            // in the CA drive mode.
            if ((buttons[1] & 0x80) != 0)
                joyStickCA = false;
            else
                 joyStickCA = true;

            // Y is used for gas and X for steering, both in the 0 to 10000 range set in
            // InitDirectInput.
            buttonGas = state.Y;
            buttonSteer = state.X;
            // The button flags are updated even when joystick driving is off, so they already hold
            // current values when the box is ticked.
            if (chkEnableJoystick.Checked)
            {                
                RobotDrive(buttonGas, buttonSteer);
            }
        }

        private void RobotDrive(int gasLevel, int SteerLevel)
        {
            // Both axes are moved to ±5000 around the centre. Gas is negated so that a Y reading
            // below centre gives positive gas.
            int jsSteerLevel = SteerLevel - 5000;
            int jsGasLevel = -(gasLevel - 5000);
            double LeftWheelCmd = 0;
            double RightWheelCmd = 0;

            DrawJoystick(jsSteerLevel, jsGasLevel);
            
            if (!chkJoyCADrive.Checked)
            {
                if (driveCheck == true)
                {
                    // zeta is the stick's distance from centre and xi its angle, measured from the
                    // steering axis toward the gas axis.
                    double zeta = Math.Sqrt(jsGasLevel * jsGasLevel + jsSteerLevel * jsSteerLevel);
                    double xi = Math.Atan2(jsGasLevel, jsSteerLevel);
                    double speedFactor;
                    // speedFactor is the distance from the centre to the edge of the ±5000 square
                    // along angle xi, so motorSpeed scales the square to 0..1000. Corner example
                    // (5000, 5000): zeta 7071, xi 45°, speedFactor 5000/sin 45° = 7071, motorSpeed
                    // 1000. At rest xi is Atan2(0,0) = 0, speedFactor is infinite, and motorSpeed
                    // becomes 0 instead of NaN.
                    if (Math.Abs(jsSteerLevel) <= Math.Abs(jsGasLevel))
                        speedFactor = Math.Abs(5000d / Math.Sin(xi));
                    else
                        speedFactor = Math.Abs(5000d / Math.Cos(xi));
                    double motorSpeed = zeta * 1000d / speedFactor;
                    // Forward motion is the sine part, and a third of the cosine part is added to
                    // one wheel and taken from the other. Corner example: 707 + 236 = 943 left and
                    // 707 − 236 = 471 right. Full right steer alone gives xi 0, so left is 333 and
                    // right is −333, a turn in place at a third of full speed.
                    LeftWheelCmd = motorSpeed * Math.Sin(xi) + motorSpeed * Math.Cos(xi) / 3d;
                    RightWheelCmd = motorSpeed * Math.Sin(xi) - motorSpeed * Math.Cos(xi) / 3d;
                }
                else
                {
                    LeftWheelCmd = RightWheelCmd = 0;
                }

                //Limit value from -motor max speed to +motor max speed
                LeftWheelCmd = Math.Min(LeftWheelCmd, 1000d);
                RightWheelCmd = Math.Min(RightWheelCmd, 1000d);
                LeftWheelCmd = Math.Max(LeftWheelCmd, -1000d);
                RightWheelCmd = Math.Max(RightWheelCmd, -1000d);
                // After clamping to ±1000 the command is scaled by the throttle value as a
                // percentage, so 50 halves it.
                LeftWheelCmd *= throttle.Value / 100d;
                RightWheelCmd *= throttle.Value / 100d;

                // ±1000 maps to ±8384 PWM counts relative to the neutral 16384.
                double LeftMotorPwmCmd = LeftWheelCmd / 1000d * 8384d;
                double RightMotorPwmCmd = RightWheelCmd / 1000d * 8384d;
                // Commands of 100 counts or less fall in a dead band and send neutral 16384.
                // Larger ones are pushed away from zero by MINPWM and multiplied by MotorDir. The
                // left value is subtracted from 16384 and the right added, so the two motors are
                // driven as mirror images.
                if (Math.Abs(LeftMotorPwmCmd) > 100)
                    LeftMotorPwmCmd = 16384d - robotInfo.MotorDir * (Math.Sign(LeftMotorPwmCmd) * MINPWM + LeftMotorPwmCmd);
                else
                    LeftMotorPwmCmd = 16384d;
                // Clamping to 0..32767 keeps the later cast to short from wrapping.
                if (LeftMotorPwmCmd > 32767d)
                    LeftMotorPwmCmd = 32767d;
                else if (LeftMotorPwmCmd < 0)
                    LeftMotorPwmCmd = 0;

                // Example with MotorDir 1, full throttle and right command 471: 471/1000 × 8384 ≈
                // 3949, so the value sent is 16384 + MINPWM + 3949.
                if (Math.Abs(RightMotorPwmCmd) > 100)
                    RightMotorPwmCmd = 16384d + robotInfo.MotorDir * (Math.Sign(RightMotorPwmCmd) * MINPWM + RightMotorPwmCmd);
                else
                    RightMotorPwmCmd = 16384d;
                if (RightMotorPwmCmd > 32767d)
                    RightMotorPwmCmd = 32767d;
                else if (RightMotorPwmCmd < 0)
                    RightMotorPwmCmd = 0;

                lblLeftWheelJoystick.Text = LeftMotorPwmCmd.ToString("0");
                lblRightWheelJoystick.Text = RightMotorPwmCmd.ToString("0");
                // The labels show the same rounded values sent here. The cast to short truncates
                // the fraction, and the last four channels are left as NOCONTROL.
                motionControl.DcMotorPwmNonTimeCtrAll((short)LeftMotorPwmCmd, (short)RightMotorPwmCmd, NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
            }
            else if (chkJoyCADrive.Checked)
            {
                // Gas becomes the x component and inverted steering the y component, so a stick
                // pushed straight up gives angle 0 and one pushed right gives −π/2.
                double tempX = jsGasLevel;
                double tempY = -jsSteerLevel;
                double tempRelative = Math.Atan2(tempY, tempX);

                PointSet ps = new PointSet();
                PointSet.PointConfigTableRow tempPCTR = (PointSet.PointConfigTableRow)ps.PointConfigTable.NewRow();

                // The target is one unit from the current position, in the direction of the stick
                // angle; that angle is not rotated by the robot heading. Formatting with "0.00"
                // and parsing back rounds the value to two decimals, and both steps use the
                // current culture.
                tempPCTR.TargetX = double.Parse((robotPosition.robotX + Math.Cos(tempRelative)).ToString("0.00"));
                tempPCTR.TargetY = double.Parse((robotPosition.robotY + Math.Sin(tempRelative)).ToString("0.00"));
                // The heading is kept as it is, converted from radians to degrees.
                tempPCTR.TargetDir = double.Parse(((robotPosition.robotDir * 180) / Math.PI).ToString("0.00"));
                // Speed is the stick distance over 5000, so full deflection on one axis gives 1.0
                // and a corner about 1.41, before clamping to MINSPEED..MAXSPEED.
                tempPCTR.ForwardSpeed = 1d * Math.Sqrt(tempX * tempX + tempY * tempY) / 5000d;
                tempPCTR.ForwardSpeed = Math.Min(MAXSPEED, tempPCTR.ForwardSpeed);
                tempPCTR.ForwardSpeed = Math.Max(MINSPEED, tempPCTR.ForwardSpeed);
                if (joyStickCA)
                    tempPCTR.CAEnable = true;
                else
                    tempPCTR.CAEnable = false;

                tempPCTR.FinalPosture = false;
                tempPCTR.Forgetable = true;
                tempPCTR.MaxTurnSpeed = 35d;
                tempPCTR.NonStop = true;
                // Gas below centre makes tempX negative, so the robot is told to drive backwards
                // to the point.
                if (tempX < 0)
                    tempPCTR.ReverseDrive = true;
                else
                    tempPCTR.ReverseDrive = false;
                tempPCTR.StopTime = 0;
                tempPCTR.TargetTime = 200;
                tempPCTR.TargetTolerance = 0.1;
                tempPCTR.TargetDirTolerance = 15;
                ps.PointConfigTable.AddPointConfigTableRow(tempPCTR);
                // The pending edit on the old source is cancelled before the grid is switched to
                // the new single-row table.
                BindingContext[dataGridViewPointConfig.DataSource].CancelCurrentEdit();
                dataGridViewPointConfig.DataSource = ps.PointConfigTable;
                dataGridViewPointConfig.BindingContext = null;

                // While button 0 is not held and the stick is off centre, the single point is sent
                // as a goal. Holding it, or a stick at rest, stops a drive that has not completed.
                if (driveCheck == true && (tempX != 0 || tempY != 0))
                {
                    // MultiPointsTask is cleared so this go counts as a single-point drive,
                    // started with argument 0.
                    SendP2PGoCmd(0);
                    MultiPointsTask = false;
                }
                else if (robotP2PStatus != PelveTro.P2PServiceStatus.P2POver)
                {
                    // A stop is sent only while the last reported status is not P2POver, so a
                    // finished drive is not stopped again on every poll.
                    SendP2PStopCmd();
                }
            }
        }

        private void DrawJoystick(int x, int y)
        {
            //Create graphics object
            Bitmap bmp = new Bitmap(picJoystick.Width, picJoystick.Height);
            // A new bitmap the size of the picture box is drawn each call. The one it replaces is
            // disposed at the end, so GDI handles do not pile up.
            Graphics g = Graphics.FromImage(bmp);
            int bmp_x = bmp.Width - 1;
            int bmp_y = bmp.Height - 1;

            g.Clear(Color.Transparent);
            //Set rendering quality
            g.SmoothingMode = SmoothingMode.HighQuality;

            //Create path for our gradient
            GraphicsPath gpath = new GraphicsPath();
            gpath.AddEllipse(0, 0, bmp_x, bmp_y);
            PathGradientBrush pgb = new PathGradientBrush(gpath);
            // Putting the gradient centre at one third of the width and height puts the bright
            // spot toward the upper left.
            pgb.CenterPoint = new PointF(bmp_x / 3f, bmp_y / 3f);
            pgb.CenterColor = Color.White;
            pgb.SurroundColors = new Color[] { Color.LightGray };

            //Draw the ellipse
            g.FillPath(pgb, gpath);
            g.DrawPath(Pens.Black, gpath);

            int offset_x, offset_y;
            // A full gas of ±5000 gives an offset of half the height. Example with bmp_y 100 and y
            // 2500: 2500 × 100 / 5000 / 2 = 25. Integer division makes |y| below 100 give 0, so
            // small deflections draw a straight line.
            offset_y = (y * bmp_y) / 5000 / 2;
            if (offset_y > 0)
            {
                // Positive gas draws the top half of a flattened ellipse, sweeping 180° to 360°,
                // so the horizontal line bows upward by offset_y. Negative gas draws the bottom
                // half, from 0° to 180°.
                g.DrawArc(Pens.Black, 0, ((bmp_y / 2) - offset_y), (bmp_x), (2 * offset_y), 180, 180);
            }
            else if (offset_y == 0) { g.DrawLine(Pens.Black, 0, (bmp_y / 2), (bmp_x), (bmp_y / 2)); }
            else { g.DrawArc(Pens.Black, 0, ((bmp_y / 2) + offset_y), (bmp_x), (-2 * offset_y), 0, 180); }
            // The steering offset is scaled against the width in the same way, and 5000 steer
            // bends the vertical line by half the width.
            offset_x = (x * bmp_x) / 5000 / 2;
            if (offset_x > 0)
            {
                // Positive steer uses the 270° to 450° sweep, the right half, so the vertical line
                // bows right; negative steer uses the left half.
                g.DrawArc(Pens.Black, ((bmp_x / 2) - offset_x), 0, (2 * offset_x), (bmp_y), 270, 180);
            }
            else if (offset_x == 0) { g.DrawLine(Pens.Black, (bmp_x / 2), 0, (bmp_x / 2), (bmp_y)); }
            else { g.DrawArc(Pens.Black, ((bmp_x / 2) + offset_x), 0, (-2 * offset_x), (bmp_y), 90, 180); }

            g.Dispose();
            pgb.Dispose();
            gpath.Dispose();
            // The old image is disposed before the new bitmap is assigned, so each call leaves
            // only one joystick bitmap alive.
            if (picJoystick.Image != null)
                picJoystick.Image.Dispose();
            picJoystick.Image = bmp;
        }

        private void UpdateP2PCmd(PelveTro.MotorControlCmd cmd)
        {
            UpdateP2PDriveCmdDelegate updateP2PDriveCmdDelegate = new UpdateP2PDriveCmdDelegate(ExeP2PCmd);
            // Invoke runs ExeP2PCmd on the thread that owns the form and blocks the caller until
            // it returns, so label writes and motor calls happen on the UI thread.
            this.Invoke(updateP2PDriveCmdDelegate, new object[] { cmd });
        }

        private void ExeP2PCmd(PelveTro.MotorControlCmd cmd)
        {
            // TestVar is shown in degrees after conversion from radians.
            lblP2PTest.Text = ((cmd.TestVar / Math.PI) * 180).ToString("0.00");
            lblP2PStatus.Text = cmd.P2PDriveStatus.ToString();
            robotP2PStatus = cmd.P2PDriveStatus;
            // The status is stored before any motor action, and RobotDrive reads it to decide
            // whether a stop is needed. P2POver turns off DC motors 0 and 1 and sends no new
            // command.
            if (robotP2PStatus == PelveTro.P2PServiceStatus.P2POver)
            {
                motionControl.DisableDcMotor(0);
                motionControl.DisableDcMotor(1);
            }
            else
            {
                // With protection on, overheating of either motor turns both off and returns
                // before the labels are updated. A stuck motor reverses both wheel commands, and
                // that reversal is then shown and sent.
                if (checkBoxMotorProtect.Checked == true)
                {
                    if (leftMotor.heatUpProtect || rightMotor.heatUpProtect)  //motor heat up protection, if one of the motors heats up, stop all the motors
                    {
                        motionControl.DisableDcMotor(0);
                        motionControl.DisableDcMotor(1);
                        return;
                    }
                    if (leftMotor.stuckProtect || rightMotor.stuckProtect)  //stuck protection, if one of the motors is stuck, then inverse both of the motors
                    {
                        cmd.LeftWheelCmd = -(cmd.LeftWheelCmd);
                        cmd.RightWheelCmd = -(cmd.RightWheelCmd);
                    }
                }
                // These labels are written only when no protection return happened, and the wheel
                // and time labels are then parsed for the motor call.
                lblP2PCmd.Text = cmd.P2PDriveMethod.ToString();
                lblLeftWheelCmd.Text = cmd.LeftWheelCmd.ToString();
                lblRightWheelCmd.Text = cmd.RightWheelCmd.ToString();
                lblP2PCmdTime.Text = cmd.RunTime.ToString();

                // The motor command is parsed back from the label text, so those labels must keep
                // plain integer format. Int16.Parse throws for any value outside the range of a
                // short. A drive method other than SpeedControl or PositionControl sends nothing.
                if (cmd.P2PDriveMethod == PelveTro.P2PDriveMethod.SpeedControl)
                    motionControl.DcMotorVelocityNonTimeCtrAll(Int16.Parse(lblLeftWheelCmd.Text), Int16.Parse(lblRightWheelCmd.Text), NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
                else if (cmd.P2PDriveMethod == PelveTro.P2PDriveMethod.PositionControl)
                    motionControl.DcMotorPositionTimeCtrAll(Int16.Parse(lblLeftWheelCmd.Text), Int16.Parse(lblRightWheelCmd.Text), NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL, Int16.Parse(lblP2PCmdTime.Text));
            }
        }

        private void UpdateSensorMap(FenvaTro.SensorMapData mapData)
        {
            UpdateMapServiceDelegate updateMapServiceDelegate = new UpdateMapServiceDelegate(UpdateMap);
            // This follows the same Invoke pattern as UpdateP2PCmd, so UpdateMap draws and passes
            // the map to p2pDrive on the UI thread.
            this.Invoke(updateMapServiceDelegate, new object[] { mapData });
        }

        private void UpdateMap(FenvaTro.SensorMapData data)
        {
            //Create graphics object
            Bitmap bmp = new Bitmap(picSensorMap.Width, picSensorMap.Height);
            Graphics g = Graphics.FromImage(bmp);
            int bmp_x = bmp.Width - 1;
            int bmp_y = bmp.Height - 1;

            g.Clear(Color.Black);
            //Set rendering quality
            g.SmoothingMode = SmoothingMode.HighQuality;

            //Create path for our gradient
            GraphicsPath gpath = new GraphicsPath();
            gpath.AddEllipse(0, 0, bmp_x, bmp_y);

            SolidBrush brush = new SolidBrush(Color.Green);
            Pen pen = new Pen(brush);

            pen.Color = Color.Yellow;

            // Each non-zero bin is filled as a 10° green wedge. The start angle is (max_bin − i −
            // 1) × 10 + 90, measured clockwise from the right. With 36 bins, bin 35 starts at 90°
            // (straight down) and bin 0 at 440°, which is 80°, so higher indexes step
            // anticlockwise on screen.
            int max_bin = data.Polar_Bin_Map.Length;
            for (int i = 0; i < max_bin; i++)
            {
                // draw obstacle
                if (data.Polar_Bin_Map[i] != 0)
                {
                    g.FillPie(brush, 0, 0, bmp_x, bmp_y, (max_bin - i - 1) * 10 + 90, 10);
                }
            }

            int bin_dis = 10;
            // A yellow circle of radius 10 pixels marks the robot at the centre.
            g.DrawEllipse(pen, bmp_x / 2 - bin_dis, bmp_y / 2 - bin_dis, 2 * bin_dis, 2 * bin_dis);

            // Draw the direction
            pen.Color = Color.Red;
            pen.Width = 2f;
            // A 15-pixel red line shows the heading: robotDir 0 points straight up and π/2 points
            // left, since both sine and cosine are subtracted from the centre.
            int end_x = (int)(bmp_x / 2 - (bin_dis + 5) * Math.Sin(robotPosition.robotDir));
            int end_y = (int)(bmp_y / 2 - (bin_dis + 5) * Math.Cos(robotPosition.robotDir));
            g.DrawLine(pen, bmp_x / 2, bmp_y / 2, end_x, end_y);    //Draw Direction

            g.Dispose();
            pen.Dispose();
            brush.Dispose();
            gpath.Dispose();
            //Display the image
            if (picSensorMap.Image != null)
                picSensorMap.Image.Dispose();
            picSensorMap.Image = bmp;
            // The bins are passed to p2pDrive together with the current position, so the drive
            // service gets the map and pose from the same moment.
            sendMapData.Polar_Bin_Map = data.Polar_Bin_Map;
            sendMapData.Polar_Value_Map = data.Polar_Value_Map;
            p2pDrive.UpdateSensorMap_Position(robotPosition, sendMapData);          //Update p2p drive
        }

        //To calculate location when using wheel encoder
        private void encoderGps()
        {
            int deltaLeftWheelCount;
            int deltaRightWheelCount;
            int currentLeftWheelPos = robotPosition.LeftWheelEncoderCnt;
            int currentRightWheelPos = robotPosition.RightWheelEncoderCnt;
            double LeftWheelPos = 0;
            double RightWheelPos = 0;
            double deltaOrientation = 0;
            double latestOrientation;
            // The first call only records the current counts, because with no earlier sample there
            // is no difference to measure.
            if (firstCal == false)
            {
                deltaLeftWheelCount = currentLeftWheelPos - preLeftWheelPos;
                // A jump of more than half the counter range is taken as a rollover. Example with
                // full range F, previous F − 10 and current 5: the raw difference is −(F − 15),
                // which becomes F − (F − 10) + 5 = 15 counts forward.
                if (Math.Abs(deltaLeftWheelCount) > ENCODERHALFRANGE)
                {
                    if (currentLeftWheelPos < preLeftWheelPos)
                        deltaLeftWheelCount = ENCODERFULLRANGE - preLeftWheelPos + currentLeftWheelPos;
                    else
                        deltaLeftWheelCount = currentLeftWheelPos - preLeftWheelPos - ENCODERFULLRANGE;
                }
                preLeftWheelPos = currentLeftWheelPos;
                // Counts become wheel rotation in radians, then distance through the wheel radius.
                // The left side is negated relative to the right through MotorDir, matching the
                // mirrored PWM sign in RobotDrive.
                LeftWheelPos = (double)deltaLeftWheelCount / robotInfo.OneCircleCount * 2 * Math.PI;
                LeftWheelPos = -(robotInfo.MotorDir) * LeftWheelPos * robotInfo.WheelRadius;

                deltaRightWheelCount = currentRightWheelPos - preRightWheelPos;
                if (Math.Abs(deltaRightWheelCount) > ENCODERHALFRANGE)
                {
                    if (currentRightWheelPos < preRightWheelPos)
                        deltaRightWheelCount = ENCODERFULLRANGE - preRightWheelPos + currentRightWheelPos;
                    else
                        deltaRightWheelCount = currentRightWheelPos - preRightWheelPos - ENCODERFULLRANGE;
                }
                preRightWheelPos = currentRightWheelPos;
                RightWheelPos = (double)deltaRightWheelCount / robotInfo.OneCircleCount * 2 * Math.PI;
                RightWheelPos = (robotInfo.MotorDir) * RightWheelPos * robotInfo.WheelRadius;
                // The heading change for a differential drive is the difference in wheel travel
                // over the distance between the wheels.
                deltaOrientation = (RightWheelPos - LeftWheelPos) / robotInfo.WheelDis;
                latestOrientation = robotPosition.robotDir + deltaOrientation;           //Dead Reckoning to find next orientation
                latestOrientation = Angle2PI(latestOrientation);
                // Angle2PI and then AnglePI bring the heading into −π..π.
                latestOrientation = AnglePI(latestOrientation);

                robotPosition.robotDir = latestOrientation;
                // The position moves by the mean wheel travel along the already updated heading.
                robotPosition.robotX = robotPosition.robotX + 0.5 * (RightWheelPos + LeftWheelPos) * Math.Cos(robotPosition.robotDir);
                robotPosition.robotY = robotPosition.robotY + 0.5 * (RightWheelPos + LeftWheelPos) * Math.Sin(robotPosition.robotDir);
                lblEncoderGPS.Text = "(  " + robotPosition.robotX.ToString("0.00") + ",  " + robotPosition.robotY.ToString("0.00") + ",  " + (robotPosition.robotDir * 180 / Math.PI).ToString("0.00") + "  )";
            }
            else
            {
                // The firstCal flag is cleared here, so every later call does dead reckoning.
                preLeftWheelPos = currentLeftWheelPos;
                preRightWheelPos = currentRightWheelPos;
                firstCal = false;
            }
        }

        private double Angle2PI(double tempAngle)
        {
            // tempRatio is the number of whole turns in the magnitude of the angle.
            int tempRatio = (int)(Math.Abs(tempAngle) / (2 * Math.PI));
            tempRatio = (Math.Abs(tempAngle) - (tempRatio * 2 * Math.PI) >= 0) ? tempRatio : tempRatio - 1;
            // Whole turns are removed while the sign is kept, so the result lies strictly inside
            // −2π..2π. Examples: 7 becomes 0.717 and −7 becomes −0.717. Since Math.Sign(0) is 0,
            // zero stays zero.
            tempAngle = Math.Sign(tempAngle) * (Math.Abs(tempAngle) - tempRatio * 2 * Math.PI);
            return tempAngle;
        }

        private double AnglePI(double tempAngle)
        {
            // Input from Angle2PI is inside −2π..2π, so one shift of 2π is enough to land in
            // −π..π. Example: 4 becomes 4 − 6.283 = −2.283.
            if (tempAngle > Math.PI)
                tempAngle -= (Math.PI * 2);
            if (tempAngle < -Math.PI)
                tempAngle += (Math.PI * 2);

            return tempAngle;
        }

        private void drawMap()
        {
            //Create graphics object
            Bitmap bmp = new Bitmap(pictureBoxMap.Width, pictureBoxMap.Height);
            Graphics g = Graphics.FromImage(bmp);
            int bmp_x = bmp.Width - 1;
            int bmp_y = bmp.Height - 1;

            g.Clear(Color.Black);
            //Set rendering quality
            g.SmoothingMode = SmoothingMode.HighQuality;

            //Create path for our path
            GraphicsPath gpath = new GraphicsPath();

            SolidBrush gridBrush = new SolidBrush(Color.Green);
            Pen gridPen = new Pen(gridBrush);

            gridPen.Color = Color.Green;

            //Draw Grid Line
            for (int i = 0; i < bmp_x; i += 10)
            {
                g.DrawLine(gridPen, i, 0, i, bmp_y);
            }

            for (int i = 0; i < bmp_y; i += 10)
            {
                g.DrawLine(gridPen, 0, i, bmp_x, i);
            }

            // The DPI of the drawing surface is stored for drawPath, which uses it to turn metres
            // into pixels.
            HRes = g.DpiX;
            VRes = g.DpiY;
            //Draw the robot origin
            gridBrush.Color = Color.Red;
            // The red 4×4 dot is drawn with its top-left corner at the map origin MapX0, MapY0.
            g.FillEllipse(gridBrush, MapX0, MapY0, 4, 4);

            g.Dispose();
            gridPen.Dispose();
            gridBrush.Dispose();
            gpath.Dispose();
            //Display the map
            if (pictureBoxMap.BackgroundImage != null)
                pictureBoxMap.BackgroundImage.Dispose();
            // The grid becomes the background image, and drawPath puts a transparent layer above
            // it as the foreground image.
            pictureBoxMap.BackgroundImage = bmp;
        }

        private void drawPath()
        {
            //Create graphics object
            Bitmap bmp = new Bitmap(pictureBoxMap.Width, pictureBoxMap.Height);
            Graphics g = Graphics.FromImage(bmp);
            int bmp_x = bmp.Width - 1;
            int bmp_y = bmp.Height - 1;

            // A transparent background lets the grid from drawMap show through.
            g.Clear(Color.Transparent);
            //Set rendering quality
            g.SmoothingMode = SmoothingMode.HighQuality;

            //Create path for our path
            GraphicsPath gpath = new GraphicsPath();

            SolidBrush pathBrush = new SolidBrush(Color.White);
            Pen pathPen = new Pen(pathBrush);
            pathPen.Color = Color.Green;

            //Draw path
            int rowCount = pointSet.PointConfigTable.Count;
            if (rowCount >= 1)
            {
                for (int i = 0; i < rowCount; i++)
                {
                    PointSet.PointConfigTableRow tempPCTR = (PointSet.PointConfigTableRow)pointSet.PointConfigTable.Rows[i];

                    double tempTargetX = tempPCTR.TargetX;
                    double tempTargetY = tempPCTR.TargetY;

                    // Robot X is drawn upward from MapY0 and robot Y leftward from MapX0. Metres
                    // are divided by MapRatio, then converted through dots per inch at 0.0254 m
                    // per inch. Example: with MapRatio 100 and 96 dpi, TargetX 1 gives 1/100 ×
                    // 96/0.0254 ≈ 37.8, so the point sits 37 pixels above the origin.
                    int pointY = MapY0 - (int)((tempTargetX / MapRatio) * VRes / 0.0254);
                    int pointX = MapX0 - (int)((tempTargetY / MapRatio) * HRes / 0.0254);

                    // Subtracting 2 centres each 4×4 dot on its point.
                    g.FillEllipse(pathBrush, pointX - 2, pointY - 2, 4, 4);//Draw each path points
                }
            }
            g.Dispose();
            pathPen.Dispose();
            pathBrush.Dispose();
            gpath.Dispose();
            //Display the map
            if (pictureBoxMap.Image != null)
                pictureBoxMap.Image.Dispose();
            // Only the foreground image is replaced here, so the grid background stays as it is.
            pictureBoxMap.Image = bmp;
        }


    }
}
