/*
 * Builds a level straight road, gives it a two-point cross-section through the same screens a user
 * would fill in, and checks what the Detail view reports for it. The vertical profile is entered
 * first and the centre-line elevations are computed. Then the section is named, opened on its map,
 * extended once on each side and saved. The Detail view reads the saved section back from the
 * job's data centre.
 */
using System;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Harness;
using ObveDex.Tests.Stakeout;
using Xunit;

namespace ObveDex.Tests.Road
{
    /// <summary>
    /// Design data > Cross-section on the straight road due north from N 1000, E 2000, level at
    /// 10.000: NO.2 is drawn with one point 3.5 m left and one 3.5 m right of the centre, each
    /// 0.07 lower, and its Detail lists each side's element measured from the centre.
    /// </summary>
    public class XSectionDetailTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own job, released in
        /// Dispose.
        /// </summary>
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        /// <summary>The cross-section map's Add: a point beyond the last one on a side.</summary>
        private void AddPoint(XSection section, RoadPlanXSectionInputPrmView.InputPos side)
        {
            // Each call opens a fresh parameter view on the section held by the map, so the left
            // and right points land in the same section before the map saves it.
            var view = new RoadPlanXSectionInputPrmView(job.DataCenter) { ID = -1, Index = -1 };
            view.XSection = section;
            view.OnInitialzeView();
            view.ViewXSectionInputPosition.Item = side;
            view.ViewInputTypeT.Item = RoadPlanXSectionInputPrmView.InputTypeT.W_H;
            view.ViewWidth.Item = (Distance)3.5;
            view.ViewdHeight.Item = (Distance)(-0.07);
            Assert.True(AppJob.Done(view.OnDoWork()));
        }

        [Fact]
        public void Detail_MeasuresTheRightElementFromTheCentre()
        {
            StakeoutJobTests.StraightRoad(job);
            // A Line element at 10.000 at both chainage 0 and 200 makes the profile flat between
            // them; the prompt DoWork raises is answered yes.
            foreach (double chainage in new[] { 0.0, 200.0 })
            {
                var vertical = new RoadPlanVerticalInputView(job.DataCenter);
                vertical.InitialzeView(0, -1);
                Assert.NotNull(vertical.GetXSectionUserFromCumulativeDist((Distance)chainage));
                vertical.ViewVerticalElementType.Item = VerticalTool.InputElementType.Line;
                vertical.ViewElevation.Item = (Distance)10.0;
                vertical.ViewLength.Item = (Distance)0.0;
                Assert.True(Screens.Answer(vertical.DoWork(-1), true));
            }
            // Run only after both vertical points are in, so the centre-line heights reflect the
            // whole profile.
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
            AddPoint(map.XSection, RoadPlanXSectionInputPrmView.InputPos.Left);
            AddPoint(map.XSection, RoadPlanXSectionInputPrmView.InputPos.Right);
            Assert.True(map.DoWork());

            var detail = new RoadPlanXSectionDetailItemView(job.DataCenter, new RoadPlanXSectionData(job.DataCenter));
            Assert.True(detail.GetItemData(0));
            string[] rows = detail.ViewList.Select(v => v.TextMain + " " + v.TextData).ToArray();
            Assert.Equal(2, rows.Length);
            // Both sides must read the same, 3.5 m out and 0.07 down, and 0.07 / 3.5 = 0.02 gives
            // the 1:50 slope.
            foreach (string row in rows)
            {
                Assert.Contains("3.500 m", row);
                Assert.Contains("-0.070 m", row);
                Assert.Contains("1:50", row);
            }
        }
    }
}
