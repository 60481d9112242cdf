/*
 * Each test gets a new job database in its own temporary folder: xUnit builds a new instance per
 * test and calls Dispose afterwards. The tests cover a coordinate round trip, re-creating a
 * deleted file, name search rules, adding missing tables on open, version-dependent columns,
 * deleting bench marks and nested transactions. Reopen closes the shared connection and opens a
 * second one on the same path, so reading back goes through a fresh connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using Xunit;

namespace ObveDex.Tests.DBManager
{
    /// <summary>
    /// A job database made by DBConnection.Create, as the job-create screen makes it, in a
    /// temporary folder.
    /// </summary>
    public class JobDatabaseTests : IDisposable
    {
        private readonly string folder;
        private readonly string path;
        private readonly DBConnection job;

        public JobDatabaseTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "ObveDexJob" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            path = Path.Combine(folder, "job.sqlite");
            job = new DBConnection();
            // The constructor asserts the file was created, so no test runs on a missing job.
            Assert.True(job.Create(path, DBConnection.DataBaseType.SQLight));
        }

        public void Dispose()
        {
            job.Close();
            // Clears the connection pools so no pooled connection keeps the file open when the
            // folder is deleted.
            SqliteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        private DBConnection Reopen()
        {
            // The test's own connection is closed first, so only the returned one is open. Callers
            // dispose it through using.
            job.Close();
            DBConnection reopened = new DBConnection();
            Assert.True(reopened.Open(path, DBConnection.DataBaseType.SQLight));
            return reopened;
        }

        private DbCoordinate AddCoordinate(string name)
        {
            // Only the name varies; every point gets the coordinate (1, 2, 3).
            DbCoordinate coordinate = new DbCoordinate();
            coordinate.PointCtrl.PointName = name;
            coordinate.CoordValue = new Coordinate(1.0, 2.0, 3.0);
            coordinate.AddToDB(job);
            return coordinate;
        }

        private static List<string> Names(List<DbCoordinate> found)
        {
            // A null search result becomes an empty list, so tests compare names instead of
            // failing on null.
            return found == null ? new List<string>() : found.ConvertAll(c => c.PointCtrl.PointName);
        }

        [Fact]
        public void Coordinate_IsWrittenAndReadBackFromTheJobFile()
        {
            DbCoordinate written = new DbCoordinate();
            written.PointCtrl.PointName = "P1";
            written.PointCtrl.FCode = "K1";
            // A negative N and values with many decimals show the doubles come back exact; the
            // asserts below use no precision.
            written.CoordValue = new Coordinate(-12345.678, 98765.4321, 12.5);
            written.DataSource = DataSource.Gnss;
            written.RecordedFunction = RecordedFunction.BasicMeasure;
            written.Note = "note";
            written.RecDate = new DateTime(2020, 3, 5, 14, 7, 9);
            written.AddToDB(job);
            // AddToDB assigns the row id, which is then used to search the reopened file.
            Assert.True(written.CoordID > 0);

            using (DBConnection reopened = Reopen())
            {
                // A freshly created job reports version 420.
                Assert.Equal(420, reopened.GetDatabaseVersion());
                DbCoordinate read = DbCoordinate.SearchDB(reopened, written.CoordID);
                Assert.Equal("P1", read.PointCtrl.PointName);
                Assert.Equal("K1", read.PointCtrl.FCode);
                Assert.Equal(-12345.678, (double)read.CoordValue.N);
                Assert.Equal(98765.4321, (double)read.CoordValue.E);
                Assert.Equal(12.5, (double)read.CoordValue.Z);
                Assert.Equal(DataSource.Gnss, read.DataSource);
                Assert.Equal(RecordedFunction.BasicMeasure, read.RecordedFunction);
                Assert.Equal("note", read.Note);
                Assert.Equal(new DateTime(2020, 3, 5, 14, 7, 9), read.RecDate);
                reopened.Close();
            }
        }

        [Fact]
        public void AJobWhoseFileWasDeleted_IsCreatedAgainEmpty()
        {
            AddCoordinate("P1");
            // The connection is closed before the file is deleted, so nothing still has it open.
            job.Close();
            File.Delete(path);

            Assert.True(job.Create(path, DBConnection.DataBaseType.SQLight));
            // A count of 0 shows that no row from before the deletion survives in the new file.
            Assert.Equal(0, DbCoordinate.Count(job));
        }

        [Fact]
        public void PointNameSearch_FindsTheSameNameIgnoringCase_WithOnlyStarAndQuestionAsWildcards()
        {
            AddCoordinate("P_1");
            AddCoordinate("PX1");
            AddCoordinate("p1");

            // "p_1" matches only "P_1": _ is taken literally and case is ignored. "P1" matches
            // only "p1". "P?1" matches the two three-letter names but not "p1". "P%" matches
            // nothing because % is literal.
            Assert.Equal(new[] { "P_1" }, Names(DbCoordinate.SearchDbByName(job, "p_1")));
            Assert.Equal(new[] { "p1" }, Names(DbCoordinate.SearchDbByName(job, "P1")));
            Assert.Equal(new[] { "P_1", "PX1" }, Names(DbCoordinate.SearchDbByName(job, "P?1")));
            Assert.Empty(Names(DbCoordinate.SearchDbByName(job, "P%")));
        }

        [Fact]
        public void OpeningAnOlderJob_AddsTheTablesItLacks()
        {
            job.Close();
            // Counts the three named tables in sqlite_master, so 0 means all three are missing and
            // 3 means all are present.
            string count = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name IN ('RTKBaseData', 'TransCoord', 'XRadialMeasurePole')";
            using (SqliteConnection raw = new SqliteConnection("Data Source=" + path))
            {
                raw.Open();
                SqliteCommand command = raw.CreateCommand();
                // The tables are dropped through a raw connection, bypassing DBConnection, to make
                // the file look like an older job.
                command.CommandText = "DROP TABLE RTKBaseData; DROP TABLE TransCoord; DROP TABLE XRadialMeasurePole";
                command.ExecuteNonQuery();
                command.CommandText = count;
                // COUNT(*) comes back from ExecuteScalar as a long, hence 0L.
                Assert.Equal(0L, command.ExecuteScalar());
            }

            using (DBConnection reopened = Reopen())
            using (SqliteConnection raw = new SqliteConnection("Data Source=" + path))
            {
                // Opened after Reopen, so the raw connection sees the schema as the reopen left
                // it.
                raw.Open();
                SqliteCommand command = raw.CreateCommand();
                command.CommandText = count;
                Assert.Equal(3L, command.ExecuteScalar());
                reopened.Close();
            }
        }

        [Fact]
        public void DatabaseVersion_DecidesWhetherFunctionAndDateOfACoordinateAreRead()
        {
            DbCoordinate written = new DbCoordinate();
            written.PointCtrl.PointName = "V1";
            written.CoordValue = new Coordinate(1.0, 2.0, 3.0);
            written.RecordedFunction = RecordedFunction.Stakeout;
            written.RecDate = new DateTime(2021, 1, 2, 3, 4, 5);
            written.AddToDB(job);

            using (DBConnection current = Reopen())
            {
                DbCoordinate read = DbCoordinate.SearchDbByName(current, "V1")[0];
                Assert.Equal(RecordedFunction.Stakeout, read.RecordedFunction);
                Assert.Equal(new DateTime(2021, 1, 2, 3, 4, 5), read.RecDate);
                // Files up to version 205 have no such columns.
                Assert.True(JobVersion.UpdateDB(current, 205));
                current.Close();
            }

            using (DBConnection old = Reopen())
            {
                Assert.Equal(205, old.GetDatabaseVersion());
                DbCoordinate read = DbCoordinate.SearchDbByName(old, "V1")[0];
                Assert.Equal(RecordedFunction.Undefined, read.RecordedFunction);
                Assert.Null(read.RecDate);
                old.Close();
            }
        }

        [Fact]
        public void DeletingABenchMark_ClearsItsPointTypeOrRemovesThePoint()
        {
            DbBenchMark kept = new DbBenchMark();
            kept.PointCtrl.PointName = "BM1";
            kept.CoordValue = new Coordinate(8.0, 9.0, 10.0);
            kept.AddToDB(job);
            DbBenchMark removed = new DbBenchMark();
            removed.PointCtrl.PointName = "BM2";
            removed.CoordValue = new Coordinate(8.0, 9.0, 10.0);
            removed.AddToDB(job);
            // Adding a bench mark marks its coordinate row with PointType BenchMarkPoint.
            Assert.Equal(ObveDex.Mobile.App.SurveyCoordinate.PointType.BenchMarkPoint, DbCoordinate.SearchDB(job, kept.CoordID).PointType);

            // With false, the call returns false and only the bench-mark record goes; the
            // coordinate stays and its PointType drops to 0.
            Assert.False(DbBenchMark.DeleteFromDB(job, kept.CoordID, false));
            Assert.Null(DbBenchMark.SearchDB(job, kept.CoordID));
            Assert.Equal(0, DbCoordinate.SearchDB(job, kept.CoordID).PointType);

            // With true, the coordinate and its point-name record are removed as well, and the
            // call returns true.
            Assert.True(DbBenchMark.DeleteFromDB(job, removed.CoordID, true));
            Assert.Null(DbCoordinate.SearchDB(job, removed.CoordID));
            Assert.Null(DbPointNameControl.SearchDbByName(job, "BM2"));
        }

        [Fact]
        public void RollingBackTheOuterTransaction_DiscardsWorkOfNestedOnes()
        {
            // Two Begins and one Commit: the inner commit makes T1 visible, but rolling back the
            // outer transaction discards it.
            job.BeginTransaction();
            job.BeginTransaction();
            AddCoordinate("T1");
            job.CommitTransaction();
            Assert.Equal(new[] { "T1" }, Names(DbCoordinate.SearchDbByName(job, "T1")));
            job.RollBackTransaction();

            Assert.Empty(Names(DbCoordinate.SearchDbByName(job, "T1")));
        }
    }
}
