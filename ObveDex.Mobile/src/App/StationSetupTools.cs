/*
 * Applies a station setup to the total station and to a Station object. SetStationData_KnowPoint
 * sets an absolute horizontal angle through the SetHAngle chain. SetStationData_Resection turns
 * the instrument by a correction through the RotateHAngle chain. Both start with CheckInstance and
 * end with SetStationDataMain, which stores the backsight, instrument coordinate, height,
 * control-point flag and F1/F2 value. The instrument is touched only when the debug parameters
 * read Release and Normal. Otherwise that step is skipped and treated as success.
 * TSControl.IsDataRecorderMode chooses between a remote path, which reads the angle again, and an
 * onboard path.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using System.Threading;

namespace ObveDex.Mobile.App
{
    class StationSetupTools
    {
        /// <summary>
        /// 数値入力で器械設置する。
        /// </summary>
        /// <param name="tsControl">トータルステーション制御クラス</param>
        /// <param name="tsRawData">測定生データ</param>
        /// <param name="angleBS">計算された入力座標系の水平角、またはDataEmpty</param>
        /// <param name="coordInst">後方交線法で求めた座標、または既知点の入力座標を用いる</param>
        /// <param name="hi">器械高</param>
        /// <param name="bsName">後視点の点名</param>
        /// <param name="jobType">ジョブの種類：ロードされているジョブ</param>
        /// <param name="dimention">計算次元</param>
        /// <param name="isUseControlAndBMPoint">IS TS最適化:BM点、コントロール点器械高を器械高として使用する</param>
        /// <returns>true:成功、false:失敗</returns>
        public static bool SetStationData_KnowPoint(TSControl tsControl, TSRawData tsRawData, Angle angleBS, SurveyCoordinate coordInst, Distance hi, string bsName, JobType jobType, Dimention dimention, StationCoordCheckTool.ControlAndBMPointType isUseControlAndBMPoint, ref Station station)
        {
            // When validation fails, neither the instrument nor the station is changed.
            if (CheckInstance(tsRawData, angleBS, coordInst, station))
            {
                // The instrument is set first, and the station is written only if that succeeded.
                if (!SetHAngle(tsControl, tsRawData, angleBS))
                {
                    return false;
                }
                // SetHAngle receives angleBS by value, so the adjustment made inside it stays
                // there and the station stores angleBS as given.
                return SetStationDataMain(angleBS, coordInst, hi, bsName, tsRawData.DeltaF1F2, jobType, dimention, isUseControlAndBMPoint, ref station);
            }
            return false;
        }
        

        /// <summary>
        /// TS本体の視準角をセットする。
        /// </summary>
        private static bool SetHAngle(TSControl tsControl, TSRawData tsRawData, Angle angleBS)
        {
            // Starts as true, so a null controller or raw data, or a non-release debug setting,
            // reports success without contacting the instrument.
            bool isOK = true;
            if (tsControl != null && tsRawData != null)
            {
                // パラメタを読み込み
                DebugPrmIO debug = new DebugPrmIO();
                debug.Read();
                if (debug.StationSetupWay == DebugWay.Release && debug.CommWay == DebugWay.Normal)
                {
                    // Blocks the calling thread for 500 ms before the instrument is contacted.
                    Thread.Sleep(500);
                    isOK = SetHAngleModule(tsControl, tsRawData, ref angleBS);
                }
            }
            return isOK;
        }


        /// <summary>
        /// TS本体の視準角をセットする。
        /// </summary>
        private static bool SetHAngleModule(TSControl tsControl, TSRawData tsRawData, ref Angle angleBS)
        {
            bool isOK = true;
            if (tsControl != null && tsRawData != null)
            {
                if (TSControl.IsDataRecorderMode)
                {
                    isOK = SetHAngleRemote(tsControl, tsRawData, ref angleBS);
                }
                else
                {
                    isOK = SetHAngleOnbord(tsControl, tsRawData, ref angleBS);
                }
            }
            return isOK;
        }


        /// <summary>
        /// TS本体の視準角をセットする。
        /// </summary>
        private static bool SetHAngleRemote(TSControl tsControl, TSRawData tsRawData, ref Angle angleBS)
        {
            bool isOK = true;
            if (tsControl != null && tsRawData != null)
            {
                if (!CommPortTool.AutoConnect(tsControl))
                {
                    return false;
                }

                // 本体からのデータを再取得する
                GetHorizontalVerticalAngle getAngle = new GetHorizontalVerticalAngle(tsControl);

                // The fresh reading makes up for any turn since tsRawData was measured. The new
                // angle is angleBS plus the current reading minus the measured angle. For example,
                // with angleBS 40°, a measured 100° and a current reading of 105°, the instrument
                // is set to 45°.
                if (getAngle.GetAngle() == true)
                {
                    AnglePrmIO angleParam = new AnglePrmIO();
                    angleParam.Read();

                    // BSから視準した場合、水平角のオフセット値を設定
                    if (angleParam.H0Direction == AngleH0Direction.BackSight)
                    {
                        tsControl.SetHAngleOffset(angleBS);
                    }

                    Angle temp = angleBS + (getAngle.HorizontalAngle - tsRawData.HorizontalAngle);
                    angleBS = temp.Normalization();

                    //BSに視準をセット
                    if (tsControl.SetHAngle(angleBS))
                    {
                        _Application.DoEvents();
                        isOK = true;
                    }
                    else
                    {
                        isOK = false;
                    }
                }
                else
                {
                    isOK = false;  // 視準の取得に失敗！
                }
            }

            return isOK;
        }


        /// <summary>
        /// TS本体の視準角をセットする。
        /// </summary>
        private static bool SetHAngleOnbord(TSControl tsControl, TSRawData tsRawData, ref Angle angleBS)
        {
            if (tsControl != null && tsRawData != null)
            {
                //オンボードの水平角更新を一時ON
                bool backUp = tsControl.AngleUpdateEnabled;
                tsControl.AngleUpdateEnabled = true;

                // Same adjustment as the remote path, but it uses the controller's current
                // measurement instead of a fresh request.
                Angle temp = angleBS + (tsControl.MeasureAngleData.HA - tsRawData.HorizontalAngle);
                angleBS = temp.Normalization();

                // The result of SetHAngle is not checked, so the onboard path always returns true.
                tsControl.SetHAngle(angleBS);
                //オンボードの水平角更新を元に戻す
                tsControl.AngleUpdateEnabled = backUp;


                //視準角のオフセット値を保存
                JobReturnPrmIO.WriteHAOffset(tsControl.GetHAngleOffset());

                _Application.DoEvents();
            }
            return true;
        }


        /// <summary>
        /// 後視法で器械設置する。
        /// </summary>
        /// <param name="tsControl">トータルステーション制御クラス</param>
        /// <param name="tsRawData">測定生データ</param>
        /// <param name="coordInst">後方交線法で求めた座標、または既知点の入力座標を用いる</param>
        /// <param name="heightInst">器械高</param>
        /// <param name="deltaHA">後視法による水平角補正値を用いる</param>
        /// <param name="bsName">後視点の点名</param>
        /// <param name="deltaF1F2">倍尺補正値</param>
        /// <param name="jobType">ジョブの種類</param>
        /// <param name="dimention">計算次元</param>
        /// <param name="isUseControlAndBMPoint">IS TS最適化:BM点、コントロール点器械高を器械高として使用する</param>
        /// <param name="station">器械設置クラス</param>
        /// <returns>true:設置成功、false:設置失敗</returns>
        public static bool SetStationData_Resection(TSControl tsControl, TSRawData tsRawData, SurveyCoordinate coordInst, Distance heightInst, Angle deltaHA, string bsName, Angle deltaF1F2, JobType jobType, Dimention dimention, 
                                                    StationCoordCheckTool.ControlAndBMPointType isUseControlAndBMPoint, ref Station station)
        {
            // deltaHA is the angle that must have a value here, because angleBS is derived from it
            // below.
            if (CheckInstance(tsRawData, deltaHA, coordInst, station)) 
            {
                // 度分秒の形式に正規化する
                deltaHA = BasicCalc2D.TurnHAngle(deltaHA);
                Angle angleBS = tsRawData.HorizontalAngle + deltaHA;

                if (RotateHAngle(tsControl, deltaHA, angleBS))
                {
                    if (tsControl != null)
                    {
                        // The offset is stored only once the rotation reports success and a
                        // controller exists.
                        JobReturnPrmIO.WriteHAOffset(tsControl.GetHAngleOffset());
                    }
                    return SetStationDataMain(angleBS, coordInst, heightInst, bsName, deltaF1F2, jobType, dimention, isUseControlAndBMPoint, ref station);
                }
            }
            return false;
        }



        /// <summary>
        /// TSの水平角を回転する
        /// </summary>
        private static bool RotateHAngle(TSControl tsControl, Angle dHA, Angle angleBS)
        {
            bool isOK = true;
            if (tsControl != null)
            {
                // パラメタを読み込み
                DebugPrmIO debug = new DebugPrmIO();
                debug.Read();
                // Uses the same debug gating as SetHAngle, but without the pause.
                if (debug.StationSetupWay == DebugWay.Release && debug.CommWay == DebugWay.Normal)
                {
                    isOK = RotateHAngleModule(tsControl, dHA, angleBS);
                }
            }
            return isOK;
        }


        /// <summary>
        /// TSの水平角を回転する
        /// </summary>
        private static bool RotateHAngleModule(TSControl tsControl, Angle dHA, Angle angleBS)
        {
            if (tsControl != null)
            {
                if (TSControl.IsDataRecorderMode)
                {
                    return RotateHAngleRemote(tsControl, dHA, angleBS);
                }
                else
                {
                    return RotateHAngleOnbord(tsControl, dHA, angleBS);
                }
            }
            // A null controller reports success.
            return true;
        }

        
        /// <summary>
        /// TSの水平角を回転する
        /// </summary>
        private static bool RotateHAngleRemote(TSControl tsControl, Angle dHA, Angle angleBS)
        {
            bool isOK = true;
            if (tsControl != null)
            {
                if (!CommPortTool.AutoConnect(tsControl))
                {
                    return false;
                }
                // 本体からのデータを再取得する
                GetHorizontalVerticalAngle getAngle = new GetHorizontalVerticalAngle(tsControl);
                if (getAngle.GetAngle() == true)
                {
                    AnglePrmIO angleParam = new AnglePrmIO();
                    angleParam.Read();

                    // BSから視準した場合、水平角のオフセット値を設定
                    if (angleParam.H0Direction == AngleH0Direction.BackSight)
                    {
                        // angleBS is normalised only for the offset. The instrument itself is
                        // turned by dHA.
                        angleBS = angleBS.Normalization();

                        tsControl.SetHAngleOffset(angleBS);
                    }

                    // The result of RotateHAngle is not checked, so only a failed angle reading
                    // makes this path return false.
                    tsControl.RotateHAngle(dHA);

                    _Application.DoEvents();
                }
                else
                {
                    isOK = false;  // 視準の取得に失敗！
                }
            }
            return isOK;
        }


        /// <summary>
        /// TSの水平角を回転する
        /// </summary>
        private static bool RotateHAngleOnbord(TSControl tsControl, Angle dHA, Angle angleBS)
        {
            if (tsControl != null)
            {
                tsControl.RotateHAngle(dHA);
            }
            return true;
        }


        /// <summary>
        /// 測定データの水平角をずらす
        /// </summary>
        public static TSRawData RotateHA(TSRawData rawData, Angle haOffset)
        {
            // Subtracts the offset from the horizontal angle of the measurement and normalises it.
            // It does the same for the two sub-measurements when TSRawData1 exists. The passed
            // object is changed in place through SetData and the same instance is returned.
            var haValue = (rawData.HorizontalAngle - haOffset).Normalization();
            rawData.SetData(haValue, rawData.VerticalAngle, rawData.SlopeDistance, rawData.TargetHeight);

            if (rawData.TSRawData1 != null)
            {
                var tempValue = (rawData.TSRawData1.HorizontalAngle - haOffset).Normalization();
                rawData.TSRawData1.SetData(tempValue, rawData.TSRawData1.VerticalAngle, rawData.TSRawData1.SlopeDistance, rawData.TSRawData1.TargetHeight);
                tempValue = (rawData.TSRawData2.HorizontalAngle - haOffset).Normalization();
                rawData.TSRawData2.SetData(tempValue, rawData.TSRawData2.VerticalAngle, rawData.TSRawData2.SlopeDistance, rawData.TSRawData2.TargetHeight);
            }
            return rawData;
        }


        /// <summary>
        /// インスタンスがすべて有効か判断する
        /// </summary>
        /// <returns>true:すべて有効, false:何かが無効</returns>
        private static bool CheckInstance(TSRawData tsRawData, Angle angle, SurveyCoordinate coordInst, Station station)
        {
            // Valid means non-null raw data, an angle that has a value, an instrument point with a
            // 2D position, and a non-null station.
            if (tsRawData != null && angle.HasValue && coordInst != null && coordInst.IsExist2D() && station != null)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Datacenterのデータを編集し、器械設置する
        /// </summary>
        /// <param name="angleBS">器械座標系から計算された視準水平角</param>
        /// <param name="input">器械座標情報</param>
        /// <param name="hi">器械高</param>
        /// <param name="bsName">後視点の点名</param>
        /// <param name="deltaF1F2">倍尺補正値</param>
        /// <param name="dimension">計算の次元形式</param>
        /// <param name="isUseControlAndBMPoint">IS TS最適化:BM点、コントロール点器械高を器械高として使用する</param>
        /// <param name="station">器械設置クラス</param>
        private static bool SetStationDataMain(Angle angleBS, SurveyCoordinate input, Distance hi, string bsName, Angle deltaF1F2, JobType jobType, Dimention dimension, StationCoordCheckTool.ControlAndBMPointType isUseControlAndBMPoint, ref Station station)
        {
            if (station != null && input != null && input.IsExist2D())
            {
                // The backsight angle is normalised before it is stored.
                angleBS = angleBS.Normalization();
                station.SetBackSightAngle(angleBS);
                station.SetBackSightName(bsName);

                Coordinate coordinate;
                Distance height = Distance.DataEmpty;
                // In 2D the height is 0 and Z is dropped. In 3D, hi is used only when the
                // instrument point has Z, otherwise the height is 0.
                if (dimension == Dimention.Dimention_2D)
                {
                    height = (Distance)0d;
                    coordinate = new Coordinate(input.Coordinate.N, input.Coordinate.E, Distance.DataEmpty);
                }
                else
                {
                    height = input.Coordinate.Z != Distance.DataEmpty ? hi : (Distance)0d;
                    coordinate = input.Coordinate;
                }

                station.SetInstrumentCoordinate(coordinate);
                station.SetInstrumentHeight(height);
                station.SetInstrumentName(input.PointName);
                station.SetSetupDone(true);

                bool useControlAndBMPoint = false;
                // Only ISTSOPT jobs follow the parameter. Every other job type sets the flag to
                // true.
                if (jobType == JobType.ISTSOPT)
                {
                    useControlAndBMPoint = (isUseControlAndBMPoint == StationCoordCheckTool.ControlAndBMPointType.True);
                }
                else
                {
                    useControlAndBMPoint = true;
                }
                station.SetIsUseControlAndBMPoint(useControlAndBMPoint);

                station.SetDeltaF1F2(deltaF1F2);

                return true;
            }
            return false;
        }

    }
}
