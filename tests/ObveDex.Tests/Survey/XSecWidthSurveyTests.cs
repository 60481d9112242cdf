using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Survey
{
    /// <summary>
    /// Width/level cross-section survey (TS): the screens of Survey > Cross-section > Width/level in
    /// the order the 002 fragments open them, each shot typed in as the measuring screens' manual
    /// entry takes it.
    /// </summary>
    public sealed class XSecWidthSurveyTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        [Fact]
        public void WidthLevel_InstrumentOnTheCentre_LevelledFromABenchmark_GivesWidthsAndHeights()
        {
            // The screens write their choices to the settings file; the run leaves it as found.
            var stationPrm = new SurveyXSectionWidthStationBSPrmIO();
            stationPrm.Read();
            var pointPrm = new BaseSurveyXSectionWidthPointTypePrmIO();
            pointPrm.Read();
            try
            {
                DataCenter dc = job.DataCenter;
                SurveyCoordinate bm = job.Save("BM1", 0.0, 0.0, 10.0);
                var logic = new SurveyXSectionEditLogic(dc);
                logic.XSecManageData.Flag = true;

                // Manager > OK: a new section, named and placed at its chainage on the edit tab.
                logic.SetXSectionManageType(XSectionManageType.AddXSec);
                logic.XSecManageData.InitXMeasurePntsData();
                var edit = logic.GetDataEditXSecWidthXSecManagerEditXSectionView();
                edit.OnInitialzeView();
                edit.ViewXSectionName.Item = "No.1";
                edit.ViewAddDist.Item = (Distance)20.0;
                Assert.True(edit.DoWork());
                logic.XSecData.XMeasurePnts = logic.XSecManageData.XMeasurePnts;

                // Height setup: the heights come from benchmark BM1 (Z 10.000).
                var height = logic.GetSurveyXSectionWidthStationHeightView();
                height.OnInitialzeView();
                height.ViewHeightRefPoint.Item = bm;
                height.ViewHeightRefPointType.Item = XSectionHeightRefPoint.Benchmark;
                height.OnGetViewData();
                Assert.Equal(SurveyXSectionWidthStationHeightView.HeightPageResult.BenchMark, height.DoWork());

                TargetSetData target = TargetSetReg.ReadCurrent();
                target.HeightTarget = (Distance)1.5;
                // BM reading: 20 m away, 0.500 m down to a 1.500 m target, so the instrument's
                // axis stands 0.500 + 1.500 = 2.000 above BM1, at 12.000.
                var bmView = logic.GetSurveyXSectionWidthMeasureBMView(null, target);
                bmView.OnInitialzeView();
                bmView.OnManualMeasureCompleted(AppJob.Shot(0.0, 20.0, -0.5, 1.5));
                bmView.DoWork();

                // Station and backsight: the instrument stands on the section's centre, 1.400 m
                // high, so the centre ground is 12.000 - 1.400 = 10.600 (no backsight reading).
                var station = logic.GetSurveyXSectionWidthStationBSView();
                station.OnInitialzeView();
                station.ViewInstrumentPosition.Item = InstrumentPosition.XSection;
                station.ViewBSPoint.Item = XSectionBSPoint.Center;
                station.ViewInstrumentHeight.Item = (Distance)1.4;
                Assert.Equal(SurveyXSectionWidthStationBSView.InstrumentPageResult.SelMsrType, station.DoWork());

                // First point: a regular point, measured first to the left.
                var first = logic.GetSurveyXSectionWidthPointTypeFirstView();
                first.OnInitialzeView();
                first.ViewPointType.Item = XSectionPointType.Regular;
                first.ViewDirection.Item = BaseSurveyXSectionWidthPointTypeView.Direction.InstrumentLeft;
                first.DoWork();
                // 5 m away, 0.800 m down to 1.500: ground 12.000 - 0.800 - 1.500 = 9.700.
                var fs = logic.GetSurveyXSectionWidthMeasureFSView(null, target, true);
                fs.OnInitialzeView();
                fs.OnManualMeasureCompleted(AppJob.Shot(90.0, 5.0, -0.8, 1.5));
                // The section page shows the width from the centre and the height from its ground.
                Assert.Equal("-5.000 m", fs.MeasurePageList.Last().DataList[0].TextData);
                Assert.Equal("-0.900 m", fs.MeasurePageList.Last().DataList[1].TextData);
                fs.DoWork();

                // Next point, on the other side, on a stake 0.500 high: 3 m away, 0.200 down to
                // 1.500 on the stake top: top 12.000 - 0.200 - 1.500 = 10.300, ground 9.800.
                var normal = logic.GetSurveyXSectionWidthPointTypeNormalView();
                normal.OnInitialzeView();
                normal.ViewPointType.Item = XSectionPointType.Regular;
                normal.ViewStakeHeight.Item = (Distance)0.5;
                normal.DoWork();
                var fs2 = logic.GetSurveyXSectionWidthMeasureFSView(null, target, false);
                fs2.OnInitialzeView();
                fs2.OnManualMeasureCompleted(AppJob.Shot(270.0, 3.0, -0.2, 1.5));
                Assert.Equal("3.000 m", fs2.MeasurePageList.Last().DataList[0].TextData);
                Assert.Equal("-0.800 m", fs2.MeasurePageList.Last().DataList[1].TextData);
                fs2.DoWork();

                // The section as stored, read back as its result screen reads it.
                XMeasurePnts section = new XMeasureControl(dc).SearchDbByName("No.1").Single();
                Assert.Equal(20.0, (double)section.CumulativeDist, 6);
                Assert.Equal(10.6, section.HeightCenter, 6);

                // Widths along the section, left negative; the centre ground from the BM; the
                // stake stored with its point.
                List<XMsrResult> results = new XSecWidthCalc(dc).CalcXSec(section);
                Assert.Equal(new[] { -5.0, 0.0, 3.0 }, results.Select(r => Math.Round((double)r.Length, 6)));
                Assert.Equal(10.6, (double)results[1].Height, 6);
                // The foresights' grounds count the instrument's height over the centre.
                Assert.Equal(9.7, (double)results[0].Height, 6);
                Assert.Equal(9.8, (double)results[2].Height, 6);
                Assert.Equal(0.5, (double)results[2].HeightStake, 6);
            }
            finally
            {
                stationPrm.Write();
                pointPrm.Write();
            }
        }
    }
}
