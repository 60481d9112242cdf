using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using Xunit;

namespace ObveDex.Tests.Calculation
{
    public class RoadOffsetTests
    {
        [Fact]
        public void Clothoid_TargetsBesideTheStart_GetTheSignOfTheirSide()
        {
            // A clothoid from a straight (radius 0) to radius 100, A = 50, turning right from
            // (0, 0) heading north: length 25, ending at about (24.96097, 1.04050).
            ClothoidCurveLine clothoid = new ClothoidCurveLine();
            clothoid.Direction = DirectionType.CW;
            clothoid.StartRadius = 0.0;
            clothoid.EndRadius = 100.0;
            clothoid.A = 50.0;
            Coordinate start = new Coordinate(0.0, 0.0);
            Coordinate end = new Coordinate(24.9609658, 1.0405041);
            clothoid.CalcLineParameters(start, end, true);
            clothoid.TangentLineAngle = 0.0;
            clothoid.CumulativeDist = 100.0;

            // Two points 5 m either side of the start, square to the line: the same distance,
            // on opposite sides, so opposite signs, as a point just past the start shows.
            RoadPositionInfo right = clothoid.SearchPoint(start, end, new Coordinate(0.0, 5.0));
            RoadPositionInfo left = clothoid.SearchPoint(start, end, new Coordinate(0.0, -5.0));
            RoadPositionInfo rightAhead = clothoid.SearchPoint(start, end, new Coordinate(0.5, 5.0));

            Assert.Equal(5.0, System.Math.Abs((double)right.OffsetDist), 6);
            Assert.Equal(-(double)right.OffsetDist, (double)left.OffsetDist, 6);
            Assert.Equal(System.Math.Sign((double)rightAhead.OffsetDist), System.Math.Sign((double)right.OffsetDist));
            Assert.Equal(100.0, (double)right.CumulativeDist, 6);
        }
    }
}
