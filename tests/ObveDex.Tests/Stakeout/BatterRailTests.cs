using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Harness;
using ObveDex.Tests.StationSetup;
using Xunit;

namespace ObveDex.Tests.Stakeout
{
    /// <summary>
    /// Stakeout > Batter rail, from a station set up on P1 (N 1000, E 2000, ground 50.000,
    /// instrument height 1.500) oriented due north, on the straight road due north from
    /// N 1000, E 2000, level at 10.000, whose section NO.2 (40 m along) is designed on the
    /// cross-section screens: the centre, 5 m level to the right, then down 1:2 for 4 m.
    /// </summary>
    [Collection("RawData settings")]
    public class BatterRailTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        /// <summary>Design data > Vertical: a grade point typed in at a chainage.</summary>
        private bool Pvi(double chainage, double elevation)
        {
            var view = new RoadPlanVerticalInputView(job.DataCenter);
            view.InitialzeView(0, -1);
            Assert.NotNull(view.GetXSectionUserFromCumulativeDist((Distance)chainage));
            view.ViewVerticalElementType.Item = VerticalTool.InputElementType.Line;
            view.ViewElevation.Item = (Distance)elevation;
            view.ViewLength.Item = (Distance)0.0;
            return Screens.Answer(view.DoWork(-1), true);
        }

        /// <summary>The cross-section map's Add: a point to the right of the last one.</summary>
        private void AddPoint(XSection section, RoadPlanXSectionInputPrmView.InputTypeT type, double width, double height, double ratio)
        {
            var view = new RoadPlanXSectionInputPrmView(job.DataCenter) { ID = -1, Index = -1 };
            view.XSection = section;
            view.OnInitialzeView();
            view.ViewXSectionInputPosition.Item = RoadPlanXSectionInputPrmView.InputPos.Right;
            view.ViewInputTypeT.Item = type;
            view.ViewWidth.Item = (Distance)width;
            if (type == RoadPlanXSectionInputPrmView.InputTypeT.W_H)
            {
                view.ViewdHeight.Item = (Distance)height;
            }
            else
            {
                view.ViewSlopeRatio.Item = (Distance)ratio;
            }
            Assert.True(AppJob.Done(view.OnDoWork()));
        }

        /// <summary>Design data > Cross-section > Add at NO.2, drawn on its map and saved.</summary>
        private void DesignSection()
        {
            StakeoutJobTests.StraightRoad(job);
            Assert.True(Pvi(0, 10.0));
            Assert.True(Pvi(200, 10.0));
            Assert.True(VerticalTool.CalcCenterLineElevation(job.DataCenter));
            var name = new RoadPlanXSectionInputNameView(job.DataCenter);
            name.InitialzeView(0);
            name.ViewXSectionName.Item = "NO.2";
            Assert.True(name.CheckInputData());
            Assert.True(name.DoWork());
            var map = new RoadPlanXSectionInputMapView(job.DataCenter, null);
            map.XSection = name.UserXSection;
            map.InitializeView(name.BuildFormID);
            map.OnCadControlDrawBase(new XSectionCadControl());
            AddPoint(map.XSection, RoadPlanXSectionInputPrmView.InputTypeT.W_H, 5.0, 0.0, 0.0);
            AddPoint(map.XSection, RoadPlanXSectionInputPrmView.InputTypeT.W_GD, 4.0, 0.0, -2.0);
            Assert.True(map.DoWork());
        }

        [Fact]
        public void BatterRail_GivesTheRailPointsOffsetFromTheSlopeAndLogsIt()
        {
            job.Save("P1", 1000.0, 2000.0, 50.0);
            job.Save("P2", 1100.0, 2000.0, 50.0);
            StationSetupTests.SetUpOnKnownPoint(job, "P1", "P2", 1.5, AppJob.Shot(0.0, 100.0, 0.1, 1.6));
            DesignSection();

            // The section list picks NO.2; on its drawing the slope (from the point 5 m right at
            // 10.000 to the one 9 m right at 8.000) is tapped.
            var logic = new BatterRailLogic(job.DataCenter);
            logic.SetupXSection();
            var element = logic.GetBatterRailSelectElementView();
            Assert.Single(logic.RoadPlanXSectionData.XSectionList);
            element.SetInitialIndex(0);
            element.OnInitialzeView();
            logic.XSection = element.XSection;
            var cad = new XSectionCadControl();
            element.OnCadControlDrawBase(cad);
            CadEntity slope = cad.GetEntities().Single(x => x.Type == CadEntity.EntityType.Line && x.DataHandle == 1);
            Assert.True(element.OnSetEntitySelected(new List<CadEntity> { slope }, null));

            // The rail point is shot at N 1040, E 2008, Z 11 (8 m right of the centre, 1 m above
            // the road). The slope falls 1 in 2 from 5 m: 8 m right it lies at 8.500, 2.500
            // below the point; extended up to the point's height (11) it lies 3 m right of the
            // centre, 5.000 m in from the point; square to the slope the point is
            // 2.5 x 2 / sqrt 5 = 2.236 above it.
            var measure = logic.GetBatterRailMeasureTSView(job.DataCenter, null, TargetSetReg.ReadCurrent());
            measure.HeightTarget.Item = (Distance)1.6;
            measure.OnManualMeasureCompleted(AppJob.Shot(Math.Atan2(8.0, 40.0) * 180 / Math.PI, Math.Sqrt(1664.0), 11.0 + 1.6 - 51.5, 1.6));
            measure.SetMeasuredCoordinate();
            element.CalcAll(element.XSection);

            string Row(int i) => element.ViewList[i].TextData;
            Assert.Equal("5.000 m Out", Row(1));
            Assert.Equal("2.500 m Upper", Row(2));
            Assert.Equal("2.236 m Upper", Row(3));
            Assert.Equal("11.000 m", Row(7));
            Assert.Equal("8.000 m", Row(8));
            Assert.Equal("1:2.00", Row(11));

            // Record: the result goes to the job's log.
            Assert.True(element.LogBatterRail());
            string path = Path.ChangeExtension(job.DataCenter.DBConnection.DBPath, ".log");
            XElement logged;
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                logged = XDocument.Load(stream).Root.Elements("BatterRailData").Last();
            }
            Assert.Equal("5.000 m", (string)logged.Attribute("HOD"));
            Assert.Equal("-2.500 m", (string)logged.Attribute("HTD"));
            Assert.Equal("-2.236 m", (string)logged.Attribute("HPD"));
            Assert.Equal("8.000 m", (string)logged.Attribute("FCP"));
        }
    }
}
