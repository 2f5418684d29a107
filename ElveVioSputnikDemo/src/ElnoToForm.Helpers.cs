/*
 * Draws the robot and places it over the map, sends point-to-point drive commands, tracks
 * per-motor heat and stuck protection, and converts raw IR readings to distances, all as part of
 * the demo form. drawRobot reads the shared robotPosition for heading and map placement.
 * wanderingNextPoint builds a one-row point table ahead of the robot, binds it to the grid and
 * calls SendP2PGoCmd(0), which reads that row back from the grid cells by column index. The
 * table's column order must therefore match the casts in SendP2PGoCmd. StuckHeatDetect updates
 * leftMotor and rightMotor fields that carry over between calls, then shows their protect flags on
 * labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElveVio.P2PSpeedDrive;

namespace ElveVio.SputnikDemo
{
    public partial class ElnoToForm : Form
    {
        private void drawRobot()
        {
            // A fresh bitmap the size of the robot picture box is drawn each call; width and
            // height below are one less so that half of them lands on a valid pixel index.
            Bitmap robotBitmap = new Bitmap(pictureBoxRobot.Width, pictureBoxRobot.Height);
            Graphics g = Graphics.FromImage(robotBitmap);

            int width = robotBitmap.Size.Width - 1;
            int height = robotBitmap.Size.Height - 1;
            g.Clear(System.Drawing.Color.Black);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            System.Drawing.Drawing2D.GraphicsPath dImage = new System.Drawing.Drawing2D.GraphicsPath();

            SolidBrush brush = new SolidBrush(Color.Blue);
            Pen pen = new Pen(brush);
            pen.Color = Color.Yellow;
            const int r = 10;

            g.FillEllipse(brush, width / 2 - r, height / 2 - r, 2 * r, 2 * r);
            // The heading line runs r+5 pixels from the centre, with x from -sin and y from -cos,
            // so a heading of 0 points up; for robotDir = π/2 the end is 15 pixels left of centre
            // at the same height.
            int x2 = (int)(width / 2 - (r + 5) * Math.Sin(robotPosition.robotDir));
            int y2 = (int)(height / 2 - (r + 5) * Math.Cos(robotPosition.robotDir));
            g.DrawLine(pen, width / 2, height / 2, x2, y2);

            g.Dispose();
            pen.Dispose();
            brush.Dispose();
            dImage.Dispose();
            // The old image is disposed before the new bitmap replaces it, so each redraw releases
            // the previous bitmap's GDI resources.
            if (pictureBoxRobot.Image != null)
                pictureBoxRobot.Image.Dispose();
            pictureBoxRobot.Image = robotBitmap;

            // The map axes are swapped: robotX moves the box vertically and robotY horizontally,
            // both measured down or left from the MapY0/MapX0 origin. The length is divided by
            // MapRatio and 0.0254 (metres per inch) and scaled by the axis resolution.
            int x = MapY0 - (int)(robotPosition.robotX / MapRatio * VRes / 0.0254);
            int y = MapX0 - (int)(robotPosition.robotY / MapRatio * HRes / 0.0254);
            // Each pixel offset is clamped to at least r and at most the map's width or height, so
            // the box's top-left corner never sits left of or above the map.
            y = (y < r) ? r : y; y = (y > pictureBoxMap.Width) ? pictureBoxMap.Width : y;
            x = (x < r) ? r : x; x = (x > pictureBoxMap.Height) ? pictureBoxMap.Height : x;
            pictureBoxRobot.Location = new System.Drawing.Point(pictureBoxMap.Location.X + y - r, pictureBoxMap.Location.Y + x - r);
        }

        private void wanderingNextPoint()
        {
            PointSet pointset = new PointSet();
            PointSet.PointConfigTableRow newPose;
            newPose = (PointSet.PointConfigTableRow)pointset.PointConfigTable.NewRow();
            // The target lies one unit ahead along the heading and is rounded to two decimals by
            // formatting and reparsing; for robotX 1.234 and robotDir 0, TargetX becomes 2.23.
            newPose.TargetX = double.Parse((robotPosition.robotX + Math.Cos(robotPosition.robotDir)).ToString("0.00"));
            newPose.TargetY = double.Parse((robotPosition.robotY + Math.Sin(robotPosition.robotDir)).ToString("0.00"));
            // TargetDir, MaxTurnSpeed and TargetDirTolerance are stored in degrees in the table;
            // SendP2PGoCmd converts them to radians.
            newPose.TargetDir = double.Parse((robotPosition.robotDir * 180 / Math.PI).ToString("0.00"));
            // The slider value is read as hundredths and clamped to [MINSPEED, MAXSPEED]; a slider
            // at 50 gives 0.5 if that lies within the limits.
            newPose.ForwardSpeed = trackBarWanderSpeed.Value / 100.0;
            newPose.ForwardSpeed = newPose.ForwardSpeed > MAXSPEED ? MAXSPEED : newPose.ForwardSpeed;
            newPose.ForwardSpeed = newPose.ForwardSpeed < MINSPEED ? MINSPEED : newPose.ForwardSpeed;
            newPose.CAEnable = true;
            newPose.FinalPosture = false;
            newPose.Forgetable = true;
            newPose.MaxTurnSpeed = 35;
            newPose.NonStop = true;
            newPose.ReverseDrive = false;
            newPose.StopTime = 0;
            newPose.TargetTime = 200;
            newPose.TargetTolerance = 0.1;
            newPose.TargetDirTolerance = 15;
            pointset.PointConfigTable.AddPointConfigTableRow(newPose);
            // Any pending edit on the current source is cancelled before the grid is rebound to
            // the new one-row table.
            BindingContext[dataGridViewPointConfig.DataSource].CancelCurrentEdit();
            dataGridViewPointConfig.DataSource = pointset.PointConfigTable;
            dataGridViewPointConfig.BindingContext = null;
            // Index 0 is the pose just added, since the new table holds only that row.
            SendP2PGoCmd(0);
        }

        private void SendP2PGoCmd(int index)
        {
            PelveTro.SetTargetPointRequest request = new PelveTro.SetTargetPointRequest();
            // If the row is the grid's new-row placeholder, the request is still sent, with its
            // fields left at their defaults.
            if (dataGridViewPointConfig.Rows[index] != null && !dataGridViewPointConfig.Rows[index].IsNewRow)
            {
                // Each cast unboxes a cell by column position, so every cell must hold exactly
                // that type (for example, column 3 an int), or the cast throws.
                request.TargetX = (double)dataGridViewPointConfig.Rows[index].Cells[0].Value;
                request.TargetY = (double)dataGridViewPointConfig.Rows[index].Cells[1].Value;
                request.TargetDir = (double)dataGridViewPointConfig.Rows[index].Cells[2].Value * Math.PI / 180;
                request.StopTime = (int)dataGridViewPointConfig.Rows[index].Cells[3].Value;
                request.ForwardSpeed = (double)dataGridViewPointConfig.Rows[index].Cells[4].Value;
                request.Forgetable = (bool)dataGridViewPointConfig.Rows[index].Cells[5].Value;
                request.NonStop = (bool)dataGridViewPointConfig.Rows[index].Cells[6].Value;
                request.FinalPosture = (bool)dataGridViewPointConfig.Rows[index].Cells[7].Value;
                request.TargetTime = (int)dataGridViewPointConfig.Rows[index].Cells[8].Value;
                request.TargetTolerance = (double)dataGridViewPointConfig.Rows[index].Cells[9].Value;
                request.MaxTurnSpeed = (double)dataGridViewPointConfig.Rows[index].Cells[10].Value * Math.PI / 180;
                request.CAEnable = (bool)dataGridViewPointConfig.Rows[index].Cells[11].Value;
                request.ReverseDrive = (bool)dataGridViewPointConfig.Rows[index].Cells[12].Value;
                request.TargetDirTolerance = (double)dataGridViewPointConfig.Rows[index].Cells[13].Value * Math.PI / 180;
            }
            // The target is set before the go command, and robotP2PStatus records the go state;
            // SendP2PStopCmd does not change that status.
            p2pDrive.SetTargetPosition(request);
            p2pDrive.SendP2PCmd(PelveTro.P2PCtrlCmd.P2PGo);
            robotP2PStatus = PelveTro.P2PServiceStatus.P2PGo;
        }

        private void SendP2PStopCmd()
        {
            p2pDrive.SendP2PCmd(PelveTro.P2PCtrlCmd.StopP2P);
        }

        private void StuckHeatDetect()
        {
            // The heat accumulator rises by 1.5 times the current above MotorHeatCurrentTH and
            // falls by 0.5 times the shortfall below it, never going under 0. With a threshold of
            // 2, a current of 3 adds 1.5 and a current of 1 removes 0.5.
            if (leftMotor.current > MotorHeatCurrentTH)
            {
                leftMotor.heatUpAcc += (leftMotor.current - MotorHeatCurrentTH) * 1.5;
            }
            else
            {
                leftMotor.heatUpAcc = (leftMotor.heatUpAcc - (MotorHeatCurrentTH - leftMotor.current) * 0.5) > 0 ? (leftMotor.heatUpAcc - (MotorHeatCurrentTH - leftMotor.current) * 0.5) : 0;
            }
            // When it reaches MotorHeatAccTH it is capped there and protection turns on;
            // protection turns off only once the accumulator has decayed back to exactly 0.
            if (leftMotor.heatUpAcc >= MotorHeatAccTH) { leftMotor.heatUpAcc = MotorHeatAccTH; leftMotor.heatUpProtect = true; }
            else if (leftMotor.heatUpProtect && leftMotor.heatUpAcc == 0) { leftMotor.heatUpProtect = false; }

            if (rightMotor.current > MotorHeatCurrentTH)
            {
                rightMotor.heatUpAcc += (rightMotor.current - MotorHeatCurrentTH) * 1.5;
            }
            else
            {
                rightMotor.heatUpAcc = (rightMotor.heatUpAcc - (MotorHeatCurrentTH - rightMotor.current) * 0.5) > 0 ? (rightMotor.heatUpAcc - (MotorHeatCurrentTH - rightMotor.current) * 0.5) : 0;
            }
            if (rightMotor.heatUpAcc >= MotorHeatAccTH) { rightMotor.heatUpAcc = MotorHeatAccTH; rightMotor.heatUpProtect = true; }
            else if (rightMotor.heatUpProtect && rightMotor.heatUpAcc == 0) { rightMotor.heatUpProtect = false; }

            // stuckSpeedRatio is a half-weight running average of |current| / (|encoderSpeed| +
            // 1); the +1 keeps a stalled wheel from dividing by zero. With a previous ratio of 2,
            // current 4 and speed 0, it becomes 3.
            leftMotor.stuckSpeedRatio = (leftMotor.stuckSpeedRatio * 0.5 + (Math.Abs(leftMotor.current / (Math.Abs(leftMotor.encoderSpeed) + 1))) * 0.5);
            rightMotor.stuckSpeedRatio = (rightMotor.stuckSpeedRatio * 0.5 + (Math.Abs(rightMotor.current / (Math.Abs(rightMotor.encoderSpeed) + 1))) * 0.5);

            // The stuck level steps up while the ratio exceeds StuckCurrentTH and steps down
            // otherwise. Above MaxStuckLevel it is set to 31, and below 1 it is set to 0.
            leftMotor.stuckLevel = (leftMotor.stuckSpeedRatio > StuckCurrentTH) ? leftMotor.stuckLevel + StuckLevelUpStep : leftMotor.stuckLevel - StuckLevelDownStep;
            rightMotor.stuckLevel = (rightMotor.stuckSpeedRatio > StuckCurrentTH) ? rightMotor.stuckLevel + StuckLevelUpStep : rightMotor.stuckLevel - StuckLevelDownStep;
            leftMotor.stuckLevel = (leftMotor.stuckLevel > MaxStuckLevel) ? 31 : leftMotor.stuckLevel;
            rightMotor.stuckLevel = (rightMotor.stuckLevel > MaxStuckLevel) ? 31 : rightMotor.stuckLevel;
            leftMotor.stuckLevel = (leftMotor.stuckLevel < 1) ? 0 : leftMotor.stuckLevel;
            rightMotor.stuckLevel = (rightMotor.stuckLevel < 1) ? 0 : rightMotor.stuckLevel;

            // Stuck protection turns on above StuckLevelTH and turns off only after the level
            // drops below StuckLevelResetTH, so it holds across the gap between the two
            // thresholds.
            if (leftMotor.stuckLevel > StuckLevelTH)
            {
                leftMotor.stuckProtect = true;
            }
            else if (leftMotor.stuckProtect && leftMotor.stuckLevel < StuckLevelResetTH)
            {
                leftMotor.stuckProtect = false;
            }

            if (rightMotor.stuckLevel > StuckLevelTH)
            {
                rightMotor.stuckProtect = true;
            }
            else if (rightMotor.stuckProtect && rightMotor.stuckLevel < StuckLevelResetTH)
            {
                rightMotor.stuckProtect = false;
            }

            lblLeftMotorHeatProtectState.Text = leftMotor.heatUpProtect.ToString();
            lblRightMotorHeatProtectState.Text = rightMotor.heatUpProtect.ToString();
            lblLeftMotorStuckState.Text = leftMotor.stuckProtect.ToString();
            lblRightMotorStuckState.Text = rightMotor.stuckProtect.ToString();
        }

        private double AD2Dis(short IRValue)
        {
            double IRDis = 0;
            double IRValueToDis = 0;
            // The raw count is scaled by 3.0/4028.0 and offset by 0.17, and 21.6 is divided by the
            // result; for a raw value of 1000, IRDis is about 37.58, giving 0.3758. Results above
            // 80 or below 0 (including infinity near a raw value of 228) return 0.81, results
            // between 0 and 10 return 0.09, and anything else is divided by 100.
            IRDis = 21.6 / ((IRValue * 3.0 / 4028.0) - 0.17);
            if (IRDis > 80 || IRDis < 0) IRValueToDis = 0.81;
            else if (IRDis < 10 && IRDis > 0) IRValueToDis = 0.09;
            else IRValueToDis = IRDis / 100;
            return IRValueToDis;
        }

        /// <summary>
        /// Clean up resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only on an explicit dispose, and the
            // base Form cleanup always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
