/*
 * Pairs one BuildForm table row with the BuildFormTemplate it refers to. The row's own columns can
 * be read and written, while the template's key, XSections link, number and name are read-only.
 * Key lookups read the form row first and then its template through the row's TemplateID, and
 * return nothing unless both exist. Condition searches build one SELECT that inner-joins the two
 * tables, orders by template ID and drops two columns when the database version is below 300;
 * readFunction turns each returned row into a template/form pair. Writes and deletes go straight
 * to the row, except DeleteRelatedDataFromDB, which clears rows keyed by the form's ID before the
 * form itself.
 */
using System.Collections.Generic;
using System;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Instances are either created blank for a new record or built by the lookups below, which
    /// always supply a template and a row read together.
    /// </summary>
    public class DbBuildForm
    {
        /// <summary>Attributes bit of a build form whose cross-section shape changes there (BuildFormAttributes.Change).</summary>
        public const int ATR_EDITED = (int)BuildFormAttributes.Change;

        /// <summary>Bits and masks of a build form's Attributes.</summary>
        public class BuildFormAttribute
        {
            /// <summary>Where a form starts, ends or changes in between: the bits the XML import sets.</summary>
            public const int ChangingSection = (int)(BuildFormAttributes.Start | BuildFormAttributes.End | BuildFormAttributes.Intermediate);
            /// <summary>Forms that the cross-section survey lists: those at a changing section.</summary>
            public const int SurveyMask = ChangingSection;
            /// <summary>A form that the drawings leave out; it takes the next free bit.</summary>
            public const int Hidden = 0x80;
        }

        /// <summary>
        /// Holds this form's own columns; every setter below writes into it, and the instance
        /// AddToDB, UpdateToDB and DeleteFromDB act on it.
        /// </summary>
        private TblBuildForm tblBuildFormField;
        /// <summary>
        /// TemplateID, XSectionsID, Number and Name are read from this template object, not from
        /// the row, so they agree with the row's stored foreign key only after the Template setter
        /// runs or after the pair is loaded together.
        /// </summary>
        private DbBuildFormTemplate dbTemplateField;

        /// <summary>
        /// Starts with a blank row and a blank template; the row's TemplateID is not set here, so
        /// assign Template before adding the form to the database.
        /// </summary>
        public DbBuildForm()
        {
            dbTemplateField = new DbBuildFormTemplate();
            tblBuildFormField = new TblBuildForm();
        }

        /// <summary>
        /// Keeps both passed objects by reference, so later changes through this wrapper go into
        /// those same objects.
        /// </summary>
        internal DbBuildForm(DbBuildFormTemplate dbTemplate, TblBuildForm tblBuildForm)
        {
            dbTemplateField = dbTemplate;
            tblBuildFormField = tblBuildForm;
        }

        /// <summary>
        /// BuildForm PrimaryKey
        /// </summary>
        public int BuildFormID
        {
            get
            {
                return tblBuildFormField.BuildFormID;
            }
            // The setter is internal, so code outside the assembly can only obtain a key through a
            // loaded row.
            internal set
            {
                tblBuildFormField.BuildFormID = value;
            }
        }

        /// <summary>
        /// XSection PrimaryKey
        /// </summary>
        public int XSectionID
        {
            get
            {
                return tblBuildFormField.XSectionID;
            }
            set
            {
                tblBuildFormField.XSectionID = value;
            }
        }

        /// <summary>
        /// ビルドフォーム テンプレート
        /// </summary>
        public DbBuildFormTemplate Template
        {
            get
            {
                return dbTemplateField;
            }
            set
            {
                dbTemplateField = value;
                // Keeps the row's foreign key in step with the template object; passing null
                // throws NullReferenceException here, after the field has already been replaced.
                tblBuildFormField.TemplateID = dbTemplateField.TemplateID; // 外部キー
            }
        }

        public int Attributes
        {
            get
            {
                return tblBuildFormField.Attributes;
            }
            set
            {
                tblBuildFormField.Attributes = value;
            }
        }

        public int Status
        {
            get
            {
                return tblBuildFormField.Status;
            }
            set
            {
                tblBuildFormField.Status = value;
            }
        }

        public int XSectTypeID
        {
            get
            {
                return tblBuildFormField.XSectTypeID;
            }
            set
            {
                tblBuildFormField.XSectTypeID = value;
            }
        }

        /// <summary>
        /// BuildFormTemplate PrimaryKey (read only)
        /// </summary>
        public int TemplateID
        {
            get 
            {
                return dbTemplateField.TemplateID;
            }
        }

        /// <summary>
        /// XSections PrimaryKey (read only)
        /// </summary>
        public int XSectionsID
        {
            get
            {
                return dbTemplateField.XSectionsID;
            }
        }

        /// <summary>
        /// 順序 (read only)
        /// </summary>
        public int Number
        {
            get
            {
                return dbTemplateField.Number;
            }
        }

        /// <summary>
        /// 名称 (read only)
        /// </summary>
        public string Name
        {
            get
            {
                return dbTemplateField.Name;
            }
        }
        /// <summary>
        /// DBへ登録する
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="list">登録情報が格納されているリスト</param>
        public static void AddToDB (DBConnection dbConnection, List <DbBuildForm> list )
        {
            // Collects the wrapped row objects themselves and inserts them all in one call to the
            // table layer; an empty list passes an empty row list through, and a null list throws
            // at list.Count.
            List<TblBuildForm> tblList = new List<TblBuildForm>(list.Count);

            foreach (DbBuildForm dbBuildForm in list)
            {
                tblList.Add(dbBuildForm.tblBuildFormField);
            }

            TblBuildForm.AddToDB(dbConnection, tblList);
        }

        /// <summary>
        /// DBから検索
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="id">検索条件ID</param>
        /// <returns>検索結果。該当なしの場合はnullを設定。</returns>
        public static DbBuildForm SearchDB(DBConnection dbConnection, int id)
        {
            DbBuildForm dbBuildForm = null;

            // A missing form row and a form whose template cannot be read both end with null
            // returned.
            TblBuildForm tblBuildForm = TblBuildForm.ReadFromDB (dbConnection, id);

            if (tblBuildForm != null)
            {
                DbBuildFormTemplate dbTemplate = DbBuildFormTemplate.SearchDB(dbConnection, tblBuildForm.TemplateID);

                if (dbTemplate != null)
                {
                    dbBuildForm = new DbBuildForm(dbTemplate, tblBuildForm);
                }
            }

            return dbBuildForm;
        }

        /// <summary>
        /// DBからTemplateIDで検索
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="templateID">検索条件ID（TemplateID）</param>
        /// <returns>検索結果。該当なしの場合はnullを設定。</returns>
        public static List<DbBuildForm> SearchDbByTemplate(DBConnection dbConnection, int templateID)
        {
            // The column is table-qualified because both joined tables carry a TemplateID column,
            // as the ON clause shows; without the prefix the condition would be ambiguous.
            return SearchDB(dbConnection, SqlHelper.MakeID(TblBuildForm.TableName + "." + TblBuildForm.FieldName_TemplateID, templateID));
        }

        /// <summary>
        /// DBからXSectionIDとTemplateIDで検索
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンク</param>
        /// <param name="xsectionID">検索条件ID（XSectionID）</param>
        /// <param name="templateID">検索条件ID（TemplateID）</param>
        /// <returns></returns>
        public static DbBuildForm SearchDbByTemplate(DBConnection dbConnection, int xsectionID, int templateID)
        {
            // XSectionID can stay unqualified, but TemplateID needs the table prefix because both
            // joined tables have that column.
            string searchCondition1 = SqlHelper.MakeID("XSectionID", xsectionID);
            string searchCondition2 = SqlHelper.MakeID(TblBuildForm.TableName + "." + TblBuildForm.FieldName_TemplateID, templateID);
            string searchCondition = SqlHelper.CommandLink(searchCondition1, searchCondition2, true);

            // The joined search yields a list; SqlTool.GetListHead turns it into the single form
            // that this overload returns.
            return SqlTool.GetListHead<DbBuildForm>(SearchDB(dbConnection, searchCondition));
        }

        /// <summary>
        /// 指定情報をDBから削除する。（データ記録装置版は使用禁止）
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="id">PrimaryKey</param>
        /// <returns>trueの時PrimaryKeyが存在した事を示す。</returns>
        public static bool DeleteFromDB(DBConnection dbConnection, int id)
        {
            // Removes only the form row; rows in other tables that hold this BuildFormID are left
            // in place, unlike DeleteRelatedDataFromDB.
            return TblBuildForm.DeleteFromDB(dbConnection, id);
        }

        /// <summary>
        /// 指定PrimaryKeyの情報を構成するDB情報を削除する。（データ記録装置版は使用禁止）
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="id">PrimaryKey</param>
        /// <param name="deleteRaw">trueの時rawdataが削除される</param>
        /// <returns>trueの時PrimaryKeyが存在した事を示す。</returns>
        public static object DeleteRelatedDataFromDB(DBConnection dbConnection, int id, bool deleteRaw)
        {
            // Dependent rows are cleared first, in this order: target points, then targets, then
            // composed points together with their own related data; the form row is deleted last.
            // A null key list skips that table.
            List<int> primarykeys = TblFormCtrlTargetPnt.GetPrimarykeyList(dbConnection, "BuildFormID = " + id, true);

            if (primarykeys != null)
            {
                foreach (int pri in primarykeys)
                {
                    TblFormCtrlTargetPnt.DeleteFromDB(dbConnection, pri);
                }
            }

            primarykeys = TblFormCtrlTarget.GetPrimarykeyList(dbConnection, "BuildFormID = " + id, true);

            if (primarykeys != null)
            {
                foreach (int pri in primarykeys)
                {
                    DbFormCtrlTarget.DeleteFromDB(dbConnection, pri);
                }
            }

            primarykeys = TblComposedPnt.GetPrimarykeyList(dbConnection, "BuildFormID = " + id, true);

            if (primarykeys != null)
            {
                foreach (int pri in primarykeys)
                {
                    DbComposedPnt.DeleteRelatedDataFromDB(dbConnection, pri, deleteRaw);
                }
            }

            // The bool from DeleteFromDB comes back boxed as an object and is true when the form's
            // key existed.
            return DeleteFromDB(dbConnection, id);
        }


        /// <summary>
        /// DBからリスト情報として取得する。
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="xsectionID">XSectionのPK</param>
        /// <returns>リスト情報</returns>
        public static List<DbBuildForm> GetBuildFormListFromDB(DBConnection dbConnection, int xsectionID)
        {
            // Matches forms by their own XSectionID; the result is null when no form matches,
            // because readFunction creates the list only when it reads the first row.
            return SearchDB(dbConnection, SqlHelper.MakeID("XSectionID", xsectionID));
        }

        /// <summary>
        /// DBからリスト情報として取得する。
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="xsectionID">XSectionのPK</param>
        /// <returns>リスト情報</returns>
        public static List<DbBuildForm> GetBuildFormListFromDB(DBConnection dbConnection, int xsectionID, int xsectTypeID)
        {
            // The XSectTypeID condition is linked to the XSectionID condition, so only forms of
            // the given cross-section type come back.
            string searchCondition1 = SqlHelper.MakeID("XSectionID", xsectionID);
            string searchCondition2 = SqlHelper.MakeID(TblBuildForm.FieldName_XSectTypeID, xsectTypeID);
            string searchCondition = SqlHelper.CommandLink (searchCondition1, searchCondition2, true);

            return SearchDB(dbConnection, searchCondition);
        }

        /// <summary>
        /// DBから指定したXSectionsの全てのビルドフォームを取得する
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="xsectionsID">取得したいビルドフォームのあるXSectionsのPK</param>
        /// <returns>ビルドフォームリスト</returns>
        public static List<DbBuildForm> GetBuildFormAllListFromDB(DBConnection dbConnection, int xsectionsID)
        {
            // XSectionsID is a column of the template table in this join, so the filter selects
            // forms through the XSections that their template belongs to.
            return DbBuildForm.SearchDB(dbConnection, SqlHelper.MakeID("XSectionsID", xsectionsID));
        }

        /// <summary>BuildFormIDの比較</summary>
        public static int CompareBuildFormID(DbBuildForm lhs, DbBuildForm rhs)
        {
            // Gives a negative value when lhs has the smaller key, zero when the keys are equal
            // and a positive value otherwise; e.g. 3 and 7 give -4.
            return lhs.BuildFormID - rhs.BuildFormID;
        }

        /// <summary>
        /// Orders by TemplateID and breaks ties by BuildFormID; e.g. two forms on template 2 with
        /// keys 9 and 4 give 9 - 4 = 5, which places form 4 first.
        /// </summary>
        public static int CompareTemplateID(DbBuildForm lhs, DbBuildForm rhs)
        {
            int res = lhs.TemplateID - rhs.TemplateID;

            if (res == 0)
                res = lhs.BuildFormID - rhs.BuildFormID;

            return res;
        }

        /// <summary>
        /// DBから検索。
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="searchCondition">検索条件</param>
        /// <returns>検索結果。</returns>
        internal static List<DbBuildForm> SearchDB(DBConnection dbConnection, string searchCondition)
        {
            // The condition is pasted into the WHERE clause as given, so callers build it with
            // SqlHelper; a null condition selects every joined row.
            string sqlCommand = GetSqlCommand(dbConnection, searchCondition);

            // Stays null unless readFunction is called for at least one row, so an empty result is
            // null rather than an empty list.
            List<DbBuildForm> retList = null;

            // データベースの読み込み
            TblBuildForm.ReadFromDB<List<DbBuildForm>>(dbConnection, sqlCommand, readFunction, ref retList);

            return retList;
        }

        /// <summary>
        /// Fills both a template and a form from the same reader row, which works because the
        /// SELECT returns columns of both tables. The list is created on the first call and reused
        /// on later calls.
        /// </summary>
        private static void readFunction(System.Data.Common.DbDataReader reader, ref List<DbBuildForm> list)
        {
            TblBuildFormTemplate tblTemplate = new TblBuildFormTemplate();
            tblTemplate.OnReadFromDB(reader);

            TblBuildForm tblBuildForm = new TblBuildForm();
            tblBuildForm.OnReadFromDB(reader);

            // リストアップ処理
            if (list == null)
                list = new List<DbBuildForm>();
            list.Add(new DbBuildForm(new DbBuildFormTemplate(tblTemplate), tblBuildForm));
        }

        /// <summary>
        /// SQLコマンド生成
        /// </summary>
        private static string GetSqlCommand(DBConnection dbConnection, string searchCondition)
        {
            // A null condition means the query has no WHERE clause.
            if (searchCondition == null)
            {
                // 全検索
                if (dbConnection.GetDatabaseVersion() < 300)
                {
                    // Below version 300 the Status and XSectTypeID columns are left out, giving
                    // seven columns instead of nine.
                    return
                        "SELECT " +
                            TblBuildForm.TableName + "." + TblBuildForm.FieldName_BuildFormID + ", " +
                            TblBuildForm.TableName + "." + TblBuildForm.FieldName_XSectionID + ", " +
                            TblBuildForm.TableName + "." + TblBuildForm.FieldName_Attributes + ", " +
                            TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_TemplateID + ", " +
                            TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_XSectionsID + ", " +
                            TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_Number + ", " +
                            TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_Name +
                        " FROM " +
                            TblBuildForm.TableName + " INNER JOIN " + TblBuildFormTemplate.TableName +
                        " ON " +
                            TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_TemplateID + " = " +
                            TblBuildForm.TableName + "." + TblBuildForm.FieldName_TemplateID +
                        " ORDER BY " +
                            TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_TemplateID;
                }

                // From version 300 onward the query keeps the same join and ordering, with Status
                // and XSectTypeID added after Attributes.
                return
                  "SELECT " +
                      TblBuildForm.TableName + "." + TblBuildForm.FieldName_BuildFormID + ", " +
                      TblBuildForm.TableName + "." + TblBuildForm.FieldName_XSectionID + ", " +
                      TblBuildForm.TableName + "." + TblBuildForm.FieldName_Attributes + ", " +
                      TblBuildForm.TableName + "." + TblBuildForm.FieldName_Status + ", " +
                      TblBuildForm.TableName + "." + TblBuildForm.FieldName_XSectTypeID + ", " +
                      TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_TemplateID + ", " +
                      TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_XSectionsID + ", " +
                      TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_Number + ", " +
                      TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_Name +
                  " FROM " +
                      TblBuildForm.TableName + " INNER JOIN " + TblBuildFormTemplate.TableName +
                  " ON " +
                      TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_TemplateID + " = " +
                      TblBuildForm.TableName + "." + TblBuildForm.FieldName_TemplateID +
                  " ORDER BY " +
                      TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_TemplateID;
            }
            else
            {
                // 条件検索
                if (dbConnection.GetDatabaseVersion() < 300)
                {
                    // Uses the same pre-300 column list as the full search, with the caller's
                    // condition placed between the join and the ORDER BY.
                    return
                         "SELECT " +
                            TblBuildForm.TableName + "." + TblBuildForm.FieldName_BuildFormID + ", " +
                            TblBuildForm.TableName + "." + TblBuildForm.FieldName_XSectionID + ", " +
                            TblBuildForm.TableName + "." + TblBuildForm.FieldName_Attributes + ", " +
                            TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_TemplateID + ", " +
                            TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_XSectionsID + ", " +
                            TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_Number + ", " +
                            TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_Name +
                        " FROM " +
                            TblBuildForm.TableName + " INNER JOIN " + TblBuildFormTemplate.TableName +
                        " ON " +
                            TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_TemplateID + " = " +
                            TblBuildForm.TableName + "." + TblBuildForm.FieldName_TemplateID +
                        " WHERE " +
                            searchCondition +
                        " ORDER BY " +
                            TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_TemplateID;
                }
                // Results are ordered by TemplateID, so the forms of one template come out next to
                // each other.
                return
                 "SELECT " +
                    TblBuildForm.TableName + "." + TblBuildForm.FieldName_BuildFormID + ", " +
                    TblBuildForm.TableName + "." + TblBuildForm.FieldName_XSectionID + ", " +
                    TblBuildForm.TableName + "." + TblBuildForm.FieldName_Attributes + ", " +
                    TblBuildForm.TableName + "." + TblBuildForm.FieldName_Status + ", " +
                    TblBuildForm.TableName + "." + TblBuildForm.FieldName_XSectTypeID + ", " +
                    TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_TemplateID + ", " +
                    TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_XSectionsID + ", " +
                    TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_Number + ", " +
                    TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_Name +
                " FROM " +
                    TblBuildForm.TableName + " INNER JOIN " + TblBuildFormTemplate.TableName +
                " ON " +
                    TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_TemplateID + " = " +
                    TblBuildForm.TableName + "." + TblBuildForm.FieldName_TemplateID +
                " WHERE " +
                    searchCondition +
                " ORDER BY " +
                    TblBuildFormTemplate.TableName + "." + TblBuildFormTemplate.FieldName_TemplateID;
            }
        }

        /// <summary>
        /// DBから読み込む
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        /// <param name="id">PrimaryKey</param>
        /// <returns>trueの時PrimaryKeyが存在した事を示す。</returns>
        public bool ReadFromDB(DBConnection dbConnection, int id)
        {
            // Unlike the static SearchDB, this fills the current instance. Both fields are
            // replaced together only when the row and its template are both found, so on false the
            // instance keeps its previous data.
            TblBuildForm tblBuildForm = TblBuildForm.ReadFromDB(dbConnection, id);

            if (tblBuildForm != null)
            {
                DbBuildFormTemplate dbTemplate = DbBuildFormTemplate.SearchDB(dbConnection, tblBuildForm.TemplateID);

                if (dbTemplate != null)
                {
                    dbTemplateField = dbTemplate;
                    tblBuildFormField = tblBuildForm;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// DBへ登録する
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        public void AddToDB(DBConnection dbConnection)
        {
            // Inserts only the form row; the template object is not written, so a new template is
            // added separately through DbBuildFormTemplate.
            tblBuildFormField.AddToDB(dbConnection);
        }

        /// <summary>
        /// DBへ更新する。
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        public void UpdateToDB(DBConnection dbConnection)
        {
            // Writes only the row's columns; changes made to the template object are not saved by
            // this call.
            tblBuildFormField.UpdateToDB(dbConnection);
        }

        /// <summary>
        /// DBから削除する。（データ記録装置版は使用禁止）
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        public void DeleteFromDB(DBConnection dbConnection)
        {
            // Deletes the wrapped row without touching the rows that depend on it.
            tblBuildFormField.DeleteFromDB(dbConnection);
        }

        /// <summary>
        /// ビルドフォームの属性から「断面形状が編集された」フラグを調べる
        /// </summary>
        /// <param name="dbConnection">DBコネクションインスタンス</param>
        public bool CheckAttributesXSectChg(DBConnection dbConnection)
        {
            // Tests the bit with value 16 in Attributes; e.g. 0x13 & 16 = 16 gives true, and 0x0F
            // & 16 = 0 gives false.
            if ((Attributes & 16) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
