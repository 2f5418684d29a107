/*
 * Exercises the point-to-point drive only through its public calls: each test sets a target with
 * SetTargetPosition, starts it with P2PGo, then polls the motor commands the drive hands to the
 * registered callback. The constructor gives the drive a position and sensor map that tests then
 * change between steps. Dispose stops the drive and removes the callback, so one test's commands
 * do not land in the next test's list. Commands are recorded on the drive's timer thread and read
 * on the test thread, so every access to the list goes through a lock on it. Tests run one at a
 * time, as the assembly attribute requires, because they all share the one static drive.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ElveVio.P2PSpeedDrive;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElveVio.Tests
{
    // PelveTro keeps all its state in statics and runs its own 100 ms timer; the finalizer of its
    // last instance stops the drive, so this instance is kept for the whole run.
    [Collection("Forms")]
    public class PelveTroTests : IDisposable
    {
        static readonly PelveTro drive = new PelveTro();
        /// <summary>
        /// Filled from the drive's timer thread through Record; every read or Clear elsewhere takes
        /// the same lock on the list.
        /// </summary>
        readonly List<PelveTro.MotorControlCmd> cmds = new List<PelveTro.MotorControlCmd>();
        /// <summary>
        /// The drive goes on reading this same object after it is handed over:
        /// FinalPostureTurnsInPlaceThenWaits changes robotDir after starting and expects the turn
        /// to end.
        /// </summary>
        readonly PelveTro.RobotPosition pos = new PelveTro.RobotPosition();
        readonly PelveTro.SensorMapData map = new PelveTro.SensorMapData();

        /// <summary>
        /// xUnit builds a new instance for each test, so the callback and a fresh position and map
        /// are registered again before every test.
        /// </summary>
        public PelveTroTests()
        {
            drive.RegisterP2PDriveCmdCallback(Record);
            drive.UpdateSensorMap_Position(pos, map);
        }

        void Record(PelveTro.MotorControlCmd c)
        {
            // The drive reuses one command object, so each one is copied as it arrives.
            lock (cmds)
                cmds.Add(new PelveTro.MotorControlCmd { P2PDriveMethod = c.P2PDriveMethod, P2PDriveStatus = c.P2PDriveStatus, LeftWheelCmd = c.LeftWheelCmd, RightWheelCmd = c.RightWheelCmd, RunTime = c.RunTime });
        }

        public void Dispose()
        {
            // Stops the current target before the callback goes away, so the next test starts from
            // a stopped drive.
            drive.SendP2PCmd(PelveTro.P2PCtrlCmd.StopP2P);
            drive.DeregisterP2PDriveCmdCallback();
        }

        /// <summary>
        /// Builds a request with fixed speed and tolerances, and tests change single fields
        /// afterwards; TargetTime 1000 is long enough that the forgettable tolerance stays at 0.1
        /// in the second half of ForgetableTargetToleranceGrowsAfterTargetTime.
        /// </summary>
        PelveTro.SetTargetPointRequest Go(double x, double y)
        {
            PelveTro.SetTargetPointRequest t = new PelveTro.SetTargetPointRequest();
            t.TargetX = x;
            t.TargetY = y;
            t.ForwardSpeed = 0.3;
            t.MaxTurnSpeed = 1.0;
            t.TargetTolerance = 0.1;
            t.TargetDirTolerance = 0.1;
            t.TargetTime = 1000;
            return t;
        }

        /// <summary>
        /// Sets the target first and then issues P2PGo, the order every test uses to start a run.
        /// </summary>
        void Start(PelveTro.SetTargetPointRequest t)
        {
            drive.SetTargetPosition(t);
            drive.SendP2PCmd(PelveTro.P2PCtrlCmd.P2PGo);
        }

        /// <summary>
        /// Checks the list every 20 ms until ms has passed, so the default 3000 means at most 150
        /// checks, and returns null on timeout. Find returns the earliest match, which is why tests
        /// Clear before restarting. The sleep is outside the lock so Record is never held up while
        /// waiting.
        /// </summary>
        PelveTro.MotorControlCmd WaitFor(Predicate<PelveTro.MotorControlCmd> match, int ms = 3000)
        {
            for (int waited = 0; waited < ms; waited += 20)
            {
                lock (cmds)
                {
                    PelveTro.MotorControlCmd found = cmds.Find(match);
                    if (found != null)
                        return found;
                }
                Thread.Sleep(20);
            }
            return null;
        }

        static bool Is(PelveTro.MotorControlCmd c, PelveTro.P2PServiceStatus status)
        {
            return c.P2PDriveStatus == status;
        }

        [Fact]
        public void TargetAheadDrivesBothWheelsAndReverseDriveFlipsTheSigns()
        {
            Start(Go(1, 0));
            // With the default pose and the target straight along x, the forward command has equal
            // size and opposite sign on the two wheels, left negative.
            PelveTro.MotorControlCmd c = WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2PGo));
            Assert.Equal(PelveTro.P2PDriveMethod.SpeedControl, c.P2PDriveMethod);
            Assert.True(c.LeftWheelCmd < 0 && c.RightWheelCmd > 0);
            Assert.Equal(-c.LeftWheelCmd, c.RightWheelCmd);

            PelveTro.SetTargetPointRequest back = Go(-1, 0);
            back.ReverseDrive = true;
            // Without the Clear, WaitFor would return the P2PGo left over from the forward run.
            lock (cmds) cmds.Clear();
            Start(back);
            c = WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2PGo));
            Assert.True(c.LeftWheelCmd > 0 && c.RightWheelCmd < 0);
        }

        [Fact]
        public void ReachingTheTargetReportsOverWithZeroWheels()
        {
            // 0.05 lies inside the 0.1 TargetTolerance of the start pose, so the run should end
            // without driving.
            Start(Go(0.05, 0));
            PelveTro.MotorControlCmd c = WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2POver));
            Assert.NotNull(c);
            Assert.Equal(0, c.LeftWheelCmd);
            Assert.Equal(0, c.RightWheelCmd);
        }

        [Fact]
        public void FinalPostureTurnsInPlaceThenWaits()
        {
            // The target is the start point itself, so only the final turn from direction 0 to
            // pi/2 is left to do.
            PelveTro.SetTargetPointRequest t = Go(0, 0);
            t.FinalPosture = true;
            t.TargetDir = Math.PI / 2;
            Start(t);
            // The turn is the first command sent with PositionControl; every other command in
            // these tests uses SpeedControl.
            PelveTro.MotorControlCmd turn = WaitFor(x => x.P2PDriveMethod == PelveTro.P2PDriveMethod.PositionControl);
            Assert.NotNull(turn);
            Assert.Equal(PelveTro.P2PServiceStatus.P2PTurn, turn.P2PDriveStatus);
            Assert.Equal(1000, turn.RunTime);
            // About pi/2 of an in-place turn: both wheels get the same encoder offset.
            Assert.InRange(turn.LeftWheelCmd, 350, 400);
            Assert.Equal(turn.LeftWheelCmd, turn.RightWheelCmd);

            // Once the pose faces the target direction the turn ends, and the drive reports
            // P2PWait and then P2POver.
            pos.robotDir = Math.PI / 2;
            Assert.NotNull(WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2PWait), 4000));
            Assert.NotNull(WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2POver), 4000));
        }

        [Fact]
        public void StopTimeWaitsThenOverAndSkipEndsTheWait()
        {
            PelveTro.SetTargetPointRequest t = Go(0, 0);
            t.FinalPosture = true;
            // With StopTime 1 the test expects P2POver no sooner than 500 ms and no later than
            // about 2.5 s after the wait starts.
            t.StopTime = 1;
            Start(t);
            Assert.NotNull(WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2PWait)));
            Assert.Null(WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2POver), 500));
            Assert.NotNull(WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2POver), 2000));

            // A StopTime of 100 keeps the wait going long enough that only P2PSkip can end it
            // within the 1000 ms window.
            t.StopTime = 100;
            lock (cmds) cmds.Clear();
            Start(t);
            Assert.NotNull(WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2PWait)));
            drive.SendP2PCmd(PelveTro.P2PCtrlCmd.P2PSkip);
            Assert.NotNull(WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2POver), 1000));
        }

        [Fact]
        public void StopFromTheCallerWhileATickRunsIsNotUndoneByThatTick()
        {
            // The caller's thread stops the drive while the tick that starts the final turn waits
            // on its first command, as a form's thread does while the tick waits to reach it.
            bool stopped = false;
            // Replaces the test's callback. On the first command it stops the drive from a second
            // thread and joins that thread, so the stop lands while the tick is still inside the
            // callback.
            drive.RegisterP2PDriveCmdCallback(delegate(PelveTro.MotorControlCmd c)
            {
                Record(c);
                if (stopped)
                    return;
                stopped = true;
                Thread caller = new Thread(delegate() { drive.SendP2PCmd(PelveTro.P2PCtrlCmd.StopP2P); });
                caller.Start();
                caller.Join();
            });
            PelveTro.SetTargetPointRequest t = Go(0, 0);
            t.FinalPosture = true;
            t.TargetDir = Math.PI / 2;
            Start(t);
            Assert.NotNull(WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2POver)));
            // The extra 400 ms gives several 100 ms ticks time to send a late turn command, if any
            // were sent.
            Thread.Sleep(400);
            lock (cmds)
            {
                // No PositionControl command means the final turn never started, and the last
                // status must still be P2POver.
                Assert.True(cmds.TrueForAll(x => x.P2PDriveMethod == PelveTro.P2PDriveMethod.SpeedControl));
                Assert.Equal(PelveTro.P2PServiceStatus.P2POver, cmds[cmds.Count - 1].P2PDriveStatus);
            }
        }

        [Fact]
        public void AnotherInstanceCollectedLeavesTheDriveRunning()
        {
            // Made and dropped on a thread of its own, so nothing keeps it from being collected.
            Thread maker = new Thread(delegate() { new PelveTro(); });
            maker.Start();
            maker.Join();
            // Forces the dropped instance's finalizer to run before the run starts; the static
            // instance stays reachable, and the drive must keep answering.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Start(Go(1, 0));
            Assert.NotNull(WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2PGo)));
        }

        [Fact]
        public void SuspendSendsNothingUntilResume()
        {
            // Suspends first and sets a target without P2PGo, so any command seen now would have
            // to come from the suspended drive.
            drive.SendP2PCmd(PelveTro.P2PCtrlCmd.SuspendP2P);
            drive.SetTargetPosition(Go(1, 0));
            Thread.Sleep(150);
            // The Clear drops anything sent in the 150 ms before the suspend took hold; after
            // that, any command within 400 ms fails the test.
            lock (cmds) cmds.Clear();
            Assert.Null(WaitFor(x => true, 400));
            drive.SendP2PCmd(PelveTro.P2PCtrlCmd.ResumeP2P);
            // Resume alone starts the target already set; no P2PGo is sent here.
            Assert.NotNull(WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2PGo)));
        }

        [Fact]
        public void ForgetableTargetToleranceGrowsAfterTargetTime()
        {
            PelveTro.SetTargetPointRequest t = Go(5, 0);
            t.Forgetable = true;
            t.TargetTime = 2;
            Start(t);
            // A target 5 m away cannot be reached in 800 ms, and with TargetTime 2 the drive has
            // widened the tolerance in the caller's own request object by then.
            Thread.Sleep(800);
            Assert.True(t.TargetTolerance > 0.12);

            // This request keeps Go's TargetTime of 1000, so after 500 ms its tolerance is still
            // the 0.1 that Go set.
            PelveTro.SetTargetPointRequest kept = Go(5, 0);
            kept.Forgetable = true;
            Start(kept);
            Thread.Sleep(500);
            Assert.Equal(0.1, kept.TargetTolerance);
        }

        [Fact]
        public void CollisionAvoidanceSteersToTheNearerFreeSideOrReportsStuck()
        {
            PelveTro.SetTargetPointRequest t = Go(1, 0);
            t.CAEnable = true;
            // The target lies in sector 18; sectors 18-20 blocked leave 17 the nearest free one.
            map.Polar_Bin_Map[18] = map.Polar_Bin_Map[19] = map.Polar_Bin_Map[20] = 1;
            Start(t);
            PelveTro.MotorControlCmd c = WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2PGo));
            // The left wheel's size exceeds the right's, so the robot turns toward free sector 17
            // instead of driving straight.
            Assert.True(-c.LeftWheelCmd > c.RightWheelCmd);

            // Sector 18 stays blocked and 16-17 are now blocked too, so 19 becomes the nearest
            // free sector and the wheel sizes swap.
            map.Polar_Bin_Map[16] = map.Polar_Bin_Map[17] = 1;
            map.Polar_Bin_Map[19] = map.Polar_Bin_Map[20] = 0;
            lock (cmds) cmds.Clear();
            Start(t);
            c = WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2PGo));
            Assert.True(c.RightWheelCmd > -c.LeftWheelCmd);

            // Every sector blocked leaves no free direction. The map belongs to this test
            // instance, so the next test gets a clear one.
            for (int i = 0; i < PelveTro.MAPSECTIONNUM; i++)
                map.Polar_Bin_Map[i] = 1;
            lock (cmds) cmds.Clear();
            Start(t);
            Assert.NotNull(WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2PCAStuck)));
            // The stuck stop ends the tick: no drive command follows it.
            Assert.Null(WaitFor(x => Is(x, PelveTro.P2PServiceStatus.P2PGo), 500));
            // Every command recorded in this last run, the stuck report included, has both wheels
            // at zero.
            lock (cmds)
                Assert.True(cmds.TrueForAll(x => x.LeftWheelCmd == 0 && x.RightWheelCmd == 0));
        }
    }
}
