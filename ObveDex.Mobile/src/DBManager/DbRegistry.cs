/*
 * Stores typed settings as TblRegistry rows, each keyed by a string built from the base path and
 * an entry name. Every public call first turns the entry into that key with GetFullPath and then
 * searches the table. Reads and writes choose the column from the type argument. int uses IntData,
 * string uses StrData, and double and the Distance, Angle, Temperature and Pressure types use
 * FloatData. SetValue updates the first matching row or adds a new one, passing it to the table in
 * a one-element list.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
    public class DbRegistry
    {
        private DbRegistry()
        {

        }

        /// <summary>
        /// Both values are stored as given. A null connection or an empty path makes reads, writes
        /// and GetKeys find no row, since the key-building and search steps check them first.
        /// </summary>
        public DbRegistry(DBConnection dbConnection, string fullPath)
        {
            DBConnection = dbConnection;
            FullPath = fullPath;
        }


        //====================================================================
        // Properties
        /// <summary>
        /// DBへアクセスするためのインスタンス
        /// </summary>
        private DBConnection DBConnection { get; set; }
        /// <summary>
        /// 物理DB上のディレクトリパス
        /// </summary>
        private string FullPath { get; set; }

        //====================================================================
        // Public Methods
        /// <summary>
        /// Value取得メソッド
        /// </summary>
        public T GetValue<T>(string entry, T defaultValue)
        {
            // The found flag is thrown away, so a caller cannot tell a stored value equal to
            // defaultValue from a missing entry.
            bool flag = false;
            return GetValue<T>(entry, defaultValue, ref flag);
        }

        /// <summary>
        /// Value取得メソッド
        /// </summary>
        /// <param name="flag">Dictionary上に見つかったか？</param>
        public T GetValue<T>(string entry, T defaultValue, ref bool flag)
        {
            string fullPath = GetFullPath(entry);
            TblRegistry registry = SearchFromDBMain(DBConnection, fullPath);
            if (registry != null)
            {
                // The flag is set as soon as a row exists, before T is checked, so an unmatched T
                // reports found while still returning defaultValue.
                flag = true;
                TypeCode typeCode = Type.GetTypeCode(typeof(T));
                switch (typeCode)
                {
                    case TypeCode.Int32: //int型
                        // Only the column matching T is read, so a value written with one type
                        // argument must be read back with the same one.
                        int intData = registry.IntData.Value;
                        return Util.Convert<int, T>(intData);
                    case TypeCode.Double: //double型
                        double doubleData = registry.FloatData.Value;
                        return Util.Convert<double, T>(doubleData);
                    case TypeCode.String: //string型  
                        string str = registry.StrData;
                        return Util.Convert<string, T>(str);
                    default:
                        Type type = typeof(T);
                        if (type == typeof(Distance))
                        {
                            // The unit types are kept as a plain double in FloatData and cast back
                            // here; SetData does the reverse cast when writing.
                            Distance distData = (Distance)registry.FloatData.Value;
                            return Util.Convert<Distance, T>(distData);
                        }
                        else if (type == typeof(Angle))
                        {
                            Angle angleData = (Angle)registry.FloatData.Value;
                            return Util.Convert<Angle, T>(angleData);
                        }
                        else if (type == typeof(Temperature))
                        {
                            Temperature temperature = (Temperature)registry.FloatData.Value;
                            return Util.Convert<Temperature, T>(temperature);
                        }
                        else if (type == typeof(Pressure))
                        {
                            Pressure pressure = (Pressure)registry.FloatData.Value;
                            return Util.Convert<Pressure, T>(pressure);
                        }
                        break;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// DB上の物理パスを取得する。
        /// </summary>
        private string GetFullPath(string entry)
        {
            if (!string.IsNullOrEmpty(FullPath))
            {
                // Both separator kinds become "@", so the key is the same on any platform:
                // FullPath "Settings" and entry "Unit" give "Settings\Unit" or "Settings/Unit",
                // and either becomes "Settings@Unit".
                return Path.Combine(FullPath, entry).Replace("\\", "@").Replace("/", "@");
            }
            // With no base path the key is empty, which the search methods treat as not found.
            return string.Empty;
        }

        /// <summary>
        /// DB上の物理パスで検索する
        /// </summary>
        private static TblRegistry SearchFromDBMain(DBConnection dbConnection, string fullPath)
        {
            if (dbConnection != null && !string.IsNullOrEmpty(fullPath))
            {
                List<TblRegistry> locList = TblRegistry.SearchDB(dbConnection, fullPath);
                // Util.Find takes index 0 of the search result, so only the first matching row is
                // read or updated.
                return Util.Find<TblRegistry>(locList, 0);
            }
            return null;
        }

        /// <summary>
        /// Value設定メソッド
        /// </summary>
        public bool SetValue<T>(string entry, T value)
        {
            string fullPath = GetFullPath(entry);
            TblRegistry registry = SearchFromDBMain(DBConnection, fullPath);
            // The existing row object is changed in place, so columns not written for T keep their
            // earlier values.
            if (registry != null)
            {
                List<TblRegistry> locData = GetData(value, registry);
                return TblRegistry.UpdateToDB(DBConnection, locData);
            }
            else
            {
                TblRegistry reg = new TblRegistry();
                reg.Term = fullPath;
                List<TblRegistry> locData = GetData(value, reg);
                return TblRegistry.AddToDB(DBConnection, locData);
            }
        }

        /// <summary>
        /// 登録するデータを取得する
        /// </summary>
        private static List<TblRegistry> GetData<T>(T value, TblRegistry data)
        {
            if (data != null)
            {
                List<TblRegistry> lst = new List<TblRegistry>();
                // SetData fills the row object passed in, and that same object is the single
                // element sent to UpdateToDB or AddToDB.
                SetData(value, ref data);
                lst.Add(data);
                return lst;
            }
            return null;
        }

        /// <summary>
        /// 登録用オブジェクトにデータを詰める。
        /// </summary>
        private static bool SetData<T>(T value, ref TblRegistry data)
        {
            if (data != null)
            {
                // Mirrors the switch in GetValue, so the type used to write decides which column a
                // later read must use.
                TypeCode typeCode = Type.GetTypeCode(typeof(T));
                switch (typeCode)
                {
                    case TypeCode.Int32: //int型
                        //intへキャスト
                        data.IntData = Util.Convert<T, int>(value);
                        break;
                    case TypeCode.Double: //double型
                        data.FloatData = Util.Convert<T, double>(value);
                        break;
                    case TypeCode.String: //string型                                
                        data.StrData = Util.Convert<T, string>(value);
                        break;
                    default:
                        Type type = typeof(T);
                        if (type == typeof(Distance))
                        {
                            data.FloatData = (double)Util.Convert<T, Distance>(value);
                        }
                        else if (type == typeof(Angle))
                        {
                            data.FloatData = (double)Util.Convert<T, Angle>(value);
                        }
                        else if (type == typeof(Temperature))
                        {
                            data.FloatData = (double)Util.Convert<T, Temperature>(value);
                        }
                        else if (type == typeof(Pressure))
                        {
                            data.FloatData = (double)Util.Convert<T, Pressure>(value);
                        }
                        // An unmatched type writes no column, yet SetData still returns true and
                        // SetValue still saves the row.
                        break;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Value削除メソッド
        /// </summary>
        public bool DeleteValue(string entry)
        {
            // Deletes by the built key without the connection and key checks the other methods
            // make; true means at least one row was removed.
            return (TblRegistry.DeleteFromDB(DBConnection, GetFullPath(entry)) > 0);
        }

        /// <summary>
        /// Registry上のキーが保持する全ての値の名前を取得する。
        /// Keyが見つからなかった場合はnullを返します。
        /// </summary>
        public List<string> GetKeys(string key)
        {
            string fullPath = GetFullPath(key);
            if (DBConnection != null && !string.IsNullOrEmpty(fullPath))
            {
                List<TblRegistry> locData = TblRegistry.SearchDB(DBConnection, fullPath);
                TblRegistry registry = Util.Find<TblRegistry>(locData, 0);
                if (registry != null)
                {
                    List<string> lck = new List<string>();
                    foreach (TblRegistry reg in locData)
                    {
                        // "@" is turned back into "\" whatever separator built the key, so
                        // "Settings@Unit" comes back as "Settings\Unit"; no matching row gives
                        // null rather than an empty list.
                        lck.Add(reg.Term.Replace("@", "\\"));
                    }
                    return lck;
                }
            }
            return null;
        }
    }
}
