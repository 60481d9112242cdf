using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using Xunit;

namespace ObveDex.Tests.Common
{
    [Collection("RawData settings")]
    public class StationPositionTests
    {
        private static Angle Deg(double d) => RawDataSettingsCollection.Deg(d);

        // Station mark at (1000, 1000, 50), instrument and targets 1.5 m high, horizontal circle
        // zero at azimuth 30°. Known points 100 m north, east and south at heights 55, 45 and 50:
        // the sights rise 5 m, fall 5 m and stay level.
        private static PointInfo Known(double n, double e, double z, double ha, double vd)
        {
            var info = new PointInfo { coordinate = new Coordinate(n, e, z) };
            info.rawDataInfo.ha = Deg(ha);
            info.rawDataInfo.va = Math.PI / 2 - Math.Atan2(vd, 100);
            info.rawDataInfo.sd = Math.Sqrt(100 * 100 + vd * vd);
            info.rawDataInfo.th = 1.5;
            return info;
        }

        private static PointInfo[] Observations() => new[]
        {
            Known(1100, 1000, 55, 330, 5),
            Known(1000, 1100, 45, 60, -5),
            Known(900, 1000, 50, 150, 0),
        };

        [Fact]
        public void Resection_FindsTheStationAndTheCircleOrientation()
        {
            RawDataSettingsCollection.Set(false, false, false);
            PointInfo[] points = Observations();
            ResectionResult result = StationPosition.CalcResection(points, 1.5);

            Assert.Equal(1000.0, result.tsPos.N, 4);
            Assert.Equal(1000.0, result.tsPos.E, 4);
            // Each point gives the instrument axis at 51.5, less the instrument height.
            Assert.Equal(50.0, result.tsPos.Z, 4);
            Assert.Equal(30.0, result.deltaHA * 180 / Math.PI, 4);
            Assert.Equal(0.0, result.stdDeviation.Z, 4);
            foreach (PointInfo point in points)
            {
                Assert.Equal(0.0, point.resectionRegidual.haGap, 6);
            }
        }

        [Fact]
        public void Resection_GivesEachPointItsOwnResidualsWhenOneHasNoHeight()
        {
            // A has no height and its distance reads 2 cm long. Each residual is the computed less
            // the observed value at the adjusted station: the distance from the station less the
            // measured one, the bearing less the reading turned by the orientation.
            RawDataSettingsCollection.Set(false, false, false);
            PointInfo[] points = Observations();
            points[0].coordinate = new Coordinate(1100, 1000);
            points[0].rawDataInfo.sd += 0.02;
            ResectionResult result = StationPosition.CalcResection(points, 1.5);

            foreach (PointInfo point in points)
            {
                double dN = point.coordinate.N - result.tsPos.N, dE = point.coordinate.E - result.tsPos.E;
                double hd = point.rawDataInfo.sd * Math.Sin(point.rawDataInfo.va);
                double ha = Math.IEEERemainder(Math.Atan2(dE, dN) - point.rawDataInfo.ha - result.deltaHA, 2 * Math.PI);
                Assert.Equal(Math.Sqrt(dN * dN + dE * dE) - hd, point.resectionRegidual.hdGap, 4);
                Assert.Equal(ha, Math.IEEERemainder(point.resectionRegidual.haGap, 2 * Math.PI), 6);
            }
        }

        [Fact]
        public void Resection_ScalesTheStandardDeviationsByTheVarianceFactor()
        {
            // Four level points 100 m north, east, south and west; north's reading is 10" off. The
            // normal matrix is diagonal, q = 2/d² + 2w for N and E (w the 2 mm + 2 ppm distance
            // weight against 2" directions) and 4 for the orientation, so the weighted residual sum
            // is ε²(1 − h) with h = (1/d²)/q + 1/4, over 8 observations less 3 unknowns.
            RawDataSettingsCollection.Set(false, false, false);
            double eps = 10 / 206264.806, d = 100;
            PointInfo[] points =
            {
                Known(1100, 1000, 50, 330, 0), Known(1000, 1100, 50, 60, 0),
                Known(900, 1000, 50, 150, 0), Known(1000, 900, 50, 240, 0),
            };
            points[0].rawDataInfo.ha += eps;
            ResectionResult result = StationPosition.CalcResection(points, 1.5);

            double w = Math.Pow(2 / 206264.806, 2) / (0.002 * 0.002 + Math.Pow(2e-6 * d, 2));
            double q = 2 / (d * d) + 2 * w, h = 1 / (d * d) / q + 0.25;
            double std = eps * Math.Sqrt((1 - h) / 5 / q);
            Assert.Equal(std, result.stdDeviation.N, 6);
            Assert.Equal(std, result.stdDeviation.E, 6);
        }

        [Fact]
        public void KnownLine_PlacesTheStationFromTwoPointsAndTheirBaseline()
        {
            RawDataSettingsCollection.Set(false, false, false);
            PointInfo[] points = Observations();
            KnownLineResult result = StationPosition.CalcKnownLine(new[] { points[0], points[1] }, Angle.DataEmpty, 1.5);

            Assert.Equal(1000.0, result.tsPos.N, 4);
            Assert.Equal(1000.0, result.tsPos.E, 4);
            Assert.Equal(50.0, result.tsPos.Z, 4);
            Assert.Equal(30.0, result.deltaHA * 180 / Math.PI, 4);
        }
    }
}
