using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using Xunit;

namespace ObveDex.Tests.Common
{
    /// <summary>
    /// RawData holds process-wide correction settings, so every test that reads them runs in
    /// this one collection and starts from the settings it needs.
    /// </summary>
    [CollectionDefinition("RawData settings", DisableParallelization = true)]
    public class RawDataSettingsCollection
    {
        internal static void Set(bool curvatureRefraction, bool projection, bool scale, double scaleFactor = 1.0)
        {
            RawData.CorrectionCurvatureRefraction = curvatureRefraction;
            RawData.CorrectionProjection = projection;
            RawData.CorrectionScale = scale;
            RawData.ScaleFactor = scaleFactor;
            RawData.CurvatureRefractionParameter = 0.133;
        }

        internal static Angle Deg(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }

    [Collection("RawData settings")]
    public class RawDataTests
    {
        private static Angle Deg(double d) => RawDataSettingsCollection.Deg(d);

        [Fact]
        public void WithoutCorrections_ReducesSlopeDistanceOnBothFaces()
        {
            RawDataSettingsCollection.Set(false, false, false);
            // SD 100 at zenith 60°: HD = 100·sin 60° = 86.60254, VD = 100·cos 60° = 50.
            // Face two reads 300° and gives the same distances.
            foreach (Angle va in new[] { Deg(60), Deg(300) })
            {
                Assert.Equal(86.602540, RawData.CalcHorizontalDistance(100.0, va), 6);
                Assert.Equal(50.0, RawData.CalcVerticalDistance(100.0, va), 6);
            }
            Assert.Equal(60.0, RawData.CalcZenithVA(Deg(300)) * 180 / Math.PI, 9);
            Assert.False(RawData.CalcHorizontalDistance(Distance.DataEmpty, Deg(60)).HasValue);
            Assert.False(RawData.CalcVerticalDistance(100.0, Angle.DataEmpty).HasValue);
        }

        [Fact]
        public void CurvatureAndRefraction_UseTheJobCoefficient()
        {
            RawDataSettingsCollection.Set(true, false, false);
            // SD 1000 at 45°, k 0.133, R 6 370 000:
            // HD = 707.106781 − 1000²·sin 90°·(1 − 0.0665) / 12 740 000 = 707.106781 − 0.073273 = 707.033508
            // VD = 707.106781 + 1000²·sin²45°·(1 − 0.133) / 12 740 000 = 707.106781 + 0.034027 = 707.140808
            Assert.Equal(707.033508, RawData.CalcHorizontalDistance(1000.0, Deg(45)), 6);
            Assert.Equal(707.140808, RawData.CalcVerticalDistance(1000.0, Deg(45)), 6);
            // The uncorrected distance stays as the instrument gives it.
            Assert.Equal(707.106781, RawData.CalcHorizontalRawDistance(1000.0, Deg(45)), 6);
            Assert.Equal(707.106781, RawData.CalcHorizontalDistanceWithoutCorr(1000.0, Deg(45)), 6);
            // From a horizontal distance of 100 at 80°: VD = 100/tan 80° + 100²·0.867/12 740 000 = 17.632698 + 0.000681
            Assert.Equal(17.633379, RawData.CalcVerticalDistanceEx(101.542661, Deg(80), 100.0), 6);
            // An instrument's own HD gets the same correction as one from SD and VA.
            Assert.Equal(707.033508, RawData.SetCorrHorizontalDistance(707.106781, 1000.0, Deg(45), Distance.DataEmpty), 6);
        }

        [Fact]
        public void ProjectionAndScale_ReduceToSeaLevelFromTheStationElevation()
        {
            RawDataSettingsCollection.Set(false, true, true, 0.9999);
            // Level sight of 1000 m from 635.5 m plus a height of 1.5 m: 1000·6 370 000/6 370 637·0.9999 = 999.800020
            Assert.Equal(999.800020, RawData.CalcHorizontalDistance(1000.0, Deg(90), 1.5, 635.5), 6);
            // Without a station elevation (or in the two-argument form) the height is 0: 1000·0.9999.
            Assert.Equal(999.9, RawData.CalcHorizontalDistance(1000.0, Deg(90), 1.5, Distance.DataEmpty), 6);
            Assert.Equal(999.9, RawData.CalcHorizontalDistance(1000.0, Deg(90)), 6);
            // Neither changes the vertical distance.
            Assert.Equal(0.0, RawData.CalcVerticalDistance(1000.0, Deg(90), 1.5, 635.5), 6);
        }

        [Fact]
        public void ForwardReduction_UndoesMeasureOffsetReverse()
        {
            // MeasureOffset turns a coordinate back into what the instrument would read, undoing
            // scale, projection and curvature/refraction; RawData must give the plan distance and
            // height difference back.
            RawDataSettingsCollection.Set(true, true, true, 0.9999);
            var target = new Coordinate(300, 400, 20);
            var station = new Coordinate(0, 0, 0);
            Assert.Equal(MeasureOffsetStatus.General,
                MeasureOffset.CalcRawDataFromCoord(target, station, 1.5, 1.5, out RawDataInfoHaVaSdHt raw));
            Assert.Equal(500.0, RawData.CalcHorizontalDistance(raw.Sd, raw.Va), 3);
            Assert.Equal(20.0, RawData.CalcVerticalDistance(raw.Sd, raw.Va), 3);
        }

        [Fact]
        public void TapeOffset_ReducesWithRawDataAndReversesBack()
        {
            // With no tape offsets the offset survey must give the observation back: the forward
            // reduction is RawData's, the way back MeasureOffset's own.
            RawDataSettingsCollection.Set(true, false, true, 0.9999);
            var observed = new RawDataInfoHaVaSdHt(Deg(30), Deg(80), 250.0, 1.5);
            Assert.Equal(MeasureOffsetStatus.General, MeasureOffset.CalcOffsetTape(
                observed, 1.5, 100.0, new TapeOffsetElements(0.0, 0.0, 0.0), out RawDataInfoHaVaSdHt same));
            Assert.Equal(250.0, same.Sd, 3);
            Assert.Equal(80.0, same.Va * 180 / Math.PI, 5);
            Assert.Equal(30.0, same.Ha * 180 / Math.PI, 9);

            // Level sight of 10 m, 1 m to the right and 0.5 m up: HD √101, direction atan 0.1 =
            // 5.710593°, SD √101.25 = 10.062306, zenith 90° − asin(0.5/10.062306) = 87.151777°.
            RawDataSettingsCollection.Set(false, false, false);
            Assert.Equal(MeasureOffsetStatus.General, MeasureOffset.CalcOffsetTape(
                new RawDataInfoHaVaSdHt(0.0, Deg(90), 10.0, 1.5), 1.5, 100.0,
                new TapeOffsetElements(1.0, 0.0, 0.5), out RawDataInfoHaVaSdHt moved));
            Assert.Equal(5.710593, moved.Ha * 180 / Math.PI, 6);
            Assert.Equal(10.062306, moved.Sd, 6);
            Assert.Equal(87.151777, moved.Va * 180 / Math.PI, 6);
        }
    }
}
