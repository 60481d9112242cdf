/*
 * Wraps a single TblVertical row and exposes its columns as properties that read and write
 * straight through to that row. Static methods search by id, by alignment, or by alignment and
 * name, add a batch, and delete by id. Each search turns every TblVertical it receives into a
 * DbVertical, and passes null through when the table layer returns null. DeleteRelatedDataFromDB
 * clears rows in other tables keyed by the vertical id before deleting the vertical row itself.
 * Instance methods read into, add, update or delete the wrapped row on whatever DBConnection each
 * call is given.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager.Tables;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager
{
    public class DbVertical
    {
        //---------------------------------------------------------
        // 構造体
        // タイプ：TblVertical
        //

        private TblVertical tblVerticalField;

        /// <summary>
        /// Verticalを初期化
        /// </summary>
        public DbVertical()
        {
            // Every getter and setter dereferences tblVerticalField, so the wrapped row must exist
            // before any property is used. This constructor supplies an empty row to be filled
            // through the properties and then written with AddToDB.
            tblVerticalField = new TblVertical();
        }

        /// <summary>
        /// Verticalを初期化
        /// </summary>
        /// <param name="tblVertical"></param>
        internal DbVertical(TblVertical tblVertical)
        {
            // Used by the search methods to wrap a row the table layer has already read, so the
            // properties start out holding database values.
            tblVerticalField = tblVertical;
        }

        #region プロパティ

        /// <summary>
        /// 縦断ID
        /// </summary>
        public int VerticalID
        {
            // The properties keep no state of their own: a set changes only the wrapped row in
            // memory, and the database sees the change only after AddToDB or UpdateToDB.
            get { return tblVerticalField.VerticalID; }
            set { tblVerticalField.VerticalID = value; }
        }

        /// <summary>
        /// 線形ID
        /// </summary>
        public int AlignmentID
        {
            get { return tblVerticalField.AlignmentID; }
            set { tblVerticalField.AlignmentID = value; }
        }

        /// <summary>
        /// 名前
        /// </summary>
        public string Name
        {
            get { return tblVerticalField.Name; }
            set { tblVerticalField.Name = value; }
        }

        /// <summary>
        /// 線形累加距離 m
        /// </summary>
        public Distance CumulativeDist
        {
            get { return tblVerticalField.CumulativeDist; }
            set { tblVerticalField.CumulativeDist = value; }
        }

        /// <summary>
        /// 長さ
        /// </summary>
        public Distance Length
        {
            get { return tblVerticalField.Length; }
            set { tblVerticalField.Length = value; }
        }

        /// <summary>
        /// 備考
        /// </summary>
        public string Note
        {
            get { return tblVerticalField.Note; }
            set { tblVerticalField.Note = value; }
        }

        #endregion

        /// <summary>
        /// データベースに書き込む
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        public static void AddToDB(DBConnection dbConnection, List<DbVertical> list)
        {
            // Unwraps each DbVertical in list order and hands the whole batch to
            // TblVertical.AddToDB in one call. The capacity comes from list.Count, so a null list
            // throws before anything is written, while an empty list passes an empty batch
            // through.
            List<TblVertical> tblVerticalList = new List<TblVertical>(list.Count);
            foreach (DbVertical dbVertical in list)
            {
                tblVerticalList.Add(dbVertical.tblVerticalField);
            }

            TblVertical.AddToDB(dbConnection, tblVerticalList);
        }

        /// <summary>
        /// データベースから検索
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static DbVertical SearchDB(DBConnection dbConnection, int id)
        {
            DbVertical dbVertical = null;
            TblVertical tblVertical = TblVertical.ReadFromDB(dbConnection, id);
            // A null from the table layer means no row has this id; the method then returns null
            // rather than an empty wrapper.
            if (tblVertical != null) { dbVertical = new DbVertical(tblVertical); }

            return dbVertical;
        }

        /// <summary>
        /// 検索条件を指定して、データベースから検索
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
        internal static List<DbVertical> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbVertical> dbVerticalList = null;
            List<TblVertical> tblVerticalList = TblVertical.SearchDB(dbConnection, searchCondition);
            // A null result from TblVertical.SearchDB is returned as null, not as an empty list;
            // otherwise each row becomes one wrapper, in the order the table layer returned it.
            if (tblVerticalList != null)
            {
                dbVerticalList = new List<DbVertical>(tblVerticalList.Count);
                foreach (TblVertical tblVertical in tblVerticalList)
                {
                    dbVerticalList.Add(new DbVertical(tblVertical));
                }
            }

            return dbVerticalList;
        }

        /// <summary>
        /// データベースから検索(名前で)
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static List<DbVertical> SearchDbByName(DBConnection dbConnection, int alignmentID, string name)
        {
            // The alignment-id condition and the name condition are both built by SqlHelper and
            // joined into one search string, so for example alignment 3 and name "A" restrict the
            // search by both values at once.
            string id = SqlHelper.MakeID(TblVertical.ALIGNMENT_ID, alignmentID);
            string str = SqlHelper.MakeString(TblVertical.NAME, name);
            string condition = SqlHelper.CommandLink(id, str, true);
            return SearchDB(dbConnection, condition);
        }

        /// <summary>
        /// 指定した線形に含まれる縦断リストをデータベースから取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="alignmentID"></param>
        /// <returns></returns>
        public static List<DbVertical> GetVerticalListFromDB(DBConnection dbConnection, int alignmentID)
        {
            // Only the alignment-id condition is used, so no name filter applies; a null result
            // passes through as in SearchDB.
            return SearchDB(dbConnection, SqlHelper.MakeID(TblVertical.ALIGNMENT_ID, alignmentID));
        }

        /// <summary>
        /// データベースから削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="id"></param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            TblVertical.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 指定した縦断ＩＤをもとにして、関連するテーブルからデータを削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="id"></param>
        public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id, bool deleteRaw)
        {
            List<int> list;

            // The condition is built with the TblXSections column constant and reused unchanged
            // for TblPVIPnt below, so both tables must name their vertical-id column the same way
            // for the second lookup to match.
            string idString = SqlHelper.MakeID(TblXSections.VERTICAL_ID, id);

            //断面群
            list = TblXSections.GetPrimarykeyList(dbConnection, idString, true);
            // A null key list means there is nothing to delete for this table, and the step is
            // skipped.
            if (list != null)
            {
                foreach (int primarykey in list)
                {
                    DbXSection.DeleteRelatedDataFromDB(dbConnection, primarykey, deleteRaw);
                }
            }

            //縦断点
            list = TblPVIPnt.GetPrimarykeyList(dbConnection, idString, true);
            if (list != null)
            {
                foreach (int primarykey in list)
                {
                    // PVI points are deleted one at a time by primary key, with no further cascade
                    // from this method.
                    DbPVIPnt.DeleteFromDB(dbConnection,primarykey);
                }
            }

            // The vertical row goes last, after the rows found through its id have been removed.
            DeleteFromDB(dbConnection, id);
        }

        //----------------------------------------
        //非staticメソッド
        //

        /// <summary>
        /// データベースから検索し、結果を自身に書き込む
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            TblVertical tblVertical = TblVertical.ReadFromDB(dbConnection, id);
            if (tblVertical != null)
            {
                // On success the whole wrapped row is replaced by the one just read; on failure
                // the method returns false and leaves the current values untouched.
                tblVerticalField = tblVertical;
                return true;
            }

            return false;
        }

        // <summary>
        /// 自身を、データベースに書き込む
        /// </summary>
        /// <param name="dbConnection"></param>
        public void AddToDB(DBConnection dbConnection)
        {
            tblVerticalField.AddToDB(dbConnection);
        }

        /// <summary>
        /// 自身を、データベースで更新する
        /// </summary>
        /// <param name="dbConnection"></param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            tblVerticalField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// 自身を、データベースから削除する
        /// </summary>
        /// <param name="dbConnection"></param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            // Deletes through the wrapped row, whereas the static DeleteFromDB takes a bare id and
            // needs no loaded instance.
            tblVerticalField.DeleteFromDB(dbConnection);
        }
    }
}
