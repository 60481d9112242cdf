using System;
using System.IO;
using System.Threading.Tasks;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Job
{
    /// <summary>
    /// Job > Job manager > New: the job-create screen made by JobLogic, filled as the user fills
    /// it, and its DoWork, which makes the job database and its work log and opens the job.
    /// </summary>
    [Collection(AppTestHost.Collection)]
    public class JobCreateTests : IDisposable
    {
        private readonly string folder;
        private JobLogic jobLogic;

        public JobCreateTests()
        {
            folder = AppTestHost.NewFolder("ObveDexJob");
        }

        public void Dispose()
        {
            if (jobLogic != null)
            {
                AppTestHost.CloseJob(jobLogic);
            }
            Directory.Delete(folder, true);
        }

        private async Task<bool> Create(string name)
        {
            jobLogic = jobLogic ?? new JobLogic();
            return await AppTestHost.CreateJob(jobLogic, folder, name);
        }

        [Fact]
        public async Task NewJob_MakesItsDatabaseAndLogAndOpensIt()
        {
            Assert.True(await Create("Site1"));

            string dbPath = Path.Combine(folder, "Site1.db");
            Assert.True(File.Exists(dbPath));
            Assert.True(File.Exists(Path.Combine(folder, "Site1.log")));

            DataCenter dataCenter = jobLogic.DataCenter;
            Assert.NotNull(dataCenter.DBConnection);
            Assert.Equal(Path.GetFullPath(dbPath), Path.GetFullPath(dataCenter.DBConnection.DBPath));
            Assert.Equal(JobType.Muramasa, new JobInfo(dataCenter.DBConnection).JobType);
            // the work log names its kind: a normal job is a general one, not a TS form-control job
            Assert.Contains("JK=\"General\"", File.ReadAllText(Path.Combine(folder, "Site1.log")));
        }

        [Fact]
        public async Task NewJob_UnderANameInUse_IsRefusedAndTheFileKept()
        {
            Assert.True(await Create("Site2"));
            string dbPath = Path.Combine(folder, "Site2.db");
            long length = new FileInfo(dbPath).Length;

            Assert.False(await Create("Site2"));
            Assert.Equal(length, new FileInfo(dbPath).Length);
        }
    }
}
