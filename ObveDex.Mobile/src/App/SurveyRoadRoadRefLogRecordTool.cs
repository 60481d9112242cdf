/*
 * Writes the as-built reference point to the survey log as a header block followed by a child
 * block for the point. LogWrite writes a new header only when data.LogCompare reports that the
 * data differs from what was last written. It then always attempts the child block with the road
 * position and the measured coordinate. The open-header state lives in data.LogCompare rather than
 * in the short-lived LogRecord, and LogEnd uses the same logic object to close a header left open.
 */
using ObveDex.Mobile.Common;
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ログデータレコード作成クラス
    /// </summary>
    public class SurveyRoadRoadRefLogRecordTool
    {
        /// <summary>
        /// 道路用計画のログを作成する
        /// </summary>
        public static bool LogWrite(StakeoutRoadPointLogic data)
        {
            if (data != null && data.DataCenter != null)
            {
                RoadPosition roadPosition = data.RoadMeasure;
                SurveyCoordinate surveyCoordinate = data.StakeoutInfo.MeasureCoordinate;
                
                LogRecord log = new LogRecord(data.DataCenter.LogWriter, data.DataCenter.CurrentStation);
                
                if (! data.LogCompare.CompareData(data))
                {
                    LogCogoRoadRef(log, data);
                }

                // Returns false when there is no road position, even if a header was just written.
                return LogChildCogoRoadRef(log, roadPosition, surveyCoordinate);
            }
            return false;
        }

        /// <summary>
        /// 道路用計画を作成所を作成する
        /// </summary>
        private static bool LogCogoRoadRef(LogRecord log, StakeoutRoadPointLogic data)
        {
            if (log != null && data != null)
            {
                var compare = data.LogCompare;
                // An open header is closed first so headers do not nest; SetData then records the
                // current data for the next CompareData to compare against.
                if (compare.BPEPWrite)
                {
                    log.LogEnd();
                }

                compare.SetData(data);

                log.LogOutBPEP(data.DataCenter, TagNo.SvyAsBuiltRefPt);
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// 子画面データを作成する
        /// </summary>
        private static bool LogChildCogoRoadRef(LogRecord log, RoadPosition roadPosition, SurveyCoordinate surveyCoordinate)
        {
            if (log != null && roadPosition != null && surveyCoordinate != null)
            {
                log.LogStart(TagNo.RefPtData);

                log.LogOutCoord(surveyCoordinate.PointName, surveyCoordinate.Coordinate, AtrNo.Coord_Point, AtrNo.Coord_N, AtrNo.Coord_E, AtrNo.Coord_Z);
                log.LogOutValue(AtrNo.CogoRefPt_CP,		roadPosition.Name);
                log.LogOutValue(AtrNo.CogoRefPt_CPN,	roadPosition.CenterCoord.N);
                log.LogOutValue(AtrNo.CogoRefPt_CPE,	roadPosition.CenterCoord.E);
                // The centre height is left out, rather than logged as an empty value, when it is
                // Distance.DataEmpty.
                if (roadPosition.CenterCoord.Z != Distance.DataEmpty)
                {
                        log.LogOutValue(AtrNo.CogoRefPt_CPZ,	roadPosition.CenterCoord.Z);
                }
                log.LogOutValue(AtrNo.SvOfsL_Width,		roadPosition.OffsetDist);
                log.LogOutValue(AtrNo.SvOfsL_Height,	roadPosition.OffsetCoord.Z);
                log.LogOutValue(AtrNo.CogoRefPt_AddDist,roadPosition.CumulativeDist);

                log.LogEnd();

                return true;
            }
            return false;
        }

        /// <summary>
        /// 座標データログ作成終了処理
        /// </summary>
        public static void LogEnd(StakeoutRoadPointLogic data)
        {
            // Closes the header only when one is open and then clears BPEPWrite, so a second call
            // writes no further end.
            var compare = data.LogCompare;
            if (compare.BPEPWrite)
            {
                LogRecord log = new LogRecord(data.DataCenter.LogWriter, data.DataCenter.CurrentStation);
                log.LogEnd();
                compare.BPEPWrite = false;
            }
        }
    }
}
