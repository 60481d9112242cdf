/*
 * Two checks on job data: an angle of whole seconds written as degree-minute-second text with five
 * decimals, and a design-file record in a freshly created SQLite job that keeps its note after an
 * update.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using Xunit;

namespace ObveDex.Tests.DBManager
{
    public class DesignDataExportTests
    {
        private static string Seconds(int d, int m, int s)
        {
            // Converts d-m-s to degrees and then to radians. For example, 41 s is 41 / 3600 ≈
            // 0.0113889° before π / 180. The written text must come back as 41.00000 after this
            // floating-point round trip.
            return XmlWriteHelper.ToString(new Angle((d + m / 60.0 + s / 3600.0) * Math.PI / 180.0), 1e-05);
        }

        [Fact]
        public void DirectionAngle_OfWholeSeconds_IsWrittenWithThoseSeconds()
        {
            Assert.Equal("0-00-41.00000", Seconds(0, 0, 41));
            Assert.Equal("0-35-00.00000", Seconds(0, 35, 0));
        }

        [Fact]
        public void DesignFileInfo_AddedThenUpdated_KeepsTheNewNote()
        {
            // A GUID-named folder gives each run its own job file.
            string folder = Path.Combine(Path.GetTempPath(), "ObveDexDesignExport" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            DBConnection job = new DBConnection();
            try
            {
                Assert.True(job.Create(Path.Combine(folder, "job.sqlite"), DBConnection.DataBaseType.SQLight));
                DbDesignFileInfo info = new DbDesignFileInfo { CreateDate = new DateTime(2020, 1, 2), Note = "first" };
                info.AddToDB(job);
                info.Note = "second";
                info.UpdateToDB(job);

                Assert.Equal("second", DbDesignFileInfo.GetDesignFileInfoListFromDB(job).Single().Note);
            }
            finally
            {
                // Closing alone may leave a pooled Microsoft.Data.Sqlite connection holding the
                // file, so the pools are cleared before the folder is deleted.
                job.Close();
                SqliteConnection.ClearAllPools();
                Directory.Delete(folder, true);
            }
        }
    }
}
