/*
 * Keeps the horizontal and vertical residual tolerances for coordinate transformation as two
 * integers in the registry under Settings\TransCoord. Read loads them and falls back to 10 and 50
 * when they are absent; Write stores the current values. Callers create an instance, call Read,
 * change the properties, and then call Write, as the settings view does.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標変換のパラメータ
    /// </summary>
    public class TransCoordPrmIO
    {
        /// <summary>
        /// Every instance shares this one registry key, so all readers see the last values written.
        /// </summary>
        private const string m_Key = @"Settings\TransCoord";
        /// <summary>
        /// 水平差
        /// </summary>
        private const string m_RegSDDiff = "SDDiff";
        /// <summary>
        /// 垂直差
        /// </summary>
        private const string m_RegHDDiff = "HDDiff";

        /// <summary>
        /// 水平差
        /// </summary>
        public int SDDiff { get; set; }

        /// <summary>
        /// 垂直差
        /// </summary>
        public int HDiff { get; set; }

       
        #region デフォルト値

        /// <summary>
        /// Defaults used by both Read and Write: 10 for horizontal and 50 for vertical, in the
        /// millimetre units shown in the settings fields.
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// 水平差
            /// </summary>
            public static readonly int SDDiff = 10;

            /// <summary>
            /// 垂直差
            /// </summary>
            public static readonly int HDDiff = 50;
        }

        #endregion

        #region 読み込み書き込み

        /// <summary>
        /// 読み込み
        /// </summary>
        public void Read()
        {
            // The vertical value is stored under the name "HDDiff", while its property is HDiff.
            this.SDDiff = RegistryMgr.GetValue<int>(m_Key, m_RegSDDiff, DefaultValue.SDDiff);
            this.HDiff = RegistryMgr.GetValue<int>(m_Key, m_RegHDDiff, DefaultValue.HDDiff);
        }

        /// <summary>
        /// 書き込み
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue<int>(m_Key, m_RegSDDiff, this.SDDiff, DefaultValue.SDDiff);
            RegistryMgr.SetValue<int>(m_Key, m_RegHDDiff, this.HDiff, DefaultValue.HDDiff);
        }

        #endregion
    }
}
