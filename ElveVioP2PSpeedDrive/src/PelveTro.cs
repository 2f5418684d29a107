/*
 * Drives a two-wheeled robot to a target point. A one-shot 100 ms timer runs CtrlTimeEvent. Each
 * tick compares the latest posted pose with the target. With collision avoidance on, it may bend
 * the heading using a 36-sector polar map, and it turns heading and distance errors into left and
 * right wheel commands handed to a registered callback. Callers supply geometry, tuning, target,
 * pose and map through the setters, then drive it with SendP2PCmd. p2pServiceStatus links the two
 * sides: SendP2PCmd sets it, the tick advances it, and motorCmd's lock keeps a StopP2P from being
 * overwritten by a tick already running. Near the target the tick either stops, or turns to
 * TargetDir by position control, waits, and holds for StopTime before reporting P2POver.
 */
using System;
using System.Threading;
using System.Timers;

using Timer = System.Timers.Timer;


namespace ElveVio.P2PSpeedDrive
{
#region Simple Drive Services

    /// <summary>
    /// The setters and SendP2PCmd run on the caller's thread while CtrlTimeEvent runs on the
    /// timer's thread; only StopP2P coordinates with the tick, through motorCmd's lock.
    /// </summary>
    public class PelveTro
    {  
        //Public constants
        public const string ServiceType = "PelveTro";
        public const string Version = "1.01";
        public const string LastUpdated = "1-May-2008";
        public const string Author = "Northwind Labs";
        /// <summary>
        /// At 36 sectors each one spans 360 / 36 = 10 degrees, and sector 0 starts at -180 degrees.
        /// </summary>
        public const int MAPSECTIONNUM = 36;
        const int cSectionRange = 36;


        /// <summary>
        /// Target for one drive. The tick reads it every 100 ms and also changes it in place:
        /// Forgetable widens TargetTolerance, the final turn normalizes TargetDir, and P2PSkip
        /// zeroes StopTime. TargetTime is compared with a per-tick counter, so it is in ticks,
        /// while StopTime is multiplied by 10 to give ticks. With MaxTurnSpeed left at 0 the turn
        /// command is always 0.
        /// </summary>
        public class SetTargetPointRequest
        {
            public double TargetX;//meter
            public double TargetY;//meter
            public double TargetDir;//rad
            public int StopTime; //s
            public double ForwardSpeed;//m/s
            public bool Forgetable; //target point is forgetable
            public bool NonStop; //keep Non Stop
            public bool FinalPosture; //achieve final target position
            public int TargetTime;
            public double TargetTolerance; //meter
            public double MaxTurnSpeed;//rad
            public bool CAEnable; //CA enable
            public bool ReverseDrive;   //robot reverse drive
            public double TargetDirTolerance;//robot Direction tolerance

            public SetTargetPointRequest(){
                TargetX = 0.0;
                TargetY = 0.0;
                TargetDir = 0.0;
                StopTime = 0;
                ForwardSpeed = 0.0;
                Forgetable = false;
                NonStop = false;
                FinalPosture = false;
                TargetTime = 0;
                TargetTolerance = 0.0;
                MaxTurnSpeed = 0.0;
                CAEnable = false;
                ReverseDrive = false;
                TargetDirTolerance = 0.0;
            }
        }

        /// <summary>
        /// Pose posted by the caller. AnglePI wraps by one turn only, so robotDir should stay in
        /// [-pi, pi] for heading errors to come out in range. The encoder counts are read only by
        /// the final turn, which adds the turn amount to them to build absolute wheel targets.
        /// </summary>
        public class RobotPosition
        {
            public double robotX;//meter
            public double robotY; //meter
            public double robotDir; //rad
            public int LeftWheelEncoderCnt;//wheel encoder count
            public int RightWheelEncoderCnt;//wheel encoder count

            public RobotPosition(){
                robotX = 0;
                robotY = 0;
                robotDir = 0;
                LeftWheelEncoderCnt = 0;
                RightWheelEncoderCnt = 0;
            }           
        }
        
        public class SensorMapData
        {
            /// <summary>
            /// Obstacle weight per 10-degree sector from the map builder: 0 where the sector is
            /// clear, larger for more and nearer obstacles. Polar_Bin_Map marks sectors as occupied
            /// (non-zero, or 1 in the free-side scan) or free (0).
            /// </summary>
            public int[] Polar_Value_Map = new int[MAPSECTIONNUM];
            /// <summary>
            /// Index k covers headings from k*10-180 to k*10-170 degrees; both arrays need at least
            /// 36 entries, as the tick indexes 0..35.
            /// </summary>
            public int[] Polar_Bin_Map = new int[MAPSECTIONNUM];
            public SensorMapData() {
                for (int i = 0; i < MAPSECTIONNUM; i++) {
                    Polar_Bin_Map[i] = 0;
                    Polar_Value_Map[i] = 0;
                }
            }
        }

        /// <summary>
        /// Geometry for the wheel-speed conversion. The constructor runs after the field
        /// initializers, so a new RobotInfo has WheelRadius 0.0825, not 0.085. OneCircleCount is
        /// encoder counts per wheel turn, and MotorDir multiplies every wheel count, so -1 flips
        /// the sign of all commands.
        /// </summary>
        public class RobotInfo
        {
            public double WheelRadius = 0.085;//meter  
            public double WheelDis = 0.31; //meter 
            public int OneCircleCount = 800; //wheel encoder count
            public int MotorDir = 1;
            public RobotInfo(){
                WheelDis = 0.31;
                WheelRadius = 0.0825;
                OneCircleCount = 800;
                MotorDir = 1;
            }
        }

        /// <summary>
        /// SlowGain*100*distance scales speed near the target. With the default 0.05 that gain
        /// reaches 1 at 0.2 m, so farther out the drive is not slowed by distance. ToleranceStep is
        /// added to TargetTolerance each tick once a Forgetable target runs past TargetTime.
        /// MoveMoment is added to the arrival radius.
        /// </summary>
        public class P2PDriveParameter
        {
            public double ToleranceStep; //meter
            public double SlowGainTurnRatio;
            public double SlowGain;
            public double MinTurnSpeed;//rad
            public double MinForwardSpeed;//m/s
            public double MoveMoment;

            public P2PDriveParameter(){
                ToleranceStep = 0.01; //m
                SlowGainTurnRatio = 0.1;
                SlowGain = 0.05;
                // Floor for the gain that multiplies the heading error, not for the turn rate
                // itself.
                MinTurnSpeed = 0.3; //rad/s
                // Floor for the forward fraction speeddigree and, with collision avoidance, for
                // the size of the forward speed.
                MinForwardSpeed = 0.05; //m/s 
                MoveMoment = 0.0; //m 
            }
        }


        /// <summary>
        /// Distance2ObjectTH and MinOpenTH count 10-degree sectors. Distance2ObjectTH is how near
        /// an obstacle on either side may be before the heading is bent. MinOpenTH is the gap, left
        /// plus right, that must be exceeded to pass. CATH caps the obstacle weight used to slow
        /// the robot.
        /// </summary>
        public class P2PCAParameter
        {
            public int Distance2ObjectTH; //minimum distance to object
            public int MinOpenTH; //minimum sector width
            public int CATH; //sonar distance threshold
            public P2PCAParameter(){
                Distance2ObjectTH = 6;
                MinOpenTH = 4;
                CATH = 100;
            }
        }

       /// <summary>
       /// SendP2PCmd acts on these; Null, and any value it does not test, changes nothing.
       /// </summary>
       public enum P2PCtrlCmd : byte
       {
            Null = 0x00,    //NULL
            StopP2P = 0x01,     //Stop P2P
            SuspendP2P = 0x02,  //Suspend P2P
            ResumeP2P = 0x03,   //Resume P2P
            P2PGo = 0x04,       //P2P Go
            P2PSkip = 0x05      //P2P Skip
       }

       /// <summary>
       /// Ticks act only in states other than P2POver and P2PSuspend. P2PTurn and P2PWait keep the
       /// tick in its arrival branch whatever the distance.
       /// </summary>
       public enum P2PServiceStatus : byte
       {
            Null = 0x00,    // Null
            P2PGo,          //Point to point drive status
            P2POver,        //Stop P2P Drive  status
            P2PCAStuck,     //Robot Stuck
            P2PWait,        //Waiting at target point
            P2PTurn,        //Turning to final direction
            P2PSuspend,      //P2P Drive suspended
            P2PAntiStuck,    //Robot anti stuck
            P2PMotorHeatUp   //Robot Motor is too hot
       }

       /// <summary>
       /// With SpeedControl the wheel commands are encoder counts per second. With PositionControl
       /// they are absolute encoder targets, sent only for the final turn together with RunTime.
       /// </summary>
       public enum P2PDriveMethod : byte
       {
            SpeedControl = 0x00,
            PositionControl = 0x02
       }

       //Motor control command
       public class MotorControlCmd
       {
            public P2PDriveMethod P2PDriveMethod = P2PDriveMethod.SpeedControl;
            public P2PServiceStatus P2PDriveStatus = P2PServiceStatus.P2POver;
            public int LeftWheelCmd;
            public int RightWheelCmd;
            /// <summary>
            /// Set only for PositionControl commands, to 100 times setTurnTime.
            /// </summary>
            public int RunTime;
            /// <summary>
            /// Holds the latest heading error in radians from the path branch.
            /// </summary>
            public double TestVar;
        }

        /// <summary>
        /// All state is static, so every PelveTro instance shares one target, one position, one
        /// callback and one timer field. A second instance replaces mainTimer.
        /// </summary>
        static P2PDriveParameter p2pDriveParameter = new P2PDriveParameter();
        static P2PCAParameter p2pCAParameter = new P2PCAParameter();
        
        /// <summary>
        /// LockMotorCmd reads this under motorCmd's lock to learn whether a StopP2P has come in.
        /// </summary>
        static P2PServiceStatus p2pServiceStatus = P2PServiceStatus.P2POver;
        static RobotPosition robotPosition = new RobotPosition();
        static SensorMapData sensorMapData = new SensorMapData();
        static RobotInfo robotInfo = new RobotInfo();
        /// <summary>
        /// Holds only the latest instance's timer, and every tick restarts whatever timer is held
        /// here.
        /// </summary>
        static Timer mainTimer = null;
        /// <summary>
        /// Ticks spent driving a Forgetable target; only P2PGo resets it.
        /// </summary>
        static int p2pTimeCnt = 0;
        /// <summary>
        /// While true, ticks take the final branch and send only stop commands.
        /// </summary>
        static bool TaskOver = false;
        /// <summary>
        /// Changed with Interlocked because finalizers run on the runtime's finalizer thread.
        /// </summary>
        static int p2pInstanceCnt = 0;
        
        /// <summary>
        /// One command object serves every send and is also the lock. The callback always gets this
        /// same instance, so it must copy anything it keeps after the call, as the next send
        /// overwrites it.
        /// </summary>
        static MotorControlCmd motorCmd = new MotorControlCmd();

        /// <summary>
        /// Constructor that initiate periodic task
        /// </summary>        
        public PelveTro()
        {
            // The instances share one drive: the finalizer of the last one stops it, and a new
            // instance starts it again.
            Interlocked.Increment(ref p2pInstanceCnt);
            TaskOver = false;
            mainTimer = new Timer();
            mainTimer.Interval = 100;
            // One-shot: the tick restarts the timer at its end, so a timer's ticks run one after
            // another and a slow tick delays the next.
            mainTimer.AutoReset = false;
            mainTimer.Elapsed += new ElapsedEventHandler(CtrlTimeEvent);
            mainTimer.Start();
        }
        /// <summary>
        /// Deconstructor 
        /// </summary>        
        ~PelveTro() {
            // Finalizer: while another instance lives, the shared drive is left to it. The last one
            // clears the callback and sets TaskOver, so any tick that still fires sends nothing.
            // Once TaskOver is set, ticks take the final else branch, which sends nothing while the
            // callback is null.
            if (Interlocked.Decrement(ref p2pInstanceCnt) > 0)
                return;
            p2pDriveCmdCallback = null;
            TaskOver = true;
            if (mainTimer != null) {
                mainTimer.Dispose();
            }
        }
        
        /// <summary>
        /// Peridically timer event
        /// </summary>   
        public static void CtrlTimeEvent(object source, ElapsedEventArgs e)
        {
            // Local status of this tick; P2PCAStuck here stops the later steps from sending a
            // drive command.
            P2PServiceStatus TempStatus = P2PServiceStatus.P2POver;
            // Reused: the gap to the right in the avoidance search, and later the left wheel
            // target in the final turn.
            int Expansion = 0;
            double P2PDir = 0;
            double Robot_Dir = 0,TargetDir = 0;
            double Dir_Err = 0;
            // Turn gain; it starts at 4.0, is scaled down near the target and is floored at
            // MinTurnSpeed.
            double TempMaxSpeed = 4.0f;
            double DistanceAdjustgain = 0,speeddigree = 0;
            double leftwheelspeed = 0,rightwheelspeed = 0;
            double VForward = 0,Vturn = 0,V_ForwardMag = 0;
            double leftWheelCnt = 0, rightWheelCnt = 0;
            int Diagonal_Index = 0,R_CA_S = 0;
            int temp;
            if (TaskOver == false)
            {
                // Stopped, suspended or target-less drives do nothing this tick except restart the
                // timer.
                if (p2pServiceStatus != P2PServiceStatus.P2POver && p2pServiceStatus != P2PServiceStatus.P2PSuspend && _pointSet != null)
                {
                    // Straight-line distance in metres from the posted position; a target 3 m
                    // across and 4 m up gives 5.
                    double P2PDis = Math.Sqrt((_pointSet.TargetX - robotPosition.robotX) * (_pointSet.TargetX - robotPosition.robotX) + 
                                   (_pointSet.TargetY - robotPosition.robotY) * (_pointSet.TargetY - robotPosition.robotY));
                    // Drive toward the target when outside the arrival radius and not in the final
                    // turn or wait. With TargetTolerance 0.05 and MoveMoment 0 the radius is 0.05
                    // m.
                    if (P2PDis > (_pointSet.TargetTolerance + p2pDriveParameter.MoveMoment) && p2pServiceStatus != P2PServiceStatus.P2PTurn && p2pServiceStatus != P2PServiceStatus.P2PWait)
                    {
                        TempStatus = P2PServiceStatus.P2PGo;

                        if (_pointSet.Forgetable == true)
                        {
                            p2pTimeCnt++;

                            // Past TargetTime the tolerance grows every tick, so an unreachable
                            // target ends by counting as reached. With TargetTime 50 and
                            // ToleranceStep 0.01, by tick 60 the tolerance has widened by 0.10 m.
                            if (p2pTimeCnt > _pointSet.TargetTime)
                                _pointSet.TargetTolerance = _pointSet.TargetTolerance + p2pDriveParameter.ToleranceStep;//m
                        }
                            
                        //1.Calculate the desired direction
                        P2PDir = calP2PAngle(robotPosition.robotX, robotPosition.robotY, 
                                            _pointSet.TargetX, _pointSet.TargetY);//[-pi:pi]
                        // With collision avoidance on, P2PDir may be bent to a sector's heading
                        // before the error is taken.
                        if (_pointSet.CAEnable == true)
                        {
                            // Maps P2PDir in [-pi, pi] to a sector: -pi gives 0, 0 gives 18, and
                            // pi gives 36, which cycleindex turns into 0.
                            Diagonal_Index = (int)(MAPSECTIONNUM * (P2PDir + Math.PI) / (2.0 * Math.PI));
                            Diagonal_Index = cycleindex(Diagonal_Index);

                            // The direction to the target is blocked, so look for the nearest free
                            // sector on either side.
                            if (sensorMapData.Polar_Bin_Map[Diagonal_Index] != 0)
                            {
                                Expansion = MAPSECTIONNUM;
                                // Scans upward for up to 17 sectors. The check after the loop
                                // tells a free sector apart from the scan running out.
                                for (temp = 1; (sensorMapData.Polar_Bin_Map[cycleindex(Diagonal_Index + temp)] != 0) && (temp != MAPSECTIONNUM / 2 - 1); temp++) ;

                                if (sensorMapData.Polar_Bin_Map[cycleindex(Diagonal_Index + temp)] == 0)
                                {
                                    Expansion = temp;
                                }

                                for (temp = 1; (sensorMapData.Polar_Bin_Map[cycleindex(Diagonal_Index - temp)] != 0) && (temp != MAPSECTIONNUM / 2 - 1); temp++) ;

                                // The lower side wins only when strictly nearer, so a tie goes to
                                // the higher side.
                                if (sensorMapData.Polar_Bin_Map[cycleindex(Diagonal_Index - temp)] == 0 && (temp < Expansion))
                                {
                                    Expansion = -temp;
                                }

                                // No free sector within 17 on either side: stop the wheels and
                                // report stuck.
                                if (Expansion == MAPSECTIONNUM)
                                {
                                    TempStatus = P2PServiceStatus.P2PCAStuck;
                                    if (p2pDriveCmdCallback != null && LockMotorCmd())
                                    {
                                        motorCmd.LeftWheelCmd = 0;
                                        motorCmd.RightWheelCmd = 0;
                                        motorCmd.P2PDriveMethod = P2PDriveMethod.SpeedControl;
                                        motorCmd.P2PDriveStatus = P2PServiceStatus.P2PCAStuck;
                                        p2pServiceStatus = P2PServiceStatus.P2PCAStuck;
                                        Monitor.Exit(motorCmd);
                                        p2pDriveCmdCallback(motorCmd);
                                      
                                    }
                                }
                                else
                                {
                                    // From the free sector, count onward in the same direction to
                                    // the next sector marked 1; this measures the width of the
                                    // opening.
                                    for (temp = 1; (sensorMapData.Polar_Bin_Map[cycleindex(Diagonal_Index + Expansion + Math.Sign(Expansion) * temp)] != 1) && (temp < MAPSECTIONNUM); temp++) ;

                                    // A wide opening (12 or more) aims 6 sectors in; a narrower
                                    // one aims at its middle. Example: sector 18 is blocked and
                                    // Expansion is 2. If the next 1 is at sector 26, temp ends at
                                    // 6 and halves to 3, and sector 23 gives 23*10-180 = 50
                                    // degrees.
                                    if (temp > (MAPSECTIONNUM / 3 - 1))
                                    {
                                        temp = 6;
                                    }
                                    else
                                    {
                                        temp = temp / 2;
                                    }

                                    Diagonal_Index = cycleindex(Diagonal_Index + Expansion + Math.Sign(Expansion) * temp);
                                    // 360 / MAPSECTIONNUM is integer division, giving 10. The
                                    // chosen sector's lower edge in degrees becomes the new
                                    // heading.
                                    Robot_Dir = Diagonal_Index * (360 / MAPSECTIONNUM) - 180;
                                    P2PDir = Robot_Dir / 180 * Math.PI;
                                }
                            }
                            else
                            {
                                // The direction is free. Measure how far obstacles marked 1 lie on
                                // each side, up to 18 sectors; 36 means none was found.
                                Expansion = MAPSECTIONNUM;
                                R_CA_S = MAPSECTIONNUM;

                                for (temp = 1; (sensorMapData.Polar_Bin_Map[cycleindex(Diagonal_Index + temp)] != 1) && temp != (MAPSECTIONNUM / 2); temp++);

                                if (sensorMapData.Polar_Bin_Map[cycleindex(Diagonal_Index + temp)] == 1)
                                {
                                    Expansion = temp; //Right
                                }

                                for (temp = 1; (sensorMapData.Polar_Bin_Map[cycleindex(Diagonal_Index - temp)] != 1) && temp != (MAPSECTIONNUM / 2); temp++) ;

                                if (sensorMapData.Polar_Bin_Map[cycleindex(Diagonal_Index - temp)] == 1)
                                {
                                    R_CA_S = temp; //Left
                                }

                                if ((Expansion != MAPSECTIONNUM) || (R_CA_S != MAPSECTIONNUM))
                                {
                                    // Bend only when an obstacle lies within Distance2ObjectTH
                                    // sectors on at least one side; otherwise head straight for
                                    // the target.
                                    if ((Expansion <= p2pCAParameter.Distance2ObjectTH) | (R_CA_S <= p2pCAParameter.Distance2ObjectTH))
                                    {
                                        // The opening, Expansion + R_CA_S, must exceed MinOpenTH,
                                        // or the robot stops as stuck.
                                        if ((Expansion + R_CA_S) > (p2pCAParameter.MinOpenTH))
                                        {
                                            // A narrow opening aims at its middle. Expansion 3 and
                                            // R_CA_S 5 sum to 8, under 12, and (3-5)/2 = -1 moves
                                            // one sector down.
                                            if ((Expansion + R_CA_S) < (2 * p2pCAParameter.Distance2ObjectTH))
                                            {
                                                Robot_Dir = cycleindex(Diagonal_Index + (Expansion - R_CA_S) / 2) * (360 / MAPSECTIONNUM) - 180;
                                                P2PDir = Robot_Dir / 180 * Math.PI;
                                            }
                                            else
                                            {
                                                // A wide opening keeps Distance2ObjectTH sectors
                                                // from the nearer obstacle. Expansion 2 with nothing
                                                // found below (36) gives index + 2 - 6, four sectors
                                                // or 40 degrees down from the target direction.
                                                if (Expansion < R_CA_S)
                                                {
                                                    Robot_Dir = cycleindex(Diagonal_Index + Expansion - p2pCAParameter.Distance2ObjectTH) * (360 / MAPSECTIONNUM) - 180;
                                                }
                                                else
                                                {
                                                    Robot_Dir = cycleindex(Diagonal_Index - R_CA_S + p2pCAParameter.Distance2ObjectTH) * (360 / MAPSECTIONNUM) - 180;
                                                }
                                                P2PDir = Robot_Dir / 180 * Math.PI;
                                            }
                                        }
                                        else
                                        {
                                            TempStatus = P2PServiceStatus.P2PCAStuck;
                                            if (p2pDriveCmdCallback != null && LockMotorCmd())
                                            {
                                                motorCmd.LeftWheelCmd = 0;
                                                motorCmd.RightWheelCmd = 0;
                                                motorCmd.P2PDriveMethod = P2PDriveMethod.SpeedControl;
                                                motorCmd.P2PDriveStatus = P2PServiceStatus.P2PCAStuck;
                                                p2pServiceStatus = P2PServiceStatus.P2PCAStuck;
                                                Monitor.Exit(motorCmd);
                                                p2pDriveCmdCallback(motorCmd);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        //2.calculate Direction error
                        //Transform P2PDir to [-pi:pi]
                        P2PDir = AnglePI(P2PDir);
                        //Robot's Direction is [-pi:pi]
                        if (_pointSet.ReverseDrive == true)
                        {
                            // When reversing, the robot's back leads, so its heading is turned by
                            // pi. The error is negated below because the wheel signs are swapped
                            // as well.
                            Robot_Dir = robotPosition.robotDir - Math.PI;
                            Robot_Dir = AnglePI(Robot_Dir);
                        }
                        else
                        {
                            Robot_Dir = robotPosition.robotDir;
                        }
                        Dir_Err = P2PDir - Robot_Dir;//[-2pi:2pi]                        
                        // Wraps once into [-pi, pi]; for example 3.5 becomes 3.5 - 2pi, about
                        // -2.78.
                        Dir_Err = AnglePI(Dir_Err);
                        if (_pointSet.ReverseDrive == true)
                        {
                            Dir_Err = -Dir_Err;
                        }
                        motorCmd.TestVar = Dir_Err;
                        //3.adjust speed according to the error
                        if (Math.Abs(Dir_Err) > _pointSet.TargetDirTolerance)
                        {
                            // Far off heading, forward speed drops with the error:
                            // SlowGainTurnRatio 0.1 over an error of 0.5 rad gives 0.2 of
                            // ForwardSpeed.
                            speeddigree = p2pDriveParameter.SlowGainTurnRatio / Math.Abs(Dir_Err);
                            speeddigree = (speeddigree > 1.0) ? 1.0 : speeddigree;
                        }
                        else
                        {
                            // Within tolerance the turn gain is set to 0, but the floor below
                            // lifts it to MinTurnSpeed, so small errors are still corrected.
                            TempMaxSpeed = 0.0;
                            speeddigree = 1.0f;
                        }
                        // SlowGain 0.05 times 100 times 0.1 m gives 0.5. That halves the turn gain
                        // and, unless NonStop, the forward fraction.
                        DistanceAdjustgain = p2pDriveParameter.SlowGain * 100 * (Math.Abs(P2PDis));
                        TempMaxSpeed = (DistanceAdjustgain > 1)?TempMaxSpeed: (TempMaxSpeed * DistanceAdjustgain);

                        TempMaxSpeed = (TempMaxSpeed < p2pDriveParameter.MinTurnSpeed)?p2pDriveParameter.MinTurnSpeed:TempMaxSpeed;
                        if (!_pointSet.NonStop)
                        {
                            // NonStop targets are not slowed by distance.
                            speeddigree = (DistanceAdjustgain > 1)?speeddigree:(speeddigree * DistanceAdjustgain);
                        }

                        speeddigree = (speeddigree < p2pDriveParameter.MinForwardSpeed)?p2pDriveParameter.MinForwardSpeed:speeddigree;

                        Vturn = TempMaxSpeed * Dir_Err;
                        // The turn rate is proportional to the error and clipped to plus or minus
                        // MaxTurnSpeed. Gain 4 and error 0.2 rad ask for 0.8, which MaxTurnSpeed
                        // 0.5 clips to 0.5.
                        Vturn = (Math.Abs(Vturn) < _pointSet.MaxTurnSpeed)? Vturn: (_pointSet.MaxTurnSpeed * Math.Sign(Vturn));
                        V_ForwardMag = speeddigree * (_pointSet.ForwardSpeed);
                        if (_pointSet.CAEnable == true)
                        {
                            // Recomputed from the possibly bent P2PDir, so the slow-down uses the
                            // sector now being steered for.
                            Diagonal_Index = (int)(MAPSECTIONNUM * ((P2PDir + Math.PI) / (2.0 * Math.PI)));
                            Diagonal_Index = cycleindex(Diagonal_Index);
                            long R_CA_Value;
                            R_CA_Value = (sensorMapData.Polar_Value_Map[Diagonal_Index] < p2pCAParameter.CATH) ? sensorMapData.Polar_Value_Map[Diagonal_Index] : p2pCAParameter.CATH;
                            // Obstacle weights are capped at CATH, so the speed falls as the way
                            // ahead fills. For example, a weight of 40 with CATH 100 gives
                            // ForwardSpeed * 0.6, and a clear sector gives full ForwardSpeed.
                            double VR_CA = _pointSet.ForwardSpeed * (1.0 - (double)R_CA_Value / p2pCAParameter.CATH);

                            V_ForwardMag = speeddigree * VR_CA;

                            if (TempStatus != P2PServiceStatus.P2PCAStuck)
                            {
                                // Keeps at least MinForwardSpeed in the current sign unless stuck;
                                // a speed of exactly 0 stays 0, as its sign is 0.
                                V_ForwardMag = (Math.Abs(V_ForwardMag) < p2pDriveParameter.MinForwardSpeed) ? Math.Sign(V_ForwardMag)* p2pDriveParameter.MinForwardSpeed : V_ForwardMag;

                            }
                            else
                            {
                                V_ForwardMag = 0;
                                Vturn = 0;
                            }

                        }
                        //4.Convert to wheel speed
                        leftwheelspeed = (2.0 * V_ForwardMag - Vturn * robotInfo.WheelDis) / (2 * robotInfo.WheelRadius);
                        rightwheelspeed = (Vturn * robotInfo.WheelDis + 2.0 * V_ForwardMag) / (2 * robotInfo.WheelRadius);
                        //5. send out to robot
                        if (!_pointSet.ReverseDrive)
                        {
                            // The lines above give wheel rates in rad/s, as forward speed plus or
                            // minus Vturn*WheelDis/2, over WheelRadius. Times OneCircleCount /
                            // 2pi, truncated, that becomes counts per second. Example: 0.3 m/s
                            // straight on 0.0825 m wheels is 3.64 rad/s, and times 800 / 2pi about
                            // 463. So left is -463 and right 463 with MotorDir 1.
                            leftWheelCnt = -robotInfo.MotorDir * (int)(leftwheelspeed * robotInfo.OneCircleCount / (2.0 * Math.PI));
                            rightWheelCnt = robotInfo.MotorDir * (int)(rightwheelspeed * robotInfo.OneCircleCount / (2.0 * Math.PI));
                        }
                        else
                        {
                            // Reversing swaps which wheel is negated.
                            leftWheelCnt = robotInfo.MotorDir * (int)(leftwheelspeed * robotInfo.OneCircleCount / (2.0 * Math.PI));
                            rightWheelCnt = -robotInfo.MotorDir * (int)(rightwheelspeed * robotInfo.OneCircleCount / (2.0 * Math.PI));
                        }

                        // A stuck tick has sent its stop already and sends no drive command.
                        if (TempStatus != P2PServiceStatus.P2PCAStuck && p2pDriveCmdCallback != null && LockMotorCmd())
                        {
                            motorCmd.LeftWheelCmd = (int)leftWheelCnt;
                            motorCmd.RightWheelCmd = (int)rightWheelCnt;
                            motorCmd.P2PDriveMethod = P2PDriveMethod.SpeedControl;
                            motorCmd.P2PDriveStatus = P2PServiceStatus.P2PGo;
                            p2pServiceStatus = P2PServiceStatus.P2PGo;
                            Monitor.Exit(motorCmd);
                            p2pDriveCmdCallback(motorCmd);
                        }
                    }
                    else //reach the target point
                    {
                        // Unless NonStop, arrival either stops at once or, with FinalPosture,
                        // turns to TargetDir and waits.
                        if (_pointSet.NonStop == false)
                        {
                            if (_pointSet.FinalPosture == false)
                            {
                                if (p2pDriveCmdCallback != null)
                                {
                                     motorCmd.LeftWheelCmd = 0;
                                     motorCmd.RightWheelCmd = 0;
                                     motorCmd.P2PDriveMethod = P2PDriveMethod.SpeedControl;
                                     motorCmd.P2PDriveStatus = P2PServiceStatus.P2POver;
                                     p2pServiceStatus = P2PServiceStatus.P2POver;
                                     p2pDriveCmdCallback(motorCmd);
                                }
                            }
                            else
                            {
                                // Posture step, entered on the first tick at the point and again
                                // on the tick after each turn times out into P2PWait. It first
                                // sends a zero command that sets the status to P2PGo.
                                if (p2pServiceStatus != P2PServiceStatus.P2PTurn && blnTurnFinish == true)
                                {
                                    if (p2pDriveCmdCallback != null && LockMotorCmd())
                                    {
                                        motorCmd.LeftWheelCmd = 0;
                                        motorCmd.RightWheelCmd = 0;
                                        motorCmd.P2PDriveMethod = P2PDriveMethod.SpeedControl;
                                        motorCmd.P2PDriveStatus = P2PServiceStatus.P2PGo;
                                        p2pServiceStatus = P2PServiceStatus.P2PGo;
                                        Monitor.Exit(motorCmd);
                                        p2pDriveCmdCallback(motorCmd);
                                    }

                                    //move to target direction
                                    _pointSet.TargetDir = AnglePI(_pointSet.TargetDir);
                                    // The final heading is measured from robotDir alone, even when
                                    // ReverseDrive is set.
                                    Dir_Err = _pointSet.TargetDir - robotPosition.robotDir;
                                    Dir_Err = AnglePI(Dir_Err);

                                    if (Math.Abs(Dir_Err) > _pointSet.TargetDirTolerance)
                                    {
                                        TempStatus = P2PServiceStatus.P2PTurn;
                                        waitTurnCnt = 0;
                                        setTurnTime = 10;
                                        // Turn size in counts. Each wheel travels
                                        // Dir_Err*WheelDis/2; over WheelRadius that is wheel
                                        // radians, and times OneCircleCount/2pi, counts. For pi/2
                                        // with defaults: 0.2435 m / 0.0825 is about 2.95 rad,
                                        // about 375 counts. Both wheels get the same signed offset
                                        // from their own counts.
                                        Expansion = (int)(robotPosition.LeftWheelEncoderCnt + (robotInfo.MotorDir * robotInfo.OneCircleCount * Dir_Err * robotInfo.WheelDis / 2 / robotInfo.WheelRadius / (2 * Math.PI)));
                                        Expansion = Expansion % 32767;
                                        int rightWheelTarget = (int)(robotPosition.RightWheelEncoderCnt + (robotInfo.MotorDir * robotInfo.OneCircleCount * Dir_Err * robotInfo.WheelDis / 2 / robotInfo.WheelRadius / (2 * Math.PI)));
                                        rightWheelTarget = rightWheelTarget % 32767;
                                        int turnDistance = Math.Abs(Expansion - robotPosition.LeftWheelEncoderCnt);
                                        blnTurnFinish = false;
                                        _p2pWaitCnt = 0;
                                        // More than 400 counts allows 30 ticks instead of 10; the
                                        // 375-count example gets 10, so RunTime is 1000.
                                        if (Math.Abs(turnDistance) > 400)
                                            setTurnTime = 30;
                                        else
                                            setTurnTime = 10;
                                        waitTurnCnt = 0;

                                        // Targets stay within 0..32766: after % 32767 a negative
                                        // target gets 32767 added, so -100 becomes 32667.
                                        Expansion = Expansion > 32767 ? Expansion - 32767 : Expansion;
                                        Expansion = Expansion < 0 ? 32767 + Expansion : Expansion;
                                        rightWheelTarget = rightWheelTarget > 32767 ? rightWheelTarget - 32767 : rightWheelTarget;
                                        rightWheelTarget = rightWheelTarget < 0 ? 32767 + rightWheelTarget : rightWheelTarget;

                                        if (p2pDriveCmdCallback != null && LockMotorCmd())
                                        {
                                            motorCmd.LeftWheelCmd = Expansion;
                                            motorCmd.RightWheelCmd = rightWheelTarget;
                                            motorCmd.P2PDriveMethod = P2PDriveMethod.PositionControl;
                                            motorCmd.P2PDriveStatus = TempStatus;
                                            motorCmd.RunTime = setTurnTime * 100;
                                            p2pServiceStatus = P2PServiceStatus.P2PTurn;
                                            Monitor.Exit(motorCmd);
                                            p2pDriveCmdCallback(motorCmd);
                                        }
                                    }
                                    else
                                    {
                                        // Heading within tolerance: hold still and count StopTime
                                        // before ending.
                                        TempStatus = P2PServiceStatus.P2PWait;
                                        blnTurnFinish = true;

                                        // When the zero command above went out it left the status
                                        // P2PGo, so this P2PWait command follows it on the same
                                        // tick.
                                        if ((p2pServiceStatus != P2PServiceStatus.P2PWait) && (p2pDriveCmdCallback != null) && LockMotorCmd())
                                        {
                                                motorCmd.LeftWheelCmd = 0;
                                                motorCmd.RightWheelCmd = 0;
                                                motorCmd.P2PDriveMethod = P2PDriveMethod.SpeedControl;
                                                motorCmd.P2PDriveStatus = TempStatus;
                                                p2pServiceStatus = P2PServiceStatus.P2PWait;
                                                Monitor.Exit(motorCmd);
                                                p2pDriveCmdCallback(motorCmd);
                                        }

                                        if (_pointSet.StopTime > 0)
                                        {
                                            _p2pWaitCnt++;

                                            // StopTime is in seconds of 10 ticks each, so StopTime
                                            // 3 ends the drive on the 30th waiting tick; the
                                            // counter is pinned at that limit.
                                            if (_p2pWaitCnt >= (_pointSet.StopTime * 10))
                                            {
                                                _p2pWaitCnt = _pointSet.StopTime * 10;
                                                //send stop motor command, stop the robot
                                                if (p2pDriveCmdCallback != null)
                                                {
                                                    motorCmd.LeftWheelCmd = 0;
                                                    motorCmd.RightWheelCmd = 0;
                                                    motorCmd.P2PDriveMethod = P2PDriveMethod.SpeedControl;
                                                    motorCmd.P2PDriveStatus = P2PServiceStatus.P2POver;
                                                    p2pServiceStatus = P2PServiceStatus.P2POver;
                                                    p2pDriveCmdCallback(motorCmd);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (p2pDriveCmdCallback != null)
                                            {
                                                    motorCmd.LeftWheelCmd = 0;
                                                    motorCmd.RightWheelCmd = 0;
                                                    motorCmd.P2PDriveMethod = P2PDriveMethod.SpeedControl;
                                                    motorCmd.P2PDriveStatus = P2PServiceStatus.P2POver;
                                                    p2pServiceStatus = P2PServiceStatus.P2POver;
                                                    p2pDriveCmdCallback(motorCmd);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A turn is under way. The status stays P2PTurn, with no wheel
                                    // feedback, until waitTurnCnt reaches setTurnTime + 10: 20 or
                                    // 40 ticks, about 2 or 4 s. The P2PWait sent then routes the
                                    // next tick back through the posture step, which checks the
                                    // heading again.
                                    TempStatus = P2PServiceStatus.P2PTurn;
                                    blnTurnFinish = false;
                                    waitTurnCnt++;
                                    // The equality test relies on the count rising by one per tick
                                    // from 0.
                                    if (waitTurnCnt == setTurnTime + 10)
                                    {
                                        waitTurnCnt = 0;
                                        blnTurnFinish = true;
                                        TempStatus = P2PServiceStatus.P2PWait;

                                        if (p2pDriveCmdCallback != null && LockMotorCmd())
                                        {
                                            motorCmd.LeftWheelCmd = 0;
                                            motorCmd.RightWheelCmd = 0;
                                            motorCmd.P2PDriveMethod = P2PDriveMethod.SpeedControl;
                                            motorCmd.P2PDriveStatus = TempStatus;
                                            p2pServiceStatus = P2PServiceStatus.P2PWait;
                                            Monitor.Exit(motorCmd);
                                            p2pDriveCmdCallback(motorCmd);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // NonStop targets end the drive with a stop command as soon as they
                            // are reached.
                            TempStatus = P2PServiceStatus.P2POver;

                            if (p2pDriveCmdCallback != null)
                            {
                                motorCmd.LeftWheelCmd = 0;
                                motorCmd.RightWheelCmd = 0;
                                motorCmd.P2PDriveMethod = P2PDriveMethod.SpeedControl;
                                motorCmd.P2PDriveStatus = TempStatus;
                                p2pServiceStatus = P2PServiceStatus.P2POver;
                                p2pDriveCmdCallback(motorCmd);
                            }
                        }
                    }
                }
            }
            else
            {
                if (p2pDriveCmdCallback != null)
                {
                    motorCmd.LeftWheelCmd = 0;
                    motorCmd.RightWheelCmd = 0;
                    motorCmd.P2PDriveMethod = P2PDriveMethod.SpeedControl;
                    motorCmd.P2PDriveStatus = P2PServiceStatus.P2POver;
                    p2pServiceStatus = P2PServiceStatus.P2POver;
                    p2pDriveCmdCallback(motorCmd);
                }
            }
            // Runs on every path, so the 100 ms loop keeps going while stopped or suspended.
            mainTimer.Start();
        }

         /// <summary>
        /// Calculate the angle that could lead robot to move from one site to another site
        /// </summary>      
        static double calP2PAngle(double X1, double Y1,  double X2, double Y2)
        {
            // Quadrant-aware arctangent in [-pi, pi]. From (0,0) to (-1,1), dx < 0 and dy > 0 give
            // pi + atan(-1) = 3pi/4. When dx is 0 the sign of dy picks plus or minus pi/2, and the
            // same point gives -pi/2. dx < 0 with dy = 0 gives -pi.
            double OutAng = 0;
            if ((X2 - X1) != 0)
            {
                if ((X2 - X1) > 0) OutAng = Math.Atan((Y2 - Y1) / (X2 - X1));
                else
                    if ((Y2 - Y1) > 0) OutAng = (Math.PI) + Math.Atan((Y2 - Y1) / (X2 - X1));
                    else OutAng = Math.Atan((Y2 - Y1) / (X2 - X1)) - Math.PI;
            }
            else
                if ((Y2 - Y1) > 0) OutAng = (Math.PI / 2.0);
                else OutAng = -(Math.PI / 2.0);
            return OutAng;
        }
        /// <summary>
        /// Wraps a sector index into 0..35: 37 gives 1 and -1 gives 35. Only one 36 is added to a
        /// negative index, so the result is in range for inputs from -36 up.
        /// </summary>
        static int cycleindex(int Index)
        {
            int OutValue = 0;
            if (Index >= 0)
            {
                OutValue = Index % MAPSECTIONNUM;
            }
            else
                OutValue = (Index + MAPSECTIONNUM) % MAPSECTIONNUM;
            return OutValue;
        }
        /// <summary>
        /// Locks motorCmd for a tick's command unless StopP2P has come in since the tick began.
        /// The tick unlocks it before calling back, as the callback may wait for the thread that
        /// sends StopP2P.
        /// </summary>
        static bool LockMotorCmd()
        {
            // On true the caller holds the lock and must call Monitor.Exit before calling back.
            Monitor.Enter(motorCmd);
            if (p2pServiceStatus != P2PServiceStatus.P2POver)
                return true;
            Monitor.Exit(motorCmd);
            return false;
        }
        /// <summary>
        /// Shifts by at most one turn, so only inputs within (-3pi, 3pi) land in [-pi, pi]; for
        /// example -4 becomes about 2.28.
        /// </summary>
        static double AnglePI(double adeltaAngle)
        {
            if (adeltaAngle > Math.PI)
            {
                adeltaAngle = adeltaAngle - 2.0 * Math.PI;
            }
            else if (adeltaAngle < -Math.PI)
            {
                adeltaAngle = adeltaAngle + 2.0 * Math.PI;
            }
            return adeltaAngle;
        }
        
        /// <summary>
        /// <para>Set the callback function for P2P drive command interface</para>
        /// <para>If you want to use this service, you must call this function first.</para>
        /// </summary>
        public void RegisterP2PDriveCmdCallback(ElveVio_P2PDrive_Command_CALLBACK_FUNC func)
        {
            // A null func is ignored, so DeregisterP2PDriveCmdCallback is the way to clear it.
            if (func != null)
            {
                p2pDriveCmdCallback = func;
            }
         }

        /// <summary>
        /// Cancel low level motor command. 
        /// </summary>
        public void DeregisterP2PDriveCmdCallback()
        {
            // Ticks test the callback before each send and send nothing while it is null.
            p2pDriveCmdCallback = null;
        }

        public delegate void ElveVio_P2PDrive_Command_CALLBACK_FUNC(MotorControlCmd cmd);

        public bool SetRobotInfo(RobotInfo data)
        {
            // Stores the caller's object itself, so later changes to it reach the next tick. It
            // always returns true.
            robotInfo = data;
            return true;
        }
        public bool UpdateSensorMap_Position(RobotPosition posData, SensorMapData sensorMap)
        {
            // Pose and map are replaced together, and the next tick reads both.
            sensorMapData = sensorMap;
            robotPosition = posData;
            return true;
        }

        static ElveVio_P2PDrive_Command_CALLBACK_FUNC p2pDriveCmdCallback = null;
        static SetTargetPointRequest _pointSet = new SetTargetPointRequest();
        static int _p2pWaitCnt = 0;
        static int waitTurnCnt = 0;
        static int setTurnTime = 10;
        static bool blnTurnFinish = true;

        /// <summary>     
        ///<para> Set the target point</para>
        ///</summary>      
        public bool SetTargetPosition(SetTargetPointRequest request)
        {
            // Takes effect on the next tick, even mid-drive, without resetting counters; only
            // P2PGo resets them. The tick edits this object in place.
            _pointSet = request;
            return true;
        }    

        /// <summary>
        /// Set Robot point to point drive parameter
        /// </summary>      
        public bool SetP2PDriveParameter(P2PDriveParameter request)
        {
            // Replaces the tuning read on every tick.
            p2pDriveParameter = request;
            return true;
        }

        /// <summary>
        /// Set Robot point to point drive parameter for collison avoidance mode
        /// </summary>      
        public bool SetP2PCAParameter(P2PCAParameter request)
        {
            // Replaces the avoidance thresholds, used only when CAEnable is set.
            p2pCAParameter = request;
            return true;
        }

        /// <summary>
        /// <para>Send P2P command to robot</para>
        /// <para>Support the following command</para>
        /// <para>P2PCtrlCmd.P2PGo:            Start P2P Drive</para>
        /// <para>P2PCtrlCmd.ResumeP2P:        Resume P2P Drive</para>
        /// <para>P2PCtrlCmd.StopP2P:          Stop P2P Drive</para>
        /// <para>P2PCtrlCmd.SuspendP2P:       Suspend P2P Drive</para>
        /// <para>P2PCtrlCmd.P2PSkip:          Check reached point</para>
        /// <para>P2PCtrlCmd.Null:             Null command</para>
        /// </summary>      
        public bool SendP2PCmd(P2PCtrlCmd cmd)
        {
            // P2PGo clears the Forgetable and wait counters and marks no turn pending, so the next
            // tick drives to the target in _pointSet.
            if (cmd == P2PCtrlCmd.P2PGo)
            {
                p2pServiceStatus = P2PServiceStatus.P2PGo;
                blnTurnFinish = true;
                p2pTimeCnt = 0;
                _p2pWaitCnt = 0;
            }
            else if (cmd == P2PCtrlCmd.StopP2P) {
                // Set under motorCmd's lock, so a tick that has not yet written its command sends
                // none and cannot undo the stop.
                lock (motorCmd)
                    p2pServiceStatus = P2PServiceStatus.P2POver;
                // The zero command is built after the lock is released and sent on the caller's
                // thread, so this callback may run while a tick's callback is still running.
                motorCmd.LeftWheelCmd = 0;
                motorCmd.RightWheelCmd = 0;
                motorCmd.P2PDriveMethod = P2PDriveMethod.SpeedControl;
                motorCmd.P2PDriveStatus = P2PServiceStatus.P2POver;
                p2pServiceStatus = P2PServiceStatus.P2POver;
                if (p2pDriveCmdCallback != null)
                    p2pDriveCmdCallback(motorCmd);

            }
            else if (cmd == P2PCtrlCmd.P2PSkip)
            {
                // With StopTime zeroed, the next waiting tick ends the drive; during a turn it
                // takes effect once the turn's wait is over.
                if (_pointSet != null)
                    _pointSet.StopTime = 0;

                _p2pWaitCnt = 0;
            }
            else if (cmd == P2PCtrlCmd.ResumeP2P)
            {
                // Resume keeps every counter, so a Forgetable target keeps the tolerance it has
                // grown. Setting P2PGo also restarts a drive that had stopped.
                p2pServiceStatus = P2PServiceStatus.P2PGo;
            }
            else if (cmd == P2PCtrlCmd.SuspendP2P)
            {
                // While suspended, ticks send no command at all.
                p2pServiceStatus = P2PServiceStatus.P2PSuspend;
            }

            // Every command, known or not, returns true.
            return true;
        }

    }
    #endregion 
}
