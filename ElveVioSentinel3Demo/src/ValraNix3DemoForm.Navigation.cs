/*
 * Draws the robot's control and navigation displays and applies drive commands and position
 * estimates for the form. Callbacks from other threads go through Invoke into UI-thread methods
 * that update labels, redraw PictureBox bitmaps and pass commands to motionControl or p2pDrive.
 * The shared pose robotPosition is advanced by encoderGps and overwritten by UpdatePositionUI
 * while chkStarGazer is checked. That pose is read by the map and robot drawings and sent to
 * p2pDrive with each sensor map. StuckHeatDetect sets the motor protection flags that ExeP2PCmd
 * checks, and drawMap must run before drawPath and drawRobot because it stores the HRes/VRes DPI
 * they use to place points.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.DirectX.DirectInput;
using ElveVio.SensorMapBuilder;
using ElveVio.P2PSpeedDrive;
using ElveVio.StarGazer;
using AxValraNixCONTROLLib;
using AxVITAMINDECODERLib;
using VITAMINDECODERLib;

namespace ElveVio.Sentinel_3Demo
{
    public partial class ValraNix3DemoForm : System.Windows.Forms.Form
    {
        //implement 
        #region UI update

        private void DrawJoystick(int x, int y)
        {

            // Redraws the joystick as a shaded ball on a new bitmap, with one arc for each axis
            // whose bulge shows how far and which way that axis is pushed.
            Bitmap memImg = new Bitmap(picJoystick.Width, picJoystick.Height);
            Graphics g = Graphics.FromImage(memImg);
            int sx = memImg.Width - 1;
            int sy = memImg.Height - 1;
            g.Clear(Color.Transparent);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddEllipse(0, 0, sx, sy);


            System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(path);

            // Putting the gradient centre a third of the way in from the top-left corner puts the
            // white highlight there, so the disc looks like a lit sphere.
            brush.CenterPoint = new PointF(sx / 3f, sy / 3f);
            brush.CenterColor = Color.White;
            brush.SurroundColors = new Color[] { Color.LightGray };

            g.FillPath(brush, path);


            g.DrawPath(Pens.Black, path);


            int width;

            //up-down display
            width = y * sy / 5000 / 2;
            // Integer scaling maps ±5000 to half the drawing height: with sy = 99, y = 5000 gives
            // 5000*99/5000/2 = 49. Small inputs truncate to zero, so y = 50 gives 4950/5000 = 0
            // and the straight centre line is drawn.
            if (width > 0)
            {
                // A positive value draws the top half of an ellipse (GDI+ angles run clockwise
                // from the right, so 180 to 360 is the top) across a band 2*width high around the
                // midline, so the arc bulges upward.
                g.DrawArc(Pens.Black, 0, sy / 2 - width, sx, 2 * width, 180, 180);
            }
            else if (width == 0)
            {
                g.DrawLine(Pens.Black, 0, sy / 2, sx, sy / 2);
            }
            else
            {
                // A negative width moves the band's top edge to sy/2 + width and uses -2*width as
                // its height, because the ellipse size must be positive. Angles 0 to 180 give the
                // bottom half, so the arc bulges downward.
                g.DrawArc(Pens.Black, 0, sy / 2 + width, sx, -2 * width, 0, 180);
            }


            //right-left display
            width = x * sx / 5000 / 2;
            // The horizontal axis uses the same scaling against the width sx.
            if (width > 0)
            {
                // A sweep from 270 through 180 degrees draws the right half, so positive x bulges
                // to the right. The negative branch below uses 90 to 270 for the left half.
                g.DrawArc(Pens.Black, sx / 2 - width, 0, 2 * width, sy, 270, 180);
            }
            else if (width == 0)
            {
                g.DrawLine(Pens.Black, sx / 2, 0, sx / 2, sy);
            }
            else
            {
                g.DrawArc(Pens.Black, sx / 2 + width, 0, -2 * width, sy, 90, 180);
            }

            // The previous image is disposed before the new bitmap replaces it, so a redraw does
            // not leave an old bitmap undisposed. The PictureBox then holds the new one.
            g.Dispose();
            brush.Dispose();
            path.Dispose();
            if (picJoystick.Image != null)
                picJoystick.Image.Dispose();
            picJoystick.Image = memImg;
        }

        /// <summary>
        /// Invoke runs ExeP2PCmd synchronously on the thread that owns the form, so the caller
        /// waits until the command is applied. Invoke throws if the form's window handle does not
        /// exist yet.
        /// </summary>
        private void UpdateP2PCmd(PelveTro.MotorControlCmd cmd)
        {

            UpdateP2PDriveCmdDelegate p2pcmd =
                    new UpdateP2PDriveCmdDelegate(ExeP2PCmd);
            this.Invoke(p2pcmd, cmd);//cross thread operation

        }

        private void ExeP2PCmd(PelveTro.MotorControlCmd cmd)
        {
            // TestVar is shown in degrees, so it is converted from radians.
            lblP2PTest.Text = (cmd.TestVar / Math.PI * 180).ToString("0.00");
            lblP2PStatus.Text = cmd.P2PDriveStatus.ToString();
            robotP2PStatus = cmd.P2PDriveStatus;
            // When the drive reports P2POver, both DC motors 0 and 1 are disabled and the
            // command's wheel values are not applied.
            if (robotP2PStatus == PelveTro.P2PServiceStatus.P2POver)
            {
                motionControl.DisableDcMotor(0);
                motionControl.DisableDcMotor(1);
            }
            else
            {
                //whether enable motor protect mode: stuck protection and heat protection
                if (checkBoxMotorProtect.Checked == true)
                {
                    // Heat protection wins over everything else. Both motors are disabled and the
                    // method returns before the command labels are written, so those labels keep
                    // their previous values.
                    if (leftMotor.heatUpProtect == true || rightMotor.heatUpProtect == true)
                    {
                        //disable motor operation
                        motionControl.DisableDcMotor(0);
                        motionControl.DisableDcMotor(1);
                        return;
                    }
                    // When either motor is flagged stuck, both wheel commands are negated so the
                    // robot drives the opposite way. This only happens while checkBoxMotorProtect
                    // is checked.
                    if (leftMotor.stuckProtect == true || rightMotor.stuckProtect == true)
                    {
                        //drive in inverse dir
                        cmd.LeftWheelCmd = -cmd.LeftWheelCmd;
                        cmd.RightWheelCmd = -cmd.RightWheelCmd;
                    }
                }

                lblP2PCmd.Text = cmd.P2PDriveMethod.ToString();
                lblLeftWheelCmd.Text = cmd.LeftWheelCmd.ToString();
                lblRightWheelCmd.Text = cmd.RightWheelCmd.ToString();
                // The motor calls below read their values back from these label texts with
                // short.Parse. So the labels must be written first, and wheel commands and RunTime
                // must print as whole numbers within short range or the parse throws. A drive
                // method other than speed or position control sends nothing.
                lblP2PCmdTime.Text = cmd.RunTime.ToString();
                //execute speed/p2p commad
                if (cmd.P2PDriveMethod == PelveTro.P2PDriveMethod.SpeedControl)
                    motionControl.DcMotorVelocityNonTimeCtrAll(short.Parse(lblLeftWheelCmd.Text),
                        short.Parse(lblRightWheelCmd.Text), NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL); 
                else if (cmd.P2PDriveMethod == PelveTro.P2PDriveMethod.PositionControl)
                    motionControl.DcMotorPositionTimeCtrAll(short.Parse(lblLeftWheelCmd.Text),
                    short.Parse(lblRightWheelCmd.Text), NOCONTROL, NOCONTROL, NOCONTROL, NOCONTROL, short.Parse(lblP2PCmdTime.Text));
            }

            
        }

        /// <summary>
        /// Same Invoke pattern as UpdateP2PCmd: UpdateMap runs on the UI thread and the caller
        /// waits for it.
        /// </summary>
        private void UpdateSensorMap(FenvaTro.SensorMapData mapData)
        {


            UpdateMapServiceDelegate mapdelegate =
                            new UpdateMapServiceDelegate(UpdateMap);
            this.Invoke(mapdelegate, mapData);//cross thread operation

        }

        private void UpdateMap(FenvaTro.SensorMapData data){
            // Draws the polar obstacle map, fills the sectors that have readings, marks the robot
            // with its heading, then forwards the map and the current pose to p2pDrive.
            Bitmap memImg = new Bitmap(picSensorMap.Width, picSensorMap.Height);
            Graphics g = Graphics.FromImage(memImg);
            int sx = memImg.Width-1;
            int sy = memImg.Height-1;

            g.Clear(Color.Black);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
	        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            
            path.AddEllipse(0,0, sx, sy);

            SolidBrush brush = new SolidBrush(Color.Green);
            Pen pen = new Pen(brush);
            pen.Color = Color.Yellow;


            // Each bin i whose value is not UNDEFINED_MAP fills a 10-degree wedge starting at
            // (len-i-1)*10+90. With 18 bins, i = 0 covers 260–270 (just left of straight up) and i
            // = 17 covers 90–100 (just past straight down), so the bins run counterclockwise on
            // screen.
            int len = data.Polar_Bin_Map.Length;
	        for(int i=0;i<len;i++){
		        if(data.Polar_Bin_Map[i]!=(int)(FenvaTro.MapInfoType.UNDEFINED_MAP))
		        {
	                g.FillPie(brush,0,0,sx,sy,(len-i-1)*10+90,10);
		        }
	        }

	        // A circle of radius 10 marks the robot. The red heading line, 15 pixels long, points
	        // straight up at robotDir = 0 and to the left at robotDir = π/2, because x subtracts
	        // the sine.
	        int radius = 10;
            g.DrawEllipse(pen,sx/2-radius,sy/2-radius,2*radius,2*radius);
            pen.Color = Color.Red;
            pen.Width = 2;

            int lineX = (int)(sx/2-(radius+5)*Math.Sin(robotPosition.robotDir));
            int lineY = (int)(sy/2-(radius+5)*Math.Cos(robotPosition.robotDir));
            g.DrawLine(pen,sx/2,sy/2,lineX,lineY);
	
            g.Dispose();
            pen.Dispose();
            brush.Dispose();
            path.Dispose();
            if (picSensorMap.Image != null)
                picSensorMap.Image.Dispose();
            picSensorMap.Image = memImg;


            //send sensor map to Drive only active in P2P Service enable
            sendMapData.Polar_Bin_Map = data.Polar_Bin_Map;
            sendMapData.Polar_Value_Map = data.Polar_Value_Map;

            // Each incoming map is sent together with robotPosition as it is at that moment, so
            // the drive pairs the map with the latest pose from encoderGps or StarGazer.
            p2pDrive.UpdateSensorMap_Position(robotPosition,sendMapData);
	
        }

        /// <summary>
        /// Same Invoke pattern, sending the StarGazer message to UpdatePositionUI on the UI thread.
        /// </summary>
        private void UpdateStarGazerData(SeldeVio.SeldeVioCommMsg msg)
        {

            UpdateStarGazerPosDelegate posdelegate =
                            new UpdateStarGazerPosDelegate(UpdatePositionUI);
            this.Invoke(posdelegate, msg);//cross thread operation			

            
            
        }

        private void UpdatePositionUI(SeldeVio.SeldeVioCommMsg message)
        {


            // Raw coordinates are scaled by 1/100, so a reading of 250 becomes 2.50.
            double gpsX = message.gpsX / 100.0;
	        double gpsY = message.gpsY / 100.0;

	        double gpsDir = 0.0;

	        //calculate robot direction angle base on ---mark sensor--
	        if(message.gpsDir>0)
		        gpsDir = 180.0 - message.gpsDir;
	        else
		        gpsDir = -(180.0+message.gpsDir);
	
	        gpsDir = gpsDir/180.0*Math.PI;

	
	        //2-dimension coordinate transfer with robot direction angle (transfer mark sensor reading to robot coordinator)
	         double tranGpsX =  STARGAZEROFFSETX*Math.Cos(gpsDir) - STARGAZEROFFSETY*Math.Sin(gpsDir) + gpsX;
	         double tranGpsY =  STARGAZEROFFSETX*Math.Sin(gpsDir) - 0.0*Math.Sin(gpsDir) + gpsY;


           //if StarGazer checkBox are check ,start star Gazer Position Calibration

             
             if(chkStarGazer.Checked==true){        
                // When chkStarGazer is checked, the transformed reading replaces the odometry
                // pose. encoderGps then continues integrating from this fix on its next call.
                robotPosition.robotX = tranGpsX;
                robotPosition.robotY = tranGpsY;
                robotPosition.robotDir = gpsDir;
                lblEncoderGPS.Text = "(  "+robotPosition.robotX.ToString("0.00")+
                                    ",  "+robotPosition.robotY.ToString("0.00")+
                                    ",  "+(robotPosition.robotDir*180.0/Math.PI).ToString("0.00")+"  )";
             }

            // The position labels are updated whether or not the fix is applied. lblStarGazerGPS
            // is built from these label texts, so it shows exactly the same rounded values.
            lblPositionX.Text = tranGpsX.ToString("0.00");
	        lblPositionY.Text = tranGpsY.ToString("0.00");
	        lblPositionDir.Text = (gpsDir*180/Math.PI).ToString("0.00");
	        lblMarkID.Text = message.markID.ToString();
	        lblStarGazerGPS.Text = "(  "+ lblPositionX.Text+", "
                                    + lblPositionY.Text+", "
                                    + lblPositionDir.Text+" )";

        }


        /// <summary>
        /// Same Invoke pattern, putting the service status text into lblStarGazerInfo on the UI
        /// thread.
        /// </summary>
        private void UpdateStarGazerState(string Msg)
        {
            UpdateStarGazerServiceDelegate servicedelegate =
                                new UpdateStarGazerServiceDelegate(UpdateStarGazerServiceUI);
            this.Invoke(servicedelegate, Msg);//cross thread operation
           
        }

        private void UpdateStarGazerServiceUI(string Msg)
        {
            lblStarGazerInfo.Text = Msg;
        }



        #endregion
        #region HH module
        private void encoderGps()
        {
            // Differential-drive dead reckoning: each call turns the encoder change since the last
            // call into wheel travel and updates robotPosition. While firstCal is true, the call
            // only records the counts and clears the flag, so no delta is computed against an
            // unset previous value.
            int encoderLeft = robotPosition.LeftWheelEncoderCnt;
            int encoderRight = robotPosition.RightWheelEncoderCnt;

            //move distance
            double DLS = 0;
            double DRS = 0;

            double DTHS = 0;
            double thetaS = 0;

            if (firstCal == false)
            {


                //Left Motor
                DLS = encoderLeft - preLeftWheelPos;
                // A jump larger than half the range is treated as the counter wrapping around.
                // With ENCODERFULLRANGE = 1000, a previous count of 990 and a new count of 5 give
                // a raw change of -985, which exceeds 500.5, so DLS = 1000 - 990 + 5 = 15.
                if (Math.Abs(DLS) > (ENCODERFULLRANGE + 1) / 2.0)
                {
                    if (encoderLeft < preLeftWheelPos)
                        DLS = ENCODERFULLRANGE - preLeftWheelPos + encoderLeft;
                    else
                        DLS = encoderLeft - preLeftWheelPos - ENCODERFULLRANGE;
                }
                preLeftWheelPos = encoderLeft;
                // Counts become a wheel angle in radians (divided by OneCircleCount and multiplied
                // by 2π), then an arc length through WheelRadius. The left wheel uses -MotorDir
                // and the right uses +MotorDir, so equal count changes on both wheels give
                // opposite signs.
                DLS = DLS / robotInfo.OneCircleCount * 2 * Math.PI;
                DLS = -robotInfo.MotorDir * DLS * robotInfo.WheelRadius;

                //Right Motor
                DRS = encoderRight - preRightWheelPos;
                if (Math.Abs(DRS) > (ENCODERFULLRANGE + 1) / 2.0)
                {
                    if (encoderRight < preRightWheelPos)
                        DRS = ENCODERFULLRANGE - preRightWheelPos + encoderRight;
                    else
                        DRS = encoderRight - preRightWheelPos - ENCODERFULLRANGE;
                }
                preRightWheelPos = encoderRight;
                DRS = DRS / robotInfo.OneCircleCount * 2 * Math.PI;
                DRS = robotInfo.MotorDir * DRS * robotInfo.WheelRadius;


                //Cal turn angle
                DTHS = (DRS - DLS) / robotInfo.WheelDis;

                //add direction with turn angle
                thetaS = Angle2PI(robotPosition.robotDir + DTHS);
                // The heading change is (DRS - DLS) / WheelDis. Angle2PI reduces the sum to less
                // than one full turn, then AnglePI folds it into [-π, π]. For example, 3.5π
                // becomes 1.5π and then -0.5π.
                thetaS = AnglePI(thetaS);
                robotPosition.robotDir = thetaS;

                // The position moves by the average of the two wheel distances along the heading
                // that was just updated.
                robotPosition.robotX = robotPosition.robotX + 0.5 * (DRS + DLS) * Math.Cos(robotPosition.robotDir);
                robotPosition.robotY = robotPosition.robotY + 0.5 * (DRS + DLS) * Math.Sin(robotPosition.robotDir);



                lblEncoderGPS.Text = "(  "+robotPosition.robotX.ToString("0.00")+
                                    ",  "+robotPosition.robotY.ToString("0.00")+
                                    ",  "+(robotPosition.robotDir*180.0/Math.PI).ToString("0.00")+"  )";

            }
            else
            {
                preLeftWheelPos = encoderLeft;
                preRightWheelPos = encoderRight;
                firstCal = false;
            }
        }

        private double Angle2PI(double tempAngle)
        {
            // temp counts whole turns in the magnitude, and the result keeps the input's sign. For
            // example, -7 rad gives temp = 1 and a result of -(7 - 2π) ≈ -0.717.
            int temp = (int)(Math.Abs(tempAngle) / (Math.PI * 2));

            temp = (Math.Abs(tempAngle) - temp * (Math.PI * 2) >= 0) ? temp : temp - 1;
            tempAngle = Math.Sign(tempAngle) * (Math.Abs(tempAngle) - temp * (Math.PI * 2));

            return tempAngle;
        }

        private double AnglePI(double tempAngle)
        {
            // Only one 2π shift is applied on each side, so the input must already lie within
            // three half-turns of zero. Angle2PI's output always does.
            if (tempAngle > Math.PI)
                tempAngle = tempAngle - Math.PI * 2;
            if (tempAngle < -Math.PI)
                tempAngle = tempAngle + Math.PI * 2;
            return tempAngle;
        }
        #endregion
        #region Gridview Manipulate
        private void drawMap()
        {
            // Draws the static background into BackgroundImage: a green grid every 10 pixels and a
            // 4-pixel red dot at (MapX0, MapY0) as the map origin. drawPath and drawRobot draw
            // over it using Image and a separate PictureBox.
            Bitmap memImg = new Bitmap(pictureBoxMap.Width, pictureBoxMap.Height);
            Graphics g = Graphics.FromImage(memImg);
            int sx = memImg.Width-1;
            int sy = memImg.Height-1;

            g.Clear(Color.Black);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
	        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();


            SolidBrush brush = new SolidBrush(Color.Green);
            Pen pen = new Pen(brush);
            pen.Color = Color.Green;

            //x square
	        for(int i=0;i<sx;i+=10){		
		        g.DrawLine(pen,i,0,i,sy);
	        }

            //y square
            for (int i = 0; i < sy; i += 10)
            {
                g.DrawLine(pen, 0, i, sx, i);
            }

	        // The DPI is stored here and used by drawPath and drawRobot. Dividing a length by
	        // MapRatio, then by 0.0254 (metres per inch), and multiplying by DPI gives pixels.
	        HRes = g.DpiX;
	        VRes = g.DpiY;

	        brush.Color = Color.Red;
	        g.FillEllipse(brush,MapX0,MapY0,2*2,2*2);

            g.Dispose();
            pen.Dispose();
            brush.Dispose();
            path.Dispose();
            if (pictureBoxMap.BackgroundImage != null)
                pictureBoxMap.BackgroundImage.Dispose();
            pictureBoxMap.BackgroundImage = memImg;

        }

        private void drawPath()
        {
            // Redraws the target points from the pointSet field as white dots on a transparent
            // bitmap, so the grid background shows through.
            Bitmap memImg = new Bitmap(pictureBoxMap.Width, pictureBoxMap.Height);
            Graphics g = Graphics.FromImage(memImg);
            int sx = memImg.Width - 1;
            int sy = memImg.Height - 1;

            g.Clear(Color.Transparent);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();


            SolidBrush brush = new SolidBrush(Color.White);
            Pen pen = new Pen(brush);
            pen.Color = Color.Green;

            int length = pointSet.PointConfigTable.Count;

            if (length >= 1)
            {
                for (int i = 0; i < length;i++ )
                {
                    PointSet.PointConfigTableRow row = (PointSet.PointConfigTableRow)pointSet.PointConfigTable.Rows[i];
                    double px = row.TargetX;
                    double py = row.TargetY;
                    // The axes are swapped and flipped: world X moves up the screen from MapY0 and
                    // world Y moves left from MapX0. With MapRatio 1 and 96 DPI, TargetX = 0.0254
                    // lands 96 pixels above the origin.
                    int circleY = MapY0 - (int)(px / MapRatio * VRes / 0.0254);
                    int circleX = MapX0 - (int)(py / MapRatio * HRes / 0.0254);
                    g.FillEllipse(brush, circleX - 2, circleY - 2, 2 * 2, 2 * 2);
                }
            }

            g.Dispose();
            pen.Dispose();
            brush.Dispose();
            path.Dispose();
            if (pictureBoxMap.Image != null)
                pictureBoxMap.Image.Dispose();
            pictureBoxMap.Image = memImg;

        }

        private void drawRobot()
        {
            // The robot icon is drawn in its own PictureBox, with the same heading-line convention
            // as the sensor map. That box is then moved over the map at the robot's pixel
            // position.
            Bitmap memImg = new Bitmap(pictureBoxRobot.Width, pictureBoxRobot.Height);
            Graphics g = Graphics.FromImage(memImg);
            int sx = memImg.Width - 1;
            int sy = memImg.Height - 1;

            g.Clear(Color.Black);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            SolidBrush brush = new SolidBrush(Color.Blue);
            Pen pen = new Pen(brush);
            pen.Color = Color.Yellow;


            int radius = 10;
            g.FillEllipse(brush, sx / 2 - radius, sy / 2 - radius, 2 * radius, 2 * radius);

            int lineX = (int)(sx / 2 - (radius + 5) * Math.Sin(robotPosition.robotDir));
            int lineY = (int)(sy / 2 - (radius + 5) * Math.Cos(robotPosition.robotDir));
            g.DrawLine(pen, sx / 2, sy / 2, lineX, lineY);

            g.Dispose();
            pen.Dispose();
            brush.Dispose();
            path.Dispose();
            if (pictureBoxRobot.Image != null)
                pictureBoxRobot.Image.Dispose();
            pictureBoxRobot.Image = memImg;

            int robotY = MapY0 - (int)(robotPosition.robotX / MapRatio * VRes / 0.0254);
            int robotX = MapX0 - (int)(robotPosition.robotY / MapRatio * HRes / 0.0254);

            // The position is clamped to between 10 and the map's width and height. Together with
            // the 10-pixel shift below, this keeps the icon's left and top edges from going past
            // the map's edges.
            if (robotX < 10)
                robotX = 10;
            if (robotX > pictureBoxMap.Width)
                robotX = pictureBoxMap.Width;

            if (robotY < 10)
                robotY = 10;
            if (robotY > pictureBoxMap.Height)
                robotY = pictureBoxMap.Height;

            pictureBoxRobot.Location = new Point(pictureBoxMap.Location.X + robotX - 10, pictureBoxMap.Location.Y + robotY - 10);

           
        }
        #endregion
        #region P2P func
        private void wanderingNextPoint()
        {
	        // This local pointSet hides the field of the same name, so the table that drawPath
	        // reads is not changed by wandering.
	        PointSet pointSet = new PointSet();

	        PointSet.PointConfigTableRow row = (PointSet.PointConfigTableRow)pointSet.PointConfigTable.NewRow();
	        // The target is one unit ahead along the current heading, using the same cos/sin
	        // convention as encoderGps. Converting to a string and back rounds it to two decimals,
	        // and TargetDir is stored in degrees.
	        row.TargetX = double.Parse((robotPosition.robotX + Math.Cos(robotPosition.robotDir)).ToString("0.00"));
	        row.TargetY = double.Parse((robotPosition.robotY + Math.Sin(robotPosition.robotDir)).ToString("0.00")); ;
	        row.TargetDir = double.Parse((robotPosition.robotDir*180/Math.PI).ToString("0.00"));
            // The trackbar value is divided by 100 and clamped to [MINSPEED, MAXSPEED]. The Max is
            // applied last, so MINSPEED wins if the two bounds cross.
            row.ForwardSpeed = trackBarWanderSpeed.Value / 100.0;
	        row.ForwardSpeed = Math.Min(MAXSPEED,row.ForwardSpeed);
	        row.ForwardSpeed = Math.Max(MINSPEED,row.ForwardSpeed);
	        row.CAEnable = true;
	        row.FinalPosture = false;
	        row.Forgetable = true;
	        row.MaxTurnSpeed = 35;
	        row.NonStop = true;
	        row.ReverseDrive = false;
	        row.StopTime = 0;
	        row.TargetTime = 200;
	        row.TargetTolerance = 0.1;
	        row.TargetDirTolerance = 15;

	        pointSet.PointConfigTable.AddPointConfigTableRow(row);

	        // Any pending grid edit on the old data source is cancelled before the grid is bound
	        // to the new one-row table. Row 0 of that table is then sent as the target.
	        BindingContext[dataGridViewPointConfig.DataSource].CancelCurrentEdit();
	        dataGridViewPointConfig.DataSource = pointSet.PointConfigTable;
	        dataGridViewPointConfig.BindingContext = null;

	        SendP2PGoCmd(0);
        }

        /// <summary>
        /// Builds the target from grid row index by column position 0 to 13. Each cell must hold
        /// exactly the boxed type being cast (double, int or bool), or the cast throws. Degree
        /// columns (direction, turn speed, direction tolerance) are converted to radians.
        /// </summary>
        private void SendP2PGoCmd(int index)
        {

            PelveTro.SetTargetPointRequest targetPoint = new PelveTro.SetTargetPointRequest();
            if (dataGridViewPointConfig.Rows[index] != null && !dataGridViewPointConfig.Rows[index].IsNewRow)
            {

                targetPoint.TargetX = (double)dataGridViewPointConfig.Rows[index].Cells[0].Value;
                targetPoint.TargetY = (double)dataGridViewPointConfig.Rows[index].Cells[1].Value;
                targetPoint.TargetDir = (double)dataGridViewPointConfig.Rows[index].Cells[2].Value * Math.PI / 180.0;
                targetPoint.StopTime = (int)dataGridViewPointConfig.Rows[index].Cells[3].Value;
                targetPoint.ForwardSpeed = (double)dataGridViewPointConfig.Rows[index].Cells[4].Value;
                targetPoint.Forgetable = (bool)dataGridViewPointConfig.Rows[index].Cells[5].Value;
                targetPoint.NonStop = (bool)dataGridViewPointConfig.Rows[index].Cells[6].Value;
                targetPoint.FinalPosture = (bool)dataGridViewPointConfig.Rows[index].Cells[7].Value;
                targetPoint.TargetTime = (int)dataGridViewPointConfig.Rows[index].Cells[8].Value;
                targetPoint.TargetTolerance = (double)dataGridViewPointConfig.Rows[index].Cells[9].Value;
                targetPoint.MaxTurnSpeed = (double)dataGridViewPointConfig.Rows[index].Cells[10].Value * Math.PI / 180.0;
                targetPoint.CAEnable = (bool)dataGridViewPointConfig.Rows[index].Cells[11].Value;
                targetPoint.ReverseDrive = (bool)dataGridViewPointConfig.Rows[index].Cells[12].Value;
                targetPoint.TargetDirTolerance = (double)dataGridViewPointConfig.Rows[index].Cells[13].Value * Math.PI / 180.0;
            }

            // If the row is the grid's new-row placeholder, the request still goes out with
            // default field values. The local status is set to P2PGo until ExeP2PCmd overwrites it
            // with what the drive reports.
            p2pDrive.SetTargetPosition(targetPoint);
            p2pDrive.SendP2PCmd(PelveTro.P2PCtrlCmd.P2PGo);
            robotP2PStatus = PelveTro.P2PServiceStatus.P2PGo;
        }

        private void SendP2PStopCmd()
        {
	        // Only the stop command is sent. robotP2PStatus is left as it is until the drive
	        // reports back through ExeP2PCmd.
	        p2pDrive.SendP2PCmd(PelveTro.P2PCtrlCmd.StopP2P);
        }
        #endregion
        #region motor state detect

        private void StuckHeatDetect()
        {
	        // Each motor has a heat accumulator. Current above MotorHeatCurrentTH adds 1.5 times
	        // the excess, and current at or below it removes half the shortfall, never going below
	        // 0. With a threshold of 10, a current of 14 adds 6 and a current of 6 removes 2.
	        if(leftMotor.current<=MotorHeatCurrentTH){
		        leftMotor.heatUpAcc = leftMotor.heatUpAcc - (MotorHeatCurrentTH-leftMotor.current)*0.5 > 0? leftMotor.heatUpAcc - (MotorHeatCurrentTH-leftMotor.current)*0.5:0;
	        }else{
                leftMotor.heatUpAcc += (leftMotor.current - MotorHeatCurrentTH) * 1.5;
            }
	        // At MotorHeatAccTH the accumulator is capped and protection turns on. Protection
	        // turns off only when the accumulator drains back to exactly 0, which gives hysteresis
	        // between the two states.
	        if(leftMotor.heatUpAcc >= MotorHeatAccTH){
		        leftMotor.heatUpAcc = MotorHeatAccTH;
                leftMotor.heatUpProtect = true;
	        }else if(leftMotor.heatUpProtect == true && leftMotor.heatUpAcc ==0){
		        //reset heat protection
                leftMotor.heatUpProtect = false;
	        }
        	
	        if(rightMotor.current <= MotorHeatCurrentTH){
                rightMotor.heatUpAcc = rightMotor.heatUpAcc - (MotorHeatCurrentTH - rightMotor.current) * 0.5 > 0 ? rightMotor.heatUpAcc - (MotorHeatCurrentTH - rightMotor.current) * 0.5 : 0;
	        }else{
                rightMotor.heatUpAcc += (rightMotor.current - MotorHeatCurrentTH) * 1.5;
            }
	        if(rightMotor.heatUpAcc >= MotorHeatAccTH){
                rightMotor.heatUpAcc = MotorHeatAccTH;
                rightMotor.heatUpProtect = true;
	        }else if(rightMotor.heatUpProtect == true && rightMotor.heatUpAcc ==0){
		        //reset heat protection
                rightMotor.heatUpProtect = false;
	        }

            ////////////////////////////
            //range stuck protection

             leftMotor.stuckSpeedRatio = 0.5 * leftMotor.stuckSpeedRatio 
                                + 0.5 * Math.Abs(leftMotor.current / (Math.Abs(leftMotor.encoderSpeed) + 1));
	        // The stuck ratio is a running average, half old value and half new sample, of
	        // |current| / (|encoderSpeed| + 1). The +1 prevents division by zero when the wheel
	        // stalls. A previous ratio of 4 and a sample with current 20 at speed 0 give 12.
	        rightMotor.stuckSpeedRatio = 0.5 * rightMotor.stuckSpeedRatio
                                + 0.5 * Math.Abs(rightMotor.current / (Math.Abs(rightMotor.encoderSpeed) + 1));
        	

	
	        // The stuck level steps up while the ratio is above StuckCurrentTH and down otherwise.
	        // It is then limited to between 0 and MaxStuckLevel + 1, and any value below 1 snaps
	        // to 0.
	        leftMotor.stuckLevel = (leftMotor.stuckSpeedRatio>StuckCurrentTH)? leftMotor.stuckLevel+StuckLevelUpStep:leftMotor.stuckLevel-StuckLevelDownStep;
	        rightMotor.stuckLevel = (rightMotor.stuckSpeedRatio>StuckCurrentTH)? rightMotor.stuckLevel+StuckLevelUpStep:rightMotor.stuckLevel-StuckLevelDownStep;

	        leftMotor.stuckLevel = (leftMotor.stuckLevel > MaxStuckLevel)? (MaxStuckLevel+1):leftMotor.stuckLevel;
	        rightMotor.stuckLevel = (rightMotor.stuckLevel > MaxStuckLevel)? (MaxStuckLevel+1):rightMotor.stuckLevel;
        	
	        leftMotor.stuckLevel = (leftMotor.stuckLevel < 1)?0:leftMotor.stuckLevel;
	        rightMotor.stuckLevel = (rightMotor.stuckLevel < 1)?0:rightMotor.stuckLevel;

	        // Stuck protection turns on above StuckLevelTH and turns off only below
	        // StuckLevelResetTH. Between the two, the flag keeps its last value.
	        if(leftMotor.stuckLevel > StuckLevelTH){
		        leftMotor.stuckProtect = true;
	        }else if(leftMotor.stuckProtect && leftMotor.stuckLevel < StuckLevelResetTH){
		        leftMotor.stuckProtect = false;
            }
	        if(rightMotor.stuckLevel > StuckLevelTH){
		        rightMotor.stuckProtect = true;
	        }else if(rightMotor.stuckProtect && rightMotor.stuckLevel < StuckLevelResetTH){
		        rightMotor.stuckProtect = false;
	        }
	
	
            //update UI
	        lblLeftMotorHeatProtectState.Text = leftMotor.heatUpProtect.ToString();
	        // These labels are for display only. ExeP2PCmd reads the flags themselves when the
	        // next command arrives.
	        lblRightMotorHeatProtectState.Text = rightMotor.heatUpProtect.ToString();
	        lblLeftMotorStuckState.Text = leftMotor.stuckProtect.ToString();
	        lblRightMotorStuckState.Text = rightMotor.stuckProtect.ToString();

        }

        private double AD2Dis(short IRValue)
        {
	        // Converts an IR reading with 21.6 / (IRValue*3/4028 - 0.17). For example, 1000 gives
	        // about 37.6, which is returned as 0.376.
	        double distance = 0.0;
	        double realDis = 0.0;

	        //convert IR value to distance 
	        distance = 21.6/((IRValue*3.0/4028.0) - 0.17);
	        // Results above 80 or negative, including a zero divisor that gives infinity, become
	        // 0.81, and results between 0 and 10 become 0.09. The other values, from 10 through
	        // 80, are divided by 100, so every output lies between 0.09 and 0.81.
	        if(distance > 80.0 ||distance < 0)
		        realDis = 0.81;
	        else if(distance<10 && distance >0)
		        realDis = 0.09;
	        else	
		        realDis = distance/100.0;

	        return realDis;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit Dispose, not
            // during finalization. The base class then disposes the form and its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
