// Stand-in for Mono.Data.Sqlite (not served for .NET 10): hands on to Microsoft.Data.Sqlite.
using System;
using System.Data;

namespace Mono.Data.Sqlite
{
    /// <summary>
    /// A parameter of a given DbType. As in Mono.Data.Sqlite, a value is converted to that type,
    /// so a value type that converts itself (IConvertible) can be bound, and the size is kept
    /// without cutting a longer text. A NaN is stored as NULL, as SQLite itself stores it (the app
    /// writes NaN for a GNSS value the receiver doesn't give and reads NULL back as NaN).
    /// </summary>
    public class SqliteParameter : Microsoft.Data.Sqlite.SqliteParameter
    {
        private int size;

        public SqliteParameter(string parameterName, DbType dbType)
        {
            ParameterName = parameterName;
            DbType = dbType;
        }

        public SqliteParameter(string parameterName, DbType dbType, int size)
            : this(parameterName, dbType)
        {
            Size = size;
        }

        public override int Size
        {
            get { return size; }
            set { size = value; }
        }

        public override object Value
        {
            get { return base.Value; }
            set { base.Value = Convert(value, DbType); }
        }

        private static object Convert(object value, DbType dbType)
        {
            if (value == null || value is DBNull)
            {
                return value;
            }
            switch (dbType)
            {
                case DbType.Int32: return System.Convert.ToInt32(value);
                case DbType.Int64: return System.Convert.ToInt64(value);
                case DbType.Double:
                    double number = System.Convert.ToDouble(value);
                    return double.IsNaN(number) ? DBNull.Value : number;
                case DbType.Boolean: return System.Convert.ToBoolean(value);
                case DbType.String: return System.Convert.ToString(value);
                default: return value;
            }
        }
    }
}
