/*
 * Reads and writes Temperature settings as formatted text through RegistryMgr. The public
 * overloads supply ConstantData.TemperatureRound and ConstantData.TemperatureUnit. The text format
 * is "F" or "C" plus RoundEx's rounding part. Fahrenheit values go to the entry name with "-F"
 * appended, so they do not share an entry with Celsius values.
 */
namespace ObveDex.Mobile.Common
{
    public static class RegistryTemperature
    {
        /// <summary>
        /// レジストリからの参照
        /// </summary>
        /// <param name="key"></param>
        /// <param name="entry"></param>
        /// <param name="defaultValue"></param>
        /// <returns>Temperature.DataEmpty: 取得失敗</returns>
        public static Temperature GetValue(string key, string entry, Temperature defaultValue)
        {
            return GetValue(key, entry, defaultValue, ConstantData.TemperatureRound, ConstantData.TemperatureUnit);
        }
        /// <summary>
        /// レジストリへの格納
        /// </summary>
        /// <param name="key"></param>
        /// <param name="entry"></param>
        /// <param name="input"></param>
        /// <returns>true: 格納成功</returns>
        public static bool SetValue(string key, string entry, Temperature input)
        {
            return SetValue(key, entry, input, ConstantData.TemperatureRound, ConstantData.TemperatureUnit, true);
        }

        /*
         * Internal
         */

        internal static Temperature GetValue(string key, string entry, Temperature defaultValue, double keta, TemperatureUnit unit)
        {
            string strFormat = RegistryTemperature.GetUnitFormat(unit);
            strFormat += RoundEx.GetRountPrmKeta(keta);
            // The default is formatted as is, with no check for Temperature.DataEmpty, and becomes
            // the text returned when the entry is absent.
            string DEF_CONV = defaultValue.ToString(strFormat);

            string NAME_CONV = entry + RegistryTemperature.GetAddKey(unit);
            string GET_CONV = RegistryMgr.GetValue<string>(key, NAME_CONV, DEF_CONV);

            // Null or empty text yields Temperature.DataEmpty rather than reaching
            // Temperature.Parse.
            if (GET_CONV == null || GET_CONV.Length == 0)
            {
                return Temperature.DataEmpty;
            }
            return Temperature.Parse(GET_CONV, unit); 
        }
        internal static bool SetValue(string key, string entry, Temperature input, double keta, TemperatureUnit unit, bool valueAdd)
        {
            string strFormat = RegistryTemperature.GetUnitFormat(unit);
            strFormat += RoundEx.GetRountPrmKeta(keta);
            string DATA_CONV = input.ToString(strFormat);

            string NAME_CONV = entry;

            // With valueAdd false a Fahrenheit value is stored under the bare name, the same name
            // GetValue uses for Celsius.
            if (valueAdd)
            {
                NAME_CONV += RegistryTemperature.GetAddKey(unit);
            }

            return RegistryMgr.SetValue<string>(key, NAME_CONV, DATA_CONV);

        }

        /// <summary>
        /// Every unit other than Fahrenheit formats as "C" here and gets no suffix in GetAddKey.
        /// </summary>
        internal static string GetUnitFormat(TemperatureUnit unit)
        {
            switch (unit)
            {
                case TemperatureUnit.Fahrenheit:
                    return "F";
                default:
                    return "C";
            }
        }
        internal static string GetAddKey(TemperatureUnit unit)
        {
            switch (unit)
            {
                case TemperatureUnit.Fahrenheit:
                    return "-F";
                default:
                    return string.Empty;
            }
        }
    }
}
