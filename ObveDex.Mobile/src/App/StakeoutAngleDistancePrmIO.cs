/*
 * Loads and saves the last angle-distance stakeout length and vertical difference under the
 * App\StakeoutAngle key through RegistryMgr. When nothing is stored, Read falls back to 5.0 for
 * Length and to an empty distance for VerticalDiff; Write passes the same defaults along with the
 * values.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    internal class StakeoutAngleDistancePrmIO
    {
        /// <summary>
        /// Read and Write share these defaults, so both sides use the same fallback values.
        /// </summary>
        private class DefaultValue
        {
            public static readonly Distance Length       = (Distance)5.0;
            public static readonly Distance VerticalDiff = Distance.DataEmpty;
        }

        // レジストリキー名
        private const string RegLength       = "Length";
        private const string RegVerticalDiff = "VerticalDiff";

        public Distance Length       { get; set; }
        public Distance VerticalDiff { get; set; }

        public void Read()
        {
            Length        = RegistryMgr.GetValue( RegKeyName, RegLength,       DefaultValue.Length );
            VerticalDiff  = RegistryMgr.GetValue( RegKeyName, RegVerticalDiff, DefaultValue.VerticalDiff );
        }

        public void Write()
        {
            RegistryMgr.SetValue( RegKeyName, RegLength,       Length,       DefaultValue.Length );
            RegistryMgr.SetValue( RegKeyName, RegVerticalDiff, VerticalDiff, DefaultValue.VerticalDiff );
        }

        private static string RegKeyName
        {
            get
            {
                return @"App\StakeoutAngle";
            }
        }
    }
}
