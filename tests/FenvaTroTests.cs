/*
 * Tests the FenvaTro sensor map builder only through its public calls: the limits ConfigSensor
 * puts on sensor counts, and that ConfigSensor and PreSetPosition must come before
 * UpdateSensorInfo. It also checks the polar maps handed to the registered callback. The two map
 * tests keep the last SensorMapData from that callback, preset one RobotPosition and feed the same
 * reading several times. The sector numbers and smoothed values they assert pin down the builder's
 * geometry.
 */
using ElveVio.SensorMapBuilder;
using Xunit;

namespace ElveVio.Tests
{
    public class FenvaTroTests
    {
        /// <summary>
        /// One Us sensor with weight 1 and no Ir sensors. Its Angle is left at the default, which
        /// the tests expect to mean straight ahead, sector 18.
        /// </summary>
        static FenvaTro.ConfigData OneSonarAhead()
        {
            FenvaTro.ConfigData config = new FenvaTro.ConfigData();
            config.IrNum = 0;
            config.UsNum = 1;
            config.UsConfigData[0].Weight = 1;
            return config;
        }

        [Fact]
        public void ConfigSensorRefusesNoSensorsAndTooMany()
        {
            FenvaTro builder = new FenvaTro();
            FenvaTro.ConfigData config = OneSonarAhead();
            config.UsNum = 0;
            Assert.False(builder.ConfigSensor(config));
            config.IrNum = 21;
            Assert.False(builder.ConfigSensor(config));
            config.IrNum = 20;
            Assert.True(builder.ConfigSensor(config));
        }

        [Fact]
        public void UpdateSensorInfoRefusesBeforeConfigAndPosition()
        {
            FenvaTro builder = new FenvaTro();
            FenvaTro.RobotPosition pos = new FenvaTro.RobotPosition();
            Assert.False(builder.UpdateSensorInfo(new FenvaTro.SensorData(), pos));
            builder.ConfigSensor(OneSonarAhead());
            Assert.False(builder.UpdateSensorInfo(new FenvaTro.SensorData(), pos));
            builder.PreSetPosition(pos);
            Assert.True(builder.UpdateSensorInfo(new FenvaTro.SensorData(), pos));
        }

        [Fact]
        public void ObstacleMarksItsSectorMovesUnderTheRobotAndFadeOutClearsIt()
        {
            FenvaTro builder = new FenvaTro();
            FenvaTro.SensorMapData last = null;
            builder.RegisterSensorMapCallback(delegate(FenvaTro.SensorMapData d) { last = d; });
            builder.ConfigSensor(OneSonarAhead());
            // As in both programs, the one position object is preset and then moved for each update.
            FenvaTro.RobotPosition pos = new FenvaTro.RobotPosition();
            builder.PreSetPosition(pos);
            FenvaTro.SensorData reading = new FenvaTro.SensorData();
            reading.UsDis[0] = 0.5;
            for (int i = 0; i < 3; i++)
                builder.UpdateSensorInfo(reading, pos);
            // Straight ahead is sector 18; the opposite side stays free.
            Assert.Equal(1, last.Polar_Bin_Map[18]);
            Assert.Equal(0, last.Polar_Bin_Map[0]);
            // Smoothing weighs sectors 16-20 by 1, 2, 3, 2, 1 over 9: the obstacle's 167 spreads over all five.
            Assert.Equal(18, last.Polar_Value_Map[16]);
            Assert.Equal(55, last.Polar_Value_Map[18]);
            Assert.Equal(18, last.Polar_Value_Map[20]);

            // Four moves of 1.7 cells take the robot 6.8 cells ahead, past the obstacle 5 cells ahead.
            reading.UsDis[0] = 0;
            for (int i = 0; i < 4; i++)
            {
                // If 0.17 counts as 1.7 cells, a cell is 0.1, so the 0.5 reading put the obstacle
                // 5 cells ahead. After four moves it lies 1.8 cells behind, in sector 0.
                pos.robotX = pos.robotX + 0.17;
                builder.UpdateSensorInfo(reading, pos);
            }
            Assert.Equal(0, last.Polar_Bin_Map[18]);
            Assert.Equal(1, last.Polar_Bin_Map[0]);

            builder.SetFadeOutStep(15);
            builder.SetFadeOutRate(1);
            // The decay follows the polar map in each update, so the third update shows it.
            for (int i = 0; i < 3; i++)
                builder.UpdateSensorInfo(reading, pos);
            Assert.Equal(0, last.Polar_Bin_Map[0]);
        }

        [Fact]
        public void LongReadingsClearTheirBeamUpToTheMapEdge()
        {
            FenvaTro builder = new FenvaTro();
            FenvaTro.SensorMapData last = null;
            builder.RegisterSensorMapCallback(delegate(FenvaTro.SensorMapData d) { last = d; });
            FenvaTro.ConfigData config = OneSonarAhead();
            // A second sensor at Angle 180 looks behind, so its obstacle should land in sector 0,
            // opposite sector 18.
            config.UsNum = 2;
            config.UsConfigData[1].Weight = 1;
            config.UsConfigData[1].Angle = 180;
            builder.ConfigSensor(config);
            FenvaTro.RobotPosition pos = new FenvaTro.RobotPosition();
            builder.PreSetPosition(pos);
            FenvaTro.SensorData reading = new FenvaTro.SensorData();
            reading.UsDis[0] = 0.5;
            reading.UsDis[1] = 0.5;
            for (int i = 0; i < 3; i++)
                builder.UpdateSensorInfo(reading, pos);
            Assert.Equal(1, last.Polar_Bin_Map[18]);
            Assert.Equal(1, last.Polar_Bin_Map[0]);

            // 4.5 m ahead and behind end past the 8 m map; the beams still clear both obstacles.
            reading.UsDis[0] = 4.5;
            reading.UsDis[1] = 4.5;
            // Every update must still succeed with readings beyond the map's edge. After five of
            // them both marks are expected gone.
            for (int i = 0; i < 5; i++)
                Assert.True(builder.UpdateSensorInfo(reading, pos));
            Assert.Equal(0, last.Polar_Bin_Map[18]);
            Assert.Equal(0, last.Polar_Bin_Map[0]);
        }
    }
}
