/*
 * Maps one row of the XMeasurePnts table to an object and moves it to and from the database
 * through the inherited BaseTables operations. Each property setter writes its backing field and
 * sets Modified only when the value really changes. OnReadFromDB clears Modified and then fills
 * the fields directly, so a freshly loaded object starts unmodified. The static methods create a
 * throwaway instance to reach the base class's generic operations, and this class supplies the
 * table-specific SQL text, parameter declarations, value binding and column reads. The key plus
 * twenty data columns recur in every one of those places, so a column change must be made in all
 * of them.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// XMeasurePntsテーブル
    /// </summary>
    class TblXMeasurePnts : BaseTables
    {
        #region 構造体
        #endregion
        #region フィールド
        /// <summary>
        /// AutoGenerateIndexField
        /// </summary>
        private int xMeasurePntsIDField = 0;

        /// <summary>
        /// AlignmentID
        /// </summary>
        private int alignmentIDField = 0;

        /// <summary>
        /// Nameフィールド
        /// </summary>
        private string nameField = "";
        /// <summary>
        /// HeightCenterフィールド
        /// </summary>
        private Distance heightCenterField = Distance.DataEmpty;
        /// <summary>
        /// HeightTypeフィールド
        /// </summary>
        private int heightTypeField = 0;
        /// <summary>
        /// HeightInputフィールド
        /// </summary>
        private Distance heightInputField = Distance.DataEmpty;
        /// <summary>
        /// HeightRefフィールド
        /// </summary>
        private Distance heightRefField = Distance.DataEmpty;
        /// <summary>
        /// HeightBuffフィールド
        /// </summary>
        private Distance heightBuffField = Distance.DataEmpty;
        /// <summary>
        /// SurveyDoneフィールド
        /// </summary>
        private bool surveyDoneField = false;
        /// <summary>
        /// MachineNameフィールド
        /// </summary>
        private string machineNameField = null;
        /// <summary>
        /// SerialNoフィールド
        /// </summary>
        private string serialNoField = null;
        /// <summary>
        /// Observerフィールド
        /// </summary>
        private string observerField = null;
        /// <summary>
        /// CumulativeDistフィールド
        /// </summary>
        private Distance cumulativeDistField = Distance.DataEmpty;
        /// <summary>
        /// EccentricDistフィールド
        /// </summary>
        private Distance eccentricDistField = Distance.DataEmpty;
        /// <summary>
        /// Widthフィールド
        /// </summary>
        private Distance widthField = Distance.DataEmpty;
        /// <summary>
        /// WidthTypeフィールド
        /// </summary>
        private int widthTypeField = 0;
        /// <summary>
        /// WidthInputフィールド
        /// </summary>
        private Distance widthInputField = Distance.DataEmpty;
        /// <summary>
        /// WidthBuffフィールド
        /// </summary>
        private Distance widthBuffField = Distance.DataEmpty;
        /// <summary>
        /// WeatherCodeフィールド
        /// </summary>
        private WeatherCode? weatherCodeField = null;
        /// <summary>
        /// WindScaleフィールド
        /// </summary>
        private WindScale? windScaleField = null;
        /// <summary>
        /// CreateDateフィールド
        /// </summary>
        private DateTime createDateField = new DateTime();
        #endregion
        #region プロパティ
        /// <summary>
        /// XMeasurePntsIDプロパティ
        /// </summary>
        public int XMeasurePntsID
        {
            get
            {
                return xMeasurePntsIDField;
            }
            // The key setter is internal, so only this assembly can change it. Like every setter
            // here, it sets Modified only on a real change: assigning 7 when the key is already 7
            // leaves Modified as it was.
            internal set
            {
                // This compare-then-assign pattern repeats in every property. A setter never
                // clears Modified; only OnReadFromDB resets it to false.
                if (xMeasurePntsIDField != value)
                {
                    xMeasurePntsIDField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// AlignmentIDプロパティ
        /// </summary>
        public int AlignmentID
        {
            get
            {
                return alignmentIDField;
            }
            // AlignmentID is the column GetCreateTable passes to AddConstraint along with the
            // Alignment table name, so the value set here is what gets saved in that column.
            set
            {
                if (alignmentIDField != value)
                {
                    alignmentIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// Nameプロパティ
        /// </summary>
        public string Name
        {
            get
            {
                return nameField;
            }
            set
            {
                // String != compares by value, so assigning an equal string built elsewhere does
                // not set Modified. Switching between the default "" and null does set it.
                if (nameField != value)
                {
                    nameField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// HeightCenterプロパティ
        /// </summary>
        public Distance HeightCenter
        {
            get
            {
                return heightCenterField;
            }
            // The comparison uses the != defined for Distance, including against
            // Distance.DataEmpty, which is the starting value of every Distance field.
            set
            {
                if (heightCenterField != value)
                {
                    heightCenterField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// HeightTypeプロパティ
        /// </summary>
        public int HeightType
        {
            get
            {
                return heightTypeField;
            }
            // HeightType is a plain int that starts at 0; it is stored in an Int column and read
            // back with GetInt.
            set
            {
                if (heightTypeField != value)
                {
                    heightTypeField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// HeightInputプロパティ
        /// </summary>
        public Distance HeightInput
        {
            get
            {
                return heightInputField;
            }
            set
            {
                if (heightInputField != value)
                {
                    heightInputField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// HeightRefプロパティ
        /// </summary>
        public Distance HeightRef
        {
            get
            {
                return heightRefField;
            }
            set
            {
                if (heightRefField != value)
                {
                    heightRefField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// HeightBuffプロパティ
        /// </summary>
        public Distance HeightBuff
        {
            get
            {
                return heightBuffField;
            }
            // HeightBuff follows the same Distance pattern and is bound as a Double parameter,
            // like the other Distance columns.
            set
            {
                if (heightBuffField != value)
                {
                    heightBuffField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// SurveyDoneプロパティ
        /// </summary>
        public bool SurveyDone
        {
            get
            {
                return surveyDoneField;
            }
            // SurveyDone goes to a Bit column and is read back with GetBool.
            set
            {
                if (surveyDoneField != value)
                {
                    surveyDoneField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// MachineNameプロパティ
        /// </summary>
        public string MachineName
        {
            get
            {
                return machineNameField;
            }
            // Null is allowed and is the default. OnSetupParameters declares this parameter with
            // length 32 and the nullable flag, and OnReadFromDB reads the column with a null
            // fallback.
            set
            {
                if (machineNameField != value)
                {
                    machineNameField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// SerialNoプロパティ
        /// </summary>
        public string SerialNo
        {
            get
            {
                return serialNoField;
            }
            // SerialNo follows the same nullable, 32-length text rules as MachineName.
            set
            {
                if (serialNoField != value)
                {
                    serialNoField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// Observerプロパティ
        /// </summary>
        public string Observer
        {
            get
            {
                return observerField;
            }
            // Observer follows the same nullable, 32-length text rules as MachineName.
            set
            {
                if (observerField != value)
                {
                    observerField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// CumulativeDistプロパティ
        /// </summary>
        public Distance CumulativeDist
        {
            get
            {
                return cumulativeDistField;
            }
            // CumulativeDist starts as Distance.DataEmpty and is read back through GetDistance.
            set
            {
                if (cumulativeDistField != value)
                {
                    cumulativeDistField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// EccentricDistプロパティ
        /// </summary>
        public Distance EccentricDist
        {
            get
            {
                return eccentricDistField;
            }
            set
            {
                if (eccentricDistField != value)
                {
                    eccentricDistField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// Widthプロパティ
        /// </summary>
        public Distance Width
        {
            get
            {
                return widthField;
            }
            set
            {
                if (widthField != value)
                {
                    widthField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// WidthTypeプロパティ
        /// </summary>
        public int WidthType
        {
            get
            {
                return widthTypeField;
            }
            // WidthType mirrors HeightType: a plain int stored in an Int column.
            set
            {
                if (widthTypeField != value)
                {
                    widthTypeField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// WidthInputプロパティ
        /// </summary>
        public Distance WidthInput
        {
            get
            {
                return widthInputField;
            }
            set
            {
                if (widthInputField != value)
                {
                    widthInputField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// WidthBuffプロパティ
        /// </summary>
        public Distance WidthBuff
        {
            get
            {
                return widthBuffField;
            }
            set
            {
                if (widthBuffField != value)
                {
                    widthBuffField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// WeatherCodeプロパティ
        /// </summary>
        public WeatherCode? WeatherCode
        {
            get
            {
                return weatherCodeField;
            }
            // For nullable values, null and a set code compare as different. Clearing the value to
            // null, or setting it from null, therefore both set Modified.
            set
            {
                if (weatherCodeField != value)
                {
                    weatherCodeField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// WindScaleプロパティ
        /// </summary>
        public WindScale? WindScale
        {
            get
            {
                return windScaleField;
            }
            // WindScale follows the same nullable-enum rules as WeatherCode and is stored as a
            // nullable Int.
            set
            {
                if (windScaleField != value)
                {
                    windScaleField = value;
                    Modified = true;
                }
            }
        }
        /// <summary>
        /// CreateDateプロパティ
        /// </summary>
        public DateTime CreateDate
        {
            get
            {
                return createDateField;
            }
            // CreateDate starts as default(DateTime), which is midnight on 1 January of year 1,
            // until it is set or read from a row.
            set
            {
                if (createDateField != value)
                {
                    createDateField = value;
                    Modified = true;
                }
            }
        }
        #endregion

        #region インターフェース&I/Fイベントハンドラ
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblXMeasurePnts() 
            : base("XMeasurePnts", "XMeasurePntsID")
        {
            // The base receives the table name and the key column name. These assignments repeat
            // the field initializers, so a new object has key 0, which is the value the instance
            // DeleteFromDB treats as never saved.
            xMeasurePntsIDField = 0;
            alignmentIDField = 0;
            // Name starts as an empty string, whereas MachineName, SerialNo and Observer below
            // start as null.
            nameField = "";
            heightCenterField = Distance.DataEmpty;
            heightTypeField = 0;
            heightInputField = Distance.DataEmpty;
            heightRefField = Distance.DataEmpty;
            heightBuffField = Distance.DataEmpty;
            surveyDoneField = false;
            machineNameField = null;
            serialNoField = null;
            observerField = null;
            // Every Distance field starts as Distance.DataEmpty rather than a numeric zero.
            cumulativeDistField = Distance.DataEmpty;
            eccentricDistField = Distance.DataEmpty;
            widthField = Distance.DataEmpty;
            widthTypeField = 0;
            widthInputField = Distance.DataEmpty;
            widthBuffField = Distance.DataEmpty;
            // Weather and wind start as null, which matches the nullable Int parameters and
            // columns declared for them.
            weatherCodeField = null;
            windScaleField = null;
            createDateField = new DateTime();
        }

        /// <summary>
        /// AddToDB
        /// </summary>
        /// <param name="list">TblXMeasurePnts list</param>
        /// <returns>true：succeeded</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblXMeasurePnts> list)
        {
            // This instance is used only to call the inherited instance AddToDB; the rows written
            // come from list, not from this object.
            TblXMeasurePnts item = new TblXMeasurePnts();

            // The INSERT lists every column except XMeasurePntsID, so no key is written here. To
            // match, OnSetupParameters and OnSetupDatas add @XMeasurePntsID only when isUpdate is
            // true. Each @name here must match a parameter name declared in OnSetupParameters.
            String sql = "INSERT INTO XMeasurePnts (" +
                "AlignmentID, " +
                "Name, " +
                "HeightCenter, " +
                "HeightType, " +
                "HeightInput, " +
                "HeightRef, " +
                "HeightBuff, " +
                "SurveyDone, " +
                "MachineName, " +
                "SerialNo, " +
                "Observer, " +
                "CumulativeDist, " +
                "EccentricDist, " +
                "Width, " +
                "WidthType, " +
                "WidthInput, " +
                "WidthBuff, " +
                "WeatherCode, " +
                "WindScale, " +
                "CreateDate) " +
                "VALUES (" +
                "@AlignmentID, " +
                "@Name, " +
                "@HeightCenter, " +
                "@HeightType, " +
                "@HeightInput, " +
                "@HeightRef, " +
                "@HeightBuff, " +
                "@SurveyDone, " +
                "@MachineName, " +
                "@SerialNo, " +
                "@Observer, " +
                "@CumulativeDist, " +
                "@EccentricDist, " +
                "@Width, " +
                "@WidthType, " +
                "@WidthInput, " +
                "@WidthBuff, " +
                "@WeatherCode, " +
                "@WindScale, " +
                "@CreateDate)";

            // The list and the INSERT text are passed to the inherited AddToDB unchanged. This
            // method does not check for an empty or null list itself.
            return item.AddToDB(dbConnection, list, sql);
        }

        /// <summary>
        /// 他のアライメントＤＢから最新のデータへ統合
        /// </summary>
        /// <param name="list">TblXMeasurePnts list</param>
        /// <returns>true：succeeded</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblXMeasurePnts> list)
        {
            TblXMeasurePnts item = new TblXMeasurePnts();

            // CalcDiffID, the static list AddToDB and a DeleteFromDB overload are passed to the
            // base CopyToDB as delegates. Which DeleteFromDB overload binds depends on the
            // delegate type the base declares.
            return item.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
        }

        /// <summary>
        /// DiffID
        /// </summary>
        /// <param name="item">TblXMeasurePnts</param>
        /// <param name="id">id</param>
        /// <returns>DiffID</returns>
        private static int CalcDiffID(TblXMeasurePnts item, int id)
        {
            // Returns the item's key minus id; for example, key 42 and id 40 give 2, and key 40
            // and id 42 give -2. The subtraction is unchecked by default, so keys near the
            // opposite int extremes wrap around.
            return item.XMeasurePntsID - id;
        }

        /// <summary>
        /// ReadFromDB
        /// </summary>
        /// <param name="xMeasurePntsID">XMeasurePntsID</param>
        /// <returns>TblXMeasurePnts</returns>
        public new static TblXMeasurePnts ReadFromDB(DBConnection dbConnection, int xMeasurePntsID)
        {
            // The new modifier hides the base member of the same name, so callers get a
            // TblXMeasurePnts rather than a base-typed result.
            TblXMeasurePnts item = new TblXMeasurePnts();

            // The key goes to the inherited generic ReadFromDB with this class as T.
            return item.ReadFromDB<TblXMeasurePnts>(dbConnection, xMeasurePntsID);
        }

        /// <summary>
        /// SearchDB
        /// </summary>
        /// <returns>TblXMeasurePnts list</returns>
        public new static List<TblXMeasurePnts> SearchDB(DBConnection dbConnection)
        {
            TblXMeasurePnts item = new TblXMeasurePnts();

            // A null search condition is passed, meaning no filter from this method, and the
            // ordering text comes from GetOrderCommandUp on the throwaway instance.
            return item.SearchDB<TblXMeasurePnts>(dbConnection, null, item.GetOrderCommandUp());
        }

        /// <summary>
        /// SearchDB
        /// </summary>
        /// <param name="searchCondition">検索条件</param>
        /// <param name="orderCondition">並び順条件</param>
        /// <returns>TblXMeasurePnts list</returns>
        public new static List<TblXMeasurePnts> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
            TblXMeasurePnts item = new TblXMeasurePnts();

            // Both condition strings are passed through to the base as raw text, unchanged.
            return item.SearchDB<TblXMeasurePnts>(dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// Count
        /// </summary>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>数</returns>
        public new static int Count(DBConnection dbConnection, string searchCondition)
        {
            TblXMeasurePnts item = new TblXMeasurePnts();

            // The count for searchCondition is returned from the base without change.
            return item.Count<TblXMeasurePnts>(dbConnection, searchCondition);
        }

        /// <summary>
        /// DeleteFromDB
        /// </summary>
        /// <param name="xMeasurePntsID">XMeasurePntsID</param>
        /// <returns>true：succeeded</returns>
        public new static bool DeleteFromDB(DBConnection dbConnection, int xMeasurePntsID)
        {
            TblXMeasurePnts item = new TblXMeasurePnts();

            // Deletes by key; unlike the instance overload, this one does not check that the key
            // is positive.
            return item.DeleteFromDB<TblXMeasurePnts>(dbConnection, xMeasurePntsID);
        }

        /// <summary>
        /// DeleteFromDB
        /// </summary>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>削除行数</returns>
        public new static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblXMeasurePnts item = new TblXMeasurePnts();

            // This overload returns the int from the base, whereas the key overload returns a
            // bool.
            return item.DeleteFromDB<TblXMeasurePnts>(dbConnection, searchCondition);
        }

        /// <summary>
        /// GetPrimarykeyList
        /// </summary>
        /// <param name="desc">降順の場合はtrue</param>
        /// <returns>PrimarykeyList</returns>
        public new static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
        {
            TblXMeasurePnts item = new TblXMeasurePnts();

            // The desc flag and the condition are passed through unchanged; the key column used is
            // the one given to the base constructor.
            return item.GetPrimarykeyList<TblXMeasurePnts>(dbConnection, searchCondition, desc);
        }

        /// <summary>
        /// UpdateToDB
        /// </summary>
        /// <returns>true：succeeded</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // Every data column is overwritten from the current fields, not only the changed ones.
            // The row is chosen by @XMeasurePntsID, which OnSetupParameters and OnSetupDatas add
            // only on their isUpdate branch, so the key field must hold the row's key.
            String sql = "UPDATE XMeasurePnts " +
                "SET " +
                "AlignmentID = @AlignmentID, " +
                "Name = @Name, " +
                "HeightCenter = @HeightCenter, " +
                "HeightType = @HeightType, " +
                "HeightInput = @HeightInput, " +
                "HeightRef = @HeightRef, " +
                "HeightBuff = @HeightBuff, " +
                "SurveyDone = @SurveyDone, " +
                "MachineName = @MachineName, " +
                "SerialNo = @SerialNo, " +
                "Observer = @Observer, " +
                "CumulativeDist = @CumulativeDist, " +
                "EccentricDist = @EccentricDist, " +
                "Width = @Width, " +
                "WidthType = @WidthType, " +
                "WidthInput = @WidthInput, " +
                "WidthBuff = @WidthBuff, " +
                "WeatherCode = @WeatherCode, " +
                "WindScale = @WindScale, " +
                "CreateDate = @CreateDate " +
                "WHERE XMeasurePntsID = @XMeasurePntsID";

            // This method itself does not read or reset Modified.
            return UpdateToDB(dbConnection, sql);
        }

        /// <summary>
        /// AddToDB
        /// </summary>
        /// <returns>true：succeeded</returns>
		public bool AddToDB(DBConnection dbConnection)
        {
            // A null connection returns false without building a list or touching the database.
            if (dbConnection != null)
            {
				// Wrapping this object in a one-element list sends a single insert down the same
				// static path as a bulk insert.
				List<TblXMeasurePnts> list = new List<TblXMeasurePnts>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }

            return false;
        }

        /// <summary>
        /// DeleteFromDB
        /// </summary>
        /// <returns>true：succeeded</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // The method needs a connection and a positive key. An object that was never saved,
            // with key 0, returns false and runs no query.
            if (dbConnection != null && xMeasurePntsIDField > 0)
            {
                bool result = DeleteFromDB(dbConnection, xMeasurePntsIDField);

                // Modified is set to true after the delete, whatever result came back, and the key
                // field keeps its old value.
                Modified = true;

                return result;
            }

            return false;
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// パラメーター設定
        /// </summary>
        /// <param name="sqlCommand">SqlCommand</param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // The key parameter is declared only for updates, because the INSERT text has no
            // @XMeasurePntsID.
            if (isUpdate == true)
            {
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@XMeasurePntsID", SqlTool.DBItemType.Int);
            }

            // These types must agree with GetCreateTable: Distance columns are Double, SurveyDone
            // is Bit, CreateDate is DateTime, and the IDs and type codes are Int.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AlignmentID", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Name", SqlTool.DBItemType.String);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HeightCenter", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HeightType", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HeightInput", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HeightRef", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HeightBuff", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SurveyDone", SqlTool.DBItemType.Bit);
            // The length 32 and the true flag repeat the column definitions in GetCreateTable for
            // MachineName, SerialNo and Observer.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MachineName", SqlTool.DBItemType.String, 32, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SerialNo", SqlTool.DBItemType.String, 32, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Observer", SqlTool.DBItemType.String, 32, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CumulativeDist", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@EccentricDist", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Width", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@WidthType", SqlTool.DBItemType.Int);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@WidthInput", SqlTool.DBItemType.Double);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@WidthBuff", SqlTool.DBItemType.Double);
            // WeatherCode and WindScale are declared Int with the extra true flag, matching the
            // int? values read back in OnReadFromDB.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@WeatherCode", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@WindScale", SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CreateDate", SqlTool.DBItemType.DateTime);
        }

        /// <summary>
        /// データ設定
        /// </summary>
        /// <param name="sqlCommand">SqlCommand</param>
        /// <param name="input">TblXMeasurePnts</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // TConverter yields a TblXMeasurePnts from the generic input, so the private fields
            // can be read directly and no property getter runs.
            TblXMeasurePnts item = TConverter<T, TblXMeasurePnts>(input);

            if (isUpdate == true)
            {
				// The key value is bound only on the update path, matching the declaration in
				// OnSetupParameters.
				SqlTool.SetObject(sqlCommand, "@XMeasurePntsID", item.xMeasurePntsIDField);
            }

            SqlTool.SetObject(sqlCommand, "@AlignmentID", item.alignmentIDField);
            SqlTool.SetObject(sqlCommand, "@Name", item.nameField);
            // Distance values are handed to SetObject as they are, even though the parameters are
            // declared Double.
            SqlTool.SetObject(sqlCommand, "@HeightCenter", item.heightCenterField);
            SqlTool.SetObject(sqlCommand, "@HeightType", item.heightTypeField);
            SqlTool.SetObject(sqlCommand, "@HeightInput", item.heightInputField);
            SqlTool.SetObject(sqlCommand, "@HeightRef", item.heightRefField);
            SqlTool.SetObject(sqlCommand, "@HeightBuff", item.heightBuffField);
            // The bool is bound against the Bit parameter.
            SqlTool.SetObject(sqlCommand, "@SurveyDone", item.surveyDoneField);
            SqlTool.SetObject(sqlCommand, "@MachineName", item.machineNameField);
            SqlTool.SetObject(sqlCommand, "@SerialNo", item.serialNoField);
            SqlTool.SetObject(sqlCommand, "@Observer", item.observerField);
            SqlTool.SetObject(sqlCommand, "@CumulativeDist", item.cumulativeDistField);
            SqlTool.SetObject(sqlCommand, "@EccentricDist", item.eccentricDistField);
            SqlTool.SetObject(sqlCommand, "@Width", item.widthField);
            SqlTool.SetObject(sqlCommand, "@WidthType", item.widthTypeField);
            SqlTool.SetObject(sqlCommand, "@WidthInput", item.widthInputField);
            SqlTool.SetObject(sqlCommand, "@WidthBuff", item.widthBuffField);
            // The nullable enum fields are passed as they are, against the Int parameters declared
            // for them.
            SqlTool.SetObject(sqlCommand, "@WeatherCode", item.weatherCodeField);
            SqlTool.SetObject(sqlCommand, "@WindScale", item.windScaleField);
            SqlTool.SetObject(sqlCommand, "@CreateDate", item.createDateField);

        }

        /// <summary>
        /// ReadFromDB
        /// </summary>
        /// <param name="reader">DataReader</param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared first, and the fields are then written directly instead of
            // through the setters, so loading a row leaves the object unmodified.
            Modified = false;

            // KeyName from the base is passed with every column read, alongside the column name.
            xMeasurePntsIDField = SqlTool.GetInt(reader, KeyName, "XMeasurePntsID");
            alignmentIDField = SqlTool.GetInt(reader, KeyName, "AlignmentID");
            nameField = SqlTool.GetString(reader, KeyName, "Name");
            heightCenterField = SqlTool.GetDistance(reader, KeyName, "HeightCenter");
            heightTypeField = SqlTool.GetInt(reader, KeyName, "HeightType");
            heightInputField = SqlTool.GetDistance(reader, KeyName, "HeightInput");
            heightRefField = SqlTool.GetDistance(reader, KeyName, "HeightRef");
            heightBuffField = SqlTool.GetDistance(reader, KeyName, "HeightBuff");
            surveyDoneField = SqlTool.GetBool(reader, KeyName, "SurveyDone");
            // The three optional strings use null as the fallback, matching their null defaults.
            // Name uses the GetString overload without a fallback argument.
            machineNameField = SqlTool.GetString(reader, KeyName, "MachineName", null);
            serialNoField = SqlTool.GetString(reader, KeyName, "SerialNo", null);
            observerField = SqlTool.GetString(reader, KeyName, "Observer", null);
            cumulativeDistField = SqlTool.GetDistance(reader, KeyName, "CumulativeDist");
            eccentricDistField = SqlTool.GetDistance(reader, KeyName, "EccentricDist");
            widthField = SqlTool.GetDistance(reader, KeyName, "Width");
            widthTypeField = SqlTool.GetInt(reader, KeyName, "WidthType");
            widthInputField = SqlTool.GetDistance(reader, KeyName, "WidthInput");
            widthBuffField = SqlTool.GetDistance(reader, KeyName, "WidthBuff");
            // Nullable ints are cast to the nullable enums. A null stays null, and in C# any
            // integer converts, even one that matches no named enum member.
            weatherCodeField = (WeatherCode?)SqlTool.GetIntNull(reader, KeyName, "WeatherCode");
            windScaleField = (WindScale?)SqlTool.GetIntNull(reader, KeyName, "WindScale");
            createDateField = SqlTool.GetDateTime(reader, KeyName, "CreateDate");
        }

        /// <summary>
        /// 追加したレコードのインデックスを取得する
        /// </summary>
        /// <param name="dbConnection">接続ＤＢ</param>
        /// <param name="input">TblXMeasurePnts</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            // The generic input is converted so that its private key field can be written.
            TblXMeasurePnts item = TConverter<T, TblXMeasurePnts>(input);

            // The value from GetLastIndentity goes straight into the key field of the converted
            // item, so the setter does not run and Modified is not changed.
            item.xMeasurePntsIDField = GetLastIndentity(dbConnection);
        }
        #endregion

        #region 変更禁止
        /// <summary>
        /// CreateTable string
        /// </summary>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
        {
            // Column definitions are collected in order, starting with the primary key, and then
            // passed with the table name to SqlCreate.GetCreateTable.
            List<SqlCreate> createItem = new List<SqlCreate>();
            SqlCreate.AddPrimaryKey(ref createItem, "XMeasurePntsID", SqlTool.DBItemType.Int);
            SqlCreate.AddItem(
                ref createItem
                , "AlignmentID"
                , SqlTool.DBItemType.Int
                );
            // Name gets two extra arguments, false and true; no other column in this table is
            // defined with that pair.
            SqlCreate.AddItem(
                ref createItem
                , "Name"
                , SqlTool.DBItemType.String
                , false
                , true
                );
            SqlCreate.AddItem(
                ref createItem
                , "HeightCenter"
                , SqlTool.DBItemType.Double
                );
            SqlCreate.AddItem(
                ref createItem
                , "HeightType"
                , SqlTool.DBItemType.Int
                );
            SqlCreate.AddItem(
                ref createItem
                , "HeightInput"
                , SqlTool.DBItemType.Double
                );
            SqlCreate.AddItem(
                ref createItem
                , "HeightRef"
                , SqlTool.DBItemType.Double
                );
            SqlCreate.AddItem(
                ref createItem
                , "HeightBuff"
                , SqlTool.DBItemType.Double
                );
            SqlCreate.AddItem(
                ref createItem
                , "SurveyDone"
                , SqlTool.DBItemType.Bit
                );
            // The three text columns take length 32 and true, the same values OnSetupParameters
            // uses for their parameters.
            SqlCreate.AddItem(
                ref createItem
                , "MachineName"
                , SqlTool.DBItemType.String
                , 32
                , true
                );
            SqlCreate.AddItem(
                ref createItem
                , "SerialNo"
                , SqlTool.DBItemType.String
                , 32
                , true
                );
            SqlCreate.AddItem(
                ref createItem
                , "Observer"
                , SqlTool.DBItemType.String
                , 32
                , true
                );
            SqlCreate.AddItem(
                ref createItem
                , "CumulativeDist"
                , SqlTool.DBItemType.Double
                );
            SqlCreate.AddItem(
                ref createItem
                , "EccentricDist"
                , SqlTool.DBItemType.Double
                );
            SqlCreate.AddItem(
                ref createItem
                , "Width"
                , SqlTool.DBItemType.Double
                );
            SqlCreate.AddItem(
                ref createItem
                , "WidthType"
                , SqlTool.DBItemType.Int
                );
            SqlCreate.AddItem(
                ref createItem
                , "WidthInput"
                , SqlTool.DBItemType.Double
                );
            SqlCreate.AddItem(
                ref createItem
                , "WidthBuff"
                , SqlTool.DBItemType.Double
                );
            // WeatherCode and WindScale take the extra true flag, like their parameter
            // declarations.
            SqlCreate.AddItem(
                ref createItem
                , "WeatherCode"
                , SqlTool.DBItemType.Int
                , true
                );
            SqlCreate.AddItem(
                ref createItem
                , "WindScale"
                , SqlTool.DBItemType.Int
                , true
                );
            SqlCreate.AddItem(
                ref createItem
                , "CreateDate"
                , SqlTool.DBItemType.DateTime
                );

            // AddConstraint is called once, after all the columns are listed, with the AlignmentID
            // column and the Alignment table name.
            SqlCreate.AddConstraint(ref createItem, "AlignmentID", "Alignment");

            // The returned string comes from SqlCreate; the database type argument is not passed
            // to it.
            return SqlCreate.GetCreateTable("XMeasurePnts", createItem);
        }
        #endregion
    }
}
