/*
 * Holds satellite selection settings: a minimum angle plus on/off flags for GLONASS, Galileo,
 * QZSS, L2C and L5. A new instance starts at 15 with every flag on except L5.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Communications
{
    public class GNSSSatelliteMask
    {
        public GNSSSatelliteMask()
        {
            MinimumAngle = (Angle)15.0;
            Glonass = true;
            Galileo = true;
            L2C = true;
            L5 = false;
            Qzss = true;
        }
        public Angle MinimumAngle { get; set; }

        public bool Glonass { get; set; }

        public bool Galileo { get; set; }

        public bool L2C { get; set; }

        public bool L5 { get; set; }

        public bool Qzss { get; set; }
    }
}
