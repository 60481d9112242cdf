/*
 * Maps one row of the FormControlMeasurePnt table to an object and back, passing the SQL work to
 * the generic helpers inherited from BaseTables. Static methods create a throwaway instance only
 * to reach those helpers, while instance methods act on the item itself. Writes use SQL text
 * chosen here, then OnSetupParameters declares the parameters and OnSetupDatas fills them; all
 * three must use the same names. Reads come back through OnReadFromDB. The database version
 * decides whether the template value goes to a TemplateID or an XSectTypeID column, and each
 * property setter raises a sticky Modified flag that only a read from the database clears.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;

namespace ObveDex.Mobile.DBManager.Tables
{
    internal class TblFormControlMeasurePnt : BaseTables
    {
        #region 列名
        /// <summary>
        /// Column name as spelled in the table, so callers can build search condition strings for
        /// SearchDB, Count, DeleteFromDB or GetPrimarykeyList without repeating the literal.
        /// </summary>
        internal const string XSECTION_ID = "XSectionID";
        #endregion

        #region 멤버변수

        /// <summary>
        /// Primary key. It stays 0 until an insert fills it through OnSetupLastIndentity, and the
        /// instance DeleteFromDB does nothing unless it is above 0.
        /// </summary>
        private int fCMsrPntIDField;
        private int fCMsrPntsIDField;
        private Nullable<int> xSectionIDField;
        private Nullable<int> targetPointIDField;
        private string userCodeField;
        private Distance cumulativeDistField;
        private Distance cLOffsetField;
        /// <summary>
        /// Of TSRawID, GPSRawID and ImpRawID, exactly one must have a value when the row is
        /// inserted, or OnSetupDatas throws.
        /// </summary>
        private Nullable<int> tSRawIDField;
        private Nullable<int> gPSRawIDField;
        private Nullable<int> impRawIDField;
        private string noteField;
        private Nullable<int> buildFormIDField;
        /// <summary>
        /// Written to TemplateID or XSectTypeID depending on the database version, and read back
        /// from whichever of the two columns has a value.
        /// </summary>
        private int templateIDField;
        private Distance controlDistField;
        private int attributesField;

        #endregion

        #region 생성/소멸자

        /// <summary>
        /// Starts as an unsaved row: key 0 and every nullable link null. The two position distances
        /// start as DataEmpty, but ControlDist and Attributes start at 0, the same values
        /// OnReadFromDB substitutes when those columns are empty. The base call fixes the table and
        /// key column names that every inherited query uses.
        /// </summary>
        public TblFormControlMeasurePnt()
            : base("FormControlMeasurePnt", "FCMsrPntID")
        {
            fCMsrPntIDField = 0;
            fCMsrPntsIDField = 0;
            xSectionIDField = null;
            targetPointIDField = null;
            userCodeField = null;
            cumulativeDistField = Distance.DataEmpty;
            cLOffsetField = Distance.DataEmpty;
            tSRawIDField = null;
            gPSRawIDField = null;
            impRawIDField = null;
            noteField = null;
            buildFormIDField = null;
            templateIDField = 0;
            // The float 0 converts to a Distance here, unlike the DataEmpty used for the two
            // distances above.
            controlDistField = 0f;
            attributesField = 0;
        }

        /// <summary>
        /// copy construct
        /// </summary>
        /// <param name="tblFormControlMeasurePnt"></param>
        public TblFormControlMeasurePnt(TblFormControlMeasurePnt tblFormControlMeasurePnt)
            :  base("FormControlMeasurePnt", "FCMsrPntID")
        {
            fCMsrPntIDField = tblFormControlMeasurePnt.fCMsrPntIDField;
            fCMsrPntsIDField = tblFormControlMeasurePnt.fCMsrPntsIDField;
            xSectionIDField = tblFormControlMeasurePnt.xSectionIDField;
            targetPointIDField = tblFormControlMeasurePnt.targetPointIDField;
            userCodeField = tblFormControlMeasurePnt.userCodeField;
            cumulativeDistField = tblFormControlMeasurePnt.cumulativeDistField;
            cLOffsetField = tblFormControlMeasurePnt.cLOffsetField;
            tSRawIDField = tblFormControlMeasurePnt.tSRawIDField;
            gPSRawIDField = tblFormControlMeasurePnt.gPSRawIDField;
            impRawIDField = tblFormControlMeasurePnt.impRawIDField;
            noteField = tblFormControlMeasurePnt.noteField;
            buildFormIDField = tblFormControlMeasurePnt.buildFormIDField;
            templateIDField = tblFormControlMeasurePnt.templateIDField;
            controlDistField = tblFormControlMeasurePnt.controlDistField;
            attributesField = tblFormControlMeasurePnt.attributesField;
            // Modified is copied as well, so a copy of an edited item still counts as changed and
            // a copy of a freshly read item does not.
            Modified = tblFormControlMeasurePnt.Modified;
        }

        #endregion

        #region Properties

        public int FCMsrPntID
        {
            get { return fCMsrPntIDField; }
            // Internal, so only this assembly can change the key through the property; the insert
            // path writes the field directly instead.
            internal set
            {
                // Modified is sticky because a setter only ever raises it. Starting clean with a
                // key of 5, assigning 5 leaves it false, assigning 6 makes it true, and assigning
                // 5 again keeps it true. Every setter below follows the same pattern.
                Modified = Modified || fCMsrPntIDField != value;
                fCMsrPntIDField = value;
            }
        }

        public int FCMsrPntsID
        {
            get { return fCMsrPntsIDField; }
            set
            {
                Modified = Modified || fCMsrPntsIDField != value;
                fCMsrPntsIDField = value;
            }
        }

        public Nullable<int> XSectionID
        {
            get { return xSectionIDField; }
            set
            {
                Modified = Modified || xSectionIDField != value;
                xSectionIDField = value;
            }
        }

        public Nullable<int> TargetPointID
        {
            get { return targetPointIDField; }
            set
            {
                Modified = Modified || targetPointIDField != value;
                targetPointIDField = value;
            }
        }

        public string UserCode
        {
            get { return userCodeField; }
            set
            {
                // Strings compare by value here, so assigning equal text held in a different
                // string object does not mark the item modified, while changing null to empty text
                // does.
                Modified = Modified || userCodeField != value;
                userCodeField = value;
            }
        }

        public Distance CumulativeDist
        {
            get { return cumulativeDistField; }
            set
            {
                // Equality here uses Distance's own != operator, so what counts as a change
                // depends on that type.
                Modified = Modified || cumulativeDistField != value;
                cumulativeDistField = value;
            }
        }

        public Distance CLOffset
        {
            get { return cLOffsetField; }
            set
            {
                Modified = Modified || cLOffsetField != value;
                cLOffsetField = value;
            }
        }

        public Nullable<int> TSRawID
        {
            get { return tSRawIDField; }
            set
            {
                Modified = Modified || tSRawIDField != value;
                tSRawIDField = value;
            }
        }

        public Nullable<int> GPSRawID
        {
            get { return gPSRawIDField; }
            set
            {
                Modified = Modified || gPSRawIDField != value;
                gPSRawIDField = value;
            }
        }

        public Nullable<int> ImpRawID
        {
            get { return impRawIDField; }
            set
            {
                Modified = Modified || impRawIDField != value;
                impRawIDField = value;
            }
        }

        public string Note
        {
            get { return noteField; }
            set
            {
                Modified = Modified || noteField != value;
                noteField = value;
            }
        }

        public Nullable<int> BuildFormID
        {
            get { return buildFormIDField; }
            set
            {
                Modified = Modified || buildFormIDField != value;
                buildFormIDField = value;
            }
        }

        public int TemplateID
        {
            get { return templateIDField; }
            set
            {
                Modified = Modified || templateIDField != value;
                templateIDField = value;
            }
        }

        public Distance ControlDist
        {
            get { return controlDistField; }
            set
            {
                Modified = Modified || controlDistField != value;
                controlDistField = value;
            }
        }

        public int Attributes
        {
            get { return attributesField; }
            set
            {
                Modified = Modified || attributesField != value;
                attributesField = value;
            }
        }

        #endregion

        #region 전역함수

        /// <summary>
        /// database 에 list 를 저장한다.
        /// </summary>
        /// <param name="dbConnection">DB의 connection</param>
        /// <param name="list">저장할 list</param>
        /// <returns>List 저장에 실패하는 경우 false</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblFormControlMeasurePnt> list)
        {
            // The instance only carries the table and key names into the inherited generic
            // AddToDB, which receives the whole list together with the SQL text built below.
            TblFormControlMeasurePnt tblFormControlMeasurePnt = new TblFormControlMeasurePnt();
            string sqlText = string.Empty;
            // Above version 300 the template column is TemplateID, and at 300 or below the same
            // value goes to XSectTypeID. For example, version 301 takes the first branch and
            // version 300 takes the second. The parameter names must match those declared in
            // OnSetupParameters and filled in OnSetupDatas.
            if (dbConnection.GetDatabaseVersion() > 300)
            {
                // FCMsrPntID is left out, so the database supplies the key. OnSetupLastIndentity
                // then writes the value from GetLastIndentity into the item's key field.
                sqlText = "INSERT INTO FormControlMeasurePnt"
                    + " (FCMsrPntsID, XSectionID, TargetPointID, UserCode, CumulativeDist, CLOffset, TSRawID, GPSRawID, ImpRawID, Note, BuildFormID, TemplateID, ControlDist, Attributes)"
                    + " VALUES (@FCMsrPntsID, @XSectionID, @TargetPointID, @UserCode, @CumulativeDist, @CLOffset, @TSRawID, @GPSRawID, @ImpRawID, @Note, @BuildFormID, @TemplateID, @ControlDist, @Attributes)";
            }
            else
            {
                sqlText = "INSERT INTO FormControlMeasurePnt"
                    + " (FCMsrPntsID, XSectionID, TargetPointID, UserCode, CumulativeDist, CLOffset, TSRawID, GPSRawID, ImpRawID, Note, BuildFormID, XSectTypeID, ControlDist, Attributes)"
                    + " VALUES (@FCMsrPntsID, @XSectionID, @TargetPointID, @UserCode, @CumulativeDist, @CLOffset, @TSRawID, @GPSRawID, @ImpRawID, @Note, @BuildFormID, @XSectTypeID, @ControlDist, @Attributes)";
            }
            return tblFormControlMeasurePnt.AddToDB<TblFormControlMeasurePnt>(dbConnection, list, sqlText);
        }

        /// <summary>
        /// list 의 자료로 DB의 자료를 갱신한다.
        /// </summary>
        /// <param name="dbConnection">갱신할 DB의 connection</param>
        /// <param name="list">갱신할 자료</param>
        /// <returns>DB 갱신이 실패하면 false </returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblFormControlMeasurePnt> list)
        {
            TblFormControlMeasurePnt tblFormControlMeasurePnt = new TblFormControlMeasurePnt();
            // Passes this class's key difference, its version-aware list insert and its single-key
            // delete as callbacks, so the inherited CopyToDB works with this table's keys and
            // statements.
            return tblFormControlMeasurePnt.CopyToDB<TblFormControlMeasurePnt>(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// Signed difference between the item's key and id. Key 12 with id 10 gives 2, key 10 with
        /// id 12 gives -2, and equal keys give 0.
        /// </summary>
        private static int CalcDiffID(TblFormControlMeasurePnt item, int id)
        {
            return item.FCMsrPntID - id;
        }

        /// <summary>
        /// DB 에서 해당 key 를 읽어 자료를 읽어온다.
        /// </summary>
        /// <param name="dbConnection">DB의 Connection</param>
        /// <param name="fCMsrPntID">key값</param>
        /// <returns>자료를 읽어 class 를 구성해 넘겨준다.</returns>
        public static TblFormControlMeasurePnt ReadFromDB(DBConnection dbConnection, int fCMsrPntID)
        {
            TblFormControlMeasurePnt tblFormControlMeasurePnt = new TblFormControlMeasurePnt();
            // Reads the row whose FCMsrPntID equals the given key through the inherited reader,
            // which fills the new object by calling OnReadFromDB.
            return tblFormControlMeasurePnt.ReadFromDB<TblFormControlMeasurePnt>(dbConnection, fCMsrPntID);
        }

        public static List<TblFormControlMeasurePnt> SearchDB(DBConnection dbConnection)
        {
            TblFormControlMeasurePnt tblFormControlMeasurePnt = new TblFormControlMeasurePnt();
            // Uses no search condition and takes the order text from the inherited
            // GetOrderCommandUp.
            return tblFormControlMeasurePnt.SearchDB<TblFormControlMeasurePnt>(dbConnection, null, tblFormControlMeasurePnt.GetOrderCommandUp());
        }

        public static List<TblFormControlMeasurePnt> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblFormControlMeasurePnt tblFormControlMeasurePnt = new TblFormControlMeasurePnt();
            // Both condition strings go unchanged to the inherited search, so column names in them
            // must be spelled as in the table, as with XSECTION_ID.
            return tblFormControlMeasurePnt.SearchDB<TblFormControlMeasurePnt>(dbConnection, searchCondition, orderCondition);
        }

        public static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblFormControlMeasurePnt tblFormControlMeasurePnt = new TblFormControlMeasurePnt();
            return tblFormControlMeasurePnt.Count<TblFormControlMeasurePnt>(dbConnection, searchCondition);
        }

        public static bool DeleteFromDB(DBConnection dbConnection, int fCMsrPntID)
        {
            TblFormControlMeasurePnt tblFormControlMeasurePnt = new TblFormControlMeasurePnt();
            return tblFormControlMeasurePnt.DeleteFromDB<TblFormControlMeasurePnt>(dbConnection, fCMsrPntID);
        }

        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblFormControlMeasurePnt tblFormControlMeasurePnt = new TblFormControlMeasurePnt();
            // Unlike the key overload, which returns bool, this one returns the int from the
            // inherited condition delete.
            return tblFormControlMeasurePnt.DeleteFromDB<TblFormControlMeasurePnt>(dbConnection, searchCondition);
        }

        public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblFormControlMeasurePnt tblFormControlMeasurePnt = new TblFormControlMeasurePnt();
            // desc is passed straight through to the inherited helper to choose the order of the
            // returned keys.
            return tblFormControlMeasurePnt.GetPrimarykeyList<TblFormControlMeasurePnt>(dbConnection, searchCondition, desc);
        }

        public bool UpdateToDB(DBConnection dbConnection)
        {
            string sqlText = string.Empty;
            // Uses the same version split as the insert: the template value goes to TemplateID
            // above 300 and to XSectTypeID otherwise. Both texts select the row by FCMsrPntID,
            // which is why OnSetupParameters adds that parameter only for updates.
            if (dbConnection.GetDatabaseVersion() > 300)
            {
                sqlText = "UPDATE FormControlMeasurePnt SET FCMsrPntsID = @FCMsrPntsID, XSectionID = @XSectionID, TargetPointID = @TargetPointID,"
                + " UserCode = @UserCode, CumulativeDist = @CumulativeDist, CLOffset = @CLOffset, TSRawID = @TSRawID,"
                + " GPSRawID = @GPSRawID, ImpRawID = @ImpRawID, Note = @Note, BuildFormID = @BuildFormID, TemplateID = @TemplateID,"
                + " ControlDist = @ControlDist, Attributes = @Attributes WHERE FCMsrPntID = @FCMsrPntID";
            }
            else
            {
                sqlText = "UPDATE FormControlMeasurePnt SET FCMsrPntsID = @FCMsrPntsID, XSectionID = @XSectionID, TargetPointID = @TargetPointID,"
                + " UserCode = @UserCode, CumulativeDist = @CumulativeDist, CLOffset = @CLOffset, TSRawID = @TSRawID,"
                + " GPSRawID = @GPSRawID, ImpRawID = @ImpRawID, Note = @Note, BuildFormID = @BuildFormID, XSectTypeID = @XSectTypeID,"
                + " ControlDist = @ControlDist, Attributes = @Attributes WHERE FCMsrPntID = @FCMsrPntID";
            }
            // The inherited call binds this item's values and runs the text; this method does not
            // check Modified first.
            return UpdateToDB(dbConnection, sqlText);
        }

        public bool AddToDB(DBConnection dbConnection)
        {
            // With no connection nothing is written and false is returned. Otherwise the item goes
            // through the static insert as a one-item list, and if that succeeds the new key is
            // left in this item.
            if (dbConnection != null)
            {
                List<TblFormControlMeasurePnt> list = new List<TblFormControlMeasurePnt>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }
            return false;
        }

        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // Returns false without touching the database if there is no connection or the item is
            // unsaved, with a key of 0.
            if ((dbConnection != null) && (fCMsrPntIDField > 0))
            {
                bool result = DeleteFromDB(dbConnection, fCMsrPntIDField);
                // Sets Modified whether or not the delete succeeded, and keeps the key field as it
                // was.
                Modified = true;
                return result;
            }
            return false;
        }

        #endregion

        #region Override

        /// <summary>
        /// query parameter를 설정한다.
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="isUpdate">Update 시 true, insert 시 false</param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // Only the update text has the @FCMsrPntID placeholder, so inserts must not add it.
            if (isUpdate)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@FCMsrPntID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@FCMsrPntsID", SqlTool.DBItemType.Int);
            // The trailing true is passed for exactly the parameters fed from Nullable<int> or
            // string fields. The key, FCMsrPntsID, the distances, the template value and
            // Attributes are added without it.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectionID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TargetPointID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@UserCode", SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CumulativeDist", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CLOffset", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TSRawID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GPSRawID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ImpRawID", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Note", SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@BuildFormID", SqlTool.DBItemType.Int, true);
            // This must use the same version test as the SQL text, so that the declared parameter
            // name matches the column named in the statement.
            if (dbConnection.GetDatabaseVersion() > 300)
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TemplateID", SqlTool.DBItemType.Int);
            }
            else
            {
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XSectTypeID", SqlTool.DBItemType.Int);
            }
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ControlDist", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Attributes", SqlTool.DBItemType.Int);
        }

        /// <summary>
        ///  query 의 parameter 에 데이터를 설정한다
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dbConnection">DB의 connection</param>
        /// <param name="sqlCommand">설정할 query</param>
        /// <param name="isUpdate">Update 명령이면 true, Insert 명령이면 false</param>
        /// <param name="input">읽은 자료 저장할 class </param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // Converts the generic input back to this type so its private fields can be read
            // directly, without going through the properties.
            TblFormControlMeasurePnt tblFormControlMeasurePnt = TConverter<T, TblFormControlMeasurePnt>(input);
            if (isUpdate)
            {
                SqlTool.SetObject(sqlCommand, "@FCMsrPntID", tblFormControlMeasurePnt.fCMsrPntIDField);
            }
            else
            {
                // For inserts, exactly one of the three raw IDs may have a value, and the empty
                // branches accept the three allowed cases. For example, TSRawID 7 with the other
                // two null passes, while all three null, or TSRawID and GPSRawID both set, throws
                // ArgumentOutOfRangeException before any value is bound. Updates skip this check.
                if (tblFormControlMeasurePnt.tSRawIDField.HasValue && (!tblFormControlMeasurePnt.gPSRawIDField.HasValue && !tblFormControlMeasurePnt.impRawIDField.HasValue)) { }
                else if (!tblFormControlMeasurePnt.tSRawIDField.HasValue && tblFormControlMeasurePnt.gPSRawIDField.HasValue && !tblFormControlMeasurePnt.impRawIDField.HasValue) { }
                else if (!tblFormControlMeasurePnt.tSRawIDField.HasValue && !tblFormControlMeasurePnt.gPSRawIDField.HasValue && tblFormControlMeasurePnt.impRawIDField.HasValue) { }
                else throw new ArgumentOutOfRangeException();
            }
            
            SqlTool.SetObject(sqlCommand, "@FCMsrPntsID", tblFormControlMeasurePnt.fCMsrPntsIDField);
            SqlTool.SetObject(sqlCommand, "@XSectionID", tblFormControlMeasurePnt.xSectionIDField);
            SqlTool.SetObject(sqlCommand, "@TargetPointID", tblFormControlMeasurePnt.targetPointIDField);
            SqlTool.SetObject(sqlCommand, "@UserCode", tblFormControlMeasurePnt.userCodeField);
            // Distances go through SetDistance rather than SetObject, so any special treatment of
            // DataEmpty happens in that helper.
            SqlTool.SetDistance(sqlCommand, "@CumulativeDist", tblFormControlMeasurePnt.cumulativeDistField);
            SqlTool.SetDistance(sqlCommand, "@CLOffset", tblFormControlMeasurePnt.cLOffsetField);
            SqlTool.SetObject(sqlCommand, "@TSRawID", tblFormControlMeasurePnt.tSRawIDField);
            SqlTool.SetObject(sqlCommand, "@GPSRawID", tblFormControlMeasurePnt.gPSRawIDField);
            SqlTool.SetObject(sqlCommand, "@ImpRawID", tblFormControlMeasurePnt.impRawIDField);
            SqlTool.SetObject(sqlCommand, "@Note", tblFormControlMeasurePnt.noteField);
            SqlTool.SetObject(sqlCommand, "@BuildFormID", tblFormControlMeasurePnt.buildFormIDField);
            if (dbConnection.GetDatabaseVersion() > 300)
            {
                // Both branches bind templateIDField; only the parameter name changes with the
                // version.
                SqlTool.SetObject(sqlCommand, "@TemplateID", tblFormControlMeasurePnt.templateIDField);
            }
            else
            {
                SqlTool.SetObject(sqlCommand, "@XSectTypeID", tblFormControlMeasurePnt.templateIDField);
            }
            SqlTool.SetDistance(sqlCommand, "@ControlDist", tblFormControlMeasurePnt.controlDistField);
            SqlTool.SetObject(sqlCommand, "@Attributes", tblFormControlMeasurePnt.attributesField);
        }

        /// <summary>
        /// database 로 부터 자료를 읽어 item 에 설정한다.
        /// </summary>
        /// <param name="reader">database 로 부터 읽어 올 reader</param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared first, and every field below is written directly rather than
            // through the setters, so a freshly read item reports no changes.
            Modified = false;
            // Each column is read by name through SqlTool, with KeyName passed on every call.
            fCMsrPntsIDField = SqlTool.GetInt(reader, KeyName, "FCMsrPntsID");
            fCMsrPntIDField = SqlTool.GetInt(reader, KeyName, "FCMsrPntID");
            targetPointIDField = SqlTool.GetIntNull(reader, KeyName, "TargetPointID");
            userCodeField = SqlTool.GetString(reader, KeyName, "UserCode", null);
            cumulativeDistField = SqlTool.GetDistance(reader, KeyName, "CumulativeDist");
            cLOffsetField = SqlTool.GetDistance(reader, KeyName, "CLOffset");
            tSRawIDField = SqlTool.GetIntNull(reader, KeyName, "TSRawID");
            gPSRawIDField = SqlTool.GetIntNull(reader, KeyName, "GPSRawID");
            impRawIDField = SqlTool.GetIntNull(reader, KeyName, "ImpRawID");
            noteField = SqlTool.GetString(reader, KeyName, "Note", null);
            buildFormIDField = SqlTool.GetIntNull(reader, KeyName, "BuildFormID");
            xSectionIDField = SqlTool.GetIntNull(reader, KeyName, "XSectionID");
            // Prefers TemplateID. When that column gives no value, the XSectTypeID value is used
            // instead, which is the column the version-300-or-below statements write.
            int? tempId = SqlTool.GetIntNull(reader, KeyName, "TemplateID");
            if (tempId.HasValue == false)
            {
                templateIDField = SqlTool.GetIntNull(reader, KeyName, "XSectTypeID").Value;
            }
            else
            {
                templateIDField = tempId.Value;
            }
            Distance distance = SqlTool.GetDistance(reader, KeyName, "ControlDist");
            // An empty ControlDist becomes 0, and a null Attributes below becomes 0, matching the
            // defaults set in the parameterless constructor.
            controlDistField = (distance == Distance.DataEmpty) ? 0f : distance;
            int? attributes = SqlTool.GetIntNull(reader, KeyName, "Attributes");
            attributesField = (attributes.HasValue) ? attributes.Value : 0;
        }

        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            // Writes the identity from GetLastIndentity straight into the key field of the item
            // just inserted, bypassing the setter, so this step does not raise Modified.
            TConverter<T, TblFormControlMeasurePnt>(input).fCMsrPntIDField = GetLastIndentity(dbConnection);
        }

        /// <summary>
        /// Builds the create-table text with a TemplateID column only; no XSectTypeID column
        /// appears in it.
        /// </summary>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            List<SqlCreate> sqlList = new List<SqlCreate>();
            // The columns mirror the parameters of the above-300 insert, with FCMsrPntID added as
            // the primary key.
            SqlCreate.AddPrimaryKey(ref sqlList, "FCMsrPntID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref sqlList, "FCMsrPntsID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref sqlList, "XSectionID", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref sqlList, "TargetPointID", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref sqlList, "UserCode", SqlTool.DBItemType.String, true);
            SqlCreate.AddItem(ref sqlList, "CumulativeDist", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref sqlList, "CLOffset", SqlTool.DBItemType.Double);
            // The three raw ID columns get one more true argument than the other nullable columns.
            SqlCreate.AddItem(ref sqlList, "TSRawID", SqlTool.DBItemType.Int, true, true);
            SqlCreate.AddItem(ref sqlList, "GPSRawID", SqlTool.DBItemType.Int, true, true);
            SqlCreate.AddItem(ref sqlList, "ImpRawID", SqlTool.DBItemType.Int, true, true);
            SqlCreate.AddItem(ref sqlList, "Note", SqlTool.DBItemType.String, true);
            SqlCreate.AddItem(ref sqlList, "BuildFormID", SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref sqlList, "TemplateID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref sqlList, "ControlDist", SqlTool.DBItemType.Double);
            SqlCreate.AddItem(ref sqlList, "Attributes", SqlTool.DBItemType.Int);

            // Each constraint links a column to another table. FCMsrPntsID and TargetPointID also
            // name the referenced column, while the others pass only the table name.
            SqlCreate.AddConstraint(ref sqlList, "BuildFormID", "BuildForm");
            SqlCreate.AddConstraint(ref sqlList, "XSectionID", "XSection");
            SqlCreate.AddConstraint(ref sqlList, "FCMsrPntsID", "FormControlMeasurePnts", "FCMsrPntsID");
            SqlCreate.AddConstraint(ref sqlList, "TSRawID", "TSRawData");
            SqlCreate.AddConstraint(ref sqlList, "TargetPointID", "ComposedPnt", "ComposedPntID");
            SqlCreate.AddConstraint(ref sqlList, "GPSRawID", "GPSRawData");
            SqlCreate.AddConstraint(ref sqlList, "ImpRawID", "ImpRawData");

            return SqlCreate.GetCreateTable("FormControlMeasurePnt", sqlList);
        }

        #endregion
    }
}
