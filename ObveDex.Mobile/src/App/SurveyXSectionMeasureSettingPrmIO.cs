/*
 * Stores the cross-section measurement record type under the Settings\SurveyXSection key through
 * RegistryMgr. Both setting screens write it, and both coordinate measuring screens read it.
 */
namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.Common;

    /// <summary>
    /// 断面座標測定設定情報ファイル管理クラス
    /// </summary>
    public class SurveyXSectionMeasureSettingPrmIO
    {
        #region 項目名定数


        /// <summary>記録方法</summary>
        private const string RegRecordType = "RecordType";
        #endregion


        #region アクセサプロパティ

        /// <summary> 計測結果記録方法 </summary>
        public TargetSetData.TargetRecordType RecordType { get; set; }

        #endregion

        /// <summary>
        /// 既定値
        /// </summary>
        private class DefaultValue
        {
            /// <summary>計測結果記録方法</summary>
            public static readonly TargetSetData.TargetRecordType RecordType = TargetSetData.TargetRecordType.Record;
        }

        /// <summary>
        /// レジストリ情報の読み込み
        /// </summary>
        public void Read()
        {
            // When no value is stored, Read yields Record, so automatic recording is on by
            // default.
            this.RecordType = RegistryMgr.GetValue(RegKeyName, RegRecordType, DefaultValue.RecordType);
        }

        /// <summary>
        /// レジストリ情報の書き込み
        /// </summary>
        public void Write()
        {
            // Write passes the default along with the current value.
            RegistryMgr.SetValue(RegKeyName, RegRecordType, this.RecordType, DefaultValue.RecordType);
        }

        /// <summary>登録キー名称</summary>
        private static string RegKeyName
        {
            // This single key is shared by every screen that uses this class.
            get { return @"Settings\SurveyXSection"; }
        }
    }
}
