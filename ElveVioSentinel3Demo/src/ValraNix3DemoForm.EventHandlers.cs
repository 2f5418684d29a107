/*
 * These are the form's event handlers for a two-wheeled robot. Button, checkbox and radio handlers
 * send manual wheel commands through motionControl and power or charge commands through
 * powerControl. Every power and charge command is built in the shared ChgCmd byte, so each sender
 * changes only its own bits and then sends the whole byte. A point table in pointSet, bound to
 * dataGridViewPointConfig, holds the targets that tmrControl steps through one P2P goal at a time.
 * Joystick input flows from tmrJoyStickPoll through GetData and UpdateControl into RobotDrive, and
 * GetData does nothing until InitDirectInput has set applicationDevice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Odbc;
using System.IO;
using ElveVio;
using ElveVio.P2PSpeedDrive;
using ElveVio.SensorMapBuilder;
using AxVITAMINDECODERLib;
using Microsoft.DirectX.DirectInput;

namespace ElveVio.Sentinel_3Demo
{
    public partial class ValraNix3DemoForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// Drives both wheels at the scroll bar's velocity until another command replaces it.
        /// </summary>
        private void btnForward_Click(object sender, EventArgs e)
        {
            // Unchecking the joystick box keeps RobotDrive from overwriting this command on the
            // next poll. The stop command clears any P2P goal, and disabling tmrControl keeps the
            // step timer from sending the next point.
            chkEnableJoystick.Checked = false;
            SendP2PStopCmd();
            tmrControl.Enabled = false;
            short MotorPower = (short)hScrollBar1.Value;
            // Left and right wheels take opposite signs for forward because they are
            // mirror-mounted. Equal signs (turn buttons) make the robot rotate. The NOCONTROL values
            // fill the unused channels.
            motionControl.DcMotorVelocityNonTimeCtrAll((short)(-robotInfo.MotorDir * MotorPower), (short)(robotInfo.MotorDir * MotorPower), NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
        }
      
        /// <summary>
        /// Gives both wheels the same sign, which the forward handler's comment says makes the
        /// robot rotate. The signs here are the opposite of the right-turn handler's.
        /// </summary>
        private void btnTurnLeft_Click(object sender, EventArgs e)
        {
            chkEnableJoystick.Checked = false;
            SendP2PStopCmd();
            tmrControl.Enabled = false;
            short MotorPower = (short)hScrollBar1.Value;
            motionControl.DcMotorVelocityNonTimeCtrAll((short)(robotInfo.MotorDir * MotorPower), (short)(robotInfo.MotorDir * MotorPower), NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
                  
            
        }

        /// <summary>
        /// Uses the forward handler's wheel signs, each negated.
        /// </summary>
        private void btnBackward_Click(object sender, EventArgs e)
        {
            chkEnableJoystick.Checked = false;
            SendP2PStopCmd();
            tmrControl.Enabled = false;
            short MotorPower = (short)hScrollBar1.Value;
            motionControl.DcMotorVelocityNonTimeCtrAll((short)(robotInfo.MotorDir*MotorPower), (short)(-robotInfo.MotorDir*MotorPower), NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
       
        }

        /// <summary>
        /// Also stops the charge timer, then disables motors 0 and 1 so that no velocity command is
        /// left running.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            chkEnableJoystick.Checked = false;
            SendP2PStopCmd();
            tmrControl.Enabled = false;
            tmrCharge.Enabled = false;
            motionControl.DisableDcMotor(0);
            motionControl.DisableDcMotor(1);
        }

        /// <summary>
        /// Both wheels get -MotorDir times the power, the mirror of the left-turn handler.
        /// </summary>
        private void btnTurnRight_Click(object sender, EventArgs e)
        {
            chkEnableJoystick.Checked = false;
            SendP2PStopCmd();
            tmrControl.Enabled = false;
            short MotorPower = (short)hScrollBar1.Value;
            motionControl.DcMotorVelocityNonTimeCtrAll((short)(-robotInfo.MotorDir*MotorPower), (short)(-robotInfo.MotorDir*MotorPower), NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
            
        }

        /// <summary>
        /// The button's text is its state. "Go" sends the typed PWM values and changes the text to
        /// "Stop"; "Stop" sends the neutral value and changes it back.
        /// </summary>
        private void btnSetDrivePower_Click(object sender, EventArgs e)
        {
            if (btnSetDrivePower.Text == "Go")
            {
                short LeftWheelPWM = 0, RightWheelPWM = 0;

                chkEnableJoystick.Checked = false;
                try
                {
                    LeftWheelPWM = short.Parse(txtLeftDrivePower.Text);
                    RightWheelPWM = short.Parse(txtRightDrivePower.Text);
                }
                catch
                {
                    // If either box does not parse as a short, both wheels fall back to
                    // ENCODERHALFRANGE, the same value the Stop branch sends. The boxes are then
                    // rewritten, so the fallback shows.
                    LeftWheelPWM = ENCODERHALFRANGE;
                    RightWheelPWM = ENCODERHALFRANGE;
                }
                txtRightDrivePower.Text = RightWheelPWM.ToString();
                txtLeftDrivePower.Text = LeftWheelPWM.ToString();
                motionControl.DcMotorPwmNonTimeCtrAll(LeftWheelPWM, RightWheelPWM, NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
                btnSetDrivePower.Text = "Stop";
            }
            else
            {
                btnSetDrivePower.Text = "Go";
                motionControl.DcMotorPwmNonTimeCtrAll(ENCODERHALFRANGE, ENCODERHALFRANGE, NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
            }
        }

        /// <summary>
        /// Works the same toggling way as the PWM button, but in velocity mode, where 0 is the stop
        /// value.
        /// </summary>
        private void btnSetDriveSpeed_Click(object sender, EventArgs e)
        {
            if (btnSetDriveSpeed.Text == "Go")
            {
                short LeftWheelSpeed = 0, RightWheelSpeed = 0;

                chkEnableJoystick.Checked = false;
                try
                {
                    LeftWheelSpeed = short.Parse(txtLeftSpeed.Text);
                    RightWheelSpeed = short.Parse(txtRightSpeed.Text);
                }
                catch
                {
                    LeftWheelSpeed = 0;
                    RightWheelSpeed = 0;
                }
                txtLeftSpeed.Text = LeftWheelSpeed.ToString();
                txtRightSpeed.Text = RightWheelSpeed.ToString();

                motionControl.DcMotorVelocityNonTimeCtrAll(LeftWheelSpeed, RightWheelSpeed, NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
                btnSetDriveSpeed.Text = "Stop";
            }
            else
            {
                btnSetDriveSpeed.Text = "Go";
                motionControl.DcMotorVelocityNonTimeCtrAll(0, 0, NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
            }
        }

        /// <summary>
        /// Turns the robot in place by a typed angle. It adds the same encoder offset to both
        /// wheels' current positions and sends position targets to be reached within the typed
        /// time.
        /// </summary>
        private void btnRotateDegree_Click(object sender, EventArgs e)
        {
            chkEnableJoystick.Checked = false;
            double RotateDegree = 0;
            try
            {
                RotateDegree = double.Parse(txtRotateDegree.Text);
            }
            catch
            {
                RotateDegree = 0;
                txtRotateDegree.Text = "0";
            }

            short DriveTime = 0;
            try
            {
                // The "Power" box supplies the time argument of the position command. Text that
                // does not parse becomes 1000.
                DriveTime = short.Parse(txtRotateDegreePower.Text);
            }
            catch
            {
                DriveTime = 1000;
                txtRotateDegreePower.Text = "1000";
            }

            // Arc each wheel travels is half the wheel spacing times the angle in radians.
            // Example: WheelDis 0.3 and 90 degrees give 0.15 × 1.571 ≈ 0.236. With WheelRadius
            // 0.05 the circumference is 0.314, so the wheel turns about 0.75 revolutions, that is
            // 0.75 × OneCircleCount encoder counts.
            double CircleCount = (robotInfo.WheelDis / 2) * (RotateDegree / 180 * Math.PI);
            int EncoderCount = (int)(CircleCount / (2 * Math.PI * robotInfo.WheelRadius) * robotInfo.OneCircleCount);
            // The current position is read from the label's text. The target wraps into the
            // encoder's range: a result of -200 becomes ENCODERFULLRANGE - 200, and one above
            // ENCODERFULLRANGE has ENCODERFULLRANGE taken off.
            int LeftEncoderPosition = int.Parse(lblLeftMotorEncoderPos.Text) + robotInfo.MotorDir * EncoderCount;
            if (LeftEncoderPosition < 0)
            {
                LeftEncoderPosition = ENCODERFULLRANGE + LeftEncoderPosition;
            }
            else
            {
                if (LeftEncoderPosition > ENCODERFULLRANGE)
                {
                    LeftEncoderPosition = LeftEncoderPosition - ENCODERFULLRANGE;
                }
            }

            // The right wheel gets the same signed offset as the left one. With the mirror-mounted
            // wheels, this makes the robot spin instead of moving ahead.
            int RightEncoderPosition = int.Parse(lblRightMotorEncoderPos.Text) + robotInfo.MotorDir * EncoderCount;
            if (RightEncoderPosition < 0)
            {
                RightEncoderPosition = ENCODERFULLRANGE + RightEncoderPosition;
            }
            else
            {
                if (RightEncoderPosition > ENCODERFULLRANGE)
                {
                    RightEncoderPosition = RightEncoderPosition - ENCODERFULLRANGE;
                }
            }

            // Sets the position gains for motors 0 and 1 before each rotation. The distance
            // handler sets no gains, so it runs with whatever gains were set last.
            motionControl.SetDcMotorPositionControlPID(0, 1000, 5, 10000);
            motionControl.SetDcMotorPositionControlPID(1, 1000, 5, 10000);
            motionControl.DcMotorPositionTimeCtrAll((short)LeftEncoderPosition, (short)RightEncoderPosition, NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL, DriveTime);

        }

        /// <summary>
        /// Drives straight by a typed distance. Like the rotation, it converts the distance to
        /// encoder counts and sends wrapped position targets, but the left offset has the opposite
        /// sign.
        /// </summary>
        private void btnDriveDistance_Click(object sender, EventArgs e)
        {
            double Distance = 1;
            try
            {
                Distance = double.Parse(txtDriveDistance.Text);
            }
            catch
            {
                Distance = 0;
                txtDriveDistance.Text = "0";
            }

            short DriveTime = 0;
            try
            {
                DriveTime = short.Parse(txtDriveDistancePower.Text);
            }
            catch
            {
                DriveTime = 1000;
                txtDriveDistancePower.Text = "1000";
            }

            // Distance over wheel circumference gives revolutions, then counts. Example: 1.0 with
            // WheelRadius 0.05 gives 1 / 0.314 ≈ 3.18 revolutions, times OneCircleCount.
            int EncoderCount = (int)(Distance / (2 * Math.PI * robotInfo.WheelRadius) * robotInfo.OneCircleCount);
            // The offset is subtracted here but added on the right. With the mirror-mounted
            // wheels, these opposite signs roll both wheels the same way.
            int LeftEncoderPosition = int.Parse(lblLeftMotorEncoderPos.Text) - (robotInfo.MotorDir * EncoderCount);
            if (LeftEncoderPosition < 0)
            {
                LeftEncoderPosition = ENCODERFULLRANGE + LeftEncoderPosition;
            }
            else
            {
                if (LeftEncoderPosition > ENCODERFULLRANGE)
                {
                    LeftEncoderPosition = LeftEncoderPosition - ENCODERFULLRANGE;
                }
            }

            int RightEncoderPosition = int.Parse(lblRightMotorEncoderPos.Text) + robotInfo.MotorDir * EncoderCount;
            if (RightEncoderPosition < 0)
            {
                RightEncoderPosition = ENCODERFULLRANGE + RightEncoderPosition;
            }
            else
            {
                if (RightEncoderPosition > ENCODERFULLRANGE)
                {
                    RightEncoderPosition = RightEncoderPosition - ENCODERFULLRANGE;
                }
            }

            motionControl.DcMotorPositionTimeCtrAll((short)LeftEncoderPosition, (short)RightEncoderPosition, NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL, DriveTime);
        }

        private void chkPowerByDCIN_CheckedChanged(object sender, EventArgs e)
        {
            sendPowerPath();
        }

        /// <summary>
        /// Sets or clears the power-source bits of ChgCmd: 0x20 for battery 1, 0x10 for battery 2
        /// and 0x08 for DC-in. Each clear mask is the one bit's complement, so the charge and
        /// channel bits stay as they are.
        /// </summary>
        private void sendPowerPath()
        {
            if (chkPowerbyBattery1.Checked)
            {
                ChgCmd |= 0x20;
            }
            else
            {
                ChgCmd &= 0xDF;
            }

            if (chkPowerByBattery2.Checked)
            {
                ChgCmd |= 0x10;
            }
            else
            {
                ChgCmd &= 0xEF;
            }

            if (chkPowerByDCIN.Checked)
            {
                ChgCmd |= 0x08;
            }
            else
            {
                ChgCmd &= 0xF7;
            }

            // Sends the whole byte, so the bits that the charge and switch handlers last set go
            // out again with it.
            powerControl.SendCmdCHG((byte)(ChgCmd & 0xff));

        }

        private void chkPowerByBattery2_CheckedChanged(object sender, EventArgs e)
        {
            sendPowerPath();
        }

        private void chkPowerbyBattery1_CheckedChanged(object sender, EventArgs e)
        {
            sendPowerPath();
        }

        private void chkChargeBattery2_CheckedChanged(object sender, EventArgs e)
        {
            sendChargePath();
        }

        private void chkChargeBattery1_CheckedChanged(object sender, EventArgs e)
        {
            sendChargePath();
        }

        /// <summary>
        /// Owns bits 0x80 (battery 1) and 0x40 (battery 2) of the shared ChgCmd. tmrControl and
        /// tmrCharge also set and clear these two bits directly.
        /// </summary>
        private void sendChargePath()
        {
            if (chkChargeBattery1.Checked)
                ChgCmd |= 0x80;
            else
                ChgCmd &= 0x7f;

            if (chkChargeBattery2.Checked)
                ChgCmd |= 0x40;
            else
                ChgCmd &= 0xbf;

            powerControl.SendCmdCHG((byte)(ChgCmd & 0xff));

        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            sendChargeCurrentRequest();
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            sendChargeCurrentRequest();
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            sendChargeCurrentRequest();
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            sendChargeCurrentRequest();
        }

        /// <summary>
        /// Maps the checked radio button to a level from 0 to 3. If none is checked, the previous
        /// chgCurrent is sent again. When the selection moves, both the old and the new button
        /// raise CheckedChanged, so the same request can go out twice.
        /// </summary>
        private void sendChargeCurrentRequest()
        {
            if (radioButton1.Checked)
                chgCurrent = 0;
            else if (radioButton2.Checked)
                chgCurrent = 1;
            else if (radioButton3.Checked)
                chgCurrent = 2;
            else if (radioButton4.Checked)
                chgCurrent = 3;
            powerControl.ChgCtrl((byte)(chgCurrent & 0xff));

        }


        private void radioChannel1Off_CheckedChanged(object sender, EventArgs e)
        {
            sendPowerSwitchRequest();
        }

        private void radioChannel1On_CheckedChanged(object sender, EventArgs e)
        {
            sendPowerSwitchRequest();
        }

        private void radioChannel2On_CheckedChanged(object sender, EventArgs e)
        {
            sendPowerSwitchRequest();
        }

        private void radioChannel2Off_CheckedChanged(object sender, EventArgs e)
        {
            sendPowerSwitchRequest();
        }

        private void radioChannel3On_CheckedChanged(object sender, EventArgs e)
        {
            sendPowerSwitchRequest();
        }

        private void radioChannel3Off_CheckedChanged(object sender, EventArgs e)
        {
            sendPowerSwitchRequest();
        }

        /// <summary>
        /// Channel bits 0x01, 0x02 and 0x04 follow their On/Off radio pairs. If neither button of a
        /// pair is checked, that bit keeps its value.
        /// </summary>
        private void sendPowerSwitchRequest()
        {

            if (radioChannel1On.Checked)
            {
                ChgCmd |= 0x01;
            }
            else if (radioChannel1Off.Checked)
            {
                ChgCmd &= 0xfe;
            }

            if (radioChannel2On.Checked)
            {
                ChgCmd |= 0x02;
            }
            else if (radioChannel2Off.Checked)
            {
                ChgCmd &= 0xfd;
            }

            if (radioChannel3On.Checked)
            {
                ChgCmd |= 0x04;
            }
            else if (radioChannel3Off.Checked)
            {
                ChgCmd &= 0xfb;
            }
            powerControl.SendCmdCHG((byte)(ChgCmd & 0xff));

        }

        /// <summary>
        /// Refreshes the power panel from powerControl's latest readings. It also stores chgStatus,
        /// chgPath, PowerPath and dcINVol, which tmrControl reads during the charge task.
        /// </summary>
        private void powerControl_CustomSensorEvent(object sender, EventArgs e)
        {
            chgStatus = powerControl.GetCHGStatus();
            chgPath = powerControl.GetCHGPath();
            PowerPath = powerControl.GetPowerPath();

            int volRef = powerControl.GetVolRef();
            // refVol is recomputed only for a nonzero reference reading. A zero keeps the last
            // value and avoids a divide by zero.
            if (volRef != 0)
                refVol = 6142.5 / volRef;
            // A raw reading is scaled as raw / 4095 × refVol × 8. Example: volRef 2048 gives
            // refVol ≈ 3.0, so a raw 1000 shows as 1000 / 4095 × 3.0 × 8 ≈ 5.86V.
            lblBattery1Vol.Text = (powerControl.GetBat1Vol() / 4095.0 * refVol * 8.0).ToString("0.00") + "V";
            lblBattery2Vol.Text = (powerControl.GetBat2Vol() / 4095.0 * refVol * 8.0).ToString("0.00") + "V";
            dcINVol = (powerControl.GetDCINVol() / 4095.0 * refVol * 8.0);
            lblDCINVol.Text = dcINVol.ToString("0.00") + "V";

            int bat1Temp = powerControl.GetBat1Temp();
            int bat2Temp = powerControl.GetBat2Temp();

            // Raw temperature readings outside 1100 to 3000 turn the label red. The number itself
            // is shown unscaled, and tmrCharge parses it back from this label.
            if (bat1Temp < 1100 || bat1Temp > 3000)
            {
                lblBattery1Temp.BackColor = Color.Red;
            }
            else
            {
                lblBattery1Temp.BackColor = SystemColors.InactiveCaptionText;
            }
            lblBattery1Temp.Text = bat1Temp.ToString();

            if (bat2Temp < 1100 || bat2Temp > 3000)
            {
                lblBattery2Temp.BackColor = Color.Red;
            }
            else
            {
                lblBattery2Temp.BackColor = SystemColors.InactiveCaptionText;
            }
            lblBattery2Temp.Text = bat2Temp.ToString();

            // "Charging" takes priority over "Using". A battery whose charge-path bit is set shows
            // as charging, whatever its power-path bit says.
            if ((chgPath & 0x80) != 0)
            {
                lblBattery1State.Text = "Charging";
            }
            else
            {

                if ((PowerPath & 0x80) != 0)
                {
                    lblBattery1State.Text = "Using";
                }
                else
                    lblBattery1State.Text = "NotUsed";
            }

            if ((chgPath & 0x40) != 0)
            {
                lblBattery2State.Text = "Charging";
            }
            else
            {
                if ((PowerPath & 0x40) != 0)
                {
                    lblBattery2State.Text = "Using";
                }
                else
                    lblBattery2State.Text = "Not Used";
            }
            if ((PowerPath & 0x20) != 0)
            {
                lblDCINState.Text = "Using";
            }
            else
                lblDCINState.Text = "NotUsed";

        }

        /// <summary>
        /// Each tick reads the joystick. Wheels are driven only when chkEnableJoystick is checked,
        /// which UpdateControl checks.
        /// </summary>
        private void tmrJoyStickPoll_Tick(object sender, EventArgs e)
        {
            GetData();
        }

        /// <summary>
        /// Copies the robot's pose fields into the map builder's position object, then passes it
        /// with the sensor data to the map builder.
        /// </summary>
        private void tmrSensorMapBuilder_Tick(object sender, EventArgs e)
        {
            robotMapPosition.robotX = robotPosition.robotX;
            robotMapPosition.robotY = robotPosition.robotY;
            robotMapPosition.robotDir = robotPosition.robotDir;
            sensorMapBuilder.UpdateSensorInfo(sensorData, robotMapPosition);
        }

        /// <summary>
        /// The button's text again holds the state. Connecting changes the text before Init is
        /// called. Any exception, such as a port that does not parse, leaves commOK false.
        /// </summary>
        private void btnWiFiConnect_Click(object sender, EventArgs e)
        {
            string ipAddress;
            int portNumber;
            if (btnWiFiConnect.Text == "WiFi Connect")
            {
                btnWiFiConnect.Text = "WiFi DisConnect";

                try
                {
                    ipAddress = txtIPAddress.Text;
                    portNumber = int.Parse(txtPortNumber.Text);
                    
                    if (starGazer.Init(ipAddress, portNumber) == true)
                    {
                        commOK = true;
                    }
                    else
                    {
                        commOK = false;
                    }
                }
                catch
                {
                    commOK = false;
                }
            }
            else
            {
                starGazer.ShutDown();
                btnWiFiConnect.Text = "WiFi Connect";
                commOK = false;
            }
            // The icon follows commOK: image 1 when connected, image 0 otherwise, including after
            // a disconnect.
            if (commOK == true)
            {
                pictureBoxStarGazer.Image = imageList1.Images[1];
            }
            else
            {
                pictureBoxStarGazer.Image = imageList1.Images[0];
            }

        }

        private void btnOpenPathFile_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "path XML Files (*.xml)|*.xml";
            openFileDialog1.Title = "Path XML Type File";
            DialogResult r = openFileDialog1.ShowDialog();
            if (r == DialogResult.OK)
            {
                try
                {
                    this.txtOpenPathFile.Text = this.openFileDialog1.FileName;
                    // The table is cleared before reading, so the file replaces the current path
                    // rather than being appended to. The grid lets go of it first: Mono's grid
                    // keeps a pending new row in an emptied table and then miscounts the rows read.
                    // The row it still adds after Enter in the last row is cancelled before each
                    // rebinding, or the rebound grid takes the last point for its new row. The cell
                    // goes to the new row first, which ends a new-row edit kept after a "*" row point.
                    this.dataGridViewPointConfig.CurrentCell = this.dataGridViewPointConfig.Rows[this.dataGridViewPointConfig.Rows.Count - 1].Cells[0];
                    this.BindingContext[this.dataGridViewPointConfig.DataSource].CancelCurrentEdit();
                    this.dataGridViewPointConfig.DataSource = null;
                    pointSet.Clear();                    
                    this.pointSet.ReadXml(openFileDialog1.FileName);
                    this.dataGridViewPointConfig.DataSource = pointSet.PointConfigTable;
                    drawPath();
                }
                catch
                {
                    // The grid is bound again, as each later rebinding needs.
                    this.dataGridViewPointConfig.DataSource = pointSet.PointConfigTable;
                    MessageBox.Show("Error opening file", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else if (r == DialogResult.Cancel)
            {
                return;
            }
        }
        
        /// <summary>
        /// Only Enter applies the ratio. Text that does not parse becomes 35. The map, robot and
        /// path are then redrawn in that order.
        /// </summary>
        private void txtMapRatio_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Redrawing happens only when the value changes; non-numeric text takes the fallback.
                double ratio;
                if (!double.TryParse(txtMapRatio.Text, out ratio) || MapRatio != ratio)
                {
                    try
                    {
                        MapRatio = double.Parse(txtMapRatio.Text);
                    }
                    catch
                    {
                        MapRatio = 35;
                    }
                    
                    drawMap();
                    drawRobot();
                    drawPath();

                }
            }
        }

        /// <summary>
        /// Text that does not parse puts the map's X origin at half the picture box's width. The
        /// drawing is redrawn only on a change or a fallback, as with the ratio.
        /// </summary>
        private void txtMapX0_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                int mapX0;
                if (!int.TryParse(txtMapX0.Text, out mapX0) || MapX0 != mapX0)
                {
                    try
                    {
                        MapX0 = int.Parse(txtMapX0.Text);
                    }
                    catch
                    {
                        MapX0 = pictureBoxMap.Width / 2;
                    }
                     
                    drawMap();
                    drawRobot();
                    drawPath();
                }
            }
        }

        /// <summary>
        /// Same as the X origin, but with half the picture box's height as the fallback.
        /// </summary>
        private void txtMapY0_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                int mapY0;
                if (!int.TryParse(txtMapY0.Text, out mapY0) || MapY0 != mapY0)
                {
                    try
                    {
                        MapY0 = int.Parse(txtMapY0.Text);
                    }
                    catch
                    {
                        MapY0 = pictureBoxMap.Height / 2;
                    }
                    
                    drawMap();
                    drawRobot();
                    drawPath();
                }
            }
        }

        /// <summary>
        /// With the checkbox on, a click replaces the whole point table with one target at the
        /// clicked map position, using fixed default settings.
        /// </summary>
        private void pictureBoxMap_MouseClick(object sender, MouseEventArgs e)
        {
            if (chkMousePointToMove.Checked == true)
            {
                // The grid lets go of the table first, as when a path file is read.
                BindingContext[dataGridViewPointConfig.DataSource].CancelCurrentEdit();
                dataGridViewPointConfig.DataSource = null;
                pointSet.Clear();
                PointSet.PointConfigTableRow pointConfig = (PointSet.PointConfigTableRow)pointSet.PointConfigTable.NewRow();
                // Screen axes are swapped: map X grows upward from MapY0 and map Y grows leftward
                // from MapX0. Example: a click 96 pixels above MapY0 with VRes 96 and MapRatio 35
                // gives 1 × 0.0254 × 35 ≈ 0.89.
                double ptX = ((MapY0 - e.Y) / VRes) * 0.0254 * MapRatio;
                double ptY = ((MapX0 - e.X) / HRes) * 0.0254 * MapRatio;

                // Formatting with "0.00" and parsing back rounds the stored target to two
                // decimals.
                pointConfig.TargetX = double.Parse(ptX.ToString("0.00"));
                pointConfig.TargetY = double.Parse(ptY.ToString("0.00"));
                pointConfig.TargetDir = 0;
                pointConfig.ForwardSpeed = 0.3;
                pointConfig.CAEnable = true;
                pointConfig.FinalPosture = false;
                pointConfig.Forgetable = true;
                pointConfig.MaxTurnSpeed = 35;
                pointConfig.NonStop = true;
                pointConfig.ReverseDrive = false;
                pointConfig.StopTime = 0;
                pointConfig.TargetTime = 200;
                pointConfig.TargetTolerance = 0.1;
                pointConfig.TargetDirTolerance = 15;
                pointSet.PointConfigTable.AddPointConfigTableRow(pointConfig);

                dataGridViewPointConfig.DataSource = this.pointSet.PointConfigTable;
                // In Mono the grid binds again to the form's context here, which ends a new-row
                // edit kept after a point typed in the "*" row. In .NET this changes nothing.
                dataGridViewPointConfig.BindingContext = null;
                drawPath();
            }
        }

        /// <summary>
        /// The wander task picks its own points each tick. Every other task first rebinds the grid
        /// to pointSet and then sends point 0.
        /// </summary>
        private void btnP2PGo_Click(object sender, EventArgs e)
        {
            if (_p2pTaskType == P2PTaskType.WanderTask)
            {
                // The first wander point is sent at once, and the timer keeps choosing new ones.
                wanderingNextPoint();
                tmrControl.Enabled = true;

            }
            else
            {

                // Timed stepping is used only for several points. A single point is sent once, and
                // the timer is not started. The grid shows the form's points again after a wander
                // or joystick point, less a new row that Mono's grid left pending in them.
                BindingContext[pointSet.PointConfigTable].CancelCurrentEdit();
                dataGridViewPointConfig.DataSource = pointSet.PointConfigTable;
                // The point count is taken after the rebinding, so a cancelled pending row is not
                // counted as a point.
                P2PTaskPointNum = pointSet.PointConfigTable.Count;

                P2PTaskPointCnt = 0;
                SendP2PGoCmd(P2PTaskPointCnt);
                if (P2PTaskPointNum > 1)
                {
                    MultiPointsTask = true;
                    tmrControl.Enabled = true;
                }
                else
                {
                    MultiPointsTask = false;
                }
            }
        }

        /// <summary>
        /// Ends any multi-point run before stopping, so the control timer cannot send another
        /// point. It then disables both motors and the charge timer.
        /// </summary>
        private void btnP2PStop_Click(object sender, EventArgs e)
        {
            MultiPointsTask = false;
            SendP2PStopCmd();
            tmrControl.Enabled = false;
            motionControl.DisableDcMotor(0);
            motionControl.DisableDcMotor(1);
            tmrCharge.Enabled = false;
        }

        /// <summary>
        /// Steps through the P2P task. In the charge task, it first works through docking and then
        /// charging. Otherwise, when the current goal reports P2POver, it sends the next point or
        /// loops back as the task type requires.
        /// </summary>
        private void tmrControl_Tick(object sender, EventArgs e)
        {

            short digitalOut;
            if (_p2pTaskType == P2PTaskType.WanderTask)
            {
                wanderingNextPoint();
            }
            else
            {
                if (_p2pTaskType == P2PTaskType.ChargeTask)
                {
                    // Each docking step runs only while InChargeStation is set, and each tick
                    // first sends a P2P stop.
                    if (InChargeStation)
                    {
                        SendP2PStopCmd();
                        // With DC-in below 10 V, bit 0 of the digital output is set by OR, so the
                        // other output bits typed in the box are kept. A box that does not parse
                        // counts as 0.
                        if (dcINVol < 10)
                        {
                            int dout;
                            int.TryParse(txtOutputIO.Text, out dout);
                            digitalOut = (short)(dout | 1);
                            txtOutputIO.Text = digitalOut.ToString();
                            motionControl.SetCustomDOUT(digitalOut);
                        }
                        else if (lblBattery1State.Text != "Charging" || lblBattery2State.Text != "Charging")
                        {
                            // Once DC-in is present, both charge bits (0xC0) are set until both
                            // batteries read "Charging" in the labels the status event fills.
                            ChgCmd |= 0xc0;
                            powerControl.SendCmdCHG((short)ChgCmd);

                        }
                        else
                        {
                            // With both batteries charging, control passes to tmrCharge, which
                            // counts from zero. This timer then stops itself.
                            tmrCharge.Enabled = true;
                            chargeCnt = 0;
                            tmrControl.Enabled = false;
                            return;
                        }
                    }
                }
                // The point counter advances only when the drive reports P2POver while the robot
                // is not in the charge station.
                if (robotP2PStatus == ElveVio.P2PSpeedDrive.PelveTro.P2PServiceStatus.P2POver && InChargeStation == false)
                {
                    if (MultiPointsTask == true)
                    {
                        P2PTaskPointCnt++;
                        if (P2PTaskPointCnt < P2PTaskPointNum)
                        {
                            SendP2PGoCmd(P2PTaskPointCnt);
                        }
                        else
                        {
                            if (_p2pTaskType == P2PTaskType.ChargeTask)
                            {

                                // At the end of the list, the charge task goes back to the
                                // third-last point. Example: 5 points restart at index 2. Fewer
                                // than 3 points restart at 0.
                                if (P2PTaskPointNum >= 3)
                                    P2PTaskPointCnt = P2PTaskPointNum - 3;
                                else
                                    P2PTaskPointCnt = 0;

                                SendP2PGoCmd(P2PTaskPointCnt);
                            }
                            else if (_p2pTaskType == P2PTaskType.PatrolTask)
                            {
                                P2PTaskPointCnt = 0;
                                SendP2PGoCmd(P2PTaskPointCnt);
                            }
                            else
                            {
                                // A plain P2P task ends after its last point.
                                SendP2PStopCmd();
                                MultiPointsTask = false;
                            }

                        }
                    }
                }
                
            }
            
        }

        /// <summary>
        /// Text that matches none of the four names leaves the previous task type.
        /// </summary>
        private void comboBoxP2PTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxP2PTask.Text == "P2P Task")
                _p2pTaskType = P2PTaskType.P2PTask;
            else if (comboBoxP2PTask.Text == "Patrol Task")
                _p2pTaskType = P2PTaskType.PatrolTask;
            else if (comboBoxP2PTask.Text == "Charge Task")
                _p2pTaskType = P2PTaskType.ChargeTask;
            else if (comboBoxP2PTask.Text == "Wander Task")
                _p2pTaskType = P2PTaskType.WanderTask;
        }

        /// <summary>
        /// Counts charge ticks and shows them on the progress bar, capped at SetChargeTimer.
        /// </summary>
        private void tmrCharge_Tick(object sender, EventArgs e)
        {
            chargeCnt++;
            progressBarCharge.Value = chargeCnt <= SetChargeTimer ? chargeCnt : SetChargeTimer;
            // Charging goes on only while both temperature labels read at or above
            // BatteryTemperatureLM and chargeCnt differs from SetChargeTimer. Otherwise the timer
            // stops and & 0x3F clears both charge bits.
            if (!((int.Parse(lblBattery1Temp.Text) >= BatteryTemperatureLM && int.Parse(lblBattery2Temp.Text) >= BatteryTemperatureLM) && chargeCnt != SetChargeTimer))
            {
                tmrCharge.Enabled = false;
                chargeCnt = 0;
                ChgCmd &= 0x3f;
                powerControl.SendCmdCHG((short)ChgCmd);
            }
        }

        /// <summary>
        /// Passes the pose and map data to the P2P drive, then redraws the robot.
        /// </summary>
        private void tmrP2PUpdate_Tick(object sender, EventArgs e)
        {
            p2pDrive.UpdateSensorMap_Position(robotPosition, sendMapData);
            drawRobot();
        }

        private void dataGridViewPointConfig_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The edit goes into the table now: Mono's grid loses it when Enter moves onto its new row.
            BindingContext[dataGridViewPointConfig.DataSource].EndCurrentEdit();
            drawPath();
        }

        /// <summary>
        /// A value that does not parse sends 0 to the outputs. The box is rewritten so it shows
        /// what was sent.
        /// </summary>
        private void btnSetOutputIO_Click(object sender, EventArgs e)
        {
            short OutputBit = 0;

            try
            {
                OutputBit = short.Parse(txtOutputIO.Text);
            }
            catch
            {
                OutputBit = 0;
            }

            txtOutputIO.Text = OutputBit.ToString();
            motionControl.SetCustomDOUT(OutputBit);
        }

        /// <summary>
        /// Unchecking raises CheckedChanged only when the value changes. The explicit call
        /// therefore sends the cleared charge bits even if both boxes were already unchecked.
        /// </summary>
        private void btnStopCharge_Click(object sender, EventArgs e)
        {
            chkChargeBattery1.Checked = false;
            chkChargeBattery2.Checked = false;
            sendChargePath();
            tmrCharge.Enabled = false;

        }

        /// <summary>
        /// Opens the first attached game controller and sets its axes to 0 to 10000. It returns
        /// false with a message when none is attached.
        /// </summary>
        private bool InitDirectInput()
        {
            // Enumerate devices to find a joystick.
            foreach (DeviceInstance deviceInstance in Manager.GetDevices(DeviceClass.GameControl, EnumDevicesFlags.AttachedOnly))
            {
                // Only the first device found is used, and the loop breaks at once.
                applicationDevice = new Device(deviceInstance.InstanceGuid);
                break;
            }

            if (null == applicationDevice)
            {
                MessageBox.Show("Unable to create a joystick device.", "No joystick found");
                return false;
            }

            // Tell DirectInput the data format.
            applicationDevice.SetDataFormat(DeviceDataFormat.Joystick);

            // Cooperative level must be set last.
            applicationDevice.SetCooperativeLevel(this, CooperativeLevelFlags.Foreground | CooperativeLevelFlags.Exclusive);

            // Set the range of all DeviceObjectId.Axis objects because each joystick has different ranges.
            foreach (DeviceObjectInstance deviceInstance in applicationDevice.Objects)
            {
                // With every axis set to 0 to 10000, the centre is 5000, and RobotDrive subtracts
                // it from each axis.
                if (0 != (deviceInstance.ObjectId & (int)DeviceObjectTypeFlags.Axis))
                {
                    applicationDevice.Properties.SetRange(ParameterHow.ById,
                        deviceInstance.ObjectId, new InputRange(0, 10000));
                }
            }

            return true;
        }

        /// <summary>
        /// Reads one joystick state into the state field and hands it to UpdateControl. It returns
        /// early when there is no device or the device cannot be acquired.
        /// </summary>
        private void GetData()
        {

            // Make sure there is a valid device.
            if (null == applicationDevice)
                return;

            // Poll the device for information about its current state.
            try
            {
                applicationDevice.Poll();

            }
            catch (InputException inputException)
            {
                // Other input errors from Poll are not caught here, so the state is still read.
                // After a successful Acquire, the state is read as well.
                if ((inputException is NotAcquiredException) || (inputException is InputLostException))
                {
                    // Attempt to acquire the device.
                    try
                    {
                        applicationDevice.Acquire();
                    }
                    catch (InputException)
                    {
                        // Failed to acquire the device, but this is ok,
                        // because eventually the application will
                        // reacquire the device once it has the focus.
                        return;
                    }
                }
            }

            try
            {
                state = applicationDevice.CurrentJoystickState;
            }
            catch (InputException)
            {
                // The device should have been acquired during the Poll().
                // So something went quite wrong if Acquire() succeeded but
                // CurrentJoystickState still generated an error.
                return;
            }
            UpdateControl();
        }


        /// <summary>
        /// A clear high bit (0x80) means the button is not pressed. So driveCheck is true while
        /// button 0 is released, and joyStickCA is true while button 1 is released. Both flags are
        /// updated even when the joystick is not driving.
        /// </summary>
        private void UpdateControl()
        {
            // Get joystick buttons
            byte[] buttons = state.GetButtons();
            if ((buttons[0] & 0x80) == 0)
                driveCheck = true;
            else
                driveCheck = false;

            if ((buttons[1] & 0x80) == 0)
                joyStickCA = true;
            else
                joyStickCA = false;
            
            // Y is read as the gas axis and X as the steering axis.
            int gasLevel = state.Y;
            int SteerLevel = state.X;

            if (chkEnableJoystick.Checked == true)
            {
                RobotDrive(gasLevel, SteerLevel);
            }

        }

        /// <summary>
        /// Turns the stick position into wheel commands. It either drives the wheels directly by
        /// PWM, or, with the avoidance box checked, sends a one-point P2P goal toward the stick's
        /// direction.
        /// </summary>
        private void RobotDrive(int gasLevel, int SteerLevel)
        {

            // The axes are centred on 5000. Y is negated, so lower raw Y readings give a positive
            // joyY.
            int joyX = SteerLevel - 5000;
            int joyY = -(gasLevel - 5000);
            double LeftWheelCmd = 0.0;
            double RightWheelCmd = 0.0;

            // draw joystick position
            DrawJoystick(joyX, joyY);


            // calculate left and right wheel velocity
            if (chkJoyCADrive.Checked == false)
            {
                if (driveCheck)
                {
                    double PointLeng = Math.Sqrt(joyY * joyY + (double)joyX * joyX);
                    double CrossAngle = Math.Atan2(joyY, joyX);
                    double maxXY;
                    // maxXY is the distance from the centre to the edge of the square stick area
                    // along the stick's angle, so the edge of the square maps to 1000. At the
                    // centre, sin 0 makes maxXY infinite and speedRatio comes out 0.
                    if (Math.Abs(joyX) <= Math.Abs(joyY))
                        maxXY = Math.Abs(5000 / Math.Sin(CrossAngle));
                    else
                        maxXY = Math.Abs(5000 / Math.Cos(CrossAngle));


                    // Examples: straight forward (0, 5000) gives ratio 1000, and both wheels get
                    // 1000. Full right (5000, 0) gives left ≈ 333 and right ≈ -333, a spin. The
                    // corner (5000, 5000) gives ratio 1000, left ≈ 943 and right ≈ 471.
                    double speedRatio = PointLeng * 1000 / maxXY;

                    LeftWheelCmd = speedRatio * Math.Sin(CrossAngle) + speedRatio * Math.Cos(CrossAngle) / 3;
                    RightWheelCmd = speedRatio * Math.Sin(CrossAngle) - speedRatio * Math.Cos(CrossAngle) / 3;   
                }
                else
                {
                    LeftWheelCmd = RightWheelCmd = 0;
                }

                // Clamped to ±1000, then scaled by the throttle percentage.
                LeftWheelCmd = Math.Min(LeftWheelCmd, 1000);
                RightWheelCmd = Math.Min(RightWheelCmd, 1000);
                LeftWheelCmd = Math.Max(LeftWheelCmd, -1000);
                RightWheelCmd = Math.Max(RightWheelCmd, -1000);

                LeftWheelCmd *= throttle.Value / 100.0;
                RightWheelCmd *= throttle.Value / 100.0;

                // ±1000 maps to ±8384 PWM counts around a neutral of 16384.
                double WheelCmdLeft = (LeftWheelCmd / 1000) * 8384;
                double WheelCmdRight = (RightWheelCmd / 1000) * 8384;

                // Commands of 100 counts or less become neutral 16384, a dead band. Larger ones
                // have MINPWM added in their own direction. Left is subtracted from 16384 and
                // right is added, for the mirror-mounted wheels.
                if (Math.Abs(WheelCmdLeft) > 100)
                {
                    WheelCmdLeft = 16384 - robotInfo.MotorDir * (Math.Sign(WheelCmdLeft) * MINPWM  + WheelCmdLeft);
                }
                else
                {
                    WheelCmdLeft = 16384;
                }

                // Clamping to 0 to 32767 keeps the later cast to short within range.
                if (WheelCmdLeft > 32767)
                {
                    WheelCmdLeft = 32767;
                }
                else if (WheelCmdLeft < 0)
                {
                    WheelCmdLeft = 0;
                }

                if (Math.Abs(WheelCmdRight) > 100)
                {
                    WheelCmdRight = 16384 + robotInfo.MotorDir * (Math.Sign(WheelCmdRight) * MINPWM + WheelCmdRight);
                }
                else
                {
                    WheelCmdRight = 16384;
                }

                if (WheelCmdRight > 32767)
                {
                    WheelCmdRight = 32767;
                }
                else if (WheelCmdRight < 0)
                {
                    WheelCmdRight = 0;
                }

                lblLeftWheelJoystick.Text = WheelCmdLeft.ToString("0");
                lblRightWheelJoystick.Text = WheelCmdRight.ToString("0");
                motionControl.DcMotorPwmNonTimeCtrAll((short)WheelCmdLeft, (short)WheelCmdRight, NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);

            }
            else
            {
                // Stick forward becomes +X and stick left becomes +Y. The target lies one unit
                // from the robot's map position in that direction, in map axes rather than
                // relative to the robot's heading.
                double X = joyY;
                double Y = -joyX;
                double targetDir;
                targetDir = Math.Atan2(Y, X);


                PointSet joystickPS = new PointSet();
                PointSet.PointConfigTableRow pointConfig = (PointSet.PointConfigTableRow)joystickPS.PointConfigTable.NewRow();
                pointConfig.TargetX = double.Parse((robotPosition.robotX + Math.Cos(targetDir)).ToString("0.00"));
                pointConfig.TargetY = double.Parse((robotPosition.robotY + Math.Sin(targetDir)).ToString("0.00"));
                // TargetDir is the robot's current heading converted to degrees.
                pointConfig.TargetDir = double.Parse((robotPosition.robotDir * 180 / Math.PI).ToString("0.00"));
                // Speed is the stick's distance from the centre over 5000, so half forward gives
                // 0.5, then clamped between MINSPEED and MAXSPEED.
                pointConfig.ForwardSpeed = 1 * (Math.Sqrt(X * X + Y * Y) / 5000);

                pointConfig.ForwardSpeed = Math.Min(MAXSPEED, pointConfig.ForwardSpeed);
                pointConfig.ForwardSpeed = Math.Max(MINSPEED, pointConfig.ForwardSpeed);

                if (joyStickCA == true)
                    pointConfig.CAEnable = true;
                else
                    pointConfig.CAEnable = false;
                
                pointConfig.FinalPosture = false;
                pointConfig.Forgetable = true;
                pointConfig.MaxTurnSpeed = 35;
                pointConfig.NonStop = true;
                
                // Pulling the stick back sets ReverseDrive, so the robot backs toward the target.
                if (X < 0)
                    pointConfig.ReverseDrive = true;
                else
                    pointConfig.ReverseDrive = false;
                
                pointConfig.StopTime = 0;
                pointConfig.TargetTime = 200;
                pointConfig.TargetTolerance = 0.1;
                pointConfig.TargetDirTolerance = 15;
                joystickPS.PointConfigTable.AddPointConfigTableRow(pointConfig);

                // The grid shows the joystick's one-point set. pointSet itself is left unchanged,
                // and P2P Go rebinds the grid to it.
                BindingContext[dataGridViewPointConfig.DataSource].CancelCurrentEdit();
                dataGridViewPointConfig.DataSource = joystickPS.PointConfigTable;
                dataGridViewPointConfig.BindingContext = null;

                // A stick at rest sends no target, as the drive button held does.
                if (driveCheck == true && (X != 0 || Y != 0))
                {
                    // Each poll with the stick off centre and the drive button released sends
                    // point 0 afresh as a single-point task.
                    SendP2PGoCmd(0);
                    MultiPointsTask = false;
                }
                else
                {
                    // With the drive button held or the stick at rest, stop is sent only while a
                    // point is still being chased. This avoids resending it on every poll.
                    if ( robotP2PStatus != ElveVio.P2PSpeedDrive.PelveTro.P2PServiceStatus.P2POver )
                        SendP2PStopCmd();
                }

            }
        }
    }
}
