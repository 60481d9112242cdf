/*
 * Checks a point name and then saves one total-station raw observation under it. CheckPointName
 * runs three checks in order and stops at the first failure. The name must not be empty, it must
 * differ from the current instrument station's name, and if a basic-measure coordinate of that
 * name already exists, the user must agree to add another. AddToDB writes the name, target height
 * and code onto the raw data. It stores a back-sight record when the station has none yet, writes
 * the log, saves the raw data with its note and shows a confirmation. Both paths rely on the
 * DataCenter given to the constructor.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace ObveDex.Mobile.App
{
    internal class BasicMsrRecordRawTool
    {
        #region メンバ変数・プロパティ
        /// <summary>
        /// データセンタ
        /// </summary>
        private DataCenter DataCenter { get; set; }
        #endregion
        #region 公開メソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        public BasicMsrRecordRawTool(DataCenter dataCenter)
        {
            // Stored as given. CheckSameNameOverWriteStation reads its CurrentStation directly, so
            // the data center and its current station must be set before CheckPointName runs.
            DataCenter = dataCenter;
        }
        /// <summary>
        /// 点名チェック
        /// </summary>
        /// <param name="pointName">座標名</param>
        /// <returns>True:エラーなし  False:エラーあり</returns>
        public async Task<bool> CheckPointName(string pointName)
        {
            // && short-circuits, so the database lookup and the question dialog run only when the
            // name is non-empty and differs from the instrument name. At most one warning or
            // question is shown per call.
            return CheckPointNameMain(pointName) && CheckSameNameOverWriteStation(DataCenter, pointName) && await CheckSameNameOverWriteRecordPointMain(DataCenter, pointName);
        }
        /// <summary>
        /// 観測保存
        /// </summary>    
        /// <returns>true:保存成功 false:保存失敗</returns>
        public bool AddToDB(TSRawData tsRawData, string pointName, Distance targetHeight, string code, string note)
        {
            // Does not call CheckPointName itself, so callers that need the name validated run
            // that check first.
            return AddToDBMain(DataCenter, tsRawData, pointName, targetHeight, code, note);
        }
        #endregion
        #region 入力チェックメソッド
        /// <summary>
        /// 点名チェック
        /// </summary>
        /// <param name="pointName">点名</param>
        /// <returns>True:エラーなし  False:エラーあり</returns>
        private static bool CheckPointNameMain(string pointName)
        {
            // Null and "" fail alike, with the same warning.
            if (string.IsNullOrEmpty(pointName))
            {
                // 点名が入力されていない/見つからない場合はここで終了
                MesBox.ShowWarning(Resources.CommonMessage_InputPointName);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 器械機械高・器械点名との整合性をチェック
        /// </summary>
        /// <param name="pointName">点名</param>
        /// <returns>True:エラーなし  False:エラーあり</returns>
        private static bool CheckSameNameOverWriteStation(DataCenter instance, string pointName)
        {
            // 器械機械高の点名と同じ点名をチェック
            if (instance.CurrentStation.InstrumentName == pointName)
            {
                // 器械の名前と同じです
                MesBox.ShowWarning(Resources.CommonMessage_InstSameName);
                // Reached only on an exact, case-sensitive string match, so "P1" and "p1" count as
                // different names here.
                return false;
            }
            return true;
        }
        /// <summary>
        /// 座標記録点、計算結果記録点の同じ点名をチェック
        /// </summary>
        /// <param name="pointName">点名</param>
        /// <returns>True:エラーなし  False:エラーあり</returns>
        private static async Task<bool> CheckSameNameOverWriteRecordPointMain(DataCenter dataCenter, string pointName)
        {
            // A null data center counts as a failed check, not a pass.
            if (dataCenter != null)
            {
                // 記録した座標データに入力した座標名が含まれるかチェック
                CoordinateControl coordControl = new CoordinateControl(dataCenter);
                // The search already filters by name and type. Find then applies
                // IsPointNameTypeEqu as well, so only a coordinate that also passes that
                // comparison counts as a duplicate.
                List<SurveyCoordinate> surveyCoordList = coordControl.SearchCoordinateByNameAndType(pointName, SurveyCoordinate.RecordedFunctionT.BasicMeasure);
                SurveyCoordinate coord = surveyCoordList.Find(coord1 => coord1.IsPointNameTypeEqu(pointName, SurveyCoordinate.RecordedFunctionT.BasicMeasure));
                bool isExistRecordPnt = (coord != null);
                // A duplicate is not rejected outright. The user is asked, and a yes lets a second
                // coordinate with the same name be added, while a no fails the check.
                if (isExistRecordPnt == false)
                {
                    // 見つからない場合
                    return true;
                }
                // "すでに観測した座標が存在します\r\n座標を追加しますか？"
                return (await MesBox.ShowQuestionAsync(Resources.BasicMeasureMessage_AddSameNameRecordedPoint));
            }
            return false;
        }
        #endregion
        #region DB保存系メソッド
        /// 観測データ保存
        private static bool AddToDBMain(DataCenter dataCenter, TSRawData tsRawData, string pointName, Distance targetHeight, string code, string note)
        {
            // Any missing argument returns false before the raw data is touched. Inside the block
            // the fields are set first, so the back-sight record, the log and the saved raw data
            // all see the new name, target height and code on the same object.
            if (dataCenter != null && tsRawData != null && !string.IsNullOrEmpty(pointName))
            {
                // データを保存
                SetTSRawData(pointName, targetHeight, code, ref tsRawData);

                // Only the first observation at a station without stored back-sight rows produces
                // a record here. At later calls the rows exist and the step does nothing.
                AddToDB_BSRaw(dataCenter, tsRawData, pointName);

                // Logged before the raw data is saved because LogWrite may switch the offset type
                // to FOBS, and AddToDB_NewRawData then receives that changed type.
                LogWrite(dataCenter, tsRawData);

                BasicMeasureControl.AddToDB_NewRawData(dataCenter, tsRawData, note);

                MesBox.ShowRecordRawDataMessage(tsRawData);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 観測データにデータを入力
        /// </summary>
        /// <returns>true:保存成功 false:保存失敗</returns>
        private static bool SetTSRawData(string pointName, Distance targetHeight, string code, ref TSRawData tsRawData)
        {
            // Overwrites the three fields on the existing object. The reference itself is never
            // replaced, even though it is passed by ref.
            if (tsRawData != null)
            {
                tsRawData.PointName = pointName;
                tsRawData.TargetHeight = targetHeight;
                tsRawData.PointCode = code;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 器械設置に使用したBS観測データ保存
        /// </summary>
        /// <returns>true:保存成功 false:保存失敗</returns>
        private static bool AddToDB_BSRaw(DataCenter dataCenter, TSRawData tsRawData, string pointName)
        {
            if (dataCenter != null && tsRawData != null && !string.IsNullOrEmpty(pointName))
            {
                // Back-sight rows already stored for the current station. A null result is handled
                // the same as an empty list.
                List<DbBasicMeasurePnt> bsPDbList = DbBasicMeasurePnt.SearchDbByStationID(dataCenter.DBConnection, dataCenter.CurrentStation.StationID);
                //BS観測データが保存されていない場合
                if (bsPDbList == null || bsPDbList.Count == 0)
                {
                    //器械点名からBS点名に変更したものをBS観測データに追加
                    Station station = dataCenter.CurrentStation;
                    // The station's back-sight name is set to the new point name before the
                    // station is stored with this raw observation.
                    station.SetBackSightName(pointName);
                    StationControl.AddToDB_BSRaw(dataCenter, tsRawData, station);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// ログファイルに観測データ記録
        /// </summary>
        private static void LogWrite(DataCenter dataCenter, TSRawData tsRawData)
        {
            // Without a log writer nothing is logged and the offset type stays as it was.
            if (dataCenter.LogWriter != null)
            {
                var logRecord = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);

                // Non-FOBS observations go through the offset logger. When that logger reports a
                // written record, the observation's type becomes FOBS from here on. FOBS
                // observations get the FOBS base record instead.
                if (tsRawData.Offset.OffsetType != TSRawData.OffsetTypeEnum.FOBS)
                {
                    if (BasicMsrRecordCoordTool.OffsetLog(logRecord, tsRawData))
                    {
                        // ログ記録の為、オフセットを解析しない
                        tsRawData.Offset.OffsetType = TSRawData.OffsetTypeEnum.FOBS;
                    }
                }
                else
                {
                    // FOBSログ用記録
                    logRecord.LogFobsBase(tsRawData, dataCenter);
                }
            }
        }
        #endregion
    }
}
