using System.IO;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Job
{
    /// <summary>Job > Job manager > GNSS coordinate system (JobEditGNSSFragment: open, pick, OK).</summary>
    public class JobEditGNSSTests
    {
        [Fact]
        public void CoordinateSystem_OpensOnTheSavedZoneAndGeoid_AndOKStoresThePickInTheJob()
        {
            // GNSS settings hold zone 9 and a geoid file in the download folder: the screen opens
            // on them; zone 12 picked and OK: the job database holds 12 and the geoid's path.
            using AppJob job = AppJob.Create();
            Directory.CreateDirectory(ConstantData.AppDownloadPath);
            string geoid = Path.Combine(ConstantData.AppDownloadPath, "geoid.asc");
            File.WriteAllText(geoid, string.Empty);
            var saved = new GNSSPrmIO();
            saved.Read();
            new GNSSPrmIO { Zone = 9, Geoid = geoid }.Write();
            try
            {
                var view = new JobEditGNSSView(job.DataCenter);
                view.OnInitialzeView();
                Assert.Equal(9, view.ViewZone.Item);
                Assert.Equal(geoid, view.ViewGeoidFullPath.Item);

                view.ViewZone.Item = 12;
                Assert.True(view.DoWork());
                JobInfo stored = new JobInfo(job.DataCenter.DBConnection);
                Assert.Equal(12, stored.CoordinateSystemNo);
                Assert.Equal(geoid, stored.GeoidFilePath);
                Assert.Equal(12, job.DataCenter.JobInfo.CoordinateSystemNo);
            }
            finally
            {
                saved.Write();
                File.Delete(geoid);
            }
        }
    }
}
