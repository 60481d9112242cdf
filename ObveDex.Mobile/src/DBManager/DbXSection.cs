/*
 * Wraps one TblXSection row and exposes its columns as properties passed straight through to that
 * row. Static methods load by id, list or count the sections of one XSectionsID, and find sections
 * by cumulative distance, either within a small tolerance or inside a half-open range. They also
 * add a batch and delete by id, with an optional variant that hands SqlException to SqlTool.
 * DeleteRelatedDataFromDB removes FormControlMeasurePnt and BuildForm rows keyed by the section id
 * before deleting the section row. Instance methods act on the wrapped row, and IsChangingSection
 * asks whether any BuildForm of this section carries the ChangingSection attribute bit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.DBManager.Tables;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 断面クラス
    /// </summary>
    public class DbXSection
    {
        //---------------------------------------------------------
        // 構造体
        // タイプ：TblXSection
        //

        private TblXSection tblXSectionField;
        protected const double EquivalenceRangeOfCumulativeDist = 0.00001;

        /// <summary>
        /// XSectionを初期化
        /// </summary>
        public DbXSection()
        {
            // The properties dereference tblXSectionFieldield directly, so the default constructor
            // must supply an empty row for them to read and write.
            tblXSectionField = new TblXSection();
        }

        /// <summary>
        /// XSectionを初期化
        /// </summary>
        /// <param name="tblXSection"></param>
        internal DbXSection(TblXSection tblXSection)
        {
            tblXSectionField = tblXSection;
        }

        #region プロパティ

        /// <summary>
        /// 主キー　断面ID
        /// </summary>
        public int XSectionID
        {
            get
            {
                return tblXSectionField.XSectionID;
            }
            // The primary key can be assigned only inside this assembly; outside callers can only
            // read it.
            internal set
            {
                tblXSectionField.XSectionID = value;
            }
        }

        /// <summary>
        /// 断面群ID
        /// </summary>
        public int XSectionsID
        {
            get
            {
                return tblXSectionField.XSectionsID;
            }
            set
            {
                tblXSectionField.XSectionsID = value;
            }
        }

        /// <summary>
        /// 線形累加距離 m
        /// </summary>
        public Distance CumulativeDist
        {
            get
            {
                return tblXSectionField.CumulativeDist;
            }
            set
            {
                tblXSectionField.CumulativeDist = value;
            }
        }

        /// <summary>
        /// 断面変化点0 変化点　0、1
        /// </summary>
        public Boolean XSectChg
        {
            get
            {
                return tblXSectionField.XSectChg;
            }
            set
            {
                tblXSectionField.XSectChg = value;
            }
        }

        /// <summary>
        /// 断面変化点1 変化点　0、1、NULL
        /// </summary>
        internal Nullable<int> XSectChg2
        {
            // Unlike XSectChg, this second change-point value is a nullable int visible only
            // inside the assembly, so it can hold a null state besides its numeric values.
            get
            {
                return tblXSectionField.XSectChg2;
            }
            set
            {
                tblXSectionField.XSectChg2 = value;
            }
        }

        /// <summary>
        /// 制御断面0　制御断面　0、1
        /// </summary>
        public Boolean ControlSect
        {
            get
            {
                return tblXSectionField.ControlSect;
            }
            set
            {
                tblXSectionField.ControlSect = value;
            }
        }

        /// <summary>
        /// 制御断面1　制御断面　0、1、NULL
        /// </summary>
        public Nullable<int> ControlSect2
        {
            get
            {
                return tblXSectionField.ControlSect2;
            }      
            set
            {
                tblXSectionField.ControlSect2 = value;
            } 
        }

        /// <summary>
        /// 追加属性 断面0:直線部、直線開始点、直線終了点、勾配変化点、縦断変化点、線形要素変化点、曲線開始点、曲線終了点、（曲線中間点）、縦断始終点、横断変化点、横断左始終点、横断右始終点　ビット　縦断は横断もクロス
        /// </summary>
        public int Attributes
        {
            get
            {
                // The summary describes a bit field, so individual attributes are combined or
                // tested bitwise; assigning here replaces all flags at once.
                return tblXSectionField.Attributes;
            }
            set
            {
                tblXSectionField.Attributes = value;
            }  
        }

        /// <summary>
        /// 測点方向角
        /// </summary>
        public Nullable<Angle> DirectionAngle
        {
            get
            {
                return tblXSectionField.DirectionAngle;
            }
            set
            {
                tblXSectionField.DirectionAngle = value;
            }
        }

        /// <summary>
        /// 測点方向角
        /// </summary>
        public Nullable<Angle> DirectionAngle2
        {
            get
            {
                return tblXSectionField.DirectionAngle2;
            }
            set
            {
                tblXSectionField.DirectionAngle2 = value;
            }
        }

        /// <summary>
        /// ビジュアルターゲット設置点
        /// </summary>
        public Nullable<int> TargetPntID
        {
            get
            {
                return tblXSectionField.TargetPntID;
            }
            set
            {
                tblXSectionField.TargetPntID = value;
            }
        }

        /// <summary>
        /// ビジュアルターゲット設置点
        /// </summary>
        public Nullable<int> TargetPntID2
        {
            get
            {
                return tblXSectionField.TargetPntID2;
            }
            set
            {
                tblXSectionField.TargetPntID2 = value;
            }
        }

        /// <summary>
        /// 断面名称(新)
        /// </summary>
        public string XSectionName
        {
            get
            {
                return tblXSectionField.XSectionName;
            }
            set
            {
                tblXSectionField.XSectionName = value;
            }
        }

        /// <summary>
        /// 断面名称(旧)
        /// </summary>
        public string XSectionName2
        {
            get
            {
                return tblXSectionField.XSectionName2;
            }
            set
            {
                tblXSectionField.XSectionName2 = value;
            }
        }

        #endregion

        /// <summary>
        /// データベースに書き込む
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="list"></param>
        public static void AddToDB(DBConnection dbConnection, List<DbXSection> list)
        {
            // Rows are unwrapped in list order and written by a single TblXSection.AddToDB call; a
            // null list throws at list.Count.
            List<TblXSection> tblXSectionList = new List<TblXSection>(list.Count);
            foreach (DbXSection dbXSection in list)
            {
                tblXSectionList.Add(dbXSection.tblXSectionField);
            }

            TblXSection.AddToDB(dbConnection, tblXSectionList);
        }

        /// <summary>
        /// データベースから検索
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static DbXSection SearchDB(DBConnection dbConnection, int id)
        {
            DbXSection dbXSection = null;
            TblXSection tblXSection = TblXSection.ReadFromDB(dbConnection, id);
            // Returns null when no section has this id.
            if (tblXSection != null) { dbXSection = new DbXSection(tblXSection); }

            return dbXSection;
        }

        /// <summary>
        /// データベースから削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="id"></param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            TblXSection.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// データベースから削除。参照エラーは無視
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="id"></param>
        public static void DeleteFromDbIfNoRef(DBConnection dbConnection, int id)
        {
            try
            {
                // Performs the same delete as DeleteFromDB, but a SqlClient.SqlException is passed
                // to SqlTool.CatchDeleteException instead of leaving this method; any other
                // exception type still propagates to the caller.
                TblXSection.DeleteFromDB(dbConnection, id);
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                DBManager.SqlTool.CatchDeleteException(dbConnection, sqlException);
            }
        }

        /// <summary>
        /// 指定した断面ＩＤをもとにして、関連するテーブルからデータを削除
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="id"></param>
        public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id, bool deleteRaw)
        {
            List<int> list;
            // Built with the FormControlMeasurePnt column constant and reused for the BuildForm
            // lookup, so both tables must use the same section-id column name.
            string idString = SqlHelper.MakeID(TblFormControlMeasurePnt.XSECTION_ID, id);

            //計測対象リスト
            list = TblFormControlMeasurePnt.GetPrimarykeyList(dbConnection, idString, true);
            if (list != null)
            {
                foreach (int primarykey in list)
                {
                    // Each dependent is removed through its own DeleteRelatedDataFromDB, so it can
                    // clear its own children first; deleteRaw is forwarded unchanged.
                    DbFormControlMeasurePnt.DeleteRelatedDataFromDB(dbConnection, primarykey, deleteRaw);
                }
            }

            //標準フォーム定義
            list = TblBuildForm.GetPrimarykeyList(dbConnection, idString, true);
            if (list != null)
            {
                foreach (int primarykey in list)
                {
                    DbBuildForm.DeleteRelatedDataFromDB(dbConnection, primarykey, deleteRaw);
                }
            }

            // The section row is deleted only after its dependents.
            DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 断面順位累加距離をもとにして、データベースから検索
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="cumulativeDist"></param>
        /// <returns></returns>
        public static DbXSection SearchDbByCumulativeDist(DBConnection dbConnection, int xSectionsID, Distance cumulativeDist)
        {
            // Matches within 0.001 of the requested distance, with the lower bound inclusive and
            // the upper bound exclusive. For example, 120.5 gives the window from 120.499 up to
            // but not including 120.501. Both bounds are written into the SQL text with the f12
            // format string.
            string start = (cumulativeDist - 0.001).ToString("f12");
            string end = (cumulativeDist + 0.001).ToString("f12");
            
            string condtion = string.Format("{0} = {1} AND {2} >= {3} AND {2} < {4}",
                TblXSection.XSECTIONS_ID, xSectionsID.ToString(), TblXSection.CUMULATIVE_DIST, start, end);

            // The search runs unsorted, and the list (or null) is reduced to one DbXSection by
            // SqlTool.GetListHead. When several sections fall inside the window, which one comes
            // back depends on the order the query yields them.
            return SqlTool.GetListHead<DbXSection>(SearchDB(dbConnection, condtion, false));
        }

        /// <summary>
        /// 断面順位累加距離をもとにして、データベースから検索（範囲指定）
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="xSectionsID"></param>
        /// <param name="startCumulativeDist"></param>
        /// <param name="EndCumulativeDist"></param>
        /// <returns></returns>
        public static List<DbXSection> SearchDbByCumulativeDist(DBConnection dbConnection, int xSectionsID, Distance startCumulativeDist, Distance endCumulativeDist)
        {
            // The range is half-open: a section at exactly startCumulativeDist is included and one
            // at endCumulativeDist is not. Consecutive ranges such as 0 to 100 and 100 to 200
            // therefore never both return a section lying at 100.
            string condtion = string.Format("{0} = {1} AND {2} >= {3} AND {2} < {4}",
                 TblXSection.XSECTIONS_ID, xSectionsID.ToString(), TblXSection.CUMULATIVE_DIST, startCumulativeDist.ToString("f12"), endCumulativeDist.ToString("f12"));

            return SearchDB(dbConnection, condtion, false);
        }

        /// <summary>
        /// 指定した主キーをもとに断面リストをデータベースから取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="xSectionsID"></param>
        /// <returns></returns>
        public static List<DbXSection> GetXSectionListFromDB(DBConnection dbConnection, int xSectionsID)
        {
            // Asks the internal SearchDB for its sorted form, unlike the distance searches above,
            // which pass false.
            return SearchDB(dbConnection, SqlHelper.MakeID(TblXSection.XSECTIONS_ID, xSectionsID), true);
        }
        /// <summary>
        /// 断面数カウント
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="xSectionsID"></param>
        /// <returns></returns>
        public static int CountXSection(DBConnection dbConnection, int xSectionsID)
        {
            return TblXSection.Count(dbConnection, SqlHelper.MakeID(TblXSection.XSECTIONS_ID, xSectionsID));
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
        internal static List<DbXSection> SearchDB(DBConnection dbConnection, string searchCondition, bool sort = false)
        {
            List<DbXSection> dbXSectionList = null;
            // When sort is true, the CumulativeDist column name is passed as the third argument of
            // TblXSection.SearchDB; otherwise null is passed.
            List<TblXSection> tblXSectionList = TblXSection.SearchDB(dbConnection, searchCondition, sort ? TblXSection.CUMULATIVE_DIST : null);
            if (tblXSectionList != null)
            {
                // A null from the table layer is returned as null; otherwise each row becomes one
                // wrapper, in the order received.
                dbXSectionList = new List<DbXSection>(tblXSectionList.Count);
                foreach (TblXSection tblXSection in tblXSectionList)
                {
                    dbXSectionList.Add(new DbXSection(tblXSection));
                }
            }

            return dbXSectionList;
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
            TblXSection tblXSection = TblXSection.ReadFromDB(dbConnection, id);
            if (tblXSection != null)
            {
                // Replaces the wrapped row only when the read finds one; returning false leaves
                // the current values in place.
                tblXSectionField = tblXSection;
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
            tblXSectionField.AddToDB(dbConnection);
        }

        /// <summary>
        /// 自身を、データベースで更新する
        /// </summary>
        /// <param name="dbConnection"></param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            tblXSectionField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// 自身を、データベースから削除する
        /// </summary>
        /// <param name="dbConnection"></param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            tblXSectionField.DeleteFromDB(dbConnection);
        }

        /// <summary>
        /// 自身を、データベースから削除する。参照エラーは無視
        /// </summary>
        /// <param name="dbConnection"></param>
        public void DeleteFromDbIfNoRef(DBConnection dbConnection)
        {
            try
            {
                // Only SqlClient.SqlException is routed to SqlTool.CatchDeleteException, as in the
                // static DeleteFromDbIfNoRef.
                tblXSectionField.DeleteFromDB(dbConnection);
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                DBManager.SqlTool.CatchDeleteException(dbConnection, sqlException);
            }
        }

        /// <summary>
        /// この断面の属性が追加・直線部・曲線部のいずれかであるか
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public bool IsChangingSection(DBConnection dbConnection)
        {
            // Without a connection the method answers false at once instead of querying.
            if (dbConnection != null)
            {
                // The EXISTS query yields a row only if some BuildForm of this section has at
                // least one Attributes bit in common with the ChangingSection mask. It uses
                // this.XSectionID, so the instance must already hold the id of a stored section.
                string sql = string.Format("SELECT 1 WHERE EXISTS(SELECT * FROM {0} WHERE {1} = {2} AND ({3} & {4}) != 0)",
                   TblBuildForm.TABLE_NAME, TblBuildForm.XSECTION_ID, this.XSectionID, TblBuildForm.ATTRIBUTES,
                TblBuildForm.BuildFormAttribute.ChangingSection);

                // A non-null result from GetObject is taken to mean the query found a row, which
                // makes the answer true.
                return (TblBuildForm.GetObject(dbConnection, sql) != null);
            }

            return false;
        }
    }
};
