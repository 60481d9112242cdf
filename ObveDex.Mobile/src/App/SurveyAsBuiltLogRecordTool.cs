/*
 * Writes as-built survey results to the job log as tagged start/end records. LogWrite is the entry
 * point. It opens a calculation block for the plan line and width only when LogCompare reports a
 * change from the last logged data, ending the previous block first if BPEPWrite is set. It then
 * always writes a child record with the measured-versus-plan differences. LogEnd closes an open
 * block and clears BPEPWrite, so each calculation block is closed either by the next differing
 * calculation or by LogEnd. LogWrite_RoadOffset writes a self-contained road-point record with the
 * height difference and slope measured from the cross-section centre.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
namespace ObveDex.Mobile.App
{
    public class SurveyAsBuiltLogRecordTool
    {
        /// <summary>
        /// AsBuilt施工管理 ログ記録の幅出し情報
        /// </summary>
        private static bool LogWrite_RoadOffset(DataCenter dataCenter, SurveyCoordinate saveCoordinate, StakeoutRoadPointLogic data)
        {
            // All four objects must be present; otherwise nothing is logged and false is returned.
            if ((dataCenter != null) && (saveCoordinate != null) && (data != null) && (data.RoadPlan != null))
            {
                Distance offsetDist = data.RoadPlan.OffsetDist;

                // The user-defined cross section wins when IsUserXSection is set. Its centre and
                // name become the reference point, wrapped in a new SurveyCoordinate.
                SurveyCoordinate xSectionCoord = new SurveyCoordinate(data.IsUserXSection ? data.UserXSection.CenterCoordinate : data.XSection.CenterCoordinate);
                xSectionCoord.PointName = data.IsUserXSection ? data.UserXSection.Name : data.XSection.Name;
                var logRecord = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                logRecord.LogStart(TagNo.CogoRoadPt);
                // 座標名
                logRecord.LogOutValue(AtrNo.CogoRefPt_CP, xSectionCoord.PointName);
                // 測点位置(N)
                logRecord.LogOutValue(AtrNo.CogoRefPt_CPN, xSectionCoord.Coordinate.N);
                // 測点位置(E)
                logRecord.LogOutValue(AtrNo.CogoRefPt_CPE, xSectionCoord.Coordinate.E);
                // 測点位置(Z)
                if (xSectionCoord.Coordinate.Z != Distance.DataEmpty)
                {
                    // When the cross-section centre has no Z, the road plan's centre Z is logged
                    // instead. When both are empty, the Z attribute is left out.
                    logRecord.LogOutValue(AtrNo.CogoRefPt_CPZ, xSectionCoord.Coordinate.Z);
                }
                else if (data.RoadPlan.CenterCoord.Z != Distance.DataEmpty)
                {
                    logRecord.LogOutValue(AtrNo.CogoRefPt_CPZ, data.RoadPlan.CenterCoord.Z);
                }
                // 設計位置
                logRecord.LogOutValue(AtrNo.StkBatt_FCL, offsetDist);
                Distance verticalDistance;
                Distance slope;
                // Measured from the saved coordinate to the cross-section centre. The design
                // offset serves only as the slope's divisor.
                CalcVD_Slope(saveCoordinate.Coordinate, xSectionCoord.Coordinate, offsetDist, out verticalDistance, out slope);
                // 高低差
                if (verticalDistance != Distance.DataEmpty)
                {
                    logRecord.LogOutValue(AtrNo.StnKln_VD, verticalDistance);
                }
                // センターからの勾配
                if (slope != Distance.DataEmpty)
                {
                    logRecord.LogOutValue(AtrNo.SvAsBLT_SlopeCL, slope);
                }
                // 座標/高さ
                logRecord.LogOutCoordC1(saveCoordinate, true);
                // ログの記録終了
                logRecord.LogEnd();
                return true;
            }
            return false;
        }
        /// <summary>
        /// The height difference is the saved Z minus the centre Z, and the slope is that
        /// difference as a percentage of the absolute offset. Example: saved Z 12.30, centre Z
        /// 12.00 and width -6.00 give VD 0.30 and slope 0.30 / 6.00 × 100 = 5, the same for either
        /// side of the centre.
        /// </summary>
        private static void CalcVD_Slope(Coordinate saveCoord, Coordinate centerCoord, Distance width, out Distance verticalDistance, out Distance slope)
        {
            // 高低差
            verticalDistance = saveCoord.Z - centerCoord.Z;

            // 勾配 (%)
            if (RoundCalc.Round(width) == (Distance)0d)
            {
                // A width that rounds to zero yields an empty slope instead of a division by zero,
                // and the caller then leaves the slope out of the log.
                slope = Distance.DataEmpty;
            }
            else
            {
                slope = (verticalDistance / (Distance)Math.Abs((double)width)) * (Distance)100d;
            }
        }

        /// <summary>
        /// AsBuilt施工管理結果 ログ記録
        /// </summary>
        public static bool LogWrite(StakeoutRoadPointLogic data)
        {
            // Nothing is written without road measurement data. data.DataCenter must also be set,
            // because its writer and station are read here.
            if (data != null && data.RoadMeasure != null)
            {
                LogRecord log = new LogRecord(data.DataCenter.LogWriter, data.DataCenter.CurrentStation);
                // 同じ設計線同じ設計横幅の場合は重複して記録しない
                if (!data.LogCompare.CompareData(data))
                {
                    // Repeated points on the same design line and width skip this step and add
                    // only their child records under the calculation block last written.
                    LogAsBuiltCalc(log, data);
                }
                // The result is the child-record outcome, which is true whenever log and data
                // exist.
                return LogChildAsBuiltData(log, data);
            }
            return false;
        }
        /// <summary>
        /// 座標等の校正ログを格納
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static bool LogAsBuiltCalc(LogRecord log, StakeoutRoadPointLogic data)
        {
            if (log != null && data != null)
            {
                SurveyAsBuiltLogCompare compare = data.LogCompare;
                // 1つ以上の設計線の記録が発生している場合EPを記録する
                if (compare.BPEPWrite)
                {
                    // A previous calculation block is still open, so LogEnd closes it before the
                    // new one starts.
                    log.LogEnd();
                }
                // Remembered before logging so that the next LogWrite compares against this data.
                compare.SetData(data);
                // ログ記録(施工管理-計算)
                log.LogStart(TagNo.SvyAsBuiltCalc);

                // 方向
                log.LogOutAtrb(AtrNo.SvAsBLT_Direction, (int)data.Dimention);
                // 座標名
                log.LogOutValue(AtrNo.CogoRefPt_CP, data.RoadPlan.OffsetPtName);
                // 測点位置（計画データN）
                log.LogOutValue(AtrNo.CogoRefPt_CPN, data.RoadPlan.CenterCoord.N);
                // 測点位置（計画データE）
                log.LogOutValue(AtrNo.CogoRefPt_CPE, data.RoadPlan.CenterCoord.E);
                // 測点位置（計画データZ）
                log.LogOutValue(AtrNo.CogoRefPt_CPZ, data.RoadPlan.CenterCoord.Z);

                Distance slope, width;
                // Both start empty. Width and slope are written only when CalcWidthSlope succeeds,
                // so a failed calculation leaves them out of the block instead of logging empty
                // values.
                width = slope = Distance.DataEmpty;
                // センターからの幅、センターからの勾配
                if (StakeoutRoadSelectPointView.CalcWidthSlope(data, ref width, ref slope))
                {
                    //幅データにセンターからの幅を記録
                    log.LogOutValue(AtrNo.SvAsBLT_Width, width);
                    //勾配データにセンターからの勾配を記録
                    log.LogOutValue(AtrNo.SvAsBLT_SlopeCL, slope);                
                }

                return true;
            }
            return false;
        }
        /// <summary>
        /// 幅出し、通り出し、スロープ、高さの校正ログを格納
        /// </summary>
        /// <param name="log"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static bool LogChildAsBuiltData(LogRecord log, StakeoutRoadPointLogic data)
        {
            if (log != null && data != null)
            {
                bool _3DFlag = (data.Dimention == Dimention.Dimention_3D ? true : false);
                //AsBuilt施工管理　2D/3D設計内容が異なるパターン対応
                Distance diffH, diffLen, diffCumulative;
                diffH = diffLen = diffCumulative = Distance.DataEmpty;
                // The return value is not checked. Any difference CalcDiff does not fill stays at
                // DataEmpty and is passed on as such.
                SurveyAsBuiltMeasureTSView.CalcDiff(data.RoadMeasure, data.RoadPlan, ref diffH, ref diffLen, ref diffCumulative);
                //河川の場合センター幅の符号をマイナスにする
                Distance operatorChg = (Distance)(SurveyAsBuiltResultView.IsStructureTypeRiver(data.DataCenter) ? -1d : 1d);
                log.LogChildAsBuiltData(data.StakeoutInfo.RawData, data.RoadMeasure.Name, data.RoadMeasure.CumulativeDist,
                    operatorChg * data.RoadMeasure.OffsetDist, data.RoadMeasure.OffsetCoord.Z, data.RoadMeasure.OffsetCoord,
                    data.RoadMeasure.CenterCoord, diffH, operatorChg * diffLen, diffCumulative,
                    data.RoadMeasure.TangentLineAngle, string.Empty, _3DFlag, data.DataCenter);

                return true;
            }
            return false;
        }
        /// <summary>
        /// ログ記録(施工管理)
        /// </summary>
        /// <param name="data"></param>
        public static void LogEnd(StakeoutRoadPointLogic data)
        {
            // data and its LogCompare must be set; there is no open block to end unless BPEPWrite
            // says so.
            SurveyAsBuiltLogCompare compare = data.LogCompare;
            if (compare.BPEPWrite)
            {
                LogRecord log = new LogRecord(data.DataCenter.LogWriter, data.DataCenter.CurrentStation);
                log.LogEnd();
                // Cleared so that a second LogEnd, or the next LogAsBuiltCalc, does not end the
                // same block twice.
                compare.BPEPWrite = false;
            }
         
        }

    }
}
