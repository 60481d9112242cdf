using System;
using System.Collections;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using Xunit;

namespace ObveDex.Tests.Common
{
    public class BasicCalc2DTests
    {
        private static void AssertPoint(double n, double e, double z, Coordinate actual)
        {
            Assert.Equal(n, actual.N, 4);
            Assert.Equal(e, actual.E, 4);
            Assert.Equal(z, actual.Z, 4);
        }

        [Fact]
        public void Rdm_GivesDistancesBearingAndGrade()
        {
            // From (0,0,0) to (30,40,5): HD 50, SD √2525 = 50.249378, VD 5,
            // bearing atan2(40, 30) = 53.130102°, grade 5/50 = 10 %, run per rise 50/5 = 10.
            Assert.Equal(BasicCalc2D.Status.General,
                BasicCalc2D.CalcRdmMain(new Coordinate(0, 0, 0), new Coordinate(30, 40, 5), out RdmResult rdm));
            Assert.Equal(50.0, rdm.rHd, 6);
            Assert.Equal(50.249378, rdm.rSd, 6);
            Assert.Equal(5.0, rdm.rVd, 6);
            Assert.Equal(53.130102, rdm.rHa * 180 / Math.PI, 6);
            Assert.Equal(10.0, rdm.rVp, 6);
            Assert.Equal(10.0, rdm.rGd, 6);

            // In radial mode the last point is measured from the first, in continuous mode from
            // the one before it.
            var points = new ArrayList { new Coordinate(0, 0, 0), new Coordinate(10, 0, 0), new Coordinate(10, 20, 0) };
            BasicCalc2D.CalcRDMRadial(points, new Coordinate(0, 0, 0), out RdmResult radial);
            BasicCalc2D.CalcRDMContinue(points, new Coordinate(0, 0, 0), out RdmResult continuous);
            Assert.Equal(Math.Sqrt(500), radial.rHd, 6);
            Assert.Equal(20.0, continuous.rHd, 6);
            // Level points have no run per rise.
            Assert.False(continuous.rGd.HasValue);
        }

        [Fact]
        public void Rdm_RejectsTheSamePointAndFillsAMissingHeight()
        {
            Assert.Equal(BasicCalc2D.Status.ErrorSameCoord,
                BasicCalc2D.CalcRdmMain(new Coordinate(1, 2, 3), new Coordinate(1, 2, 3), out _));
            // The missing start height is taken from the end, so the height difference is 0.
            Assert.Equal(BasicCalc2D.Status.General,
                BasicCalc2D.CalcRdmMain(new Coordinate(0, 0, Distance.DataEmpty), new Coordinate(3, 4, 7), out RdmResult rdm));
            Assert.Equal(0.0, rdm.rVd, 6);
            Assert.Equal(5.0, rdm.rSd, 6);
        }

        [Fact]
        public void DivisionOfALine_ByCountAndByPitch()
        {
            // Two parts of (0,0,0)-(10,0,2): points every half length, from one length before the
            // start to one past the end.
            Assert.Equal(BasicCalc2D.Status.General,
                BasicCalc2D.CalcDivision(new Coordinate(0, 0, 0), new Coordinate(10, 0, 2), 2, out DivisionResult byCount));
            Assert.Equal(7, byCount.DivisionPtArray.Length);
            AssertPoint(-10, 0, -2, byCount.DivisionPtArray[0]);
            AssertPoint(5, 0, 1, byCount.DivisionPtArray[3]);
            AssertPoint(20, 0, 4, byCount.DivisionPtArray[6]);

            // Pitch 4 on a 10 m line: −8, −4, 0, 4, 8, the end at 10, then 12 and 16.
            Assert.Equal(BasicCalc2D.Status.General,
                BasicCalc2D.CalcDivision(new Coordinate(0, 0, 0), new Coordinate(10, 0, 0), (Distance)4.0, out DivisionResult byPitch));
            double[] expected = { -8, -4, 0, 4, 8, 10, 12, 16 };
            Assert.Equal(expected.Length, byPitch.DivisionPtArray.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i], byPitch.DivisionPtArray[i].N, 4);
            }

            Assert.Equal(BasicCalc2D.Status.ErrorSameCoord,
                BasicCalc2D.CalcDivision(new Coordinate(1, 1, 0), new Coordinate(1, 1, 5), 2, out _));
        }

        [Fact]
        public void DivisionOfACircle_StartsNorthAndRunsClockwise()
        {
            Assert.Equal(BasicCalc2D.Status.General,
                BasicCalc2D.CalcCurveDivision(new Coordinate(0, 0, 3), (Distance)10.0, 4, out DivisionResult result));
            Assert.Equal(4, result.DivisionPtArray.Length);
            AssertPoint(10, 0, 3, result.DivisionPtArray[0]);
            AssertPoint(0, 10, 3, result.DivisionPtArray[1]);
            AssertPoint(-10, 0, 3, result.DivisionPtArray[2]);
            AssertPoint(0, -10, 3, result.DivisionPtArray[3]);
        }

        // A right-angled corner at (0,0) with legs north to (10,0) and east to (0,10); the
        // corner is at height 10, the north end at 20 and the east end at 10.
        private static Coordinate[] Corner() =>
            new[] { new Coordinate(10, 0, 20), new Coordinate(0, 10, 10), new Coordinate(0, 0, 10) };

        [Fact]
        public void CornerCutOffLine_ByLengthPointDistanceAndPerpendicular()
        {
            // A cut of 2√2 across 90° cuts 2 m off each leg; heights follow the legs.
            Assert.Equal(BasicCalc2D.Status.General, BasicCalc2D.CalcCornerCutOffLine(
                CornerCutOffLineType.CutOffLength, new Distance[] { 2 * Math.Sqrt(2), Distance.DataEmpty }, Corner(),
                out CornerCutOffLineResult byLength));
            AssertPoint(2, 0, 12, byLength.CornerCutOffPtArray[0]);
            AssertPoint(0, 2, 10, byLength.CornerCutOffPtArray[1]);

            Assert.Equal(BasicCalc2D.Status.General, BasicCalc2D.CalcCornerCutOffLine(
                CornerCutOffLineType.PointDistance, new Distance[] { 3.0, 4.0 }, Corner(), out CornerCutOffLineResult byPoints));
            AssertPoint(3, 0, 13, byPoints.CornerCutOffPtArray[0]);
            AssertPoint(0, 4, 10, byPoints.CornerCutOffPtArray[1]);

            // The cut 1 m from the corner along the bisector meets each leg √2 from the corner.
            Assert.Equal(BasicCalc2D.Status.General, BasicCalc2D.CalcCornerCutOffLine(
                CornerCutOffLineType.PerpendicularLine, new Distance[] { 1.0, Distance.DataEmpty }, Corner(),
                out CornerCutOffLineResult byPerpendicular));
            Assert.Equal(Math.Sqrt(2), byPerpendicular.CornerCutOffPtArray[0].N, 4);

            Assert.Equal(BasicCalc2D.Status.ErrorInvalidCoord, BasicCalc2D.CalcCornerCutOffLine(
                CornerCutOffLineType.PointDistance, new Distance[] { 3.0, Distance.DataEmpty }, Corner(), out _));
        }

        [Fact]
        public void CornerCutOffCurve_ByRadiusAndByCutOffLength()
        {
            // Radius 5 on the right angle: tangent points 5 m from the corner, centre (5,5),
            // arc 5·π/2 = 7.853982; the middle point lies 5 m from the centre on the bisector,
            // halfway in height between 15 and 10.
            double middle = 5 - 5 / Math.Sqrt(2);
            foreach (var (type, value) in new[] { (CornerCutOffCurveType.Radius, 5.0), (CornerCutOffCurveType.CutOffLength, 5 * Math.Sqrt(2)) })
            {
                Assert.Equal(BasicCalc2D.Status.General,
                    BasicCalc2D.CalcCornerCutOffCurve(type, value, 2, Corner(), out CornerCutOffCurveResult result));
                Assert.Equal(3, result.CornerCutOffPtArray.Length);
                AssertPoint(5, 0, 15, result.CornerCutOffPtArray[0]);
                AssertPoint(middle, middle, 12.5, result.CornerCutOffPtArray[1]);
                AssertPoint(0, 5, 10, result.CornerCutOffPtArray[2]);
                Assert.Equal(5.0, result.circleInfo.Radius, 6);
                Assert.Equal(5 * Math.PI / 2, result.circleInfo.ArcLength, 6);
                Assert.Equal(5.0, result.circleInfo.center.N, 6);
            }
            // One division leaves no point between the two tangent points.
            Assert.Equal(BasicCalc2D.Status.ErrorParameter,
                BasicCalc2D.CalcCornerCutOffCurve(CornerCutOffCurveType.Radius, 5.0, 1, Corner(), out _));
        }
    }
}
