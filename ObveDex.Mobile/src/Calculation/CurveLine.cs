/*
 * Models a circular-arc element of a road alignment, with a turning direction and a radius added
 * to the shared LineElement state. CalcLineParameters gets the arc length from the chord between
 * the element's end points. CalcTangentLineAngle then uses that length and the radius to give the
 * bearing at any distance along the arc. SearchPoint needs the start tangent, cumulative distance
 * and length already set. It finds the circle centre, intersects the line from the centre through
 * the target with the circle, lets SelectPoint keep the candidate lying on the arc, and turns it
 * into a station, signed offset and tangent.
 */
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.DBManager;
using System;

namespace ObveDex.Mobile.Calculation
{
    public class CurveLine : LineElement
    {
        /// <summary>
        /// CW puts the centre to the right of the start tangent and CCW to the left, through the
        /// +1/−1 sign factor used in the formulas below.
        /// </summary>
        private DirectionType directionField;
        private Distance radiusField;

        /// <summary>
        /// An empty curve turns clockwise and has no radius until one is assigned.
        /// </summary>
        public CurveLine()
        {
            this.directionField = DirectionType.CW;
            this.radiusField = Distance.DataEmpty;
        }

        /// <summary>
        /// Only "cw" and "ccw" are recognised for Direction; any other value leaves directionField
        /// at its enum default. The length comes from the base constructor.
        /// </summary>
        public CurveLine(System.Xml.XmlNode lineNode) : base(lineNode)
        {
            switch (lineNode.Attributes["Direction"].Value) {
                case "cw":
                    this.directionField = DirectionType.CW;
                    break;
                case "ccw":
                    this.directionField = DirectionType.CCW;
                    break;
            }                
            this.radiusField = double.Parse(NumberDecimalSeparator.Replace(lineNode.Attributes["Radius"].Value));
        }

        public override void CalcLineParameters(Coordinate bc, Coordinate ec, bool forceRecalcDist)
        {
            if (forceRecalcDist == true || lengthField.HasValue == false) {

                // Central angle theta = 2·asin(chord / 2R), which by itself cannot tell the minor
                // arc from the major one. For example, R = 100 and a chord of 100 give asin(0.5) =
                // π/6, so theta = π/3 and the length is about 104.72.
                Angle centerAngle = Angle.Normalization( Math.Asin((bc.CalcHorizontalDistance(ec) / 2.0) / radiusField) * 2.0);
                
                // The chord of a minor arc deviates from the start tangent by theta/2 < 90° in the
                // turning direction. A larger deviation means the arc spans more than half the
                // circle, so 2π − theta is used.
                if (tangentLineAngleField.HasValue) {
                    double chordBearing = bc.CalcDirectionAngle(ec);
                    double tangentDiff;

                    if (directionField == DirectionType.CW) {
                        tangentDiff = Angle.Normalization(chordBearing - tangentLineAngleField);
                    }
                    else {
                        tangentDiff = Angle.Normalization(tangentLineAngleField - chordBearing);
                    }
                    if (tangentDiff > Math.PI / 2.0) {
                        centerAngle = (Angle)(2.0 * Math.PI) - centerAngle;
                    }
                }
                lengthField = radiusField * centerAngle;
            }
        }

        /// <summary>
        /// The chord bearing is the start tangent turned by length/(2R). Stepping back by that and
        /// forward by li/R gives start tangent + li/R in the turning direction, so li = 0 returns
        /// the start tangent and li = length the end tangent. This needs lengthField already set.
        /// </summary>
        public override Angle CalcTangentLineAngle(Coordinate bc, Coordinate ec, Distance li)
        {
            double chordBearing = bc.CalcDirectionAngle(ec);
            double arcHalfAngle = lengthField / (2.0*radiusField);
            double li_HalfAngle = li / (2.0*radiusField);

            // Sign factor: +1 for clockwise and −1 for counter-clockwise, so one formula serves
            // both turns.
            double tmp = directionField == DirectionType.CW ? 1.0 : -1.0;

            return chordBearing - (arcHalfAngle - (2.0 * li_HalfAngle)) * tmp;
        }

        /// <summary>
        /// Throws unless start tangent, cumulative distance and length are all set. Returns null
        /// when no candidate lies on the arc.
        /// </summary>
        public override RoadPositionInfo SearchPoint(Coordinate startPoint, Coordinate endPoint, Coordinate targetPoint)
        {
            if ((tangentLineAngleField.HasValue == false) || (cumulativeDistField.HasValue == false) || (lengthField.HasValue == false)) {
                throw new InvalidOperationException();
            }

            RoadPositionInfo retSN = null;
            double initailN = startPoint.N;
            double initialE = startPoint.E;

            double tmp = (directionField == DirectionType.CW) ? 1.0 : -1.0;

            // The centre is one radius from the start, perpendicular to the start tangent on the
            // turning side. N uses cosine and E uses sine because bearings are measured from
            // north.
            double centerN = initailN + radiusField * Math.Cos(tangentLineAngleField + ((Math.PI / 2.0) * tmp));
            double centerE = initialE + radiusField * Math.Sin(tangentLineAngleField + ((Math.PI / 2.0) * tmp));
            Coordinate origin = new Coordinate(centerN, centerE);

            double A = targetPoint.N;
            double B = targetPoint.E;

            Coordinate searchedPoint1 = new Coordinate(Distance.DataEmpty, Distance.DataEmpty);
            Coordinate searchedPoint2 = new Coordinate(Distance.DataEmpty, Distance.DataEmpty);
            Coordinate getPoint = new Coordinate(Distance.DataEmpty, Distance.DataEmpty);

            // A target exactly at the centre is equally far from every arc point, so the start
            // point is taken.
            if (A == centerN) {
                if (B == centerE) {
                    getPoint = new Coordinate(initailN, initialE);
                }
                else {
                    searchedPoint1 = new Coordinate(centerN, centerE + radiusField);
                    searchedPoint2 = new Coordinate(centerN, centerE - radiusField);
                }
            }

            // The line through centre and target is written as E = a·N + b. At N = centerN it
            // gives E = centerE, so it cuts the circle at two opposite points.
            double a = (B - centerE) / (A - centerN);
            double b = ((centerE * A) - (B * centerN)) / (A - centerN);

            // Substituting the line into the circle equation gives alpha·N² + 2·beta·N + gamma =
            // 0. s2 is the quarter discriminant, and the roots are (−beta ± √s2)/alpha.
            double alpha = 1 + (a * a);
            double beta = (a * (b - centerE)) - centerN;
            double gamma = (centerN * centerN) + ((b - centerE) * (b - centerE)) - (radiusField * radiusField);
            double s2 = (beta * beta) - (alpha * gamma);

            // Rounding noise is clamped to zero so a near-tangent case is not lost as a negative
            // discriminant.
            if (Math.Abs(s2) < 0.000001) {
                s2 = 0.0;
            }

            if (s2 >= 0.0) {
                s2 = Math.Sqrt(s2);

                double x1 = (-beta + s2) / alpha;
                double y1 = (a * x1) + b;

                double x2 = (-beta - s2) / alpha;
                double y2 = (a * x2) + b;

                searchedPoint1 = new Coordinate(x1, y1);
                searchedPoint2 = new Coordinate(x2, y2);
            }

            // An empty getPoint means the centre case did not decide the point, so one of the two
            // intersections must be chosen.
            if (getPoint.N == Distance.DataEmpty) {
                if ((searchedPoint1.N.HasValue == false) || (searchedPoint1.E.HasValue == false)
                    || (searchedPoint2.N.HasValue == false) || (searchedPoint2.E.HasValue == false)) {
                    return null;
                }

                if (SelectPoint(startPoint, targetPoint, lengthField, searchedPoint1, searchedPoint2, origin, radiusField, tmp, ref getPoint) == false) {
                    return null;
                }
            }

            // Angle swept about the centre from the start to the chosen point, made positive in
            // the travel direction by the sign factor.
            Angle arcAngle = (origin.CalcDirectionAngle(getPoint) - origin.CalcDirectionAngle(startPoint)) * tmp;
            Distance arcLength = CalcCircleLength(arcAngle, radiusField);

            // Points past the element's end give null. Otherwise the station is the cumulative
            // distance plus the arc length.
            if (arcLength <= lengthField) {
                Distance dist = cumulativeDistField + arcLength;
                // A point one unit along the tangent at the found point forms a base line of
                // length one.
                Angle tanAngle = tangentLineAngleField + (arcAngle * tmp);
                double getN = getPoint.N + (Distance)(Math.Cos(tanAngle));
                double getE = getPoint.E + (Distance)(Math.Sin(tanAngle));

                // Twice the signed area of the triangle formed by the found point, the unit-step
                // point and the target. With a unit base this equals the target's distance from
                // the tangent line, and its sign tells the side.
                Distance offsetDist =
                    ((-B) * (getPoint.N - getN))
                    - (getPoint.E * (getN - A))
                    - (getE * (A - getPoint.N));

                retSN = new RoadPositionInfo(dist, offsetDist, getPoint, targetPoint, tanAngle);
            }

            return retSN;
        }

        /// <summary>
        /// Measures each candidate's arc distance from startPoint in direction f and accepts it
        /// only within 0..length. If both qualify, the one nearer the target wins, with ties going
        /// to coord2. If neither qualifies, it returns false and leaves outCoord unchanged.
        /// </summary>
        public static bool SelectPoint(
            Coordinate startPoint,
            Coordinate targetPoint,
            Distance length, 
            Coordinate coord1, 
            Coordinate coord2, 
            Coordinate origin, 
            Distance radius, 
            double f, 
            ref Coordinate outCoord )
        {
            bool flag1 = false, flag2 = false;
            Distance length1 = CalcLength( startPoint, coord1, origin, radius, f );

            if ((length >= length1) && (length1 >= 0.0)) {
                flag1 = true;
            }

            Distance length2 = CalcLength( startPoint, coord2, origin, radius, f );

            if ((length >= length2) && (length2 >= 0.0)) {
                flag2 = true;
            }

            if (!flag1 && !flag2) {
                return false;
            }

            if (flag1 && !flag2) {
                outCoord = coord1;
            }
            else if (!flag1 && flag2) {
                outCoord = coord2;
            }
            else {
                double dist1 = targetPoint.CalcHorizontalDistance(coord1);
                double dist2 = targetPoint.CalcHorizontalDistance(coord2);

                if (dist1 < dist2) {
                    outCoord = coord1;
                }
                else {
                    outCoord = coord2;
                }
            }

            return true;
        }

		/// <summary>
		/// A negative radius returns −1, which SelectPoint's non-negative check rejects.
		/// </summary>
		public static Distance CalcLength(Coordinate coord1, Coordinate coord2, Coordinate origin, Distance radius, double f) 
        {
			if (radius < 0) {
				return -1;
			}
			return CalcCircleLength((origin.CalcDirectionAngle(coord2) - origin.CalcDirectionAngle(coord1)) * f, radius);
		}

        /// <summary>
        /// Returns DataEmpty if either input is empty. A product below EquivalenceRangeOfSearch
        /// counts as zero, so a point at the start is not read as a full turn. Otherwise the angle
        /// passes through Angle.Normalization before being multiplied by the radius.
        /// </summary>
        private static Distance CalcCircleLength(Angle ha, Distance radius)
        {
            if (ha.HasValue && radius.HasValue) {

                Distance rhn1 = radius * ha;

                if (Math.Abs(rhn1) < EquivalenceRangeOfSearch) { return 0.0; }

                Angle ha2 = Angle.Normalization(ha);
                return (radius * ha2);
            }
            return Distance.DataEmpty;
        }

        public override LineElementType LineType
        {
            get { return LineElementType.CurveLine; }
        }

        public DirectionType Direction
        {
            get { return directionField; }
            set { directionField = value; }
        }

        public Distance Radius
        {
            get { return radiusField; }
            set { radiusField = value; }
        }
    }
}
