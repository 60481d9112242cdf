/*
 * Reads and writes Angle settings as text through RegistryMgr, choosing the text form and the
 * entry name by the angle unit. The public overloads supply ConstantData.AngleRoundDMS and
 * ConstantData.AngleUnit and forward to the private GetValue or the internal SetValue. Both
 * directions choose the text form the same way. Gon and Mil use a unit letter from GetUnitFormat
 * followed by RoundEx's rounding part. Every other unit is written as DMS text. GetAddKey appends
 * "-G" or "-M" to the entry name, so gon and mil values sit in entries separate from the
 * degree/DMS one.
 */
namespace ObveDex.Mobile.Common
{
    public static class RegistryAngle
    {
        /// <summary>
        /// レジストリからの参照
        /// </summary>
        /// <param name="key"></param>
        /// <param name="entry"></param>
        /// <param name="defaultValue"></param>
        /// <returns>Angle.DataEmpty: 取得失敗</returns>
        public static Angle GetValue(string key, string entry, Angle defaultValue)
        {
            return GetValue(key, entry, defaultValue, ConstantData.AngleRoundDMS, ConstantData.AngleUnit);
        }
        /// <summary>
        /// レジストリからの参照
        /// </summary>
        /// <param name="key"></param>
        /// <param name="entry"></param>
        /// <returns>Angle.DataEmpty: 取得失敗</returns>
        public static Angle GetValue(string key, string entry)
        {
            // Passing Angle.DataEmpty as the default makes the private overload use an empty
            // default string, so a missing entry comes back as Angle.DataEmpty.
            return RegistryAngle.GetValue(key, entry, Angle.DataEmpty);
        }
        /// <summary>
        /// レジストリへの格納
        /// </summary>
        /// <param name="key"></param>
        /// <param name="entry"></param>
        /// <param name="input"></param>
        /// <returns>true: 格納成功</returns>
        public static bool SetValue(string key, string entry, Angle input)
        {
            // valueAdd is true here, so the stored name carries the same unit suffix that GetValue
            // appends when reading.
            return SetValue(key, entry, input, ConstantData.AngleRoundDMS, ConstantData.AngleUnit, true);
        }

        /*
         * Internal
         */

        /// <summary>
        /// レジストリからの参照
        /// DMSからのConvertに対応
        /// </summary>
        /// <param name="key"></param>
        /// <param name="entry"></param>
        /// <param name="defaultValue"></param>
        /// <param name="keta"></param>
        /// <param name="unit"></param>
        /// <returns>Angle.DataEmpty: 取得失敗</returns>
        private static Angle GetValue(string key, string entry, Angle defaultValue, double keta, AngleUnit unit)
        {
            string DEF_CONV = string.Empty;

            // An empty default is not formatted; its empty default string makes a missing entry
            // return Angle.DataEmpty below.
            if (defaultValue != Angle.DataEmpty)
            {
                // This condition is true for every unit except Gon and Mil, Degree included, so
                // all of those defaults are written as DMS text.
                if (unit == AngleUnit.DMS || (unit != AngleUnit.Gon && unit != AngleUnit.Mil))
                {
                    //デフォルト値の変換は、DMS最優先
                    DEF_CONV = RoundEx.ToStringDMS(defaultValue, keta);
                }
                else
                {
                    // For Gon or Mil the format is the unit letter followed by whatever
                    // RoundEx.GetRountPrmKeta returns for keta.
                    string strFormat = RegistryAngle.GetUnitFormat(unit);
                    strFormat += RoundEx.GetRountPrmKeta(keta);
                    DEF_CONV = defaultValue.ToString(strFormat);
                }
            }
            else
            {
                DEF_CONV = string.Empty;
            }

            // Reading always appends the unit suffix. An entry written by SetValue with valueAdd
            // false is therefore found here only for units whose suffix is empty.
            string NAME_CONV = entry + RegistryAngle.GetAddKey(unit);
            string GET_CONV = RegistryMgr.GetValue<string>(key, NAME_CONV, DEF_CONV);

            // Null or empty text, whether stored or coming from an empty default, ends as
            // Angle.DataEmpty instead of reaching Angle.Parse.
            if (GET_CONV == null || GET_CONV.Length == 0)
            {
                return Angle.DataEmpty;
            }
            return Angle.Parse(GET_CONV, unit); 
        }
        /// <summary>
        /// レジストリへの格納
        /// DMSからのConvertに対応
        /// </summary>
        /// <param name="key"></param>
        /// <param name="entry"></param>
        /// <param name="input"></param>
        /// <param name="keta"></param>
        /// <param name="unit"></param>
        /// <param name="valueAdd">キーの追加有無</param>
        /// <returns></returns>
        internal static bool SetValue(string key, string entry, Angle input, double keta, AngleUnit unit, bool valueAdd)
        {

            string DATA_CONV = string.Empty;

            // Same rule as in GetValue: only Gon and Mil take the letter format, and every other
            // unit, Degree included, is stored as DMS text.
            if (unit == AngleUnit.DMS || (unit != AngleUnit.Gon && unit != AngleUnit.Mil))
            {
                // DMSを最優先
                DATA_CONV = RoundEx.ToStringDMS(input, keta);
            }
            else
            {
                string strFormat = RegistryAngle.GetUnitFormat(unit);
                strFormat += RoundEx.GetRountPrmKeta(keta);
                DATA_CONV = input.ToString(strFormat);
            }

            string NAME_CONV = entry;

            // With valueAdd false the bare entry name is used whatever the unit.
            if (valueAdd)
            {
                NAME_CONV += RegistryAngle.GetAddKey(unit);
            }

            return RegistryMgr.SetValue<string>(key, NAME_CONV, DATA_CONV);

        }

        /// <summary>
        /// GetValue and SetValue call this only for Gon and Mil, so they never use its "D" result;
        /// DMS, Degree and any unlisted unit share that branch.
        /// </summary>
        internal static string GetUnitFormat(AngleUnit unit)
        {
            switch (unit)
            {
                case AngleUnit.DMS:     //DMSは、Degree優先
                case AngleUnit.Degree:
                default:                //DMS,Degree以外は、こちらが優先
                    return "D";
                case AngleUnit.Gon:
                    return "G";
                case AngleUnit.Mil:
                    return "M";
            }
        }
        /// <summary>
        /// Degree, DMS and any unlisted unit share the unsuffixed entry name; only Gon and Mil get
        /// entries of their own.
        /// </summary>
        internal static string GetAddKey(AngleUnit unit)
        {
            switch (unit)
            {
                case AngleUnit.DMS:     //DMSは、Degree優先
                case AngleUnit.Degree:
                    return string.Empty;
                case AngleUnit.Gon:
                    return "-G";
                case AngleUnit.Mil:
                    return "-M";
                default:                //DMS,Degree以外は、こちらが優先
                    return string.Empty;
            }
        }
    }
}
