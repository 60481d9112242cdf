/*
 * Abstract base for one road-alignment element, holding the element length, the cumulative
 * distance at its start and the bearing of its start tangent. Subclasses fill the length in
 * CalcLineParameters and answer tangent and point-projection queries from it. Callers must set
 * CumulativeDist, and for curves also TangentLineAngle, before SearchPoint, whose implementations
 * throw InvalidOperationException otherwise.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.DBManager;
using System.Xml;

namespace ObveDex.Mobile.Calculation
{
    public abstract class LineElement
    {
        /// <summary>
        /// Tolerance below which a distance counts as zero or two points as coinciding.
        /// </summary>
        protected const double EquivalenceRangeOfSearch = 0.00005;

        /// <summary>
        /// cumulativeDistField is the station at the element's start and is added to any distance
        /// found along it.
        /// </summary>
        protected Distance lengthField, cumulativeDistField;
        protected Angle tangentLineAngleField;

        public abstract void CalcLineParameters(Coordinate startElementPoint, Coordinate endElementPoint, bool forceRecalcDist);
        public abstract Angle CalcTangentLineAngle(Coordinate startElementPoint, Coordinate endElementPoint, Distance li);
        public abstract RoadPositionInfo SearchPoint(Coordinate startPoint, Coordinate endPoint, Coordinate targetPoint);

        public LineElement()
        {
            lengthField = Distance.DataEmpty;
            cumulativeDistField = Distance.DataEmpty;
            tangentLineAngleField = Angle.DataEmpty;
        }

        /// <summary>
        /// Length is optional. Without it the length stays empty, so CalcLineParameters computes it
        /// on its next call even when not forced.
        /// </summary>
        internal LineElement(XmlNode lineNode)
        {
            XmlAttribute lengthAttribute = lineNode.Attributes["Length"];

            this.lengthField = lengthAttribute == null ? Distance.DataEmpty : Distance.Parse(NumberDecimalSeparator.Replace(lengthAttribute.Value));
            this.cumulativeDistField = Distance.DataEmpty;
            this.tangentLineAngleField = Angle.DataEmpty;
        }

        /// <summary>
        /// Overload that always recomputes the length.
        /// </summary>
        public void CalcLineParameters(Coordinate startElementPoint, Coordinate endElementPoint)
        {
            CalcLineParameters(startElementPoint, endElementPoint, true);
        }

        public Distance Length
        {
            get { return lengthField; }
            set { lengthField = value; }
        }

        public Distance CumulativeDist
        {
            get { return cumulativeDistField; }
            set { cumulativeDistField = value; }
        }

        public Angle TangentLineAngle
        {
            get { return tangentLineAngleField; }
            set { tangentLineAngleField = Angle.Normalization(value); }
        }

        public abstract LineElementType LineType { get; }
    }
}
