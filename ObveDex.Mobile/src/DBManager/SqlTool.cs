/*
 * Helps data-access code declare, fill and read command parameters and reader columns. Callers
 * declare named parameters with the SetParameters overloads: strings default to size 255, and a
 * parameter object is built only for SQLite connections. They fill those parameters with the Set
 * methods, which write DBNull for missing values, and attach any open transaction through
 * SetTransaction. On the read side, each reader Get method resolves the column with GetReaderInfo,
 * first by bare name and then as key.name. A missing column or a database NULL maps to a per-type
 * fallback such as DataEmpty, 0, false, an empty string or null. Date-times are written as text
 * and parsed back from text, unless the reader's ToString contains a marker.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;

using System.Data.SqlClient;
using System.Data;
using Mono.Data.Sqlite;
using System.Data.Common;

namespace ObveDex.Mobile.DBManager
{
   public class SqlTool
    {

        /// <summary>
        /// 条件コマンドを追加する
        /// </summary>
        /// <param name="commandText"></param>
        /// <param name="searchCondition"></param>
        /// <param name="orderCondition"></param>
        /// <returns></returns>
        internal static string AddSearchCondition(string commandText,
            string searchCondition, string orderCondition)
        {
            // Clauses are appended only when there is a base statement; a null or empty
            // commandText is returned unchanged. SELECT * FROM T with A = 1 and B gives SELECT *
            // FROM T WHERE A = 1 ORDER BY B, and a null condition omits its clause.
            if (string.IsNullOrEmpty(commandText) == false)
            {
                //条件指定あり
                commandText += (searchCondition == null)
                    ? string.Empty
                    : " WHERE " + searchCondition;

                if (orderCondition != null)
                {
                    commandText += " ORDER BY " + orderCondition;
                }
                return commandText;
            }
            return commandText;
        }

        /// <summary>
        /// 実行するトランザクションを指定する
        /// </summary>
        /// <returns></returns>
        internal static bool SetTransaction(DBConnection dbConnection, DbCommand sqlCommand)
        {
            // Returns true whenever both objects exist, even when the connection has no
            // transaction and the command is left unchanged.
            if (dbConnection != null && sqlCommand != null)
            {
                if (dbConnection.Transaction != null)
                {
                    sqlCommand.Transaction = dbConnection.Transaction;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// コマンドにデータを登録する
        /// </summary>
        /// <returns></returns>
        public static bool SetObject(DbCommand sqlCommand, string name, object data)
        {
            // The parameter must already be in the command's collection under this name, added
            // through SetParameters, because the name indexer looks it up and does not create it.
            if (sqlCommand != null && string.IsNullOrEmpty(name) == false)
            {
                // null is replaced by DBNull.Value, the ADO.NET marker for SQL NULL.
                if (data != null)
                {
                    sqlCommand.Parameters[name].Value = data;
                }
                else
                {
                    sqlCommand.Parameters[name].Value = System.DBNull.Value;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 角度データをコマンドに登録する
        /// </summary>
        /// <returns></returns>
        public static bool SetAngle(DbCommand sqlCommand, string name, Angle data)
        {
            // Unlike SetObject, this method does not validate the name, so the parameter must
            // already exist. A value without HasValue becomes DBNull; otherwise the Angle value
            // itself is stored.
            if (sqlCommand != null)
            {
                if (data.HasValue)
                {
                    sqlCommand.Parameters[name].Value = data;
                }
                else
                {
                    sqlCommand.Parameters[name].Value = System.DBNull.Value;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 距離データをコマンドに登録する
        /// </summary>
        /// <returns></returns>
        public static bool SetDistance(DbCommand sqlCommand, string name, Distance data)
        {
            // Same pattern as SetAngle, applied to Distance values.
            if (sqlCommand != null)
            {
                if (data.HasValue)
                {
                    sqlCommand.Parameters[name].Value = data;
                }
                else
                {
                    sqlCommand.Parameters[name].Value = System.DBNull.Value;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 気温データをコマンドに登録する
        /// </summary>
        /// <returns></returns>
        public static bool SetTemperature(DbCommand sqlCommand, string name, Temperature data)
        {
            // Temperature here and Pressure below follow the same HasValue-or-DBNull pattern.
            if (sqlCommand != null)
            {
                if (data.HasValue)
                {
                    sqlCommand.Parameters[name].Value = data;
                }
                else
                {
                    sqlCommand.Parameters[name].Value = System.DBNull.Value;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 気圧データをコマンドに登録する
        /// </summary>
        /// <returns></returns>
        public static bool SetPressure(DbCommand sqlCommand, string name, Pressure data)
        {
            if (sqlCommand != null)
            {
                if (data.HasValue)
                {
                    sqlCommand.Parameters[name].Value = data;
                }
                else
                {
                    sqlCommand.Parameters[name].Value = System.DBNull.Value;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 時間データをコマンドに登録する
        /// </summary>
        /// <returns></returns>
        public static bool SetDateTime(DbCommand sqlCommand, string name, DateTime? data)
        {
            if (sqlCommand != null && string.IsNullOrEmpty(name) == false)
            {
                if (data.HasValue)
                {
                    // Dates are stored as text in this fixed 24-hour format. This matches
                    // ConvertDBTypeToDbType, which maps DateTime parameters to DbType.String, and
                    // the DateTime.Parse read-back in GetDateTimeNull.
                    sqlCommand.Parameters[name].Value = data.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    sqlCommand.Parameters[name].Value = (object)DBNull.Value;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// データベースから距離を取得する
        /// </summary>
        /// <returns></returns>
        /// <param name="reader"></param>
        /// <param name="key"></param>
        /// <param name="name"></param>
        public static Distance GetDistance(DbDataReader reader, string key, string name)
        {
            // A NULL column yields DataEmpty just as a missing column does, so callers cannot tell
            // the two apart.
            int index = 0;
            bool isNull = false;
            if (GetReaderInfo(reader, key, name, ref index, ref isNull) && (0 <= index))
            {
                // DataEmpty is converted to double so that both branches share one type before the
                // cast back to Distance.
                return (Distance)(isNull ? (double)Distance.DataEmpty : reader.GetDouble(index));
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// 検索結果を取りだすインデックスとNULL判定をとる
        /// </summary>
        /// <returns></returns>
        /// <param name="reader"></param>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="index"></param>
        /// <param name="isNull"></param>
        private static bool GetReaderInfo(DbDataReader reader, string key, string name, ref int index, ref  bool isNull)
        {
            string nameMain = name;
            // Returns false with index and isNull untouched when the reader is null or the name is
            // empty.
            if (reader != null && string.IsNullOrEmpty(nameMain) == false)
            {
                try
                {
                    // A missing column is detected by catching IndexOutOfRangeException from
                    // GetOrdinal and mapping it to -1; other exception types are not caught.
                    index = reader.GetOrdinal(nameMain);
                }
                catch (IndexOutOfRangeException)
                {
                    index = -1;
                }
                if (0 <= index)
                {
                    //通常
                    isNull = reader.IsDBNull(index);
                    return true;
                }

                //キー付きの
                string keyName = string.Format("{0}.{1}", key, nameMain);
                // The second lookup uses the qualified form: key P with name PointName tries
                // PointName first and then P.PointName. If both fail, the method returns false
                // with index left at -1.
                try
                {
                    index = reader.GetOrdinal(keyName);
                }
                catch (IndexOutOfRangeException)
                {
                    index = -1;
                }
                if (0 <= index)
                {
                    //通常
                    isNull = reader.IsDBNull(index);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// データベースから角度を取得する
        /// </summary>
        public static Angle GetAngle(DbDataReader reader, string key, string name)
        {
            int index = 0;
            bool isNull = false;
            if (GetReaderInfo(reader, key, name, ref index, ref isNull) && (0 <= index))
            {
                // Same lookup and DataEmpty fallback as GetDistance.
                return (Angle)(isNull ? (double)Angle.DataEmpty : reader.GetDouble(index));
            }
            return Angle.DataEmpty;
        }

        /// <summary>
        /// データベースから気温を取得する
        /// </summary>
        /// <returns></returns>
        /// <param name="reader"></param>
        /// <param name="key"></param>
        /// <param name="name"></param>
        public static Temperature GetTemperature(DbDataReader reader, string key, string name)
        {
            int index = 0;
            bool isNull = false;
            if (GetReaderInfo(reader, key, name, ref index, ref isNull) && (0 <= index))
            {
                return (Temperature)(isNull ? (double)Temperature.DataEmpty : reader.GetDouble(index));
            }
            return Temperature.DataEmpty;
        }

        /// <summary>
        /// データベースから気圧を取得する
        /// </summary>
        /// <returns></returns>
        /// <param name="reader"></param>
        /// <param name="key"></param>
        /// <param name="name"></param>
        public static Pressure GetPressure(DbDataReader reader, string key, string name)
        {
            int index = 0;
            bool isNull = false;
            if (GetReaderInfo(reader, key, name, ref index, ref isNull) && (0 <= index))
            {
                return (Pressure)(isNull ? (double)Pressure.DataEmpty : reader.GetDouble(index));
            }
            return Pressure.DataEmpty;
        }

        /// <summary>
        /// データベースから時間を取得する
        /// </summary>
        /// <returns></returns>
        /// <param name="reader"></param>
        /// <param name="key"></param>
        /// <param name="name"></param>
        public static DateTime GetDateTime(DbDataReader reader, string key, string name)
        {
            DateTime? data = GetDateTimeNull(reader, key, name);
            if (data.HasValue)
            {
                return data.Value;
            }
            // DateTime.MinValue stands for both a NULL and a missing column; GetDateTimeNull tells
            // these apart from real dates.
            return DateTime.MinValue;
        }

        /// <summary>
        /// データベースから時間を取得する
        /// NULLを返す可能性がある
        /// </summary>
        /// <returns></returns>
        /// <param name="reader"></param>
        /// <param name="key"></param>
        /// <param name="name"></param>
        public static DateTime? GetDateTimeNull(DbDataReader reader, string key, string name)
        {
            int index = 0;
            bool isNull = false;
            if (GetReaderInfo(reader, key, name, ref index, ref isNull) && (0 <= index))
            {
                if (isNull)
                {
                    return null;
                }
                else if (reader.ToString().IndexOf("SqlCe") != -1)
                {
                    // Readers whose ToString text contains the marker are read through the
                    // provider's own date type.
                    return reader.GetDateTime(index);
                }
                else
                {
                    // Other readers hold the text written by SetDateTime, which DateTime.Parse
                    // reads back. Text it cannot parse raises FormatException.
                    return DateTime.Parse(reader.GetString(index));
                }
            }
            return null;
        }

        /// <summary>
        /// データベースから数値を取得する
        /// </summary>
        public static int GetInt(DbDataReader reader, string key, string name)
        {
            int index = 0;
            bool isNull = false; ;
            if (GetReaderInfo(reader, key, name, ref index, ref isNull) && (0 <= index))
            {
                // NULL and a missing column both give 0, which looks the same as a stored zero;
                // GetIntNull returns null for both instead.
                if (isNull == false)
                {
                    return reader.GetInt32(index);
                }
                else
                {
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// データベースから数値を取得する
        /// </summary>
        public static int? GetIntNull(DbDataReader reader, string key, string name)
        {
            int index = 0;
            bool isNull = false; ;
            if (GetReaderInfo(reader, key, name, ref index, ref isNull) && (0 <= index))
            {
                if (isNull == false)
                {
                    return reader.GetInt32(index);
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// データベースからbool値を取得する
        /// </summary>
        public static bool GetBool(DbDataReader reader, string key, string name)
        {
            int index = 0;
            bool isNull = false; ;
            // The chain short-circuits, so GetBoolean is called only for a found, non-NULL column;
            // a missing or NULL column reads as false.
            return (GetReaderInfo(reader, key, name, ref index, ref isNull) && (0 <= index)
                && (isNull == false) && (reader.GetBoolean(index) != false));
        }

        /// <summary>
        /// データベースからbool値を取得する
        /// </summary>
        public static bool? GetBoolNull(DbDataReader reader, string key, string name)
        {
            int index = 0;
            bool isNull = false; ;
            // Returns null for both a missing and a NULL column, so only a stored value yields
            // true or false.
            if (GetReaderInfo(reader, key, name, ref index, ref isNull) && (0 <= index))
            {
                if (isNull == false)
                {
                    return reader.GetBoolean(index);
                }
                else
                {
                    return null;
                }
            }
            return null;

        }

        /// <summary>
        /// データベースからDoubleを取得する
        /// </summary>
        public static double? GetDoubleNull(DbDataReader reader, string key, string name)
        {

            int index = 0;
            bool isNull = false; ;
            if (GetReaderInfo(reader, key, name, ref index, ref isNull) && (0 <= index))
            {
                if (isNull == false)
                {
                    return reader.GetDouble(index);
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// データベースから文字列を取得する
        /// </summary>
        public static string GetString(DbDataReader reader, string key, string name)
        {
            // Missing and NULL text both become an empty string here; the four-argument overload
            // lets the caller pick another fallback, such as null.
            return GetString(reader, key, name, string.Empty);
        }

        /// <summary>
        /// データベースから文字列を取得する
        /// </summary>
        public static string GetString(DbDataReader reader, string key, string name, string defalutValue)
        {
            int index = 0;
            bool isNull = false;
            if (GetReaderInfo(reader, key, name, ref index, ref isNull) && (0 <= index))
            {
                if (isNull == false)
                {
                    return reader.GetString(index);
                }
                else
                {
                    return defalutValue;
                }
            }
            return defalutValue;
        }


        /// <summary>
        /// データベースから値を取得する
        /// </summary>
        /// <returns>The object.</returns>
        /// <param name="reader">Reader.</param>
        /// <param name="key">Key.</param>
        /// <param name="name">Name.</param>
        public static object GetObject(DbDataReader reader, string key, string name)
        {
            int index = 0;
            bool isNull = false;
            if (GetReaderInfo(reader, key, name, ref index, ref isNull) && (0 <= index))
            {
                if (isNull == false)
                {
                    // GetValue returns the provider's own type for the column, with no conversion.
                    return reader.GetValue(index);
                }
                else
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// コマンドにパラメータを加える
        /// </summary>
        /// <returns></returns>
        /// <param name="sqlCommand"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        public static bool SetParameters(DBConnection dbConnection, ref DbCommand sqlCommand,
                                          string name, DBItemType type)
        {
            // Strings go to the sized overload with a default size of 255; every other type goes
            // through the unsized overload with isNull false.
            if (type == DBItemType.String)
            {
                return SetParameters(dbConnection, ref sqlCommand, name, type, 255, false);
            }
            return SetParameters(dbConnection, ref sqlCommand, name, type, false);
        }

        /// <summary>
        /// コマンドにパラメータを加える
        /// </summary>
        /// <returns></returns>
        /// <param name="sqlCommand"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        public static bool SetParameters(DBConnection dbConnection, ref DbCommand sqlCommand,
                                          string name, DBItemType type, bool isNull)
        {
            // String types are redirected here as well, so they always get a size, 255 unless the
            // caller passes one.
            if (type == DBItemType.String)
            {
                return SetParameters(dbConnection, ref sqlCommand, name, type, 255, isNull);
            }
            else if (sqlCommand != null && string.IsNullOrEmpty(name) == false)
            {
                // The parameter object comes from CreateSQLiteParameter, which builds one only for
                // an SQLite connection.
                sqlCommand.Parameters.Add(CreateSQLiteParameter(dbConnection, name, type));
                if (isNull)
                {
                    // IsNullable is set on the parameter just added by looking it up by the same
                    // name.
                    sqlCommand.Parameters[name].IsNullable = true;
                }
                return true;
            }
            return false;


        }

        private static object CreateSQLiteParameter(DBConnection dbConnection,
                                                    string name, DBItemType type)
        {
            // Returns null when the name is empty or the connection type is not SQLite;
            // dbConnection is dereferenced only for a non-empty name.
            if (string.IsNullOrEmpty(name) == false
               && dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                DbType data = ConvertDBTypeToDbType(type);
                return new SqliteParameter(name, data);
            }
            return null;
        }

        /// <summary>
        /// コマンドにパラメータを加える
        /// </summary>
        /// <returns></returns>
        /// <param name="sqlCommand"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        public static bool SetParameters(DBConnection dbConnection, ref DbCommand sqlCommand,
            string name, DBItemType type, int parameterSize)
        {
            return SetParameters(dbConnection, ref sqlCommand, name, type, parameterSize, false);
        }

        /// <summary>
        /// コマンドにパラメータを加える
        /// </summary>
        /// <returns></returns>
        /// <param name="sqlCommand"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        public static bool SetParameters(DBConnection dbConnection, ref DbCommand sqlCommand,
                                          string name, DBItemType type, int parameterSize,
                                          bool isNull)
        {
            // Only String types are accepted here; any other type returns false without adding a
            // parameter.
            if (sqlCommand != null && string.IsNullOrEmpty(name) == false && type == DBItemType.String)
            {
                // The size passed through here becomes the parameter's size.
                sqlCommand.Parameters.Add(CreateSQLParameter(dbConnection, name, parameterSize));
                if (isNull)
                {
                    sqlCommand.Parameters[name].IsNullable = true;
                }
                return true;
            }
            return false;

        }

        private static object CreateSQLParameter(DBConnection dbConnection,
                                                 string name, int parameterSize)
        {
            if (string.IsNullOrEmpty(name) == false)
            {
                // The type is fixed to String because only the string overload of SetParameters
                // calls this factory.
                DBItemType type = DBItemType.String;
                if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
                {
                    DbType data = ConvertDBTypeToDbType(type);
                    return new SqliteParameter(name, data, parameterSize);
                }
            }
            return null;
        }

        /// <summary>
        /// 内部データをデータベースの型に変換する
        /// </summary>
        /// <returns></returns>
        /// <param name="type"></param>
        private static DbType ConvertDBTypeToDbType(DBItemType type)
        {
            // Int32 is both the starting value and the default branch, so any type not listed maps
            // to Int32.
            DbType commandType = DbType.Int32;
            switch (type)
            {
                case DBItemType.Int:
                    commandType = DbType.Int32;
                    break;

                case DBItemType.String:
                    commandType = DbType.String;
                    break;

                case DBItemType.Double:
                    commandType = DbType.Double;
                    break;

                case DBItemType.Bit:
                    commandType = DbType.Boolean;
                    break;

                case DBItemType.DateTime:
                    // DateTime maps to a string parameter because SetDateTime writes dates as
                    // formatted text.
                    commandType = DbType.String;
                    break;

                default:
                    commandType = DbType.Int32;
                    break;
            }
            return commandType;
        }


        /// <summary>
        /// 内部データをデータベースの型に変換する
        /// </summary>
        /// <returns></returns>
        /// <param name="type"></param>
        private static SqlDbType ConvertDBTypeToSqlDbType(DBItemType type)
        {
            // This mapping parallels the DbType one but targets SqlDbType. Here DateTime keeps a
            // native date type, strings use NVarChar and Double uses Float.
            SqlDbType commandType = SqlDbType.Int;
            switch (type)
            {
                case DBItemType.Int:
                    commandType = SqlDbType.Int;
                    break;

                case DBItemType.String:
                    commandType = SqlDbType.NVarChar;
                    break;

                case DBItemType.Double:
                    commandType = SqlDbType.Float;
                    break;

                case DBItemType.Bit:
                    commandType = SqlDbType.Bit;
                    break;

                case DBItemType.DateTime:
                    commandType = SqlDbType.DateTime;
                    break;

                default:
                    commandType = SqlDbType.Int;
                    break;
            }
            return commandType;
        }


        /// <summary>
        /// 最初の一件を返す
        /// </summary>
        /// <returns></returns>
        /// <param name="list"></param>
        internal static T GetListHead<T>(List<T> list)
        {
            // Returns default(T) for both a null and an empty list, so for a value type such as
            // int an empty list reads as 0.
            if (list != null)
            {
                if (0 < list.Count)
                {
                    return list[0];
                }
                else
                {
                    return default(T);
                }
            }
            return default(T);
        }

        #region 内部データーベース変換用

        //Table型
        public enum DBItemType
        {
            /// <summary>
            /// Each member maps to a DbType in ConvertDBTypeToDbType and to a SqlDbType in
            /// ConvertDBTypeToSqlDbType; any member not listed there falls back to the integer
            /// type.
            /// </summary>
            Int,
            String,
            Double,
            Bit,
            DateTime
        }
        #endregion
        //Delete文実行時の、GCSSqlExceptionの判定用コード
        //
        // Error: SSCE_M_INTEGRITYVIOLATION_MSTR 25025
        // MessageText: INSERT、UPDATE、または DELETE ステートメントが整合性制約に違反しています。省略可能なプレースホルダーは、制約の名前です: %1。
        const int SSCE_M_INTEGRITYVIOLATION_MSTR = 25025;

        /// <summary>
        /// データベースDelete実行時のキャッチ
        /// 特定のMSGを無視する
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="e"></param>
        public static void CatchDeleteException(DBConnection dbConnection, SqlException e)
        {
            // Only SQLite connections are checked. For any other connection type the method
            // returns without rethrowing, so the exception is dropped.
            if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
            {
                // The error is tolerated only when it is the single error reported and its code
                // equals SSCE_M_INTEGRITYVIOLATION_MSTR. Two or more errors, or one with another
                // code, are rethrown.
                if ((1 != e.Errors.Count) || (e.ErrorCode != SSCE_M_INTEGRITYVIOLATION_MSTR))
                {
                    //予期しないエラーはスローする
                    throw e;
                }
            }

        }
    }
}
