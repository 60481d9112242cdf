/*
 * Wraps one point-name record, a point id with a name and a feature code, around a
 * TblPointNameControl object that every property reads and writes directly. Static searches build
 * a condition string through SqlHelper, then wrap each table object returned; the batch add
 * unwraps wrappers into their table objects for one table-layer call. There are two delete paths:
 * the plain deletes let any exception through, while the IfNoRef deletes catch SqlException and
 * hand it to SqlTool.CatchDeleteException, which is the path DbGPSRawData uses after removing a
 * GPS row.
 */
using System.Collections.Generic;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 点名管理情報
    /// </summary>
    public class DbPointNameControl
    {
        /// <summary>
        /// Point type of a raw observation: a backsight is a shot on a known (control) point.
        /// </summary>
        public enum PointTypeSet
        {
            /// <summary>
            /// The member takes its number from ControlPoint, so casting TypeBS to int gives that
            /// same value.
            /// </summary>
            TypeBS = App.SurveyCoordinate.PointType.ControlPoint,
        }

        /// <summary>
        /// TBL_Point_Name_Controlへの参照
        /// </summary>
        private TblPointNameControl tblPointNameControlField;

        /// <summary>
        /// 標準コンストラクタ
        /// </summary>
        public DbPointNameControl()
        {
            // A fresh table object lets the properties be used at once; ReadFromDB may later
            // replace it.
            this.tblPointNameControlField = new TblPointNameControl();
        }

        /// <summary>
        /// DBマネージャで使用するコンストラクタ
        /// </summary>
        /// <param name="tblPointNameControl">TBL_Point_Name_Controlへの参照</param>
        internal DbPointNameControl(TblPointNameControl tblPointNameControl)
        {
            // Shares the given table object rather than copying it; passing null makes every later
            // property access throw.
            this.tblPointNameControlField = tblPointNameControl;
        }

        /// <summary>
        /// 点名ＩＤ
        /// </summary>
        public int PointID
        {
            get
            {
                return this.tblPointNameControlField.PointID;
            }

            internal set
            {
                // Internal setter: only code in this assembly can assign the id.
                this.tblPointNameControlField.PointID = value;
            }
        }

        /// <summary>
        /// 点名
        /// </summary>
        public string PointName
        {
            get
            {
                return this.tblPointNameControlField.PointName;
            }

            set
            {
                this.tblPointNameControlField.PointName = value;
            }
        }

        /// <summary>
        /// 地形記号
        /// </summary>
        public string FCode
        {
            get
            {
                return this.tblPointNameControlField.FCode;
            }

            set
            {
                this.tblPointNameControlField.FCode = value;
            }
        }

        /// <summary>
        /// レコードを追加する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="list">レコード一覧</param>
        public static void AddToDB(DBConnection dbConnection, List<DbPointNameControl> list)
        {
            // Unwraps in list order into one batch for TblPointNameControl.AddToDB; a null list
            // throws at list.Count, and an empty list still reaches the table layer.
            List<TblPointNameControl> tblList = new List<TblPointNameControl>(list.Count);
            foreach (DbPointNameControl i in list)
            {
                tblList.Add(i.tblPointNameControlField);
            }

            TblPointNameControl.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// レコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">点名ID</param>
        /// <returns>検索結果</returns>
        public static DbPointNameControl SearchDB(DBConnection dbConnection, int id)
        {
            DbPointNameControl res = null;
            // Yields null when no record exists for the id.
            TblPointNameControl tbl = TblPointNameControl.ReadFromDB(dbConnection, id);
            if (null != tbl)
            {
                res = new DbPointNameControl(tbl);
            }

            return res;
        }

        /// <summary>
        /// レコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>レコード一覧</returns>
        public static List<DbPointNameControl> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbPointNameControl> res = null;
            // A null from the table layer stays null, while an empty result becomes an empty list.
            List<TblPointNameControl> tbl = TblPointNameControl.SearchDB(dbConnection, searchCondition, null);
            if (null != tbl)
            {
                res = new List<DbPointNameControl>(tbl.Count);
                foreach (TblPointNameControl i in tbl)
                {
                    res.Add(new DbPointNameControl(i));
                }
            }

            return res;
        }

        /// <summary>
        /// 点名でレコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="name">点名</param>
        /// <returns>レコード一覧</returns>
        public static List<DbPointNameControl> SearchDbByName(DBConnection dbConnection, string name)
        {
            return SearchDB(dbConnection, SqlHelper.CommandPointName(name));
        }

        /// <summary>
        /// 地形記号でレコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="code">地形記号</param>
        /// <returns>レコード一覧</returns>
        public static List<DbPointNameControl> SearchDbByCode(DBConnection dbConnection, string code)
        {
            return SearchDB(dbConnection, SqlHelper.CommandFCode(code));
        }

        /// <summary>
        /// 地形記号と点名でレコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="name">点名</param>
        /// <param name="code">地形記号</param>
        /// <returns>レコード一覧</returns>
        public static List<DbPointNameControl> SearchDbByNameAndCode(DBConnection dbConnection, string name, string code)
        {
            // Differs from SearchDbByNameOrCode only in passing true as the last argument of
            // CommandPointName_FCode; in both, the name and code go into one condition string.
            return SearchDB(dbConnection, SqlHelper.CommandPointName_FCode(name, code, true));
        }

        /// <summary>
        /// 地形記号と点名でレコードを検索する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="name">点名</param>
        /// <param name="code">地形記号</param>
        /// <returns>レコード一覧</returns>
        public static List<DbPointNameControl> SearchDbByNameOrCode(DBConnection dbConnection, string name, string code)
        {
            return SearchDB(dbConnection, SqlHelper.CommandPointName_FCode(name, code, false));
        }

        /// <summary>
        /// レコードを削除する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">点名ID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Unlike DeleteFromDbIfNoRef, any exception from the table layer, SqlException
            // included, reaches the caller.
            TblPointNameControl.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// レコードを削除する。
        /// 関連付けられたレコードがなければ、削除する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">点名ID</param>
        /// <returns>true:削除成功、false:失敗</returns>
        public static bool DeleteFromDbIfNoRef(DBConnection dbConnection, int id)
        {
            bool res = false;
            try
            {
                // res is assigned only if the delete returns normally; when SqlException is caught
                // it keeps its initial false, so the caller gets false both when the table layer
                // reports no delete and when the delete threw.
                res = TblPointNameControl.DeleteFromDB(dbConnection, id);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Only SqlException is handled here; other exception types go to the caller, and
                // whatever CatchDeleteException does with the connection and error decides whether
                // anything further is thrown.
                SqlTool.CatchDeleteException(dbConnection, ex);
            }

            return res;
        }

        /// <summary>
        /// レコードを読み込む。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        /// <param name="id">点名ID</param>
        /// <returns>true:成功、false:失敗</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblPointNameControl tbl = TblPointNameControl.ReadFromDB(dbConnection, id);
            if (null != tbl)
            {
                // On success the held object is swapped for the loaded one and earlier values are
                // dropped; on failure nothing changes.
                this.tblPointNameControlField = tbl;
                return true;
            }

            return false;
        }

        /// <summary>
        /// レコードを追加する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        public void AddToDB(DBConnection dbConnection)
        {
            this.tblPointNameControlField.AddToDB(dbConnection);
        }

        /// <summary>
        /// レコードを更新する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            this.tblPointNameControlField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// レコードを削除する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            this.tblPointNameControlField.DeleteFromDB(dbConnection);
        }

        /// <summary>
        /// レコードを削除する。
        /// 関連付けられたレコードがなければ、削除する。
        /// </summary>
        /// <param name="dbConnection">DBへの参照</param>
        public void DeleteFromDbIfNoRef(DBConnection dbConnection)
        {
            try
            {
                // Same handling as the static DeleteFromDbIfNoRef, but the table layer's result is
                // dropped, so callers cannot tell whether a record was removed.
                this.tblPointNameControlField.DeleteFromDB(dbConnection);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlTool.CatchDeleteException(dbConnection, ex);
            }
        }
    }
}
