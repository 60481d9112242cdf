/*
 * Writes the road reference-point records of the road width-stake calculation to the log through
 * LogRecord. LogWrite writes a CogoRefPt header record only when the LogCompare of the
 * StakeoutRoadPointLogic reports that the reference data changed. Before that header it closes any
 * earlier one that BPEPWrite still marks as written. It then appends one RefPtData record for the
 * chosen point in every case. LogEnd closes a still-marked header at the end and clears BPEPWrite,
 * so a screen calls LogWrite for each result and LogEnd once when it is done.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App{
    /// <summary>
    /// SurveyAsbuilCheckLogクラスを使用時に、ログ記録に用いている共用メソッドを提供する型です。
    /// </summary>
    public class CogoRoadRefLogRecordTool{
        #region 道路基準点計算　ログ記録

        /// <summary>
        /// 道路幅杭計算画面から、道路線基準点でログ出力するメソッドです。
        /// </summary>
        /// <returns>実行結果</returns>
        public static bool LogWrite(StakeoutRoadPointLogic data, RoadPosition roadPosition, SurveyCoordinate surveyCoordinate) {
            // A null among the data, its DataCenter, the road position or the coordinate skips all
            // writing and returns false.
            if (data != null && data.DataCenter != null && roadPosition != null && surveyCoordinate != null){
                LogRecord log = new LogRecord(data.DataCenter.LogWriter, data.DataCenter.CurrentStation);

                // 道路線基準点と道路名称を変更したかどうかを確認してから、ログ出力を行う
                if (!data.LogCompare.CompareData(data)){
                    LogCogoRoadRef(log, data);
                }

                return LogChildCogoRoadRef(log, roadPosition, surveyCoordinate);
            }
            return false;
        }

        /// <summary>
        /// 道路線基準点を記録するためのメソッドです。
        /// </summary>
        /// <param name="log">ログ記録に用いるLogRecordオブジェクト</param>
        /// <param name="data">施工図計算から抽出したデータ</param>
        /// <returns>実行結果</returns>
        private static bool LogCogoRoadRef(LogRecord log, StakeoutRoadPointLogic data) {
            if (log != null && data != null) {
                SurveyAsBuiltLogCompare _logCompare = data.LogCompare;
                // An earlier header still marked by BPEPWrite is ended first, so the earlier
                // record is closed before the new one starts.
                if (_logCompare.BPEPWrite) {
                    log.LogEnd();
                }
                // Storing the current data in the comparer makes the next CompareData call match
                // until the road reference changes again. This keeps the header from being written
                // again for every point.
                _logCompare.SetData(data);
                log.LogOutBPEP(data.DataCenter, TagNo.CogoRefPt);
                return true;
            }
            return false;
        }

        /// <summary>
        /// ログレコードの出力を行うメソッドです。
        /// </summary>
        /// <param name="log">ログ記録に用いるLogRecordオブジェクト</param>
        /// <param name="roadPosition">抽出した施工図データ</param>
        /// <param name="surveyCoordinate">選択座標</param>
        /// <returns>実行結果</returns>
        private static bool LogChildCogoRoadRef(LogRecord log, RoadPosition roadPosition, SurveyCoordinate surveyCoordinate) {
            if (log != null && roadPosition != null && surveyCoordinate != null) {
                log.LogStart(TagNo.RefPtData);
                log.LogOutCoord(surveyCoordinate.PointName, surveyCoordinate.Coordinate,
                    AtrNo.Coord_Point, AtrNo.Coord_N, AtrNo.Coord_E, AtrNo.Coord_Z);
                log.LogOutValue<string>(AtrNo.CogoRefPt_CP, roadPosition.Name);             //道路線基準点名
                log.LogOutValue(AtrNo.CogoRefPt_CPN, roadPosition.CenterCoord.N);           //道路線基準点N
                log.LogOutValue(AtrNo.CogoRefPt_CPE, roadPosition.CenterCoord.E);           //道路線基準点E
                // Z is left out for a reference point without height, that is, when Z equals
                // Distance.DataEmpty.
                if (roadPosition.CenterCoord.Z != Distance.DataEmpty) {
                    log.LogOutValue(AtrNo.CogoRefPt_CPZ, roadPosition.CenterCoord.Z);       //道路線基準点Z
                }
                log.LogOutValue(AtrNo.SvOfsL_Width, roadPosition.OffsetDist);               //計算結果(幅杭量)
                log.LogOutValue(AtrNo.SvOfsL_Height, roadPosition.OffsetCoord.Z);           //計算結果(高さ)
                log.LogOutValue(AtrNo.CogoRefPt_AddDist, roadPosition.CumulativeDist);      //計算結果(累積距離)
                log.LogEnd();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 道路幅杭計算画面で、TagNo.CogoRefPtのEventを記録する際に使用するメソッドです。
        /// (Eventのみをended状態に設定して終了段階で出力するメソッド)
        /// </summary>
        /// <param name="data">BPEPレコードを出力するためのロジックを持つ道路幅杭計算データ</param>
        public static void LogEnd(StakeoutRoadPointLogic data) {
            // data, its LogCompare and, when BPEPWrite is set, its DataCenter must not be null
            // here.
            SurveyAsBuiltLogCompare _logCompare = data.LogCompare;
            if (_logCompare.BPEPWrite) {
                LogRecord log = new LogRecord(data.DataCenter.LogWriter, data.DataCenter.CurrentStation);
                log.LogEnd();
                // Clearing the flag lets the next LogWrite start a fresh header without ending
                // this one a second time.
                _logCompare.BPEPWrite = false;
            }
        }
        #endregion
    }
}
