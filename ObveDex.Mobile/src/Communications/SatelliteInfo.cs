/*
 * Holds the satellite list that GNSSControl fills from the sensor before raising SatellitesUpdate.
 * Copy builds a new list from a source, and Clear empties the current list in place.
 */
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// GNSSの衛星計測情報をアプリケーション層に対し提供するクラス.
    /// </summary>
    public class SatelliteInfo
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public SatelliteInfo()
        {
            Sattelites = new List<ISatellite>();
        }

        /// <summary>
        /// 衛星.
        /// </summary>
        public List<ISatellite> Sattelites { get; set; }

        /// <summary>
        /// インプットデータからデータをコピーします.
        /// </summary>
        /// <param name="input">コピー元.</param>
        public void Copy(SatelliteInfo input)
        {
            if (input != null)
            {
                // A new list instead of clearing the old one, so a list a subscriber already holds
                // is not changed by the next update; the ISatellite items are shared references.
                Sattelites = new List<ISatellite>();
                Sattelites.AddRange(input.Sattelites);
            }
            else
            {
                // A null source empties the current list instead of replacing it.
                Clear();
            }
        }

        /// <summary>
        /// クリアします.
        /// </summary>
        public void Clear()
        {
            // The setter is public, so the list may be null and is only cleared when present.
            if (Sattelites != null)
            {
                Sattelites.Clear();
            }
        }
    }
}
