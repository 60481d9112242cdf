/*
 * Wraps one TblXMeasureTapeOffset row so that callers can read and set its offset values through
 * properties that write straight into that row. The static methods read, list and delete rows;
 * listing filters by XMeasurePntID and passes ConnectionOrder to the table search. The instance
 * methods send the wrapped row to the table layer for add, update and delete.
 */
using System.Collections.Generic;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager {
	public class DbXMeasureTapeOffset {
		
		/// <summary>
		/// The only data held; each property reads or writes this row object directly.
		/// </summary>
		private TblXMeasureTapeOffset tblXMeasureTapeOffsetField;

		public DbXMeasureTapeOffset() {
			this.tblXMeasureTapeOffsetField = new TblXMeasureTapeOffset();
		}
		
		/// <summary>
		/// Stores the given row object as it is, without copying it.
		/// </summary>
		internal DbXMeasureTapeOffset(TblXMeasureTapeOffset tblXMeasureTapeOffset) {
			this.tblXMeasureTapeOffsetField = tblXMeasureTapeOffset;
		}
		
		/// <summary>
		/// Only code inside this assembly can set the key.
		/// </summary>
		public int XSTapeOffsetID {
			get { return this.tblXMeasureTapeOffsetField.XSTapeOffsetID; }
			internal set { this.tblXMeasureTapeOffsetField.XSTapeOffsetID = value; }
		}
		
		public int XMeasurePntID {
			get { return this.tblXMeasureTapeOffsetField.XMeasurePntID; }
			set { this.tblXMeasureTapeOffsetField.XMeasurePntID = value; }
		}
		
		public int ConnectionOrder {
			get { return this.tblXMeasureTapeOffsetField.ConnectionOrder; }
			set { this.tblXMeasureTapeOffsetField.ConnectionOrder = value; }
		}

		public double OffsetW {
			get { return this.tblXMeasureTapeOffsetField.OffsetW; }
			set { this.tblXMeasureTapeOffsetField.OffsetW = value; }
		}

		public double OffsetH {
			get { return this.tblXMeasureTapeOffsetField.OffsetH; }
			set { this.tblXMeasureTapeOffsetField.OffsetH = value; }
		}

		/// <summary>
		/// Passes the wrapped row objects themselves to a single table-layer add call.
		/// </summary>
		public static void AddToDB(DBConnection dbConnection, List<DbXMeasureTapeOffset> list) {
			List<TblXMeasureTapeOffset> tblList = new List<TblXMeasureTapeOffset>(list.Count);
			foreach (DbXMeasureTapeOffset dbData in list) {
				tblList.Add(dbData.tblXMeasureTapeOffsetField);
			}

			TblXMeasureTapeOffset.AddToDB(dbConnection, tblList);
		}

		/// <summary>
		/// Returns null when no row exists for the ID.
		/// </summary>
		public static DbXMeasureTapeOffset SearchDB(DBConnection dbConnection, int id) {
			DbXMeasureTapeOffset result = null;

			TblXMeasureTapeOffset tblXMeasureTapeOffset = TblXMeasureTapeOffset.ReadFromDB(dbConnection, id);
			if (tblXMeasureTapeOffset != null) {
				result = new DbXMeasureTapeOffset(tblXMeasureTapeOffset);
			}

			return result;
		}

		/// <summary>
		/// Returns null when the table search returns null; otherwise it wraps each row in the
		/// order it came back.
		/// </summary>
		internal static List<DbXMeasureTapeOffset> SearchDB(DBConnection dbConnection, string searchCondition) {
			List<DbXMeasureTapeOffset> result = null;

			// The third argument names the ConnectionOrder column, whereas the XMeasurePnts search
			// passes null in that position.
			List<TblXMeasureTapeOffset> tblList = TblXMeasureTapeOffset.SearchDB(dbConnection, searchCondition, "ConnectionOrder");
			if (tblList != null) {
				result = new List<DbXMeasureTapeOffset>(tblList.Count);
				foreach (TblXMeasureTapeOffset tblXMeasureTapeOffset in tblList) {
					result.Add(new DbXMeasureTapeOffset(tblXMeasureTapeOffset));
				}
			}

			return result;
		}

		public static void DeleteFromDB(DBConnection dbConnection, int id) {
			TblXMeasureTapeOffset.DeleteFromDB(dbConnection, id);
		}

		/// <summary>
		/// Builds one XMeasurePntID condition, so only the offsets of one point are returned.
		/// </summary>
		public static List<DbXMeasureTapeOffset> GetXMeasureTapeOffsetListFromDB(DBConnection dbConnection, int xMeasurePntID) {
			return SearchDB(dbConnection, SqlHelper.MakeID("XMeasurePntID", xMeasurePntID));
		}
		
		/// <summary>
		/// Returns false and keeps the current row when nothing is found; otherwise it replaces the
		/// row.
		/// </summary>
		public bool ReadFromDB(DBConnection dbConnection, int id) {
			TblXMeasureTapeOffset tblXMeasureTapeOffset = TblXMeasureTapeOffset.ReadFromDB(dbConnection, id);
			if (tblXMeasureTapeOffset != null) {
				this.tblXMeasureTapeOffsetField = tblXMeasureTapeOffset;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Instance persistence is delegated entirely to the wrapped row.
		/// </summary>
		public void AddToDB(DBConnection dbConnection) {
			tblXMeasureTapeOffsetField.AddToDB(dbConnection);
		}

		public void UpdateToDB(DBConnection dbConnection) {
			tblXMeasureTapeOffsetField.UpdateToDB(dbConnection);
		}

		public void DeleteFromDB(DBConnection dbConnection) {
			tblXMeasureTapeOffsetField.DeleteFromDB(dbConnection);
		}
	}
}
