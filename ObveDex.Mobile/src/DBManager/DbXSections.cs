/*
 * Wraps one TblXSections row, which belongs to an alignment and optionally to a vertical, and
 * exposes its columns as properties passed straight through. Static methods load by id, list rows
 * by alignment or with no condition, add a batch and delete by id. DeleteRelatedDataFromDB removes
 * the rows of four dependent tables, each through its own wrapper or key delete, and then deletes
 * the group row itself. Instance methods read into, add, update or delete the wrapped row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.DBManager.Tables;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 断面群クラス
    /// </summary>
    public class DbXSections
    {
        //---------------------------------------------------------
        // 構造体
        // タイプ：TblXSections
        //

        private TblXSections tblXSectionsField;

        /// <summary>
        /// XSectionsを初期化
        /// </summary>
        public DbXSections()
        {
            // The properties dereference tblXSectionsField directly, so the default constructor
            // must supply an empty row for them to use.
            tblXSectionsField = new TblXSections();
        }

        /// <summary>
        /// XSectionsを初期化
        /// </summary>
        /// <param name="tblXSections"></param>
        internal DbXSections(TblXSections tblXSections)
        {
            tblXSectionsField = tblXSections;
        }

        #region プロパティ

        /// <summary>
        /// 断面群ID
        /// </summary>
        public int XSectionsID
        {
            get
            {
                return tblXSectionsField.XSectionsID;
            }
            // The id can be assigned only inside this assembly; outside callers can only read it.
            internal set
            {
                tblXSectionsField.XSectionsID = value;
            }
        }

        /// <summary>
        /// 線形ID
        /// </summary>
        public int AlignmentID
        {
            get
            {
                return tblXSectionsField.AlignmentID;
            }
            set
            {
                tblXSectionsField.AlignmentID = value;
            }
        }

        /// <summary>
        /// 縦断ID（null 許可）
        /// </summary>
        public Nullable<int> VerticalID
        {
            // Nullable, so a group need not refer to a vertical; null stands for none being set.
            get
            {
                return tblXSectionsField.VerticalID;
            }
            set
            {
                tblXSectionsField.VerticalID = value;
            }
        }

        /// <summary>
        /// 検査・出来形測定の区別
        /// </summary>
        public string ProjectPhase
        {
            get
            {
                return tblXSectionsField.ProjectPhase;
            }
            set
            {
                tblXSectionsField.ProjectPhase = value;
            }
        }

        /// <summary>
        /// 検査に用いた平面線形が設計図書とマッチしているか
        /// </summary>
        public Nullable<Boolean> AlignmentValid
        {
            // Nullable, so besides true and false this value can be left unset.
            get
            {
                return tblXSectionsField.AlignmentValid;
            }
            set
            {
                tblXSectionsField.AlignmentValid = value;
            }
        }

        #endregion

        /// <summary>
        /// データベースに書き込む
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        public static void AddToDB(DBConnection dbConnection, List<DbXSections> list)
        {
            // Rows are unwrapped in list order and written by one TblXSections.AddToDB call; a
            // null list throws at list.Count.
            List<TblXSections> tblXSectionsList = new List<TblXSections>(list.Count);
            foreach (DbXSections dbXSections in list)
            {
                tblXSectionsList.Add(dbXSections.tblXSectionsField);
            }

            TblXSections.AddToDB(dbConnection, tblXSectionsList);
        }

        /// <summary>
        /// データベースから検索
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static DbXSections SearchDB(DBConnection dbConnection, int id)
        {
            DbXSections dbXSections = null;
            TblXSections tblXSections = TblXSections.ReadFromDB(dbConnection, id);
            // Returns null when no group has this id.
            if (tblXSections != null) { dbXSections = new DbXSections(tblXSections); }

            return dbXSections;
        }

        /// <summary>
        /// 指定したIDをもとにして、データベースから削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="id"></param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            TblXSections.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 指定した断面群ＩＤをもとにして、関連するテーブルからデータを削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="id"></param>
        public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id, bool deleteRaw)
        {
            List<int> list;

            // Built with the TblXSection column constant and reused for the template,
            // control-target and section-type lookups, so all four tables must name the group-id
            // column the same way. The group row is deleted only after all four kinds of
            // dependents.
            string idString = SqlHelper.MakeID(TblXSection.XSECTIONS_ID, id);

            //断面
            list = TblXSection.GetPrimarykeyList(dbConnection, idString, true);
            // A null key list means there is nothing of that kind to delete, and the step is
            // skipped.
            if (list != null)
            {
                foreach (int primarykey in list)
                {
                    // Each section cascades through DbXSection.DeleteRelatedDataFromDB, which
                    // clears that section's FormControlMeasurePnt and BuildForm rows before the
                    // section itself; deleteRaw is forwarded unchanged.
                    DbXSection.DeleteRelatedDataFromDB(dbConnection, primarykey, deleteRaw);
                }
            }

            //フォームテンプレート
            list = TblBuildFormTemplate.GetPrimarykeyList(dbConnection, idString, true);
            if (list != null)
            {
                foreach (int primarykey in list)
                {
                    DbBuildFormTemplate.DeleteRelatedDataFromDB(dbConnection, primarykey, deleteRaw);
                }
            }

            //コントロールターゲット
            list = TblFormCtrlTarget.GetPrimarykeyList(dbConnection, idString, true);
            if (list != null)
            {
                foreach (int primarykey in list)
                {
                    // Control targets are deleted with their related data but take no deleteRaw
                    // flag.
                    DbFormCtrlTarget.DeleteRelatedDataFromDB(dbConnection, primarykey);
                }
            }

            //断面属性
            list = TblXSectType.GetPrimarykeyList(dbConnection, idString, true);
            if (list != null)
            {
                foreach (int primarykey in list)
                {
                    // Section types are deleted directly by key, without any further cascade.
                    DbXSectType.DeleteFromDB(dbConnection, primarykey);
                }
            }

            //自身をデータベースから削除
            DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 指定した線形に含まれる断面群一覧リストをデータベースから取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="alignmentID"></param>
        /// <returns></returns>
        public static List<DbXSections> GetXSectionsListFromDB(DBConnection dbConnection, int alignmentID)
        {
            // Restricts the search to groups carrying this alignment id.
            return SearchDB(dbConnection, SqlHelper.MakeID(TblXSections.ALIGNMENT_ID, alignmentID));
        }

        /// <summary>
        /// データベ－スから断面群一覧リストを取得する
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public static List<DbXSections> GetXSectionsListFromDB(DBConnection dbConnection)
        {
            // Passes a null condition, so this overload adds no filter of its own; how null is
            // treated is left to TblXSections.SearchDB.
            return SearchDB(dbConnection, null);
        }

        //----------------------------------------
        //内部用に使用するメソッド
        //

        /// <summary>
        /// 指定した検索条件によってデータベースから検索・格納する
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="searchCondition"></param>
        /// <returns></returns>
        internal static List<DbXSections> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbXSections> dbXSectionsList = null;
            List<TblXSections> tblXSectionsList = TblXSections.SearchDB(dbConnection, searchCondition);
            // A null result from the table layer stays null; otherwise each row becomes one
            // wrapper, in the order received.
            if (tblXSectionsList != null)
            {
                dbXSectionsList = new List<DbXSections>(tblXSectionsList.Count);
                foreach (TblXSections tblXSections in tblXSectionsList)
                {
                    dbXSectionsList.Add(new DbXSections(tblXSections));
                }
            }

            return dbXSectionsList;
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
            TblXSections tblXSections = TblXSections.ReadFromDB(dbConnection, id);
            if (tblXSections != null)
            {
                // Replaces the wrapped row only when the read finds one; returning false leaves
                // the current values unchanged.
                tblXSectionsField = tblXSections;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 自身を、データベースに書き込む
        /// </summary>
        /// <param name="dbConnection"></param>
        public void AddToDB(DBConnection dbConnection)
        {
            tblXSectionsField.AddToDB(dbConnection);
        }

        /// <summary>
        /// 自身を、データベースで更新する
        /// </summary>
        /// <param name="dbConnection"></param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            tblXSectionsField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// 自身を、データベースから削除する
        /// </summary>
        /// <param name="dbConnection"></param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            tblXSectionsField.DeleteFromDB(dbConnection);
        }
    }
};
