/*
 * Models a straight alignment element whose length is the horizontal distance between its ends and
 * whose tangent bearing is constant. SearchPoint drops a perpendicular from a target onto the
 * segment and, if the foot lies on it, reports station, signed offset, foot point and bearing. The
 * static overload works from explicit values; the instance overload first requires cumulative
 * distance and length.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.DBManager;
using System;

namespace ObveDex.Mobile.Calculation
{
    public class StraightLine : LineElement
    {
        public StraightLine() : base() { }

        public StraightLine(System.Xml.XmlNode lineNode) : base(lineNode) { }

        public override void CalcLineParameters(Coordinate startElementPoint, Coordinate endElementPoint, bool forceRecalcDist)
        {
            if (forceRecalcDist == true || lengthField.HasValue == false) {
                lengthField = startElementPoint.CalcHorizontalDistance(endElementPoint);
            }
        }

        /// <summary>
        /// li is ignored because the bearing is the same along the whole segment.
        /// </summary>
        public override Angle CalcTangentLineAngle(Coordinate startElementPoint, Coordinate endElementPoint, Distance li)
        {
            return startElementPoint.CalcDirectionAngle(endElementPoint);
        }

        public override RoadPositionInfo SearchPoint(Coordinate startPoint, Coordinate endPoint, Coordinate targetPoint)
        {
            if (cumulativeDistField.HasValue == false || lengthField.HasValue == false) {
                throw new InvalidOperationException();
            }
            return StraightLine.SearchPoint(startPoint, endPoint, cumulativeDistField, lengthField, targetPoint);
        }

        public static RoadPositionInfo SearchPoint(Coordinate startPoint, Coordinate endPoint, Distance cumulativeDist, Distance dist, Coordinate targetPoint)
        {
            RoadPositionInfo retSN = null;
            Coordinate originSurveyPoint = new Coordinate(Distance.DataEmpty, Distance.DataEmpty);

            // The point GetIntersectPT writes into originSurveyPoint is used as the foot of the
            // perpendicular from the target.
            BasicCalc2D.GetIntersectPT(new Line2D(startPoint, endPoint), targetPoint, ref originSurveyPoint);

            Distance originSurveyPointDistFromSP = startPoint.CalcHorizontalDistance(originSurveyPoint);

            bool hasSearch = false;

            // A foot within EquivalenceRangeOfSearch of either end is snapped to that end and
            // accepted, so rounding cannot drop a target level with an end.
            if (originSurveyPointDistFromSP < EquivalenceRangeOfSearch) {
                originSurveyPoint = startPoint;
                hasSearch = true;
            }
            else {
                Distance originSurveyPointDistFromEP = endPoint.CalcHorizontalDistance(originSurveyPoint);

                if (originSurveyPointDistFromEP < EquivalenceRangeOfSearch) {
                    originSurveyPoint = endPoint;
                    hasSearch = true;
                }
                else if ((originSurveyPointDistFromSP <= dist) && (originSurveyPointDistFromEP <= dist)) {
                    hasSearch = true;
                }
            }

            if (hasSearch == true) {
                // The sign of the start–end–target determinant gives the target's side of the
                // directed line. A target on the line gives 0, and so a zero offset.
                double tmp = Math.Sign((double)(
                    (startPoint.N * (endPoint.E - targetPoint.E))
                    + (endPoint.N * (targetPoint.E - startPoint.E))
                    + (targetPoint.N * (startPoint.E - endPoint.E))));

                // The station is the cumulative distance plus the distance from the start to the
                // foot.
                retSN = new RoadPositionInfo(cumulativeDist + originSurveyPointDistFromSP,
                    (Distance)tmp * originSurveyPoint.CalcHorizontalDistance(targetPoint),
                    originSurveyPoint,
                    targetPoint,
                    startPoint.CalcDirectionAngle(endPoint));
            }

            return retSN;
        }

        public override LineElementType LineType
        {
            get { return LineElementType.StraightLine; }
        }
    }
}
