/*
 * Holds two GNSS settings, a projection zone number and a geoid name, and moves them to and from
 * RegistryMgr under one settings key. Read fills both properties, passing the DefaultValue entries
 * as fallbacks, and Write stores both exactly as they stand.
 */
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// GNSSパラメータ
    /// </summary>
    public class GNSSPrmIO
    {
        private class DefaultValue
        {
            public static readonly int Zone = 0;
            public static readonly string Geoid = string.Empty;
        }

        #region 保存キー
        private const string m_Key = @"Settings\Gnss";
        private const string m_RegZone = "Zone";            // 投影帯
        private const string m_RegGeoid = "Geoid";          // 使用Geoid
        #endregion

        public int Zone { get; set; }                // 投影帯
        public string Geoid { get; set; }            // 使用Geoid


        /// <summary>
        /// このパラメータを取得します。
        /// </summary>
        public void Read()
        {
            // Call Read before Write unless both properties have been set, since Write stores
            // whatever they currently hold.
            Zone = Common.RegistryMgr.GetValue<int>(m_Key, m_RegZone, DefaultValue.Zone);
            Geoid = Common.RegistryMgr.GetValue<string>(m_Key, m_RegGeoid, DefaultValue.Geoid);
        }

        /// <summary>
        /// このパラメータを保存します。
        /// </summary>
        public void Write()
        {
            Common.RegistryMgr.SetValue(m_Key, m_RegZone, Zone);
            Common.RegistryMgr.SetValue(m_Key, m_RegGeoid, Geoid);
        }
    }
}
