/*
 * Wraps one TblXMeasurePnts table row in a public object and adds whole-table and cascading
 * operations around it. Each property reads and writes straight through to that single row object,
 * so the wrapper holds no state of its own. The static methods build condition text with SqlHelper
 * and pass it to TblXMeasurePnts.SearchDB, then wrap every returned row. Deletion can run
 * top-down: child rows in TblXMeasurePnt are removed through DbXMeasurePnt before the parent row,
 * and the instance methods hand the wrapped row to the table layer for add, update or delete.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager {
	public class DbXMeasurePnts {
		
		/// <summary>
		/// The only data the wrapper holds; every property getter and setter works on this row
		/// object.
		/// </summary>
		private TblXMeasurePnts tblXMeasurePntsField;

		/// <summary>
		/// A new wrapper starts with a fresh table row, so the properties can be set before calling
		/// AddToDB.
		/// </summary>
		public DbXMeasurePnts() {
			this.tblXMeasurePntsField = new TblXMeasurePnts();
		}
		
		/// <summary>
		/// Keeps the given row object itself rather than a copy, so changes through this wrapper
		/// reach that same instance.
		/// </summary>
		internal DbXMeasurePnts(TblXMeasurePnts tblXMeasurePnts) {
			this.tblXMeasurePntsField = tblXMeasurePnts;
		}
		
		/// <summary>
		/// The setter is internal, so only code inside this assembly can assign the key.
		/// </summary>
		public int XMeasurePntsID {
			get { return this.tblXMeasurePntsField.XMeasurePntsID; }
			internal set { this.tblXMeasurePntsField.XMeasurePntsID = value; }
		}
		
		public int AlignmentID {
			get { return this.tblXMeasurePntsField.AlignmentID; }
			set { this.tblXMeasurePntsField.AlignmentID = value; }
		}
		
		public string Name {
			get { return this.tblXMeasurePntsField.Name; }
			set { this.tblXMeasurePntsField.Name = value; }
		}
		
		/// <summary>
		/// The stored value is a Distance but is exposed as a double, using explicit casts in both
		/// directions.
		/// </summary>
		public double HeightCenter {
			get { return (double)this.tblXMeasurePntsField.HeightCenter; }
			set { this.tblXMeasurePntsField.HeightCenter = (Distance)value; }
		}

		public int HeightType {
			get { return this.tblXMeasurePntsField.HeightType; }
			set { this.tblXMeasurePntsField.HeightType = value; }
		}

		public Distance HeightInput {
			get { return this.tblXMeasurePntsField.HeightInput; }
			set { this.tblXMeasurePntsField.HeightInput = value; }
		}

		public Distance HeightRef {
			get { return this.tblXMeasurePntsField.HeightRef; }
			set { this.tblXMeasurePntsField.HeightRef = value; }
		}

		public Distance HeightBuff {
			get { return this.tblXMeasurePntsField.HeightBuff; }
			set { this.tblXMeasurePntsField.HeightBuff = value; }
		}

		public bool SurveyDone {
			get { return this.tblXMeasurePntsField.SurveyDone; }
			set { this.tblXMeasurePntsField.SurveyDone = value; }
		}
		
		public string MachineName {
			get { return this.tblXMeasurePntsField.MachineName; }
			set { this.tblXMeasurePntsField.MachineName = value; }
		}
		
		public string SerialNO {
			get { return this.tblXMeasurePntsField.SerialNo; }
			set { this.tblXMeasurePntsField.SerialNo = value; }
		}

		public string Observer {
			get { return this.tblXMeasurePntsField.Observer; }
			set { this.tblXMeasurePntsField.Observer = value; }
		}

		public Distance CumulativeDist {
			get { return this.tblXMeasurePntsField.CumulativeDist; }
			set { this.tblXMeasurePntsField.CumulativeDist = value; }
		}
		
		public Distance EccentricDist {
			get { return this.tblXMeasurePntsField.EccentricDist; }
			set { this.tblXMeasurePntsField.EccentricDist = value; }
		}

		public Distance Width {
			get { return this.tblXMeasurePntsField.Width; }
			set { this.tblXMeasurePntsField.Width = value; }
		}
		
		public int WidthType {
			get { return this.tblXMeasurePntsField.WidthType; }
			set { this.tblXMeasurePntsField.WidthType = value; }
		}
		
		public Distance WidthInput {
			get { return this.tblXMeasurePntsField.WidthInput; }
			set { this.tblXMeasurePntsField.WidthInput = value; }
		}
		
		public Distance WidthBuff {
			get { return this.tblXMeasurePntsField.WidthBuff; }
			set { this.tblXMeasurePntsField.WidthBuff = value; }
		}

		public WeatherCode? WeatherCode {
			get { return this.tblXMeasurePntsField.WeatherCode; }
			set { this.tblXMeasurePntsField.WeatherCode = value; }
		}

		public WindScale? WindScale {
			get { return this.tblXMeasurePntsField.WindScale; }
			set { this.tblXMeasurePntsField.WindScale = value; }
		}

		public System.DateTime CreateDate {
			get { return this.tblXMeasurePntsField.CreateDate; }
			set { this.tblXMeasurePntsField.CreateDate = value; }
		}

		/// <summary>
		/// Collects the wrapped row objects themselves, not copies, and hands them to the table
		/// layer in a single call.
		/// </summary>
		public static void AddToDB(DBConnection dbConnection, List<DbXMeasurePnts> list) {
			// The capacity is set to the input count because each wrapper adds exactly one row.
			List<TblXMeasurePnts> tblList = new List<TblXMeasurePnts>(list.Count);
			foreach (DbXMeasurePnts dbData in list) {
				tblList.Add(dbData.tblXMeasurePntsField);
			}

			TblXMeasurePnts.AddToDB(dbConnection, tblList);
		}

		/// <summary>
		/// Returns null when ReadFromDB finds no row for the ID; otherwise it returns a new wrapper
		/// around the row it read.
		/// </summary>
		public static DbXMeasurePnts SearchDB(DBConnection dbConnection, int id) {
			DbXMeasurePnts result = null;

			TblXMeasurePnts tblXMeasurePnts = TblXMeasurePnts.ReadFromDB(dbConnection, id);
			if (tblXMeasurePnts != null) {
				result = new DbXMeasurePnts(tblXMeasurePnts);
			}

			return result;
		}

		/// <summary>
		/// Returns null, not an empty list, when the table search returns null; otherwise it
		/// returns one wrapper per row, in the order the rows came back.
		/// </summary>
		internal static List<DbXMeasurePnts> SearchDB(DBConnection dbConnection, string searchCondition) {
			List<DbXMeasurePnts> result = null;

			// The third argument is null here, while the tape-offset and radial-point searches
			// pass a column name in this position.
			List<TblXMeasurePnts> tblList = TblXMeasurePnts.SearchDB(dbConnection, searchCondition, null);
			if (tblList != null) {
				result = new List<DbXMeasurePnts>(tblList.Count);
				foreach (TblXMeasurePnts tblXMeasurePnts in tblList) {
					result.Add(new DbXMeasurePnts(tblXMeasurePnts));
				}
			}

			return result;
		}

		/// <summary>
		/// Builds an AlignmentID condition and a Name condition, then joins them with CommandLink,
		/// so a name is matched only within that alignment.
		/// </summary>
		public static List<DbXMeasurePnts> SearchDbByName(DBConnection dbConnection, int alignmentID, string name) {
			string alignmenIDCondition = SqlHelper.MakeID("AlignmentID", alignmentID);
			string nameCondition = SqlHelper.MakeString("Name", name);
			string searchCondition = SqlHelper.CommandLink(alignmenIDCondition, nameCondition, true);

			return SearchDB(dbConnection, searchCondition);
		}
		
		public static void DeleteFromDB(DBConnection dbConnection, int id) {
			TblXMeasurePnts.DeleteFromDB(dbConnection, id);
		}

		/// <summary>
		/// Deletes top-down: every child row in TblXMeasurePnt whose XMeasurePntsID equals the ID
		/// is removed through DbXMeasurePnt first, and this row only after that.
		/// </summary>
		public static void DeleteRelatedDataFromDB(DBConnection dbConnection, int id, bool deleteRaw) {
			// The filter is plain text made by concatenating the integer ID, so for ID 12 it reads
			// "XMeasurePntsID = 12".
			List<int> tbXMeasureMeashPntIDList = TblXMeasurePnt.GetPrimarykeyList(dbConnection, "XMeasurePntsID = " + id, true);
			foreach (int xMeasurePntID in tbXMeasureMeashPntIDList) {
				// deleteRaw is passed through unchanged, so the child method alone decides what it
				// does with it.
				DbXMeasurePnt.DeleteRelatedDataFromDB(dbConnection, xMeasurePntID, deleteRaw);
			}
			DeleteFromDB(dbConnection, id);
		}
		
		/// <summary>
		/// Passes a null condition, so no filter text is built here.
		/// </summary>
		public static List<DbXMeasurePnts> GetXMeasurePntsListFromDB(DBConnection dbConnection) {
			return SearchDB(dbConnection, null);
		}

		public static List<DbXMeasurePnts> GetXMeasurePntsListFromDB(DBConnection dbConnection, int alignmentID) {
			// An alignmentID of 0 produces a null condition instead of "AlignmentID = 0"; for
			// example, 0 gives the same search as the overload without an ID.
			string searchCondition = (alignmentID == 0) ? null : SqlHelper.MakeID("AlignmentID", alignmentID);
			return SearchDB(dbConnection, searchCondition);
		}
		
		public static List<DbXMeasurePnts> GetXMeasurePntsListFromDB(DBConnection dbConnection, int alignmentID, Distance startCumulativeDist, Distance endCumulativeDist) {
			string alignmentIDCandition = SqlHelper.MakeID("AlignmentID", alignmentID);
			// The range is half-open: with start 100 and end 200, a row at 100 is included and a
			// row at 200 is not, and the bounds are inserted as the text their ToString returns.
			string CumulativeDistCandition = string.Format("CumulativeDist >= {0} AND CumulativeDist < {1}", startCumulativeDist.ToString(), endCumulativeDist.ToString());
			string searchCondition = SqlHelper.CommandLink(alignmentIDCandition, CumulativeDistCandition, true);
			return SearchDB(dbConnection, searchCondition);
		}

		/// <summary>
		/// On a miss the current row is kept and false is returned; on a hit the whole row object
		/// is replaced with the one read.
		/// </summary>
		public bool ReadFromDB(DBConnection dbConnection, int id) {
			TblXMeasurePnts tblXMeasurePnts = TblXMeasurePnts.ReadFromDB(dbConnection, id);
			if (tblXMeasurePnts != null) {
				this.tblXMeasurePntsField = tblXMeasurePnts;
				return true;
			}

			return false;
		}

		public void AddToDB(DBConnection dbConnection) {
			// Each instance method hands this wrapper's row object to the table layer, which does
			// all of the work.
			tblXMeasurePntsField.AddToDB(dbConnection);
		}

		public void UpdateToDB(DBConnection dbConnection) {
			tblXMeasurePntsField.UpdateToDB(dbConnection);
		}

		public void DeleteFromDB(DBConnection dbConnection) {
			tblXMeasurePntsField.DeleteFromDB(dbConnection);
		}
	}
}
