/*
 * Keeps one road alignment record as a TblAlignment object and passes its ID, name and note
 * properties straight through to it. Static methods turn lists of these wrappers into table-object
 * lists and back, for batch insert and for condition searches. Instance methods hand add, update
 * and delete to the held table object. ReadFromDB replaces that object only when a row was found.
 * DeleteRelatedDataFromDB works by alignment ID: it removes the dependent cross-section,
 * measured-point, vertical and horizontal data first, and deletes the alignment row itself last.
 */
using ObveDex.Mobile.DBManager.Tables;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 道路線形データクラス
    /// </summary>
    public class DbAlignment
    {
        /// <summary>
        /// Dbアライメントデータを具体化する
        /// </summary>
        public DbAlignment()
        {
            // A new empty table object gives every property getter and setter a target before any
            // database call. AlignmentID has no database value until it is set inside the assembly
            // or loaded by ReadFromDB.
            this.tblAlignmentField = new TblAlignment();
        }

        /// <summary>
        /// Dbアライメントデータを具体化する
        /// </summary>
        internal DbAlignment(TblAlignment tblAlignment)
        {
            // Keeps the reference passed in rather than building a new object. The search methods
            // use this so that each wrapper they return reads the row that was just loaded.
            this.tblAlignmentField = tblAlignment;
        }

        /// <summary>
        /// Dbアライメントpデータをロードする
        /// </summary>
        private TblAlignment tblAlignmentField;

        #region Properties

        /// <summary>
        /// 道路線形ID
        /// </summary>
        public int AlignmentID
        {
            get
            {
                return tblAlignmentField.AlignmentID;
            }
            // Only code in this assembly can set the ID. Outside callers get it from the database
            // through ReadFromDB or the search methods.
            internal set
            {
                tblAlignmentField.AlignmentID = value;
            }
        }

        /// <summary>
        /// 線形名
        /// </summary>
        public string Name
        {
            get
            {
                return tblAlignmentField.Name;
            }
            set
            {
                tblAlignmentField.Name = value;
            }
        }

        /// <summary>
        /// 備考
        /// </summary>
        public string Note
        {
            get
            {
                return tblAlignmentField.Note;
            }
            set
            {
                tblAlignmentField.Note = value;
            }
        }

        #endregion


        #region 道路線形のデータベース処理

        #region static functions

        /// <summary>
        /// 道路線形をデータベースへ保存する
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        /// <param name="list">　線形リスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbAlignment> list)
        {
            // DB線形リストのTbl線形リストを生成
            List<TblAlignment> tblList = new List<TblAlignment>(list.Count);

            // DB線形リスト分ループする
            foreach (DbAlignment item in list)
            {
                // ループするリストの中身をTbl線形リストに追加する
                tblList.Add(item.tblAlignmentField);
            }

            // 線形リストをTbl線形変換したリストからDBに格納
            TblAlignment.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// 道路線形をデータベースから読み込む
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        /// <param name="id"> 線形ID</param>
        public static DbAlignment SearchDB(DBConnection dbConnection, int id)
        {
            // Stays null when no row has the given ID, so callers must check the result for null
            // before using it.
            DbAlignment dbAlignment = null;

            // DBから線形情報を探して線形情報に代入
            TblAlignment alignment = TblAlignment.ReadFromDB(dbConnection, id);
            if (alignment != null)
            {
                // DB線形データに線形情報を代入
                dbAlignment = new DbAlignment(alignment);
            }

            return dbAlignment;
        }


        /// <summary>
        /// 道路線形を、条件を絞って読み込み
        /// </summary>
        internal static List<DbAlignment> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            // If TblAlignment.SearchDB returns null, null is passed on. An empty table list gives
            // an empty wrapper list, not null.
            List<DbAlignment> dbAlignmetList = null;

            // DBから、条件に会う線形を全て探して線形情報に代入
            List<TblAlignment> tblAlignmentList = TblAlignment.SearchDB(dbConnection, searchCondition, null);
            if (tblAlignmentList != null)
            {
                // The list is sized to the table list and filled in the same order, with one
                // wrapper for each table object.
                dbAlignmetList = new List<DbAlignment>(tblAlignmentList.Count);

                // DB線形リスト分ループする
                foreach (TblAlignment tblAlignment in tblAlignmentList)
                {
                    dbAlignmetList.Add(new DbAlignment(tblAlignment));
                }
            }

            return dbAlignmetList;
        }

        /// <summary>
        /// 道路線形を名前を指定して、読み込み
        /// </summary>
        public static List<DbAlignment> SearchDbByName(DBConnection dbConnection, string name)
        {
            // SqlHelper.MakeString builds a condition on the Name column, and the condition search
            // is reused. The result may therefore hold several alignments, or be null.
            return SearchDB(dbConnection, SqlHelper.MakeString("Name", name));
        }

        /// <summary>
        /// 道路線形リストをデータベースから読み込む
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        public static List<DbAlignment> GetAlignmentListFromDB(DBConnection dbConnection)
        {
            // Passing a null condition to SearchDB is how this method asks for the alignment list
            // with no filter.
            return SearchDB(dbConnection, null);
        }

        /// <summary>
        /// 道路線形をデータベースから削除する
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        /// <param name="id">　線形ID</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Deletes only the alignment row. DeleteRelatedDataFromDB clears the dependent data
            // before it calls this.
            TblAlignment.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 道路線形をデータベースから削除する
        /// </summary>
        /// <param name="dbConnection">     接続DB</param>
        /// <param name="id">               線形ID</param>
        /// <param name="deleteFCRaw">      標準横断の生データを削除するかどうかの設定</param>
        /// <param name="deleteXRaw">       計画横断の生データを削除するかどうかの設定</param>
        public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id, bool deleteFCRaw, bool deleteXRaw)
        {
            // This AlignmentID condition is built once and reused by the five dependent lookups
            // below. The horizontal lookup builds its own condition.
            string strWhere = SqlHelper.MakeID("AlignmentID", id);

            // 計画横断の計測生データを削除
            List<int> primarykeyList = TblXRadialMeasurePnts.GetPrimarykeyList(dbConnection, strWhere, true);
            // deleteXRaw is passed to the planned cross-section radial and measured-point deletes.
            // deleteFCRaw is passed to the standard cross-section points, the cross-section
            // drawings and the verticals.
            if (primarykeyList != null)
            {
                foreach (int i in primarykeyList)
                {
                    DbXRadialMeasurePnts.DeleteRelatedDataFromDB(dbConnection, i, deleteXRaw);
                }
            }
            // 計画横断の出来型杭を削除
            primarykeyList = TblXMeasurePnts.GetPrimarykeyList(dbConnection, strWhere, true);
            if (primarykeyList != null)
            {
                foreach (int i in primarykeyList)
                {
                    DbXMeasurePnts.DeleteRelatedDataFromDB(dbConnection, i, deleteXRaw);
                }
            }
            // 標準横断の出来型杭を削除
            primarykeyList = TblFormControlMeasurePnts.GetPrimarykeyList(dbConnection, strWhere, true);
            if (primarykeyList != null)
            {
                foreach (int i in primarykeyList)
                {
                    DbFormControlMeasurePnts.DeleteRelatedDataFromDB(dbConnection, i, deleteFCRaw);
                }
            }

            // 横断図に関して削除
            primarykeyList = TblXSections.GetPrimarykeyList(dbConnection, strWhere, true);
            if (primarykeyList != null)
            {
                foreach (int i in primarykeyList)
                {
                    DbXSections.DeleteRelatedDataFromDB(dbConnection, i, deleteFCRaw);
                }
            }
            // 縦断に関して削除
            primarykeyList = TblVertical.GetPrimarykeyList(dbConnection, strWhere, true);
            foreach (int i in primarykeyList)
            {
                DbVertical.DeleteRelatedDataFromDB(dbConnection, i, deleteFCRaw);
            }

            // 距離標に関して削除
            primarykeyList = TblHorizontal.GetPrimarykeyList(dbConnection, SqlHelper.MakeID("HorizontalID", id), true);
            if (primarykeyList != null)
            {
                foreach (int i in primarykeyList)
                {
                    // Horizontal data is deleted without any raw-data flag.
                    DbHorizontal.DeleteRelatedDataFromDB(dbConnection, i);
                }
            }

            // 線形データを削除
            DeleteFromDB(dbConnection, id);
        }
        #endregion

        #region object functions

        /// <summary>
        /// 道路線形をデータベースから読み込む
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        /// <param name="id"> 線形ID</param>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            // 線形情報に道路線形情報をいれる
            TblAlignment alignment = TblAlignment.ReadFromDB(dbConnection, id);
            // When no row is found, the held table object is left as it was and false is returned,
            // so the wrapper keeps its earlier values.
            if (alignment != null)
            {
                // アライメント探して,要素に代入
                this.tblAlignmentField = alignment;
                return true;
            }
            // なければfalseを返す
            return false;
        }

        /// <summary>
        /// 道路線形をデータベースへ追加する
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        public void AddToDB(DBConnection dbConnection)
        {
            // 線形情報を追加
            tblAlignmentField.AddToDB(dbConnection);
        }

        /// <summary>
        /// 道路線形をデータベースへ更新する
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            // 線形情報をアップデート
            tblAlignmentField.UpdateToDB(dbConnection);
        }


        /// <summary>
        /// 道路線形をデータベースから削除する
        /// </summary>
        /// <param name="dbConnection">　接続DB</param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            // 線形情報を削除
            tblAlignmentField.DeleteFromDB(dbConnection);
        }
        #endregion
        #endregion
    }

}
