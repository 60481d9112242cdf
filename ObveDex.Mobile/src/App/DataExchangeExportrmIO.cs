/*
 * Keeps three data-export choices (export type, format and the filter flag) and moves them to and
 * from RegistryMgr under the "App\DataExchange" key, one value name each. Read loads all three and
 * falls back to DefaultValue when nothing is stored. Write stores them back, handing the same
 * defaults to SetValue.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;
using static ObveDex.Mobile.DataExchange.Context;

namespace ObveDex.Mobile.App
{
    internal class DataExchangeExportrmIO
    {
        /// <summary>
        /// Fallbacks used by Read and the defaults passed to Write: Coordinate export in APA_Coord
        /// format, with the filter off.
        /// </summary>
        private class DefaultValue
        {
            public static readonly DataExchangeExportView.ExportType ExportType = DataExchangeExportView.ExportType.Coordinate;
            public static readonly ExportFormat ExportFormat = ExportFormat.APA_Coord;
            public static readonly bool ExportFilter = false;
        }

        private const string keyName = "App\\DataExchange";
        private const string exportType = "ExportType";
        private const string exportFormat = "ExportFormat";
        private const string exportFilter = "ExportFilter";

        public DataExchangeExportView.ExportType ExportType { get; set; }
        public ExportFormat ExportFormat { get; set; }
        public bool ExportFilter { get; set; }

        public void Read()
        {
            ExportType = RegistryMgr.GetValue<DataExchangeExportView.ExportType>(keyName, exportType, DefaultValue.ExportType);
            ExportFormat = RegistryMgr.GetValue<ExportFormat>(keyName, exportFormat, DefaultValue.ExportFormat);
            ExportFilter = RegistryMgr.GetValue<bool>(keyName, exportFilter, DefaultValue.ExportFilter);
        }

        public void Write()
        {
            RegistryMgr.SetValue(keyName, exportType, ExportType, DefaultValue.ExportType);
            RegistryMgr.SetValue(keyName, exportFormat, ExportFormat, DefaultValue.ExportFormat);
            RegistryMgr.SetValue(keyName, exportFilter, ExportFilter, DefaultValue.ExportFilter);
        }
    }
}
