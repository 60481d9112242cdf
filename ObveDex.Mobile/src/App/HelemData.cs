/*
 * A mutable record for one element row: its line and point kinds, a name, several Distance values,
 * a tangent Angle and an integer PI_ID, with no behavior beyond the defaults set in the
 * constructor.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class HelemData
    {
        /// <summary>
        /// N, E, CumulativeDist and TangentAngle start at their DataEmpty markers, while SR, A and
        /// ER start at numeric zero. Only the first group can be told apart from a value that was
        /// never set.
        /// </summary>
        public HelemData()
        {
            this.LineType = LineType.Straight;
            this.PTType = PTType.IP;
            this.Name = string.Empty;
            this.N = Distance.DataEmpty;
            this.E = Distance.DataEmpty;
            this.SR = 0;
            this.A = 0;
            this.TangentAngle = Angle.DataEmpty;
            this.ER = 0;
            this.CumulativeDist = Distance.DataEmpty;
            this.PI_ID = 0;
        }

        public LineType LineType { get; set; }

        public PTType PTType { get; set; }

        public string Name { get; set; }

        public Distance N { get; set; }

        public Distance E { get; set; }

        public Distance CumulativeDist { get; set; }

        public Angle TangentAngle { get; set; }

        public Distance SR { get; set; }

        public Distance A { get; set; }

        public Distance ER { get; set; }

        public int PI_ID { get; set; }
    }
}
