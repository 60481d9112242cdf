/*
 * Holds one row of the RTKBaseData table as an object: a point's name and number, its geodetic,
 * local and X/Y/Z positions, geoid values, receiver and antenna settings, and a measurement time.
 * Each property setter raises the inherited Modified flag only when the new value differs from the
 * stored one. The static methods create a throwaway instance and hand this table's SQL text, keys
 * or search conditions to the generic BaseTables routines. The override methods do the per-column
 * work: they declare command parameters, fill them from an item, load fields from a reader and
 * store the generated key. The same column set, order and types must be kept in line across the
 * INSERT text, the UPDATE text, OnSetupParameters, OnSetupDatas, OnReadFromDB and GetCreateTable.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// GNSS RTKデータのテーブル情報の保持
    /// </summary>
    internal class TblRTKBaseData : BaseTables
    {
        #region Filed

        /// <summary>
        /// RTKBaseID
        /// </summary>
        private int rTKBaseIDField;

        /// <summary>
        /// ポイント名
        /// </summary>
        private string pointNameField;

        /// <summary>
        /// Geoid名
        /// </summary>
        private string geoidNameField;

        /// <summary>
        /// ポイントNo
        /// </summary>
        private int noField;

        /// <summary>
        /// 緯度
        /// </summary>
        private Mobile.Common.Angle latitudeField;

        /// <summary>
        /// 経度
        /// </summary>
        private Mobile.Common.Angle longitudeField;

        /// <summary>
        /// WGS地心楕円体高
        /// </summary>
        private Mobile.Common.Distance wgsHgtField;

        /// <summary>
        /// 北距
        /// </summary>
        private Mobile.Common.Distance localXField;

        /// <summary>
        /// 東距
        /// </summary>
        private Mobile.Common.Distance localYField;

        /// <summary>
        /// 垂直
        /// </summary>
        private Mobile.Common.Distance localZField;

        /// <summary>
        /// X
        /// </summary>
        private Mobile.Common.Distance xField;

        /// <summary>
        /// Y
        /// </summary>
        private Mobile.Common.Distance yField;

        /// <summary>
        /// Z
        /// </summary>
        private Mobile.Common.Distance zField;

        /// <summary>
        /// ジオイド補正量
        /// </summary>
        private Mobile.Common.Distance geoidHField;

        /// <summary>
        /// 受信機ID
        /// </summary>
        private int receiverIDField;

        /// <summary>
        /// 受信機名
        /// </summary>
        private string receiverNameField;

        /// <summary>
        /// アンテナ ID
        /// </summary>
        private int antennaIDField;

        /// <summary>
        /// アンテナ高さ
        /// </summary>
        private Mobile.Common.Distance antennaHeightField;

        /// <summary>
        /// 合計アンテナ高
        /// </summary>
        private Mobile.Common.Distance antennaTotalHeightField;

        /// <summary>
        /// L5使用
        /// </summary>
        private bool enableL5Field;

        /// <summary>
        /// エレベーションマスク角
        /// </summary>
        private int elevationMaskField;

        /// <summary>
        /// 最小可視衛星数
        /// </summary>
        private int minSVsField;

        /// <summary>
        /// 測定日時
        /// </summary>
        private System.DateTime msrDateField;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblRTKBaseData()
            : base(TblKeyNames.RTKBaseData, TblKeyNames.RTKBaseDataID)
        {
            // フィールドを初期化
            rTKBaseIDField = 0;
            // A zero RTKBaseID marks a record that has no stored key yet. The instance
            // DeleteFromDB does nothing and returns false while the key is not above zero, and
            // OnSetupLastIndentity writes the generated key after an insert. Distance fields not
            // set here keep their type's default value.
            pointNameField = null;
            noField = 0;
            // GeoidH gets an explicit zero distance through the cast from 0.0, while the other
            // Distance fields, such as WgsHgt and the local coordinates, are left at their field
            // default.
            geoidHField = (Mobile.Common.Distance)0.0;
            // Latitude and longitude start as Angle.DataEmpty rather than a numeric angle.
            // OnSetupDatas passes that value through SetAngle unchanged when a record is written
            // without a position having been set.
            latitudeField = Mobile.Common.Angle.DataEmpty;
            longitudeField = Mobile.Common.Angle.DataEmpty;
            // new DateTime() equals DateTime.MinValue (0001-01-01 00:00:00). Assigning a real
            // measurement time therefore differs from the initial value and sets Modified.
            msrDateField = new System.DateTime();
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// RTKBaseIDを取得 or 設定する
        /// </summary>
        public int RTKBaseID
        {
            // The getter returns the key as last loaded by OnReadFromDB or written by
            // OnSetupLastIndentity. Zero means the record has not been stored.
            get { return rTKBaseIDField; }
            internal set
            {
                // Every setter in this class follows this compare-then-write pattern. Assigning
                // the value already held leaves Modified untouched. Setters only ever set Modified
                // to true; in this class it is cleared only in OnReadFromDB.
                if (rTKBaseIDField != value)
                {
                    rTKBaseIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// ポイント名を取得 or 設定する
        /// </summary>
        public string PointName
        {
            get { return this.pointNameField; }
            set
            {
                // String != compares by value, not by reference, so assigning an equal string
                // built elsewhere does not mark the record. null and "" count as different, so
                // changing null to "" sets Modified.
                if (this.pointNameField != value)
                {
                    this.pointNameField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// Geoid名を取得 or 設定する
        /// </summary>
        public string GeoidName
        {
            get { return this.geoidNameField; }
            set
            {
                if (this.geoidNameField != value)
                {
                    this.geoidNameField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// ポイントNoを取得 or 設定する
        /// </summary>
        public int No
        {
            get { return this.noField; }
            set
            {
                if (this.noField != value)
                {
                    this.noField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 緯度を取得 or 設定する
        /// </summary>
        public Mobile.Common.Angle Latitude
        {
            get { return this.latitudeField; }
            set
            {
                // Inequality here is whatever the Angle type's != operator defines. Replacing
                // DataEmpty with a real angle is a change and sets Modified.
                if (this.latitudeField != value)
                {
                    this.latitudeField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 経度を取得 or 設定する
        /// </summary>
        public Mobile.Common.Angle Longitude
        {
            get { return this.longitudeField; }
            set
            {
                if (this.longitudeField != value)
                {
                    this.longitudeField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// WGS地心楕円体高を取得 or 設定する
        /// </summary>
        public Mobile.Common.Distance WgsHgt
        {
            get { return this.wgsHgtField; }
            set
            {
                if (this.wgsHgtField != value)
                {
                    // Like every Distance property, only the field changes here. Nothing
                    // recomputes the related local or X/Y/Z values when one of them is set.
                    this.wgsHgtField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 北距を取得 or 設定する
        /// </summary>
        public Mobile.Common.Distance LocalX
        {
            get { return this.localXField; }
            set
            {
                if (this.localXField != value)
                {
                    this.localXField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 東距を取得 or 設定する
        /// </summary>
        public Mobile.Common.Distance LocalY
        {
            get { return this.localYField; }
            set
            {
                if (this.localYField != value)
                {
                    this.localYField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 垂直を取得 or 設定する
        /// </summary>
        public Mobile.Common.Distance LocalZ
        {
            get { return this.localZField; }
            set
            {
                if (this.localZField != value)
                {
                    this.localZField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// Xを取得 or 設定する
        /// </summary>
        public Mobile.Common.Distance X
        {
            get { return this.xField; }
            set
            {
                if (this.xField != value)
                {
                    this.xField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// Yを取得 or 設定する
        /// </summary>
        public Mobile.Common.Distance Y
        {
            get { return this.yField; }
            set
            {
                if (this.yField != value)
                {
                    this.yField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// Zを取得 or 設定する
        /// </summary>
        public Mobile.Common.Distance Z
        {
            get { return this.zField; }
            set
            {
                if (this.zField != value)
                {
                    this.zField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// ジオイド補正量を取得 or 設定する
        /// </summary>
        public Mobile.Common.Distance GeoidH
        {
            get { return this.geoidHField; }
            set
            {
                if (this.geoidHField != value)
                {
                    this.geoidHField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 受信機IDを取得 or 設定する
        /// </summary>
        public int ReceiverID
        {
            get { return this.receiverIDField; }
            set
            {
                if (this.receiverIDField != value)
                {
                    this.receiverIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 受信機名を取得 or 設定する
        /// </summary>
        public string ReceiverName
        {
            get { return this.receiverNameField; }
            set
            {
                if (this.receiverNameField != value)
                {
                    this.receiverNameField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// アンテナ IDを取得 or 設定する
        /// </summary>
        public int AntennaID
        {
            get { return this.antennaIDField; }
            set
            {
                if (this.antennaIDField != value)
                {
                    this.antennaIDField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// アンテナ高さを取得 or 設定する
        /// </summary>
        public Mobile.Common.Distance AntennaHeight
        {
            get { return this.antennaHeightField; }
            set
            {
                if (this.antennaHeightField != value)
                {
                    this.antennaHeightField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 合計アンテナ高を取得 or 設定する
        /// </summary>
        public Mobile.Common.Distance AntennaTotalHeight
        {
            get { return this.antennaTotalHeightField; }
            set
            {
                if (this.antennaTotalHeightField != value)
                {
                    this.antennaTotalHeightField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// L5使用を取得 or 設定する
        /// 0:L1/L2のみ使用 1:L1/L2/L5使用
        /// </summary>
        public bool EnableL5
        {
            get { return this.enableL5Field; }
            set
            {
                // The database column for this flag is declared as Bit in both OnSetupParameters
                // and GetCreateTable, and OnReadFromDB reads it back with GetBool.
                if (this.enableL5Field != value)
                {
                    this.enableL5Field = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// エレベーションマスク角を取得 or 設定する
        /// </summary>
        public int ElevationMask
        {
            get { return this.elevationMaskField; }
            set
            {
                if (this.elevationMaskField != value)
                {
                    this.elevationMaskField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 最小可視衛星数を取得 or 設定する
        /// </summary>
        public int MinSVs
        {
            get { return this.minSVsField; }
            set
            {
                if (this.minSVsField != value)
                {
                    this.minSVsField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 測定日時を取得 or 設定する
        /// </summary>
        public System.DateTime MsrDate
        {
            get { return this.msrDateField; }
            set
            {
                // DateTime != compares ticks only, so two times with the same ticks but a
                // different Kind count as equal and do not set Modified.
                if (this.msrDateField != value)
                {
                    this.msrDateField = value;
                    Modified = true;
                }
            }
        }
        #endregion

        #region staticメソッド

        /// <summary>
        /// 配列情報を記録
        /// プライマリーキーは自動割り当て
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="list">記録情報</param>
        /// <returns>True.成功</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblRTKBaseData> list)
        {
            // The instance only gives access to the base class's instance AddToDB with this
            // table's name and key column, which the constructor passes to the base. Its own field
            // values are not inserted; the items in list are.
            TblRTKBaseData table = new TblRTKBaseData();
            // The const string is joined at compile time from TblKeyNames constants, so those must
            // stay const. RTKBaseID is left out of both the column list and VALUES because
            // GetCreateTable declares it as the auto-increment primary key. Each @name here must
            // match a parameter declared in OnSetupParameters for the non-update case.
            const string sqlCommand = "INSERT INTO " + TblKeyNames.RTKBaseData + " (" + 
                TblKeyNames.PointName + ", " + 
                TblKeyNames.GeoidName + ", " + 
                TblKeyNames.No + ", " + 
                TblKeyNames.Latitude + ", " + 
                TblKeyNames.Longitude + ", " + 
                TblKeyNames.WgsHgt + ", " + 
                TblKeyNames.LocalX + ", " + 
                TblKeyNames.LocalY + ", " + 
                TblKeyNames.LocalZ + ", " + 
                TblKeyNames.X + ", " + 
                TblKeyNames.Y + ", " + 
                TblKeyNames.Z + ", " + 
                TblKeyNames.GeoidH + ", " + 
                TblKeyNames.ReceiverID + ", " + 
                TblKeyNames.ReceiverName + ", " + 
                TblKeyNames.AntennaID + ", " + 
                TblKeyNames.AntennaHeight + ", " + 
                TblKeyNames.AntennaTotalHeight + ", " + 
                TblKeyNames.EnableL5 + ", " + 
                TblKeyNames.ElevationMask + ", " + 
                TblKeyNames.MinSVs + ", " + 
                TblKeyNames.MsrDate + ") " + 
                "VALUES (" + 
                "@" + TblKeyNames.PointName + ", " + 
                "@" + TblKeyNames.GeoidName + ", " + 
                "@" + TblKeyNames.No + ", " + 
                "@" + TblKeyNames.Latitude + ", " +
                "@" + TblKeyNames.Longitude + ", " +
                "@" + TblKeyNames.WgsHgt + ", " +
                "@" + TblKeyNames.LocalX + ", " +
                "@" + TblKeyNames.LocalY + ", " +
                "@" + TblKeyNames.LocalZ + ", " +
                "@" + TblKeyNames.X + ", " +
                "@" + TblKeyNames.Y + ", " +
                "@" + TblKeyNames.Z + ", " +
                "@" + TblKeyNames.GeoidH + ", " +
                "@" + TblKeyNames.ReceiverID + ", " +
                "@" + TblKeyNames.ReceiverName + ", " +
                "@" + TblKeyNames.AntennaID + ", " +
                "@" + TblKeyNames.AntennaHeight + ", " +
                "@" + TblKeyNames.AntennaTotalHeight + ", " +
                "@" + TblKeyNames.EnableL5 + ", " +
                "@" + TblKeyNames.ElevationMask + ", " +
                "@" + TblKeyNames.MinSVs + ", " +
                "@" + TblKeyNames.MsrDate + ")";

            // The base routine receives the whole list and one shared SQL text. After each insert,
            // OnSetupLastIndentity is the hook that copies the generated key into that item's
            // RTKBaseID. The returned flag is the base routine's result, unchanged.
            return table.AddToDB(dbConnection, list, sqlCommand);
        }

        /// <summary>
        /// データベース関係の情報を丸投げコピー
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="list">記録情報</param>
        /// <returns>True.成功</returns>
        public static bool CopyToDB(DBConnection dbConnection, List<TblRTKBaseData> list)
        {
            // As in the other static methods, this is a fresh, unfilled instance. It is used only
            // to reach the generic base routine.
            TblRTKBaseData table = new TblRTKBaseData();

            // The base CopyToDB receives three delegates: CalcDiffID for key offsets, the static
            // list AddToDB for inserting, and DeleteFromDB. DeleteFromDB has two static overloads,
            // one taking an int key and returning bool and one taking a condition string and
            // returning int. The delegate type of the base parameter decides which one is bound.
            return table.CopyToDB<TblRTKBaseData>(dbConnection, list,
                CalcDiffID,
                AddToDB,
                DeleteFromDB);
        }

        /// <summary>
        /// ＩＤ差分計算
        /// </summary>
        /// <param name="item">計算対象</param>
        /// <param name="id">記準となるＩＤ</param>
        /// <returns>最小値はZeroを返却する</returns>
        private static int CalcDiffID(TblRTKBaseData item, int id)
        {
            // 基準ＩＤに対しての差分を求める
            return item.RTKBaseID - id;
        }

        /// <summary>
        /// プライマリーキーで検索し情報を受け取る
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="rTKBaseID">検索対象のプライマリーキー</param>
        /// <returns>受取った情報(not found:null)</returns>
        public static TblRTKBaseData ReadFromDB(DBConnection dbConnection, int rTKBaseID)
        {
            // The key is passed on unchanged. The documented result for a key with no row is null,
            // so callers must check before using the result.
            TblRTKBaseData table = new TblRTKBaseData();
            return table.ReadFromDB<TblRTKBaseData>(dbConnection, rTKBaseID);
        }

        /// <summary>
        /// 検索条件を設定し、情報の取得
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="searchCondition">検索条件(例：WHERE PointName = 'TEST POINT 06' or ...)</param>
        /// <param name="orderCondition">ソート指示:"ORDER BY ... DESC"</param>
        /// <returns>取得情報(not found:取得数=0)</returns>
        public static List<TblRTKBaseData> SearchDB(
            DBConnection dbConnection, 
            string searchCondition,
            string orderCondition)
        {
            TblRTKBaseData table = new TblRTKBaseData();
            // searchCondition and orderCondition are SQL fragments passed through unchanged.
            // Callers must write them in valid SQL with any literal values already quoted, as in
            // the documented example.
            return table.SearchDB<TblRTKBaseData>(
                dbConnection, searchCondition, orderCondition);
        }

        /// <summary>
        /// データ件数の取得
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="searchCondition">検索条件(例：WHERE PointName = 'TEST POINT 06' or ...)</param>
        /// <returns>データ件数</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {

            // Count builds no SQL itself. The condition string goes to the base Count exactly as
            // given.
            TblRTKBaseData table = new TblRTKBaseData();
            return table.Count<TblRTKBaseData>(dbConnection, searchCondition);
        }

        /// <summary>
        /// プライマリーキーで指定された情報の削除
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="rtkBaseID">削除対象のプライマリーキー</param>
        /// <returns>True.成功(not foundでも削除成功とする)</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int rtkBaseID)
        {
            TblRTKBaseData table = new TblRTKBaseData();
            // This overload deletes by key and returns a success flag. Per its documentation, a
            // key with no row still counts as success.
            return table.DeleteFromDB<TblRTKBaseData>(dbConnection, rtkBaseID);
        }

        /// <summary>
        /// 検索条件を設定し、情報の削除
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="searchCondition">検索条件(例："WHERE RTKBaseID = 1010" or "RTKBaseID = 1010")</param>
        /// <returns>削除件数</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
            TblRTKBaseData table = new TblRTKBaseData();
            // This overload takes a condition instead of a key and returns the number of rows
            // deleted. The documented example accepts the condition with or without a leading
            // WHERE.
            return table.DeleteFromDB<TblRTKBaseData>(dbConnection, searchCondition);
        }

        /// <summary>
        /// 検索条件を設定し、プライマリーキーリストの取得
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="searchCondition">検索条件(例：WHERE PointName = 'TEST POINT 06' or ...)</param>
        /// <param name="desc">true.降順 false.昇順</param>
        /// <returns>プライマリーキーリスト(not found:取得数=0)</returns>
        public static List<int> GetPrimarykeyList(
            DBConnection dbConnection, 
            string searchCondition,
            bool desc)
        {
            TblRTKBaseData table = new TblRTKBaseData();
            // desc selects descending key order when true and ascending when false. The condition
            // string is passed through as in SearchDB.
            return table.GetPrimarykeyList<TblRTKBaseData>(dbConnection, searchCondition, desc);
        }
        #endregion

        #region publicメソッド
        /// <summary>
        /// 指定されたプライマリーキーで、情報を更新
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <returns>True.成功(notFoundで更新しても成功とする)</returns>
        public bool UpdateToDB(DBConnection dbConnection)
        {
            // SQLコマンドの設定
            string sqlCommand =
               "UPDATE " + TblKeyNames.RTKBaseData + " SET " +
               TblKeyNames.PointName + " = @" + TblKeyNames.PointName + ", " +
               TblKeyNames.GeoidName + " = @" + TblKeyNames.GeoidName + ", " + 
               TblKeyNames.No + " = @" + TblKeyNames.No + ", " + 
               TblKeyNames.Latitude + " = @" + TblKeyNames.Latitude + ", " + 
               TblKeyNames.Longitude + " = @" + TblKeyNames.Longitude + ", " + 
               TblKeyNames.WgsHgt + " = @" + TblKeyNames.WgsHgt + ", " + 
               TblKeyNames.LocalX + " = @" + TblKeyNames.LocalX + ", " +
               TblKeyNames.LocalY + " = @" + TblKeyNames.LocalY + ", " +
               TblKeyNames.LocalZ + " = @" + TblKeyNames.LocalZ + ", " +
               TblKeyNames.X + " = @" + TblKeyNames.X + ", " +
               TblKeyNames.Y + " = @" + TblKeyNames.Y + ", " +
               TblKeyNames.Z + " = @" + TblKeyNames.Z + ", " +
               TblKeyNames.GeoidH + " = @" + TblKeyNames.GeoidH + ", " +
               TblKeyNames.ReceiverID + " = @" + TblKeyNames.ReceiverID + ", " +
               TblKeyNames.ReceiverName + " = @" + TblKeyNames.ReceiverName + ", " +
               TblKeyNames.AntennaID + " = @" + TblKeyNames.AntennaID + ", " +
               TblKeyNames.AntennaHeight + " = @" + TblKeyNames.AntennaHeight + ", " +
               TblKeyNames.AntennaTotalHeight + " = @" + TblKeyNames.AntennaTotalHeight + ", " +
               TblKeyNames.EnableL5 + " = @" + TblKeyNames.EnableL5 + ", " +
               TblKeyNames.ElevationMask + " = @" + TblKeyNames.ElevationMask + ", " +
               TblKeyNames.MinSVs + " = @" + TblKeyNames.MinSVs + ", " +
               TblKeyNames.MsrDate + "= @" + TblKeyNames.MsrDate + " " +
               "WHERE " + TblKeyNames.RTKBaseID + " = @" + TblKeyNames.RTKBaseID;

            // The WHERE clause matches @RTKBaseID, which OnSetupDatas fills only when isUpdate is
            // true. This record's RTKBaseID must therefore hold its stored key. With a key of 0 no
            // row matches, which the documentation still counts as success. Unlike the INSERT
            // text, this SQL is a runtime string, not a const.
            return UpdateToDB(dbConnection, sqlCommand);
        }

        /// <summary>
        /// 情報を記録
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <returns>True.成功</returns>
        public bool AddToDB(DBConnection dbConnection)
        {
            // The assertion stops only debug builds. In other builds a null connection falls
            // through to the check below and the method returns false without touching the
            // database.
            System.Diagnostics.Debug.Assert(dbConnection != null);

            if (null != dbConnection)
            {
                // Wrapping this record in a one-element list sends a single insert through the
                // same SQL text and parameter code as a batch. This record is the item whose
                // fields are bound and whose RTKBaseID receives the new key.
                List<TblRTKBaseData> list = new List<TblRTKBaseData>(1);
                list.Add(this);

                return AddToDB(dbConnection, list);
            }

            return false;
        }

        /// <summary>
        /// プライマリーキーを指定し、情報を削除
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <returns>True.成功</returns>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // プライマリーキーとDBコネクションが有効か？
            if (null != dbConnection && rTKBaseIDField > 0)
            {
                // DBより情報を削除
                bool result = DeleteFromDB(dbConnection, rTKBaseIDField);

                // DB保持下に置く
                Modified = true;

                // Modified is set before returning whether the delete succeeded or not, so the
                // in-memory record is marked as differing from the database. RTKBaseID is not
                // cleared, so calling this method again on the same object deletes by the same
                // key. A connection of null or a key of 0 or below skips this block and returns
                // false.
                return result;
            }

            // データの不整合
            return false;
        }

        #endregion

        #region overrideメソッド

        // 基底クラス内で使用される仮想関数の実装

        /// <summary>
        /// 基底からの呼び出されるパラメータ設定
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="sqlCommand">SQLコマンド</param>
        /// <param name="isUpdate">true.更新登録 false.新規登録</param>
        protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
        {
            // The key parameter is declared only for updates because the INSERT text has no
            // @RTKBaseID placeholder. OnSetupDatas applies the same isUpdate test when setting its
            // value.
            if (isUpdate)
            {
                // update時のみパラメータに存在
                SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.RTKBaseID, SqlTool.DBItemType.Int);
            }

            // いずれのコマンドでも必要なパラメータ
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.PointName, SqlTool.DBItemType.String);
            // The trailing true argument is passed for every column except PointName, No and
            // MsrDate. This matches the split in GetCreateTable exactly, so a column changed in
            // one list must be changed in the other.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.GeoidName, SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.No, SqlTool.DBItemType.Int);
            // Angle and Distance values are declared as Double parameters. OnSetupDatas fills them
            // through SetAngle and SetDistance rather than SetObject.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.Latitude, SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.Longitude, SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.WgsHgt, SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.LocalX, SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.LocalY, SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.LocalZ, SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.X, SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.Y, SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.Z, SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.GeoidH, SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.ReceiverID, SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.ReceiverName, SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.AntennaID, SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.AntennaHeight, SqlTool.DBItemType.Double, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.AntennaTotalHeight, SqlTool.DBItemType.Double, true);
            // The bool EnableL5 maps to a Bit parameter, matching the Bit column in GetCreateTable
            // and the GetBool read in OnReadFromDB.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.EnableL5, SqlTool.DBItemType.Bit, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.ElevationMask, SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.MinSVs, SqlTool.DBItemType.Int, true);
            // MsrDate, like PointName and No, is declared without the trailing true flag.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.MsrDate, SqlTool.DBItemType.DateTime);
        }

        /// <summary>
        /// 基底からの呼び出される情報設定
        /// </summary>
        /// <typeparam name="T">ジェネリック型</typeparam>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="sqlCommand">SQLコマンド</param>
        /// <param name="isUpdate">true.更新登録 false.新規登録</param>
        /// <param name="input">入力対象</param>
        protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
        {
            // Values come from item, the converted input, and never from this. In the static
            // methods this is the throwaway instance with constructor defaults, so reading its
            // fields would bind those defaults for every row.
            TblRTKBaseData item = TConverter<T, TblRTKBaseData>(input);

            // The key value is set only for updates, matching the parameter declared only for
            // updates in OnSetupParameters. For inserts the database assigns the key.
            if (isUpdate)
            {
                // Update時のみパラメータに存在
                SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.RTKBaseID, item.RTKBaseID);
            }

            // いずれのコマンドでも必要なパラメータ
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.PointName, item.pointNameField);
            // Fields are read directly rather than through the properties. Binding therefore never
            // changes the item's Modified flag.
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.GeoidName, item.geoidNameField);
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.No, item.noField);
            // Angle values, including DataEmpty, go through SetAngle, which owns the conversion to
            // the Double parameter declared earlier.
            SqlTool.SetAngle(sqlCommand, "@" + TblKeyNames.Latitude, item.latitudeField);
            SqlTool.SetAngle(sqlCommand, "@" + TblKeyNames.Longitude, item.longitudeField);
            // Every Distance field in this block is bound through SetDistance, matching the Double
            // type declared for it in OnSetupParameters.
            SqlTool.SetDistance(sqlCommand, "@" + TblKeyNames.WgsHgt, item.wgsHgtField);
            SqlTool.SetDistance(sqlCommand, "@" + TblKeyNames.LocalX, item.localXField);
            SqlTool.SetDistance(sqlCommand, "@" + TblKeyNames.LocalY, item.localYField);
            SqlTool.SetDistance(sqlCommand, "@" + TblKeyNames.LocalZ, item.localZField);
            SqlTool.SetDistance(sqlCommand, "@" + TblKeyNames.X, item.xField);
            SqlTool.SetDistance(sqlCommand, "@" + TblKeyNames.Y, item.yField);
            SqlTool.SetDistance(sqlCommand, "@" + TblKeyNames.Z, item.zField);
            SqlTool.SetDistance(sqlCommand, "@" + TblKeyNames.GeoidH, item.geoidHField);
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.ReceiverID, item.receiverIDField);
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.ReceiverName, item.receiverNameField);
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.AntennaID, item.antennaIDField);
            SqlTool.SetDistance(sqlCommand, "@" + TblKeyNames.AntennaHeight, item.antennaHeightField);
            SqlTool.SetDistance(sqlCommand, "@" + TblKeyNames.AntennaTotalHeight, item.antennaTotalHeightField);
            // The bool is boxed and handed to SetObject for the Bit parameter declared in
            // OnSetupParameters.
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.EnableL5, item.enableL5Field);
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.ElevationMask, item.elevationMaskField);
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.MinSVs, item.minSVsField);
            // The DateTime goes through SetDateTime rather than SetObject. The default MinValue
            // from the constructor is bound as given when no time was set.
            SqlTool.SetDateTime(sqlCommand, "@" + TblKeyNames.MsrDate, item.msrDateField);
        }

        /// <summary>
        /// 変換を行いメンバー設定を行う
        /// </summary>
        /// <param name="reader">情報の取得元</param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            // Modified is cleared first and every field is then assigned directly, bypassing the
            // setters. A freshly loaded record is therefore unmodified. KeyName, the table name
            // given to the base constructor, is passed to each getter with the column name.
            Modified = false;
            // RTKBaseID is read back here even though the INSERT never writes it. This is how a
            // loaded record obtains the key that UpdateToDB and the instance DeleteFromDB rely on.
            rTKBaseIDField = SqlTool.GetInt(reader, KeyName, TblKeyNames.RTKBaseID);
            pointNameField = SqlTool.GetString(reader, KeyName, TblKeyNames.PointName);
            geoidNameField = SqlTool.GetString(reader, KeyName, TblKeyNames.GeoidName);
            noField = SqlTool.GetInt(reader, KeyName, TblKeyNames.No);
            // Positions are read back through GetAngle and GetDistance, the counterparts of
            // SetAngle and SetDistance in OnSetupDatas.
            latitudeField = SqlTool.GetAngle(reader, KeyName, TblKeyNames.Latitude);
            longitudeField = SqlTool.GetAngle(reader, KeyName, TblKeyNames.Longitude);
            wgsHgtField = SqlTool.GetDistance(reader, KeyName, TblKeyNames.WgsHgt);
            localXField = SqlTool.GetDistance(reader, KeyName, TblKeyNames.LocalX);
            localYField = SqlTool.GetDistance(reader, KeyName, TblKeyNames.LocalY);
            localZField = SqlTool.GetDistance(reader, KeyName, TblKeyNames.LocalZ);
            xField = SqlTool.GetDistance(reader, KeyName, TblKeyNames.X);
            yField = SqlTool.GetDistance(reader, KeyName, TblKeyNames.Y);
            zField = SqlTool.GetDistance(reader, KeyName, TblKeyNames.Z);
            geoidHField = SqlTool.GetDistance(reader, KeyName, TblKeyNames.GeoidH);
            receiverIDField = SqlTool.GetInt(reader, KeyName, TblKeyNames.ReceiverID);
            receiverNameField = SqlTool.GetString(reader, KeyName, TblKeyNames.ReceiverName);
            antennaIDField = SqlTool.GetInt(reader, KeyName, TblKeyNames.AntennaID);
            antennaHeightField = SqlTool.GetDistance(reader, KeyName, TblKeyNames.AntennaHeight);
            antennaTotalHeightField = SqlTool.GetDistance(reader, KeyName, TblKeyNames.AntennaTotalHeight);
            // EnableL5 is read as a bool from the Bit column, so true selects L1/L2/L5 and false
            // L1/L2 only, as the property documents.
            enableL5Field = SqlTool.GetBool(reader, KeyName, TblKeyNames.EnableL5);
            elevationMaskField = SqlTool.GetInt(reader, KeyName, TblKeyNames.ElevationMask);
            minSVsField = SqlTool.GetInt(reader, KeyName, TblKeyNames.MinSVs);
            // The date is read last. Its column is one of the three declared without the trailing
            // true flag.
            msrDateField = SqlTool.GetDateTime(reader, KeyName, TblKeyNames.MsrDate);
        }

        /// <summary>
        /// 指定情報設定
        /// </summary>
        /// <typeparam name="T">ジェネリック型</typeparam>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="input">指定情報</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            // Assigning through the RTKBaseID property rather than the field means that a change
            // from 0 to the new key, for example 12, sets Modified on item. A record is therefore
            // flagged as modified right after it has been inserted.
            TblRTKBaseData item = TConverter<T, TblRTKBaseData>(input);
            // プライマリーキーを取得し返却用情報にセットする
            item.RTKBaseID = GetLastIndentity(dbConnection);
        }
        #endregion

        #region 内部メソッド

        /// <summary>
        /// テーブル生成用のSQL文字列取得
        /// </summary>
        /// <param name="type">データベースの種類</param>
        /// <returns>SQL文字列</returns>
        static internal string GetCreateTable(DBConnection.DataBaseType type)
        {
            // Entries are added in the order in which the columns are to be created, starting with
            // the primary key.
            List<SqlCreate> CreateList = new List<SqlCreate>();

            //-------------
            // テーブル作成
            // プライマリーキー -- auto increment
            SqlCreate.AddPrimaryKey(ref CreateList, TblKeyNames.RTKBaseID, SqlTool.DBItemType.Int);

            // リスト -- Null可
            SqlCreate.AddItem(ref CreateList, TblKeyNames.PointName, SqlTool.DBItemType.String);
            // Every column from here on gets the trailing true flag except No and MsrDate, the
            // same split OnSetupParameters uses. PointName, added just above, is the third column
            // without it.
            SqlCreate.AddItem(ref CreateList, TblKeyNames.GeoidName, SqlTool.DBItemType.String, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.No, SqlTool.DBItemType.Int);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.Latitude, SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.Longitude, SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.WgsHgt, SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.LocalX, SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.LocalY, SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.LocalZ, SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.X, SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.Y, SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.Z, SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.GeoidH, SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.ReceiverID, SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.ReceiverName, SqlTool.DBItemType.String, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.AntennaID, SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.AntennaHeight, SqlTool.DBItemType.Double, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.AntennaTotalHeight, SqlTool.DBItemType.Double, true);
            // EnableL5 is the only Bit column, in step with its Bit parameter declaration.
            SqlCreate.AddItem(ref CreateList, TblKeyNames.EnableL5, SqlTool.DBItemType.Bit, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.ElevationMask, SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.MinSVs, SqlTool.DBItemType.Int, true);
            SqlCreate.AddItem(ref CreateList, TblKeyNames.MsrDate, SqlTool.DBItemType.DateTime);

            // The column list is turned into one CREATE TABLE statement for the RTKBaseData table
            // name.
            return SqlCreate.GetCreateTable(TblKeyNames.RTKBaseData, CreateList);
        }
        #endregion
    }
}
