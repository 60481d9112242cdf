/*
 * Builds SQLite table-creation and column-addition SQL text from a list of column descriptors. The
 * static Add methods append one SqlCreate entry per column or foreign-key constraint to a
 * caller-owned list passed by ref, creating the list when it is null. GetCreateTable then splits
 * that list into ordinary columns, non-autoincrement primary keys and constraints, and
 * concatenates their fragments in that order. SetDefaultValue changes only the most recently added
 * entry, so it must be called directly after the Add call for the column it targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// One entry describes either a column (name, type, nullability, uniqueness, default, key
    /// flags) or a table constraint (IsConstraint with Constraint text); a single entry is never
    /// both.
    /// </summary>
    public class SqlCreate
    {
        /// <summary>
        /// Shortcut for an autoincrement primary key, which is rendered inline as PRIMARY KEY
        /// AUTOINCREMENT rather than in the table-level key clause.
        /// </summary>
        public static bool AddPrimaryKey(ref List<SqlCreate> list, string name, SqlTool.DBItemType type)
        {
            return AddPrimaryKey(ref list, name, type, true);
        }

        /// <summary>
        /// When IDENTITY is false the column is left out of the inline clause and collected by
        /// GetPrimaryForeignList into a table-level PRIMARY KEY (...) list instead, which allows
        /// composite keys. Unlike AddString and AddData, the name is not checked for emptiness, so
        /// this returns true for every input.
        /// </summary>
        public static bool AddPrimaryKey(ref List<SqlCreate> list, string name, SqlTool.DBItemType type, Boolean IDENTITY)
        {
            SqlCreate item = new SqlCreate();

            item.DBItemType = type;
            item.IsPrimaryKey = true;
            item.Name = name;
            item.IsAutoIncrement = IDENTITY;
            // Primary keys are forced non-nullable, so GetNotNull emits NOT NULL for them.
            item.IsNull = false;

            if (list == null)
            {
                list = new List<SqlCreate>();
            }

            list.Add(item);
            return true;
        }

        /// <summary>
        /// Defaults produce a NOT NULL, non-unique column.
        /// </summary>
        public static bool AddItem(ref List<SqlCreate> list, string name, SqlTool.DBItemType type)
        {
            return AddItem(ref list, name, type, false, false);
        }

        public static bool AddItem(ref List<SqlCreate> list, string name, SqlTool.DBItemType type, Boolean isNull)
        {
            return AddItem(ref list, name, type, isNull, false);
        }

        /// <summary>
        /// Strings added without an explicit size are stored with a StringSize of 255; every other
        /// type goes through AddData, which records no size.
        /// </summary>
        public static bool AddItem(ref List<SqlCreate> list, string name, SqlTool.DBItemType type, Boolean isNull, Boolean isUnique)
        {
            if (type == ObveDex.Mobile.DBManager.SqlTool.DBItemType.String)
            {
                return AddString(ref list, name, type, 255, isNull, isUnique);
            }

            return AddData(ref list, name, type, isNull, isUnique);
        }

        /// <summary>
        /// Returns false and leaves the list untouched (still null if it was null) when the name is
        /// null or empty.
        /// </summary>
        private static bool AddString(ref List<SqlCreate> list, string name, SqlTool.DBItemType type, int size, Boolean isNull, Boolean isUnique)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (list == null)
                {
                    list = new List<SqlCreate>();
                }

                SqlCreate item = new SqlCreate();
                item.DBItemType = type;
                item.Name = name;
                item.IsNull = isNull;
                item.StringSize = size;
                item.IsUnique = isUnique;

                list.Add(item);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as AddString without the size; an empty name returns false and adds nothing.
        /// </summary>
        private static bool AddData(ref List<SqlCreate> list, string name, SqlTool.DBItemType type, Boolean isNull, Boolean isUnique)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (list == null)
                {
                    list = new List<SqlCreate>();
                }

                SqlCreate item = new SqlCreate();
                item.DBItemType = type;
                item.Name = name;
                item.IsNull = isNull;
                item.IsUnique = isUnique;
                list.Add(item);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A size only makes sense for strings, so any other type returns false without adding an
        /// entry.
        /// </summary>
        public static bool AddItem(ref List<SqlCreate> list, string name, SqlTool.DBItemType type, int size)
        {
            if (type == ObveDex.Mobile.DBManager.SqlTool.DBItemType.String)
            {
                return AddString(ref list, name, type, size, false, false);
            }

            return false;
        }

        /// <summary>
        /// As the sized overload above, but with caller-chosen nullability; non-string types are
        /// rejected with false.
        /// </summary>
        public static bool AddItem(ref List<SqlCreate> list, string name, SqlTool.DBItemType type, int size, Boolean isNull)
        {
            if (type == ObveDex.Mobile.DBManager.SqlTool.DBItemType.String)
            {
                return AddString(ref list, name, type, size, isNull, false);
            }

            return false;
        }

        /// <summary>
        /// テーブルにカラムを追加するSQLコマンド作成
        /// </summary>
        /// <param name="tableName">テーブル名称</param>
        /// <param name="columnName">カラム名称</param>
        /// <param name="type">タイプ名称</param>
        /// <returns>SQLコマンド</returns>
        public static string AddColumn(string tableName, string columnName, ObveDex.Mobile.DBManager.SqlTool.DBItemType type)
        {
            // The type fragment from ToStringFromDBItemType already carries its leading space, so
            // String gives "ALTER TABLE T ADD COLUMN C text"; a type with no mapping yields a
            // column with no declared type.
            return string.Format("ALTER TABLE {0} ADD COLUMN {1}{2}", tableName, columnName, ToStringFromDBItemType(type));
        }

        /// <summary>
        /// Foreign拘束条件を作成(オプションあり)
        /// </summary>
        /// <param name="foreignKeyName">外部キー</param>
        /// <param name="referencesName">参照先のテーブル名称</param>
        /// <param name="foreignKeyName2">参照先のテーブルの外部キー</param>
        /// <param name="option">追加パラメータ</param>
        /// <returns></returns>
        public static bool AddConstraint(ref List<SqlCreate> list, string foreignKeyName, string referencesName, string foreignKeyName2, string option)
        {

            // Only the local column and the referenced table are required; an empty
            // foreignKeyName2 still produces a clause, with empty parentheses.
            if (!string.IsNullOrEmpty(foreignKeyName) && !string.IsNullOrEmpty(referencesName))
            {
                if (list == null)
                {
                    list = new List<SqlCreate>();
                }

                // Example: ("UserID", "Users", "UserID", "ON DELETE CASCADE") gives "FOREIGN KEY
                // (UserID) REFERENCES Users (UserID) ON DELETE CASCADE".
                string strConstraint = string.Format("FOREIGN KEY ({0}) REFERENCES {1} ({2})"
                    , foreignKeyName
                    , referencesName
                    , foreignKeyName2
                    );
                if (!string.IsNullOrEmpty(option))
                {
                    strConstraint += " " + option;
                }

                // Constraint entries have no Name or type; GetCreateCommandMain skips them and
                // GetForeignKeyCommandMain appends their text after the columns.
                SqlCreate item = new SqlCreate();
                item.Constraint = strConstraint;
                item.IsConstraint = true;
                list.Add(item);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Foreign拘束条件を作成(オプションなし)
        /// </summary>
        /// <param name="foreignKeyName">外部キー</param>
        /// <param name="referencesName">参照先のテーブル名称</param>
        /// <param name="foreignKeyName2">参照先のテーブルの外部キー</param>
        /// <returns></returns>
        public static bool AddConstraint(ref List<SqlCreate> list, string foreignKeyName, string referencesName, string foreignKeyName2)
        {
            return AddConstraint(ref list, foreignKeyName, referencesName, foreignKeyName2, string.Empty);
        }

        /// <summary>
        /// Foreign拘束条件を作成(オプションなし)
        /// <para>foreignKeyName == foreignKeyName2</para>
        /// </summary>
        /// <param name="foreignKeyName">外部キー</param>
        /// <param name="referencesName">参照先のテーブル名称</param>
        /// <returns></returns>
        public static bool AddConstraint(ref List<SqlCreate> list, string foreignKeyName, string referencesName)
        {
            // Covers the common case where the referencing column and the referenced column share
            // one name.
            return AddConstraint(ref list, foreignKeyName, referencesName, foreignKeyName, string.Empty);
        }

        /// <summary>
        /// テーブルの作成SQLを取得します。
        /// </summary>
        /// <param name="tableName">テーブル名</param>
        /// <returns>作成SQL文</returns>
        public static string GetCreateTable(string tableName, List<SqlCreate> list)
        {
            // Both lists stay null when nothing qualifies, and the builders below return an empty
            // string for null, so those clauses simply disappear.
            List<SqlCreate> listPrimaryKey = null;
            List<SqlCreate> listForeignKey = null;
            GetPrimaryForeignList(list, out listPrimaryKey, out listForeignKey);
            // Example: an autoincrement integer key ID, a string Name and one foreign key give
            // "CREATE TABLE T (ID integer NOT NULL PRIMARY KEY AUTOINCREMENT, Name text NOT NULL,
            // FOREIGN KEY (...) REFERENCES ...)".
            string ret_1 = GetCreateCommandMain(tableName, list);
            if (!string.IsNullOrEmpty(ret_1))
            {
                ret_1 += GetPrimaryKeyCommandMain(listPrimaryKey);
                ret_1 += GetForeignKeyCommandMain(listForeignKey);
                // GetCreateCommandMain leaves the column list open so the key and constraint
                // clauses can be placed inside the same parentheses before it is closed here.
                ret_1 += ")";
                return ret_1;
            }
            // An empty table name or a null list yields an empty string rather than partial SQL.
            return string.Empty;
        }

        /// <summary>
        /// Two separate passes keep each output list in the original list order; the result is true
        /// whenever the input list is non-null, even if both outputs stay null.
        /// </summary>
        private static bool GetPrimaryForeignList(List<SqlCreate> list, out List<SqlCreate> listPrimaryKey, out List<SqlCreate> listForeignKey)
        {
            listPrimaryKey = null;
            listForeignKey = null;
            if (list != null)
            {
                foreach (SqlCreate val in list)
                {
                    // Autoincrement keys are excluded because their PRIMARY KEY is already written
                    // inline on the column; listing them again would declare the key twice.
                    if (val.IsPrimaryKey && !val.IsAutoIncrement)
                    {
                        if (listPrimaryKey == null)
                        {
                            listPrimaryKey = new List<SqlCreate>();
                        }
                        listPrimaryKey.Add(val);
                    }
                }
                foreach (SqlCreate val in list)
                {
                    if (val.IsConstraint)
                    {
                        if (listForeignKey == null)
                        {
                            listForeignKey = new List<SqlCreate>();
                        }
                        listForeignKey.Add(val);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// テーブル作成SQLコマンドを作成(基本的なテーブル情報まで)
        /// </summary>
        /// <param name="tableName">テーブル名称</param>
        /// <param name="list">SQLコンテナ</param>
        /// <returns>SQLコマンドstring</returns>
        private static string GetCreateCommandMain(string tableName, List<SqlCreate> list)
        {
            if (!string.IsNullOrEmpty(tableName) && list != null)
            {
                string ret = string.Format("CREATE TABLE {0} (", tableName);
                bool init = false;

                // The init flag places a comma only between emitted columns, so constraint entries
                // in between do not leave stray separators.
                foreach (SqlCreate item in list)
                {
                    if (item.IsConstraint == false)
                    {
                        if (init)
                        {
                            ret += ", ";
                        }
                        else
                        {
                            init = true;
                        }
                        ret += GetCreateCommand(item);
                    }
                }

                return ret;
            }
            return string.Empty;
        }

        /// <summary>
        /// テーブル作成SQLコマンドを作成(Attribute単位)
        /// <para>Primary Keyのコマンド作成までは行っていない。</para>
        /// <para>Auto IncrementのコマンドはPrimary Keyと別で作る。</para>
        /// </summary>
        /// <param name="item">SQLコンテナ</param>
        /// <returns>SQLコマンドstring</returns>
        private static string GetCreateCommand(SqlCreate item)
        {
            // Each helper returns either an empty string or a fragment starting with one space, so
            // absent parts collapse without doubled spaces, e.g. "Name text NOT NULL UNIQUE".
            return string.Format("{0}{1}{2}{3}{4}{5}{6}"
                , item.Name                                                                                 // カラム名称
                , ToStringFromDBItemType(item.DBItemType)                                                   // タイプ
                , ToStringFormStringSize(item.DBItemType, item.StringSize)                                  // データ容量数値
                , ToStringFromDefaultValue(item.DefaultValue)                                               // デフォルト値
                , GetNotNull(item.IsNull)                                                                   // NOT NULLの有無
                , ToStringPrimaryAndAutoincrement(item)                                                     // Primary Key/Autoincrement付加
                , GetUnique(item.IsUnique)                                                                  // Uniqueの有無
                );
        }

        /// <summary>デフォルトで先頭にスペースを挿入（スペースは１つ）</summary>
        /// <returns>スペースが付加された文字列を整形して返却される。</returns>
        private static string AddSpace(string input)
        {
            // Null and empty input both become an empty string, which lets callers concatenate
            // optional parts unconditionally.
            if (!string.IsNullOrEmpty(input))
            {
                return string.Format(" {0}", input);
            }
            return string.Empty;
        }

        /// <summary>DBアイテムタイプ型からSQLコマンドタイプ文字列へ変換します。</summary>
        /// <returns>変換できないタイプの場合は、空文字を返却します。</returns>
        private static string ToStringFromDBItemType(SqlTool.DBItemType input)
        {
            // Bit and DateTime both map to numeric; any enum value not listed falls through to an
            // empty string, leaving the column without a declared type.
            switch (input)
            {
                case SqlTool.DBItemType.Bit: return AddSpace("numeric");            // MySQLでは"BIT"、SQLiteはBITコマンド無い
                case SqlTool.DBItemType.DateTime: return AddSpace("numeric");
                case SqlTool.DBItemType.Double: return AddSpace("real");            // MySQLと同じ
                case SqlTool.DBItemType.Int: return AddSpace("integer");            // MySQLと同じ
                case SqlTool.DBItemType.String: return AddSpace("text");
            }
            return string.Empty;
        }

        /// <summary>
        /// SqlCreateのPrimary Key/Autoincrement付加
        /// <para>SQLLiteでは「"カラム名" INTEGER PRIMARY KEY AUTOINCREMENT」でAuto Incrementとなる</para>
        /// </summary>
        /// <param name="item">SqlCreateのitem</param>
        /// <returns>Primary Key/Autoincrement付きならそのSQLコメント、付けないならstring.Empty</returns>
        private static string ToStringPrimaryAndAutoincrement(SqlCreate item)
        {
            // Both flags are required; a primary key created with IDENTITY false gets nothing here
            // and is emitted in the table-level clause instead.
            if (item != null && item.IsPrimaryKey && item.IsAutoIncrement)
            {
                return AddSpace(string.Format("PRIMARY KEY AUTOINCREMENT"));
            }
            return string.Empty;
        }

        /// <summary>DbTypeから実データ容量を取得</summary>
        /// <param name="input">タイプ型</param> 
        /// <returns>データ容量の指定がない場合は（string.Empty）を返却</returns>
        private static string ToStringFormStringSize(SqlTool.DBItemType input, int size)
        {
            return string.Empty;
        }

        /// <summary>
        /// デフォルト値を取得
        /// </summary>
        /// <param name="defaultValue">デフォルト値</param>
        /// <returns>取得した値はSQLコマンドで返却。</returns>
        private static string ToStringFromDefaultValue(int defaultValue)
        {
            // int.MinValue is the "no default" marker set by the field initializer, so that one
            // value cannot itself be used as a default; 0 gives " DEFAULT 0".
            if (defaultValue != int.MinValue)
            {
                return AddSpace(string.Format("DEFAULT {0}", defaultValue.ToString()));
            }
            return string.Empty;
        }

        /// <summary>
        /// NOT NULLの取得
        /// </summary>
        /// <param name="isNull">isNullの状態</param>
        /// <returns>
        /// <para>trueの場合はNot Nullとして"NOT NULL"を返却</para>
        /// <para>falseの場合はNullを許可するので"NOT NULL"を返却しない。</para>
        /// </returns>
        private static string GetNotNull(Boolean isNull)
        {
            // The flag reads as "nullable": true allows nulls and adds nothing, false adds NOT
            // NULL.
            if (isNull)
            {
                return string.Empty;
            }
            return AddSpace("NOT NULL");
        }

        /// <summary>
        /// UNIQUEの取得
        /// </summary>
        /// <param name="isUnique">isUniqueの状態</param>
        /// <returns>
        /// <para>trueの場合は遺産（重複データの登録禁止処理）として"UNIQUE"を返却</para>
        /// <para>falseの場合は"UNIQUE"を返却しない。</para>
        /// </returns>
        private static string GetUnique(Boolean isUnique)
        {
            if (isUnique == false)
            {
                return string.Empty;
            }
            return AddSpace("UNIQUE");
        }

        /// <summary>
        /// テーブル作成SQLコマンド（Primary Key部分のコマンド作成)
        /// <para>Auto Incrementは別で作る</para>
        /// </summary>
        /// <param name="listPrimaryKey">SqlCreateのリスト</param>
        /// <returns>SQLコマンドstring</returns>
        private static string GetPrimaryKeyCommandMain(List<SqlCreate> listPrimaryKey)
        {
            if (listPrimaryKey != null)
            {
                // Starts with a comma because it is appended directly after the last column; key
                // columns A and B give ", PRIMARY KEY (A, B)".
                string primary = ", PRIMARY KEY (";
                bool init = false;

                foreach (SqlCreate item2 in listPrimaryKey)
                {
                    if (init)
                    {
                        primary += ", ";
                    }
                    else
                    {
                        init = true;
                    }
                    primary += item2.Name;
                }
                primary += ")";
                return primary;
            }
            return string.Empty;
        }

        /// <summary>
        /// 外部キー追加
        /// <para>外部キー情報はListCreateリストの上から順番に毎回登録していく。</para>
        /// </summary>
        /// <param name="listForeignKey">ListCreateリスト</param>
        /// <returns>外部キーコマンド</returns>
        private static string GetForeignKeyCommandMain(List<SqlCreate> listForeignKey)
        {
            if (listForeignKey != null)
            {
                string ret = string.Empty;
                foreach (SqlCreate item in listForeignKey)
                {
                    if (item.IsConstraint)
                    {
                        // Every constraint is prefixed with ", " so it follows the preceding
                        // columns or key clause inside the parentheses.
                        ret = ret + ", " + item.Constraint;
                    }
                }
                return ret;
            }
            return string.Empty;
        }

        /// <summary>
        /// デフォルト値を設定
        /// <para>デフォルト値は、最後にSqlCreateのItemで使われたDBItemTypeのみ可能です。</para>
        /// </summary>
        /// <param name="list">リスト</param>
        /// <param name="value">値</param>
        /// <returns></returns>
        public static bool SetDefaultValue(ref List<SqlCreate> list, int value)
        {
            if (list != null)
            {
                // On an empty list count is -1 and the range check fails, so the method returns
                // false; otherwise the last entry is changed even when it is a constraint.
                int count = list.Count - 1;
                if (0 <= count && count < list.Count)
                {
                    list[count].DefaultValue = value;
                    return true;
                }
            }
            return false;
        }

        Boolean m_IsAutoIncrement;
        Boolean m_IsNull;
        /// <summary>
        /// int.MinValue marks "no default", which ToStringFromDefaultValue turns into an empty
        /// fragment.
        /// </summary>
        int m_DefaultValue = int.MinValue;
        Boolean m_IsConstraint;

        /// <summary>
        /// Properties without an access modifier are private, so entries can only be shaped through
        /// this class's static methods.
        /// </summary>
        string Name { get; set; }

        ObveDex.Mobile.DBManager.SqlTool.DBItemType DBItemType { get; set; }

        Boolean IsAutoIncrement { get { return m_IsAutoIncrement; } set { m_IsAutoIncrement = value; } }

        Boolean IsNull { get { return m_IsNull; } set { m_IsNull = value; } }

        /// <summary>プライマリキー</summary> 
        /// <remarks>プライマリキーを設定したからといってPRIMARY KEY AUTOINCREMENT以外ではとくに機能しないことに注意（重複によるエラー検出などは働かない）。</remarks> 
        internal Boolean IsPrimaryKey { get; set; }

        /// <summary>データ重複禁止</summary>
        /// <remarks>一つしかない情報を登録したい場合はtrueにする。ただし、trueを設定することによりデータを変更したい時の修正がややこしくなるので注意。</remarks>
        Boolean IsUnique { get; set; }

        int StringSize { get; set; }

        int DefaultValue { get { return m_DefaultValue; } set { m_DefaultValue = value; } }

        Boolean IsConstraint { get { return m_IsConstraint; } set { m_IsConstraint = value; } }

        string Constraint { get; set; }
    }
}
