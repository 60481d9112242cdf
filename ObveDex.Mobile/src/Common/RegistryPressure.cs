/*
 * Reads and writes Pressure settings as formatted text through RegistryMgr. The public overloads
 * use ConstantData.PressureRound and ConstantData.PressureUnit. The text is a unit letter from
 * GetUnitFormat plus RoundEx's rounding part. The entry name takes a suffix from GetAddKey, so
 * InchHg and MillimeterHg values are kept apart from the default-unit entry.
 */
namespace ObveDex.Mobile.Common
{
    public static class RegistryPressure
    {
        /// <summary>
        /// レジストリからの参照
        /// </summary>
        /// <param name="key"></param>
        /// <param name="entry"></param>
        /// <param name="defaultValue"></param>
        /// <returns>Pressure.DataEmpty: 取得失敗</returns>
        public static Pressure GetValue(string key, string entry, Pressure defaultValue)
        {
            return GetValue(key, entry, defaultValue, ConstantData.PressureRound, ConstantData.PressureUnit);
        }
        /// <summary>
        /// レジストリへの格納
        /// </summary>
        /// <param name="key"></param>
        /// <param name="entry"></param>
        /// <param name="input"></param>
        /// <returns>true: 格納成功</returns>
        public static bool SetValue(string key, string entry, Pressure input)
        {
            return SetValue(key, entry, input, ConstantData.PressureRound, ConstantData.PressureUnit, true);
        }

        /*
         * Internal
         */

        internal static Pressure GetValue(string key, string entry, Pressure defaultValue, double keta, PressureUnit unit)
        {
            // The default is always formatted, with no check for Pressure.DataEmpty. Its text is
            // what RegistryMgr hands back when the entry is missing.
            string strFormat = RegistryPressure.GetUnitFormat(unit);
            strFormat += RoundEx.GetRountPrmKeta(keta);
            string DEF_CONV = defaultValue.ToString(strFormat);

            string NAME_CONV = entry + RegistryPressure.GetAddKey(unit);
            string GET_CONV = RegistryMgr.GetValue<string>(key, NAME_CONV, DEF_CONV);

            // Only null or empty text maps to Pressure.DataEmpty; any other text goes to
            // Pressure.Parse in the requested unit.
            if (GET_CONV == null || GET_CONV.Length == 0)
            {
                return Pressure.DataEmpty;
            }
            return Pressure.Parse(GET_CONV, unit); 
        }
        internal static bool SetValue(string key, string entry, Pressure input, double keta, PressureUnit unit, bool valueAdd)
        {
            string strFormat = RegistryPressure.GetUnitFormat(unit);
            strFormat += RoundEx.GetRountPrmKeta(keta);
            string DATA_CONV = input.ToString(strFormat);

            string NAME_CONV = entry;

            // With valueAdd false the value is stored under the bare name, which GetValue reads
            // back only for units without a suffix.
            if (valueAdd)
            {
                NAME_CONV += RegistryPressure.GetAddKey(unit);
            }

            return RegistryMgr.SetValue<string>(key, NAME_CONV, DATA_CONV);
        }
        /// <summary>
        /// Any unit other than InchHg and MillimeterHg falls to "H" here and to no suffix in
        /// GetAddKey.
        /// </summary>
        internal static string GetUnitFormat(PressureUnit unit)
        {
            switch (unit)
            {
                case PressureUnit.InchHg:
                    return "I";
                case PressureUnit.MillimeterHg:
                    return "M";
                default:
                    return "H";
            }
        }
        /// <summary>
        /// The suffix keeps each non-default unit in its own entry, so reading with one unit never
        /// picks up text stored under another.
        /// </summary>
        internal static string GetAddKey(PressureUnit unit)
        {
            switch (unit)
            {
                case PressureUnit.InchHg:
                    return "-I";
                case PressureUnit.MillimeterHg:
                    return "-M";
                default:
                    return string.Empty;
            }
        }
    }
}
