/*
 * Keeps typed settings in a database-backed registry: each call joins RegistryRoot and the key
 * with Path.Combine and hands that path to a new DbRegistry on the shared static DBConnection. The
 * generic GetValue and SetValue choose a stored form from T, keeping enums and bools as int and
 * passing reference types and the listed value types through as they are. Initialize must supply a
 * connection first; until then reads return the caller's default and writes return false. The
 * four-argument SetValue drops values equal to the default, so a read with the same default sees
 * the same result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.Common
{
    public static class RegistryMgr
    {

        #region プロパティ

        /// <summary>
        /// Prefix for every path; when it is empty Path.Combine yields just the key, and if the key
        /// is empty too, reads return the default and writes return false.
        /// </summary>
        public static string RegistryRoot
        {
            get { return m_RegistryRoot; }
            set { m_RegistryRoot = value; }
        }

        private static string m_RegistryRoot = String.Empty;

        /// <summary>
        /// Set only by Initialize and only while still null, so the first non-null connection stays
        /// for the rest of the run.
        /// </summary>
        private static DBConnection DBConnection { get; set; }

        #endregion

        #region Get系メソッド

        /// <summary>
        /// Branch order matters: any reference type, string and object included, takes the IsClass
        /// branch, so the later checks only apply to value types. Enums and int are read as int and
        /// converted back, and a value type not listed returns defaultValue without touching the
        /// store.
        /// </summary>
        public static T GetValue<T>(string key, string entry, T defaultValue)
        {
            string rootPath = RegistryMgr.RegistryRoot;
            Type d_type = typeof(T);
            if (d_type.IsClass)
            {
                return GetValueMain<T>(rootPath, key, entry, defaultValue);
            }
            else if (d_type.IsEnum)
            {
                return GetValueAsInt<T>(rootPath, key, entry, defaultValue);
            }
            else if (d_type == typeof(int))
            {
                return GetValueAsInt<T>(rootPath, key, entry, defaultValue);
            }
            else if (d_type == typeof(Distance))
            {
                Distance val = Util.Convert<T, Distance>(defaultValue);
                return Util.Convert<Distance, T>(GetValueAs<Distance>(rootPath, key, entry, val));
            }
            else if (d_type == typeof(double))
            {
                double val = Util.Convert<T, double>(defaultValue);
                return Util.Convert<double, T>(GetValueAs<double>(rootPath, key, entry, val));
            }
            else if (d_type == typeof(Angle))
            {
                Angle val = Util.Convert<T, Angle>(defaultValue);
                return Util.Convert<Angle, T>(GetValueAs<Angle>(rootPath, key, entry, val));
            }
            else if (d_type == typeof(Pressure))
            {
                Pressure val = Util.Convert<T, Pressure>(defaultValue);
                return Util.Convert<Pressure, T>(GetValueAs<Pressure>(rootPath, key, entry, val));
            }
            else if (d_type == typeof(Temperature))
            {
                Temperature val = Util.Convert<T, Temperature>(defaultValue);
                return Util.Convert<Temperature, T>(GetValueAs<Temperature>(rootPath, key, entry, val));
            }
            else if (d_type == typeof(bool))
            {
                // The bool default travels as int, and the int read back is turned into bool by
                // IntToBool.
                int dummy = Util.BoolToInt(Util.Convert<T, bool>(defaultValue));
                return Util.Convert<bool, T>(Util.IntToBool(GetValueAsInt<int>(rootPath, key, entry, dummy)));
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Path.Combine throws on a null rootPath or key; an empty result, from both being empty,
        /// skips the read.
        /// </summary>
        private static T GetValueMain<T>(string rootPath, string key, string entry, T defaultValue)
        {
            Object ret = defaultValue as Object;

            string fullPath = Path.Combine(rootPath, key);
            if (!String.IsNullOrEmpty(fullPath))
            {
                return GetValue<T>(DBConnection, fullPath, entry, defaultValue);     // Value読み込み
            }
            return (T)ret;
        }

        /// <summary>
        /// The default is converted to int so the entry is read in the same int form that
        /// SetValueAsInt writes.
        /// </summary>
        private static T GetValueAsInt<T>(string rootPath, string key, string entry, T defaultValue)
        {
            int dummy = Util.Convert<T, int>(defaultValue);
            return Util.Convert<int, T>(GetValueMain<int>(rootPath, key, entry, dummy));
        }

        private static T GetValueAs<T>(string rootPath, string key, string entry, T defaultValue)
        {
            return (GetValueMain<T>(rootPath, key, entry, defaultValue));
        }

        #endregion

        #region Set系メソッド

        /// <summary>
        /// Same type dispatch as GetValue, with defaultValue converted alongside data so both reach
        /// Compare in the stored form; a value type not listed returns false and writes nothing.
        /// </summary>
        public static bool SetValue<T>(string key, string entry, T data, T defaultValue)
        {

            string rootPath = RegistryMgr.RegistryRoot;
            Type d_type = typeof(T);
            if (d_type.IsClass)
            {
                return SetValueMain<T>(rootPath, key, entry, data, defaultValue);
            }
            else if (d_type.IsEnum)
            {
                return SetValueAsInt<T>(rootPath, key, entry, data, defaultValue);
            }
            else if (d_type == typeof(int))
            {
                return SetValueAsInt<T>(rootPath, key, entry, data, defaultValue);
            }
            else if (d_type == typeof(Distance))
            {
                Distance val = Util.Convert<T, Distance>(data);
                return SetValueAs<Distance>(rootPath, key, entry, val, Util.Convert<T, Distance>(defaultValue));
            }
            else if (d_type == typeof(double))
            {
                double val = Util.Convert<T, double>(data);
                return SetValueAs<double>(rootPath, key, entry, val, Util.Convert<T, double>(defaultValue));
            }
            else if (d_type == typeof(Angle))
            {
                Angle val = Util.Convert<T, Angle>(data);
                return SetValueAs<Angle>(rootPath, key, entry, val, Util.Convert<T, Angle>(defaultValue));
            }
            else if (d_type == typeof(Pressure))
            {
                Pressure val = Util.Convert<T, Pressure>(data);
                return SetValueAs<Pressure>(rootPath, key, entry, val, Util.Convert<T, Pressure>(defaultValue));
            }
            else if (d_type == typeof(Temperature))
            {
                Temperature val = Util.Convert<T, Temperature>(data);
                return SetValueAs<Temperature>(rootPath, key, entry, val, Util.Convert<T, Temperature>(defaultValue));
            }
            else if (d_type == typeof(bool))
            {
                // bool data and default are both stored as int, matching how GetValue reads them
                // back.
                int val = Util.BoolToInt(Util.Convert<T, bool>(data));
                int defVal = Util.BoolToInt(Util.Convert<T, bool>(defaultValue));
                return SetValueMain<int>(rootPath, key, entry, val, defVal);
            }
            return false;
        }

        private static bool SetValueMain<T>(string rootPath, string key, string entry, T data, T defaultValue)
        {
            bool ret = false;

            string fullPath = Path.Combine(rootPath, key);
            if (!String.IsNullOrEmpty(fullPath))
            {
                ret = SetValue<T>(RegistryMgr.DBConnection, fullPath, entry, data, defaultValue);   // Registryにセット
            }

            return ret;
        }

        private static bool SetValueAsInt<T>(string rootPath, string key, string entry, T data, T defaultValue)
        {
            int val = Util.Convert<T, int>(data);
            int defVal = Util.Convert<T, int>(defaultValue);
            return SetValueMain<int>(rootPath, key, entry, val, defVal);
        }

        private static bool SetValueAs<T>(string rootPath, string key, string entry, T data, T defaultValue)
        {
            return (SetValueMain<T>(rootPath, key, entry, data, defaultValue));
        }

        #endregion

        #region

        /// <summary>
        /// Unlike the four-argument form, this never deletes: the entry is written when it is
        /// missing or differs from the stored value, and skipped when it already matches.
        /// </summary>
        public static bool SetValue<T>(string key, string entry, T data)
        {

            string rootPath = RegistryMgr.RegistryRoot;
            Type d_type = typeof(T);
            if (d_type.IsClass)
            {
                return SetValueMain<T>(rootPath, key, entry, data);
            }
            else if (d_type.IsEnum)
            {
                return SetValueAsInt<T>(rootPath, key, entry, data);
            }
            else if (d_type == typeof(int))
            {
                return SetValueAsInt<T>(rootPath, key, entry, data);
            }
            else if (d_type == typeof(Distance))
            {
                Distance val = Util.Convert<T, Distance>(data);
                return SetValueAs<Distance>(rootPath, key, entry, val);
            }
            else if (d_type == typeof(double))
            {
                double val = Util.Convert<T, double>(data);
                return SetValueAs<double>(rootPath, key, entry, val);
            }
            else if (d_type == typeof(Angle))
            {
                Angle val = Util.Convert<T, Angle>(data);
                return SetValueAs<Angle>(rootPath, key, entry, val);
            }
            else if (d_type == typeof(Pressure))
            {
                Pressure val = Util.Convert<T, Pressure>(data);
                return SetValueAs<Pressure>(rootPath, key, entry, val);
            }
            else if (d_type == typeof(Temperature))
            {
                Temperature val = Util.Convert<T, Temperature>(data);
                return SetValueAs<Temperature>(rootPath, key, entry, val);
            }
            else if (d_type == typeof(bool))
            {
                int val = Util.BoolToInt(Util.Convert<T, bool>(data));
                return SetValueMain<int>(rootPath, key, entry, val);
            }
            return false;
        }

        private static bool SetValueMain<T>(string rootPath, string key, string entry, T data)
        {
            bool ret = false;

            string fullPath = Path.Combine(rootPath, key);
            if (!String.IsNullOrEmpty(fullPath))
            {
                ret = SetValue<T>(RegistryMgr.DBConnection, fullPath, entry, data);   // Registryにセット
            }

            return ret;
        }

        private static bool SetValueAsInt<T>(string rootPath, string key, string entry, T data)
        {
            int val = Util.Convert<T, int>(data);
            return SetValueMain<int>(rootPath, key, entry, val);
        }

        private static bool SetValueAs<T>(string rootPath, string key, string entry, T data)
        {
            return (SetValueMain<T>(rootPath, key, entry, data));
        }

        #endregion

        #region キーのDelete、GETなどの機能

        /// <summary>
        /// Untyped access runs with T as object, which takes the IsClass branch; because Compare
        /// never matches object, SetValue rewrites the entry on every call with non-null data.
        /// </summary>
        public static object GetValue(string key, string entry)
        {
            return (GetValue<object>(key, entry, null));
        }

        public static object GetValue(string key, string entry, object defaultValue)
        {
            return (GetValue<object>(key, entry, defaultValue));
        }

        public static bool SetValue(string key, string entry, object data)
        {
            return (SetValue<object>(key, entry, data));
        }

        /// <summary>
        /// The result of DeletelValue is dropped, so the caller cannot tell when a missing
        /// connection or an empty path skipped the delete.
        /// </summary>
        public static void DeleteValue(string key, string entry)
        {
            string s = RegistryMgr.RegistryRoot;
            String fullPath = Path.Combine(s, key);
            DeletelValue(RegistryMgr.DBConnection, fullPath, entry);
        }

        /// <summary>
        /// Returns null when no connection is set or the combined path is empty.
        /// </summary>
        public static List<String> GetKeys(String key)
        {
            String s = RegistryMgr.RegistryRoot;

            String fullPath = Path.Combine(s, key);
            return (GetKeys(RegistryMgr.DBConnection, fullPath));
        }

        /// <summary>
        /// True whenever GetKeys returned a list, even an empty one, and false when it returned
        /// null.
        /// </summary>
        public static bool DeleteKeys(String key)
        {
            String s = RegistryMgr.RegistryRoot;

            String fullPath = Path.Combine(s, key);
            return (DeleteKeys(RegistryMgr.DBConnection, fullPath));
        }
        #endregion

        #region Getメソッド詳細

        /// <summary>
        /// A fresh DbRegistry is built per call over the shared connection; with no connection or
        /// an empty path the default comes back unread.
        /// </summary>
        private static T GetValue<T>(DBConnection dbConnection, string fullPath, string entry, T defaultValue)
        {
            T ret = defaultValue;

            if (dbConnection != null && !String.IsNullOrEmpty(fullPath))
            {
                DbRegistry dbReg = new DbRegistry(dbConnection, fullPath);
                ret = dbReg.GetValue<T>(entry, ret);
            }

            return ret;
        }

        /// <summary>
        /// Returns true once connection and path are valid, whether or not anything was written,
        /// and also when data is null. For int with default 5: storing 5 deletes an existing entry,
        /// so later reads with default 5 still give 5; storing 7 over a stored 7 writes nothing;
        /// storing 7 over a stored 3 or a missing entry writes 7.
        /// </summary>
        private static bool SetValue<T>(DBConnection dbConnection, string fullPath, string entry, T data, T defaultValue)
        {
            bool ret = false;

            if (dbConnection != null && !String.IsNullOrEmpty(fullPath))
            {
                if (data != null)
                {
                    bool found = false;
                    DbRegistry dbRegRead = new DbRegistry(dbConnection, fullPath);
                    T current = dbRegRead.GetValue<T>(entry, defaultValue, ref found);

                    // A value equal to the default is kept out of the store, and an entry that
                    // exists is removed so reads fall back to the caller's default.
                    if (Compare<T>(data, defaultValue))
                    {
                        if (found)
                        {
                            DbRegistry dbRegDelete = new DbRegistry(dbConnection, fullPath);
                            dbRegDelete.DeleteValue(entry);
                        }
                    }
                    else if (Compare<T>(current, data))
                    {
                        if (!found)
                        {
                            DbRegistry dbReg = new DbRegistry(dbConnection, fullPath);
                            dbReg.SetValue<T>(entry, data);
                        }
                    }
                    else
                    {
                        DbRegistry dbReg = new DbRegistry(dbConnection, fullPath);
                        dbReg.SetValue<T>(entry, data);
                    }
                }
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Decides whether to write or delete. Null on either side never matches; int, double and
        /// string compare by value, with double compared exactly; Distance, Angle, Temperature and
        /// Pressure use ==; any other T, object included, returns false and so is always written.
        /// </summary>
        private static bool Compare<T>(T item1, T item2)
        {
            object obj1 = item1;
            object obj2 = item2;
            if (obj1 == null || obj2 == null)
            {
                return false;
            }

            TypeCode typeCode = Type.GetTypeCode(typeof(T));
            switch (typeCode)
            {
                case TypeCode.Int32:
                    return Util.Convert<T, int>(item1) == Util.Convert<T, int>(item2);
                case TypeCode.Double:
                    return Util.Convert<T, double>(item1) == Util.Convert<T, double>(item2);
                case TypeCode.String:
                    return Util.Convert<T, string>(item1) == Util.Convert<T, string>(item2);
                case TypeCode.Object:
                default:
                    Type d_type = typeof(T);
                    if (d_type == typeof(Distance))
                    {
                        return Util.Convert<T, Distance>(item1) == Util.Convert<T, Distance>(item2);
                    }
                    if (d_type == typeof(Angle))
                    {
                        return Util.Convert<T, Angle>(item1) == Util.Convert<T, Angle>(item2);
                    }
                    if (d_type == typeof(Temperature))
                    {
                        return Util.Convert<T, Temperature>(item1) == Util.Convert<T, Temperature>(item2);
                    }
                    if (d_type == typeof(Pressure))
                    {
                        return Util.Convert<T, Pressure>(item1) == Util.Convert<T, Pressure>(item2);
                    }
                    return false;
            }
        }

        /// <summary>
        /// With default(T) as the read fallback, an int 0 and a missing entry can compare equal, so
        /// found decides: 0 is written when the entry is absent and skipped when a 0 is already
        /// stored. For reference types the fallback is null, which never matches, so a missing
        /// entry is always written.
        /// </summary>
        private static bool SetValue<T>(DBConnection dbConnection, string fullPath, string entry, T data)
        {
            bool ret = false;

            if (dbConnection != null && !String.IsNullOrEmpty(fullPath))
            {
                if (data != null)
                {
                    bool found = false;
                    DbRegistry dbRegRead = new DbRegistry(dbConnection, fullPath);

                    if (Compare<T>(dbRegRead.GetValue<T>(entry, default(T), ref found), data))
                    {
                        if (!found)
                        {
                            DbRegistry dbReg = new DbRegistry(dbConnection, fullPath);
                            dbReg.SetValue<T>(entry, data);
                        }
                    }
                    else
                    {
                        DbRegistry dbReg = new DbRegistry(dbConnection, fullPath);
                        dbReg.SetValue<T>(entry, data);
                    }
                }
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Returns false without deleting when there is no connection or the path is empty.
        /// </summary>
        private static bool DeletelValue(DBConnection dbConnection, String fullPath, String entry)
        {
            bool ret = false;
            if (dbConnection != null && !String.IsNullOrEmpty(fullPath))
            {
                DbRegistry dbReg = new DbRegistry(dbConnection, fullPath);
                dbReg.DeleteValue(entry);
                ret = true;
            }
            return ret;
        }
        #endregion

        #region Keys一覧を取得するメソッド詳細

        /// <summary>
        /// The path gets a trailing "*" segment before DbRegistry sees it, and GetKeys is called
        /// with an empty name; DeleteKeys uses each returned string as a full path.
        /// </summary>
        private static List<String> GetKeys(DBConnection dbConnection, String key)
        {
            if (dbConnection != null && !String.IsNullOrEmpty(key))
            {
                key = Path.Combine(key, @"*");
                DbRegistry dbReg = new DbRegistry(dbConnection, key);
                return dbReg.GetKeys(String.Empty);
            }
            return (null);
        }
        #endregion

        #region Keys一覧を削除するメソッド詳細

        /// <summary>
        /// Each returned key path gets its own DbRegistry, and DeleteValue with an empty entry name
        /// is issued on it.
        /// </summary>
        private static bool DeleteKeys(DBConnection dbConnection, String key)
        {
            List<String> list = GetKeys(dbConnection, key);
            if (list != null)
            {
                foreach (String item in list)
                {
                    DbRegistry dbReg = new DbRegistry(dbConnection, item);
                    dbReg.DeleteValue(String.Empty);
                }
                return (true);
            }
            return (false);
        }

        #endregion

        /// <summary>
        /// The stored connection is only replaced while null, but OpenReg runs on the argument
        /// whenever it and dbFullPath are given, even if another connection is already stored.
        /// </summary>
        public static void Initialize(DBConnection dbConnection, string dbFullPath)
        {
            if (RegistryMgr.DBConnection == null)
            {
                RegistryMgr.DBConnection = dbConnection;
            }

            if (dbConnection != null && !String.IsNullOrEmpty(dbFullPath))
            {
                dbConnection.OpenReg(dbFullPath);
            }
        }
    }
}
