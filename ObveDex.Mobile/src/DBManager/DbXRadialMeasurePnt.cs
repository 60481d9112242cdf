/*
 * Wraps one TblXRadialMeasurePnt row, which links a radial measurement point to an optional TS raw
 * record and an optional GPS raw record. The properties pass straight through to that row, with
 * Height and CLOffset turned between Distance and double. Searches build SqlHelper conditions and
 * request XRadialMeasurePntID as the ordering column name. The cascading delete runs in a set
 * order: pole children first, then the raw IDs are read, the row is deleted, and the raw records
 * and their coordinates are removed last.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
	public class DbXRadialMeasurePnt {
		
		/// <summary>
		/// The only state held; all properties and instance methods act on this row.
		/// </summary>
		private TblXRadialMeasurePnt tblXRadialMeasurePntField;

		public DbXRadialMeasurePnt() {
			this.tblXRadialMeasurePntField = new TblXRadialMeasurePnt();
		}
		
		/// <summary>
		/// Keeps the given row object itself rather than a copy.
		/// </summary>
		internal DbXRadialMeasurePnt(TblXRadialMeasurePnt tblXRadialMeasurePnt) {
			this.tblXRadialMeasurePntField = tblXRadialMeasurePnt;
		}
		
		public int XRadialMeasurePntID {
			get { return this.tblXRadialMeasurePntField.XRadialMeasurePntID; }
			internal set { this.tblXRadialMeasurePntField.XRadialMeasurePntID = value; }
		}
		
		public int XRadialMeasurePntsID {
			get { return this.tblXRadialMeasurePntField.XRadialMeasurePntsID; }
			set { this.tblXRadialMeasurePntField.XRadialMeasurePntsID = value; }
		}
		
		/// <summary>
		/// Null means the point has no TS raw record; the cascading delete checks HasValue before
		/// doing anything with it.
		/// </summary>
		public int? TSRawID {
			get { return this.tblXRadialMeasurePntField.TSRawID; }
			set { this.tblXRadialMeasurePntField.TSRawID = value; }
		}
		
		public int? GPSRawID {
			get { return this.tblXRadialMeasurePntField.GPSRawID; }
			set { this.tblXRadialMeasurePntField.GPSRawID = value; }
		}
		
		/// <summary>
		/// The stored Distance is converted to a double when read and back to a Distance when
		/// written; CLOffset works the same way.
		/// </summary>
		public double Height {
			get { return (double)this.tblXRadialMeasurePntField.Height; }
			set { this.tblXRadialMeasurePntField.Height = (Distance)value; }
		}

	public double CLOffset {
			get { return (double)this.tblXRadialMeasurePntField.CLOffset; }
			set { this.tblXRadialMeasurePntField.CLOffset = (Distance)value; }
		}

		public bool NoSortFlag {
			get { return this.tblXRadialMeasurePntField.NoSortFlag; }
			set { this.tblXRadialMeasurePntField.NoSortFlag = value; }
		}

		public bool PoleExist {
			get { return this.tblXRadialMeasurePntField.PoleExist; }
			set { this.tblXRadialMeasurePntField.PoleExist = value; }
		}

		public int Attributes {
			get { return this.tblXRadialMeasurePntField.Attributes; }
			set { this.tblXRadialMeasurePntField.Attributes = value; }
		}

		public string Note {
			get { return this.tblXRadialMeasurePntField.Note; }
			set { this.tblXRadialMeasurePntField.Note = value; }
		}

		/// <summary>
		/// Passes the wrapped row objects themselves to the table layer in one call.
		/// </summary>
		public static void AddToDB(DBConnection dbConnection, List<DbXRadialMeasurePnt> list) {
			List<TblXRadialMeasurePnt> tblList = new List<TblXRadialMeasurePnt>(list.Count);
			foreach (DbXRadialMeasurePnt dbData in list) {
				tblList.Add(dbData.tblXRadialMeasurePntField);
			}

			TblXRadialMeasurePnt.AddToDB(dbConnection, tblList);
		}

		public static DbXRadialMeasurePnt SearchDB(DBConnection dbConnection, int id) {
			DbXRadialMeasurePnt result = null;

			TblXRadialMeasurePnt tblXRadialMeasurePnt = TblXRadialMeasurePnt.ReadFromDB(dbConnection, id);
			if (tblXRadialMeasurePnt != null) {
				result = new DbXRadialMeasurePnt(tblXRadialMeasurePnt);
			}

			return result;
		}

		/// <summary>
		/// Returns null when the table search returns null; otherwise it returns one wrapper per
		/// row.
		/// </summary>
		internal static List<DbXRadialMeasurePnt> SearchDB(DBConnection dbConnection, string searchCondition) {
			List<DbXRadialMeasurePnt> result = null;

			// XRadialMeasurePntID is given as the third argument of the table search.
			List<TblXRadialMeasurePnt> tblList = TblXRadialMeasurePnt.SearchDB(dbConnection, searchCondition, "XRadialMeasurePntID");
			if (tblList != null) {
				result = new List<DbXRadialMeasurePnt>(tblList.Count);
				foreach (TblXRadialMeasurePnt tblXRadialMeasurePnt in tblList) {
					result.Add(new DbXRadialMeasurePnt(tblXRadialMeasurePnt));
				}
			}

			return result;
		}

		/// <summary>
		/// Searches by an exact TSRawID match and returns whatever SqlTool.GetListHead yields for
		/// that list.
		/// </summary>
		public static DbXRadialMeasurePnt SearchDbByTSRawID(DBConnection dbConnection, int tsRawID) {
			List<DbXRadialMeasurePnt> list = SearchDB(dbConnection, SqlHelper.MakeID("TSRawID", tsRawID));
			return SqlTool.GetListHead(list);
		}

		public static DbXRadialMeasurePnt SearchDbByGPSRawID(DBConnection dbConnection, int gpsRawID) {
			List<DbXRadialMeasurePnt> list = SearchDB(dbConnection, SqlHelper.MakeID("GPSRawID", gpsRawID));
			return SqlTool.GetListHead(list);
		}

		public static void DeleteFromDB(DBConnection dbConnection, int id) {
			TblXRadialMeasurePnt.DeleteFromDB(dbConnection, id);
		}

		/// <summary>
		/// With deleteRelation false, only this row is deleted, and its poles and raw records stay
		/// in place.
		/// </summary>
		public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id, bool deleteRelation) {
			if (deleteRelation) {
				// Every pole row whose XRadialMeasurePntID equals the ID is deleted through
				// DbXRadialMeasurePole, always with true, whatever flag this call received.
				List<int> tblXRadialMeasurePolePKList = TblXRadialMeasurePole.GetPrimarykeyList(dbConnection, "XRadialMeasurePntID = " + id, true);
				foreach (int xRadialMeasPoleID in tblXRadialMeasurePolePKList) {
					DbXRadialMeasurePole.DeleteRelatedDataFromDB(dbConnection, xRadialMeasPoleID, true);
				}
			}
			// The raw IDs must be read before DeleteFromDB removes the row, because they are
			// stored only in that row.
			int? tsRawID = null;
			int? gpsRawID = null;
			if (deleteRelation) {
				TblXRadialMeasurePnt tbl = TblXRadialMeasurePnt.ReadFromDB(dbConnection, id);
				tsRawID = tbl.TSRawID;
				gpsRawID = tbl.GPSRawID;
			}

			// The point row is deleted before its raw records, so its nullable raw-ID columns are
			// gone before the raw rows they name.
			DeleteFromDB(dbConnection, id);

			if (deleteRelation) {
				if (tsRawID.HasValue) {
					// The coordinate ID is read from the raw record before that record is deleted.
					// The raw record may no longer exist; then there is no coordinate to delete.
					DbTSRawData tsRawData = DbTSRawData.SearchDB(dbConnection, tsRawID.Value);
					int? tsCoordID = tsRawData != null ? tsRawData.CoordID : (int?)null;
					// Each raw record is deleted by its ID even when the search above found
					// nothing; only the coordinate delete depends on that search.
					DbTSRawData.DeleteFromDB(dbConnection, tsRawID.Value);
					if (tsCoordID.HasValue) {
						DbCoordinate.DeleteFromDB(dbConnection, tsCoordID.Value);
					}
				}
				// The GPS branch repeats the TS steps: read the coordinate ID, delete the raw
				// record, then delete the coordinate if an ID was found.
				if (gpsRawID.HasValue) {
					DbGPSRawData gpsRawData = DbGPSRawData.SearchDB(dbConnection, gpsRawID.Value);
					int? gpsCoordID = gpsRawData != null ? gpsRawData.CoordID : (int?)null;
					DbGPSRawData.DeleteFromDB(dbConnection, gpsRawID.Value);
					if (gpsCoordID.HasValue) {
						DbCoordinate.DeleteFromDB(dbConnection, gpsCoordID.Value);
					}
				}
			}
		}

		/// <summary>
		/// Lists the points of one parent group by an exact XRadialMeasurePntsID match.
		/// </summary>
		public static List<DbXRadialMeasurePnt> GetXRadialMeasurePntListFromDB(DBConnection dbConnection, int xRadialMeasurePntsID) {
			return SearchDB(dbConnection, SqlHelper.MakeID("XRadialMeasurePntsID", xRadialMeasurePntsID));
		}
		
		/// <summary>
		/// Returns false and keeps the current row on a miss.
		/// </summary>
		public bool ReadFromDB(DBConnection dbConnection, int id) {
			TblXRadialMeasurePnt tblXRadialMeasurePnt = TblXRadialMeasurePnt.ReadFromDB(dbConnection, id);
			if (tblXRadialMeasurePnt != null) {
				this.tblXRadialMeasurePntField = tblXRadialMeasurePnt;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Add, update and delete are delegated to the wrapped row.
		/// </summary>
		public void AddToDB(DBConnection dbConnection) {
			tblXRadialMeasurePntField.AddToDB(dbConnection);
		}

		public void UpdateToDB(DBConnection dbConnection) {
			tblXRadialMeasurePntField.UpdateToDB(dbConnection);
		}

		public void DeleteFromDB(DBConnection dbConnection) {
			tblXRadialMeasurePntField.DeleteFromDB(dbConnection);
		}
	}
}
