/*
 * Stores, edits, deletes and looks up form-control measurement points in the database for the
 * horizontal alignment held by DataCenter. Each point row (DbFormControlMeasurePnt) carries an
 * FCMsrPntsID that links it to a header row (DbFormControlMeasurePnts). GetFCMsrPntsID finds or
 * creates that header from a WorkInfo's observer, type, work name and note. Each point row also
 * links to one TS, import or GPS raw row, which leads to a coordinate. The public write methods
 * run inside a DBConnection transaction and roll back on an exception. Measure section types map
 * to and from the classification strings on header rows, and the shared FormCtrlMsrPnt answers
 * per-type header and target-point lookups.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 配筋チェック測定コントローラ
    /// </summary>
    public class FormCtrlControl
    {
        // 配筋チェック測定
        private FormCtrlMsrPnt FormCtrlMsrPnt { get; set; }
        
        /// <summary>雑測定の選択状態を示す情報クラス</summary>
        public class WorkInfo
        {
            /// <summary>
            /// Starts with empty strings and the Controled type, so a default WorkInfo maps to the
            /// "FormControl" classification in ConvertToClassification.
            /// </summary>
            public WorkInfo()
            {
                Initialize();
            }

            /// <summary>
            /// Shared by both constructors, so every string field holds a non-null value before any
            /// copy or caller assignment.
            /// </summary>
            private void Initialize()
            {
                Worker = string.Empty;
                WorkerType = FormControlMeasurePoint.MeasureSectionType.Controled;
                WorkName = string.Empty;
                WorkNote = string.Empty;
            }

            /// <summary>
            /// Copy constructor. EditMeasurePointToAny uses it to change WorkerType on a copy
            /// without touching the caller's WorkInfo. The input is read directly, so it must not
            /// be null.
            /// </summary>
            public WorkInfo(WorkInfo input)
            {
                Initialize();
                Worker = input.Worker;
                WorkerType = input.WorkerType;
                WorkName = input.WorkName;
                WorkNote = input.WorkNote;
            }

            /// <summary>選択された観測者</summary>
            public string Worker { get; set; }

            /// <summary>選択された雑測定タイプ</summary>
            public FormControlMeasurePoint.MeasureSectionType WorkerType { get; set; }

            /// <summary>
            /// Together with Worker, WorkerType and WorkNote, these values form the compound key
            /// that GetFCMsrPntsID uses to find or create a header row, so changing any one of them
            /// selects a different header.
            /// </summary>
            public string WorkName { get; set; }   // 作業名
            public string WorkNote { get; set; }   // 備考

            /// <summary>値設定メソッド</summary>
            public void SetData(string worker, FormControlMeasurePoint.MeasureSectionType workerType, string workName, string workNote)
            {
                // Assigns the values exactly as given, with no replacement of null, unlike the
                // constructors' empty-string defaults.
                Worker = worker;
                WorkerType = workerType;
                WorkName = workName;
                WorkNote = workNote;
            }
        }

        /// <summary>同名点の種類</summary>
        public enum SameNameType : int
        {
            /// <summary>
            /// None is the only value meaning no clash. SearchDbByName yields None, Same or
            /// Another, and CheckEditSameNameMain adds Other when the name exists only as a
            /// coordinate.
            /// </summary>
            None = 0,
            Same = 1,
            Another = 2,
            Other = 3,
            Error = 4,
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormCtrlControl(DataCenter instance)
        {
            // Every instance method reads DBConnection, Horizontal, CurrentStation and XSectType
            // from this DataCenter at the time of the call, not at construction.
            DataCenter = instance;
            // This controller keeps one FormCtrlMsrPnt, passes it into the static helpers for
            // header and target-point lookups, and resets it through InitListFormCtrlMeasurePnts.
            FormCtrlMsrPnt = new FormCtrlMsrPnt(DataCenter);
        }

        // ***********************************************************
        private DataCenter DataCenter { get; set; }

        // ***********************************************************
        /// <summary>
        /// 記録済み測定点情報を初期化する
        /// </summary>
        public void InitListFormCtrlMeasurePnts()
        {
            // Delegates the reset to FormCtrlMsrPnt. EditMeasurePointToAny makes the same call
            // after it moves a point to the Any header.
            FormCtrlMsrPnt.InitListFormCtrlMeasurePnts();
        }

        /// <summary>
        /// 配筋チェック測定関連情報をDBに記録する
        /// </summary>
        /// <param name="workInfo">DbFormControlMeasurePntsに設定する値を格納するクラス</param>
        public void SetFormCtrlMeasureInfomation(WorkInfo workInfo)
        {
            // The header ID is discarded. The call is made for its side effect of inserting a
            // header row when none matches the WorkInfo.
            GetFCMsrPntsID(workInfo);
        }

        /// <summary>
        /// 配筋チェック測定関連情報からIDを返す
        ///  該当の情報がない場合は、記録して返す
        /// </summary>
        /// <param name="workInfo">DbFormControlMeasurePntsに設定する値を格納するクラス</param>
        private int GetFCMsrPntsID(WorkInfo workInfo)
        {
            // Instance wrapper that supplies this controller's DataCenter and FormCtrlMsrPnt to
            // the static lookup.
            return GetFCMsrPntsID(DataCenter, workInfo, FormCtrlMsrPnt);
        }

        /// <summary>
        /// Returns -1 when any argument is null, and otherwise the ID of the matching or newly
        /// inserted header. Example: two calls with the same observer, type, work name and note
        /// reuse one header, while changing only the note inserts a second one.
        /// </summary>
        private static int GetFCMsrPntsID(DataCenter dataCenter, WorkInfo workInfo, FormCtrlMsrPnt formCtrlMsrPnt)
        {
            if ((dataCenter != null) && (workInfo != null) && (formCtrlMsrPnt != null))
            {
                // 作業者、配筋チェック測定データを取得する
                DbFormControlMeasurePnts dbData = Util.Find(DbFormControlMeasurePnts.SearchDbByCompoundCondition(
                                                    dataCenter.DBConnection,
                                                    dataCenter.Horizontal.HorizontalID,
                                                    ConvertToClassification(workInfo.WorkerType),
                                                    workInfo.WorkName,
                                                    workInfo.Worker,
                                                    workInfo.WorkNote), 0);
                // With no match for this alignment, classification, work name, observer and note,
                // a header is built from exactly those values, so a later search with the same
                // WorkInfo finds it.
                if (dbData == null)
                {
                    // 記録されてなければ新規に記録し、追加
                    dbData = new DbFormControlMeasurePnts();
                    dbData.AlignmentID = dataCenter.Horizontal.HorizontalID;
                    dbData.Classification = ConvertToClassification(workInfo.WorkerType);
                    dbData.Note = workInfo.WorkNote;
                    dbData.Observer = workInfo.Worker;
                    dbData.WorkName = workInfo.WorkName;
                    // The header is written first and then handed, as the same object, to
                    // FormCtrlMsrPnt.AddMeasurePoints under workInfo.WorkerType.
                    dbData.AddToDB(dataCenter.DBConnection);
                    formCtrlMsrPnt.AddMeasurePoints(workInfo.WorkerType, dbData);
                }
                // The ID is read through a FormControlMeasureInfomation wrapper built from the
                // row, for a found header and a new one alike.
                FormControlMeasureInfomation info = new FormControlMeasureInfomation(dbData);
                // A valid header ID comes back whether the header was found or inserted. -1 is
                // reserved for the null-argument case below.
                return info.FCMsrPntsID;
            }
            return -1;
        }

        /// <summary>
        /// 観測した配筋チェック測定点を削除する
        /// </summary>
        /// <param name="recordPoint">DbFormControlMeasurePntの値を格納するクラス</param>
        public void DeleteFromDBRecordMeasurePoint(FormControlMeasurePoint recordPoint)
        {
            // Returns nothing. An exception inside rolls the transaction back and is not rethrown,
            // and the helper's bool result is not looked at.
            try
            {
                // トランザクション開始
                DataCenter.DBConnection.BeginTransaction();
                // The point row, its raw row and its coordinate are removed together inside the
                // same transaction.
                DeleteFromDBRecordMeasurePointMain(DataCenter, recordPoint);
                // コミット
                DataCenter.DBConnection.CommitTransaction();
            }
            catch
            {
                DataCenter.DBConnection.RollBackTransaction();
            }
        }

        /// <summary>
        /// Removes one measured point together with the raw observation and coordinate it refers
        /// to. Only one source is handled, tested in the order TS, import, GPS, so a point whose
        /// TSRawID is set never reaches the import or GPS branches. Returns false only for null
        /// arguments; a missing raw row is not treated as an error.
        /// </summary>
        private static bool DeleteFromDBRecordMeasurePointMain(DataCenter dataCenter, FormControlMeasurePoint recordPoint)
        {
            if ((dataCenter != null) && (dataCenter.DBConnection != null) && (recordPoint != null))
            {
                DBConnection dbConnection = dataCenter.DBConnection;

                DbTSRawData tsRawData = null;
                // TSRawID is tested only for null, whereas the import and GPS branches also skip
                // an ID of 0.
                if (recordPoint.DbFormControlMeasurePnt.TSRawID != null)
                {
                    tsRawData = DbTSRawData.SearchDB(dbConnection, (int)recordPoint.DbFormControlMeasurePnt.TSRawID);
                    // In this branch nothing is deleted unless the TS raw row is found.
                    if (tsRawData != null)
                    {
                        // Order of deletion: removal through CoordinateControl, then the point
                        // row, then the raw row, and finally the coordinate row. CoordID is taken
                        // from the raw object already loaded in memory.
                        CoordinateControl.DeleteCoordinate(dataCenter, (int)tsRawData.CoordID);

                        recordPoint.DbFormControlMeasurePnt.DeleteFromDB(dbConnection);

                        // Compares the raw row's station with DataCenter.CurrentStation to choose
                        // the flag passed to DeleteFromDB.
                        if (tsRawData.StationID == dataCenter.CurrentStation.StationID)
                        {
                            // 現在の器械点設置座標であれば一緒に削除する
                            tsRawData.DeleteFromDB(dbConnection, false);
                        }
                        else
                        {
                            // 削除しない
                            tsRawData.DeleteFromDB(dbConnection, true);
                        }

                        DbCoordinate.DeleteFromDB(dbConnection, (int)tsRawData.CoordID);
                    }
                }
                else if ((recordPoint.DbFormControlMeasurePnt.ImpRawID != null) && (recordPoint.DbFormControlMeasurePnt.ImpRawID != 0))
                {
                    // Import branch. It follows the same order as the TS branch, but the raw row
                    // is deleted by ID through the static DbImpRawData.DeleteFromDB.
                    DbImpRawData impRawData = DbImpRawData.SearchDB(dbConnection, (int)recordPoint.DbFormControlMeasurePnt.ImpRawID);
                    if (impRawData != null)
                    {
                        CoordinateControl.DeleteCoordinate(dataCenter, (int)impRawData.CoordID);

                        recordPoint.DbFormControlMeasurePnt.DeleteFromDB(dbConnection);

                        DbImpRawData.DeleteFromDB(dbConnection, recordPoint.DbFormControlMeasurePnt.ImpRawID.Value);
                        DbCoordinate.DeleteFromDB(dbConnection, (int)impRawData.CoordID);
                    }
                }
                else if ((recordPoint.DbFormControlMeasurePnt.GPSRawID != null) && (recordPoint.DbFormControlMeasurePnt.GPSRawID != 0))
                {
                    // GPS branch. Unlike the other two, it deletes the point row even when the GPS
                    // raw row is not found, in the else below.
                    DbGPSRawData gpsRawData = DbGPSRawData.SearchDB(dbConnection, (int)recordPoint.DbFormControlMeasurePnt.GPSRawID);
                    if (gpsRawData != null)
                    {
                        CoordinateControl.DeleteCoordinate(dataCenter, (int)gpsRawData.CoordID);

                        recordPoint.DbFormControlMeasurePnt.DeleteFromDB(dbConnection);

                        DbGPSRawData.DeleteFromDB(dbConnection, recordPoint.DbFormControlMeasurePnt.GPSRawID.Value);
                        DbCoordinate dbCoord = DbCoordinate.SearchDB(dbConnection, (int)gpsRawData.CoordID);
                        DbCoordinate.DeleteFromDB(dbConnection, (int)gpsRawData.CoordID);
                    }
                    else
                    {
                        recordPoint.DbFormControlMeasurePnt.DeleteFromDB(dbConnection);
                    }
                }
                // True covers every non-null case, including a point with no raw ID at all, where
                // nothing is deleted.
                return true;
            }
            return false;
        }

        // ***********************************************************
        /// <summary>
        /// 配筋チェック測定を新規記録する
        /// </summary>
        /// <param name="workInfo">配筋チェック測定関連情報の値を格納するクラス</param>
        /// <param name="recordPoint">DbFormControlMeasurePntの値を格納するクラス</param>
        /// <param name="rawData">観測の結果を取得</param>
        /// <param name="mode">上書きの場合はfalse</param>
        public bool RecordNewData(WorkInfo workInfo, ComposedPoint targetComposedPnt, 
            FormControlMeasurePoint recordPoint, BaseRawData rawData, bool mode)
        {
            // ret stays false until one raw-data branch runs. Each branch commits or rolls back
            // according to its own result.
            bool ret = false;

            try
            {
                // One transaction covers the coordinate, the raw row, a header that may be
                // created, and the point row written by the branch below.
                DataCenter.DBConnection.BeginTransaction();

                // The branch is chosen by runtime type: a TSRawData records through the TS path
                // and a GNSSRawData through the GNSS path.
                TSRawData tsRawData = rawData as TSRawData;
                if (tsRawData != null)
                {
                    ret = RecordNewDataMainTS(workInfo, targetComposedPnt, recordPoint, tsRawData, mode);
                    // A false result from a TS path step undoes the coordinate and raw rows
                    // already written in this transaction.
                    if (ret)
                        DataCenter.DBConnection.CommitTransaction();
                    else
                        DataCenter.DBConnection.RollBackTransaction();
                }
                GNSSRawData gnssRawData = rawData as GNSSRawData;
                if (gnssRawData != null)
                {
                    // Same as the TS branch, with the GNSS writer.
                    ret = RecordNewDataMainGNSS(workInfo, targetComposedPnt, recordPoint, gnssRawData, mode);
	                if (ret)
	                    DataCenter.DBConnection.CommitTransaction();
	                else
	                    DataCenter.DBConnection.RollBackTransaction();
                }
                // Returns false only when a recognised raw type was processed and failed. A
                // rawData of neither type falls through to true with nothing written.
                if (((tsRawData != null) || (gnssRawData != null)) && !ret)
                    return false;
            }
            catch
            {
                // An exception from either path rolls back and reports false.
                DataCenter.DBConnection.RollBackTransaction();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The coordinate and raw TS rows are written before SetRecordPoint can reject the point,
        /// so a false return relies on RecordNewData's rollback to undo them.
        /// </summary>
        private bool RecordNewDataMainTS(WorkInfo workInfo, ComposedPoint targetComposedPnt, FormControlMeasurePoint recordPoint, 
            TSRawData tsRawData, bool mode)
        {
            // Flags are OR'd onto the existing Type, so bits already set on the coordinate are
            // kept. Example: a Type that already holds another flag keeps it and gains Measured;
            // with mode false, NotValidCenter is added as well.
            recordPoint.SurveyCoordinate.Type |= (int)ObveDex.Mobile.DBManager.CoordType.Measured;

            // 上書きの場合は500mm範囲を表示させない
            if (!mode)
                recordPoint.SurveyCoordinate.Type |= (int)ObveDex.Mobile.DBManager.CoordType.NotValidCenter;

            recordPoint.SurveyCoordinate.DataSource = SurveyCoordinate.DataSourceT.Measure;
            // RecordedFunction becomes FormControl only while it is still UnKnown, so a value the
            // caller set is kept.
            if (recordPoint.SurveyCoordinate.RecordedFunction == SurveyCoordinate.RecordedFunctionT.UnKnown)
                recordPoint.SurveyCoordinate.RecordedFunction = SurveyCoordinate.RecordedFunctionT.FormControl;

            // The coordinate row has to exist first, because AddToDB_TSRawData copies its CoordID,
            // point name, code and point ID into the raw data.
            DbCoordinate dbCoord = CoordinateControl.AddToDB_Coordinate(DataCenter, recordPoint.SurveyCoordinateEx);
            AddToDB_TSRawData(tsRawData, dbCoord);

            // tsRawData.RawID is read only after the raw record has been written by
            // AddToDB_TSRawData.
            if (!SetRecordPoint(workInfo, targetComposedPnt, recordPoint, tsRawData.RawID, null))
                return false;
            // The point row itself is inserted only in RecordMeasureData, after every link field
            // has been set.
            if (!RecordMeasureData(recordPoint, workInfo.WorkerType))
                return false;
            return true;
        }

        /// <summary>
        /// GNSS counterpart of the TS path: DataSource becomes Gnss, and the raw ID goes to
        /// GPSRawID instead of TSRawID.
        /// </summary>
        private bool RecordNewDataMainGNSS(WorkInfo workInfo, ComposedPoint targetComposedPnt, 
            FormControlMeasurePoint recordPoint, GNSSRawData gnssRawData, bool mode)
        {
            recordPoint.SurveyCoordinate.Type |= (int)ObveDex.Mobile.DBManager.CoordType.Measured;

            // 上書きの場合は500mm範囲を表示させない
            if (!mode)
                recordPoint.SurveyCoordinate.Type |= (int)ObveDex.Mobile.DBManager.CoordType.NotValidCenter;

            recordPoint.SurveyCoordinate.DataSource = SurveyCoordinate.DataSourceT.Gnss;
            if (recordPoint.SurveyCoordinate.RecordedFunction == SurveyCoordinate.RecordedFunctionT.UnKnown)
                recordPoint.SurveyCoordinate.RecordedFunction = SurveyCoordinate.RecordedFunctionT.FormControl;

            DbCoordinate dbCoord = CoordinateControl.AddToDB_Coordinate(DataCenter, recordPoint.SurveyCoordinateEx);
            AddToDB_GNSSRawData(gnssRawData, dbCoord);

            // TSRawID is passed as null here, so SetRecordPoint clears any TS link on the row.
            if (!SetRecordPoint(workInfo, targetComposedPnt, recordPoint, null, gnssRawData.RawID))
                return false;
            if (!RecordMeasureData(recordPoint, workInfo.WorkerType))
                return false;
            return true;
        }

        /// <summary>
        /// Links the raw TS record to the coordinate just stored by copying its ID, name, code and
        /// point ID. The point name is written before the raw row.
        /// </summary>
        private void AddToDB_TSRawData(TSRawData tsRawData, DbCoordinate cd)
        {
            tsRawData.CoordID = cd.CoordID;
            tsRawData.PointName = cd.PointCtrl.PointName;
            tsRawData.PointCode = cd.PointCtrl.FCode;
            tsRawData.PointID = cd.PointCtrl.PointID;
            RawDataControl.AddToDB_PointName(DataCenter, tsRawData);
            RawDataControl.AddToDB_TSRawData(DataCenter, tsRawData);
        }

        /// <summary>
        /// GNSS counterpart of AddToDB_TSRawData. RawDataControl takes the parameter by ref; only
        /// this method's local reference can be reassigned, because the caller passes its variable
        /// by value.
        /// </summary>
        private void AddToDB_GNSSRawData(GNSSRawData gnssRawData, DbCoordinate cd)
        {
            gnssRawData.CoordID = cd.CoordID;
            gnssRawData.PointName = cd.PointCtrl.PointName;
            gnssRawData.PointCode = cd.PointCtrl.FCode;
            gnssRawData.PointID = cd.PointCtrl.PointID;
            RawDataControl.AddToDB_PointName(DataCenter, ref gnssRawData);
            RawDataControl.AddToDB_GNSSRawData(DataCenter, ref gnssRawData);
        }

        /// <summary>
        /// Fills the link fields of the point row but does not write it. Without a target composed
        /// point (null, or ID 0), only the ExtraFormControl type is accepted: it gets no
        /// TargetPointID and the first template of the current cross-section type, if there is one.
        /// Any other type returns false, which makes the record call roll back.
        /// </summary>
        private bool SetRecordPoint(WorkInfo workInfo, ComposedPoint targetComposedPnt, FormControlMeasurePoint recordPoint, int? tsRawID, int? gnssRawID)
        {
            if ((targetComposedPnt == null) || (targetComposedPnt.ComposedPntID == 0))
            {
                if (workInfo.WorkerType == FormControlMeasurePoint.MeasureSectionType.ExtraFormControl) // 任意測定点
                {
                    recordPoint.DbFormControlMeasurePnt.TargetPointID = null;
                    // With an empty template list, TemplateID keeps whatever the row already held.
                    if (DataCenter.XSectType.DbTemplateList.Count > 0)
                        recordPoint.DbFormControlMeasurePnt.TemplateID = DataCenter.XSectType.DbTemplateList[0].TemplateID;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // With a target, TemplateID and BuildFormID come from the build form that owns the
                // composed point. If that build form is not found, both keep their previous
                // values.
                recordPoint.DbFormControlMeasurePnt.TargetPointID = targetComposedPnt.ComposedPntID;
                DbBuildForm dbBF = DbBuildForm.SearchDB(DataCenter.DBConnection, targetComposedPnt.BuildFormID);
                if (dbBF != null)
                {
                    recordPoint.DbFormControlMeasurePnt.TemplateID = dbBF.TemplateID;
                    recordPoint.DbFormControlMeasurePnt.BuildFormID = dbBF.BuildFormID;
                }
            }

            // May insert a header row inside the caller's transaction. From the two record paths
            // exactly one of tsRawID and gnssRawID is non-null, so the other link is cleared.
            recordPoint.DbFormControlMeasurePnt.FCMsrPntsID = GetFCMsrPntsID(workInfo);
            recordPoint.DbFormControlMeasurePnt.TSRawID = tsRawID;
            recordPoint.DbFormControlMeasurePnt.GPSRawID = gnssRawID;
            return true;
        }

        /// <summary>
        /// Chooses how the point row is inserted. For a type other than Extra whose
        /// ControlSectCumulative matches a cross-section of the current set, XSectionID is set and
        /// the row is added. Every other case goes to RecordMeasureDataMain, which accepts only
        /// ExtraFormControl. Example: a Controled point with no cumulative distance, or with one
        /// that matches no section, returns false and the record is rolled back.
        /// </summary>
        private bool RecordMeasureData(FormControlMeasurePoint recordPoint, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            DbXSection dbXSec = null;
            if (recordPoint.ControlSectCumulative != null)
            {
                // The cross-section is looked up by cumulative distance within the XSectionsID of
                // the current DataCenter.
                dbXSec = DbXSection.SearchDbByCumulativeDist(DataCenter.DBConnection, XSectionControl.GetXSectionsID(DataCenter), recordPoint.ControlSectCumulative);
                if (dbXSec != null)
                {
                    if (workerType != FormControlMeasurePoint.MeasureSectionType.ExtraFormControl)
                    {
                        recordPoint.DbFormControlMeasurePnt.XSectionID = dbXSec.XSectionID;
                        recordPoint.DbFormControlMeasurePnt.AddToDB(DataCenter.DBConnection);
                        return true;
                    }
                }
                // Reached when no section matches, or when the type is ExtraFormControl; Extra
                // rows never get an XSectionID through this path.
                return RecordMeasureDataMain(recordPoint, workerType);
            }
            return RecordMeasureDataMain(recordPoint, workerType);
        }

        /// <summary>
        /// Stores ExtraFormControl rows without a build form or cross-section. TemplateID is
        /// replaced by the DataCenter's current template only when that value is non-zero. Other
        /// types return false without writing anything.
        /// </summary>
        private bool RecordMeasureDataMain(FormControlMeasurePoint recordPoint, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            if (workerType == FormControlMeasurePoint.MeasureSectionType.ExtraFormControl)
            {
                // TemplateID is set here through the FormControlMeasurePoint itself, not directly
                // on DbFormControlMeasurePnt as in SetRecordPoint.
                if (DataCenter.XSectType.TemplateID != 0)
                    recordPoint.TemplateID = DataCenter.XSectType.TemplateID;
                recordPoint.DbFormControlMeasurePnt.BuildFormID = null;
                recordPoint.DbFormControlMeasurePnt.XSectionID = null;
                recordPoint.DbFormControlMeasurePnt.AddToDB(DataCenter.DBConnection);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 配筋チェック測定を更新記録する
        /// </summary>
        /// <param name="workInfo">配筋チェック測定関連情報の値を格納するクラス</param>
        /// <param name="recordPoint">DbFormControlMeasurePntの値を格納するクラス</param>
        /// <param name="tsRawData">TSRawDataの値を格納するクラス</param>
        public FormCtrlRecordStatus RecordUpdateData(WorkInfo workInfo, ComposedPoint point, FormControlMeasurePoint recordPoint, TSRawData tsRawData)
        {
            // Overwrites an existing measured point, found by composed point and type, in one
            // transaction. It updates the coordinate, the raw TS data, possibly the template and
            // build form, and the point row. Any failure returns ERROR_DATABASE_UNEXPECTED after a
            // rollback.
            try
            {
                DataCenter.DBConnection.BeginTransaction();

                // バックアップの取得
                FormControlMeasurePoint originalPoint = FindMeasurePointByComposedPoint(point, workInfo.WorkerType);

                // The coordinate updated is the stored point's CoordID, filled with values from
                // recordPoint. If the lookup above finds nothing, the dereference throws, and the
                // catch rolls back.
                DbCoordinateUpdateToDB(DataCenter, originalPoint.SurveyCoordinate.CoordID, recordPoint);

                // A null tsRawData skips the raw update and counts as success.
                if (!UpdateTSRawData(DataCenter, originalPoint, recordPoint, tsRawData))
                {
                    DataCenter.DBConnection.RollBackTransaction();
                    return FormCtrlRecordStatus.ERROR_DATABASE_UNEXPECTED;
                }

                // ComposedPointに変更がない場合はTemplateIDは変更しない
                if (point != null)
                {
                    // The template and build form are refreshed only when the composed point
                    // differs from recordPoint's TargetPointID. The values go onto recordPoint's
                    // row, and the copy step below carries over what it takes from there.
                    if (point.ComposedPntID != recordPoint.DbFormControlMeasurePnt.TargetPointID)
                    {
                        DbBuildForm dbBF = DbBuildForm.SearchDB(DataCenter.DBConnection, point.BuildFormID);
                        if (dbBF != null)
                        {
                            recordPoint.DbFormControlMeasurePnt.TemplateID = dbBF.TemplateID;
                            recordPoint.DbFormControlMeasurePnt.BuildFormID = dbBF.BuildFormID;
                        }
                    }
                }

                // Copies the editable fields from recordPoint onto the stored point and writes
                // that point, so the stored row's own IDs and raw links stay as they are.
                DbFormControlMeasurePntUpdateToDB(workInfo, originalPoint, recordPoint);

                DataCenter.DBConnection.CommitTransaction();
            }
            catch
            {
                DataCenter.DBConnection.RollBackTransaction();
                return FormCtrlRecordStatus.ERROR_DATABASE_UNEXPECTED;
            }
            return FormCtrlRecordStatus.OK;
        }

        /// <summary>
        /// Returns true when there is nothing to update: DataCenter or tsRawData is null, or the
        /// stored point has neither a TS nor an import link. With a TS link, the existing raw row
        /// is rewritten. With an import link, the import raw row is replaced by a new TS raw row.
        /// </summary>
        private bool UpdateTSRawData(DataCenter dataCenter, FormControlMeasurePoint originalPoint, FormControlMeasurePoint recordPoint, TSRawData tsRawData)
        {
            bool ret = true;
            if ((dataCenter != null) && (tsRawData != null))
            {
                // TSRawDataの編集
                if (originalPoint.DbFormControlMeasurePnt.TSRawID != null)
                {
                    // A false result here, for example when there is no station, makes
                    // RecordUpdateData roll back.
                    ret = DbTSRawDataUpdateToDB(dataCenter, tsRawData, originalPoint.DbFormControlMeasurePnt.TSRawID);
                }
                else if (originalPoint.DbFormControlMeasurePnt.ImpRawID != null)
                {
                    // TypeがImportの時はTSRawDataを追加する
                    int impRawID = (int)originalPoint.DbFormControlMeasurePnt.ImpRawID;
                    // CoordID is 0 at insert. After the point row is switched over and the import
                    // row is deleted, the new TS row is read again and given the stored
                    // coordinate's ID.
                    tsRawData.CoordID = 0;
                    tsRawData.PointName = originalPoint.SurveyCoordinate.PointName;
                    tsRawData.PointCode = originalPoint.SurveyCoordinate.PointCode;
                    RawDataControl.AddToDB_PointName(dataCenter, tsRawData);
                    RawDataControl.AddToDB_TSRawData(dataCenter, tsRawData);
                    // Both the edited point and the stored point get the new TSRawID, and the
                    // stored row drops its ImpRawID, so later lookups follow the TS branch.
                    recordPoint.DbFormControlMeasurePnt.TSRawID = tsRawData.RawID;
                    originalPoint.DbFormControlMeasurePnt.TSRawID = tsRawData.RawID;
                    originalPoint.DbFormControlMeasurePnt.ImpRawID = null;
                    originalPoint.DbFormControlMeasurePnt.UpdateToDB(dataCenter.DBConnection);

                    // ImpRawDataを削除する
                    DbImpRawData.DeleteFromDB(dataCenter.DBConnection, impRawID);

                    // TSRawDataを変更する
                    DbTSRawData dbTSRawData = DbTSRawData.SearchDB(dataCenter.DBConnection, tsRawData.RawID);
                    dbTSRawData.CoordID = originalPoint.SurveyCoordinate.CoordID;
                    dbTSRawData.UpdateToDB(dataCenter.DBConnection);
                }
            }
            return ret;
        }

        /// <summary>
        /// 配筋チェック測定を利用して編集する
        /// </summary>
        /// <param name="workInfo">配筋チェック測定関連情報の値を格納するクラス</param>
        /// <param name="recordPoint">DbFormControlMeasurePntの値を格納するクラス</param>
        public FormCtrlRecordStatus EditUpdateData(WorkInfo workInfo, FormControlMeasurePoint recordPoint)
        {
            // Rewrites the coordinate and point row of recordPoint itself, with no raw-data
            // change. The header is looked up again from workInfo.
            try
            {
                DataCenter.DBConnection.BeginTransaction();
                DbCoordinateUpdateToDB(DataCenter, recordPoint.SurveyCoordinate.CoordID, recordPoint);
                // The single-argument overload writes recordPoint's row as it stands, without the
                // field copy that RecordUpdateData does.
                DbFormControlMeasurePntUpdateToDB(workInfo, recordPoint);
                DataCenter.DBConnection.CommitTransaction();
            }
            catch
            {
                DataCenter.DBConnection.RollBackTransaction();
                return FormCtrlRecordStatus.ERROR_DATABASE_UNEXPECTED;
            }
            return FormCtrlRecordStatus.OK;
        }

        /// <summary>
        /// Does nothing when DataCenter or recordPoint is null or coordID is 0. Otherwise it
        /// replaces the coordinate value, name and feature code, writes the row, and then refreshes
        /// DataCenter's in-memory coordinate list with the same object.
        /// </summary>
        private static void DbCoordinateUpdateToDB(DataCenter dataCenter, int coordID, FormControlMeasurePoint recordPoint)
        {
            if ((dataCenter != null) && (coordID != 0) && (recordPoint != null))
            {
                // DbCoordinateの編集
                DbCoordinate updateData = DbCoordinate.SearchDB(dataCenter.DBConnection, coordID);
                updateData.CoordValue = recordPoint.SurveyCoordinateEx.Coordinate;
                updateData.PointCtrl.PointName = recordPoint.SurveyCoordinate.PointName;
                updateData.PointCtrl.FCode = recordPoint.SurveyCoordinate.PointCode;
                updateData.UpdateToDB(dataCenter.DBConnection);

                // Without this refresh, the in-memory list would keep the old name and value until
                // it is reloaded.
                CoordinateControl.UpdateGlobalList(dataCenter, updateData);
            }
        }

        /// <summary>
        /// Carries over only the note, CL length, measured cumulative distance, target point code
        /// and template from the edited point. All other fields of the stored point stay as they
        /// were read.
        /// </summary>
        private void DbFormControlMeasurePntUpdateToDB(WorkInfo workInfo, FormControlMeasurePoint originalPoint, FormControlMeasurePoint recordPoint)
        {
            // DbFormControlMeasurePnt
            originalPoint.Note = recordPoint.Note;
            originalPoint.CLLength = recordPoint.CLLength;
            originalPoint.MeasureCumulative = recordPoint.MeasureCumulative;
            originalPoint.TargetPointCode = recordPoint.TargetPointCode;
            originalPoint.TemplateID = recordPoint.TemplateID;
            DbFormControlMeasurePntUpdateToDB(workInfo, originalPoint);
        }

        /// <summary>
        /// Writes the row under the header matching workInfo, then restores the in-memory
        /// FCMsrPntsID. Example: a row held under header 5 whose WorkInfo now matches header 8 is
        /// saved with 8, while the object still reports 5 afterwards.
        /// </summary>
        private void DbFormControlMeasurePntUpdateToDB(WorkInfo workInfo, FormControlMeasurePoint recordPoint)
        {
            int orgPntsID = recordPoint.DbFormControlMeasurePnt.FCMsrPntsID;
            recordPoint.DbFormControlMeasurePnt.FCMsrPntsID = GetFCMsrPntsID(workInfo);
            recordPoint.DbFormControlMeasurePnt.UpdateToDB(DataCenter.DBConnection);
            recordPoint.DbFormControlMeasurePnt.FCMsrPntsID = orgPntsID;
        }

        /// <summary>
        /// Copies the edited raw values onto the stored TS row. The station becomes the current
        /// station when one is set (StationID not 0). Without one, an edited record whose StationID
        /// is 0 makes the update fail with nothing written; otherwise the station left by
        /// ConvertDcToDb is kept.
        /// </summary>
        private static bool DbTSRawDataUpdateToDB(DataCenter dataCenter, TSRawData tsRawData, int? tsRawID)
        {
            if ((dataCenter != null) && (tsRawData != null))
            {
                // tsRawID is cast without a null check. Its one caller passes it only after
                // testing it for null.
                DbTSRawData dbTSRawData = DbTSRawData.SearchDB(dataCenter.DBConnection, (int)tsRawID);
                RawDataControl.ConvertDcToDb(tsRawData, dbTSRawData);
                // 現在の器械点が存在する時はTSRawDataの器械点IDを現在の器械点に更新する
                if (dataCenter.CurrentStation.StationID != 0)
                    dbTSRawData.StationID = dataCenter.CurrentStation.StationID;
                else if (tsRawData.StationID == 0)  // 現在の器械点がないのにTSRawDataの器械点IDが0の時はエラー
                    return false;
                dbTSRawData.UpdateToDB(dataCenter.DBConnection);
                return true;
            }
            return false;
        }

        // ***********************************************************
        /// <summary>
        /// 配筋チェック測定点をそれ以外に編集する
        /// </summary>
        /// <param name="workInfo">WorkInfoの値を格納するクラス</param>
        /// <param name="targetComposedPnt">現在編集対象のComposedPoint</param>
        /// <param name="recordPoint">編集対象のFormControlMeasurePoint</param>
        public FormCtrlRecordStatus EditMeasurePointToAny(WorkInfo workInfo, ComposedPoint targetComposedPnt, FormControlMeasurePoint recordPoint, string pointName)
        {
            // Null inputs return the error before any transaction starts.
            if ((targetComposedPnt == null) || (recordPoint == null))
                return FormCtrlRecordStatus.ERROR_DATABASE_UNEXPECTED;

            try
            {
                DataCenter.DBConnection.BeginTransaction();

                // The Any type is set on a copy, so the caller's WorkInfo keeps its type, and that
                // original type is still used below to find the point.
                WorkInfo tempWorkInfo = new WorkInfo(workInfo);
                tempWorkInfo.WorkerType = FormControlMeasurePoint.MeasureSectionType.Any;

                // バックアップの取得
                // 新規の時もバックアップする
                FormControlMeasurePoint originalPoint = FindMeasurePointByComposedPoint(targetComposedPnt, workInfo.WorkerType);

                // 編集
                originalPoint.Type = FormControlMeasurePoint.MeasureSectionType.Any;
                // The point moves to the Any header with the same observer, work name and note;
                // that header is created if it is missing.
                originalPoint.DbFormControlMeasurePnt.FCMsrPntsID = GetFCMsrPntsID(tempWorkInfo);
                originalPoint.DbFormControlMeasurePnt.UpdateToDB(DataCenter.DBConnection);

                // Renames the point-name record behind the linked raw row, tested in the order TS,
                // import, GPS. A point with no raw link keeps its name.
                if (originalPoint.DbFormControlMeasurePnt.TSRawID != null)
                {
                    DbTSRawData tsRawData = DbTSRawData.SearchDB(DataCenter.DBConnection, (int)originalPoint.DbFormControlMeasurePnt.TSRawID);
                    DbPointNameControl dbPointName = new DbPointNameControl();
                    dbPointName.ReadFromDB(DataCenter.DBConnection, tsRawData.PointID);
                    dbPointName.PointName = pointName;
                    dbPointName.UpdateToDB(DataCenter.DBConnection);
                }
                else if (originalPoint.DbFormControlMeasurePnt.ImpRawID != null)
                {
                    DbImpRawData impRawData = DbImpRawData.SearchDB(DataCenter.DBConnection, (int)originalPoint.DbFormControlMeasurePnt.ImpRawID);
                    DbPointNameControl dbPointName = new DbPointNameControl();
                    dbPointName.ReadFromDB(DataCenter.DBConnection, impRawData.PointID);
                    dbPointName.PointName = pointName;
                    dbPointName.UpdateToDB(DataCenter.DBConnection);
                }
                else if (originalPoint.DbFormControlMeasurePnt.GPSRawID != null)
                {
                    DbGPSRawData gpsRawData = DbGPSRawData.SearchDB(DataCenter.DBConnection, (int)originalPoint.DbFormControlMeasurePnt.GPSRawID);
                    DbPointNameControl dbPointName = new DbPointNameControl();
                    dbPointName.ReadFromDB(DataCenter.DBConnection, gpsRawData.PointID);
                    dbPointName.PointName = pointName;
                    dbPointName.UpdateToDB(DataCenter.DBConnection);
                }

                // The FormCtrlMsrPnt lists are reset after the header change, so per-type lookups
                // see the move.
                FormCtrlMsrPnt.InitListFormCtrlMeasurePnts();

                // Commits only when the point has a SurveyCoordinate. EditPointType_ToInvisible
                // returns false otherwise, and the whole edit is rolled back, header change and
                // rename included.
                if (EditPointType_ToInvisible(DataCenter, originalPoint))
                    DataCenter.DBConnection.CommitTransaction();
                else
                {
                    DataCenter.DBConnection.RollBackTransaction();
                    return FormCtrlRecordStatus.ERROR_DATABASE_UNEXPECTED;
                }
            }
            catch
            {
                DataCenter.DBConnection.RollBackTransaction();
                return FormCtrlRecordStatus.ERROR_DATABASE_UNEXPECTED;
            }
            return FormCtrlRecordStatus.OK;
        }

        /// <summary>
        /// Hides a measured coordinate: removes it from DataCenter's global list and adds the
        /// Invisible bit to its stored PointType. A coordinate without the Measured bit is left
        /// alone but still counts as success.
        /// </summary>
        private static bool EditPointType_ToInvisible(DataCenter instance, FormControlMeasurePoint pnt)
        {
            if ((pnt != null) && (pnt.SurveyCoordinate != null))
            {
                int pntType = pnt.SurveyCoordinate.Type;
                int coordID = pnt.SurveyCoordinate.CoordID;
                // Example: any Type that has the Measured bit passes this test, whatever other
                // bits it carries, while a Type of 0 does not.
                if ((pntType & (int)ObveDex.Mobile.DBManager.CoordType.Measured) != 0)
                {
                    CoordinateControl.RemoveFromGlobalList(instance, coordID);
                    DbCoordinate dbCoord = DbCoordinate.SearchDB(instance.DBConnection, coordID);
                    if (dbCoord != null)
                    {
                        // OR keeps the bits already stored, so Measured and any others stay set
                        // next to Invisible.
                        dbCoord.PointType |= (int)ObveDex.Mobile.DBManager.CoordType.Invisible;
                        dbCoord.UpdateToDB(instance.DBConnection);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 任意測定点情報が記録されているデータを検索する
        /// </summary>
        /// <param name="targetPointCode">検索する点CODE</param>
        /// <param name="controlSectCumulative">検索する断面の累加距離</param>
        /// <returns></returns>
        public FormControlMeasurePoint FindMeasurePointExtraFormControl( 
            string targetPointCode, Distance controlSectCumulative)
        {
            return FindMeasurePointExtraFormControlMain(DataCenter, targetPointCode, controlSectCumulative);
        }

        /// <summary>
        /// Finds the Extra point measured for a point code on the cross-section at a given
        /// cumulative distance. Returns null when no section lies at that distance or no matching
        /// row has a coordinate; the first match that has a coordinate wins.
        /// </summary>
        private static FormControlMeasurePoint FindMeasurePointExtraFormControlMain(DataCenter dataCenter, string targetPointCode, Distance controlSectCumulative)
        {
            FormControlMeasurePoint ret = null;
            DbXSection dbXSec = XSectionControl.SearchDbByCumulativeDist(dataCenter, controlSectCumulative);

            // キー情報より検索する
            if (dbXSec != null)
            {
                // Every Extra row of the current alignment is scanned, because rows are matched by
                // section and code rather than looked up by key.
                List<DbFormControlMeasurePnt> list = GetFormControlMeasurePointList(dataCenter, FormControlMeasurePoint.MeasureSectionType.ExtraFormControl);
                if ((list != null) && (list.Count > 0))
                {
                    foreach (DbFormControlMeasurePnt dataRow in list)
                    {
                        string measuredTargetCode = String.Empty;
                        // The code to compare is the row's UserCode or, when that is empty, the
                        // CPCode of the target composed point. With neither, it stays empty and
                        // matches only an empty targetPointCode.
                        if (string.IsNullOrEmpty(dataRow.UserCode))
                        {
                            // UserCodeがない時は織込得点情報にあるか確認する
                            if ((dataRow.TargetPointID != null) && (dataRow.TargetPointID != 0))
                            {
                                DbComposedPnt dbCP = DbComposedPnt.SearchDB(dataCenter.DBConnection, (int)dataRow.TargetPointID);
                                measuredTargetCode = dbCP.CPCode;
                            }
                        }
                        else
                        {
                            measuredTargetCode = dataRow.UserCode;
                        }

                        if ((dataRow.XSectionID == dbXSec.XSectionID) && (measuredTargetCode == targetPointCode))
                        {
                            SurveyCoordinate sc = CoordinateControl.SearchCoordinateByDbFormControlMeasurementPnt(dataCenter, dataRow);
                            if (sc != null)
                            {
                                ret = new FormControlMeasurePoint(dataRow, sc, FormControlMeasurePoint.MeasureSectionType.ExtraFormControl);
                                break;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Collects all point rows under every header of the given classification for the current
        /// alignment. Returns null when DataCenter or Horizontal is null, when no headers are
        /// found, or when Util.Find yields null for index 0 of the gathered list.
        /// </summary>
        private static List<DbFormControlMeasurePnt> GetFormControlMeasurePointList(DataCenter dataCenter, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            List<DbFormControlMeasurePnt> list = null;
            if ((dataCenter != null) && (dataCenter.Horizontal != null))
            {
                List<DbFormControlMeasurePnts> idList = DbFormControlMeasurePnts.SearchDbByClassification(
                    dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID, ConvertToClassification(workerType));
                if (idList != null)
                {
                    foreach (DbFormControlMeasurePnts entry in idList)
                    {
                        List<DbFormControlMeasurePnt> l = DbFormControlMeasurePnt.GetMeasurePntListFromDB(dataCenter.DBConnection, entry.FCMsrPntsID);
                        if (l != null)
                        {
                            // The list is created on the first non-null result, so it stays null
                            // when every header returns null.
                            if (list == null)
                                list = new List<DbFormControlMeasurePnt>();
                            list.AddRange(l);
                        }
                    }
                    if (Util.Find(list, 0) != null)
                        return list;
                    else
                        return null;
                }
            }
            return list;
        }

        /// <summary>
        /// Signature shared by GetFormControlMeasurePoint and GetFormControlMeasurePointEx, so
        /// GetRecordMeasurePointList can build points either in full or without coordinates.
        /// </summary>
        private delegate FormControlMeasurePoint MyEventHandler(DBConnection dbConnection, DbFormControlMeasurePnt msrPnt, FormControlMeasurePoint.MeasureSectionType workerType);
        /// <summary>
        /// 渡したComposedPointのdb情報から、検証無で作成したFormControlMeasurePointを返す
        ///  m_DataCenter.DBConnectionはに予め値がセットされている前提です
        /// </summary>
        /// <param name="composedPoint"></param>
        /// <returns></returns>
        public FormControlMeasurePoint FindMeasurePointByComposedPoint(ComposedPoint composedPoint, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            return FindMeasurePointByComposedPointMain(DataCenter, FormCtrlMsrPnt, composedPoint, workerType);
        }

        /// <summary>
        /// Dispatches by type: Extra points go through the Extra-specific finder, every other type
        /// by composed point ID. On the non-Extra path, composedPoint must not be null.
        /// </summary>
        private static FormControlMeasurePoint FindMeasurePointByComposedPointMain(DataCenter dataCenter, FormCtrlMsrPnt formCtrlMsrPnt, 
            ComposedPoint composedPoint, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            FormControlMeasurePoint formCtrlMsrPnt1 = null;
            if (workerType != FormControlMeasurePoint.MeasureSectionType.ExtraFormControl)
            {
                formCtrlMsrPnt1 = FindMeasurePointByComposedPointIDMain(dataCenter, formCtrlMsrPnt, composedPoint.ComposedPntID, workerType);
            }
            else
            {
                formCtrlMsrPnt1 = FindMeasurePointExtraFormControlByComposedPointMain(dataCenter, formCtrlMsrPnt, composedPoint);
            }

            return formCtrlMsrPnt1;
        }

        /// <summary>
        /// 渡したComposedPointIDのdb情報から、検証無で作成したFormControlMeasurePointを返す
        ///  m_DataCenter.DBConnectionはに予め値がセットされている前提です
        /// </summary>
        /// <param name="composedPointID">ComposedPointID</param>
        /// <returns></returns>
        public FormControlMeasurePoint FindMeasurePointByComposedPointID(int composedPointID, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            return FindMeasurePointByComposedPointIDMain(DataCenter, FormCtrlMsrPnt, composedPointID, workerType);
        }

        /// <summary>
        /// Returns a point only when a target row of that type exists and its coordinate can be
        /// found. ControlSectCumulative is filled from the linked cross-section when the row has
        /// one. ExtraFormControl is refused here and yields null.
        /// </summary>
        private static FormControlMeasurePoint FindMeasurePointByComposedPointIDMain(DataCenter dataCenter, FormCtrlMsrPnt formCtrlMsrPnt, 
            int composedPointID, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            FormControlMeasurePoint ret = null;
            if ((dataCenter != null) && (formCtrlMsrPnt != null) && (workerType != FormControlMeasurePoint.MeasureSectionType.ExtraFormControl))
            {
                // Takes the result at index 0 of FormCtrlMsrPnt's search, so when a target has
                // several rows, only that one is used.
                DbFormControlMeasurePnt formMsrPnt = Util.Find(formCtrlMsrPnt.SearchDbByTargetPointID(composedPointID, workerType), 0);
                if (formMsrPnt != null)
                {
                    SurveyCoordinate cd = CoordinateControl.SearchCoordinateByDbFormControlMeasurementPnt(dataCenter, formMsrPnt);
                    if (cd != null)
                    {
                        ret = new FormControlMeasurePoint(formMsrPnt, cd, workerType);

                        // 配筋チェック測定点情報を保持するクラス"FormControlMeasurePoint"に累加距離を格納する
                        if (formMsrPnt.XSectionID != null)
                        {
                            DbXSection dbXSec = DbXSection.SearchDB(dataCenter.DBConnection, (int)formMsrPnt.XSectionID);
                            ret.ControlSectCumulative = dbXSec.CumulativeDist;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 渡したComposedPointのdb情報から、検証無で作成したFormControlMeasurePointを返す
        /// m_DataCenter.DBConnectionはに予め値がセットされている前提です
        /// </summary>
        /// <param name="composedPoint"></param>
        /// <returns></returns>
        public FormControlMeasurePoint FindMeasurePointExtraFormControlByComposedPoint(ComposedPoint composedPoint)
        {
            return FindMeasurePointExtraFormControlByComposedPointMain(DataCenter, FormCtrlMsrPnt, composedPoint);
        }

        /// <summary>
        /// The same lookup fixed to the ExtraFormControl type, but it does not set
        /// ControlSectCumulative.
        /// </summary>
        private static FormControlMeasurePoint FindMeasurePointExtraFormControlByComposedPointMain(DataCenter dataCenter, FormCtrlMsrPnt formCtrlMsrPnt, 
            ComposedPoint composedPoint)
        {
            FormControlMeasurePoint ret = null;
            if ((dataCenter != null) && (composedPoint != null) && (formCtrlMsrPnt != null))
            {
                DbFormControlMeasurePnt formMsrPnt = Util.Find(formCtrlMsrPnt.SearchDbByTargetPointID(composedPoint.ComposedPntID,
                    FormControlMeasurePoint.MeasureSectionType.ExtraFormControl), 0);
                if (formMsrPnt != null)
                {
                    SurveyCoordinate cd = CoordinateControl.SearchCoordinateByDbFormControlMeasurementPnt(dataCenter, formMsrPnt);
                    if (cd != null)
                    {
                        ret = new FormControlMeasurePoint(formMsrPnt, cd, FormControlMeasurePoint.MeasureSectionType.ExtraFormControl);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 渡した点名のdb情報から、検証無で作成したFormControlMeasurePointのリストを返す
        /// m_DataCenter.DBConnectionはに予め値がセットされている前提です
        /// </summary>
        /// <param name="pointName"></param>
        /// <returns></returns>
        public List<FormControlMeasurePoint> FindMeasurePointByName(string pointName)
        {
            return FindMeasurePointByNameMain(DataCenter, pointName, FormCtrlMsrPnt);
        }

        /// <summary>
        /// Builds one point per row with that name, each with an empty SurveyCoordinate, so only
        /// the row data is filled. The type comes from which per-type header set of FormCtrlMsrPnt
        /// holds the row's FCMsrPntsID. Returns null rather than an empty list for an empty name or
        /// no rows.
        /// </summary>
        private static List<FormControlMeasurePoint> FindMeasurePointByNameMain(DataCenter dataCenter, string pointName, FormCtrlMsrPnt formCtrlMsrPnt)
        {
            List<FormControlMeasurePoint> ret = null;
            if ((dataCenter != null) && (!string.IsNullOrEmpty(pointName)))
            {
                List<DbFormControlMeasurePnt> dataList = DbFormControlMeasurePnt.SearchDbByName(dataCenter.DBConnection, pointName);
                if ((dataList != null) && (dataList.Count > 0))
                {
                    ret = new List<FormControlMeasurePoint>();
                    foreach (DbFormControlMeasurePnt dataRow in dataList)
                    {
                        SurveyCoordinate cd = new SurveyCoordinate();
                        FormControlMeasurePoint.MeasureSectionType st = ConvertToMeasureSectionType(dataRow.FCMsrPntsID, formCtrlMsrPnt);
                        FormControlMeasurePoint p = new FormControlMeasurePoint(dataRow, cd, st);
                        ret.Add(p);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 観測の前に記録チェックを行う(返り値がERROR_CANOVERWRITEの場合は記録可能)
        /// </summary>
        public FormCtrlRecordStatus CheckOverWrite(WorkInfo workInfo, ComposedPoint targetComposedPnt, 
            FormControlMeasurePoint recordPoint, bool mode)
        {
            return CheckOverWriteMain(DataCenter, FormCtrlMsrPnt, workInfo, targetComposedPnt, recordPoint, mode);
        }

        /// <summary>
        /// Empty target code gives ERROR_INVALID_TEXTCODE. A stored point found for the target with
        /// the same name goes to the overwrite check of that record. A stored point with a
        /// different name, or no stored point, goes to the name search: with no stored point the
        /// result can end in OK, with one it can at best end in ERROR_CANOVERWRITE.
        /// </summary>
        private static FormCtrlRecordStatus CheckOverWriteMain(DataCenter dataCenter, FormCtrlMsrPnt formCtrlMsrPnt, WorkInfo workInfo, 
            ComposedPoint targetComposedPnt, FormControlMeasurePoint recordPoint, bool mode)
        {
            if (string.IsNullOrEmpty(recordPoint.TargetPointCode))
                return FormCtrlRecordStatus.ERROR_INVALID_TEXTCODE;

            FormControlMeasurePoint msrPnt = null; ;
            // Without a target composed point no stored point is searched, so the not-found route
            // below is taken.
            if (targetComposedPnt != null)
            {
                msrPnt = FindMeasurePointByComposedPointMain(dataCenter, formCtrlMsrPnt, targetComposedPnt, workInfo.WorkerType);
            }

            if (msrPnt != null)
            {
                // ポイントが存在する場合
                if (msrPnt.SurveyCoordinate.PointName == recordPoint.SurveyCoordinate.PointName)
                    return CheckOverWrite_RecordData(dataCenter, msrPnt, recordPoint, mode);
                else
                    return CheckOverWrite(dataCenter, formCtrlMsrPnt, workInfo, recordPoint, mode, false);
            }
            else
            {
                // ポイントが存在しない場合
                return CheckOverWrite(dataCenter, formCtrlMsrPnt, workInfo, recordPoint, mode, true);
            }
        }

        /// <summary>
        /// With mode true, a coordinate of the same name blocks only when it differs from the
        /// stored point's coordinate: the same CoordID gives ERROR_CANOVERWRITE, another gives
        /// ERROR_USEDIN_OTHERFUNCTION. With mode false, the coordinate check is skipped.
        /// </summary>
        private static FormCtrlRecordStatus CheckOverWrite_RecordData(DataCenter dataCenter, FormControlMeasurePoint measurePoint, 
            FormControlMeasurePoint recordPoint, bool mode)
        {
            if (mode)
            {
                DbCoordinate dbCoord = ConvertToDbCoordinate(recordPoint.SurveyCoordinateEx);
                DbCoordinate dbCoordTmp;
                if (CoordinateControl.CheckExistSameNameCoordinateByInput(dataCenter, dbCoord, out dbCoordTmp))
                {
                    if (measurePoint.SurveyCoordinate.CoordID == dbCoordTmp.CoordID)
                        return FormCtrlRecordStatus.ERROR_CANOVERWRITE;
                    else
                        return FormCtrlRecordStatus.ERROR_USEDIN_OTHERFUNCTION;
                }
                else
                    return FormCtrlRecordStatus.ERROR_CANOVERWRITE;
            }
            else
                return FormCtrlRecordStatus.ERROR_CANOVERWRITE;
        }

        /// <summary>
        /// A point row already using the name, under any header, returns ERROR_USEDIN_OTHERFORMCTLR
        /// first. With mode true, a matching coordinate then gives ERROR_USEDIN_OTHERFUNCTION.
        /// Otherwise checkType picks OK when there is no stored point, or ERROR_CANOVERWRITE when
        /// there is one.
        /// </summary>
        private static FormCtrlRecordStatus CheckOverWrite(DataCenter dataCenter, FormCtrlMsrPnt formCtrlMsrPnt, WorkInfo workInfo, 
            FormControlMeasurePoint recordPoint, bool mode, bool checkType)
        {
            if (SearchDbByName(dataCenter, formCtrlMsrPnt, workInfo, recordPoint) != SameNameType.None)
                return FormCtrlRecordStatus.ERROR_USEDIN_OTHERFORMCTLR;

            if (mode)
            {
                if (CheckExistSameNameCoordinateByInput(dataCenter, recordPoint))
                    return FormCtrlRecordStatus.ERROR_USEDIN_OTHERFUNCTION;
                else
                    return CheckOverWrite(checkType);
            }
            else
                return CheckOverWrite(checkType);
        }

        /// <summary>
        /// checkType true means there is no stored point for the target, so recording is a plain
        /// new record.
        /// </summary>
        private static FormCtrlRecordStatus CheckOverWrite(bool checkType)
        {
            if (checkType)
                return FormCtrlRecordStatus.OK;
            else
                return FormCtrlRecordStatus.ERROR_CANOVERWRITE;
        }

        /// <summary>
        /// Classifies a name clash by the first row with that name: Same if its header belongs to
        /// workInfo's type in FormCtrlMsrPnt, Another if not. The loop returns on its first pass,
        /// so later rows are not examined. None covers null inputs and no rows.
        /// </summary>
        private static SameNameType SearchDbByName(DataCenter dataCenter, FormCtrlMsrPnt formCtrlMsrPnt, WorkInfo workInfo, 
            FormControlMeasurePoint recordPoint)
        {
            string pointName = string.Empty;

            if ((dataCenter != null) && (formCtrlMsrPnt != null) && (recordPoint != null) && (recordPoint.SurveyCoordinate != null))
            {
                pointName = recordPoint.SurveyCoordinate.PointName;

                List<DbFormControlMeasurePnt> formCtrlMeasurePntList = null;
                formCtrlMeasurePntList = DbFormControlMeasurePnt.SearchDbByName(dataCenter.DBConnection, pointName);
                if ((formCtrlMeasurePntList != null) && (formCtrlMeasurePntList.Count > 0))
                {
                    foreach (DbFormControlMeasurePnt pnt in formCtrlMeasurePntList)
                    {
                        if (FindFCMsrPntsIDMain(formCtrlMsrPnt, workInfo.WorkerType, pnt.FCMsrPntsID))
                        {
                            return SameNameType.Same;
                        }
                        else
                        {
                            return SameNameType.Another;
                        }
                    }
                    return SameNameType.None;
                }

                return SameNameType.None;
            }

            return SameNameType.None;
        }

        /// <summary>
        /// Builds the coordinate this point would be stored as and asks CoordinateControl whether a
        /// coordinate with the same name exists. The coordinate that is found is not used.
        /// </summary>
        private static bool CheckExistSameNameCoordinateByInput(DataCenter dataCenter, FormControlMeasurePoint recordPoint)
        {
            if ((dataCenter != null) && (recordPoint != null))
            {
                DbCoordinate dbTmpCoord = ConvertToDbCoordinate(recordPoint.SurveyCoordinateEx);
                DbCoordinate overwriteCoord = null;
                return CoordinateControl.CheckExistSameNameCoordinateByInput(dataCenter, dbTmpCoord, out overwriteCoord);
            }
            return false;
        }

        /// <summary>
        /// Gives a candidate DbCoordinate the Measured flag and Measure data source, matching what
        /// ConvertToDbCoordinate's callers compare against stored coordinates.
        /// </summary>
        private static DbCoordinate ConvertToDbCoordinate(SurveyCoordinate coord)
        {
            DbCoordinate dbCoord = CoordinateControl.ConvertToSetDbCoordinate(coord);
            dbCoord.PointType |= (int)ObveDex.Mobile.DBManager.CoordType.Measured;
            dbCoord.DataSource = ObveDex.Mobile.DBManager.DataSource.Measure;
            return dbCoord;
        }

        /// <summary>
        /// COMPOUNDIDを与えてその点が配筋チェック測定済みであるかを確認する
        /// </summary>
        /// <param name="composedPoint">COMPOUNDID</param>
        /// <returns>配筋チェック測定済みであるかを確認</returns>
        public bool CheckMeasuredByComposedPoint(ComposedPoint composedPoint, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            return CheckMeasuredByComposedPointMain(FormCtrlMsrPnt, composedPoint, workerType);
        }

        /// <summary>
        /// composedPoint is read without a null check. A null FormCtrlMsrPnt gives false.
        /// </summary>
        private static bool CheckMeasuredByComposedPointMain(FormCtrlMsrPnt formCtrlMsrPnt, ComposedPoint composedPoint, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            if ((formCtrlMsrPnt != null) && 
                (Util.Find(formCtrlMsrPnt.SearchDbByTargetPointID(composedPoint.ComposedPntID, workerType), 0) != null))
                return true;
            else
                return false;
        }

        /// <summary>
        /// COMPOUNDIDを与えてその点が配筋チェック測定済みかつTYPEがCheckであるかを確認する
        /// </summary>
        /// <param name="composedPoint">COMPOUNDID</param>
        /// <returns>配筋チェック測定済みないかつTYPEがCheckであるかを確認</returns>
        public bool CheckMeasurePointControlByComposedPoint(ComposedPoint composedPoint)
        {
            return CheckMeasuredByComposedPoint(composedPoint, FormControlMeasurePoint.MeasureSectionType.Controled);
        }
        
        /// <summary>
        /// 編集で観測済みの名前かを確認する
        /// </summary>
        public bool CheckEditSameName(string pointName, WorkInfo workInfo, FormControlMeasurePoint newPoint, out SameNameType type)
        {
            return CheckEditSameNameMain(DataCenter, FormCtrlMsrPnt, pointName, workInfo, newPoint, out type);
        }

        /// <summary>
        /// Returns true with the clash kind when a renamed point would collide. The search uses
        /// newPoint's name; pointName only shows whether the name changed. When pointName is null
        /// or empty, or equals the current name, no check is made and None is returned. A row clash
        /// returns Same or Another. Without one, a Measured point whose name matches an existing
        /// coordinate returns Other; otherwise false with None.
        /// </summary>
        private static bool CheckEditSameNameMain(DataCenter dataCenter, FormCtrlMsrPnt formCtrlMsrPnt, string pointName, 
            WorkInfo workInfo, FormControlMeasurePoint newPoint, out SameNameType type)
        {
            if ((dataCenter != null) && (!string.IsNullOrEmpty(pointName)))
            {
                if (pointName != newPoint.SurveyCoordinate.PointName)
                {
                    type = SearchDbByName(dataCenter, formCtrlMsrPnt, workInfo, newPoint);
                    if (type == SameNameType.None)
                    {
                        // A point without the Measured bit is never checked against coordinates,
                        // so it can only clash with point rows.
                        if ((newPoint.SurveyCoordinate.Type & (int)ObveDex.Mobile.DBManager.CoordType.Measured) != 0)
                        {
                            if (CheckExistSameNameCoordinateByInput(dataCenter, newPoint))
                            {
                                type = SameNameType.Other;
                                return true;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return true;
                }
                else
                {
                    type = SameNameType.None;
                    return false;
                }
            }
            else
            {
                type = SameNameType.None;
                return false;
            }
        }

        /// <summary>現在のｲ点のｾｯﾄ状態で該当のﾃﾝﾌﾟﾚｰﾄかをチェックする</summary>
        /// <param name="dataCenter">ﾃﾞｰﾀｾﾝ</param>
        /// <param name="measurePnt">配筋チェックペアのﾎﾟｲﾝﾄ</param>
        public static bool CheckMeasurePntOnCurrentXSectType(DataCenter dataCenter, FormControlMeasurePoint measurePnt)
        {
            // True when the point's template is in the current cross-section type's template list.
            // A non-zero TemplateID is matched directly. With TemplateID 0, the template of the
            // linked build form is used instead, and a missing build form gives false.
            bool ret = false;

            if ((dataCenter != null) && (measurePnt != null))
            {
                if (measurePnt.DbFormControlMeasurePnt.TemplateID != 0)
                {
                    foreach (DbBuildFormTemplate dtTpLt in dataCenter.XSectType.DbTemplateList)
                    {
                        if (measurePnt.DbFormControlMeasurePnt.TemplateID == dtTpLt.TemplateID)
                        {
                            ret = true;
                            break;
                        }
                    }
                }
                else
                {
                    DbBuildForm dbBuildFrom = null;
                    if (measurePnt.DbFormControlMeasurePnt.BuildFormID != null)
                    {
                        dbBuildFrom = DbBuildForm.SearchDB(dataCenter.DBConnection, (int)measurePnt.DbFormControlMeasurePnt.BuildFormID);
                        if (dbBuildFrom != null)
                        {
                            foreach (DbBuildFormTemplate dtTpLt in dataCenter.XSectType.DbTemplateList)
                            {
                                if (dbBuildFrom.TemplateID == dtTpLt.TemplateID)
                                {
                                    ret = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// DB情報からFormControlMeasurePointのリストを返す
        /// </summary>
        public List<FormControlMeasurePoint> GetRecordMeasurePointList(FormControlMeasurePoint.MeasureSectionType workerType)
        {
            // Builds full points, with coordinates and timestamps, through
            // GetFormControlMeasurePoint.
            return GetRecordMeasurePointList(DataCenter, workerType, new MyEventHandler(GetFormControlMeasurePoint));
        }

        /// <summary>
        /// Walks every header of the classification for the current alignment and every point row
        /// under it, converting each row with func. Rows that func turns into null are skipped.
        /// Returns null, not an empty list, when nothing is collected.
        /// </summary>
        private static List<FormControlMeasurePoint> GetRecordMeasurePointList(DataCenter instance, FormControlMeasurePoint.MeasureSectionType workerType, MyEventHandler func)
        {
            List<FormControlMeasurePoint> list = null;
            List<DbFormControlMeasurePnts> idList = DbFormControlMeasurePnts.SearchDbByClassification(
                instance.DBConnection, instance.Horizontal.HorizontalID, ConvertToClassification(workerType));
            if (idList != null)
            {
                foreach (DbFormControlMeasurePnts entry in idList)
                {
                    List<DbFormControlMeasurePnt> msrPntList = DbFormControlMeasurePnt.GetMeasurePntListFromDB(instance.DBConnection, entry.FCMsrPntsID);
                    if (msrPntList != null)
                    {
                        foreach (DbFormControlMeasurePnt msrPnt in msrPntList)
                        {
                            // Converted back from the header's classification string, which was
                            // itself searched using workerType's string.
                            FormControlMeasurePoint.MeasureSectionType st = ConvertToMeasureSectionType(entry.Classification);

                            // スキーマV3より後の任意測定点は現在のテンプレートに含まれるものだけを対象とする
                            if (st == FormControlMeasurePoint.MeasureSectionType.ExtraFormControl && instance.JobInfo.SchemaVersion > 300)
                            {
                                // Example: with SchemaVersion 301, an Extra row whose TemplateID
                                // is not in DbTemplateList is skipped; at 300 or below, every
                                // Extra row is kept.
                                if (instance.XSectType.DbTemplateList.Find(tmplate => tmplate.TemplateID == msrPnt.TemplateID) == null)
                                    continue;
                            }

                            FormControlMeasurePoint point = func(instance.DBConnection, msrPnt, st);
                            if (point != null)
                            {
                                if (list == null)
                                    list = new List<FormControlMeasurePoint>();
                                list.Add(point);
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Gathers the timestamp, coordinate ID and point ID from the linked raw rows in the order
        /// import, TS, GPS. A later source overwrites earlier values, so with several links GPS
        /// wins, then TS. Any exception turns the whole conversion into null, which the list
        /// builders skip.
        /// </summary>
        private static FormControlMeasurePoint GetFormControlMeasurePoint(DBConnection dbConnection, DbFormControlMeasurePnt msrPnt, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            try
            {
                int coordID = 0;
                DateTime timeStamp = DateTime.MinValue;
                int pointID = 0;
                if ((msrPnt.ImpRawID != null) && (msrPnt.ImpRawID != 0))
                {
                    DbImpRawData dbImp = DbImpRawData.SearchDB(dbConnection, (int)msrPnt.ImpRawID);
                    if (dbImp != null)
                    {
                        timeStamp = dbImp.MsrDate;
                        if (dbImp.CoordID != null)
                            coordID = (int)dbImp.CoordID;
                        pointID = dbImp.PointID;
                        // Only on the import path, a missing UserCode is filled from the target
                        // composed point's code and written back to the row.
                        if ((msrPnt.UserCode == null) && (msrPnt.TargetPointID != null) && (msrPnt.TargetPointID != 0))
                        {
                            // 軽減のため片方無いときは再度読みに行く
                            DbComposedPnt dbCP = DbComposedPnt.SearchDB(dbConnection, (int)msrPnt.TargetPointID);
                            if (dbCP != null)
                            {
                                msrPnt.UserCode = dbCP.CPCode;
                                msrPnt.UpdateToDB(dbConnection);
                            }
                        }
                    }
                }
                if ((msrPnt.TSRawID != null) && (msrPnt.TSRawID != 0))
                {
                    DbTSRawData dbTS = DbTSRawData.SearchDB(dbConnection, (int)msrPnt.TSRawID);
                    if (dbTS != null)
                    {
                        timeStamp = dbTS.MsrDate;
                        if (dbTS.CoordID != null)
                            coordID = (int)dbTS.CoordID;
                        pointID = dbTS.PointID;
                    }
                }
                if ((msrPnt.GPSRawID != null) && (msrPnt.GPSRawID != 0))
                {
                    DbGPSRawData dbGps = DbGPSRawData.SearchDB(dbConnection, (int)msrPnt.GPSRawID);
                    if (dbGps != null)
                    {
                        timeStamp = dbGps.MsrDate;
                        if (dbGps.CoordID != null)
                            coordID = (int)dbGps.CoordID;
                        pointID = dbGps.PointID;
                    }
                }
                // With a coordinate ID, the full coordinate is loaded. With only a point ID, just
                // the name is set. With neither, the coordinate stays empty.
                SurveyCoordinate scdoor = new SurveyCoordinate();
                if (coordID != 0)
                {
                    scdoor = CoordinateControl.ConvertToSurveyCoordinate(DbCoordinate.SearchDB(dbConnection, coordID));
                }
                else if (pointID != 0)
                {
                    scdoor.PointName = DbPointNameControl.SearchDB(dbConnection, pointID).PointName;
                }
                FormControlMeasurePoint fcmp = new FormControlMeasurePoint(msrPnt, scdoor, workerType);

                // 配筋チェック測定点情報を保持するクラス"FormControlMeasurePoint"に累加距離を格納する
                DbXSection dbXSec = null;
                if (msrPnt.XSectionID != null)
                    dbXSec = DbXSection.SearchDB(dbConnection, (int)msrPnt.XSectionID);

                // The cross-section's distance is preferred. The row's own CumulativeDist is used
                // when there is no section or it is not found.
                if (dbXSec != null)
                    fcmp.ControlSectCumulative = dbXSec.CumulativeDist;
                else
                    fcmp.ControlSectCumulative = msrPnt.CumulativeDist;

                // DateTime.MinValue remains when no raw row was found.
                fcmp.TimeStamp = timeStamp;
                return fcmp;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// DB情報からFormControlMeasurePointのリストを指定断面に登録されているものを返す
        /// </summary>
        public List<FormControlMeasurePoint> GetRecordMeasurePointList(FormControlMeasurePoint.MeasureSectionType workerType, XSection xSec)
        {
            // Unlike the other overload, this one starts from the rows of one cross-section,
            // searches headers by classification without an alignment ID, and returns an empty
            // list instead of null.
            List<FormControlMeasurePoint> resultList = new List<FormControlMeasurePoint>();

            // 断面のID合致する測定データを取得する
            List<DbFormControlMeasurePnt> dbList = DbFormControlMeasurePnt.SearchDbByXSectionID(
                DataCenter.DBConnection, xSec.DbXSection.XSectionID);
            if (dbList == null)
                return resultList;

            // 該当のFormControlMeasurePntsを取得する
            List<DbFormControlMeasurePnts> dbFormPnts = DbFormControlMeasurePnts.SearchDbByClassification(
                DataCenter.DBConnection, ConvertToClassification(workerType));
            if (dbFormPnts == null)
                return resultList;

            foreach (DbFormControlMeasurePnt dbData in dbList)
            {
                // Keeps rows whose header is among those of the classification. The built point's
                // Type is then checked against workerType again.
                if (FindPnt(dbFormPnts, dbData))
                {
                    FormControlMeasurePoint fcmp = null;
                    fcmp = GetFormControlMeasurePoint(DataCenter.DBConnection, dbData, workerType);
                    // Null results from a failed conversion are dropped here.
                    if ((fcmp != null) && (fcmp.Type == workerType))
                    {
                        resultList.Add(fcmp);
                    }
                }
            }

            // 後処理で指定の測定の断面と異なる累加距離は切り捨てる
            for (int i = (resultList.Count - 1); i >= 0; --i)
            {
                // Walks backwards so that RemoveAt does not shift entries still to be visited. A
                // point is dropped when its cumulative distance differs from the section's, or,
                // when the section has composed points, when none of them shares the point's
                // BuildFormID.
                if(resultList[i].ControlSectCumulative != xSec.CumulativDist)
                {
                    resultList.RemoveAt(i);
                    // After RemoveAt, resultList[i] would refer to another element or be out of
                    // range, so the composed-point test must not run.
                    continue;
                }
                else if(xSec.ComposedPoints != null)
                {
                    if(xSec.ComposedPoints.Find(cp => resultList[i].DbFormControlMeasurePnt.BuildFormID == cp.BuildFormID) == null)
                    {
                        resultList.RemoveAt(i);
                    }
                }
            }

            return resultList;
        }

        // ***********************************************************
        private static bool FindPnt(List<DbFormControlMeasurePnts> dbFormPnts, DbFormControlMeasurePnt dbData)
        {
            // Linear match of FCMsrPntsID against the header list. An empty list gives false.
            foreach (DbFormControlMeasurePnts pnt in dbFormPnts)
            {
                if (pnt.FCMsrPntsID == dbData.FCMsrPntsID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// DB情報のFormControlMeasurePoint(末端点対象)リストを返す
        /// </summary>
        public List<FormControlMeasurePoint> GetRecordMeasurePointListEx()
        {
            // Fixed to Controled: only FormControl headers are read, and points are built without
            // raw or coordinate lookups.
            FormControlMeasurePoint.MeasureSectionType st = FormControlMeasurePoint.MeasureSectionType.Controled;   // set fixed value
            return GetRecordMeasurePointList(DataCenter, st, new MyEventHandler(GetFormControlMeasurePointEx));
        }

        /// <summary>
        /// Skips all raw-data and coordinate reads. The point gets an empty SurveyCoordinate, no
        /// timestamp, and only its cumulative distance, using the same section-then-row fallback as
        /// GetFormControlMeasurePoint.
        /// </summary>
        private static FormControlMeasurePoint GetFormControlMeasurePointEx(DBConnection dbConnection, DbFormControlMeasurePnt msrPnt, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            // ｵﾘｼﾞﾅﾙから最小現場調査での使用ではゲットﾎﾟｲﾝﾄの値は使っていないのでこのままとする
            SurveyCoordinate scdoor = new SurveyCoordinate();
            FormControlMeasurePoint fcmp = new FormControlMeasurePoint(msrPnt, scdoor, workerType);

            // 配筋チェック測定点情報を保持するクラス"FormControlMeasurePoint"に累加距離を格納する
            DbXSection dbXSec = null;
            if (msrPnt.XSectionID != null)
                dbXSec = DbXSection.SearchDB(dbConnection, (int)msrPnt.XSectionID);

            if (dbXSec != null)
                fcmp.ControlSectCumulative = dbXSec.CumulativeDist;
            else
                fcmp.ControlSectCumulative = msrPnt.CumulativeDist;

            return fcmp;
        }

        // ***********************************************************
        internal static FormControlMeasurePoint.MeasureSectionType ConvertToMeasureSectionType(string classification)
        {
            // Maps stored classification strings back to types. Matching is case-sensitive, and
            // any unknown string, including an empty one, maps to Any.
            FormControlMeasurePoint.MeasureSectionType ret = FormControlMeasurePoint.MeasureSectionType.Any;
            switch (classification)
            {
                case "FormControl":
                    ret = FormControlMeasurePoint.MeasureSectionType.Controled;
                    break;
                case "QualityInspection":
                    ret = FormControlMeasurePoint.MeasureSectionType.QualityInspection;
                    break;
                case "bySupervisor":
                    ret = FormControlMeasurePoint.MeasureSectionType.BySupervisor;
                    break;
                case "byInspector":
                    ret = FormControlMeasurePoint.MeasureSectionType.ByInspector;
                    break;
                case "ExtraFormControl":
                    ret = FormControlMeasurePoint.MeasureSectionType.ExtraFormControl;
                    break;
                case "Any":
                    ret = FormControlMeasurePoint.MeasureSectionType.Any;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// The inverse string mapping. A type outside these six gives an empty string, which
        /// callers pass on as the classification.
        /// </summary>
        internal static string ConvertToClassification(FormControlMeasurePoint.MeasureSectionType workerType)
        {
            string ret = string.Empty;
            switch (workerType)
            {
                case FormControlMeasurePoint.MeasureSectionType.Controled:
                    ret = "FormControl";
                    break;
                case FormControlMeasurePoint.MeasureSectionType.Any:
                    ret = "Any";
                    break;
                case FormControlMeasurePoint.MeasureSectionType.QualityInspection:
                    ret = "QualityInspection";
                    break;
                case FormControlMeasurePoint.MeasureSectionType.BySupervisor:
                    ret = "bySupervisor";
                    break;
                case FormControlMeasurePoint.MeasureSectionType.ByInspector:
                    ret = "byInspector";
                    break;
                case FormControlMeasurePoint.MeasureSectionType.ExtraFormControl:
                    ret = "ExtraFormControl";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Infers a type from a header ID by testing FormCtrlMsrPnt's per-type sets in a fixed
        /// order (Controled, QualityInspection, ByInspector, BySupervisor, ExtraFormControl) and
        /// returning the first hit. An ID in none of them, or a null FormCtrlMsrPnt, gives Any; the
        /// Any set itself is not tested.
        /// </summary>
        internal static FormControlMeasurePoint.MeasureSectionType ConvertToMeasureSectionType(int measurePntsID, FormCtrlMsrPnt formCtrlMsrPnt)
        {
            FormControlMeasurePoint.MeasureSectionType ret = FormControlMeasurePoint.MeasureSectionType.Any;

            if (FindFCMsrPntsIDMain(formCtrlMsrPnt, FormControlMeasurePoint.MeasureSectionType.Controled, measurePntsID))
                ret = FormControlMeasurePoint.MeasureSectionType.Controled;
            else if (FindFCMsrPntsIDMain(formCtrlMsrPnt, FormControlMeasurePoint.MeasureSectionType.QualityInspection, measurePntsID))
                ret = FormControlMeasurePoint.MeasureSectionType.QualityInspection;
            else if (FindFCMsrPntsIDMain(formCtrlMsrPnt, FormControlMeasurePoint.MeasureSectionType.ByInspector, measurePntsID))
                ret = FormControlMeasurePoint.MeasureSectionType.ByInspector;
            else if (FindFCMsrPntsIDMain(formCtrlMsrPnt, FormControlMeasurePoint.MeasureSectionType.BySupervisor, measurePntsID))
                ret = FormControlMeasurePoint.MeasureSectionType.BySupervisor;
            else if (FindFCMsrPntsIDMain(formCtrlMsrPnt, FormControlMeasurePoint.MeasureSectionType.ExtraFormControl, measurePntsID))
                ret = FormControlMeasurePoint.MeasureSectionType.ExtraFormControl;

            return ret;
        }

        /// <summary>
        /// Instance form of FindFCMsrPntsIDMain, using this controller's FormCtrlMsrPnt.
        /// </summary>
        private bool FindFCMsrPntsID(FormControlMeasurePoint.MeasureSectionType workerType, int pntsID)
        {
            return FindFCMsrPntsIDMain(FormCtrlMsrPnt, workerType, pntsID);
        }

        /// <summary>
        /// True when the header ID appears in FormCtrlMsrPnt's header list for that type. False for
        /// a null FormCtrlMsrPnt or a null list.
        /// </summary>
        private static bool FindFCMsrPntsIDMain(FormCtrlMsrPnt formCtrlMsrPnt, FormControlMeasurePoint.MeasureSectionType workerType, int pntsID)
        {
            if (formCtrlMsrPnt != null)
            {
                List<DbFormControlMeasurePnts> dbList = formCtrlMsrPnt.GetFormCtrlMeasurePnts(workerType);
                if (dbList != null)
                {
                    return dbList.Find(pnts => pnts.FCMsrPntsID == pntsID) != null;
                }
            }
            return false;
        }

        /// <summary>
        /// 記録済み配筋チェック測定点登録数を返す
        /// </summary>
        public static int GetCountFormCtrlTargetPnt(DataCenter instance)
        {
            // Counts target points for the current cross-section set (XSectionsID). Gives 0 when
            // there is no connection.
            int ret = 0;
            if (instance.DBConnection != null)
            {
                ret = DbFormCtrlTargetPnt.Count(instance.DBConnection, instance.XSections.XSectionsID);
            }
            return ret;
        }

        /// <summary>
        /// 記録済み配筋チェック測定情報登録数を返す
        /// </summary>
        public static int GetCountMeasurePoint(DataCenter instance, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            // Counts point rows for the current alignment and the classification of workerType.
            // Gives 0 when there is no connection.
            int ret = 0;
            if (instance.DBConnection != null)
            {
                ret = DbFormControlMeasurePnt.Count(instance.DBConnection, instance.Horizontal.HorizontalID, ConvertToClassification(workerType));
            }
            return ret;
        }

        /// <summary>
        /// 指定のタイプの最終作業者と最終備考(ない場合は切り替えた先を検索)を返す
        /// 作業者なし、検証以外の時は最終作業者と最終備考の特殊検索(ない場合は配筋チェック測定を検索)
        /// </summary>
        public static bool GetLastInfo(DataCenter dataCenter, 
            FormControlMeasurePoint.MeasureSectionType workerType, ref string observer, ref string note)
        {
            // Fills observer and note from the last header of workerType's classification. If
            // there is none and the type is not Controled, it falls back to the last FormControl
            // header. When no header is found, both ref values are left untouched and false is
            // returned.
            string classification = ConvertToClassification(workerType);
            if (GetLastInfoMain(DbFormControlMeasurePnts.SearchDbByClassification(dataCenter.DBConnection, classification), ref observer, ref note))
                return true;

            if (workerType != FormControlMeasurePoint.MeasureSectionType.Controled)
            {
                classification = ConvertToClassification(FormControlMeasurePoint.MeasureSectionType.Controled);
                if (GetLastInfoMain(DbFormControlMeasurePnts.SearchDbByClassification(dataCenter.DBConnection, classification), ref observer, ref note))
                    return true;
            }

            return false;
        }

        private static bool GetLastInfoMain(List<DbFormControlMeasurePnts> list, ref string observer, ref string note)
        {
            if (list != null)
            {
                // Reversing and then taking index 0 selects the last row in the order the search
                // returned. The in-place reversal affects only this freshly searched list.
                list.Reverse();
                DbFormControlMeasurePnts dbData = Util.Find(list, 0);
                if (dbData != null)
                {
                    // A null observer or note comes back as an empty string through GetString.
                    observer = GetString(dbData.Observer);
                    note = GetString(dbData.Note);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps null to String.Empty; an empty input is returned as String.Empty as well.
        /// </summary>
        private static string GetString(string input)
        {
            if (!string.IsNullOrEmpty(input))
                return input;
            return String.Empty;
        }
    }
}
