/*
 * Drives the width/level cross-section survey screens in order with manual shots fed in: section
 * name, height reference, benchmark shot, backsight, then two foresights. It then checks the
 * offsets and ground heights XSecWidthCalc computes for the saved section. The screens share state
 * through one SurveyXSectionEditLogic, whose measure points are copied into its section data after
 * the name screen. The benchmark gives the instrument's axis height, the backsight fixes the
 * centre, and each foresight's offset and height follow from its shot and stake.
 */
using System;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Survey
{
    /// <summary>
    /// Width/level cross-section levelled from a benchmark with the instrument off the section, the
    /// screens in the order the 002 fragments open them: the foresight gets its ground height.
    /// </summary>
    [Collection("RawData settings")]
    public sealed class XSecWidthBenchmarkOffSectionTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        [Fact]
        public void WidthLevel_BenchmarkWithTheInstrumentOffTheSection_GivesTheForesightsHeightsAndSides()
        {
            // The station settings are read now and written back in finally, so whatever the
            // screens store there does not leak into other tests of the RawData settings
            // collection, which xUnit runs one at a time.
            var stationPrm = new SurveyXSectionWidthStationBSPrmIO();
            stationPrm.Read();
            try
            {
                DataCenter dc = job.DataCenter;
                SurveyCoordinate bm = job.Save("Q1", 1150.0, 1060.0, 13.0);
                var logic = new SurveyXSectionEditLogic(dc);
                logic.XSecManageData.Flag = true;
                logic.SetXSectionManageType(XSectionManageType.AddXSec);
                logic.XSecManageData.InitXMeasurePntsData();
                var edit = logic.GetDataEditXSecWidthXSecManagerEditXSectionView();
                edit.OnInitialzeView();
                edit.ViewXSectionName.Item = "NO.8";
                edit.ViewAddDist.Item = (Distance)20.0;
                Assert.True(edit.DoWork());
                // Copies the measure points the name screen created into the section data the
                // later screens read.
                logic.XSecData.XMeasurePnts = logic.XSecManageData.XMeasurePnts;

                var height = logic.GetSurveyXSectionWidthStationHeightView();
                height.OnInitialzeView();
                height.ViewHeightRefPoint.Item = bm;
                height.ViewHeightRefPointType.Item = XSectionHeightRefPoint.Benchmark;
                height.OnGetViewData();
                Assert.Equal(SurveyXSectionWidthStationHeightView.HeightPageResult.BenchMark, height.DoWork());
                TargetSetData target = TargetSetReg.ReadCurrent();
                target.HeightTarget = (Distance)0.0;
                // BM 0.500 down: the instrument's axis at 13.500.
                var bmView = logic.GetSurveyXSectionWidthMeasureBMView(null, target);
                bmView.OnInitialzeView();
                bmView.OnManualMeasureCompleted(AppJob.Shot(0.0, 20.0, -0.5, 0.0));
                bmView.DoWork();

                // Instrument off the section, backsight on the centre's 1.500 stake, 0.200 up.
                var station = logic.GetSurveyXSectionWidthStationBSView();
                station.OnInitialzeView();
                station.ViewInstrumentPosition.Item = InstrumentPosition.Other;
                station.ViewBSPoint.Item = XSectionBSPoint.Center;
                station.ViewStakeHeightBS.Item = (Distance)1.5;
                Assert.Equal(SurveyXSectionWidthStationBSView.InstrumentPageResult.MeasureBS, station.DoWork());
                var bs = logic.GetSurveyXSectionWidthMeasureBSView(null, target);
                bs.OnInitialzeView();
                bs.OnManualMeasureCompleted(AppJob.Shot(90.0, 10.0, 0.2, 0.0));
                bs.DoWork();

                // The foresight on a 1.200 stake, 0.600 up: top 14.100, ground 12.900.
                var first = logic.GetSurveyXSectionWidthPointTypeFirstView();
                first.OnInitialzeView();
                first.ViewPointType.Item = XSectionPointType.Regular;
                first.ViewStakeHeight.Item = (Distance)1.2;
                first.DoWork();
                var fs = logic.GetSurveyXSectionWidthMeasureFSView(null, target, true);
                fs.OnInitialzeView();
                fs.OnManualMeasureCompleted(AppJob.Shot(90.0, 14.0, 0.6, 0.0));
                fs.DoWork();
                // The next one 10° before the backsight, off the section: the other side of the
                // centre, 2 x 10 x sin 5° away, on a 1.500 stake 0.200 up like the centre's.
                var normal = logic.GetSurveyXSectionWidthPointTypeNormalView();
                normal.OnInitialzeView();
                normal.ViewPointType.Item = XSectionPointType.Regular;
                normal.ViewStakeHeight.Item = (Distance)1.5;
                normal.DoWork();
                var fs2 = logic.GetSurveyXSectionWidthMeasureFSView(null, target, false);
                fs2.OnInitialzeView();
                fs2.OnManualMeasureCompleted(AppJob.Shot(80.0, 10.0, 0.2, 0.0));
                fs2.DoWork();

                // The section is read back by name, so this also checks that the screens saved it.
                XMeasurePnts section = new XMeasureControl(dc).SearchDbByName("NO.8").Single();
                var results = new XSecWidthCalc(dc).CalcXSec(section);
                // Offsets from the centre: the backsight is 10 m out at 90°, so the first
                // foresight, 14 m out on the same bearing, gives 14 − 10 = 4.0. The second, 10 m
                // out at 80°, is 20 × sin 5° = 1.743115 from the centre on the other side, so it
                // is negative.
                Assert.Equal(new[] { -1.743115, 0.0, 4.0 }, results.Select(r => Math.Round((double)r.Length, 6)));
                // The second foresight: 13.500 + 0.200 − 1.500 = 12.200, level with the centre's
                // ground.
                Assert.Equal(12.2, (double)results[0].Height, 6);
                Assert.Equal(12.9, (double)results[2].Height, 6);
            }
            finally
            {
                stationPrm.Write();
            }
        }
    }
}
