/*
 * Reads a joined list of sections, their build forms and those forms' templates for one section
 * group. Only forms whose Attributes share a bit with TblBuildForm's SurveyMask are kept. Each
 * public GetList first builds a full query with a nested join and passes it to a GetCommandText
 * helper. On a connection of type SQLight, that helper discards the query and assembles the same
 * columns from SelectCommandCommon plus a GetOptionCommand tail, using a differently grouped join.
 * The final text goes to SearchDB, which runs it through BaseTables.ReadFromDB and turns each row
 * handed to readFunction into a read-only DbXSectionFormData.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Data.Common;
using ObveDex.Mobile.DBManager.Tables;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// 標準フォームに必要な断面情報の取得
    /// </summary>
    public class DbXSectionFormData
    {
        /// <summary>
        /// TblXSectionFormDataを受け取るコンストラクタ
        /// </summary>
        /// <param name="tblXSectionFormData"></param>
        internal DbXSectionFormData(TblXSectionFormData tblXSectionFormData)
        {
            // Wraps a row already filled by readFunction.
            this.tblXSectionFormDataField = tblXSectionFormData;
        }

        /// <summary>
        /// DbXSectionFormDataの初期化
        /// </summary>
        public DbXSectionFormData()
        {
            // The properties have no setters, so an instance made here only ever shows the values
            // a new TblXSectionFormData starts with.
            this.tblXSectionFormDataField = new TblXSectionFormData();
        }
        private TblXSectionFormData tblXSectionFormDataField;

        #region プロパティ
        /// <summary>
        /// 断面ID
        /// </summary>
        public int XSectionID { get { return tblXSectionFormDataField.XSectionID; } }
        /// <summary>
        /// 断面累加距離
        /// </summary>
        public Distance CumulativeDist { get { return tblXSectionFormDataField.CumulativeDist; } }
        /// <summary>
        /// フォームID
        /// </summary>
        public int BuildFormID { get { return tblXSectionFormDataField.BuildFormID; } }
        /// <summary>
        /// フォーム属性
        /// </summary>
        public int BuildFormAttributes { get { return tblXSectionFormDataField.BuildFormAttributes; } }
        /// <summary>
        /// 断面属性(直線部、曲線部)
        /// </summary>
        public int XSectTypeID { get { return tblXSectionFormDataField.XSectTypeID; } }
        /// <summary>
        /// フォームテンプレートID
        /// </summary>
        public int TemplateID { get { return tblXSectionFormDataField.TemplateID; } }
        /// <summary>
        /// フォームテンプレート名
        /// </summary>
        public string TemplateName { get { return tblXSectionFormDataField.TemplateName; } }

        #endregion

        /// <summary>
        /// 作成済みフォームリストを取得。 並び順で指定したものを基準とする
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="xSectionsID"></param>
        /// <param name="orderByTemplateID">trueのとき、並び順は TemplateID > CumulativeDist でソートする</param>
        /// <returns></returns>
        public static List<DbXSectionFormData> GetList(DBConnection dbConnection, int xSectionsID, bool orderByTemplateID)
        {
            string cmdText = string.Empty;

            // The two query texts differ only in ORDER BY. With true, every form of template 1 is
            // listed by distance before any form of template 2; with false, rows are listed by
            // distance, with TemplateID ordering forms that share a distance.
            if (orderByTemplateID)
            {
                cmdText = "SELECT XSection.XSectionID, XSection.CumulativeDist, " +
                            "BuildForm.BuildFormID, BuildForm.Attributes, " +
                            "BuildForm.XSectTypeID, BuildFormTemplate.TemplateID, BuildFormTemplate.Name " +
                            "FROM XSection INNER JOIN (BuildForm INNER JOIN BuildFormTemplate ON BuildFormTemplate.TemplateID = BuildForm.TemplateID) " +
                            "ON BuildForm.XSectionID = XSection.XSectionID AND (BuildForm.Attributes & " +
                            ObveDex.Mobile.DBManager.Tables.TblBuildForm.BuildFormAttribute.SurveyMask.ToString() + ") != 0 " +
                            "WHERE XSection.XSectionsID = " + xSectionsID.ToString() + " " +
                            "ORDER BY BuildFormTemplate.TemplateID, XSection.CumulativeDist";

            }
            else
            {
                cmdText = "SELECT XSection.XSectionID, XSection.CumulativeDist, " +
                            "BuildForm.BuildFormID, BuildForm.Attributes, " +
                            "BuildForm.XSectTypeID, BuildFormTemplate.TemplateID, BuildFormTemplate.Name " +
                            "FROM XSection INNER JOIN (BuildForm INNER JOIN BuildFormTemplate ON BuildFormTemplate.TemplateID = BuildForm.TemplateID) " +
                            "ON BuildForm.XSectionID = XSection.XSectionID AND (BuildForm.Attributes & " +
                            ObveDex.Mobile.DBManager.Tables.TblBuildForm.BuildFormAttribute.SurveyMask.ToString() + ") != 0 " +
                            "WHERE XSection.XSectionsID = " + xSectionsID.ToString() + " " +
                            "ORDER BY XSection.CumulativeDist, BuildFormTemplate.TemplateID";
            }
            // For SQLight the text just built is replaced entirely. Any change to the query above
            // must therefore be repeated in SelectCommandCommon and GetOptionCommand, or the two
            // database types will return different rows.
            cmdText = GetCommandText1(dbConnection, cmdText, xSectionsID, orderByTemplateID);

            return SearchDB(dbConnection, cmdText);
        }

        private static string GetCommandText1(DBConnection dbConnection, string commandText, int xSectionsID, bool orderByTemplateID)
        {
            // dbConnection is dereferenced here, so a null connection throws before any query
            // runs.
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                return SelectCommandCommon +
                        GetOptionCommand(xSectionsID, orderByTemplateID);
            }
            else
            {
                return commandText;
            }
        }

        /// <summary>
        /// 作成済みフォームリストを取得。 並び順で指定したものを基準とする
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="xSectionsID"></param>
        /// <param name="xSectTypeID"></param>
        /// <param name="orderByTemplateID">trueのとき、並び順は TemplateID > CumulativeDist でソートする</param>
        /// <returns></returns>
        public static List<DbXSectionFormData> GetList(DBConnection dbConnection, int xSectionsID, int xSectTypeID, bool orderByTemplateID)
        {
            string cmdText = string.Empty;

            // Same as the other overload, except that an extra ON condition keeps only forms whose
            // XSectTypeID equals xSectTypeID.
            if (orderByTemplateID)
            {
                cmdText = "SELECT XSection.XSectionID, XSection.CumulativeDist, " +
                            "BuildForm.BuildFormID, BuildForm.Attributes, " +
                            "BuildForm.XSectTypeID, BuildFormTemplate.TemplateID, BuildFormTemplate.Name " +
                            "FROM XSection INNER JOIN (BuildForm INNER JOIN BuildFormTemplate ON BuildFormTemplate.TemplateID = BuildForm.TemplateID) " +
                            "ON BuildForm.XSectionID = XSection.XSectionID AND (BuildForm.XSectTypeID = " + xSectTypeID.ToString() + ") AND (BuildForm.Attributes & " +
                            ObveDex.Mobile.DBManager.Tables.TblBuildForm.BuildFormAttribute.SurveyMask.ToString() + ") != 0 " +
                            "WHERE XSection.XSectionsID = " + xSectionsID.ToString() + " " +
                            "ORDER BY BuildFormTemplate.TemplateID, XSection.CumulativeDist";

            }
            else
            {
                cmdText = "SELECT XSection.XSectionID, XSection.CumulativeDist, " +
                            "BuildForm.BuildFormID, BuildForm.Attributes, " +
                            "BuildForm.XSectTypeID, BuildFormTemplate.TemplateID, BuildFormTemplate.Name " +
                            "FROM XSection INNER JOIN (BuildForm INNER JOIN BuildFormTemplate ON BuildFormTemplate.TemplateID = BuildForm.TemplateID) " +
                            "ON BuildForm.XSectionID = XSection.XSectionID AND (BuildForm.XSectTypeID = " + xSectTypeID.ToString() + ") AND (BuildForm.Attributes & " +
                            ObveDex.Mobile.DBManager.Tables.TblBuildForm.BuildFormAttribute.SurveyMask.ToString() + ") != 0 " +
                            "WHERE XSection.XSectionsID = " + xSectionsID.ToString() + " " +
                            "ORDER BY XSection.CumulativeDist, BuildFormTemplate.TemplateID";
            }

            // On SQLight this text is also replaced wholesale, here by the three-argument
            // GetOptionCommand.
            cmdText = GetCommandText2(dbConnection, cmdText, xSectionsID, xSectTypeID, orderByTemplateID);

            return SearchDB(dbConnection, cmdText);
        }

        private static string GetCommandText2(DBConnection dbConnection, string commandText, int xSectionsID, int xSectTypeID, bool orderByTemplateID)
        {
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                return SelectCommandCommon + GetOptionCommand(xSectionsID, xSectTypeID, orderByTemplateID);
            }
            else
            {
                return commandText;
            }
        }


        /// <summary>
        /// 作成済みフォームの「テンプレート名＞測点」順のリストを取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="xSectionsID"></param>
        /// <returns></returns>
        public static List<DbXSectionFormData> GetList(DBConnection dbConnection, int xSectionsID)
        {
            // Only one ordering is offered here: template name first, then distance, with
            // TemplateID last as a tie-breaker between templates that share a name.
            string cmdText = "SELECT XSection.XSectionID, XSection.CumulativeDist, " +
                "BuildForm.BuildFormID, BuildForm.Attributes, " +
                "BuildForm.XSectTypeID, BuildFormTemplate.TemplateID, BuildFormTemplate.Name " +
                "FROM XSection INNER JOIN (BuildForm INNER JOIN BuildFormTemplate ON BuildFormTemplate.TemplateID = BuildForm.TemplateID) " +
                "ON BuildForm.XSectionID = XSection.XSectionID AND (BuildForm.Attributes & " +
                ObveDex.Mobile.DBManager.Tables.TblBuildForm.BuildFormAttribute.SurveyMask.ToString() + ") != 0 " +
                "WHERE XSection.XSectionsID = " + xSectionsID.ToString() + " " +
                "ORDER BY BuildFormTemplate.Name, XSection.CumulativeDist, BuildFormTemplate.TemplateID";

            cmdText = GetCommandText3(dbConnection, cmdText, xSectionsID);

            return SearchDB(dbConnection, cmdText);
        }

        private static string GetCommandText3(DBConnection dbConnection, string commandText, int xSectionsID)
        {
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                // GetOptionCommand(int) repeats this ORDER BY, so SQLight results come back in the
                // same order as the full query.
                return SelectCommandCommon + GetOptionCommand(xSectionsID);
            }
            else
            {
                return commandText;
            }
        }

        private static string GetOptionCommand(int xSectionsID)
        {
            string format = "AND (BuildForm.Attributes & {0}) != 0 WHERE XSection.XSectionsID = {1} ORDER BY {2}";
            // This must match the ORDER BY of the full query in the single-argument GetList.
            string command = "BuildFormTemplate.Name, XSection.CumulativeDist, BuildFormTemplate.TemplateID";

            return
                string.Format(format,
                    TblBuildForm.BuildFormAttribute.SurveyMask.ToString(),
                    xSectionsID.ToString(),
                    command);
        }

        /// <summary>
        /// The column list and its order must stay identical to the full queries, because
        /// readFunction parses every result the same way. The join here pairs XSection with
        /// BuildForm first, and the GetOptionCommand tail begins with AND, so its conditions land
        /// in the ON clause of the BuildFormTemplate join.
        /// </summary>
        private static string SelectCommandCommon
        {
            get
            {
                string line1 = "SELECT XSection.XSectionID, XSection.CumulativeDist, " +
                            "BuildForm.BuildFormID, BuildForm.Attributes, " +
                            "BuildForm.XSectTypeID, BuildFormTemplate.TemplateID, BuildFormTemplate.Name ";
                string line2 = "FROM (XSection INNER JOIN BuildForm ON BuildForm.XSectionID = XSection.XSectionID) ";
                string line3 = "INNER JOIN BuildFormTemplate ON BuildFormTemplate.TemplateID = BuildForm.TemplateID ";

                return line1 + line2 + line3;
            }
        }

        private static string GetOptionCommand(int xSectionsID, bool orderByTemplateID)
        {
            string format = "AND (BuildForm.Attributes & {0}) != 0 WHERE XSection.XSectionsID = {1} ORDER BY {2}";

            return string.Format(format,
                TblBuildForm.BuildFormAttribute.SurveyMask.ToString(),
                xSectionsID.ToString(),
                GetOrderCommand(orderByTemplateID));
        }

        private static string GetOptionCommand(int xSectionsID, int xSectTypeID, bool orderByTemplateID)
        {
            // The same tail as the two-argument overload plus the XSectTypeID condition. For
            // xSectTypeID 2 and group 7 it begins "AND (BuildForm.XSectTypeID = 2) AND
            // (BuildForm.Attributes & ..." and ends with "WHERE XSection.XSectionsID = 7 ORDER BY
            // ...".
            string format = "AND (BuildForm.XSectTypeID = {0}) AND (BuildForm.Attributes & {1}) != 0 WHERE XSection.XSectionsID = {2} ORDER BY {3}";

            return string.Format(format,
                    xSectTypeID.ToString(),
                    TblBuildForm.BuildFormAttribute.SurveyMask.ToString(),
                    xSectionsID.ToString(),
                    GetOrderCommand(orderByTemplateID));
        }

        private static string GetOrderCommand(bool orderByTemplateID)
        {
            // Shared by both SQLight tails, so they order exactly as the full queries do for the
            // same flag.
            return orderByTemplateID ? "BuildFormTemplate.TemplateID, XSection.CumulativeDist" : "XSection.CumulativeDist, BuildFormTemplate.TemplateID";
        }

        private static List<DbXSectionFormData> SearchDB(DBConnection dbConnection, string commandText)
        {
            List<DbXSectionFormData> list = null;
            // The list starts as null and is created only inside readFunction; this method adds no
            // empty list of its own before returning it.
            BaseTables.ReadFromDB<List<DbXSectionFormData>>(dbConnection, commandText, readFunction, ref list);

            return list;
        }
        
        private static void readFunction(DbDataReader reader, ref List<DbXSectionFormData> list)
        {
            TblXSectionFormData tblXSectionFormData = new TblXSectionFormData();
            // Each call builds a fresh row object and lets TblXSectionFormData.OnReadFromDB fill
            // it from the reader's current row.
            tblXSectionFormData.OnReadFromDB(reader);

            // The list is created on first use, so the first row read both creates it and becomes
            // its first element.
            if (list == null) { list = new List<DbXSectionFormData>(); }

            list.Add(new DbXSectionFormData(tblXSectionFormData));
        }
    }
};
