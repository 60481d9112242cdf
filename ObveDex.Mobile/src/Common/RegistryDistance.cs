/*
 * Reads and writes Distance values as text through RegistryMgr, formatting each with a unit letter
 * from GetUnitFormat plus a precision part from RoundEx.GetRountPrmKeta. The entry name gets a
 * unit suffix from GetAddKey, so one entry holds a separate value per unit: entry "Height" is kept
 * under "Height-I" for IFeet and under plain "Height" for Meter. Overloads without keta or unit
 * take them from ConstantData.
 */
using System;

namespace ObveDex.Mobile.Common
{
    public static class RegistryDistance
    {
        /// <summary>
        /// The default is formatted the same way SetValue writes, and whatever RegistryMgr returns
        /// (stored text or this default) goes through Distance.Parse; only a null or empty string
        /// short-circuits to Distance.DataEmpty.
        /// </summary>
        public static Distance GetValue(string key, string entry, Distance defaultValue, double keta, DistanceUnit unit)
        {
            string format = GetUnitFormat(unit) + RoundEx.GetRountPrmKeta(keta);
            string defaultValueStr = defaultValue.ToString(format);
            string keyAdd = entry + GetAddKey(unit);
            //フィートだったら、キーにテキストを追加
            String value = RegistryMgr.GetValue<string>(key, keyAdd, defaultValueStr);
            if (value == null || value.Length == 0)
            {
                return (Distance.DataEmpty);
            }
            return Distance.Parse(value, unit);
        }

        public static Distance GetValue(string key, string entry, Distance defaultValue)
        {
            return GetValue(key, entry, defaultValue, ConstantData.DistanceCoordinateRound, ConstantData.DistanceUnit);
        }

        public static Distance GetValue(string key, string entry, Distance defaultValue, DistanceUnit unit)
        {
            return GetValue(key, entry, defaultValue, ConstantData.DistanceCoordinateRound, unit);
        }

        public static bool SetValue(string key, string entry, Distance input, double keta, DistanceUnit unit)
        {
            return SetValue(key, entry, input, keta, unit, true);
        }

        public static bool SetValue(string key, string entry, Distance input)
        {
            return SetValue(key, entry, input, ConstantData.DistanceCoordinateRound, ConstantData.DistanceUnit, true);
        }

        public static bool SetValue(string key, string entry, Distance input, DistanceUnit unit)
        {
            return SetValue(key, entry, input, ConstantData.DistanceCoordinateRound, unit, true);
        }

        /// <summary>
        /// With valueAdd false the suffix is skipped, giving an entry that GetValue never reads for
        /// IFeet or UFeet; each public overload passes true.
        /// </summary>
        internal static bool SetValue(string key, string entry, Distance input, double keta, DistanceUnit unit, bool valueAdd)
        {
            string inputStr = input.ToString(GetUnitFormat(unit) + RoundEx.GetRountPrmKeta(keta));
            string a_Entry = entry;
            if (valueAdd)
            {
                a_Entry = a_Entry + GetAddKey(unit);
            }
            return RegistryMgr.SetValue<string>(key, a_Entry, inputStr);
        }
        /// <summary>
        /// An unlisted unit falls back to the Meter letter, matching GetAddKey, which gives it no
        /// suffix.
        /// </summary>
        internal static string GetUnitFormat(DistanceUnit unit)
        {
            switch (unit)
            {
                case DistanceUnit.Meter:
                    return ("M");
                case DistanceUnit.IFeet:
                    return ("I");
                case DistanceUnit.UFeet:
                    return ("U");
            }
            return ("M");
        }

        internal static string GetAddKey(DistanceUnit unit)
        {
            switch (unit)
            {
                case DistanceUnit.Meter:
                    return (String.Empty);
                case DistanceUnit.IFeet:
                    return ("-I");
                case DistanceUnit.UFeet:
                    return ("-U");
            }
            return (String.Empty);
        }
    }
}
