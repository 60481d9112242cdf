/*
 * Keeps named entries in the DefinitionList table, each holding an optional string, integer and
 * floating-point value under its term. The term column is the key given to the base constructor,
 * and rows are matched by term rather than by a generated number. Lookups and deletes by term run
 * the given path through SqlHelper.ConvertWildCard before it is placed after the key column in the
 * SQL condition. Updates match the term in their WHERE clause, and property setters flag Modified
 * only on a real change.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    /// <summary>
    /// term情報テーブル情報の保持
    /// </summary>
    internal class TblRegistry : BaseTables
    {
        #region フィールド

        /// <summary>
        /// term名
        /// </summary>
        private string termField;

        /// <summary>
        /// 文字列データ
        /// </summary>
        private string strDataField;

        /// <summary>
        /// 数値データ
        /// </summary>
        private int? intDataField;

        /// <summary>
        /// 小数点データ
        /// </summary>
        private double? floatDataField;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TblRegistry()
            : base(TblKeyNames.DefinitionList, TblKeyNames.Term)
        {
            // The term starts as an empty string rather than null, while the three values start as
            // null, which stands for no value stored.
            termField = string.Empty;
            strDataField = null;
            intDataField = null;
            floatDataField = null;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// term名を取得する
        /// </summary>
        public string Term
        {
            get { return this.termField; }
            set
            {
                // Term is the key that UPDATE matches on. Changing it and then saving targets the
                // row with the new term, not the row the record was loaded from.
                if(this.termField != value)
                {
                    this.termField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 文字列データを取得する
        /// </summary>
        public string StrData
        {
            get { return this.strDataField; }
            set
            {
                if (this.strDataField != value)
                {
                    this.strDataField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 数値データを取得する
        /// </summary>
        public int? IntData
        {
            get { return this.intDataField; }
            set
            {
                // Lifted != on int? treats null and 0 as different. Setting IntData from null to 0
                // therefore sets Modified.
                if (this.intDataField != value)
                {
                    this.intDataField = value;
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// 小数点データを取得する
        /// </summary>
        public double? FloatData
        {
            get { return this.floatDataField; }
            set
            {
                // Lifted != on double? compares the underlying values. NaN differs from NaN, so
                // assigning NaN sets Modified each time, even if NaN is already stored.
                if (this.floatDataField != value)
                {
                    this.floatDataField = value;
                    Modified = true;
                }
            }
        }

        #endregion

        #region staticメソッド

        /// <summary>
        /// terms情報はパス+Keyで情報が構成されているため、引き出し条件に指定されると
        /// ワイルドカード検索となってしまう為に事前にwildcardを変換する
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="fullPath">検索条件</param>
        /// <returns>取得結果</returns>
        public static List<TblRegistry> SearchDB(DBConnection dbConnection, string fullPath)
        {
            TblRegistry table = new TblRegistry();
            // This builds a complete statement, "SELECT * FROM <table> WHERE <term column> " plus
            // the converted path. The ConvertWildCard result must therefore supply the comparison
            // itself, operator included.
            string whereValue = string.Format("SELECT * FROM {0} WHERE {1} {2}", table.KeyName, table.KeyNameID,
                                              SqlHelper.ConvertWildCard(fullPath));

            // Unlike TblRTKBaseData.SearchDB, this passes a full SELECT statement to a
            // two-argument base overload rather than separate WHERE and ORDER fragments.
            return table.SearchDB<TblRegistry>(dbConnection, whereValue);
        }

        /// <summary>
        /// 配列情報を記録
        /// プライマリーキーは自動割り当て
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="list">記録情報</param>
        /// <returns>True.成功</returns>
        public static bool AddToDB(DBConnection dbConnection, List<TblRegistry> list)
        {
            TblRegistry table = new TblRegistry();
            // Term is inserted along with the data because it is a caller-supplied key, not one
            // generated by the database. OnSetupLastIndentity is accordingly left empty.
            const string sqlCommand = "INSERT INTO " + TblKeyNames.DefinitionList + 
                " (" + TblKeyNames.Term + ", " + TblKeyNames.StrData + ", " + TblKeyNames.IntData + ", " + TblKeyNames.FloatData + ") " +
                "VALUES (@" + TblKeyNames.Term + ", @" + TblKeyNames.StrData + ", @" + TblKeyNames.IntData + ", @" + TblKeyNames.FloatData + ")";

            return table.AddToDB(dbConnection, list, sqlCommand);
        }

        /// <summary>
        /// term名で指定された情報の更新
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="list">記録情報</param>
        /// <returns>True.成功</returns>
        public static bool UpdateToDB(DBConnection dbConnection, List<TblRegistry> list)
        {
            TblRegistry table = new TblRegistry();
            // Term appears only in the WHERE clause, so an update changes the three values and
            // leaves the key alone. An item whose term has no row changes nothing.
            const string sqlCommand = "UPDATE " + TblKeyNames.DefinitionList + " SET " +
               TblKeyNames.StrData + " = @" + TblKeyNames.StrData + ", " +
               TblKeyNames.IntData + " = @" + TblKeyNames.IntData + ", " +
               TblKeyNames.FloatData + " = @" + TblKeyNames.FloatData + " " +
               "WHERE " + TblKeyNames.Term + " = @" + TblKeyNames.Term;

            // The list overload of the base update applies this one SQL text to every item in
            // list.
            return table.UpdateToDB(dbConnection, sqlCommand, list);
        }

        /// <summary>
        /// データ件数の取得
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="searchCondition">検索条件(例：WHERE PointName = 'TEST POINT 06' or ...)</param>
        /// <returns>データ件数</returns>
        public static int Count(DBConnection dbConnection, string searchCondition)
        {

            TblRegistry table = new TblRegistry();
            return table.Count<TblRegistry>(dbConnection, searchCondition);
        }

        /// <summary>
        /// プライマリーキーで指定された情報の削除
        /// </summary>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="fullPath">term名</param>
        /// <returns>削除件数</returns>
        public static int DeleteFromDB(DBConnection dbConnection, string fullPath)
        {
            TblRegistry table = new TblRegistry();
            // Unlike SearchDB, the condition here has no SELECT or WHERE prefix, only "<term
            // column> " plus the converted path. The base condition delete accepts that form, as
            // the TblRTKBaseData example shows.
            string whereValue = string.Format("{0} {1}", table.KeyNameID,
                                              SqlHelper.ConvertWildCard(fullPath));
            return table.DeleteFromDB<TblRegistry>(dbConnection, whereValue);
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
            TblRegistry table = new TblRegistry();
            return table.GetPrimarykeyList<TblRegistry>(dbConnection, searchCondition, desc);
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
            // いずれのコマンドでも必要なパラメータ
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.Term, SqlTool.DBItemType.String, 32);
            // The Term parameter is declared with a length argument of 32 instead of the trailing
            // true flag that the three value parameters get.
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.StrData, SqlTool.DBItemType.String, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.IntData, SqlTool.DBItemType.Int, true);
            SqlTool.SetParameters(dbConnection, ref sqlCommand, "@" + TblKeyNames.FloatData, SqlTool.DBItemType.Double, true);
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
            // There is no isUpdate branch because @Term appears in both statements: as a value in
            // the INSERT and in the WHERE clause of the UPDATE.
            TblRegistry item = TConverter<T, TblRegistry>(input);

            // いずれのコマンドでも必要なパラメータ
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.Term, item.termField);
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.StrData, item.strDataField);
            // A null IntData or FloatData is boxed to a null reference before it reaches
            // SetObject.
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.IntData, item.intDataField);
            SqlTool.SetObject(sqlCommand, "@" + TblKeyNames.FloatData, item.floatDataField);
        }

        /// <summary>
        /// 変換を行いメンバー設定を行う
        /// </summary>
        /// <param name="reader">情報の取得元</param>
        internal override void OnReadFromDB(DbDataReader reader)
        {
            Modified = false;
            termField = SqlTool.GetString(reader, KeyName, TblKeyNames.Term);
            // StrData is read with an explicit null default, and IntData through GetIntNull, so
            // both keep null when no value is present.
            strDataField = SqlTool.GetString(reader, KeyName, TblKeyNames.StrData, null);
            intDataField = SqlTool.GetIntNull(reader, KeyName, TblKeyNames.IntData);

            // FloatDataの項目はNULL不可
            double? v = SqlTool.GetDoubleNull(reader, KeyName, TblKeyNames.FloatData);
            // A missing FloatData becomes 0.0 rather than null. A record saved with FloatData null
            // therefore reads back as 0.0, and setting it to null again sets Modified.
            if (null != v)
            {
                floatDataField = (double)v;
            }
            else
            {
                floatDataField = 0.0;
            }
        }

        /// <summary>
        /// 指定情報設定
        /// </summary>
        /// <typeparam name="T">ジェネリック型</typeparam>
        /// <param name="dbConnection">データベースコネクション</param>
        /// <param name="input">指定情報</param>
        protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
        {
            // 呼ばれないが必須
        }
        #endregion
    }
}
