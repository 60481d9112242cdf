/*
 * Wraps one FormCtrlTarget table record (TblFormCtrlTarget) behind typed properties and passes
 * every read, insert, update and delete to that record's class. Each property reads or writes the
 * wrapped record directly. A change made through a property therefore reaches the database only
 * when AddToDB or UpdateToDB is later called on the same object. Static lookups build new wrappers
 * around records returned by TblFormCtrlTarget, while the instance ReadFromDB swaps the wrapped
 * record in place. The lookups by BuildFormID and by XSectionsID both go through the
 * string-condition SearchDB. DeleteRelatedDataFromDB removes the FormCtrlTargetPnt rows keyed to a
 * target before it removes the target row itself.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 計測(出来形計測)の管理ポイントのベースデータ
    /// </summary>
    public class DbFormCtrlTarget
    {
        #region フィールド

        /// <summary>
        /// テーブルの基底クラス
        /// </summary>
        private TblFormCtrlTarget tblFormCtrlTargetField;

        #endregion

        #region プロパティ

        /// <summary>
        /// FormCtrlTargetIDを取得
        /// </summary>
        public int FormCtrlTargetID
        {
            get { return tblFormCtrlTargetField.FormCtrlTargetID; }

            // The setter is internal, so code outside this assembly can read the key but cannot
            // assign it.
            internal set
            {
                tblFormCtrlTargetField.FormCtrlTargetID = value;
            }
        }

        /// <summary>
        /// BuildFormIDを取得、設定
        /// </summary>
        public int BuildFormID
        {
            get
            {
                return tblFormCtrlTargetField.BuildFormID;
            }

            set
            {
                tblFormCtrlTargetField.BuildFormID = value;
            }
        }

        /// <summary>
        /// WorkType を取得、設定
        /// </summary>
        public FormCtrlWorkType WorkType
        {
            get
            {
                return tblFormCtrlTargetField.WorkType;
            }
            set
            {
                tblFormCtrlTargetField.WorkType = value;
            }
        }


        /// <summary>
        /// ControlItem を取得、設定
        /// </summary>
        public FormCtrlItemType ControlItem
        {
            get
            {
                return tblFormCtrlTargetField.ControlItem;
            }
            set
            {
                tblFormCtrlTargetField.ControlItem = value;
            }
        }

        /// <summary>
        /// TargetPntType を取得、設定
        /// </summary>
        public FormCtrlPntType TargetPntType
        {
            get
            {
                return tblFormCtrlTargetField.TargetPntType;
            }
            set
            {
                tblFormCtrlTargetField.TargetPntType = value;
            }
        }

        /// <summary>
        /// ComposedPntID1 を取得、設定
        /// </summary>
        public int ComposedPntID1
        {
            get
            {
                return tblFormCtrlTargetField.ComposedPntID1;
            }
            set
            {
                tblFormCtrlTargetField.ComposedPntID1 = value;
            }
        }

        /// <summary>
        /// ComposedPntID2 を取得、設定
        /// </summary>
        public int ComposedPntID2
        {
            get
            {
                return tblFormCtrlTargetField.ComposedPntID2;
            }
            set
            {
                tblFormCtrlTargetField.ComposedPntID2 = value;
            }
        }

        /// <summary>
        /// TargetScope を取得、設定
        /// </summary>
        public string TargetScope
        {
            get
            {
                return tblFormCtrlTargetField.TargetScope;
            }
            set
            {
                tblFormCtrlTargetField.TargetScope = value;
            }
        }


        /// <summary>
        /// TargetRegio を取得、設定
        /// </summary>
        public string TargetRegio
        {
            get
            {
                return tblFormCtrlTargetField.TargetRegio;
            }
            set
            {
                tblFormCtrlTargetField.TargetRegio = value;
            }
        }


        /// <summary>
        /// XSectionsID を取得、設定
        /// </summary>
        public Nullable<int> XSectionsID
        {
            get
            {
                // This is the only nullable ID on this class. A target with no value here will not
                // match a lookup made with a concrete xsectionsID.
                return tblFormCtrlTargetField.XSectionsID;
            }
            set
            {
                tblFormCtrlTargetField.XSectionsID = value;
            }
        }


        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DbFormCtrlTarget()
        {
            // Starts from a fresh empty record, so the properties can be set before the first
            // AddToDB. This constructor never leaves the field null.
            tblFormCtrlTargetField = new TblFormCtrlTarget();
        }

        /// <summary>
        /// publicにしないコンストラクタ
        /// </summary>
        /// <param name="tblFormCtrlTarget"></param>
        internal DbFormCtrlTarget(TblFormCtrlTarget tblFormCtrlTarget)
        {
            // Stores the given record as it is rather than copying it, so this wrapper and any
            // other holder of tblFormCtrlTarget see the same data. The argument must not be null,
            // because every property and instance method dereferences the field.
            tblFormCtrlTargetField = tblFormCtrlTarget;
        }

        #endregion

        #region その他のメソッド

        /// <summary>
        /// リスト内データの一括追加
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        public static void AddToDB(DBConnection dbConnection, List<DbFormCtrlTarget> list)
        {
            // Collects the wrapped record objects themselves, not copies, in list order. Any
            // values TblFormCtrlTarget.AddToDB writes onto them can be read back through the
            // original wrappers. A null list throws at list.Count before anything is written, and
            // an empty list still reaches TblFormCtrlTarget.AddToDB with no records.
            List<TblFormCtrlTarget> tblList = new List<TblFormCtrlTarget>(list.Count);
            foreach (DbFormCtrlTarget dbFormCtrlTarget in list)
            {
                tblList.Add(dbFormCtrlTarget.tblFormCtrlTargetField);
            }
            TblFormCtrlTarget.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// データの検索
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">　検索id</param>
        /// <returns></returns>
        public static DbFormCtrlTarget SearchDB(DBConnection dbConnection, int id)
        {
            DbFormCtrlTarget dbFormCtrlTarget = null;
            // When no record has this id, the method returns null rather than an empty wrapper, so
            // callers must check the result before touching its properties.
            TblFormCtrlTarget tblFormCtrlTarget = TblFormCtrlTarget.ReadFromDB(dbConnection, id);
            if (tblFormCtrlTarget != null)
            {
                dbFormCtrlTarget = new DbFormCtrlTarget(tblFormCtrlTarget);
            }
            return dbFormCtrlTarget;
        }

        /// <summary>
        /// DataRow削除
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">削除対象のPrimaryKey</param>
        public static bool DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Removes only the target row by key, without the FormCtrlTargetPnt cleanup done by
            // DeleteRelatedDataFromDB. DeleteRelatedDataFromDB calls this method as its final
            // step.
            return TblFormCtrlTarget.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// DataRow削除(FormCtrlTargetIDで紐づく合成点データも削除)
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="id">削除対象のPrimaryKey</param>
        /// <returns></returns>
        public static bool DeleteRelatedDataFromDB(DBConnection dbConnection, int id)
        {
            List<int> intList;

            // Builds the FormCtrlTargetID condition for id. For example, id 12 selects the point
            // rows whose FormCtrlTargetID is 12.
            string str = SqlHelper.MakeID("FormCtrlTargetID", id);
            // The matching keys are deleted one row at a time. If the list is null, the method
            // skips straight to deleting the target.
            intList = TblFormCtrlTargetPnt.GetPrimarykeyList(dbConnection, str, true);
            if (intList != null)
            {
                foreach (int lst in intList)
                {
                    TblFormCtrlTargetPnt.DeleteFromDB(dbConnection, lst);
                }
            }

            // The target row is deleted last, after the point rows that name it. Only this final
            // delete sets the returned bool; the result of each point delete is discarded.
            return DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// データの検索
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="searchCondition">検索条件(SQLのWhere句に書く文)</param>
        /// <returns></returns>
        public static List<DbFormCtrlTarget> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            List<DbFormCtrlTarget> dbFormCtrlTargetList = null;
            // searchCondition is passed through unchanged as the WHERE text. If
            // TblFormCtrlTarget.SearchDB returns null, this method also returns null rather than
            // an empty list.
            List<TblFormCtrlTarget> tblFormCtrlTargetList = TblFormCtrlTarget.SearchDB(dbConnection, searchCondition);
            if (tblFormCtrlTargetList != null)
            {
                dbFormCtrlTargetList = new List<DbFormCtrlTarget>(tblFormCtrlTargetList.Count);
                foreach (TblFormCtrlTarget tblFormCtrlTarget in tblFormCtrlTargetList)
                {
                    // Each record is wrapped without copying, and the results keep the order in
                    // which the table class returned them.
                    dbFormCtrlTargetList.Add(new DbFormCtrlTarget(tblFormCtrlTarget));
                }
            }
            return dbFormCtrlTargetList;
        }

        /// <summary>
        /// 計測(出来形計測)の管理ポイントデータ(対象ベース種類のマッチング)番号から取得
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="buildFormID">計測(出来形計測)の管理ポイントデータ(対象ベース種類のマッチング)番号</param>
        /// <returns></returns>
        public static List<DbFormCtrlTarget> GetFormCtrlTargetListFromDB(DBConnection dbConnection, int buildFormID)
        {
            // Uses the string-condition SearchDB, so it can also return null instead of an empty
            // list.
            return SearchDB(dbConnection, SqlHelper.MakeID("BuildFormID", buildFormID));
        }

        /// <summary>
        /// XSectionsID番号から取得
        /// </summary>
        /// <param name="dbConnection">DBコネクション</param>
        /// <param name="xsectionsID">XSectionsID番号</param>
        /// <returns></returns>
        public static List<DbFormCtrlTarget> GetFormCtrlTargetListAllFromDB(DBConnection dbConnection, int xsectionsID)
        {
            // Same path as GetFormCtrlTargetListFromDB, but filtered on the XSectionsID column.
            // DbFormCtrlTargetPnt.Count(dbConnection, int) counts the point rows attached to the
            // same set of targets.
            return SearchDB(dbConnection, SqlHelper.MakeID("XSectionsID", xsectionsID));
        }

        /// <summary>
        /// Id探して見つけたらtblにいれる
        /// </summary>
        /// <param name="dbConnection"></param>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            // On a miss, the current record is left unchanged and false is returned, so the object
            // still holds whatever it held before.
            TblFormCtrlTarget tbl = TblFormCtrlTarget.ReadFromDB(dbConnection, id);
            if (tbl != null)
            {
                tblFormCtrlTargetField = tbl;
                return true;
            }

            return false;
        }

        /// <summary>
        /// DataRow追加
        /// </summary>
        /// <param name="dbConnection"></param>
        public void AddToDB(DBConnection dbConnection)
        {
            // Inserts the wrapped record with whatever values the properties have set on it.
            tblFormCtrlTargetField.AddToDB(dbConnection);
        }

        /// <summary>
        /// データ更新
        /// </summary>
        /// <param name="dbConnection"></param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            // Passes the wrapped record, including any property changes made since it was read, to
            // TblFormCtrlTarget's update.
            tblFormCtrlTargetField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// DataRow削除
        /// </summary>
        /// <param name="dbConnection"></param>
        public bool DeleteFromDB(DBConnection dbConnection)
        {
            // Removes this target's own record only. It does not run the FormCtrlTargetPnt cleanup
            // that the static DeleteRelatedDataFromDB performs.
            return tblFormCtrlTargetField.DeleteFromDB(dbConnection);
        }

        #endregion
    }
}
