using System;
using System.IO;
using System.Threading.Tasks;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Tests.Harness
{
    /// <summary>
    /// What the host program leaves in place before a screen opens: the platform started on the
    /// app with its manifest (program name and version, which the work log records), the storage
    /// and files folders, and the settings registry, all under one temporary folder. RegistryMgr
    /// keeps the first connection it is given, so one registry serves the whole run.
    /// </summary>
    internal static class AppTestHost
    {
        /// <summary>The job tests share the app's settings and run one after another.</summary>
        public const string Collection = "AppTestHost jobs";

        private static readonly object Lock = new object();
        private static bool started;

        public static string NewFolder(string prefix)
        {
            Start();
            string folder = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Job > Job manager > New: the job-create screen that JobLogic makes, filled in as the
        /// user fills it (a normal job, folder and name), and its DoWork.
        /// </summary>
        public static async Task<bool> CreateJob(JobLogic jobLogic, string folder, string name)
        {
            JobCreateView view = jobLogic.GetJobCreateView();
            view.OnInitialzeView();
            view.ViewJobType.Item = JobType.Muramasa;
            view.ViewJobPath.Item = folder;
            view.ViewJobName.Item = name;
            return await view.DoWork();
        }

        /// <summary>Closes the job that JobLogic opened, as closing the app does.</summary>
        public static void CloseJob(JobLogic jobLogic)
        {
            jobLogic.DataCenter.LogWriter?.Close();
            jobLogic.DataCenter.DBConnection?.Close();
        }

        private static void Start()
        {
            lock (Lock)
            {
                if (started)
                {
                    return;
                }
                string root = Path.Combine(Path.GetTempPath(), "ObveDexTestHost" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(root);
                string manifest = Path.Combine(root, "AndroidManifest.xml");
                File.WriteAllText(manifest,
                    "<manifest xmlns:android=\"http://schemas.android.com/apk/res/android\" package=\"melterex.droid\" android:versionName=\"1.0.0.0\">" +
                    "<application android:label=\"MelteRex\" /></manifest>");
                Android.App.Host.ManifestFile = manifest;
                Android.App.Host.ExternalStorageDirectory = Path.Combine(root, "sdcard");
                Android.App.Host.FilesDirectory = Path.Combine(root, "files");
                // SpecialFolder.Personal, which the job list falls back to when it is given no folder
                Directory.CreateDirectory(Path.Combine(root, "files", "Documents"));
                Android.App.Host.Start(typeof(JobLogic).Assembly);

                DBConnection registry = new DBConnection();
                AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
                {
                    registry.Close();
                    Directory.Delete(root, true);
                };
                RegistryMgr.Initialize(registry, Path.Combine(root, "registry.sqlite"));
                started = true;
            }
        }
    }
}
