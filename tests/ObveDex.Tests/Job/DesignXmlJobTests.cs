using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Job
{
    /// <summary>
    /// Job > Job manager > New with the TS form-control job type: the design XML is checked against
    /// the schema the app copies out of its assets at start (Utility.InitAssertFile) and read into
    /// the new job's database (JobXmlImportView, XmlImport.CreateJobDB).
    /// </summary>
    [Collection(AppTestHost.Collection)]
    public class DesignXmlJobTests : IDisposable
    {
        // version 4.1: a straight 40 m alignment, sections at 10 and 30 with points L and R controlled
        private const string Section =
            "<tsf:XSection cumulativeDist='{0}'><tsf:BuildForm name='B1'><tsf:ComposedPnt code='C' location='Center'>0 10</tsf:ComposedPnt>" +
            "<tsf:ComposedPnt code='L' location='Left' dataType='WidthHeight'>3 0</tsf:ComposedPnt>" +
            "<tsf:ComposedPnt code='R' location='Right' dataType='WidthHeight'>3 0</tsf:ComposedPnt></tsf:BuildForm></tsf:XSection>";
        private const string Target =
            "<tsf:FormCtrlTarget controlItem='Width' targetScope='' targetRegio='' targetPntType='Left Right'><tsf:FormCtrlTargetPnt cumulativeDist='{0}' buildFormName='B1' code='L'/>" +
            "<tsf:FormCtrlTargetPnt cumulativeDist='{0}' buildFormName='B1' code='R'/></tsf:FormCtrlTarget>";
        private static readonly string Design =
            "<tsf:TSFormControlData xmlns:tsf='http://www.nilim.go.jp/ts/main/TSFormControl-4.1' xmlns:rgm='http://www.nilim.go.jp/ts/main/RoadGM-1.1'>" +
            "<rgm:CRSs><rgm:CRS CRSName='C1'><rgm:GeodeticDatum>JGD2011</rgm:GeodeticDatum></rgm:CRS></rgm:CRSs>" +
            "<rgm:RoadGm RouteName='R1'><rgm:Alignments><rgm:Alignment Name='A1' RefCRS='C1'>" +
            "<rgm:Horizontal Name='H1' CumulativeDist='0' Length='40' Method='要素法'><rgm:StationEquation><rgm:Interval Main='20'/></rgm:StationEquation>" +
            "<rgm:ElementPnts><rgm:ElementPnt Name='BP' x='0' y='0'/><rgm:ElementPnt Name='EP' x='40' y='0'/></rgm:ElementPnts>" +
            "<rgm:GmElement Name='G1' StartElementPnt='BP' EndElementPnt='EP'><rgm:Line/></rgm:GmElement></rgm:Horizontal>" +
            "<rgm:Vertical Name='V1' CumulativeDist='0'><rgm:PVI PVIType='始点'><rgm:PVIPnt CumulativeDist='0' E='10'/></rgm:PVI>" +
            "<rgm:PVI PVIType='終点'><rgm:PVIPnt CumulativeDist='40' E='10'/></rgm:PVI></rgm:Vertical></rgm:Alignment></rgm:Alignments></rgm:RoadGm>" +
            "<tsf:XSections refAlign='A1' refVertical='V1'>" + string.Format(Section, 10) + string.Format(Section, 30) +
            string.Format(Target, 10) + string.Format(Target, 30) + "</tsf:XSections></tsf:TSFormControlData>";

        private readonly string folder;
        private JobLogic jobLogic;

        public DesignXmlJobTests()
        {
            // Android's runtime has Shift_JIS, which the app's asset table names.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            folder = AppTestHost.NewFolder("ObveDexXmlJob");
        }

        public void Dispose()
        {
            AppTestHost.CloseJob(jobLogic);
            Directory.Delete(folder, true);
        }

        private async Task<bool> Create(string name, string xml)
        {
            string path = Path.Combine(folder, name + ".xml");
            File.WriteAllText(path, xml);
            jobLogic = jobLogic ?? new JobLogic();
            JobCreateView view = jobLogic.GetJobCreateView();
            view.OnInitialzeView();
            view.ViewJobType.Item = JobType.TSForm2006;
            view.ViewJobPath.Item = folder;
            view.ViewXmlFullPath.Item = path;
            view.ViewXmlName.Item = name;
            return await view.DoWork();
        }

        [Fact]
        public async Task TSFormJob_FromADesignXml_HoldsItsSectionsAndControlPoints()
        {
            Utility.InitAssertFile();

            // an element the schema does not know makes the file fail its check, and no job is made
            Assert.False(await Create("Bad", Design.Replace("<tsf:XSections ", "<tsf:Unknown/><tsf:XSections ")));
            Assert.False(File.Exists(Path.Combine(folder, "Bad.db")));

            Assert.True(await Create("Form1", Design));
            DBConnection db = jobLogic.DataCenter.DBConnection;
            Assert.Equal(Path.GetFullPath(Path.Combine(folder, "Form1.db")), Path.GetFullPath(db.DBPath));
            JobInfo info = new JobInfo(db);
            Assert.Equal(JobType.TSForm2006, info.JobType);
            Assert.Equal((int)SchemaVersion.Version410, info.SchemaVersion);
            Assert.Equal(new[] { 10.0, 30.0 }, DbXSection.SearchDB(db, null).Select(s => (double)s.CumulativeDist).OrderBy(d => d));
            Assert.Equal(new[] { "L", "L", "R", "R" },
                DbComposedPnt.SearchDB(db, null).Where(p => p.Controled == true).Select(p => p.CPCode).OrderBy(c => c));
        }

        [Fact]
        public async Task RoadSelect_ADesignRoadOnAOneMetrePitchWithNoSubInterval_KeepsItsPitch()
        {
            // The road of a design XML on a 1 m pitch (NO.5 at 5 m) with no sub interval, picked
            // on Job > Road select: its stakes go every 20 m, while its stations stay on its pitch.
            Utility.InitAssertFile();
            Assert.True(await Create("Pitch1", Design.Replace("Main='20'", "Main='1'")));
            DataCenter dataCenter = jobLogic.DataCenter;
            var roads = new RoadSelectView(new JobLogic(), dataCenter);
            roads.OnInitialzeView();
            roads.ViewRoadSelect = roads.ViewRoadList.Single();
            roads.ViewXSectType.Item = roads.ViewRoadSelect.ListXSectType.Single();
            Assert.True(roads.DoWork());

            Assert.Equal(20.0, (double)dataCenter.Horizontal.IntervalSub);
            var name = new RoadPointName(dataCenter);
            name.ToString("NO.5");
            Assert.Equal(5.0, (double)name.CumulativeDist, 6);
            Assert.Equal(1.0, (double)DbHorizontal.SearchDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID).IntervalMain);
        }

        [Fact]
        public async Task PlusSection_ThatCannotBeStored_IsNotReportedAsMade()
        {
            // A section row already at 20 m with no forms: rebuilding it there fails inside the
            // transaction, which is rolled back, so the section is not reported as made.
            Utility.InitAssertFile();
            Assert.True(await Create("Plus", Design));
            DataCenter dataCenter = jobLogic.DataCenter;
            var roads = new RoadSelectView(new JobLogic(), dataCenter);
            roads.OnInitialzeView();
            roads.ViewRoadSelect = roads.ViewRoadList.Single();
            roads.ViewXSectType.Item = roads.ViewRoadSelect.ListXSectType.Single();
            Assert.True(roads.DoWork());
            new DbXSection { XSectionsID = dataCenter.XSections.XSectionsID, CumulativeDist = (Distance)20.0, ControlSect = false }.AddToDB(dataCenter.DBConnection);
            Assert.False(XSectionBuilderEx.MakeupXSection(dataCenter, (Distance)20.0, 2, 0));
        }
    }
}
