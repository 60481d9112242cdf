using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Road
{
    /// <summary>
    /// Job > Road select > New, then the centre line entered by IP coordinates: the new-road screen
    /// makes the road in the job database, the start-point screen sets BP and the IP-coordinate
    /// screen adds each IP, both having IPCalc work out the geometry elements, and RoadCalc gives the point at a chainage and offset.
    /// The road runs north from BP (0,0) to IP1 (100,0), where a 50 m curve turns it through 90°
    /// to the east, and on to EP (100,100): tangent length 50 m, curve length 25π m.
    /// </summary>
    [Collection(AppTestHost.Collection)]
    public class RoadCenterLineTests : IDisposable
    {
        private const double Arc = 25 * Math.PI;

        private readonly string folder;
        private readonly JobLogic jobLogic;
        private DataCenter dataCenter;

        public RoadCenterLineTests()
        {
            folder = AppTestHost.NewFolder("ObveDexRoad");
            jobLogic = new JobLogic();
            Assert.True(AppTestHost.CreateJob(jobLogic, folder, "Road").GetAwaiter().GetResult());
            dataCenter = jobLogic.DataCenter;
        }

        public void Dispose()
        {
            AppTestHost.CloseJob(jobLogic);
            Directory.Delete(folder, true);
        }

        private void NewRoad(string name)
        {
            RoadSelectNewView view = new RoadSelectNewView();
            view.OnInitialzeView();
            view.ViewRoadName.Item = name;
            view.ViewPitch.Item = (Distance)20.0;
            view.ViewHorizontalMethod.Item = HorizontalMethod.IPCoord;
            Assert.True(view.Create(dataCenter));
        }

        private async Task<bool> StartPoint(string name, double n, double e)
        {
            RoadCenterLineInputBPCoordView view = new RoadCenterLineInputBPCoordView(dataCenter) { ID = 0, Index = -1 };
            view.OnInitialzeView();
            view.ViewCoordBP.Item = new SurveyCoordinate(n, e, 0.0, name);
            view.ViewCumulativeDist.Item = (Distance)0.0;
            return await view.OnDoWork();
        }

        private async Task<bool> AddIP(string name, double n, double e, double radius)
        {
            // as the input screen opens it for a new point: no ID, no insert position
            RoadCenterLineInputIPCoordView view = new RoadCenterLineInputIPCoordView(dataCenter) { ID = 0, Index = -1 };
            view.OnInitialzeView();
            view.ViewCoordIP.Item = new SurveyCoordinate(n, e, 0.0, name);
            view.ViewRadius.Item = (Distance)radius;
            return await view.OnDoWork();
        }

        private static void Near(double expected, double actual)
        {
            Assert.InRange(actual, expected - 0.0005, expected + 0.0005);
        }

        [Fact]
        public async Task IPCoordinates_GiveTheGeometryAndThePointsOnTheLine()
        {
            NewRoad("R1");
            Assert.True(await StartPoint("BP", 0, 0));
            Assert.True(await AddIP("IP1", 100, 0, 50));
            Assert.True(await AddIP("EP", 100, 100, 0));
            // back on the element list the road is selected again, which loads what was entered
            DbAlignment alignment = DbAlignment.SearchDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
            Assert.True(new RoadSelectView(jobLogic, dataCenter).DoWork(alignment, dataCenter.Horizontal));
            dataCenter = jobLogic.DataCenter;

            List<DbGmElement> elements = dataCenter.CoordinateControlList.ListGM;
            Assert.Equal(3, elements.Count);
            Near(50, (double)elements[0].Length);
            Near(Arc, (double)elements[1].Length);
            Near(50, (double)elements[2].Length);
            Near(0, (double)elements[0].CumulativeDist);
            Near(50, (double)elements[1].CumulativeDist);
            Near(50 + Arc, (double)elements[2].CumulativeDist);

            // on the first tangent, and 5 m to its right (east, as the road runs north)
            RoadPosition onTangent = RoadCalc.CalcCoordinate(dataCenter, (Distance)25.0, (Distance)5.0);
            Near(25, (double)onTangent.CenterCoord.N);
            Near(0, (double)onTangent.CenterCoord.E);
            Near(25, (double)onTangent.OffsetCoord.N);
            Near(5, (double)onTangent.OffsetCoord.E);

            // halfway round the curve, whose centre is (50,50): 50 m from it towards the north-west,
            // and 5 m to the left of the line, away from the centre: 55 m from it
            RoadPosition midCurve = RoadCalc.CalcCoordinate(dataCenter, (Distance)(50 + Arc / 2), (Distance)(-5.0));
            Near(50 + 50 * Math.Sqrt(0.5), (double)midCurve.CenterCoord.N);
            Near(50 - 50 * Math.Sqrt(0.5), (double)midCurve.CenterCoord.E);
            Near(50 + 55 * Math.Sqrt(0.5), (double)midCurve.OffsetCoord.N);
            Near(50 - 55 * Math.Sqrt(0.5), (double)midCurve.OffsetCoord.E);

            // on the last tangent, 20 m past the curve's end (100,50)
            RoadPosition onLast = RoadCalc.CalcCoordinate(dataCenter, (Distance)(50 + Arc + 20), (Distance)0.0);
            Near(100, (double)onLast.CenterCoord.N);
            Near(70, (double)onLast.CenterCoord.E);
        }

        /// <summary>
        /// Design data > Vertical > Add on the road BP (1000,1000), IP1 (1100,1000)
        /// with R 100, EP (1200,1100), 237.11846 m long. EP is taken as a vertical point at the
        /// road's end; NO.20 (400 m) is still refused as past it.
        /// </summary>
        [Fact]
        public async Task VerticalPoint_AtTheEndPoint_IsTaken_AndOnePastTheEndIsNot()
        {
            NewRoad("R1");
            Assert.True(await StartPoint("BP", 1000, 1000));
            Assert.True(await AddIP("IP1", 1100, 1000, 100));
            Assert.True(await AddIP("EP", 1200, 1100, 0));
            DbAlignment alignment = DbAlignment.SearchDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
            Assert.True(new RoadSelectView(jobLogic, dataCenter).DoWork(alignment, dataCenter.Horizontal));
            dataCenter = jobLogic.DataCenter;

            // as the input screen's OK runs it: the name's check, then DoWork
            RoadPlanVerticalInputView view = new RoadPlanVerticalInputView(dataCenter);
            view.InitialzeView(0, -1);
            view.ViewXSectionName.Item = "NO.20";
            Assert.False(view.CheckInputData());
            view.ViewXSectionName.Item = "EP";
            view.ViewElevation.Item = (Distance)10.0;
            Assert.True(view.CheckInputData());
            Assert.True(await view.DoWork(-1));
            DbPVIPnt stored = Assert.Single(DbPVIPnt.GetPVIPntListFromDB(dataCenter.DBConnection, dataCenter.Vertical.VerticalID));
            Near(237.1185, (double)stored.CumulativeDist);
        }
    }
}
