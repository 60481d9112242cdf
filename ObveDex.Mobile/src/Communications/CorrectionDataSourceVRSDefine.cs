/*
 * Maps VRS connection choices to concrete NTRIP connection values through three static lookup
 * tables. A provider Company gives a server string, a Type gives its mount-point string, and a
 * Port member gives its numeric port. GetPortType runs the port mapping backwards by scanning
 * PortTable, so a stored Port can be rebuilt from a plain port number. Every declared member of
 * each enum has a table entry, so the forward lookups succeed for any defined value. They throw
 * KeyNotFoundException for undeclared casts such as (Type)(-1).
 */
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// ＶＲＳ接続時の接続情報の複数保存クラス
    /// </summary>
    public class CorrectionDataSourceVRSDefine
    {
        /// <summary>
        /// 補正情報 提供会社種別
        /// </summary>
        public enum Company
        {
            /// <summary>
            /// TerraSat Japan
            /// </summary>
            TerasatJapan,
            /// <summary>
            /// JENOBA
            /// </summary>
            Jenoba,
            /// <summary>
            /// 日本GPSデータサービス
            /// </summary>
            NipponGPSDataService
        }

        /// <summary>
        /// 補正情報 NTRIPマウントポイント定義
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// VRS_CMRx(GNSS)
            /// </summary>
            TJ_VRS_CMRx,
            /// <summary>
            /// VRS_CMR+(GNSS)
            /// </summary>
            TJ_VRS_CMR_Plus,
            /// <summary>
            /// CMR(VRS)
            /// </summary>
            TJ_VRS_CMR,
            /// <summary>
            /// RTK_CMRx(GNSS)
            /// </summary>
            TJ_RTK_CMRx,
            /// <summary>
            /// RTK_CMR+(GNSS)
            /// </summary>
            TJ_RTK_CMR_Plus,
            /// <summary>
            /// CMR(RTK)
            /// </summary>
            TJ_RTK_CMR,

            // ジェノバ
            JVR30G,
            /// <summary>
            /// JVR30 and JVR23 map in MountPointTable to strings equal to their member names.
            /// </summary>
            JVR30,
            JVR23,

            // ジェノバ
            JRR30G,
            JRR30,

            // 日本GPSデータサービス
            /// <summary>
            /// VRSGNSSCMR方式
            /// </summary>
            NS_VRS_GNSS_CMR_X,
            /// <summary>
            /// VRSGNSSCMRP方式
            /// </summary>
            NS_VRS_GNSS_CMR_P,
            /// <summary>
            /// VRSCMRP方式
            /// </summary>
            NS_VRS_CMR_PLUS,
            /// <summary>
            /// VRSCMR方式
            /// </summary>
            NS_VRS_CMR,
            /// <summary>
            /// VRSRTCM3方式
            /// </summary>
            NS_VRS_GNSS_RTCM3,
            /// <summary>
            /// VRSRTCM3.0方式
            /// </summary>
            NS_VRS_RTCM30,
            /// <summary>
            /// VRSRTCM2.3方式
            /// </summary>
            NS_VRS_RTCM23,
            /// <summary>
            /// RRSGNSSRTCM3方式
            /// </summary>
            NS_RRS_GNSS_RTCM3,
            /// <summary>
            /// RRSRTCM3.0方式
            /// </summary>
            NS_RRS_RTCM30,
            /// <summary>
            /// RRSRTCM2.3方式
            /// </summary>
            NS_RRS_RTCM23,

            /// <summary>
            /// These members follow all the provider groups, so the earlier members keep their
            /// implicit values 0 to 20 and this one is 21. MountPointTable lists them among their
            /// provider groups rather than here.
            /// </summary>
            TJ_VRS_CMR_VRS_RTCM3, //VRS_RTCM3(GNSS)
            TJ_RTK_CMR_RTK_RTCM3, //RTK_RTCM3(GNSS)

            TJ_VRS_CMR_VRS_RTCM32, //VRS_RTCM32(GNSS)
            TJ_RTK_CMR_RTK_RTCM32, //RTK_RTCM32(GNSS)

            /// <summary>
            /// The table strings add a trailing M to these two members: JVR32 maps to "JVR32M" and
            /// JRR32 to "JRR32M".
            /// </summary>
            JVR32, //JVR32M
            JRR32, //JRR32M

            NS_VRS_GNSS_RTCM32, //VRSGNSSRTCM3.2方式
            NS_RRS_GNSS_RTCM32  //RRSGNSSRTCM3.2方式
        }

        /// <summary>
        /// ポート定義
        /// </summary>
        public enum Port
        {
            /// <summary>
            /// 5001ポート
            /// </summary>
            Port5001,
            /// <summary>
            /// 5002ポート
            /// </summary>
            Port5002,
            /// <summary>
            /// 5003ポート
            /// </summary>
            Port5003,
            /// <summary>
            /// 2101ポート
            /// </summary>
            Port2101,
            /// <summary>
            /// 80ポート
            /// </summary>
            Port80,
            /// <summary>
            ///  443ポート
            /// </summary>
            Port443,
        }

        // IPアドレス定義
        private static readonly Dictionary<Company, string> CampanyTable = new Dictionary<Company, string>()
        {
              {Company.TerasatJapan, "ntrip.terasat.co.jp"},            // TerasatJapan
              {Company.Jenoba,"ntrip.jenoba.jp"},                       // JENOBA
              {Company.NipponGPSDataService,"ntrip.gpsdata.co.jp"},     // 日本GPSデータサービス
        };

        // マウントポイント種別に出力文字列を対応させるテーブル
        private static readonly Dictionary<Type, string> MountPointTable = new Dictionary<Type, string>(){
            {Type.TJ_VRS_CMRx, "VRS_CMRx(GNSS)" },
            {Type.TJ_VRS_CMR_Plus, "VRS_CMR_Plus(GNSS)" },
            {Type.TJ_VRS_CMR, "VRS_CMR" },
            {Type.TJ_VRS_CMR_VRS_RTCM3, "VRS_RTCM3(GNSS)" },
            {Type.TJ_VRS_CMR_VRS_RTCM32, "VRS_RTCM32(GNSS)" },
            {Type.TJ_RTK_CMRx, "RTK_CMRx(GNSS)" },
            {Type.TJ_RTK_CMR_Plus, "RTK_CMR_Plus(GNSS)" },
            {Type.TJ_RTK_CMR, "RTK_CMR" },
            {Type.TJ_RTK_CMR_RTK_RTCM3, "RTK_RTCM3(GNSS)" },
            {Type.TJ_RTK_CMR_RTK_RTCM32, "RTK_RTCM32(GNSS)" },
            {Type.JVR32, "JVR32M" },
            {Type.JVR30G, "JVR30G" },
            {Type.JVR30, "JVR30"},
            {Type.JVR23, "JVR23"},

            {Type.JRR32, "JRR32M"},
            {Type.JRR30G, "JRR30G"},
            {Type.JRR30,"JRR30"},

            {Type.NS_VRS_GNSS_CMR_X, "VRS_GNSS_CMR_X"},
            {Type.NS_VRS_GNSS_CMR_P,"VRS_GNSS_CMR_P"},
            {Type.NS_VRS_CMR_PLUS,"VRS_CMR_PLUS"},
            {Type.NS_VRS_CMR,"VRS_CMR"},
            {Type.NS_VRS_GNSS_RTCM32,"VRS_GNSS_RTCM32"},
            {Type.NS_VRS_GNSS_RTCM3,"VRS_GNSS_RTCM3"},
            {Type.NS_VRS_RTCM30,"VRS_RTCM30"},
            {Type.NS_VRS_RTCM23,"VRS_RTCM23"},
            {Type.NS_RRS_GNSS_RTCM32,"RRS_GNSS_RTCM32"},
            {Type.NS_RRS_GNSS_RTCM3,"RRS_GNSS_RTCM3"},
            {Type.NS_RRS_RTCM30,"RRS_RTCM30"},
            {Type.NS_RRS_RTCM23,"RRS_RTCM23"}
        };

        // ポートテーブルテーブル
        private static readonly Dictionary<Port, int> PortTable = new Dictionary<Port, int>()
        {
            {Port.Port5001, 5001},
            {Port.Port5002, 5002},
            {Port.Port5003, 5003},
            {Port.Port2101, 2101},
            {Port.Port80, 80},
            {Port.Port443, 443}
        };

        /// <summary>
        /// ＩＰアドレスを取得する
        /// </summary>
        /// <param name="company">補正情報提供会社</param>
        /// <returns>ＩＰアドレス</returns>
        public static string GetIPAddress(Company company)
        {
            // A Company value outside the three declared members is not a key in CampanyTable, so
            // the indexer throws KeyNotFoundException. GetSettings uses the returned string as
            // ServerAddress.
            return (CampanyTable[company]);
        }

        /// <summary>
        /// NTRIPマウントポイントを取得する
        /// </summary>
        /// <param name="type">NTRIPマウントポイント</param>
        /// <returns></returns>
        public static string GetMountPoint(Type type)
        {
            // Each declared Type member has an entry. The (Type)(-1) that CorrectionDataSourceVRS
            // uses to mark an unset DataFormat has none, so it throws KeyNotFoundException here.
            return (MountPointTable[type]);
        }

        /// <summary>
        /// ポート種別から値を取得する
        /// </summary>
        /// <param name="port">ポート種別</param>
        /// <returns>ポート情報</returns>
        public static int GetPort(Port port)
        {
            // Forward lookup for the six defined members; for example, Port.Port2101 returns 2101.
            // (Port)(-1) is not a key and throws KeyNotFoundException.
            return PortTable[port];
        }

        /// <summary>
        /// ポート値からポート種別を取得する
        /// </summary>
        /// <param name="port">ポート番号</param>
        /// <returns>ポート種別</returns>
        public static Port GetPortType(int port)
        {
            // Linear scan over the six entries. The port numbers are distinct, so at most one key
            // can match; for example, 443 returns Port.Port443.
            foreach (KeyValuePair<Port, int> p in PortTable)
            {
                if (p.Value == port)
                {
                   return p.Key;
                }
            }

            // No entry matched (for example, 0 or 8080), so an undeclared Port with value -1 is
            // returned instead of throwing. If that value is stored and later passed to GetPort,
            // the lookup throws KeyNotFoundException.
            return (Port)(-1);
        }
    }
}
