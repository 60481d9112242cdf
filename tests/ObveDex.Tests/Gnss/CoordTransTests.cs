using System;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Gnss
{
    [Collection("Instruments")]
    public class CoordTransTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            TransCoord.GetInstance().ClearTransSetting();
            job.Dispose();
        }

        /// <summary>
        /// GNSS Utility > Coordinate transform: each known point measured, then the list's OK.
        /// Four observed points on a 20 m square about (100, 100), known 1000 m north and 2000 m
        /// east of them, 0.5 m higher;
        /// A's known north is 8 mm off and D's known height 10 mm. The least-squares Helmert fit,
        /// in coordinates about the centre (A -10,-10; B -10,+10; C +10,+10; D +10,-10), takes
        /// the mean north error 8/4 = 2 mm as shift, scale term a = 1 + (-10 x 0.008)/800 =
        /// 0.9999 and rotation term b = (+10 x 0.008)/800 = 0.0001, so the fitted north/east
        /// errors are A (4, 0), B (2, -2), C (0, 0), D (2, 2) mm and the residuals A 4 mm,
        /// B and D sqrt(8) = 2.8 -> 3 mm, C 0. The height is one shift from the first point,
        /// A: 0.5 m, which leaves D 10 mm.
        /// </summary>
        [Fact]
        public void Helmert_FitsTheKnownPoints_WithTheirResiduals()
        {
            var points = new[]
            {
                ("A", 90.0, 90.0, 1090.008, 2090.0, 10.5),
                ("B", 90.0, 110.0, 1090.0, 2110.0, 10.5),
                ("C", 110.0, 110.0, 1110.0, 2110.0, 10.5),
                ("D", 110.0, 90.0, 1110.0, 2090.0, 10.51),
            };
            // As the job create screen hands the new job its transformation data.
            var data = new TransCoordData();
            data.SetCalcParameter();
            job.DataCenter.TransCoordData = data;
            job.DataCenter.JobInfo.CoordinateSystemNo = 9;
            data.Is3DCalc = true;
            foreach (var (name, n, e, kn, ke, kz) in points)
            {
                // A known point picked from the job and measured on the measure screen: a fix
                // whose ground position projects to the observed point. The screen marks it by
                // its known coordinate; the list calculates with such points only (IsCalc).
                var measure = new CoordTransPointMeasureGNSSView(job.DataCenter, null, job.Save(name, kn, ke, kz));
                double? north = null, scale = null;
                Assert.True(CoordinateManager.GetInstance().Examination_XYtoBL(9, n, e, out double lat, out double lon, ref north, ref scale));
                var fix = new GNSSRawData();
                fix.SetCoordinate((Angle)lat, (Angle)lon, (Distance)10.0);
                fix.SetGroundCoordinate((Angle)lat, (Angle)lon, (Distance)10.0);
                measure.OnManualMeasureCompleted(fix);
                Assert.True(measure.DoWork());
            }

            // The list's OK: calculated and saved in the job.
            var view = new CoordTransPointListView(job.DataCenter);
            view.OnInitialzeView();
            Assert.True(AppJob.Done(view.DoWork()));
            Assert.True(data.SettingDone(job.DataCenter.DBConnection));

            Assert.Equal(new[] { 0.004, 0.003, 0.0, 0.003 }, data.CoordList.Select(p => Math.Round(p.SDDiff, 6)));
            Assert.Equal(new[] { 0.0, 0.0, 0.0, 0.010 }, data.CoordList.Select(p => Math.Round(p.HDiff, 6)));
            Assert.Equal(0.5, data.CoordList[0].HOffset, 6);
            var helmert = TransCoord.GetInstance();
            Assert.Equal(0.9999, helmert.CosS, 9);
            Assert.Equal(0.0001, helmert.SinS, 9);
        }
    }
}
