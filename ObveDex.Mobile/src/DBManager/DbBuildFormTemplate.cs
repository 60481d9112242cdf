/*
 * Wraps one BuildFormTemplate row, exposing its key, XSections link, order number and name, and
 * passes reads, writes and deletes to the table layer. A template added on its own gets its Number
 * from the database: one more than the largest Number already used for the same XSections.
 * Deletion comes in three forms. A plain delete removes the row, a second form hands any
 * SqlException to SqlTool.CatchDeleteException, and a cascade first removes every build form and
 * template point under the template and then the template itself. IsFill classifies a template by
 * a character in its name.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// BuildFormTemplateテーブル情報をまとめたクラス
    /// </summary>
    public class DbBuildFormTemplate
    {
        /// <summary>
        /// Every property reads from this row; ReadFromDB swaps it for a freshly read row.
        /// </summary>
        private TblBuildFormTemplate tblBuildFormTemplateField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DbBuildFormTemplate()
        {
            // Creates a blank row for a new template; AddToDB fills in its Number.
            tblBuildFormTemplateField = new TblBuildFormTemplate();
        }

        /// <summary>
        /// 内部用コンストラクタ
        /// </summary>
        /// <param name="tblBuildFormTemplate">テーブルクラス BuildFormテンプレート</param>
        internal DbBuildFormTemplate(TblBuildFormTemplate tblBuildFormTemplate)
        {
            // Stores the passed row without copying it, so changes made through this wrapper go
            // into that same row object.
            tblBuildFormTemplateField = tblBuildFormTemplate; 
        }

        /// <summary>
        /// ビルドフォームテンプレート PrimaryKey (read only)
        /// </summary>
        public int TemplateID
        {
            get
            {
                return tblBuildFormTemplateField.TemplateID; // ビルドフォームテンプレートのPrimaryKey
            }
        }

        /// <summary>
        /// XSections PrimaryKey
        /// </summary>
        public int XSectionsID
        {
            get
            {
                return tblBuildFormTemplateField.XSectionsID; // XSectionsのPrimaryKey
            }
            set
            {
                tblBuildFormTemplateField.XSectionsID = value;
            }
        }

        /// <summary>
        /// 順序 (read only)
        /// </summary>
        public int Number
        {
            get
            {
                return tblBuildFormTemplateField.Number;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get
            {
                return tblBuildFormTemplateField.Name;
            }
            set
            {
                tblBuildFormTemplateField.Name = value;
            }
        }

        /// <summary>
        /// DBへ登録する（ここにはDBアップデートがないのでAddToDBは一回しか実行不可能）
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="list">登録情報が格納されているリスト</param>
        public static void AddToDB(DBConnection dbConnection, List<DbBuildFormTemplate> list)
        {
            // Inserts the rows as they are in one call; unlike the instance AddToDB, no Number is
            // computed, so each row keeps the Number it already holds.
            List<TblBuildFormTemplate> tblList = new List<TblBuildFormTemplate>(list.Count);

            foreach (DbBuildFormTemplate dbTemplate in list)
            {
                tblList.Add (dbTemplate.tblBuildFormTemplateField);
            }

            TblBuildFormTemplate.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// DBから検索
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="id">検索条件ID</param>
        /// <returns>検索結果。該当なしの場合はnullを設定。</returns>
        public static DbBuildFormTemplate SearchDB (DBConnection dbConnection, int id)
        {
            DbBuildFormTemplate dbTemplate = null;

            // The result is null when no template has this key.
            TblBuildFormTemplate tblTemplate = TblBuildFormTemplate.ReadFromDB(dbConnection, id);

            if (tblTemplate != null)
            {
                dbTemplate = new DbBuildFormTemplate(tblTemplate);
            }

            return dbTemplate;
        }

        /// <summary>
        /// DBから検索。
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>検索結果。</returns>
        internal static List<DbBuildFormTemplate> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            // Remains null when the table layer returns null; otherwise each row is wrapped, in
            // the order returned.
            List<DbBuildFormTemplate> list = null;

            List<TblBuildFormTemplate> tblList = TblBuildFormTemplate.SearchDB(dbConnection, searchCondition, null);

            if (tblList != null)
            {
                list = new List<DbBuildFormTemplate>(tblList.Count);

                foreach ( TblBuildFormTemplate tblTemplate in tblList )
                {
                    list.Add(new DbBuildFormTemplate(tblTemplate));
                }
            }

            return list;
        }

        /// <summary>
        /// 指定情報をDBから削除する。
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="id">PrimaryKey</param>
        public static void DeleteFromDB(DBConnection dbConnection, int id)
        {
            TblBuildFormTemplate.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 指定情報をDBから削除する。
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="id">PrimaryKey</param>
        /// <returns>データベース例外（参照あり場合）</returns>
        public static void DeleteFromDbIfNoRef(DBConnection dbConnection, int id)
        {
            // Only SqlException is caught, and it is handed to SqlTool.CatchDeleteException
            // together with the connection; any other exception type propagates.
            try
            {
                TblBuildFormTemplate.DeleteFromDB(dbConnection, id);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                SqlTool.CatchDeleteException(dbConnection, e);
            }
        }

        /// <summary>
        /// 指定PrimaryKeyの情報を構成するDB情報を削除する。
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="id">PrimaryKey</param>
        /// <param name="deleteRaw">trueの時rawdataが削除される</param>
        public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id, bool deleteRaw)
        {
            // Each build form on this template is removed with its own dependent data, then each
            // template point with its own, and only then the template row. A null key list skips
            // that step.
            List<int> primarykeys = TblBuildForm.GetPrimarykeyList(dbConnection, "TemplateID = " + id, true);

            if (primarykeys != null)
            {
                foreach (int pri in primarykeys)
                {
                    DbBuildForm.DeleteRelatedDataFromDB(dbConnection, pri, deleteRaw);
                }
            }

            primarykeys =TblTemplatePnt.GetPrimarykeyList(dbConnection, "TemplateID = " + id, true);

            if (primarykeys != null)
            {
                foreach (int pri in primarykeys)
                {
                    DbTemplatePnt.DeleteRelatedDataFromDB(dbConnection, pri, deleteRaw);
                }
            }

            DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// DBからリスト情報として取得する。
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="xSectionsID">XSectionsのPK</param>
        /// <returns>リスト情報</returns>
        public static List<DbBuildFormTemplate> GetBuildFormTemplateListFromDB(DBConnection dbConnection, int xSectionsID)
        {
            // Filters on the template's XSectionsID column.
            return SearchDB (dbConnection, SqlHelper.MakeID (TblBuildFormTemplate.FieldName_XSectionsID, xSectionsID));
        }

        /// <summary>
        /// DBから読み込む
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="id">PrimaryKey</param>
        /// <returns>trueの時PrimaryKeyが存在した事を示す。</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            // The instance changes only when a row is found; on false it keeps its previous row.
            TblBuildFormTemplate tblTemplate = TblBuildFormTemplate.ReadFromDB(dbConnection, id);

            if (tblTemplate != null)
            {
                tblBuildFormTemplateField = tblTemplate;

                return true;
            }
            return false;
        }

        /// <summary>
        /// DBへ登録する
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        public void AddToDB(DBConnection dbConnection)
        {
            //登録したいテンプレートのNumber番号は、
            //同じXSectionsですでに登録してあるもののうちの最大数を調べてから
            //「最大数+1」を設定する
            string commandText = String.Format("SELECT MAX({0}) FROM {1} WHERE {2} = {3}", TblBuildFormTemplate.FieldName_Number, TblBuildFormTemplate.TableName, TblBuildFormTemplate.FieldName_XSectionsID, XSectionsID);

            // Fetches the largest Number among templates already stored with this XSectionsID;
            // e.g. stored numbers 1, 2 and 5 give 5, so the new template gets 6.
            object obj = TblBuildFormTemplate.GetObject(dbConnection, commandText);

            int number;

            if (obj != null)
            {
                number = Convert.ToInt32(obj) + 1;
            }
            else
            {
                // まだ登録したものが存在しないのであれば1を返す
                number = 1;
            }

            // 決定したNumberをセットする
            tblBuildFormTemplateField.Number = number;

            // データベースに追加する
            tblBuildFormTemplateField.AddToDB(dbConnection);
        }

        /// <summary>
        /// DBへ更新する。
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            // Writes the row as it stands; Number is not recomputed, so it keeps the value from
            // AddToDB or from the database.
            tblBuildFormTemplateField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// DBから削除する。
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <returns>データベース例外（参照あり場合）</returns>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            tblBuildFormTemplateField.DeleteFromDB(dbConnection);
        }

        /// <summary>
        /// Applies the same SqlException handling as the static DeleteFromDbIfNoRef, but to the
        /// wrapped row.
        /// </summary>
        public void DeleteFromDbIfNoRef(DBConnection dbConnection)
        {
            try
            {   
                tblBuildFormTemplateField.DeleteFromDB(dbConnection);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                SqlTool.CatchDeleteException(dbConnection, e);
            }
        }

        /// <summary>
        /// 盛土を示すテンプレート(名前に"盛"が入っているもの)かどうかを判定する
        /// </summary>
        /// <returns>判定結果 
        /// true : 盛土系テンプレート
        /// false: それ以外のテンプレート</returns>
        public bool IsFill()
        {
            // Checks whether the character 盛 occurs anywhere in the name; a null Name throws
            // NullReferenceException before any result is produced.
            if (tblBuildFormTemplateField.Name.Contains ("盛"))
            {
                return true;
            }

            return false;
        }
    }
}
