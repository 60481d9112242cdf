/*
 * Computes offset total-station observations from measured raw data and holds the result in the
 * TSRawData, Coord and Radian properties. CalcAngle and CalcCylinder convert their TSRawData
 * inputs into the calculation library's angle and distance records and call MeasureOffset. On a
 * General status they pass the corrected record to CreateNewTSRawData, which rebuilds a full
 * observation from the first input and recomputes its target coordinate. Read the properties only
 * after a method returns true; a failed call leaves them as an earlier call set them. Exceptions
 * are caught and shown to the user instead of propagating.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// TSオフセット計算クラス
    /// </summary>
    internal class CalcOffsetTS
    {
        /// <summary>
        /// TSRawData starts as an empty instance because CreateNewTSRawData fills it through Copy.
        /// Coord and Radian stay unset until a calculation succeeds.
        /// </summary>
        public CalcOffsetTS()
        {
            this.TSRawData = new TSRawData();
        }

        //--------------------------------------------------------
        /// <summary>
        /// 算出座標
        /// </summary>
        //--------------------------------------------------------
        public Coordinate Coord { get; private set; }

        //--------------------------------------------------------
        /// <summary>
        /// ラジアン
        /// </summary>
        //--------------------------------------------------------
        public Distance Radian { get; private set; }

        //--------------------------------------------------------
        /// <summary>
        /// 生データ
        /// </summary>
        //--------------------------------------------------------
        public TSRawData TSRawData { get; private set; }

        //--------------------------------------------------------
        /// <summary>
        /// 角度オフセット算出
        /// </summary>
        /// <param name="station">器械点</param>
        /// <param name="tsRawData0">既存点観測データ</param>
        /// <param name="tsRawData1">２回目観測データ</param>
        /// <returns>true:算出成功</returns>
        //--------------------------------------------------------
        public bool CalcAngle(Station station, TSRawData tsRawData0, TSRawData tsRawData1)
        {
            // ret becomes true only when MeasureOffset returns General; every other status and any
            // caught exception leave it false.
            bool ret = false;

            try
            {
                // The first observation must be non-null, since SetRawDataInfoHaVaSdHt reads it
                // without a check. A null here throws, and the catch below shows a message and
                // false is returned.
                RawDataInfoHaVaSdHt rawData0 = SetRawDataInfoHaVaSdHt(tsRawData0);
                // Only the horizontal and vertical angles of the second observation are used; its
                // distance and target height play no part.
                RawDataInfoHaVa rawData1 = SetRawDataInfoHaVa(tsRawData1);

                RawDataInfoHaVaSdHt calcRawData;
                // The full first reading and the angle-only second reading go in, and a full
                // reading comes back in calcRawData; any status other than General counts as
                // failure.
                var status = MeasureOffset.CalcOffsetAngle(rawData0, rawData1, out calcRawData);

                if (status == MeasureOffsetStatus.General)
                {
                    // Horizontal angles pass through TurnHAngle when converted in, and the result
                    // passes through it again on the way out. DataEmpty is skipped so the empty
                    // marker survives unchanged.
                    if (calcRawData.Ha != Angle.DataEmpty)
                    {
                        calcRawData.Ha = BasicCalc2D.TurnHAngle(calcRawData.Ha);
                    }

                    ret = true;

                    // 生データオフセット値差し替え
                    TSRawData newTSRawData = TSRawData;
                    // Properties cannot be passed by ref, so they go through locals and are
                    // assigned back after CreateNewTSRawData returns.
                    Coordinate newTargetCoord = Coord;
                    // The original first observation supplies every field that the computed
                    // reading does not overwrite.
                    CreateNewTSRawData(station, tsRawData0, calcRawData, ref newTSRawData, ref newTargetCoord);
                    TSRawData = newTSRawData;
                    Coord = newTargetCoord;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

            return ret;
        }

        //--------------------------------------------------------
        /// <summary>
        /// 円柱法オフセット算出
        /// </summary>
        /// <param name="station">器械点</param>
        /// <param name="tsRawDataP0">１回目観測データ</param>
        /// <param name="tsRawDataP1">P1コード付き観測データ</param>
        /// <param name="tsRawDataP2">P2コード付き観測データ</param>
        /// <param name="sd">設定する斜距</param>
        /// <returns>true:算出成功</returns>
        //--------------------------------------------------------
        public bool CalcCylinder(Station station, TSRawData tsRawDataP0, TSRawData tsRawDataP1, TSRawData tsRawDataP2, Distance sd)
        {
            // Same flow as CalcAngle, but it uses a pole calculation with two or three sightings
            // and also returns a radius through Radian.
            bool ret = false;

            try
            {
                RawDataInfoHaVaSdHt rawDataP0 = SetRawDataInfoHaVaSdHt(tsRawDataP0);
                // Slot 0 holds the P1 sighting and slot 1 the P2 sighting. A null P2 gives a
                // record with unset angles, and the two-point branch below never reads that slot.
                RawDataInfoHaVa[] rawDataP1P2 = new RawDataInfoHaVa[2];
                rawDataP1P2[0] = SetRawDataInfoHaVa(tsRawDataP1);
                rawDataP1P2[1] = SetRawDataInfoHaVa(tsRawDataP2);

                // This is the target coordinate of the first observation. It is passed to the pole
                // calculation together with the instrument coordinate and height.
                Coordinate targetCoord = station.GetTargetCoordinate(tsRawDataP0);

                MeasureOffsetStatus status = MeasureOffsetStatus.Other;

                // An empty slope distance is treated as zero. For example, a blank offset entry
                // runs the calculation with sd = 0.0 instead of failing.
                if (sd == Distance.DataEmpty)
                {
                    sd = (Distance)0.0;
                }

                // This stays DataEmpty unless the pole calculation writes it, and it reaches
                // Radian only on success.
                Distance resultRadian = Distance.DataEmpty;

                // A missing P2 observation selects the two-point method; with both P1 and P2 the
                // three-point method runs. Either method writes the corrected first reading back
                // into rawDataP0.
                if (tsRawDataP2 == null)
                {
                    status = MeasureOffset.CalcOffsetPoleBy2Pts(rawDataP0,
                        targetCoord, sd,
                        station.InstrumentCoordinate,
                        station.InstrumentHeight, rawDataP1P2[0],
                        out resultRadian, out rawDataP0);
                }
                else
                {
                    status = MeasureOffset.CalcOffsetPoleBy3Pts(rawDataP0,
                        targetCoord, sd,
                        station.InstrumentCoordinate,
                        station.InstrumentHeight, rawDataP1P2,
                        out resultRadian, out rawDataP0);
                }

                if (status == MeasureOffsetStatus.General)
                {
                    // Same horizontal-angle handling as in CalcAngle, so both methods return
                    // angles in the same convention.
                    if (rawDataP0.Ha != Angle.DataEmpty)
                    {
                        rawDataP0.Ha = BasicCalc2D.TurnHAngle(rawDataP0.Ha);
                    }

                    ret = true;

                    // 生データオフセット値差し替え
                    TSRawData newTSRawData = TSRawData;
                    Coordinate newTargetCoord = Coord;
                    // tsRawDataP0, not the corrected record, is the template, so fields outside
                    // angles and distances come from the first observation.
                    CreateNewTSRawData(station, tsRawDataP0, rawDataP0, ref newTSRawData, ref newTargetCoord);
                    TSRawData = newTSRawData;
                    Coord = newTargetCoord;
                    // Radian is written only here; CalcAngle leaves it unchanged.
                    Radian = resultRadian;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

            return ret;
        }

        //--------------------------------------------------------
        /// <summary>
        /// TS生データの変換
        /// </summary>
        /// <param name="tsRawData">変換前TS生データ</param>
        /// <returns>RawDataInfoHaVaSdHt</returns>
        //--------------------------------------------------------
        private static RawDataInfoHaVaSdHt SetRawDataInfoHaVaSdHt(TSRawData tsRawData)
        {
            // Builds the full reading: the horizontal angle goes through TurnHAngle, and slope
            // distance, vertical angle and target height are taken as they are.
            var rawData = new RawDataInfoHaVaSdHt()
            {
                Ha = BasicCalc2D.TurnHAngle(tsRawData.HorizontalAngle),
                Sd = tsRawData.SlopeDistance,
                Va = tsRawData.VerticalAngle,
                Ht = tsRawData.TargetHeight
            };

            return rawData;
        }

        //--------------------------------------------------------
        /// <summary>
        /// TS生データの変換
        /// </summary>
        /// <param name="tsRawData">変換前TS生データ</param>
        /// <returns>RawDataInfoHaVa</returns>
        //--------------------------------------------------------
        private static RawDataInfoHaVa SetRawDataInfoHaVa(TSRawData tsRawData)
        {
            var rawData = new RawDataInfoHaVa();

            // A null observation yields a record whose angles are left at their initial values
            // instead of throwing; CalcCylinder relies on this when P2 is missing.
            if (tsRawData != null)
            {
                rawData.Ha = BasicCalc2D.TurnHAngle(tsRawData.HorizontalAngle);
                rawData.Va = tsRawData.VerticalAngle;
            }

            return rawData;
        }

        //--------------------------------------------------------
        /// <summary>
        /// 新規TSRawDataを作成
        /// </summary>
        /// <param name="station">器械点</param>
        /// <param name="tsRawData">元のTSRawData</param>
        /// <param name="rawDataInfo">オフセット計算した生データ</param>
        /// <param name="calcTSRawData">算出したTSRawData</param>
        /// <param name="coord">算出した座標</param>
        //--------------------------------------------------------
        private static void CreateNewTSRawData(Station station, TSRawData tsRawData, RawDataInfoHaVaSdHt rawDataInfo, ref TSRawData calcTSRawData, ref Coordinate coord)
        {
            // Copy runs first so the setters below overwrite the values it brought from the
            // original observation.
            calcTSRawData.Copy(tsRawData);
            calcTSRawData.SetAngle(rawDataInfo.Ha, rawDataInfo.Va);
            calcTSRawData.SetSlopeDistance(rawDataInfo.Sd);

            // The horizontal distance is recomputed from the new slope distance and vertical angle
            // and passed for both arguments, so the stale value from the copied observation is not
            // kept.
            double hd = (double)RawData.CalcHorizontalRawDistance(rawDataInfo.Sd, rawDataInfo.Va);
            calcTSRawData.SetHorizontalDistance((Distance)hd, (Distance)hd);

            // The target coordinate is computed from the finished observation, so it must come
            // after every setter above.
            coord = station.GetTargetCoordinate(calcTSRawData);
        }
    }
}
