/*
 * Event handlers of the robot demo form: they read operator input from text boxes and turn it into
 * drive, servo, power and path commands, with many handlers falling back to a fixed value when
 * parsing fails and writing the value used back into the box. The power-source, charge and
 * output-switch handlers share one command byte, ChgCmd; each sets only its own bits and then
 * sends the whole byte. Charging is timed by tmrCharge, which powerControl_CustomSensorEvent
 * starts when the board reports charging, and which its own tick and several handlers stop. The
 * pointSet table, bound to the point grid, is filled from a path file or a map click and then read
 * row by row by btnP2PGo_Click and tmrControl_Tick. MapRatio, MapX0 and MapY0 set the map view
 * that map clicks are converted from.
 */
namespace ElveVio.SputnikDemo {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ElveVio.P2PSpeedDrive;
    using ElveVio.SensorMapBuilder;
    using System.IO;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Diagnostics;
    
    public partial class ElnoToForm : System.Windows.Forms.Form
    {
        #region Basic_Drive
        /// <summary>
        /// Toggles on the button's own text. "Go" sends the two parsed PWM values and switches the
        /// text to "Stop"; any other text sends ENCODERHALFRANGE to both sides and switches it
        /// back. Both values are parsed in one try block, so if either box fails, e.g. "500" and
        /// "abc", both sides fall back to ENCODERHALFRANGE, the same value the Stop branch sends.
        /// </summary>
        private void btnSetDrivePower_Click(object sender, System.EventArgs e)
        {
            if (btnSetDrivePower.Text == "Go")
            {
                short leftPWM, rightPWM;
                chkEnableJoystick.Checked = false;
                try
                {
                    leftPWM = short.Parse(txtLeftDrivePower.Text);
                    rightPWM = short.Parse(txtRightDrivePower.Text);
                }
                catch
                {
                    leftPWM = ENCODERHALFRANGE;
                    rightPWM = ENCODERHALFRANGE;
                }
                // The boxes are rewritten with the values actually sent, so after a fallback they
                // show ENCODERHALFRANGE instead of the text that failed to parse.
                txtRightDrivePower.Text = rightPWM.ToString();
                txtLeftDrivePower.Text = leftPWM.ToString();
                motionControl.DcMotorPwmNonTimeCtrAll(leftPWM,
                                                      rightPWM,
                                                      NOCONTROL,
                                                      NOCONTROL,
                                                      NOCONTROL,
                                                      NOCONTROL);
                btnSetDrivePower.Text = "Stop";
            }
            else
            {
                btnSetDrivePower.Text = "Go";
                motionControl.DcMotorPwmNonTimeCtrAll(ENCODERHALFRANGE, ENCODERHALFRANGE,
                                                      NOCONTROL,
                                                      NOCONTROL,
                                                      NOCONTROL,
                                                      NOCONTROL);
            }
        }
        /// <summary>
        /// Uses the same Go/Stop toggle as the power handler, but for velocity. A parse failure in
        /// either box sends 0 to both sides, and Stop also sends 0. A failed parse therefore acts
        /// like a stop, while the button still switches to "Stop".
        /// </summary>
        private void btnSetDriveSpeed_Click(object sender, System.EventArgs e)
        {
            if (btnSetDriveSpeed.Text == "Go")
            {
                short leftSpeed,rightSpeed;
                chkEnableJoystick.Checked = false;
                try
                {
                    leftSpeed = short.Parse(txtLeftSpeed.Text);
                    rightSpeed = short.Parse(txtRightSpeed.Text);
                }
                catch
                {
                    leftSpeed = 0;
                    rightSpeed = 0;
                }
                txtLeftSpeed.Text = leftSpeed.ToString();
                txtRightSpeed.Text = rightSpeed.ToString();
                motionControl.DcMotorVelocityNonTimeCtrAll(leftSpeed, rightSpeed,
                                                           NOCONTROL,
                                                           NOCONTROL,
                                                           NOCONTROL,
                                                           NOCONTROL);
                btnSetDriveSpeed.Text = "Stop";
            }
            else
            {
                btnSetDriveSpeed.Text = "Go";
                motionControl.DcMotorVelocityNonTimeCtrAll(0, 0, NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL);
            }
        }
        /// <summary>
        /// Turns the robot in place by a number of degrees. The angle gives an arc length for each
        /// wheel, and that arc is converted into encoder counts. The same signed count offset is
        /// then added to both wheels' current encoder positions, which are read from the labels. A
        /// bad angle becomes 0 and a bad power becomes 1000, and each box shows its fallback.
        /// </summary>
        private void btnRotateDegree_Click(object sender, System.EventArgs e)
        {
            chkEnableJoystick.Checked = false;
            double rotateDegree = 0;
            try
            {
                rotateDegree = Double.Parse(txtRotateDegree.Text);
            }
            catch
            {
                rotateDegree = 0.0;
                txtRotateDegree.Text = "0";
            }

            short rotatePower = 0;
            try
            {
                rotatePower = short.Parse(txtRotateDegreePower.Text);
            }
            catch
            {
                rotatePower = 1000;
                txtRotateDegreePower.Text = "1000";
            }

            // Each wheel travels an arc of WheelDis / 2 times the angle in radians. With WheelDis
            // 0.3 and 90 degrees that is 0.15 * π/2, about 0.236.
            double RotDis = robotInfo.WheelDis / 2 * (rotateDegree / 180 * Math.PI);
            // Arc length divided by wheel circumference gives wheel turns, and turns times
            // OneCircleCount gives counts. With WheelRadius 0.05 the circumference is about 0.314,
            // so 0.236 is 0.75 turns; with OneCircleCount 800 that is 600 counts. The int cast
            // drops any fraction toward zero, and a negative angle gives a negative count.
            int rotCodeCount = (int)((RotDis / (2.0 * Math.PI * robotInfo.WheelRadius)) * robotInfo.OneCircleCount);

            // The start position is parsed from the label text with no fallback, so the label must
            // hold an integer. A result below 0 is raised by ENCODERFULLRANGE and one above it is
            // lowered by it, once only. For example, a position of 100 with an offset of -300
            // gives -200, which becomes ENCODERFULLRANGE - 200.
            int leftMotorTurnTargetPosition = (int.Parse(lblLeftMotorEncoderPos.Text)) + robotInfo.MotorDir * rotCodeCount;
            if (leftMotorTurnTargetPosition < 0)
            {
                leftMotorTurnTargetPosition = ENCODERFULLRANGE + leftMotorTurnTargetPosition;
            }
            else if (leftMotorTurnTargetPosition > ENCODERFULLRANGE)
            {
                leftMotorTurnTargetPosition -= ENCODERFULLRANGE;
            }
            // The right wheel gets the same signed offset as the left, unlike
            // btnDriveDistance_Click, where the left offset is subtracted.
            int rightMotorTurnTargetPosition = int.Parse(lblRightMotorEncoderPos.Text) + robotInfo.MotorDir * rotCodeCount;
            if (rightMotorTurnTargetPosition < 0)
            {
                rightMotorTurnTargetPosition = ENCODERFULLRANGE + rightMotorTurnTargetPosition;
            }
            else if (rightMotorTurnTargetPosition > ENCODERFULLRANGE)
            {
                rightMotorTurnTargetPosition -= ENCODERFULLRANGE;
            }
            // Motor indices 0 and 1 get the same position-control PID settings before the position
            // command is issued.
            motionControl.SetDcMotorPositionControlPID(0, 1000, 5, 10000);
            motionControl.SetDcMotorPositionControlPID(1, 1000, 5, 10000);
            // The targets are cast to short after wrapping. The four unused channels get NOCONTROL,
            // the same value the other drive calls pass for them.
            motionControl.DcMotorPositionTimeCtrAll(
                                         (short)leftMotorTurnTargetPosition,
                                         (short)rightMotorTurnTargetPosition,
                                         NOCONTROL,
                                         NOCONTROL,
                                         NOCONTROL,
                                         NOCONTROL,
                                         rotatePower);

        }
        /// <summary>
        /// Drives a distance by moving both wheels' encoder targets by one count value. The count
        /// is distance divided by wheel circumference, times OneCircleCount. For example, 0.628
        /// with WheelRadius 0.05 is two turns, which is 1600 counts at OneCircleCount 800. A bad
        /// distance becomes 0 and a bad power becomes 1000, and the boxes show these fallbacks.
        /// </summary>
        private void btnDriveDistance_Click(object sender, System.EventArgs e)
        {
            double Distance = 1;
            short drivePower = 0;
            try
            {
                Distance = Double.Parse(txtDriveDistance.Text);
            }
            catch
            {
                Distance = 0.0;
                txtDriveDistance.Text = "0";
            }
            try
            {
                drivePower = short.Parse(txtDriveDistancePower.Text);
            }
            catch
            {
                drivePower = 1000;
                txtDriveDistancePower.Text = "1000";
            }

            
            int driveCodeCount = (int)((Distance / (2 * Math.PI * robotInfo.WheelRadius))*robotInfo.OneCircleCount);

            // The left target moves by minus MotorDir times the count and the right target by
            // plus, so the two wheels get opposite offsets. Each target is wrapped into range
            // once, as in the rotate handler.
            int leftMotorTurnTargetPosition = (int.Parse(lblLeftMotorEncoderPos.Text)) - robotInfo.MotorDir * driveCodeCount;
            if (leftMotorTurnTargetPosition < 0)
            {
                leftMotorTurnTargetPosition = ENCODERFULLRANGE + leftMotorTurnTargetPosition;
            }
            else if (leftMotorTurnTargetPosition > ENCODERFULLRANGE)
            {
                leftMotorTurnTargetPosition -= ENCODERFULLRANGE;
            }
            int rightMotorTurnTargetPosition = int.Parse(lblRightMotorEncoderPos.Text) + robotInfo.MotorDir * driveCodeCount;
            if (rightMotorTurnTargetPosition < 0)
            {
                rightMotorTurnTargetPosition = ENCODERFULLRANGE + rightMotorTurnTargetPosition;
            }
            else if (rightMotorTurnTargetPosition > ENCODERFULLRANGE)
            {
                rightMotorTurnTargetPosition -= ENCODERFULLRANGE;
            }

            motionControl.DcMotorPositionTimeCtrAll(
                                         (short)leftMotorTurnTargetPosition,
                                         (short)rightMotorTurnTargetPosition,
                                         NOCONTROL,
                                         NOCONTROL,
                                         NOCONTROL,
                                         NOCONTROL,
                                         drivePower);


        }

        #endregion        
        #region matery_mangme_Process



        #region matery_mangme
        private void chkPowerByDCIN_CheckedChanged(object sender, System.EventArgs e)
        {
            sendPowerPath();
        }
        /// <summary>
        /// Sets or clears the three power-source bits of ChgCmd from the checkboxes and sends the
        /// whole byte: 0x20 follows battery 1, 0x10 battery 2 and 0x08 the DC input. The other
        /// handlers that share ChgCmd change only their own bits, so every send also repeats the
        /// other groups' last settings. For example, ChgCmd 0x85 with battery 2 newly checked
        /// becomes 0x95.
        /// </summary>
        private void sendPowerPath()
        {
            if (chkPowerbyBattery1.Checked == true)
            {
                ChgCmd = ChgCmd | 0x20;
            }
            else
            {
                // Each clearing mask, such as 0xDF, drops one bit and also any bits above the low
                // eight, so the value fits a byte before the cast.
                ChgCmd = ChgCmd & 0xDF;
            }
            if (chkPowerByBattery2.Checked == true)
            {
                ChgCmd = ChgCmd | 0x10;
            }
            else
            {
                ChgCmd = ChgCmd & 0xEF;
            }
            if (chkPowerByDCIN.Checked == true)
            {
                ChgCmd = ChgCmd | 0x08;
            }
            else
            {
                ChgCmd = ChgCmd & 0xF7;
            }
            powerControl.SendCmdCHG((Byte)ChgCmd);
        }
        private void chkPowerByBattery2_CheckedChanged(object sender, System.EventArgs e)
        {
            sendPowerPath();
        }
        private void chkPowerbyBattery1_CheckedChanged(object sender, System.EventArgs e)
        {
            sendPowerPath();
        }
        private void chkChargeBattery2_CheckedChanged(object sender, System.EventArgs e)
        {
            sendChargePath();
        }
        private void chkChargeBattery1_CheckedChanged(object sender, System.EventArgs e)
        {
            sendChargePath();
        }
        /// <summary>
        /// Bit 0x80 follows the battery 1 charge box and 0x40 the battery 2 box. The other six bits
        /// keep their last values, and the full byte is sent.
        /// </summary>
        private void sendChargePath()
        {
            if (chkChargeBattery1.Checked == true)
                ChgCmd = ChgCmd | 0x80;
            else
                ChgCmd = ChgCmd & 0x7F;
            if (chkChargeBattery2.Checked == true)
                ChgCmd = ChgCmd | 0x40;
            else
                ChgCmd = ChgCmd & 0xBF;
            powerControl.SendCmdCHG((Byte)ChgCmd);
        }
        private void radioChannel1Off_CheckedChanged(object sender, System.EventArgs e)
        {
            sendPowerSwitchRequest();
        }
        private void radioChannel1On_CheckedChanged(object sender, System.EventArgs e)
        {
            sendPowerSwitchRequest();
        }
        private void radioChannel2On_CheckedChanged(object sender, System.EventArgs e)
        {
            sendPowerSwitchRequest();
        }
        private void radioChannel2Off_CheckedChanged(object sender, System.EventArgs e)
        {
            sendPowerSwitchRequest();
        }
        private void radioChannel3On_CheckedChanged(object sender, System.EventArgs e)
        {
            sendPowerSwitchRequest();
        }
        private void radioChannel3Off_CheckedChanged(object sender, System.EventArgs e)
        {
            sendPowerSwitchRequest();
        }
        /// <summary>
        /// Bits 0x01, 0x02 and 0x04 follow channels 1 to 3. Each pair is tested On first, then Off,
        /// so a channel with both buttons unchecked keeps its previous bit.
        /// </summary>
        private void sendPowerSwitchRequest()
        {
            if (radioChannel1On.Checked == true)
                ChgCmd = ChgCmd | 0x01;
            else if (radioChannel1Off.Checked == true)
                ChgCmd = ChgCmd & 0xFE;
            if (radioChannel2On.Checked == true)
                ChgCmd = ChgCmd | 0x02;
            else if (radioChannel2Off.Checked == true)
                ChgCmd = ChgCmd & 0xFD;
            if (radioChannel3On.Checked == true)
                ChgCmd = ChgCmd | 0x04;
            else if (radioChannel3Off.Checked == true)
                ChgCmd = ChgCmd & 0xFB;
            powerControl.SendCmdCHG((Byte)ChgCmd);
        }

        #endregion
        #region matery_mangme_process


        /// <summary>
        /// Runs on each CustomSensorEvent from powerControl. It reads the path and status values
        /// first, then the voltages, then the temperatures. A battery that reads too cold stops
        /// timed charging. It then updates the status labels and starts the charge timer if the
        /// board reports charging while the timer is off.
        /// </summary>
        private void powerControl_CustomSensorEvent(object sender, System.EventArgs e)
        {
            chgStatus = powerControl.GetCHGStatus();
            chgPath = powerControl.GetCHGPath();
            PowerPath = powerControl.GetPowerPath();
            // A reference reading of 0 leaves refVol at its previous value instead of dividing by
            // zero.
            if (powerControl.GetVolRef() != 0)
                refVol = 6142.5 / powerControl.GetVolRef();
            
            // Each raw reading is scaled as raw / 4095 * refVol * 8 and shown with two decimals. A
            // raw 2048 with refVol 2.5 gives about 10.0024, shown as "10.00V". Only the DC input
            // value is kept, in dcINVol.
            lblBattery1Vol.Text = ((double)powerControl.GetBat1Vol() / 4095 * refVol * 8).ToString("0.00") + "V";
            lblBattery2Vol.Text = ((double)powerControl.GetBat2Vol() / 4095 * refVol * 8).ToString("0.00") + "V";
            dcINVol = (double)powerControl.GetDCINVol() / 4095 * refVol * 8;
            lblDCINVol.Text = dcINVol.ToString("0.00") + "V";

            int bat1Temp;
            int bat2Temp;
            bat1Temp = powerControl.GetBat1Temp();
            bat2Temp = powerControl.GetBat2Temp();
            // The label turns red when the raw reading is below BatteryTemperatureLM or above
            // 3000, and returns to the normal color otherwise.
            if (bat1Temp < BatteryTemperatureLM || bat1Temp > 3000)
            {
                lblBattery1Temp.BackColor = Color.Red;
            }
            else
            {
                lblBattery1Temp.BackColor = SystemColors.InactiveCaptionText;
            }
            lblBattery1Temp.Text = bat1Temp.ToString();
            if (bat2Temp < BatteryTemperatureLM || bat2Temp > 3000)
            {
                lblBattery2Temp.BackColor = Color.Red;
            }
            else
            {
                lblBattery2Temp.BackColor = SystemColors.InactiveCaptionText;
            }
            lblBattery2Temp.Text = bat2Temp.ToString();
            // While the charge timer runs, either battery reading below BatteryTemperatureLM
            // clears both charge bits with mask 0x3F, sends the byte and stops the timer. The
            // charge checkboxes are left as they are.
            if ((bat1Temp < BatteryTemperatureLM || bat2Temp < BatteryTemperatureLM)
                 && tmrCharge.Enabled == true)
            {
                ChgCmd = ChgCmd & 0x3F;
                powerControl.SendCmdCHG((Byte)ChgCmd);
                tmrCharge.Enabled = false;
            }


            // In chgPath, 0x80 and 0x40 mark battery 1 and battery 2 as charging. In PowerPath,
            // 0x80, 0x40 and 0x20 mark battery 1, battery 2 and the DC input as in use. Charging
            // is tested before use, so a battery flagged in both shows "Charging".
            if ((chgPath & 0x80) != 0)
            {
                lblBattery1State.Text = "Charging";
            }
            else if ((PowerPath & 0x80) != 0)
            {
                lblBattery1State.Text = "Using";
            }
            else
                lblBattery1State.Text = "NotUsed";
            if ((chgPath & 0x40) != 0)
            {
                lblBattery2State.Text = "Charging";

            }
            else if ((PowerPath & 0x40) != 0)
            {
                lblBattery2State.Text = "Using";
            }
            else
                lblBattery2State.Text = "Not Used";
            if ((PowerPath & 0x20) != 0)
            {
                lblDCINState.Text = "Using";
            }
            else
                lblDCINState.Text = "NotUsed";
            // The count restarts at 0 only when the timer goes from off to on, so repeated events
            // during one charge keep the progress.
            if (tmrCharge.Enabled == false && ((chgPath & 0x80) != 0 || (chgPath & 0x40) != 0))
            {
                chargeCnt = 0;
                tmrCharge.Enabled = true;
            }
        }

        #endregion
        #region matery_charge

        /// <summary>
        /// Clears both charge boxes and lets sendChargePath send the byte with bits 0x80 and 0x40
        /// cleared, then stops the timer.
        /// </summary>
        private void btnStopCharge_Click(object sender, System.EventArgs e)
        {
            chkChargeBattery1.Checked = false;
            chkChargeBattery2.Checked = false;
            sendChargePath();
            tmrCharge.Enabled = false;
        }

        /// <summary>
        /// Counts ticks since charging began. It stops charging after SetChargeTimer ticks or when
        /// a battery is too cold. The progress bar is held at SetChargeTimer once the count passes
        /// it. The temperatures are parsed back from the labels that powerControl_CustomSensorEvent
        /// writes, so those labels must hold integers. With SetChargeTimer 600, the tick that
        /// brings the count to 600 clears the charge bits with 0x3F, sends them, resets the count
        /// and stops the timer.
        /// </summary>
        private void tmrCharge_Tick(object sender, System.EventArgs e)
        {
            chargeCnt++;
            if (chargeCnt <= SetChargeTimer)
                progressBarCharge.Value = chargeCnt;
            else
                progressBarCharge.Value = SetChargeTimer;
            if (Int32.Parse(lblBattery1Temp.Text) < BatteryTemperatureLM ||
                Int32.Parse(lblBattery2Temp.Text) < BatteryTemperatureLM ||
                chargeCnt == SetChargeTimer)
            {
                tmrCharge.Enabled = false;
                chargeCnt = 0;
                ChgCmd = ChgCmd & 0x3f;
                powerControl.SendCmdCHG((Byte)ChgCmd);
            }
        }
        #endregion

        #endregion
        #region motion_control_process


        /// <summary>
        /// Each joystick poll tick only calls GetData.
        /// </summary>
        private void tmrJoyStickPoll_Tick(object sender, System.EventArgs e)
        {
            GetData();
        }
        #region sensor_map_builder
        /// <summary>
        /// Copies X, Y and direction from robotPosition into robotMapPosition, then passes that
        /// with sensorData to the map builder, so the builder gets the pose as it stands at this
        /// tick.
        /// </summary>
        private void tmrSensorMapBuilder_Tick(object sender, System.EventArgs e)
        {
            //update mapBuilder
            robotMapPosition.robotX = robotPosition.robotX;
            robotMapPosition.robotY = robotPosition.robotY;
            robotMapPosition.robotDir = robotPosition.robotDir;
            sensorMapBuilder.UpdateSensorInfo(sensorData, robotMapPosition);

        }
        #endregion
        #endregion

        #region Robot Path Process
        /// <summary>
        /// Loads a path file chosen in the dialog into pointSet and redraws the path. A cancelled
        /// dialog changes nothing.
        /// </summary>
        private void btnOpenPathFile_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.Filter = "path XML Files (*.xml)|*.xml";
            openFileDialog1.Title = "Path XML Type File";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    txtOpenPathFile.Text = openFileDialog1.FileName;
                    // Clearing first keeps rows from a previous file out of the new path. Any read
                    // error is reported in a message box. The grid lets go of the table first: Mono's
                    // grid keeps a pending new row in an emptied table and then miscounts the rows read.
                    // The row it still adds after Enter in the last row is cancelled before each
                    // rebinding, or the rebound grid takes the last point for its new row. The cell
                    // goes to the new row first, which ends a new-row edit kept after a "*" row point.
                    dataGridViewPointConfig.CurrentCell = dataGridViewPointConfig.Rows[dataGridViewPointConfig.Rows.Count - 1].Cells[0];
                    BindingContext[dataGridViewPointConfig.DataSource].CancelCurrentEdit();
                    dataGridViewPointConfig.DataSource = null;
                    pointSet.Clear();
                    // ReadXml fills the emptied set, so the grid shows only the file's rows once
                    // it is bound again below.
                    pointSet.ReadXml(openFileDialog1.FileName);
                    dataGridViewPointConfig.DataSource = pointSet.PointConfigTable;
                    drawPath();
                }
                catch
                {
                    // The grid is bound again, as each later rebinding needs.
                    dataGridViewPointConfig.DataSource = pointSet.PointConfigTable;
                    MessageBox.Show("Error opening file", "File Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }
        #endregion
        #region map_event_process
        /// <summary>
        /// Applies a new map scale on Enter. For example, "abc" fails TryParse and then Parse
        /// throws, so MapRatio becomes 35. The map is redrawn even if it was already 35, and the
        /// box still shows "abc".
        /// </summary>
        private void txtMapRatio_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Character 13 is Enter. The map is only redrawn when the parsed value differs from
            // the current one, or when the text is no number and the fallback below is taken.
            if (e.KeyChar == 13)
            {
                double ratio;
                if (!Double.TryParse(txtMapRatio.Text, out ratio) || MapRatio != ratio)
                {
                    try
                    {
                        MapRatio = Double.Parse(txtMapRatio.Text);
                    }
                    catch
                    {
                        MapRatio = 35;
                    }
                    // Each map handler redraws the layers in the same order: map, robot, then
                    // path.
                    drawMap();
                    drawRobot();
                    drawPath();
                }
            }
        }

        /// <summary>
        /// Uses the same Enter logic as the ratio box, for the map's X origin. Text that is not an
        /// integer sets MapX0 to half the picture box width, e.g. 300 for a width of 600.
        /// </summary>
        private void txtMapX0_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                int mapX0;
                if (!Int32.TryParse(txtMapX0.Text, out mapX0) || MapX0 != mapX0)
                {
                    try
                    {
                        MapX0 = Int32.Parse(txtMapX0.Text);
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
        /// Same as the X origin, falling back to half the picture box height.
        /// </summary>
        private void txtMapY0_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                int mapY0;
                if (!Int32.TryParse(txtMapY0.Text, out mapY0) || MapY0 != mapY0)
                {
                    try
                    {
                        MapY0 = Int32.Parse(txtMapY0.Text);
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
        /// With the mouse-move box checked, a click on the map sets a single target point from the
        /// click position. The click's pixel offset from (MapX0, MapY0) is divided by HRes or VRes
        /// and scaled by 0.0254 and MapRatio. A click above or left of the origin gives positive
        /// values. No go command is sent here.
        /// </summary>
        private void pictureBoxMap_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (chkMousePointToMove.Checked == true)
            {

                // A mouse target replaces the whole point set with this single point. The grid
                // lets go of the table first, as when a path file is read.
                BindingContext[dataGridViewPointConfig.DataSource].CancelCurrentEdit();
                dataGridViewPointConfig.DataSource = null;
                pointSet.Clear();
                PointSet.PointConfigTableRow newPointConfig = (PointSet.PointConfigTableRow)pointSet.PointConfigTable.NewRow();
                double targetY = (MapY0 - e.Y) / VRes * 0.0254 * MapRatio;
                double targetX = (MapX0 - e.X) / HRes * 0.0254 * MapRatio;
                // Each value is rounded to two decimals by formatting with "0.00" and parsing
                // back, e.g. 0.926 is stored as 0.93. Both steps use the current culture, so the
                // text round-trips.
                newPointConfig.TargetX = Double.Parse(targetY.ToString("0.00"));
                newPointConfig.TargetY = Double.Parse(targetX.ToString("0.00"));
                // The remaining fields are the same for every point set by mouse: heading 0,
                // forward speed 0.3, tolerance 0.1, target time 200, and CAEnable and NonStop on.
                newPointConfig.TargetDir = 0;
                newPointConfig.ForwardSpeed = 0.3;
                newPointConfig.CAEnable = true;
                newPointConfig.FinalPosture = false;
                newPointConfig.Forgetable = true;
                newPointConfig.MaxTurnSpeed = 35;
                newPointConfig.NonStop = true;
                newPointConfig.ReverseDrive = false;
                newPointConfig.StopTime = 0;
                newPointConfig.TargetTime = 200;
                newPointConfig.TargetTolerance = 0.1d;
                newPointConfig.TargetDirTolerance = 15;
                pointSet.PointConfigTable.AddPointConfigTableRow(newPointConfig);
                dataGridViewPointConfig.DataSource = pointSet.PointConfigTable;
                // In Mono the grid binds again to the form's context here, which ends a new-row
                // edit kept after a point typed in the "*" row. In .NET this changes nothing.
                dataGridViewPointConfig.BindingContext = null;

                drawPath();
            }
        }

        #endregion
        #region P2P_Timer_Process
        /// <summary>
        /// In wander mode, wanderingNextPoint gives the next target and the control timer keeps
        /// calling it. For the other task types the point table is run from row 0.
        /// </summary>
        private void btnP2PGo_Click(object sender, System.EventArgs e)
        {
            if(_p2pTaskType == P2PTaskType.WanderTask)
            {
                wanderingNextPoint();
                tmrControl.Enabled = true;
            }
            else
            {
                // Starts at the first row. The control timer, which advances points, is only
                // enabled when there is more than one point. The grid shows the form's points
                // again after a wander or joystick point, less a new row that Mono's grid left
                // pending in them.
                BindingContext[pointSet.PointConfigTable].CancelCurrentEdit();
                dataGridViewPointConfig.DataSource = pointSet.PointConfigTable;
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
        /// Clears MultiPointsTask first, so a later control tick cannot advance points. It then
        /// sends the stop command, stops the timer and disables motors 0 and 1. Only the charge
        /// timer is stopped here: ChgCmd is not changed and no charge command is sent.
        /// </summary>
        private void btnP2PStop_Click(object sender, System.EventArgs e)
        {
            MultiPointsTask = false;
            SendP2PStopCmd();
            tmrControl.Enabled = false;
            motionControl.DisableDcMotor(0);
            motionControl.DisableDcMotor(1);
            tmrCharge.Enabled = false;
        }
        /// <summary>
        /// In wander mode each tick asks for the next wander point. Otherwise a tick acts only when
        /// the robot reports P2POver outside the charge station, and then a multi-point task sends
        /// its next row. After the last row, a patrol starts again at row 0, a plain P2P task sends
        /// stop and ends, and a charge task sends nothing. For example, with 3 rows the ticks send
        /// rows 1 and 2; the next finish makes the count 3, which a patrol resets to 0.
        /// </summary>
        private void tmrControl_Tick(object sender, System.EventArgs e)
        {
            if(_p2pTaskType == P2PTaskType.WanderTask)
            {
                //wandering go to next point
                wanderingNextPoint();
            }
            else if(robotP2PStatus == PelveTro.P2PServiceStatus.P2POver && InChargeStation == false)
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
                        if (_p2pTaskType != P2PTaskType.ChargeTask)// if non charge
                        {
                            if (_p2pTaskType == P2PTaskType.PatrolTask)
                            {
                                P2PTaskPointCnt = 0;
                                SendP2PGoCmd(P2PTaskPointCnt);
                            }
                            else
                            {
                                SendP2PStopCmd();
                                MultiPointsTask = false;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The task type follows the combo box text; any other text leaves _p2pTaskType unchanged.
        /// </summary>
        private void comboBoxP2PTask_SelectedIndexChanged(object sender, System.EventArgs e)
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
        
        #endregion

        #region P2P_Driver

        /// <summary>
        /// Each tick passes the current robotPosition and sendMapData to p2pDrive, then redraws the
        /// robot on the map.
        /// </summary>
        private void tmrP2PUpdate_Tick(object sender, System.EventArgs e)
        {
            p2pDrive.UpdateSensorMap_Position(robotPosition, sendMapData);
            drawRobot();
        }

        #endregion

        #region pointSetConfig_process
        private void dataGridViewPointConfig_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The edit goes into the table now: Mono's grid loses it when Enter moves onto its new row.
            BindingContext[dataGridViewPointConfig.DataSource].EndCurrentEdit();
            // The path is redrawn from the table, which now holds the edited value.
            drawPath();
        }
        #endregion

        #region Power_Managment_Process

        /// <summary>
        /// A value that is not a short is sent as 0, and the box is rewritten with the value sent.
        /// </summary>
        private void btnSetOutputIO_Click(object sender, System.EventArgs e)
        {
            short value = 0;
            try
            {
                value = short.Parse(txtOutputIO.Text);
            }
            catch
            {
                value = 0;
            }
            txtOutputIO.Text = value.ToString();
            motionControl.SetCustomDOUT(value);

        }


        #endregion
        #region strange_process
        /// <summary>
        /// Acts only while the button reads "PlayMusic". A cancelled dialog returns with the button
        /// unchanged. A chosen .wav file is passed to powerControl, and the button text becomes
        /// "StopMusic".
        /// </summary>
        private void btnPlayMusic_Click(object sender, System.EventArgs e)
        {
            if (btnPlayMusic.Text == "PlayMusic")
            {
                // The dialog starts in the current working directory.
                openFileDialog2.InitialDirectory = @".\";
                openFileDialog2.Filter = "wave Files (*.wav)|*.wav";
                openFileDialog2.Title = "Type File";
                if (openFileDialog2.ShowDialog() != DialogResult.OK)
                    return;
                txtMusicFilePath.Text = openFileDialog2.FileName;
                powerControl.PlayAudioFile(openFileDialog2.FileName);
                btnPlayMusic.Text = "StopMusic";
            }
        }

        private void btnSaveImage_Click(object sender, System.EventArgs e)
        {
            // The photo is saved as photo.bmp in the current working directory, under the same
            // name on every click.
            powerControl.SavePhotoAsBMP(Path.Combine(Environment.CurrentDirectory, "photo.bmp"));
        }
        #endregion
        #region servo_test

        /// <summary>
        /// Moves servo channel 1 to the bar's value over the time from txtServoTime. A time that is
        /// not a short becomes 1000 and is written back. The other scroll handlers do the same for
        /// channels 0, 5, 4 and 2.
        /// </summary>
        private void hScrollBarHeadPan_Scroll(object sender, ScrollEventArgs e)
        {
            short time = 0;
            try
            {
                time = short.Parse(txtServoTime.Text);
            }
            catch
            {
                time = 1000;
            }
            txtServoTime.Text = time.ToString();
            motionControl.ServoTimeCtr(1, (short)hScrollBarHeadPan.Value, time);
        }

        /// <summary>
        /// Channel 0 follows the head tilt bar.
        /// </summary>
        private void vScrollBarHeadTilt_Scroll(object sender, ScrollEventArgs e)
        {
            short time = 0;
            try
            {
                time = short.Parse(txtServoTime.Text);
            }
            catch
            {
                time = 1000;
            }
            txtServoTime.Text = time.ToString();
            motionControl.ServoTimeCtr(0, (short)vScrollBarHeadTilt.Value, time);
        }

        /// <summary>
        /// Channel 5 follows the eye pan bar.
        /// </summary>
        private void hScrollBarEyePan_Scroll(object sender, ScrollEventArgs e)
        {
            short time = 0;
            try
            {
                time = short.Parse(txtServoTime.Text);
            }
            catch
            {
                time = 1000;
            }
            txtServoTime.Text = time.ToString();
            motionControl.ServoTimeCtr(5, (short)hScrollBarEyePan.Value, time);
        }

        /// <summary>
        /// Channel 4 follows the eye tilt bar.
        /// </summary>
        private void vScrollBarEyeTilt_Scroll(object sender, ScrollEventArgs e)
        {
            short time = 0;
            try
            {
                time = short.Parse(txtServoTime.Text);
            }
            catch
            {
                time = 1000;
            }
            txtServoTime.Text = time.ToString();
            motionControl.ServoTimeCtr(4, (short)vScrollBarEyeTilt.Value, time);
        }

        /// <summary>
        /// Channel 2 follows the mouth bar.
        /// </summary>
        private void vScrollBarMouth_Scroll(object sender, ScrollEventArgs e)
        {
            short time = 0;
            try
            {
                time = short.Parse(txtServoTime.Text);
            }
            catch
            {
                time = 1000;
            }
            txtServoTime.Text = time.ToString();
            motionControl.ServoTimeCtr(2, (short)vScrollBarMouth.Value, time);
        }
        /// <summary>
        /// Setting Value from code raises ValueChanged, not Scroll, so these lines move the bars
        /// without sending per-servo commands; the single ServoTimeCtrAll call below moves the
        /// servos. Each Ini must lie between its bar's Minimum and Maximum, or setting Value
        /// throws.
        /// </summary>
        private void btnReset_Click(object sender, System.EventArgs e)
        {
            hScrollBarHeadPan.Value = servoConfigSet[1].Ini;
            vScrollBarHeadTilt.Value = servoConfigSet[0].Ini;
            vScrollBarMouth.Value = servoConfigSet[2].Ini;
            vScrollBarEyeTilt.Value = servoConfigSet[4].Ini;
            hScrollBarEyePan.Value = servoConfigSet[5].Ini;

            // Channel 3 is passed NOCONTROL, like the unused drive channels. All other servos go to
            // their Ini value over a time of 2000.
            motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini,
                                           servoConfigSet[1].Ini,
                                           servoConfigSet[2].Ini,
                                           NOCONTROL,
                                           servoConfigSet[4].Ini,
                                           servoConfigSet[5].Ini,
                                            2000);
        }
        /// <summary>
        /// Sends each used servo to its Ini position with the same call as btnReset_Click, then
        /// enables the demo timer with ServoDemoStep at 0. The scroll bars are not moved here.
        /// </summary>
        private void btnServoDemo_Click(object sender, System.EventArgs e)
        {
            ServoDemoStep = 0;
            motionControl.ServoTimeCtrAll(servoConfigSet[0].Ini,
                                           servoConfigSet[1].Ini,
                                           servoConfigSet[2].Ini,
                                           NOCONTROL,
                                           servoConfigSet[4].Ini,
                                           servoConfigSet[5].Ini,
                                            2000);
            tmrServoDemo.Enabled = true; 
        }
        #endregion
    }
}
