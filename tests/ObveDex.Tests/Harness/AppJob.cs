using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using Xunit;

namespace ObveDex.Tests.Harness
{
    /// <summary>
    /// A job made the way Job > Job manager > New makes it (JobLogic's create screen, a normal job
    /// without curvature-and-refraction correction, so that distances reduce by plain geometry),
    /// opened on a DataCenter with its log, in a temporary folder. The platform is started on the
    /// app and the test's thread (the create screen asks it for the location service; messages and
    /// awaits run on its UI thread), and the settings registry is one file for the whole run, as
    /// RegistryMgr keeps the first connection it is given.
    /// </summary>
    internal sealed class AppJob : IDisposable
    {
        private static readonly object StartLock = new object();
        private static bool started;
        private static string root;

        /// <summary>
        /// The device's storage and the app's files folder, set before any test runs as the host
        /// program sets them before the app starts: MesBox reads the storage folder once, when the
        /// class is first touched, from whichever test touches it first.
        /// </summary>
        [ModuleInitializer]
        internal static void SetStorage()
        {
            root = Path.Combine(Path.GetTempPath(), "ObveDexJobHost" + Guid.NewGuid().ToString("N"));
            // SpecialFolder.Personal, where the job list looks when it is handed a file
            Directory.CreateDirectory(Path.Combine(root, "files", "Documents"));
            Android.App.Host.ExternalStorageDirectory = Path.Combine(root, "sdcard");
            Android.App.Host.FilesDirectory = Path.Combine(root, "files");
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(root, true);
        }

        private readonly string folder;
        private readonly JobLogic jobLogic;

        private AppJob(string folder, JobLogic jobLogic)
        {
            this.folder = folder;
            this.jobLogic = jobLogic;
        }

        public DataCenter DataCenter => jobLogic.DataCenter;

        /// <param name="designXml">
        /// A design XML: the job is a TS form-control job made from it (Job type TS form, the file
        /// picked), as Job > Job manager > New makes one with the FormControl package.
        /// </param>
        public static AppJob Create(string designXml = null)
        {
            Start();
            // Metres, as the unit settings screen sets them: results are rounded in the display unit.
            ConstantData.DistanceUnit = DistanceUnit.Meter;
            string folder = Path.Combine(Path.GetTempPath(), "ObveDexAppJob" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            JobLogic jobLogic = new JobLogic();

            JobCreateView view = jobLogic.GetJobCreateView();
            view.OnInitialzeView();
            view.ViewJobType.Item = JobType.Muramasa;
            view.ViewJobPath.Item = folder;
            view.ViewJobName.Item = "job";
            if (designXml != null)
            {
                // Android's runtime has Shift_JIS, which the app's asset table names; the app
                // copies the schemas out of its assets at start.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                Utility.InitAssertFile();
                File.WriteAllText(Path.Combine(folder, "job.xml"), designXml);
                view.ViewJobType.Item = JobType.TSForm2006;
                view.ViewXmlFullPath.Item = Path.Combine(folder, "job.xml");
                view.ViewXmlName.Item = "job";
            }
            JobCreatePrmView prm = jobLogic.GetJobCreatePrmView();
            prm.OnInitialzeView();
            prm.ViewUseCRCorrection.Item = false;
            Assert.True(prm.DoWork());
            Assert.True(Done(view.DoWork()));
            return new AppJob(folder, jobLogic);
        }

        public void Dispose()
        {
            DataCenter.LogWriter?.Close();
            DataCenter.DBConnection?.Close();
            SqliteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        /// <summary>A coordinate typed into the job, as the coordinate input screen stores it.</summary>
        public SurveyCoordinate Save(string name, double n, double e, double z)
        {
            SurveyCoordinate coordinate = new SurveyCoordinate(n, e, z, name);
            coordinate.DataSource = SurveyCoordinate.DataSourceT.ManuallyInput;
            CoordinateControl.AddToDB_Coordinate(DataCenter, coordinate);
            return Load(name);
        }

        /// <summary>A point picked by name from the job's coordinate list.</summary>
        public SurveyCoordinate Load(string name)
        {
            var found = new CoordinateControl(DataCenter).SearchCoordinateByName(name);
            Assert.Single(found);
            return found[0];
        }

        /// <summary>Runs the UI thread until the screen's task ends, as the app's await would.</summary>
        public static bool Done(Task<bool> task)
        {
            Assert.True(Android.App.Host.RunUntil(() => task.IsCompleted, 10000));
            return task.Result;
        }

        public static Angle Deg(double degrees)
        {
            return (Angle)(degrees * Math.PI / 180.0);
        }

        /// <summary>A face-one shot as the measuring screen's manual entry takes it.</summary>
        public static TSRawData Shot(double haDegrees, double horizontal, double vertical, double targetHeight)
        {
            TSRawData raw = new TSRawData();
            raw.SetData(Deg(haDegrees), (Angle)Math.Atan2(horizontal, vertical),
                (Distance)Math.Sqrt(horizontal * horizontal + vertical * vertical), (Distance)targetHeight);
            return raw;
        }

        private static void Start()
        {
            lock (StartLock)
            {
                if (started)
                {
                    return;
                }
                DBConnection registry = new DBConnection();
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => registry.Close();
                RegistryMgr.Initialize(registry, Path.Combine(root, "registry.sqlite"));
                started = true;
            }
            Android.App.Host.Start(typeof(JobLogic).Assembly);
        }
    }
}
