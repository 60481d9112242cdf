/*
 * Keeps the last used pole offsets between sessions through RegistryMgr, as two values under one
 * key. Read loads both, passing a height default of 0.0 and a width default of 1.0, and Write
 * stores both with the same defaults. The pole edit view reads these values to prefill a new pole
 * and writes them after each save.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    internal class XSectionPolePrmIO
    {
        private const string RegOffsetH = "OffsetH";

        private const string RegOffsetW = "OffsetW";

        public Distance OffsetH
        {
            get;
            set;
        }

        /// <summary>
        /// Signed width: positive means right and negative means left, matching how the pole edit
        /// view encodes the side.
        /// </summary>
        public Distance OffsetW
        {
            get;
            set;
        }

        public void Read()
        {
            this.OffsetH = RegistryMgr.GetValue<Distance>(RegKeyName, XSectionPolePrmIO.RegOffsetH, XSectionPolePrmIO.DefaultValue.OffsetH);
            this.OffsetW = RegistryMgr.GetValue<Distance>(RegKeyName, XSectionPolePrmIO.RegOffsetW, XSectionPolePrmIO.DefaultValue.OffsetW);
        }

        public void Write()
        {
            RegistryMgr.SetValue<Distance>(RegKeyName, XSectionPolePrmIO.RegOffsetH, this.OffsetH, XSectionPolePrmIO.DefaultValue.OffsetH);
            RegistryMgr.SetValue<Distance>(RegKeyName, XSectionPolePrmIO.RegOffsetW, this.OffsetW, XSectionPolePrmIO.DefaultValue.OffsetW);
        }

        //---------------------------------------
        // プロパティ
        //---------------------------------------

        private static string RegKeyName
        {
            get
            {
                return "App\\XSectionWidth";
            }
        }

        //---------------------------------------
        // 規定値
        //---------------------------------------

        private class DefaultValue
        {
            public static readonly Distance OffsetH = (Distance)0.0;

            /// <summary>
            /// A positive width default places a first pole on the right side at width 1.00.
            /// </summary>
            public static readonly Distance OffsetW = (Distance)1.0;
        }
    }
}
