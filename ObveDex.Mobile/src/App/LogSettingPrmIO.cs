/*
 * Loads and saves the log filter choices (span, category and item) as values under the App\Log
 * registry key through RegistryMgr. Read passes the All member of each enum as the default for its
 * value. Write stores the current properties back, so callers set or change the properties between
 * a Read and a Write.
 */
using System;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    internal class LogSettingPrmIO
    {
        /// <summary>
        /// Defaults handed to RegistryMgr.GetValue in Read; each is the All member of its enum.
        /// </summary>
        private class DefaultValue
        {
            public static readonly LogSettings.RangeType Span = LogSettings.RangeType.All;
            public static readonly LogSettings.LogClassCode Category = LogSettings.LogClassCode.All;
            public static readonly LogSettings.LogFamilyCode Item = LogSettings.LogFamilyCode.All;
        }
        private const string RegSpan = "Span";
        private const string RegCategory = "Category";
        private const string RegItem = "Item";
        public LogSettings.RangeType Span { get; set; }
        public LogSettings.LogClassCode Category { get; set; }
        public LogSettings.LogFamilyCode Item { get; set; }

        public void Read()
        {
            this.Span = RegistryMgr.GetValue<LogSettings.RangeType>(LogSettingPrmIO.RegKeyName, RegSpan,
                LogSettingPrmIO.DefaultValue.Span);
            this.Category = RegistryMgr.GetValue<LogSettings.LogClassCode>(LogSettingPrmIO.RegKeyName, RegCategory,
                LogSettingPrmIO.DefaultValue.Category);
            this.Item = RegistryMgr.GetValue<LogSettings.LogFamilyCode>(LogSettingPrmIO.RegKeyName, RegItem,
                LogSettingPrmIO.DefaultValue.Item);
        }

        public void Write()
        {
            RegistryMgr.SetValue<LogSettings.RangeType>(LogSettingPrmIO.RegKeyName, RegSpan, this.Span);
            RegistryMgr.SetValue<LogSettings.LogClassCode>(LogSettingPrmIO.RegKeyName, RegCategory, this.Category);
            RegistryMgr.SetValue<LogSettings.LogFamilyCode>(LogSettingPrmIO.RegKeyName, RegItem, this.Item);
        }

        /// <summary>
        /// Shared by Read and Write so both use the same key.
        /// </summary>
        private static string RegKeyName
        {
            get { return @"App\Log"; }
        }
    }
}
