/*
 * Keeps four on/off choices for which output formats the GNSS report export produces and persists
 * them as booleans under Settings\IO\GNSSReport. Read loads each flag with its DefaultValue entry
 * as fallback, and Write stores all four back, each paired with that same default. There is no
 * constructor, so until Read runs every flag is false rather than taken from the DefaultValue
 * table. Read has to come first for the defaults to apply.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// All four properties are public and set separately, so any combination of formats, including
    /// none, can be stored.
    /// </summary>
    public class InportExportGNSSReportPrmIO
    {
        #region ----- プロパティ -----

        #region --- IsShuboKibo
        /// <summary>
        /// 出力フォーマット：守谷帳票
        /// </summary>
        public bool IsShuboKibo
        {
            get;
            set;
        }
        #endregion

        #region --- IsCoordExchange
        /// <summary>
        /// 出力フォーマット：座標交換型式
        /// </summary>
        public bool IsCoordExchange
        {
            get;
            set;
        }
        #endregion

        #region --- IsDiff
        /// <summary>
        /// 出力フォーマット：単点記録で座標差
        /// </summary>
        public bool IsDiff
        {
            get;
            set;
        }
        #endregion

        #region --- IsCoordList
        /// <summary>
        /// 出力フォーマット：座標リスト
        /// </summary>
        public bool IsCoordList
        {
            get;
            set;
        }
        #endregion

        #endregion

        #region ----- メソッド -----

        #region --- Read
        /// <summary>
        /// 設定読み込み
        /// </summary>
        public void Read()
        {
            // The fallbacks are true, true, true and false respectively, taken from DefaultValue.
            IsShuboKibo = RegistryMgr.GetValue<bool>(m_Key, m_RegIsShuboKibo, DefaultValue.IsShuboKibo);
            IsCoordExchange = RegistryMgr.GetValue<bool>(m_Key, m_RegIsCoordExchange, DefaultValue.IsCoordExchange);
            IsDiff = RegistryMgr.GetValue<bool>(m_Key, m_RegIsDiff, DefaultValue.IsDiff);
            IsCoordList = RegistryMgr.GetValue<bool>(m_Key, m_RegIsCoordList, DefaultValue.IsCoordList);
        }
        #endregion

        #region --- Write
        /// <summary>
        /// 設定書き込み
        /// </summary>
        public void Write()
        {
            // Each flag goes to the same value name that Read uses, and the m_Reg constants tie
            // Read and Write together. Renaming one means values stored under the old name are no
            // longer read back.
            RegistryMgr.SetValue<bool>(m_Key, m_RegIsShuboKibo, IsShuboKibo, DefaultValue.IsShuboKibo);
            RegistryMgr.SetValue<bool>(m_Key, m_RegIsCoordExchange, IsCoordExchange, DefaultValue.IsCoordExchange);
            RegistryMgr.SetValue<bool>(m_Key, m_RegIsDiff, IsDiff, DefaultValue.IsDiff);
            RegistryMgr.SetValue<bool>(m_Key, m_RegIsCoordList, IsCoordList, DefaultValue.IsCoordList);
        }
        #endregion

        #endregion

        #region ----- 内部クラス -----

        #region --- DefaultValue
        /// <summary>
        /// デフォルト値
        /// </summary>
        private static class DefaultValue
        {
            /// <summary>
            /// A static class with readonly fields, so these defaults are fixed at type
            /// initialization and shared by Read and Write.
            /// </summary>
            public static readonly bool IsShuboKibo = true;
            public static readonly bool IsCoordExchange = true;
            public static readonly bool IsDiff = true;
            public static readonly bool IsCoordList = false;
        }
        #endregion

        #endregion

        #region ----- メンバ変数 -----

        /// <summary>
        /// キー
        /// </summary>
        private const string m_Key = "Settings\\IO\\GNSSReport";

        // 守谷帳票
        private const string m_RegIsShuboKibo = "IsShuboKibo";
        // 座標交換型式
        private const string m_RegIsCoordExchange = "IsCoordExchange";
        // 単点記録で座標差
        private const string m_RegIsDiff = "IsDiff";
        // 座標リスト
        private const string m_RegIsCoordList = "IsCoordList";

        #endregion
    }
}
