/*
 * Builds a robot-centred occupancy grid from infrared and ultrasonic range readings and reduces it
 * to a 36-sector polar obstacle histogram. ConfigSensor caches each sensor's direction and mount
 * distance, and PreSetPosition anchors the reference pose; UpdateSensorInfo does nothing until
 * both have succeeded. Each update first turns readings into points around the robot in
 * UpdateSensor. It then shifts the grid so the robot stays in the centre cell, clears cells along
 * each beam and raises each hit cell. Next it builds, smooths and thresholds a polar histogram
 * from a 13×13 window. A periodic fade lowers every cell, a snapshot feeds the next shift, and the
 * registered callback receives the result.
 */
using System;

namespace ElveVio.SensorMapBuilder
{
    #region Sensor Map Source Code
    public class FenvaTro
    {

        #region Global Data Structures

        /// <summary>
        /// Capacity of the IR tables; ConfigSensor rejects an IrNum above this, and MAXUSNUM plays
        /// the same role for ultrasonic sensors.
        /// </summary>
        private const int MAXIRNUM = 20;
        private const int MAXUSNUM = 6;        
      
        /// <summary>
        /// 36 sectors of 10 degrees each; sector k starts at -180 + 10k degrees, measured from the
        /// map's +X axis.
        /// </summary>
        private const int MAPSECTIONNUM = 36;
        private const int COMTIMEOUT = 2;

        /// <summary>
        /// The grid is 80×80 cells with the robot always in cell 39 on each axis, and MAPRATIO
        /// cells per distance unit, so one cell is 0.1 units. The grid reaches 39 cells below the
        /// robot and 40 above it.
        /// </summary>
        private const int MAPSIZE = 80;
        private const int MAPCENT = 39;
        private const int MAPRATIO = 10;

        /// <summary>
        /// Cell values stay within 0..cMax_Occupied: beams subtract cEmptyStep floored at 0, hits
        /// add at least cOccupiedStep capped at 15, and the fade floors at 0.
        /// </summary>
        private const int cEmptyStep = 1;
        private const int cOccupiedStep = 5;
        private const int cMax_Occupied = 15;
        /// <summary>
        /// A 13-cell window with centre index 6 covers ±6 cells (±0.6 units) around the robot for
        /// the polar histogram; cSmoothWinSize sets the circular smoothing width.
        /// </summary>
        private const int cWinSize = 13;
        private const int cSmoothWinSize = 4;

        /// <summary>
        /// Valid range limits per sensor type. A reading below the low limit is ignored. A reading
        /// between the limits clears its beam and marks its end cell. A reading above the high
        /// limit only clears its beam.
        /// </summary>
        private const double IrDisLLM = 0.05;
        private const double IrDisHLM = 0.6;
        private const double USDisLLM = 0.1;
        private const double USDisHLM = 2;

        private bool configed = false;
        private bool setPosition = false;

        /// <summary>
        /// Live grid indexed [x, y]; it is rewritten in place each cycle.
        /// </summary>
        private int[,] _Occ_Map = new int[MAPSIZE, MAPSIZE];
        /// <summary>
        /// Snapshot of the previous cycle's final grid. MoveOccMap reads from it so the shift can
        /// write _Occ_Map in any order.
        /// </summary>
        private int[,] _pre_Occ_Map = new int[MAPSIZE, MAPSIZE];
        /// <summary>
        /// Per window cell: [.., .., 0] holds the sector index and [.., .., 1] holds the weighted
        /// contribution added to that sector.
        /// </summary>
        private int[,,] HWin_map = new int[cWinSize, cWinSize, 2];

        // diffused fadeout step, decay rate
        private int fadeOutStep = 1;
        /// <summary>
        /// The fade runs when the countdown iDiffuseCount reaches zero, so with rate 25 it lowers
        /// every cell by fadeOutStep on every 26th update.
        /// </summary>
        private int fadeOutRate = 25;

        // threshold for Polar Map - Obstacle identification
        private int polarMapTH = 30;

        /// <summary>
        /// These flags only gate the drawing step in UpdateSensorMap; UpdateSensor still computes
        /// points for every weighted sensor.
        /// </summary>
        private bool irUsed = true;
        private bool usUsed = true;
        /// <summary>
        /// Countdown to the next fade, reloaded from fadeOutRate after each fade and by
        /// SetFadeOutRate.
        /// </summary>
        private int iDiffuseCount = 25;

        /// <summary>
        /// After PreSetPosition or UpdateSensorInfo this refers to the caller's own object. prePos
        /// is a separate copy that advances only by whole-cell shifts.
        /// </summary>
        private RobotPosition currentPos = new RobotPosition();
        private RobotPosition prePos = new RobotPosition();

        /// <summary>
        /// ConfigSensor replaces this with the caller's object. Later edits to Weight or Offset are
        /// read live, but Angle and mount distance are cached in irObjData/usObjData only when
        /// ConfigSensor runs.
        /// </summary>
        private ConfigData configData = new ConfigData();
        /// <summary>
        /// Only the first IrNum (or UsNum) entries are created by ConfigSensor; the rest stay null.
        /// </summary>
        private IRObjData[] irObjData = new IRObjData[MAXIRNUM];
        private USObjData[] usObjData = new USObjData[MAXUSNUM];

        /// <summary>
        /// One instance is reused every cycle and its arrays are rewritten in place, so a callback
        /// that keeps data must copy it.
        /// </summary>
        private SensorMapData sensorMap = new SensorMapData();
        #endregion
        #region Service callback
 
        /// <summary>
        /// Callback delegate for notification of new sensor map data
        /// </summary>
        public delegate void ElveVio_MapBuilderService_CALLBACK_FUNC(SensorMapData data);
 
       
        /// <summary>
        /// Holds a single subscriber; registering another replaces it.
        /// </summary>
        private ElveVio_MapBuilderService_CALLBACK_FUNC ServiceCallback = null;
        #endregion

        #region SensorMapBuilder interface for application layer
        public const string ServiceType = "SensorMapBuilder";
        public const string Version = "1.01";
        public const string LastUpdated = "1-May-2008";
        public const string Author = "Example Systems Ltd";


        /// <summary>
        /// Constructor
        /// </summary>
        public FenvaTro()
        {
            for (int i = 0; i < MAPSIZE; i++)
            {
                for (int j = 0; j < MAPSIZE; j++)
                {
                    // Both grids start empty, so the first shift copies zeros from the snapshot.
                    _Occ_Map[i, j] = 0;
                    _pre_Occ_Map[i, j] = 0;
                }
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~FenvaTro()
        {
            setPosition = false;
            configed = false;
            ServiceCallback = null;
        }

        /// <summary>
        /// Register Sensor Map Callback
        /// </summary>
        public void RegisterSensorMapCallback(ElveVio_MapBuilderService_CALLBACK_FUNC func)
        {
            if (func != null)
            {
                // A null argument is ignored and leaves any current callback in place.
                ServiceCallback = func;
            }
        }

        /// <summary>
        /// Deregister Sensor Map Callback
        /// </summary>
        public void DeregisterSensorMapCallback()
        {
            ServiceCallback = null;
        }
 
        /// <summary>
        /// Set initial robot position
        /// </summary>
        public bool PreSetPosition(RobotPosition robotPosition)
        {
            // prePos takes a copy, so it stays the map's reference when the caller moves this same
            // instance and passes it to UpdateSensorInfo.
            setPosition = true;
          
            currentPos = robotPosition;
            prePos.robotX = robotPosition.robotX;
            prePos.robotY = robotPosition.robotY;
            prePos.robotDir = robotPosition.robotDir;
            return true;
        }


        /// <summary>
        /// Configurate sensor data
        /// </summary>
        public bool ConfigSensor(ConfigData data)
        {
            // The reference is stored even when validation below fails, and configed then stays
            // false so UpdateSensorInfo refuses to run.
            configData = data;
            if ((configData.IrNum == 0) && (configData.UsNum == 0))
            {
                configed = false;
                return false;
            }

            if ((configData.IrNum > MAXIRNUM) || (configData.UsNum > MAXUSNUM))
            {
                configed = false;
                return false;
            }
            configed = true;

            // Angle is in degrees: 90 gives pi/2, with cos 0 and sin 1. OffsetDis is the mount's
            // distance from the robot origin; it is later added to the range limits.
            for (int i = 0; i < configData.IrNum; i++)
            {
                irObjData[i] = new IRObjData();
                double angle = configData.IrConfigData[i].Angle / 180 * Math.PI;
                irObjData[i].cosValue = Math.Cos(angle);
                irObjData[i].sinValue = Math.Sin(angle);
                irObjData[i].OffsetDis = Math.Sqrt(configData.IrConfigData[i].OffsetX * configData.IrConfigData[i].OffsetX + configData.IrConfigData[i].OffsetY * configData.IrConfigData[i].OffsetY);
                irObjData[i].ObjX = 0;
                irObjData[i].ObjY = 0;
                irObjData[i].disValue = 0;
            }

            for (int i = 0; i < configData.UsNum; i++)
            {
                usObjData[i] = new USObjData();
                double angle = configData.UsConfigData[i].Angle / 180 * Math.PI;
                usObjData[i].cosValue = Math.Cos(angle);
                usObjData[i].sinValue = Math.Sin(angle);
                usObjData[i].OffsetDis = Math.Sqrt(configData.UsConfigData[i].OffsetX * configData.UsConfigData[i].OffsetX + configData.UsConfigData[i].OffsetY * configData.UsConfigData[i].OffsetY);
                usObjData[i].ObjX = 0;
                usObjData[i].ObjY = 0;
                usObjData[i].disValue = 0;
            }
            return true;
        }
        /// <summary>
        /// Set PolarMapTH
        /// </summary>
        /// <param name="data">polarMapTH - value</param>
        /// <returns>if success, return true; other wise, return false</returns>
        public bool SetPolarMapTH(int data)
        {
            if (data > 0)
            {
                // Compared with the smoothed sector value using a strict greater-than, so a sector
                // exactly at the threshold stays free.
                polarMapTH = data;
                return true;
            }
            return false;
        }
        /// <summary>
        /// fadeOutStep Setting
        /// </summary>
        /// <param name="data">fadeOutStep setting value</param>
        /// <returns>if succes return true; otherwise return false</returns>
        public bool SetFadeOutStep(int data)
        {
            if (data > 0)
            {
                fadeOutStep = data;
                return true;
            }
            return false;
        }
        /// <summary>
        /// fadeOutRate setting
        /// </summary>
        /// <param name="data">fadeOutRate setting value</param>
        /// <returns>if succes return true; otherwise return false</returns>
        public bool SetFadeOutRate(int data)
        {
            if (data > 0)
            {
                fadeOutRate = data;
                // Restarting the countdown makes the new rate take effect from this call rather
                // than after the old countdown runs out.
                iDiffuseCount = fadeOutRate;
                return true;
            }
            return false;
        }
        /// <summary>
        /// set if IR sensor will be use
        /// </summary>
        /// <param name="data">if true, using IR sensor; otherw wise, not using IR sensor</param>
        /// <returns>return true</returns>
        public bool SetIRUse(bool data)
        {
            irUsed = data;
            return true;
        }
        /// <summary>
        /// set if US sensor will be use
        /// </summary>
        /// <param name="data">if true; using US sensor; otherwise not using US sensor</param>
        /// <returns>return true</returns>
        public bool SetUSUse(bool data)
        {
            usUsed = data;
            return true;
        }

        /// <summary>
        /// Returns false and changes nothing unless ConfigSensor and PreSetPosition have both
        /// succeeded. Otherwise it stores posData by reference, converts the readings, updates the
        /// map and fires the callback in the same call. robotDir is used in radians.
        /// </summary>
        public bool UpdateSensorInfo(SensorData sensorData,RobotPosition posData)
        {
            if (configed && setPosition)
            {
                currentPos = posData;
                UpdateSensor(sensorData);
                UpdateSensorMap();
                return true;
            }
            else
            {
                return false;
            }
        }

      /// <summary>
        /// update sensor data
        /// </summary>
        /// <param name="sensorData">sensor data</param>
        private void UpdateSensor(SensorData sensorData)
        {
            // Each weighted sensor's reading runs along its cached direction in the robot frame,
            // and its mount offset is added. The point is then rotated by robotDir into
            // map-aligned axes relative to the robot. Example: mount (0.1, 0), angle 0, reading
            // 0.3 and heading pi/2 give ObjX ≈ 0, ObjY 0.4 and disValue 0.4.
            for (int i = 0; i < configData.IrNum; i++)
            {
                if (configData.IrConfigData[i].Weight > 0)
                {
                    double distance = sensorData.IrDis[i];
                    double tempX = distance * irObjData[i].cosValue;
                    double tempY = distance * irObjData[i].sinValue;
                    double tempOffsetX = tempX + configData.IrConfigData[i].OffsetX;
                    double tempOffsetY = tempY + configData.IrConfigData[i].OffsetY;
                    irObjData[i].ObjX = tempOffsetX * Math.Cos(currentPos.robotDir) - tempOffsetY * Math.Sin(currentPos.robotDir);
                    irObjData[i].ObjY = tempOffsetX * Math.Sin(currentPos.robotDir) + tempOffsetY * Math.Cos(currentPos.robotDir);
                    // This is the distance from the robot origin, which rotation does not change.
                    // For a sensor pointing straight away from the centre it equals OffsetDis plus
                    // the reading.
                    irObjData[i].disValue = Math.Sqrt(tempOffsetX * tempOffsetX + tempOffsetY * tempOffsetY);
                }
            }

            for (int i = 0; i < configData.UsNum; i++)
            {
                if (configData.UsConfigData[i].Weight > 0)
                {
                    double distance = sensorData.UsDis[i];
                    double tempX = distance * usObjData[i].cosValue;
                    double tempY = distance * usObjData[i].sinValue;
                    double tempOffsetX = tempX + configData.UsConfigData[i].OffsetX;
                    double tempOffsetY = tempY + configData.UsConfigData[i].OffsetY;
                    usObjData[i].ObjX = tempOffsetX * Math.Cos(currentPos.robotDir) - tempOffsetY * Math.Sin(currentPos.robotDir);
                    usObjData[i].ObjY = tempOffsetX * Math.Sin(currentPos.robotDir) + tempOffsetY * Math.Cos(currentPos.robotDir);
                    usObjData[i].disValue = Math.Sqrt(tempOffsetX * tempOffsetX + tempOffsetY * tempOffsetY);
                }
            }

        }

        /// <summary>
        /// Keeps the robot in the centre cell by shifting the grid instead of moving the robot. It
        /// then draws each sensor ray and rebuilds the polar maps. On a jump of 39 or more cells it
        /// only clears the grid, so the callback then receives the previous polar maps unchanged.
        /// </summary>
        private void UpdateSensorMap()
        {
            // update
            bool blnMoveXFlag = false;
            bool blnMoveYFlag = false;
            bool blnUpdate = false;



            // The robot's cell is the start of every ray and the centre of the histogram window.
            int start_X_index = MAPCENT;
            int start_Y_index = MAPCENT;
            int end_X_index = 0;
            int end_Y_index = 0;

            int window_X_index = 0;
            int window_Y_index = 0;
            double win_p2p_angle = 0;
            const int window_center_index = 6;

            double cur_X_Pos = currentPos.robotX;
            double cur_Y_Pos = currentPos.robotY;
            double pre_X_Pos = prePos.robotX;
            double pre_Y_Pos = prePos.robotY;

            // Each axis is checked separately after truncation. A move of 3.95 units gives 39.5,
            // which truncates to 39 cells, so the grid and snapshot are wiped and prePos is
            // re-anchored to the current pose.
            if (((int)(Math.Abs(cur_X_Pos - pre_X_Pos) * MAPRATIO) >= MAPCENT) || ((int)(Math.Abs(cur_Y_Pos - pre_Y_Pos) * MAPRATIO) >= MAPCENT))
            {
                ResetOccMap();

            }
            else
            {
                blnUpdate = true;
                // Truncation is toward zero: dx 0.27 gives 2 cells and dx -0.27 gives -2. The 0.07
                // remainder is kept, because copyPreOccMap advances prePos by the same 2 cells.
                int tempX = (int)((cur_X_Pos - pre_X_Pos) * MAPRATIO);
                int tempY = (int)((cur_Y_Pos - pre_Y_Pos) * MAPRATIO);
                if (tempX != 0)
                {
                    blnMoveXFlag = true;
                }
                else
                {
                    blnMoveXFlag = false;
                }
                if (tempY != 0)
                {
                    blnMoveYFlag = true;
                }
                else
                {
                    blnMoveYFlag = false;
                }
                if (blnMoveXFlag || blnMoveYFlag)
                {

                    // A robot move of +2 cells in X pulls cell contents 2 indices lower, so
                    // obstacles keep their true position relative to the robot.
                    MoveOccMap(tempX, tempY);
                }


            }

            if (blnUpdate)
            {

                // Ultrasonic rays are drawn before infrared ones. An IR beam that crosses a cell
                // just raised by a US hit therefore lowers it again by cEmptyStep.
                if (usUsed)
                {
                    for (int i = 0; i < configData.UsNum; i++)
                    {
                        // Sensors with zero weight and readings below the low limit (measured past
                        // the mount distance) are skipped entirely.
                        if ((configData.UsConfigData[i].Weight > 0) && (usObjData[i].disValue >= usObjData[i].OffsetDis + USDisLLM))
                        {
                            // Rounds half away from zero before offsetting to the centre. ObjX
                            // 0.26 gives 2.6 + 0.501, which maps to cell 3 + 39 = 42. ObjX -0.26
                            // maps to cell 36, and ObjX 0 maps to cell 39.
                            end_X_index = (int)(usObjData[i].ObjX * MAPRATIO + Math.Sign(usObjData[i].ObjX) * 0.501) + MAPCENT;
                            end_Y_index = (int)(usObjData[i].ObjY * MAPRATIO + Math.Sign(usObjData[i].ObjY) * 0.501) + MAPCENT;

                            //Draw a line from robot position to the sensor detected position. If the cell is on the line, reduce 1 if this cell has positive value already.
                            OCC_MAP_EMPTY_Update(start_X_index, start_Y_index, end_X_index, end_Y_index);                                               
                            
                            // A reading beyond the high limit still cleared its beam above but
                            // marks no obstacle, so it counts as free space.
                            if (usObjData[i].disValue <= USDisHLM + usObjData[i].OffsetDis)
                            {
                                OCC_MAP_OCCUPIED_Update(end_X_index, end_Y_index);                                       
                            }
                        }

                    }
                }

                if (irUsed)
                {
                    for (int i = 0; i < configData.IrNum; i++)
                    {
                        // The same as the ultrasonic pass, with the tighter IR limits of 0.05 to
                        // 0.6 beyond the mount distance.
                        if ((configData.IrConfigData[i].Weight > 0) && (irObjData[i].disValue >= irObjData[i].OffsetDis + IrDisLLM))
                        {
                            end_X_index = (int)(irObjData[i].ObjX * MAPRATIO + Math.Sign(irObjData[i].ObjX) * 0.501) + MAPCENT;
                            end_Y_index = (int)(irObjData[i].ObjY * MAPRATIO + Math.Sign(irObjData[i].ObjY) * 0.501) + MAPCENT;

                            //Draw a line from robot position to the sensor detected position. If the cell is on the line, reduce 1 if this cell has positive value already.
                            OCC_MAP_EMPTY_Update(start_X_index, start_Y_index, end_X_index, end_Y_index);
                            
                            // mark the detected cell as occupied only if the distance is within the high limit
                            if (irObjData[i].disValue <= IrDisHLM + irObjData[i].OffsetDis)
                            {
                                OCC_MAP_OCCUPIED_Update(end_X_index, end_Y_index);
                            }
                        }

                    }
                }


                // calcule the angle between each window and segment

                // segment anlge +: 0 - 2 * Math.Pi; -0 - -2 * Math.Pi
                // win_p2p_angle -pi - pi
                double tempAngleAdjust = 2 * Math.PI / MAPSECTIONNUM;
                // Squared distance in cells from the window centre, from 0 to 72 at the corners.
                double prw_distance = 0;
                // Sector sums are rebuilt from zero each cycle, not accumulated over cycles.
                for (int segIndex = 0; segIndex < MAPSECTIONNUM; segIndex++)
                {
                    sensorMap.Polar_Value_Map[segIndex] = 0;
                }
                for (window_X_index = 0; window_X_index < cWinSize; window_X_index++)
                {
                    int map_X_index = start_X_index - window_center_index + window_X_index;
                    // With the window centred on cell 39, indices run from 33 to 45, so these
                    // checks only matter if the centre or window size changes.
                    if ((map_X_index <= 0) || (map_X_index >= MAPSIZE))
                    {
                        continue;
                    }
                    for (window_Y_index = 0; window_Y_index < cWinSize; window_Y_index++)
                    {
                        int map_Y_index = start_Y_index - window_center_index + window_Y_index;
                        if ((map_Y_index <= 0) || (map_Y_index >= MAPSIZE))
                        {
                            continue;
                        }

                        // The centre cell gives dx = dy = 0, which calP2PAngle treats as -pi/2.
                        // The robot's own cell therefore always feeds sector 9.
                        win_p2p_angle = calP2PAngle(window_center_index, window_center_index, window_X_index, window_Y_index);//The value range is -pi --- pi

                        // Shifting by pi maps the angle into 0..2pi before dividing by 10 degrees.
                        // Window cell (12, 9) has offset (6, 3) at 26.57 degrees; that becomes
                        // 206.57, so it falls in sector 20.
                        HWin_map[window_X_index, window_Y_index, 0] = (int)((win_p2p_angle + Math.PI) / tempAngleAdjust);


                        prw_distance = ((window_X_index - window_center_index) * (window_X_index - window_center_index) + (window_Y_index - window_center_index) * (window_Y_index - window_center_index));

                        // The contribution is occupancy squared times a linear falloff 1 - d²/98.
                        // For cell (12, 9), d² = 45 gives a factor of 0.541, so a full cell of
                        // value 15 adds (int)(225 × 0.541) = 121.
                        HWin_map[window_X_index, window_Y_index, 1] = (int)(_Occ_Map[map_X_index, map_Y_index] * _Occ_Map[map_X_index, map_Y_index] * (1 - 1.0 / (2 * (cWinSize - window_center_index) * (cWinSize - window_center_index)) * prw_distance));
                        sensorMap.Polar_Value_Map[HWin_map[window_X_index, window_Y_index, 0]] = sensorMap.Polar_Value_Map[HWin_map[window_X_index, window_Y_index, 0]] + HWin_map[window_X_index, window_Y_index, 1];

                    }
                }

                // Sectors are padded circularly: indices 2..37 hold sectors 0..35, indices 0 and 1
                // hold sectors 34 and 35, and indices 38 and 39 hold sectors 0 and 1. Sector 0 is
                // therefore smoothed with sectors 35 and 34.
                int[] temp_Data = new int[MAPSECTIONNUM + 4];

                for (int segIndex = 0; segIndex < MAPSECTIONNUM; segIndex++)
                {
                    temp_Data[segIndex + cSmoothWinSize / 2] = sensorMap.Polar_Value_Map[segIndex];
                }
                for (int segIndex = 0; segIndex < cSmoothWinSize / 2; segIndex++)
                {
                    temp_Data[cSmoothWinSize / 2 - segIndex - 1] = sensorMap.Polar_Value_Map[MAPSECTIONNUM - segIndex - 1];
                    temp_Data[MAPSECTIONNUM + cSmoothWinSize / 2 + segIndex] = sensorMap.Polar_Value_Map[segIndex];
                }

                // With cSmoothWinSize 4 the inner loop runs twice. Each sector becomes (3·own +
                // 2·(left + right) + (second left + second right)) / 9, using integer division.
                // Changing cSmoothWinSize changes both the weights and the padding size together.
                for (int segIndex = cSmoothWinSize / 2; segIndex < (MAPSECTIONNUM + cSmoothWinSize / 2); segIndex++)
                {
                    sensorMap.Polar_Value_Map[segIndex - cSmoothWinSize / 2] = temp_Data[segIndex] * 3;
                    for (int segIndex1 = 1; segIndex1 <= cSmoothWinSize / 2; segIndex1++)
                    {
                        sensorMap.Polar_Value_Map[segIndex - cSmoothWinSize / 2] = sensorMap.Polar_Value_Map[segIndex - cSmoothWinSize / 2] + (temp_Data[segIndex + segIndex1] + temp_Data[segIndex - segIndex1]) * (cSmoothWinSize / 2 - segIndex1 + 1);
                    }
                    sensorMap.Polar_Value_Map[segIndex - cSmoothWinSize / 2] = sensorMap.Polar_Value_Map[segIndex - cSmoothWinSize / 2] / (2 * cSmoothWinSize + 1);

                }
                // Example: a lone sector of 90 smooths to 270/9 = 30 while its neighbours get 20
                // and 10. With the default threshold of 30, none of them is marked blocked,
                // because the test is strictly greater.
                for (int segIndex = 0; segIndex < MAPSECTIONNUM; segIndex++)
                {
                    if (sensorMap.Polar_Value_Map[segIndex] > polarMapTH)
                    {
                        sensorMap.Polar_Bin_Map[segIndex] = 1;
                    }
                    else
                    {
                        sensorMap.Polar_Bin_Map[segIndex] = 0;
                    }
                }

            }
            // The fade also runs on cycles where the grid was just reset, so the countdown
            // proceeds on every call.
            if (iDiffuseCount == 0)
            {
                int tempStep = fadeOutStep;
                for (int i = 0; i < MAPSIZE; i++)
                {
                    for (int j = 0; j < MAPSIZE; j++)
                    {
                        _Occ_Map[i, j] = (_Occ_Map[i, j] - tempStep) > 0 ? (_Occ_Map[i, j] - tempStep) : 0;

                    }
                }
                iDiffuseCount = fadeOutRate;
            }
            else
            {
                iDiffuseCount--;
            }
            
            // The snapshot is taken after shifting, drawing and decay, so the next MoveOccMap
            // starts from this cycle's final map. prePos advances by the whole cells the map was
            // shifted, so the remainder of a move counts in the next displacement.
            copyPreOccMap(blnMoveXFlag, blnMoveYFlag); // need call when start a new cyle of calulation or when entire map moved.

            // Called synchronously on the caller's thread before UpdateSensorInfo returns.
            if (ServiceCallback != null)
            {
                ServiceCallback(sensorMap);
            }

        }

        /// <summary>
        /// Walks along the longer axis from the start cell toward the end cell, one cell per step.
        /// Each visited cell is reduced by one and floored at 0. The end cell itself is excluded by
        /// the strict loop bound. The walk stops MAPCENT cells from the robot's cell, the nearest
        /// map edge, so a reading whose end cell lies beyond the map clears its beam up to the edge.
        /// </summary>
        private bool OCC_MAP_EMPTY_Update(int start_X_index, int start_Y_index, int end_X_index, int end_Y_index)
        {
            
            
            // FFD algorithm      
            if (Math.Abs(end_X_index - start_X_index) >= Math.Abs(end_Y_index - start_Y_index))
            {
                // A delta of -1, 0 or 1 along the major axis gives a loop bound of zero or less,
                // so nothing is cleared, not even the robot's own cell.
                if (end_X_index - start_X_index <= 1)
                {
                    for (int tempx = 0; (tempx < -(end_X_index - start_X_index)) && (tempx <= MAPCENT); tempx++)
                    {
                        // Example: a delta of (-4, 2) clears (39,39), (38,39), (37,40) and
                        // (36,40). The end cell (35,41) is left for OCC_MAP_OCCUPIED_Update. The
                        // minor step never exceeds the major step, so both indices stay within
                        // 0..78.
                        int tempy = start_Y_index - (int)((double)(tempx) * (double)(end_Y_index - start_Y_index) / (end_X_index - start_X_index));
                        _Occ_Map[start_X_index - tempx, tempy] = (_Occ_Map[start_X_index - tempx, tempy] >= cEmptyStep) ? (_Occ_Map[start_X_index - tempx, tempy] - cEmptyStep) : 0;
                    }
                }
                else
                {
                    // The walk starts at tempx 0, so the robot's own cell is lowered too whenever
                    // the end lies at least two cells away along this axis.
                    for (int tempx = 0; (tempx < end_X_index - start_X_index) && (tempx <= MAPCENT); tempx++)
                    {
                        int tempy = start_Y_index + (int)((double)(tempx) * (double)(end_Y_index - start_Y_index) / (end_X_index - start_X_index));
                        _Occ_Map[tempx + start_X_index, tempy] = (_Occ_Map[tempx + start_X_index, tempy] >= cEmptyStep) ? (_Occ_Map[tempx + start_X_index, tempy] - cEmptyStep) : 0;
                    }

                }
            }
            else
            {

                // Y is the major axis here; the same rules apply with the roles of x and y
                // swapped.
                if (end_Y_index - start_Y_index <= 1)
                {
                    for (int tempy = 0; (tempy < -(end_Y_index - start_Y_index)) && (tempy <= MAPCENT); tempy++)
                    {
                        int tempx = start_X_index - (int)((double)(tempy) * (double)(end_X_index - start_X_index) / (end_Y_index - start_Y_index));
                        _Occ_Map[tempx, start_Y_index - tempy] = (_Occ_Map[tempx, start_Y_index - tempy] >= cEmptyStep) ? (_Occ_Map[tempx, start_Y_index - tempy] - cEmptyStep) : 0;
                    }
                }
                else
                {
                    for (int tempy = 0; (tempy < end_Y_index - start_Y_index) && (tempy <= MAPCENT); tempy++)
                    {
                        int tempx = start_X_index + (int)((double)(tempy) * (double)(end_X_index - start_X_index) / (end_Y_index - start_Y_index));
                        _Occ_Map[tempx, tempy + start_Y_index] = (_Occ_Map[tempx, tempy + start_Y_index] >= cEmptyStep) ? (_Occ_Map[tempx, tempy + start_Y_index] - cEmptyStep) : 0;
                    }
                }

            }
            // Always returns true; the caller ignores the result.
            return true;
        }

        /// <summary>
        /// Adds cOccupiedStep plus half the sum of the 8 neighbours, saturating at cMax_Occupied.
        /// Example: neighbours summing 6 give valueAdd 8, so a cell at 4 becomes 12 and a cell at
        /// 10 becomes 15. Clustered hits therefore grow faster than isolated ones.
        /// </summary>
        private bool OCC_MAP_OCCUPIED_Update(int X_Index, int Y_Index)
        {
            int valueAdd = 0;

            // Cells with index 0 or 1 on either axis are left unchanged and false is returned; the
            // caller ignores the result.
            if ((X_Index > 1) && (X_Index < MAPSIZE) && (Y_Index > 1) && (Y_Index < MAPSIZE))
            {
                // The sum is truncated after halving: a neighbour sum of 7 gives 5 + 3.5 = 8.5,
                // which becomes 8.
                valueAdd = (int)(cOccupiedStep + 0.5 * (_Occ_Map[X_Index - 1, Y_Index - 1] + _Occ_Map[X_Index, Y_Index - 1] + _Occ_Map[X_Index + 1, Y_Index - 1] + _Occ_Map[X_Index - 1, Y_Index] + _Occ_Map[X_Index + 1, Y_Index] + _Occ_Map[X_Index - 1, Y_Index + 1] + _Occ_Map[X_Index, Y_Index + 1] + _Occ_Map[X_Index + 1, Y_Index + 1]));
                _Occ_Map[X_Index, Y_Index] = (_Occ_Map[X_Index, Y_Index] >= (cMax_Occupied - valueAdd)) ? cMax_Occupied : (_Occ_Map[X_Index, Y_Index] + valueAdd);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the angle of the vector from (X1, Y1) to (X2, Y2), measured from +X, in the
        /// range -pi up to but not including pi. A vector straight along -X gives -pi, and a zero
        /// vector gives -pi/2.
        /// </summary>
        private double calP2PAngle(double X1, double Y1, double X2, double Y2)
        {
            double angle = 0;
            if (X2 - X1 != 0)
            {
                if (X2 - X1 > 0)
                {
                    angle = Math.Atan((Y2 - Y1) / (X2 - X1));
                }
                else
                {
                    if (Y2 - Y1 > 0)
                    {
                        angle = Math.PI + Math.Atan((Y2 - Y1) / (X2 - X1));
                    }
                    else
                    {
                        // Covers the lower-left quadrant, with dx < 0 and dy ≤ 0, which gives
                        // angles from -pi to -pi/2.
                        angle = Math.Atan((Y2 - Y1) / (X2 - X1)) - Math.PI;
                    }
                }
            }
            else
            {
                if (Y2 - Y1 > 0)
                {
                    angle = Math.PI / 2;
                }
                else
                {
                    angle = -Math.PI / 2;
                }
            }
            return angle;
        }

        /// <summary>
        /// Copies the whole grid and then moves the reference position on the axes flagged as moved,
        /// by the whole cells the map was shifted. Sub-cell remainders are thus kept on every axis.
        /// </summary>
        private void copyPreOccMap(bool blnModX, bool blnModY)
        {
            for (int i = 0; i < MAPSIZE; i++)
            {
                for (int j = 0; j < MAPSIZE; j++)
                {
                    _pre_Occ_Map[i, j] = _Occ_Map[i, j];
                }
            }
            if (blnModX)
            {
                // This uses the same truncation as the shift. After a move of 0.27, prePos
                // advances by 0.2 and the 0.07 counts in the next displacement. After -0.27 it
                // moves by -0.2.
                prePos.robotX = prePos.robotX + (int)((currentPos.robotX - prePos.robotX) * MAPRATIO) / (double)MAPRATIO;
            }
            if (blnModY)
            {
                prePos.robotY = prePos.robotY + (int)((currentPos.robotY - prePos.robotY) * MAPRATIO) / (double)MAPRATIO;
            }
        }
        /// <summary>
        /// Clears both grids and re-anchors the reference pose to the current one. The next cycle
        /// then measures displacement from here.
        /// </summary>
        private void ResetOccMap()
        {
            for (int i = 0; i < MAPSIZE; i++)
            {
                for (int j = 0; j < MAPSIZE; j++)
                {
                    _Occ_Map[i, j] = 0;
                    _pre_Occ_Map[i, j] = 0;
                }
            }
            prePos.robotX = currentPos.robotX;
            prePos.robotY = currentPos.robotY;
            prePos.robotDir = currentPos.robotDir;
        }
        /// <summary>
        /// Each cell takes the snapshot cell offset by (offsetX, offsetY), and a cell whose source
        /// lies outside the grid becomes 0. With offset (2, 0), cell 10 receives snapshot cell 12,
        /// and rows 78 and 79 are zeroed.
        /// </summary>
        private void MoveOccMap(int offsetX, int offsetY)
        {
            for (int i = 0; i < MAPSIZE; i++)
            {
                for (int j = 0; j < MAPSIZE; j++)
                {
                    if (((i + offsetX) < 0) || ((i + offsetX) >= MAPSIZE) || ((j + offsetY) < 0) || ((j + offsetY) >= MAPSIZE))
                    {
                        _Occ_Map[i, j] = 0;
                    }
                    else
                    {
                        _Occ_Map[i, j] = _pre_Occ_Map[i + offsetX, j + offsetY];
                    }
                }
            }
        }
        /// <summary>
        /// The defaults declare 7 IR and 6 US sensors, all with zero weight. Every sensor is
        /// ignored until the caller gives it a positive Weight.
        /// </summary>
        public class ConfigData
        {
            public int IrNum = 0;
            public int UsNum = 0;

            public IRConfigData[] IrConfigData = new IRConfigData[MAXIRNUM];
            public USConfigData[] UsConfigData = new USConfigData[MAXUSNUM];
            public ConfigData()
            {

                IrNum = 7;// number of IR sensors
                UsNum = 6;

                for (int i = 0; i < MAXIRNUM; i++)
                {
                    IrConfigData[i] = new IRConfigData();
                }

                for (int i = 0; i < MAXUSNUM; i++)
                {
                    UsConfigData[i] = new USConfigData();
                }
            }
        }


        public class SensorData
        {

            /// <summary>
            /// Readings are matched to configuration entries by index and given in the same
            /// distance units as the offsets.
            /// </summary>
            public double[] IrDis = new double[MAXIRNUM];//distance detected by IR sensor
            public double[] UsDis = new double[MAXUSNUM];//distance detected by US sensor

            public SensorData()
            {
                for (int i = 0; i < MAXIRNUM; i++)
                {
                    IrDis[i] = 0;
                }
                for (int i = 0; i < MAXUSNUM; i++)
                {
                    UsDis[i] = 0;
                }

            }
        }

        // Map Building data structure
        private class IRObjData
        {
            /// <summary>
            /// ObjX and ObjY are the detected point relative to the robot origin in map-aligned
            /// axes. cosValue and sinValue are cached from the configured Angle. disValue is the
            /// point's distance from the robot origin.
            /// </summary>
            public double ObjX;
            public double ObjY;
            public double OffsetDis;
            public double cosValue;
            public double sinValue;
            public double disValue;

            public IRObjData()
            {
                ObjX = 0;
                ObjY = 0;
                OffsetDis = 0;
                cosValue = 0;
                sinValue = 0;
                disValue = 0;
            }

        }
        // Map Building data structure
        private class USObjData
        {
            /// <summary>
            /// Same layout and meaning as IRObjData, for the ultrasonic sensors.
            /// </summary>
            public double ObjX;
            public double ObjY;
            public double OffsetDis;
            public double cosValue;
            public double sinValue;
            public double disValue;

            public USObjData()
            {
                ObjX = 0;
                ObjY = 0;
                OffsetDis = 0;
                cosValue = 0;
                sinValue = 0;
                disValue = 0;
            }

        }

        public class IRConfigData
        {
            /// <summary>
            /// OffsetX and OffsetY are the mount position in the robot frame, and Angle is the beam
            /// direction in degrees. A Weight above zero enables the sensor.
            /// </summary>
            public double OffsetX;
            public double OffsetY;
            public double Angle;
            public double Weight;
            public int DisTag;

            public IRConfigData()
            {
                OffsetX = 0;
                OffsetY = 0;
                Angle = 0;
                Weight = 0;
                DisTag = 0;
            }
        }
        public class USConfigData
        {
            /// <summary>
            /// Same meaning as IRConfigData, for the ultrasonic sensors.
            /// </summary>
            public double OffsetX;
            public double OffsetY;
            public double Angle;
            public double Weight;
            public int DisTag;


            public USConfigData()
            {
                OffsetX = 0;
                OffsetY = 0;
                Angle = 0;
                Weight = 0;
                DisTag = 0;
            }
        }

        /// <summary>
        /// What a Polar_Bin_Map sector holds: 0 where nothing was found, 1 for a blocked sector.
        /// </summary>
        public enum MapInfoType
        {
            UNDEFINED_MAP = 0
        }

        public class SensorMapData
        {
            /// <summary>
            /// Polar_Value_Map holds the smoothed sector sums. Polar_Bin_Map is 1 where a sum
            /// exceeds polarMapTH. Index k covers angles from -180 + 10k degrees around the robot.
            /// </summary>
            public int[] Polar_Value_Map = new int[MAPSECTIONNUM];
            public int[] Polar_Bin_Map = new int[MAPSECTIONNUM];
            public SensorMapData()
            {

                for (int i = 0; i < MAPSECTIONNUM; i++)
                {
                    Polar_Bin_Map[i] = 0;
                    Polar_Value_Map[i] = 0;
                }

            }

        }

        public class RobotPosition
        {
            /// <summary>
            /// X and Y share units with the sensor distances, at ten grid cells per unit; robotDir
            /// is in radians.
            /// </summary>
            public double robotX;
            public double robotY;
            public double robotDir;

            public RobotPosition()
            {
                robotX = 0;
                robotY = 0;
                robotDir = 0;
            }
        }
        #endregion
    }
    #endregion
}
