/// <summary>
/// ファイルインポートエクスポート機能群のエクスポート時のフィルタ属性設定値を読み書きするクラス
/// </summary>
using System;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// ファイルインポートエクスポート機能群のエクスポート時のフィルタ属性設定値を読み書きする
    /// </summary>
    class DataExchangeExportFilterPrmIO
    {
        /// <summary>
        /// 日時フィルタの有効無効
        /// </summary>
        public bool IsFilterDateTime { get; set; }

        /// <summary>
        /// 測点フィルタの有効無効
        /// </summary>
        public bool IsFilterStation { get; set; }

        /// <summary>
        /// フィルタ属性の有効無効
        /// </summary>
        public bool IsFilterAttribute { get; set; }
        
        /// <summary>
        /// BMの有効無効
        /// </summary>
        public bool IsFilterAttribute_BM { get; set; }

        /// <summary>
        /// CCの有効無効
        /// </summary>
        public bool IsFilterAttribute_CC { get; set; }

        /// <summary>
        /// UDFの有効無効
        /// </summary>
        public bool IsFilterAttribute_UDF { get; set; }

        /// <summary>
        /// CPの有効無効
        /// </summary>
        public bool IsFilterAttribute_CP { get; set; }

        /// <summary>
        /// CP-GNSSの有効無効
        /// </summary>
        public bool IsFilterAttribute_CP_GNSS { get; set; }

        /// <summary>
        /// EMの有効無効
        /// </summary>
        public bool IsFilterAttribute_EM { get; set; }

        /// <summary>
        /// SSの有効無効
        /// </summary>
        public bool IsFilterAttribute_SS { get; set; }

        /// <summary>
        /// SS-GNSSの有効無効
        /// </summary>
        public bool IsFilterAttribute_SS_GNSS { get; set; }

        /// <summary>
        /// レジストリキー名称
        /// </summary>
        private static string RegKeyName
        {
            get
            {
                // Every value of this class is stored under this single key, so the date/time,
                // station and attribute settings share one location and are told apart only by
                // value name.
                return "App\\" + "DataExchangeFilter";
            }
        }

        /// <summary>
        /// フィルタの有効無効設定値登録名
        /// </summary>
        private readonly string RegIsFilterDateTime = "IsFilterDateTime";
        /// <summary>
        /// Each value name matches its property name. For example, IsFilterStation is stored under
        /// the value name IsFilterStation.
        /// </summary>
        private readonly string RegIsFilterStation = "IsFilterStation";

        /// <summary>
        /// This master switch for the attribute group is always written together with the eight
        /// per-attribute flags, by Write(Type.Attribute).
        /// </summary>
        private readonly string RegIsFilterAttribute = "IsFilterAttribute";

        /// <summary>
        /// BMの有効無効設定
        /// </summary>
        readonly string RegIsFilterAttribute_BM = "IsFilterAttribute_BM";

        /// <summary>
        /// CCの有効無効設定
        /// </summary>
        readonly string RegIsFilterAttribute_CC = "IsFilterAttribute_CC";

        /// <summary>
        /// UDFの有効無効設定
        /// </summary>
        readonly string RegIsFilterAttribute_UDF = "IsFilterAttribute_UDF";

        /// <summary>
        /// CPの有効無効設定
        /// </summary>
        readonly string RegIsFilterAttribute_CP = "IsFilterAttribute_CP";

        /// <summary>
        /// CP-GNSSの有効無効設定
        /// </summary>
        readonly string RegIsFilterAttribute_CP_GNSS = "IsFilterAttribute_CP_GNSS";

        /// <summary>
        /// EMの有効無効設定
        /// </summary>
        readonly string RegIsFilterAttribute_EM = "IsFilterAttribute_EM";

        /// <summary>
        /// SSの有効無効設定
        /// </summary>
        readonly string RegIsFilterAttribute_SS = "IsFilterAttribute_SS";

        /// <summary>
        /// SS-GNSSの有効無効設定
        /// </summary>
        readonly string RegIsFilterAttribute_SS_GNSS = "IsFilterAttribute_SS_GNSS";

        /// <summary>
        /// 書き込むフィルタの種別
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Type chooses which group Write stores. Read always loads all eleven values, so one
            /// instance can be read, partly changed, and written back group by group.
            /// </summary>
            DateTime,
            Station,
            Attribute
        }

        /// <summary>
        /// フィルタ属性の有効無効のデフォルト値
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// These defaults are the fallback in Read and are also passed to SetValue in Write.
            /// With nothing saved, Read gives the master switch on, SS and SS-GNSS on, and the
            /// other six attributes off.
            /// </summary>
            public static readonly bool IsFilterAttribute_BM = false;
            public static readonly bool IsFilterAttribute_CC = false;
            public static readonly bool IsFilterAttribute_UDF = false;
            public static readonly bool IsFilterAttribute_CP = false;
            public static readonly bool IsFilterAttribute_CP_GNSS = false;
            public static readonly bool IsFilterAttribute_EM = false;
            public static readonly bool IsFilterAttribute_SS = true;
            public static readonly bool IsFilterAttribute_SS_GNSS = true;
            /// <summary>
            /// The date/time and station filters are also on by default, independent of the
            /// attribute group.
            /// </summary>
            public static readonly bool IsFilterDateTime = true;
            public static readonly bool IsFilterAttribute = true;
            public static readonly bool IsFilterStation = true;
        }

        /// <summary>
        /// フィルタ属性を読み込む
        /// </summary>
        public void Read()
        {
            // Each GetValue call supplies its own default, so a missing value affects only that
            // one property and not the rest of the read.
            this.IsFilterDateTime = RegistryMgr.GetValue(RegKeyName, RegIsFilterDateTime, DefaultValue.IsFilterDateTime);
            this.IsFilterStation = RegistryMgr.GetValue(RegKeyName, RegIsFilterStation, DefaultValue.IsFilterStation);

            this.IsFilterAttribute = RegistryMgr.GetValue(RegKeyName, RegIsFilterAttribute, DefaultValue.IsFilterAttribute);
            this.IsFilterAttribute_BM = RegistryMgr.GetValue(RegKeyName, RegIsFilterAttribute_BM, DefaultValue.IsFilterAttribute_BM);
            this.IsFilterAttribute_CC = RegistryMgr.GetValue(RegKeyName, RegIsFilterAttribute_CC, DefaultValue.IsFilterAttribute_CC);
            this.IsFilterAttribute_UDF = RegistryMgr.GetValue(RegKeyName, RegIsFilterAttribute_UDF, DefaultValue.IsFilterAttribute_UDF);
            this.IsFilterAttribute_CP = RegistryMgr.GetValue(RegKeyName, RegIsFilterAttribute_CP, DefaultValue.IsFilterAttribute_CP);
            this.IsFilterAttribute_CP_GNSS = RegistryMgr.GetValue(RegKeyName, RegIsFilterAttribute_CP_GNSS, DefaultValue.IsFilterAttribute_CP_GNSS);
            this.IsFilterAttribute_EM = RegistryMgr.GetValue(RegKeyName, RegIsFilterAttribute_EM, DefaultValue.IsFilterAttribute_EM);
            this.IsFilterAttribute_SS = RegistryMgr.GetValue(RegKeyName, RegIsFilterAttribute_SS, DefaultValue.IsFilterAttribute_SS);
            this.IsFilterAttribute_SS_GNSS = RegistryMgr.GetValue(RegKeyName, RegIsFilterAttribute_SS_GNSS, DefaultValue.IsFilterAttribute_SS_GNSS);
        }

        /// <summary>
        /// フィルタ属性を書き込む
        /// </summary>
        public void Write(DataExchangeExportFilterPrmIO.Type type)
        {
            // Each case writes only its own group's values, so saving one filter page does not
            // overwrite settings held by another page.
            switch (type)
            {
                case DataExchangeExportFilterPrmIO.Type.DateTime:
                    // Only the date/time flag is written here; the other ten properties of this
                    // instance are ignored.
                    RegistryMgr.SetValue<bool>(RegKeyName, RegIsFilterDateTime, IsFilterDateTime, DefaultValue.IsFilterDateTime);
                    break;

                case DataExchangeExportFilterPrmIO.Type.Station:
                    // Only the station flag is written here.
                    RegistryMgr.SetValue<bool>(RegKeyName, RegIsFilterStation, IsFilterStation, DefaultValue.IsFilterStation);
                    break;

                case DataExchangeExportFilterPrmIO.Type.Attribute:
                    // The master switch is written first, then all eight attribute flags. The
                    // flags are written whatever the master switch is, so turning it off does not
                    // clear them.
                    RegistryMgr.SetValue<bool>(RegKeyName, RegIsFilterAttribute, IsFilterAttribute, DefaultValue.IsFilterAttribute);
                    RegistryMgr.SetValue<bool>(RegKeyName, RegIsFilterAttribute_BM, IsFilterAttribute_BM, DefaultValue.IsFilterAttribute_BM);
                    RegistryMgr.SetValue<bool>(RegKeyName, RegIsFilterAttribute_CC, IsFilterAttribute_CC, DefaultValue.IsFilterAttribute_CC);
                    RegistryMgr.SetValue<bool>(RegKeyName, RegIsFilterAttribute_UDF, IsFilterAttribute_UDF, DefaultValue.IsFilterAttribute_UDF);
                    RegistryMgr.SetValue<bool>(RegKeyName, RegIsFilterAttribute_CP, IsFilterAttribute_CP, DefaultValue.IsFilterAttribute_CP);
                    RegistryMgr.SetValue<bool>(RegKeyName, RegIsFilterAttribute_CP_GNSS, IsFilterAttribute_CP_GNSS, DefaultValue.IsFilterAttribute_CP_GNSS);
                    RegistryMgr.SetValue<bool>(RegKeyName, RegIsFilterAttribute_EM, IsFilterAttribute_EM, DefaultValue.IsFilterAttribute_EM);
                    RegistryMgr.SetValue<bool>(RegKeyName, RegIsFilterAttribute_SS, IsFilterAttribute_SS, DefaultValue.IsFilterAttribute_SS);
                    RegistryMgr.SetValue<bool>(RegKeyName, RegIsFilterAttribute_SS_GNSS, IsFilterAttribute_SS_GNSS, DefaultValue.IsFilterAttribute_SS_GNSS);
                    break;

                // A Type value outside the three cases writes nothing.
                default:
                    break;
            }
        }
    }
}
