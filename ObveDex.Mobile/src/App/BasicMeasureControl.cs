/*
 * Reads, creates, overwrites and deletes basic measurement point records. Each record links a note
 * to a TS or GNSS raw observation row, and that row links to a point name row and optionally to a
 * computed coordinate. The public entry points take a DataCenter, and every helper works through
 * its shared DBConnection. Most write paths wrap their steps in BeginTransaction and
 * CommitTransaction, call RollBackTransaction on failure, and turn unexpected exceptions into
 * DCException codes. Lookups run from a record ID through GetDbBasicMeasurePnt and GetRawData to
 * the raw row and its point name, and height edits are carried into the linked coordinate's Z and
 * the in-memory global lists. Order matters: coordinates are stored before the raw rows that
 * reference them, point names before raw rows, and on delete the coordinate goes before its raw
 * row.
 */
#region using

using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

#endregion

namespace  ObveDex.Mobile.App
{
    #region class BasicMeasureControl

    /// <summary>
    /// クラスライブラリ / ルーチン情報格納クラス／BasicMeasureﾃﾞｰﾀ制御クラス
    /// </summary>
    public class BasicMeasureControl
    {
        #region メソッド(パブリック)

        /// <summary>
        /// 座標IDを取得
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="id">BasicMsrPntID</param>
        /// <param name="coordID">座標計算を行っていた場合の座標ID</param>
        /// <returns>True:座標計算を行っていた場合/False:その他</returns>
        public static bool CheckIncludeCoordinate(DataCenter instance, int id, out int coordID)
        {
            // 座標計算を行っていたかを検索する
            string note = string.Empty;
            // The note output is discarded here. Only whether a record with this ID exists
            // matters, and GetRawData below repeats the same lookup.
            DbBasicMeasurePnt basicMsrPnt = BasicMeasureControl.GetDbBasicMeasurePnt(instance, id, out note);
            if (basicMsrPnt == null)
            {
                // No record with this ID, so the method reports no coordinate and uses 0 as the
                // neutral ID.
                coordID = 0;
                return false;
            }

            // RawID取得
            DbTSRawData tsRaw    = null;
            DbGPSRawData gpsRaw  = null;
            string      tmp      = string.Empty;
            string      pName    = tmp;
            string      pCode    = tmp;
            string      note2    = tmp;
            // GetRawData fills only the raw object that matches the record's stored raw ID, so at
            // most one of tsRaw and gpsRaw becomes non-null. The name, code and note outputs are
            // not used by this method.
            BasicMeasureControl.GetRawData(instance, id, ref pName, ref pCode, ref note2, ref tsRaw, ref gpsRaw);

            // 取得した外業ローデータ、出し分け
            if (tsRaw != null)
            {
                // 座標計算を行っていた場合
                if (tsRaw.CoordID.HasValue == true)
                {
                    // The TS raw is checked first. For example, a record whose TS raw has CoordID
                    // 42 returns true with coordID 42.
                    coordID = tsRaw.CoordID.Value;
                    return true;
                }
            }
                
            // Reached when the record has no TS raw, or its TS raw was never used in a coordinate
            // calculation.
            if (gpsRaw != null)
            {
                // 座標計算を行っていた場合
                if (gpsRaw.CoordID.HasValue == true)
                {
                    coordID = gpsRaw.CoordID.Value;
                    return true;
                }
            }
 
            // Either a raw row exists but has a null CoordID, or the record holds no raw row at
            // all.
            coordID = 0;
            return false;
        }

        /// <summary>
        /// 指定した瞬時単点観測点データをリネーム/上書きする
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="coordinate">座標</param>
        /// <param name="rawData">観測データ</param>
        /// <param name="note">備考</param>
        public static void OverwriteToDB_BasicMeasurePnt(DataCenter instance, SurveyCoordinate coordinate, BaseRawData rawData, string note)
        {
            // Dispatches on the runtime type of rawData, trying TS first and then GNSS. A null
            // value or any other BaseRawData subtype falls through, and nothing is written.
            TSRawData tsRaw = rawData as TSRawData;
            if (tsRaw != null)
            {
                BasicMeasureControl.OverwriteToDB_BasicMeasurePntTS(instance, coordinate, tsRaw, note);
                return;
            }
            GNSSRawData gnssRaw = rawData as GNSSRawData;
            if (gnssRaw != null)
            {
                BasicMeasureControl.OverwriteToDB_BasicMeasurePntGNSS(instance, coordinate, gnssRaw, note);
                return;
            }
        }
        
       /// <summary>
        /// 指定したデータ(TS)をリネーム/上書きする
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
       /// <param name="coordinate">座標</param>
       /// <param name="tsRawData">観測データ</param>
       /// <param name="note">備考</param>
        private static void OverwriteToDB_BasicMeasurePntTS(DataCenter instance, SurveyCoordinate coordinate, TSRawData tsRawData, string note)
        {
            // Every step below runs in one transaction on instance.DBConnection. A DCException is
            // rethrown after rollback with its own ID, and any other exception becomes
            // ErrorUpdateToDB.
            try
            {
                // トランザクション開始
                instance.DBConnection.BeginTransaction();

                // 基準点ID取得
                DbBasicMeasurePnt dbBasicMsrPnt = DbBasicMeasurePnt.SearchDbByCoordID(instance.DBConnection, coordinate.CoordID);
                // No record is tied to this coordinate yet, so a fresh raw row and record are
                // created for it. A CoordID of 0 means the coordinate has no stored ID, and
                // throwing sends control to the catch below, which rolls back.
                if (dbBasicMsrPnt == null)
                {
                    //DbBasicMeasurePntを登録する
                    if (coordinate.CoordID == 0)
                    {
                        // コミットせずに戻ってRollBackTransaction
                        throw new DCException(DCException.IDType.ErrorUpdateToDB);
                    }
                    
                    // Before the raw row is added it must carry both the coordinate ID and the
                    // point ID of the stored coordinate's point name entry. The record created
                    // next refers to the row through its RawID.
                    tsRawData.CoordID = coordinate.CoordID;

                    DbCoordinate dbCoord = DbCoordinate.SearchDB(instance.DBConnection, coordinate.CoordID);
                    tsRawData.PointID = dbCoord.PointCtrl.PointID;
                    RawDataControl.AddToDB_TSRawData(instance, tsRawData);
                    // RawID is read only after AddToDB_TSRawData has run, so the new record points
                    // at the row just stored.
                    BasicMeasureControl.AddToDB_BasicMsrPnt(instance, note, tsRawData.RawID, null);
                    // ↑AddToDB_BasicMsrPntメソッド使用箇所
                }
                else
                {
                    // TSRawData取得(座標IDのみ確保)
                    DbTSRawData tsRaw = DbTSRawData.SearchDB(instance.DBConnection, dbBasicMsrPnt.TSRawID.Value);
                    if (tsRaw == null)
                    {
                        // コミットせずに戻ってRollBackTransaction
                        throw new DCException(DCException.IDType.ErrorUpdateToDB);
                    }

                    // 上書きする場合は新規データを登録し、引数の計算済みの座標IDを置き換え更新する
                    // 本当は座標の逆計算後に置き換えたほうがいいけどこのタイミングで行うことにしないと
                    // またまた面倒なことになるので...
                    int? coordID = tsRaw.CoordID;
                    // coordID was captured before this check, so the new row still receives it.
                    // When the new observation comes from a different station, the old raw row
                    // gives up its coordinate link. With the same station, both the old and the
                    // new raw row keep the same CoordID.
                    if (tsRawData.StationID != tsRaw.StationID)
                    {
                        tsRaw.CoordID = null;
                        tsRaw.UpdateToDB(instance.DBConnection);
                    }

                    // The new raw row takes over the coordinate ID held by the old row. For
                    // example, an old row with CoordID 15 gives the new row CoordID 15.
                    tsRawData.CoordID = (int)coordID;

                    // AddToDB_NewRawData begins and commits its own transaction on the same
                    // connection, nested inside the one opened above. It adds a new record, and
                    // the old record is left in place by this method.
                    BasicMeasureControl.AddToDB_NewRawData(instance, tsRawData, note);
                    // ↑新規データ登録メソッド使用箇所
                }

                // The coordinate is written after either branch, so its stored values follow the
                // overwriting call. The commit is reached only when every earlier step returned
                // normally.
                CoordinateControl.UpdateToDB_Coordinate(instance, coordinate);
                instance.DBConnection.CommitTransaction();
            }
            catch (DCException exc)
            {
                // Undoes every write made by this call, then passes the original DCException on
                // unchanged.
                instance.DBConnection.RollBackTransaction();
                throw exc;
            }
            catch
            {
                // Any non-DCException failure is reported to callers only as ErrorUpdateToDB.
                instance.DBConnection.RollBackTransaction();
                throw new DCException(DCException.IDType.ErrorUpdateToDB);
            }
        }

       /// <summary>
        /// 指定したデータ(GNSS)をリネーム/上書きする
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
       /// <param name="coordinate">座標</param>
       /// <param name="gnssRawData">観測データ</param>
       /// <param name="note">備考</param>
        private static void OverwriteToDB_BasicMeasurePntGNSS(DataCenter instance, SurveyCoordinate coordinate, GNSSRawData gnssRawData, string note)
        {
            // Mirrors the TS overwrite step for step, using GPSRawID, DbGPSRawData and
            // AddToDB_GNSSRawData. The GNSS raw object is passed by ref to the add calls, so the
            // callee may replace the variable before RawID is read.
            try
            {
                // トランザクション開始
                instance.DBConnection.BeginTransaction();

                // 基準点ID取得
                DbBasicMeasurePnt dbBasicMsrPnt = DbBasicMeasurePnt.SearchDbByCoordID(instance.DBConnection, coordinate.CoordID);
                // No existing record for this coordinate, so a new GNSS raw row and record are
                // created; a CoordID of 0 aborts and rolls back.
                if (dbBasicMsrPnt == null)
                {
                    //DbBasicMeasurePntを登録する
                    if (coordinate.CoordID == 0)
                    {
                        // コミットせずに戻ってRollBackTransaction
                        throw new DCException(DCException.IDType.ErrorUpdateToDB);
                    }
                    gnssRawData.CoordID = coordinate.CoordID;

                    DbCoordinate dbCoord = DbCoordinate.SearchDB(instance.DBConnection, coordinate.CoordID);
                    gnssRawData.PointID = dbCoord.PointCtrl.PointID;
                    RawDataControl.AddToDB_GNSSRawData(instance, ref gnssRawData);
                    // The record is created with a GNSS raw ID and a null TS raw ID.
                    BasicMeasureControl.AddToDB_BasicMsrPnt(instance, note, null, gnssRawData.RawID);
                    // ↑AddToDB_BasicMsrPntメソッド使用箇所
                }
                else
                {
                    // GNSSRawData取得(座標IDのみ確保)
                    DbGPSRawData gnssRaw = DbGPSRawData.SearchDB(instance.DBConnection, dbBasicMsrPnt.GPSRawID.Value);
                    if (gnssRaw == null)
                    {
                        // コミットせずに戻ってRollBackTransaction
                        throw new DCException(DCException.IDType.ErrorUpdateToDB);
                    }

                    // 上書きする場合は新規データを登録し、引数の計算済みの座標IDを置き換え更新する
                    // 本当は座標の逆計算後に置き換えたほうがいいけどこのタイミングで行うことにしないと
                    // またまた面倒なことになるので...
                    int? coordID = gnssRaw.CoordID;
                    // Same station rule as the TS path: only an observation from another station
                    // detaches the old GNSS raw row from the coordinate. The captured coordID is
                    // still handed to the new row.
                    if (gnssRawData.StationID != gnssRaw.StationID)
                    {
                        gnssRaw.CoordID = null;
                        gnssRaw.UpdateToDB(instance.DBConnection);
                    }

                    gnssRawData.CoordID = (int)coordID;

                    // Adds the point name, the new GNSS raw row and a new record in a nested
                    // transaction on the same connection.
                    BasicMeasureControl.AddToDB_NewRawData(instance, gnssRawData, note);
                    // ↑新規データ登録メソッド使用箇所
                }


                // Stores the coordinate after either branch and commits only once all steps have
                // succeeded.
                CoordinateControl.UpdateToDB_Coordinate(instance, coordinate);
                instance.DBConnection.CommitTransaction();
            }
            catch (DCException exc)
            {
                instance.DBConnection.RollBackTransaction();
                throw exc;
            }
            catch
            {
                instance.DBConnection.RollBackTransaction();
                throw new DCException(DCException.IDType.ErrorUpdateToDB);
            }
        }

        /// <summary>
        /// 観測データ局所座標系(TS)をリネーム/上書きする
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="id">BasicMsrPntID</param>
        /// <param name="pointName">点名</param>
        /// <param name="ht">反射鏡高</param>
        /// <param name="code">フィーチャーコード</param>
        /// <param name="note">備考</param>
        /// <returns>True:新規データ/False:その他</returns>
        public static bool UpdateToDB_BasicMeasurePntTS(DataCenter instance, int id, string pointName, Distance ht, 
            string code, string note)
        {
            // 更新結果
            bool isApplyUpdate = false;

            // すでに存在するデータだったら更新する
            string tmp = string.Empty;
            // Loads the record so its Note can be compared. The raw row and point name are reached
            // through GetRawData.
            DbBasicMeasurePnt basicMsrPnt = BasicMeasureControl.GetDbBasicMeasurePnt(instance, id, out tmp);
            DbTSRawData       tsRaw       = null;
            DbGPSRawData      gpsRaw      = null;
            string            empty       = string.Empty;
            string            pName       = empty;
            string            pCode       = empty;
            string            pNote       = empty;
            // id must name a record that holds a TS raw, because the point name step reads
            // tsRaw.PointID. The three update steps below are independent and all of them run.
            // Each returns true only when it changed a stored value, so a new name with unchanged
            // height and note still yields true.
            BasicMeasureControl.GetRawData(instance, id, ref pName, ref pCode, ref pNote, ref tsRaw, ref gpsRaw);

            // TSデータ更新
            if (UpdateToDB_TSRawData(instance, tsRaw, ht) == true)
            {
                isApplyUpdate = true;
            }

            // 点名・コード更新
            if (UpdateToDB_PointName(instance, tsRaw.PointID, pointName, code) == true)
            {
                isApplyUpdate = true;
            }

            // 詳細説明更新
            if (UpdateToDB_Note(instance, basicMsrPnt, note) == true)
            {
                isApplyUpdate = true;
            }

            // グローバルリストを再設定しておく
            if (isApplyUpdate == true)
            {
                // The station global list is rebuilt only when at least one step wrote something.
                StationControl.SetGlobalListSS(instance);
            }

            return isApplyUpdate;
        }

        /// <summary>
        /// データ(TS)をリネーム/上書きする
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="tsRawData">TS局所座標系観測データ</param>
        /// <param name="ht">反射鏡高</param>
        /// <returns>True:更新あり/False:その他</returns>
        private static bool UpdateToDB_TSRawData(DataCenter instance, DbTSRawData tsRawData, Distance ht)
        {
            // 更新なし
            if (RoundCalc.Compare(tsRawData.Ht, ht) == 0)
            {
                // A RoundCalc.Compare result of 0 treats the two heights as equal. Nothing is
                // written, and no coordinate is moved.
                return false;
            }

            // 座標値の高さも更新しておく
            if (tsRawData.CoordID.HasValue == true)
            {
                // Only a raw row already used in a coordinate calculation has a coordinate whose
                // height depends on this target height. A coordinate without Z is left alone.
                DbCoordinate dbCoord = DbCoordinate.SearchDB(instance.DBConnection, (int)tsRawData.CoordID);
                if (dbCoord.CoordValue.Z.HasValue == true)
                {
                    // The point's height moves opposite to the target height. With old Ht 1.500,
                    // new ht 1.650 and Z 100.000, diffHt is 0.150 and the new Z is 99.850. N and E
                    // are copied unchanged.
                    Distance diffHt = ht - tsRawData.Ht;
                    Coordinate coord = new Coordinate((double)dbCoord.CoordValue.N, (double)dbCoord.CoordValue.E, 
                        (double)(dbCoord.CoordValue.Z - diffHt));
                    // The coordinate is saved to the database first, and then its in-memory global
                    // list entry is refreshed from the same object.
                    dbCoord.CoordValue = coord;
                    dbCoord.UpdateToDB(instance.DBConnection);

                    // グローバルリストの内容を修正しておく
                    CoordinateControl.UpdateGlobalList(instance, dbCoord);
                }
            }

            // データの高さを更新
            tsRawData.Ht = ht;
            // The raw row is saved with the new height, so a later call compares against this
            // value.
            tsRawData.UpdateToDB(instance.DBConnection);

            return true;
        }
        
        /// <summary>
        /// データ(点名・コード)をリネーム/上書きする
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param> 
        /// <param name="pointID">点名テーブルに登録したPointCtrlID</param>
        /// <param name="pointName">点名</param>
        /// <param name="code">フィーチャーコード</param>
        /// <returns>True:更新あり/False:その他</returns>
        private static bool UpdateToDB_PointName(DataCenter instance, int pointID, string pointName, string code)
        {
            bool isApplyUpdate = false;

            // pointID comes from the raw row's PointID. Name and code are compared with ordinary
            // string equality, so a difference only in case or whitespace counts as a change.
            DbPointNameControl ptName = DbPointNameControl.SearchDB(instance.DBConnection, pointID);
            if ((pointName != ptName.PointName) || (code != ptName.FCode))
            {
                // Both fields are written together whenever either one differs.
                ptName.PointName = pointName;
                ptName.FCode = code;
                ptName.UpdateToDB(instance.DBConnection);
                isApplyUpdate = true;
            }
            return isApplyUpdate;
        }

        /// <summary>
        /// 指定したデータ(備考)をリネーム/上書きする
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="basicMsrPnt">基準点</param>
        /// <param name="note">備考</param>
        /// <returns>True:更新あり/False:その他</returns>
        private static bool UpdateToDB_Note(DataCenter instance, DbBasicMeasurePnt basicMsrPnt, string note)
        {
            bool isApplyUpdate = false;

            // Ordinary string equality is used, so a null note and an empty stored note count as
            // different and trigger a write.
            if (note != basicMsrPnt.Note)
            {
                basicMsrPnt.Note = note;
                basicMsrPnt.UpdateToDB(instance.DBConnection);
                isApplyUpdate = true;
            }
            return isApplyUpdate;
        }

        /// <summary>
        /// 観測データ局所座標系(GNSS)をリネーム/上書きする
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="id">BasicMsrPntID</param>
        /// <param name="pointName">点名</param>
        /// <param name="antennaHeight">アンテナ高</param>
        /// <param name="code">フィーチャーコード</param>
        /// <param name="note">備考</param>
        /// <returns>True:新規データ/False:その他</returns>
        public static bool UpdateToDB_BasicMeasurePntGNSS(DataCenter instance, int id, string pointName, 
            Distance antennaHeight, string code, string note)
        {
            // 更新結果
            bool isApplyUpdate = false;

            // すでに存在するデータだったら更新する
            // 基準点ID取得
            string tmp = string.Empty;
            // Loads the record for its Note. As in the TS path, the raw data is fetched separately
            // through GetRawData.
            DbBasicMeasurePnt basicMsrPnt = BasicMeasureControl.GetDbBasicMeasurePnt(instance, id, out tmp);

            // RawID取得
            DbTSRawData  tsRaw = null;
            DbGPSRawData gpsRaw = null;
            string empty = string.Empty;
            string pName = empty;
            string pCode = empty;
            string pNote = empty;
            // id must name a record that holds a GNSS raw, because the point name step reads
            // gpsRaw.PointID. The three steps that follow all run, and any one of them returning
            // true makes the whole call return true.
            BasicMeasureControl.GetRawData(instance, id, ref pName, ref pCode, ref pNote, ref tsRaw, ref gpsRaw);

            // GNSSデータ更新
            if (UpdateToDB_GNSSRawData(instance, gpsRaw, antennaHeight) == true)
            {
                isApplyUpdate = true;
            }

            // 点名・コード更新
            if (UpdateToDB_PointName(instance, gpsRaw.PointID, pointName, code) == true)
            {
                isApplyUpdate = true;
            }

            // 詳細説明更新
            if (UpdateToDB_Note(instance, basicMsrPnt, note) == true)
            {
                isApplyUpdate = true;
            }

            // グローバルリストを再設定しておく
            if (isApplyUpdate == true)
            {
                // The station global list is rebuilt only after an actual change.
                StationControl.SetGlobalListSS(instance);
            }

            return isApplyUpdate;
        }

        /// <summary>
        /// データ(GNSS)をリネーム/上書きする
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="gnssRawData">GNSS局所座標系観測データ</param>
        /// <param name="antennaHgeith">アンテナ高</param>
        /// <returns>True:更新あり/False:その他</returns>
        private static bool UpdateToDB_GNSSRawData(DataCenter instance, DbGPSRawData gnssRawData, Distance antennaHgeith)
        {
            // 更新なし
            if (RoundCalc.Compare(gnssRawData.AntennaHeight, antennaHgeith) == 0)
            {
                // Equal antenna heights after RoundCalc.Compare mean nothing is written.
                return false;
            }

            // 座標値の高さも更新しておく
            if (gnssRawData.CoordID.HasValue == true)
            {
                // Only a GNSS raw row linked to a coordinate with a Z value has its point height
                // moved.
                DbCoordinate dbCoord = DbCoordinate.SearchDB(instance.DBConnection, (int)gnssRawData.CoordID);
                if (dbCoord.CoordValue.Z.HasValue == true)
                {
                    // Z moves opposite to the antenna height change. For example, antenna height
                    // 1.800 changing to 2.000 gives diffHt 0.200, so Z 50.000 becomes 49.800.
                    Distance diffHt = antennaHgeith - gnssRawData.AntennaHeight;
                    Coordinate coord = new Coordinate((double)dbCoord.CoordValue.N, (double)dbCoord.CoordValue.E, 
                        (double)(dbCoord.CoordValue.Z - diffHt));
                    dbCoord.CoordValue = coord;
                    // The database row is saved first, and then the global list entry is updated
                    // from the same object.
                    dbCoord.UpdateToDB(instance.DBConnection);

                    // グローバルリストの内容を修正しておく
                    CoordinateControl.UpdateGlobalList(instance, dbCoord);
                }
            }

            // データの高さを更新
            gnssRawData.AntennaHeight = antennaHgeith;
            // Saves the new antenna height, so a repeated call with the same value returns false.
            gnssRawData.UpdateToDB(instance.DBConnection);

            return true;
        }

        /// <summary>
        /// 新規座標データを追加する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="coordinate">座標</param>
        /// <param name="rawData">観測データ</param>
        /// <param name="note">詳細説明</param>
        /// <param name="onlyCoord">DbBasicMeasurePnt更新対象にする場合、falseを指定し、作成しない場合、trueを指定する</param>
        public static void AddToDB_NewCoordData(DataCenter instance, SurveyCoordinate coordinate, BaseRawData rawData, string note, bool onlyCoord)
        {
            // DataSource is stamped on the coordinate here, before the type-specific path stores
            // it: Measure for TS and Gnss for GNSS. Any other raw type is ignored, and nothing is
            // stored.
            TSRawData tsRaw = rawData as TSRawData;
            if (tsRaw != null)
            {
                coordinate.DataSource = SurveyCoordinate.DataSourceT.Measure;
                // With onlyCoord false a record is created as well. With true, only the coordinate
                // and raw row are added.
                BasicMeasureControl.AddToDB_NewCoordDataTS(instance, coordinate, tsRaw, note, onlyCoord);
                return;
            }
            GNSSRawData gnssRaw = rawData as GNSSRawData;
            if (gnssRaw != null)
            {
                coordinate.DataSource = SurveyCoordinate.DataSourceT.Gnss;
                BasicMeasureControl.AddToDB_NewCoordDataGNSS(instance, coordinate, gnssRaw, note, onlyCoord);
                return;
            }
        }

        /// <summary>
        ///  新規座標データ(TS)を追加する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="coordinate">座標</param>
        /// <param name="tsRawData">観測データ</param>
        /// <param name="note">詳細説明</param>
        /// <param name="onlyCoord">DbBasicMeasurePnt更新対象にする場合、falseを指定し、作成しない場合、trueを指定する</param>
        private static void AddToDB_NewCoordDataTS(DataCenter instance, SurveyCoordinate coordinate, TSRawData tsRawData, 
            string note, bool onlyCoord)
        {
            // One transaction covers the coordinate, the raw row and the optional record. A
            // DCException is rethrown after rollback, and any other exception becomes
            // ErrorAddToDB.
            try
            {
                // トランザクション開始
                instance.DBConnection.BeginTransaction();

                // 座標登録
                coordinate.RecordedFunction = SurveyCoordinate.RecordedFunctionT.BasicMeasure;
                // The coordinate is marked as recorded by this feature and takes its timestamp
                // from the observation before it is stored.
                coordinate.TimeStamp = tsRawData.TimeStamp;
                // Type is treated as a flag set. Any value with the ControlPoint bit goes through
                // the control point store, together with its Class; all other values are stored as
                // plain coordinates.
                if ((coordinate.Type & SurveyCoordinate.PointType.ControlPoint) > 0)
                {
                    CoordinateControl.AddToDB_ControlPoint(instance, coordinate, coordinate.Class);
                }
                else
                {
                    CoordinateControl.AddToDB_Coordinate(instance, coordinate);
                }

                // TSRawData登録
                tsRawData.CoordID = coordinate.CoordID;
                // coordinate.CoordID is read only after the store above. The point ID is taken
                // from the stored coordinate's point name entry, so the raw row shares that entry.
                DbCoordinate dbCoord = DbCoordinate.SearchDB(instance.DBConnection, coordinate.CoordID);
                tsRawData.PointID = dbCoord.PointCtrl.PointID;
                // The raw row must be added before the record, because the record needs its RawID.
                RawDataControl.AddToDB_TSRawData(instance, tsRawData);

                // 即時単点データ登録
                if (onlyCoord == false)
                {
                    // With onlyCoord true, the coordinate and raw row exist without a record. They
                    // are then not reachable through the record-based lookups in this class, such
                    // as GetRawData and GetLastMeasurePointName.
                    BasicMeasureControl.AddToDB_BasicMsrPnt(instance, note, tsRawData.RawID, null);
                }

                instance.DBConnection.CommitTransaction();
            }
            catch (DCException exc)
            {
                instance.DBConnection.RollBackTransaction();
                throw exc;
            }
            catch
            {
                instance.DBConnection.RollBackTransaction();
                throw new DCException(DCException.IDType.ErrorAddToDB);
            }
        }

        /// <summary>
        /// 即時単点データを追加する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="note">詳細説明</param>
        /// <param name="tsRawID">TSRawID</param>
        /// <param name="gnssRawID">GNSSRawID</param>
        private static void AddToDB_BasicMsrPnt(DataCenter instance, string note, int? tsRawID, int? gnssRawID)
        {
            // Each call in this class passes exactly one of tsRawID and gnssRawID as non-null, so
            // a record created here refers to a single observation type. GetRawData and
            // Delete_BasicMeasurePnt check TSRawID before GPSRawID.
            DbBasicMeasurePnt basePnt = new DbBasicMeasurePnt();
            basePnt.Note = note;
            basePnt.TSRawID = tsRawID;
            basePnt.GPSRawID = gnssRawID;
            basePnt.AddToDB(instance.DBConnection);
        }
        
        /// <summary>
        ///  新規座標データ(GNSS)を追加する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="coordinate">座標</param>
        /// <param name="gnssRawData">観測データ</param>
        /// <param name="note">詳細説明</param>
        /// <param name="onlyCoord">DbBasicMeasurePnt更新対象にする場合、falseを指定し、作成しない場合、trueを指定する</param>
        private static void AddToDB_NewCoordDataGNSS(DataCenter instance, SurveyCoordinate coordinate, 
            GNSSRawData gnssRawData, string note, bool onlyCoord)
        {
            // Same transaction and error mapping as the TS path, using GNSSRawData.
            try
            {
                // トランザクション開始
                instance.DBConnection.BeginTransaction();

                // The coordinate is marked as recorded by this feature and takes the GNSS
                // observation's timestamp before the control point versus plain coordinate choice
                // below.
                coordinate.RecordedFunction = SurveyCoordinate.RecordedFunctionT.BasicMeasure;
                coordinate.TimeStamp = gnssRawData.TimeStamp;

                // 座標登録
                if ((coordinate.Type & SurveyCoordinate.PointType.ControlPoint) > 0)
                {
                    CoordinateControl.AddToDB_ControlPoint(instance, coordinate, coordinate.Class);
                }
                else
                {
                    CoordinateControl.AddToDB_Coordinate(instance, coordinate);
                }

                // GNSSRawData登録
                gnssRawData.CoordID = coordinate.CoordID;
                // The coordinate ID and point ID are read from the stored coordinate, so the GNSS
                // raw row links to the same point name entry.
                DbCoordinate dbCoord = DbCoordinate.SearchDB(instance.DBConnection, coordinate.CoordID);
                gnssRawData.PointID = dbCoord.PointCtrl.PointID;
                RawDataControl.AddToDB_GNSSRawData(instance, ref gnssRawData);

                // 即時単点データ登録
                if (onlyCoord == false)
                {
                    // A record is created only when onlyCoord is false, and it carries just the
                    // GNSS raw ID.
                    BasicMeasureControl.AddToDB_BasicMsrPnt(instance, note, null, gnssRawData.RawID);
                }

                instance.DBConnection.CommitTransaction();
            }
            catch (DCException exc)
            {
                instance.DBConnection.RollBackTransaction();
                throw exc;
            }
            catch
            {
                instance.DBConnection.RollBackTransaction();
                throw new DCException(DCException.IDType.ErrorAddToDB);
            }
        }

        /// <summary>
        /// 観測点データ(TS)を追加する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="tsRawData">計算済みデータを保有しないTS観測データ</param>
        /// <param name="note">詳細説明</param>
        public static void AddToDB_NewRawData(DataCenter instance, TSRawData tsRawData, string note)
        {
            // No coordinate is stored here. Any CoordID already set on tsRawData, for example by
            // the overwrite path, is left as it is. When called from the overwrite path, this
            // transaction is nested inside the caller's.
            try
            {
                // トランザクション開始
                instance.DBConnection.BeginTransaction();

                // 点名登録後TSRawData登録(TSRawDataは外部キーを持つため順番注意)
                RawDataControl.AddToDB_PointName(instance, tsRawData);
                RawDataControl.AddToDB_TSRawData(instance, tsRawData);

                // 即時単点データ登録
                BasicMeasureControl.AddToDB_BasicMsrPnt(instance, note, tsRawData.RawID, null);
                
                // Commits only after the point name, the raw row and the record have all been
                // added.
                instance.DBConnection.CommitTransaction();
            }
            catch (DCException exc)
            {
                instance.DBConnection.RollBackTransaction();
                throw exc;
            }
            catch
            {
                instance.DBConnection.RollBackTransaction();
                throw new DCException(DCException.IDType.ErrorAddToDB);
            }
        }

        /// <summary>
        /// 観測点データ(GNSS)を追加する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="gnssRawData">GNSS観測データ</param>
        /// <param name="note">詳細説明</param>
        private static void AddToDB_NewRawData(DataCenter instance, GNSSRawData gnssRawData, string note)
        {
            // Called here from the GNSS overwrite path. The order matches the TS version: point
            // name, then raw row, then record. The ref parameters mean the callee may replace
            // gnssRawData before RawID is read.
            try
            {
                // トランザクション開始
                instance.DBConnection.BeginTransaction();

                // 点名登録後GNSSRawData登録(GNSSRawDataは外部キーを持つため順番注意)
                RawDataControl.AddToDB_PointName(instance, ref gnssRawData);
                RawDataControl.AddToDB_GNSSRawData(instance, ref gnssRawData);

                // 即時単点データ登録
                BasicMeasureControl.AddToDB_BasicMsrPnt(instance, note, null, gnssRawData.RawID);

                // Commits the point name, GNSS raw row and record together.
                instance.DBConnection.CommitTransaction();
            }
            catch (DCException exc)
            {
                instance.DBConnection.RollBackTransaction();
                throw exc;
            }
            catch
            {
                instance.DBConnection.RollBackTransaction();
                throw new DCException(DCException.IDType.ErrorAddToDB);
            }
        }

        /// <summary>
        /// 基本単点データの機器(局所座標系)をDBに登録する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="instName">機器名</param>
        /// <param name="instHight">機器高</param>
        public static void AddToDB_LocalStation(DataCenter instance, string instName, Distance instHight)
        {
            // もし、機器点が存在しない場合、
            if (instance.CurrentStation.StationID == 0)
            {
                // マシン座標を(0,0)とする。
                Coordinate coord = new Coordinate(0, 0, 0);

                // Stationを設定
                instance.CurrentStation.SetInstrumentCoordinate(coord);
                // Reached only while CurrentStation has StationID 0, meaning it has no stored ID
                // yet; an existing station is left untouched. Before saving, the station is placed
                // at the local origin (0,0,0) with the given height and name and a backsight angle
                // of 0. No transaction is opened by this method.
                instance.CurrentStation.SetInstrumentHeight(instHight);
                instance.CurrentStation.SetInstrumentName(instName);
                instance.CurrentStation.SetBackSightAngle((Angle)0.0);

                // StationControlの使用箇所
                StationControl.AddToDBLocalStation(instance, instance.CurrentStation);
            }
        }

        /// <summary>
        /// 観測データ(点名・コード・備考・TSｲﾝｽﾀﾝｽ・GNSSｲﾝｽﾀﾝｽ)を取得する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="id">BasicMsrPntID(vBasicMeasureDataより受け取る)</param>
        /// <param name="pointName">点名</param>
        /// <param name="pointCode">コード</param>
        /// <param name="note">備考</param>
        /// <param name="tsRaw">TSデータ</param>
        /// <param name="gnssRaw">GNSSデータ</param>
        public static void GetRawData(DataCenter instance, int id, ref string pointName, ref string pointCode, ref string note, ref DbTSRawData tsRaw, ref DbGPSRawData gnssRaw)
        {
            // 基準点ID取得
            DbBasicMeasurePnt basicMsrPnt = BasicMeasureControl.GetDbBasicMeasurePnt(instance, id, out note);

            // GetDbBasicMeasurePnt also fills note. The returned record is dereferenced below, so
            // id must name an existing record.
            DbPointNameControl ptName = null;

            // TSRawDataが存在する場合、取得する
            if (basicMsrPnt.TSRawID.HasValue == true)
            {
                // Only one branch runs: when TSRawID is set, the GNSS raw is not loaded even if
                // GPSRawID is set too. pointName and pointCode keep their incoming values when no
                // name row is found. tsRaw and gnssRaw keep theirs when neither ID is set.
                tsRaw = DbTSRawData.SearchDB(instance.DBConnection, basicMsrPnt.TSRawID.Value);
                ptName = DbPointNameControl.SearchDB(instance.DBConnection, tsRaw.PointID);
                if (ptName != null)
                {
                    pointName = ptName.PointName;
                    pointCode = ptName.FCode;
                }
            }
            // GNSSRawDataが存在する場合、取得する
            else if (basicMsrPnt.GPSRawID.HasValue == true)
            {
                // Reached only when the record has no TS raw ID, so tsRaw is left as passed in.
                gnssRaw = DbGPSRawData.SearchDB(instance.DBConnection, basicMsrPnt.GPSRawID.Value);
                ptName = DbPointNameControl.SearchDB(instance.DBConnection, gnssRaw.PointID);
                if (ptName != null)
                {
                    pointName = ptName.PointName;
                    pointCode = ptName.FCode;
                }
            }
        }

        /// <summary>
        /// ベースデータを取得する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="id">BasicMsrPntID(vBasicMeasureDataより受け取る)</param>
        /// <param name="note">備考</param>
        /// <returns>ベースデータ</returns>
        private static DbBasicMeasurePnt GetDbBasicMeasurePnt(DataCenter instance, int id, out string note)
        {
            // 基準点ID取得
            DbBasicMeasurePnt basicMsrPnt = DbBasicMeasurePnt.SearchDB(instance.DBConnection, id);
            // A missing record returns null together with an empty note, so callers can use the
            // note without a null check.
            if (basicMsrPnt == null)
            {
                note = string.Empty;
                return null;
            }
            else
            {
                note = basicMsrPnt.Note;
                return basicMsrPnt;
            }
        }

        /// <summary>
        /// 即時単点収録データを削除する処理
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="basicMsrPntID">indexに該当するDbBasicMeasurePntのID</param>
        public static void Delete_BasicMeasurePnt(DataCenter instance, int basicMsrPntID)
        {
            // The record, its raw row and its coordinate are removed in one transaction. A
            // DCException is rethrown after rollback, and any other failure becomes
            // ErrorDeleteToDB.
            try
            {
                // トランザクション開始
                instance.DBConnection.BeginTransaction();

                // 基準点ID取得
                DbBasicMeasurePnt dbBasicMsrPnt = DbBasicMeasurePnt.SearchDB(instance.DBConnection, basicMsrPntID);
                
                // 観測点ページ削除
                dbBasicMsrPnt.DeleteFromDB(instance.DBConnection);

                // The record row has already been deleted, but the in-memory object still carries
                // its raw IDs, and these drive the cascade. A TS raw is removed first, and the
                // GNSS raw only when there is no TS raw ID.
                if (dbBasicMsrPnt.TSRawID.HasValue == true)
                {
                    // TS観測点計算済みデータ削除
                    BasicMeasureControl.DeleteTSRawDataAndCoordinate(instance, dbBasicMsrPnt.TSRawID);
                }
                else if (dbBasicMsrPnt.GPSRawID.HasValue == true)
                {
                    // GNSS観測点計算済みデータ削除
                    BasicMeasureControl.DeteleGNSSRawDataAndCoordinate(instance, dbBasicMsrPnt.GPSRawID);
                }
                // Commits only after the record, raw row and coordinate deletions have all
                // returned.
                instance.DBConnection.CommitTransaction();
            }
            catch (DCException exc)
            {
                instance.DBConnection.RollBackTransaction();
                throw exc;
            }
            catch
            {
                instance.DBConnection.RollBackTransaction();
                throw new DCException(DCException.IDType.ErrorDeleteToDB);
            }
        }

        /// <summary>
        /// TSRawDataを削除する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="tsRawID">TSRawDataID</param>
        private static void DeleteTSRawDataAndCoordinate(DataCenter instance, int? tsRawID)
        {
            // A null instance or missing ID does nothing. A raw row that cannot be found is
            // skipped too, so deleting twice does not reach the coordinate step.
            if ((instance != null) && (tsRawID.HasValue == true))
            {
                DbTSRawData tsRaw = DbTSRawData.SearchDB(instance.DBConnection, tsRawID.Value);
                if (tsRaw != null)
                {
                    // 座標IDが存在している場合
                    if (tsRaw.CoordID.HasValue == true)
                    {
                        // The coordinate is removed before the raw row that references it.
                        BasicMeasureControl.DeleteCoordinate(instance, tsRaw.CoordID);
                    }
                    // TSRawDataの依存性を確認 引数にfalseを指定した場合、依存性を無視する
                    if (tsRaw.StationID == instance.CurrentStation.StationID)
                    {
                        // The flag passed to DeleteFromDB depends only on whether the raw row was
                        // recorded by the station currently in use.
                        tsRaw.DeleteFromDB(instance.DBConnection, false);
                    }
                    else
                    {
                        tsRaw.DeleteFromDB(instance.DBConnection, true);
                    }
                }
            }
        }

        /// <summary>
        /// GNSSRawDataを削除する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="gnssRawID">GNSSRawDataID</param>
        private static void DeteleGNSSRawDataAndCoordinate(DataCenter instance, int? gnssRawID)
        {
            // Same guards as the TS version: a null instance, a missing ID or a row that cannot be
            // found does nothing.
            if ((instance != null) && (gnssRawID.HasValue == true))
            {
                DbGPSRawData gnssRaw = DbGPSRawData.SearchDB(instance.DBConnection, gnssRawID.Value);
                if (gnssRaw != null)
                {
                    // 座標IDが存在している場合
                    if (gnssRaw.CoordID.HasValue == true)
                    {
                        // The coordinate goes first, as in the TS path.
                        DeleteCoordinate(instance, gnssRaw.CoordID);
                    }
                    // GNSS raw rows are deleted without a dependency flag, whatever station
                    // recorded them.
                    gnssRaw.DeleteFromDB(instance.DBConnection);
                }
            }
        }

        /// <summary>
        /// Coordinateを削除する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="coordID">CoordID</param>
        private static void DeleteCoordinate(DataCenter instance, int? coordID)
        {
            // The global list entry is removed before the database lookup, so it goes even when no
            // coordinate row is found.
            if ((instance != null) && (coordID.HasValue == true))
            {
                // グローバルリスト削除
                CoordinateControl.RemoveFromGlobalList(instance, coordID.Value);

                DbCoordinate coord = DbCoordinate.SearchDB(instance.DBConnection, coordID.Value);
                if (coord != null)
                {
                    // 制御点クラスの場合
                    if ((coord.PointType & SurveyCoordinate.PointType.ControlPoint) > 0)
                    {
                        // Control points are removed through DbControlPoint with true; every other
                        // coordinate goes through DbCoordinate.
                        DbControlPoint.DeleteFromDB(instance.DBConnection, coordID.Value, true);
                    }
                    // 制御点クラス以外の場合
                    else
                    {
                        DbCoordinate.DeleteFromDB(instance.DBConnection, coordID.Value);
                    }
                }
            }
        }

        /// <summary>
        /// 不使用の機器設定を削除する
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="station">機器データ</param>
        /// <param name="flag">選択後に使用する機器を削除するかどうか
        ///    True：バックサイト方向も削除
        ///    False：機器設定のみ削除</param>
        /// <returns>True:削除/Fasle:その他</returns>
        public static bool ClearUnUseStation(DataCenter instance, DbStation station, bool flag)
        {
            // The check and any deletion share one transaction. Any exception rolls back and
            // yields false, so a caller cannot tell a failure from a station that is still in use.
            try
            {
                // トランザクション開始
                instance.DBConnection.BeginTransaction();
                // Commits even when the inner method returns false without writing anything.
                bool ret = ClearUnUseStationMain(instance, station, flag);
                instance.DBConnection.CommitTransaction();
                return ret;
            }
            catch
            {
                instance.DBConnection.RollBackTransaction();
            }
            return false;
        }

        /// <summary>
        /// 不使用の機器設定を削除する(内部関数)
        /// </summary>
        /// <param name="instance">DataCenterのインスタンス</param>
        /// <param name="station">機器データ</param>
        /// <param name="flag">選択後に使用する機器を削除するかどうか
        ///    True：バックサイト方向も削除
        ///    False：機器設定のみ削除</param>
        /// <returns>True:削除/Fasle:その他</returns>
        private static bool ClearUnUseStationMain(DataCenter instance, DbStation station, bool flag)
        {
            // BasicMeasureSetDataが存在していない場合
            List<DbBasicMeasurePnt> basicMsrPnt = 
                          DbBasicMeasurePnt.SearchDbByStationID(instance.DBConnection, station.StationID);
            // All four conditions must hold for the station to count as unused. No record refers
            // to it, it is not the current station, it has no raw data and uses a local coordinate
            // system, and its station point name is missing or empty.
            if ((basicMsrPnt == null) || (basicMsrPnt.Count == 0))
            {
                // 作業中の機器設定か確認
                if (instance.CurrentStation.StationID != station.StationID)
                {
                    // 該当機器設定で集計された観測点がないか確認し、かつ局所座標系である確認する
                    // 局所でTSを入力で、機器設定をスキップすると、ここの処理がまともに実行されず
                    // 不要な機器設定が残る

                    if ((station.CountRawData(instance.DBConnection) == 0) && (station.LocalCoordSys))
                    {
                        // ステーションが登録された点名情報にキーが存在する場合..
                        DbPointNameControl pointname = null;
                        // Without a StnPointID the name lookup is skipped and pointname stays
                        // null, which counts as unnamed.
                        if (station.StnPointID.HasValue == true)
                        {
                            pointname = DbPointNameControl.SearchDB(instance.DBConnection, station.StnPointID.Value);
                        }

                        if ((pointname == null) || (string.IsNullOrEmpty(pointname.PointName) == true))
                        {
                            // 選択後に使用する機器を削除する場合、BS方向も一緒に削除する。
                            if (flag == true)
                            {
                                // flag controls only the deletion. True is returned for an unused
                                // station either way, so with flag false the caller learns the
                                // station is unused but nothing is deleted.
                                StationControl.DeleteStationWithBS(instance, station);
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the point name of the newest record that holds a TS raw (isGNSS false) or a GNSS
        /// raw (isGNSS true). It returns an empty string when dataCenter is null, the list is null,
        /// no record qualifies, or the raw or name row cannot be found.
        /// </summary>
        public static string GetLastMeasurePointName(DataCenter dataCenter, bool isGNSS)
        {
            if (dataCenter != null)
            {
                List<DbBasicMeasurePnt> basicMeasurePntList = DbBasicMeasurePnt.GetMeasurePntListFromDB(dataCenter.DBConnection);
                if (basicMeasurePntList != null)
                {
                    // Sorts by BasicMsrPntID in descending order, so the first match found below
                    // is the newest record. For example, IDs 3, 7, 5 become 7, 5, 3.
                    basicMeasurePntList.Sort((a, b) => 
                        {
                            return ((a.BasicMsrPntID > b.BasicMsrPntID)) ? (-1) : (1);
                        }
                    );
                    if (isGNSS == false)
                    {
                        // FindIndex returns -1 when no record has a TS raw ID. Util.Find is given
                        // that index, and its result is null-checked before use.
                        int index = basicMeasurePntList.FindIndex(
                                    input =>
                                    {
                                        return input.TSRawID != null;
                                    });
                        DbBasicMeasurePnt lastPoint = Util.Find<DbBasicMeasurePnt>(basicMeasurePntList, index);
                        if (lastPoint != null)
                        {
                            // Each lookup along the chain from record to raw row to point name is
                            // null-checked, and any gap falls through to the empty string.
                            DbTSRawData tsRawData = DbTSRawData.SearchDB(dataCenter.DBConnection, (int)lastPoint.TSRawID);
                            if (tsRawData != null)
                            {
                                DbPointNameControl pointname = DbPointNameControl.SearchDB(dataCenter.DBConnection, tsRawData.PointID);
                                if (pointname != null)
                                {
                                    return pointname.PointName;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same search for the newest record with a GNSS raw ID.
                        int index = basicMeasurePntList.FindIndex(
                                    input =>
                                    {
                                        return input.GPSRawID != null;
                                    });
                        DbBasicMeasurePnt lastPoint = Util.Find<DbBasicMeasurePnt>(basicMeasurePntList, index);
                        if (lastPoint != null)
                        {
                            // The GNSS raw row's PointID leads to the point name entry whose name
                            // is returned.
                            DbGPSRawData gpsRawData = DbGPSRawData.SearchDB(dataCenter.DBConnection, (int)lastPoint.GPSRawID);
                            if (gpsRawData != null)
                            {
                                DbPointNameControl pointname = DbPointNameControl.SearchDB(dataCenter.DBConnection, gpsRawData.PointID);
                                if (pointname != null)
                                {
                                    return pointname.PointName;
                                }
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Edits a TS observation found directly by its raw ID rather than through a record. The
        /// height is changed through UpdateToDB_TSRawData, and name, code and note are written to
        /// the linked coordinate when there is one. The return value reflects only the height step,
        /// and no transaction is opened here.
        /// </summary>
        public static bool UpdateToDB_OtherMeasureTS(DataCenter dataCenter, int tsRawDataID, string pointName, 
            Distance targetHeight, string code, string note)
        {
            // 更新結果
            bool isApplyUpdate = false;

            // An unknown raw ID makes the method return false with nothing written.
            DbTSRawData dbTSRawData = DbTSRawData.SearchDB(dataCenter.DBConnection, tsRawDataID);
            if (dbTSRawData != null)
            {
                // TSデータ更新
                if (UpdateToDB_TSRawData(dataCenter, dbTSRawData, targetHeight) == true)
                {
                    isApplyUpdate = true;
                }
                
                int coordID;
                // Without a linked coordinate, pointName, code and note are not stored anywhere by
                // this method.
                if (dbTSRawData.CoordID.HasValue == true)
                {
                    coordID = dbTSRawData.CoordID.Value;
                    // The coordinate is loaded through CoordinateControl, updated in memory and
                    // written back with UpdateToDB_Coordinate, so its name, code and note follow
                    // the arguments.
                    SurveyCoordinate coordinate = CoordinateControl.SearchCoordinateByID(dataCenter, coordID);
                    coordinate.PointName = pointName;
                    coordinate.PointCode = code;
                    coordinate.Note = note;
                    CoordinateControl.UpdateToDB_Coordinate(dataCenter, coordinate);
                }
            }

            return isApplyUpdate;
        }

        /// <summary>
        /// GNSS counterpart of UpdateToDB_OtherMeasureTS. It finds the raw row by GNSS raw ID,
        /// updates the antenna height and the linked coordinate's Z, and then writes name, code and
        /// note to the coordinate. The return value reflects only whether the antenna height
        /// changed.
        /// </summary>
        public static bool UpdateToDB_OtherMeasureGNSS(DataCenter dataCenter, int gnssRawDataID, string pointName, 
            Distance angennaHeight, string code, string note)
        {
            // 更新結果
            bool isApplyUpdate = false;

            // An unknown GNSS raw ID returns false with nothing written.
            DbGPSRawData dbGPSRawData = DbGPSRawData.SearchDB(dataCenter.DBConnection, gnssRawDataID);
            if (dbGPSRawData != null)
            {
                // GNSSデータ更新
                if (UpdateToDB_GNSSRawData(dataCenter, dbGPSRawData, angennaHeight) == true)
                {
                    isApplyUpdate = true;
                }
                
                int? coordID;
                // Name, code and note are applied only when the raw row is linked to a coordinate.
                if (dbGPSRawData.CoordID.HasValue == true)
                {
                    coordID = dbGPSRawData.CoordID;
                    SurveyCoordinate coordinate = CoordinateControl.SearchCoordinateByID(dataCenter, (int)coordID);
                    coordinate.PointName = pointName;
                    coordinate.PointCode = code;
                    coordinate.Note = note;
                    CoordinateControl.UpdateToDB_Coordinate(dataCenter, coordinate);
                }
            }

            return isApplyUpdate;
        }

        #endregion
    }

    #endregion
}
