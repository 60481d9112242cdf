/*
 * Loads and saves the seven point-name prefixes of a PointPrefixInfo through RegistryMgr, all
 * under one shared key. Read builds a new object, fetching each field by its own "prefix.." value
 * name and passing the matching DefaultValue string as the fallback. Write stores each field under
 * the same name with the same default, so the two methods stay symmetric.
 */
namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.DBManager;

    class RoadInfoPrmIO
    {
        /// <summary>
        /// Shared key under which all seven prefix values are read and written; if it changes, Read
        /// no longer finds values stored under the old key.
        /// </summary>
        const string PrefixKey = "Project";

        /// <summary>Road name</summary>
        private const string m_RoadNameValue = "RoadName";

        /// <summary>
        /// Fallback strings for each prefix, used by both Read and Write so they agree; KA and KE
        /// have no trailing dot, unlike the others.
        /// </summary>
        private class DefaultValue
        {
            public static readonly string PrefixNO = "NO.";
            public static readonly string PrefixIP = "IP.";
            public static readonly string PrefixBC = "BC.";
            public static readonly string PrefixEC = "EC.";
            public static readonly string PrefixKA = "KA";
            public static readonly string PrefixKE = "KE";
            public static readonly string PrefixSP = "SP.";
        }

        public static PointPrefixInfo Read()
        {
            PointPrefixInfo pre = new PointPrefixInfo()
            {
                PrefixNO = RegistryMgr.GetValue<string>(PrefixKey, "prefixNO", DefaultValue.PrefixNO),
                PrefixIP = RegistryMgr.GetValue<string>(PrefixKey, "prefixIP", DefaultValue.PrefixIP),
                PrefixBC = RegistryMgr.GetValue<string>(PrefixKey, "prefixBC", DefaultValue.PrefixBC),
                PrefixEC = RegistryMgr.GetValue<string>(PrefixKey, "prefixEC", DefaultValue.PrefixEC),
                PrefixKA = RegistryMgr.GetValue<string>(PrefixKey, "prefixKA", DefaultValue.PrefixKA),
                PrefixKE = RegistryMgr.GetValue<string>(PrefixKey, "prefixKE", DefaultValue.PrefixKE),
                PrefixSP = RegistryMgr.GetValue<string>(PrefixKey, "prefixSP", DefaultValue.PrefixSP),
            };

            return pre;
        }

        /// <summary>
        /// Stores nothing and returns false for a null argument; otherwise writes all seven values
        /// and returns true without inspecting what SetValue did.
        /// </summary>
        public static bool Write(PointPrefixInfo pre)
        {
            if (pre != null)
            {
                RegistryMgr.SetValue<string>(PrefixKey, "prefixNO", pre.PrefixNO, DefaultValue.PrefixNO);
                RegistryMgr.SetValue<string>(PrefixKey, "prefixIP", pre.PrefixIP, DefaultValue.PrefixIP);
                RegistryMgr.SetValue<string>(PrefixKey, "prefixBC", pre.PrefixBC, DefaultValue.PrefixBC);
                RegistryMgr.SetValue<string>(PrefixKey, "prefixEC", pre.PrefixEC, DefaultValue.PrefixEC);
                RegistryMgr.SetValue<string>(PrefixKey, "prefixKA", pre.PrefixKA, DefaultValue.PrefixKA);
                RegistryMgr.SetValue<string>(PrefixKey, "prefixKE", pre.PrefixKE, DefaultValue.PrefixKE);
                RegistryMgr.SetValue<string>(PrefixKey, "prefixSP", pre.PrefixSP, DefaultValue.PrefixSP);
                return true;
            }

            return false;
        }
    }
}
