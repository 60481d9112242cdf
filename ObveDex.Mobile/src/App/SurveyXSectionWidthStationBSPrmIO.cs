/*
 * Keeps three station settings for cross-section width survey: instrument position, backsight
 * point and height reference point. It stores them as named values under one registry key. Read
 * loads all three and Write saves all three, each paired with its entry in DefaultValue. Until
 * Read runs, the properties hold their enum defaults.
 */
using System.Xml.Serialization;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 器械設置高さのパラメータ の概要の説明です
    /// </summary>
    class SurveyXSectionWidthStationBSPrmIO
    {
        #region プロパティ

        public InstrumentPosition InstrumentPosition { get; set; }
        public XSectionBSPoint XSectionBSPoint { get; set; }
        public XSectionHeightRefPoint XSectionHeightRefPoint { get; set; }

        #endregion

        #region メソッド

        // ポイントデータの読み込み
        public void Read()
        {

            // Read and Write pass each value name with the same DefaultValue entry, so a default
            // is defined in one place for both directions.
            this.InstrumentPosition = RegistryMgr.GetValue<InstrumentPosition>(RegKeyName, RegInstrumentPosition, 
                                                  DefaultValue.InstrumentPosition);
            this.XSectionBSPoint = RegistryMgr.GetValue<XSectionBSPoint>(RegKeyName, RegXSectionBSPoint,
                                                       DefaultValue.XSectionBSPoint);
            this.XSectionHeightRefPoint = RegistryMgr.GetValue<XSectionHeightRefPoint>(RegKeyName, RegXSectionHeightRefPoint,
                                                            DefaultValue.XSectionHeightRefPoint);
        }

        /// <summary>
        /// ポイントデータの書き込み
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue(RegKeyName, RegInstrumentPosition, this.InstrumentPosition, DefaultValue.InstrumentPosition);
            RegistryMgr.SetValue(RegKeyName, RegXSectionBSPoint, this.XSectionBSPoint, DefaultValue.XSectionBSPoint);
            RegistryMgr.SetValue(RegKeyName, RegXSectionHeightRefPoint, this.XSectionHeightRefPoint, DefaultValue.XSectionHeightRefPoint);
        }

        #endregion

        #region プライベート クラス

        /// <summary>
        /// デフォルト値 
        /// </summary>
        class DefaultValue
        {
            #region フィールド

            public static readonly InstrumentPosition InstrumentPosition = InstrumentPosition.Other;
            public static readonly XSectionBSPoint XSectionBSPoint = XSectionBSPoint.Center;
            public static readonly XSectionHeightRefPoint XSectionHeightRefPoint = XSectionHeightRefPoint.Center;

            #endregion
        }

        #endregion

        #region コンストラクタ

        #endregion

        //-------------------------------------------------------------------
        // ローカル関数
        //-------------------------------------------------------------------
        #region フィールド
        /// <summary>
        /// レジストリ名
        /// </summary>
        private static string RegKeyName
        {
            // Builds the key path App\SurveyXSectionWidth, under which all three values are
            // stored.
            get
            {
                return @"App\" + "SurveyXSectionWidth";
            }
        }

        /// <summary>
        /// These value names are where the settings are stored, so renaming one means values saved
        /// under the old name are no longer read.
        /// </summary>
        private const string RegInstrumentPosition = "InstrumentPosition";
        private const string RegXSectionBSPoint = "XSectionBSPoint";
        private const string RegXSectionHeightRefPoint = "XSectionHeightRefPoint";

        #endregion
    }
}
