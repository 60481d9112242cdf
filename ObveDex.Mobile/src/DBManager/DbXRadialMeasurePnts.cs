/*
 * Wraps one TblXRadialMeasurePnts row, the parent group of radial measurement points, with
 * properties that read and write straight into that row. The static searches build conditions on
 * AlignmentID, Name and a range of CumulativeDist, then wrap each matching row. Deleting with
 * related data removes every child DbXRadialMeasurePnt first and the group row last. Unlike the
 * XMeasurePnts wrapper, the list search here returns an empty list when the table search returns
 * null.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
	public class DbXRadialMeasurePnts {
		
		/// <summary>
		/// The only state held; every property and instance method acts on this row.
		/// </summary>
		private TblXRadialMeasurePnts tblXRadialMeasurePntsField;

		public DbXRadialMeasurePnts() {
			this.tblXRadialMeasurePntsField = new TblXRadialMeasurePnts();
		}
		
		internal DbXRadialMeasurePnts(TblXRadialMeasurePnts tblXRadialMeasurePnts) {
			this.tblXRadialMeasurePntsField = tblXRadialMeasurePnts;
		}
		
		public int XRadialMeasurePntsID {
			get { return this.tblXRadialMeasurePntsField.XRadialMeasurePntsID; }
			// Only code inside this assembly can set the key.
			internal set { this.tblXRadialMeasurePntsField.XRadialMeasurePntsID = value; }
		}
		
		public int AlignmentID {
			get { return this.tblXRadialMeasurePntsField.AlignmentID; }
			set { this.tblXRadialMeasurePntsField.AlignmentID = value; }
		}
		
		public string Name {
			get { return this.tblXRadialMeasurePntsField.Name; }
			set { this.tblXRadialMeasurePntsField.Name = value; }
		}

		public string Note {
			get { return this.tblXRadialMeasurePntsField.Note; }
			set { this.tblXRadialMeasurePntsField.Note = value; }
		}

		/// <summary>
		/// Exposes the stored Distance as a double, converting it in both directions.
		/// </summary>
		public double HeightCenter {
			get { return (double)this.tblXRadialMeasurePntsField.HeightCenter; }
			set { this.tblXRadialMeasurePntsField.HeightCenter = (Distance)value; }
		}
		
		public Distance CumulativeDist {
			get { return this.tblXRadialMeasurePntsField.CumulativeDist; }
			set { this.tblXRadialMeasurePntsField.CumulativeDist = value; }
		}

		public int Attributes {
			get { return this.tblXRadialMeasurePntsField.Attributes; }
			set { this.tblXRadialMeasurePntsField.Attributes = value; }
		}


		/// <summary>
		/// Passes the wrapped row objects themselves to one table-layer add call.
		/// </summary>
		public static void AddToDB(DBConnection dbConnection, List<DbXRadialMeasurePnts> list) {
			List<TblXRadialMeasurePnts> tblList = new List<TblXRadialMeasurePnts>(list.Count);
			foreach (DbXRadialMeasurePnts dbData in list) {
				tblList.Add(dbData.tblXRadialMeasurePntsField);
			}

			TblXRadialMeasurePnts.AddToDB(dbConnection, tblList);
		}

		/// <summary>
		/// Returns null when no group row exists for the ID.
		/// </summary>
		public static DbXRadialMeasurePnts SearchDB(DBConnection dbConnection, int id) {
			DbXRadialMeasurePnts result = null;

			TblXRadialMeasurePnts tblXRadialMeasurePnts = TblXRadialMeasurePnts.ReadFromDB(dbConnection, id);
			if (tblXRadialMeasurePnts != null) {
				result = new DbXRadialMeasurePnts(tblXRadialMeasurePnts);
			}

			return result;
		}

		internal static List<DbXRadialMeasurePnts> SearchDB(DBConnection dbConnection, string searchCondition) {
			// Starts with an empty list, so a null result from the table search becomes an empty
			// list instead of null.
			List<DbXRadialMeasurePnts> result = new List<DbXRadialMeasurePnts>();

			List<TblXRadialMeasurePnts> tblList = TblXRadialMeasurePnts.SearchDB(dbConnection, searchCondition, null);
			if (tblList != null) {
				// When rows are found, the empty starting list is replaced by one sized to the row
				// count.
				result = new List<DbXRadialMeasurePnts>(tblList.Count);
				foreach (TblXRadialMeasurePnts tblXRadialMeasurePnts in tblList) {
					result.Add(new DbXRadialMeasurePnts(tblXRadialMeasurePnts));
				}
			}

			return result;
		}
		
		/// <summary>
		/// Joins an AlignmentID condition and a Name condition with CommandLink, so a name is
		/// matched within a single alignment.
		/// </summary>
		public static List<DbXRadialMeasurePnts> SearchDbByName(DBConnection dbConnection, int alignmentID, string name) {
			string alignmenIDCondition = SqlHelper.MakeID("AlignmentID", alignmentID);
			string nameCondition = SqlHelper.MakeString("Name", name);
			string searchCondition = SqlHelper.CommandLink(alignmenIDCondition, nameCondition, true);

			return SearchDB(dbConnection, searchCondition);
		}
		
		public static void DeleteFromDB(DBConnection dbConnection, int id) {
			TblXRadialMeasurePnts.DeleteFromDB(dbConnection, id);
		}

		/// <summary>
		/// deleteRaw reaches DbXRadialMeasurePnt as its deleteRelation flag, so false keeps both
		/// the poles and the raw records of each child, and only the point rows and this group row
		/// are deleted.
		/// </summary>
		public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id, bool deleteRaw) {
			// The child filter is built by concatenating the ID, for example "XRadialMeasurePntsID
			// = 7".
			List<int> xRadialMeasurePntIDList = TblXRadialMeasurePnt.GetPrimarykeyList(dbConnection, "XRadialMeasurePntsID = " + id, true);
			foreach (int xRadialMeasurePntID in xRadialMeasurePntIDList) {
				DbXRadialMeasurePnt.DeleteRelatedDataFromDB(dbConnection, xRadialMeasurePntID, deleteRaw);
			}
			// The group row is deleted only after every child has been handled.
			DeleteFromDB(dbConnection, id);
		}

		/// <summary>
		/// Passes a null condition, so no filter text is built.
		/// </summary>
		public static List<DbXRadialMeasurePnts> GetXRadialMeasurePntsListFromDB(DBConnection dbConnection) {
			return SearchDB(dbConnection, null);
		}

		/// <summary>
		/// An alignmentID of 0 is not treated specially here; it still produces an AlignmentID
		/// condition.
		/// </summary>
		public static List<DbXRadialMeasurePnts> GetXRadialMeasurePntsListFromDB(DBConnection dbConnection, int alignmentID) {
			return SearchDB(dbConnection, SqlHelper.MakeID("AlignmentID", alignmentID));
		}
		
		public static List<DbXRadialMeasurePnts> GetXRadialMeasurePntsListFromDB(DBConnection dbConnection, int alignmentID, Distance startCumulativeDist, Distance endCumulativeDist) {
			string alignmentIDCandition = SqlHelper.MakeID("AlignmentID", alignmentID);
			// The range is half-open: start 50 and end 80 include a row at 50 but not one at 80,
			// and the bounds are inserted as the text their ToString returns.
			string CumulativeDistCandition = string.Format("CumulativeDist >= {0} AND CumulativeDist < {1}", startCumulativeDist.ToString(), endCumulativeDist.ToString());
			string searchCondition = SqlHelper.CommandLink(alignmentIDCandition, CumulativeDistCandition, true);
			return SearchDB(dbConnection, searchCondition);
		}
		
		/// <summary>
		/// Returns false on a miss and keeps the current row; on a hit the row object is replaced.
		/// </summary>
		public bool ReadFromDB(DBConnection dbConnection, int id) {
			TblXRadialMeasurePnts tblXRadialMeasurePnts = TblXRadialMeasurePnts.ReadFromDB(dbConnection, id);
			if (tblXRadialMeasurePnts != null) {
				this.tblXRadialMeasurePntsField = tblXRadialMeasurePnts;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Instance persistence is delegated entirely to the wrapped row.
		/// </summary>
		public void AddToDB(DBConnection dbConnection) {
			tblXRadialMeasurePntsField.AddToDB(dbConnection);
		}

		public void UpdateToDB(DBConnection dbConnection) {
			tblXRadialMeasurePntsField.UpdateToDB(dbConnection);
		}

		public void DeleteFromDB(DBConnection dbConnection) {
			tblXRadialMeasurePntsField.DeleteFromDB(dbConnection);
		}
	}
}
