/*
 * Wraps the database rows for PI points of a horizontal alignment, PVI points of a vertical
 * profile and sub-pitch ranges as objects that can add, read, update, search and delete
 * themselves. DbPI joins three records: its PI row, the Coordinate row whose CoordID equals PI_ID,
 * and the point-name control record found through that coordinate's PointID. The search and delete
 * helpers build WHERE fragments with SqlHelper. DbPI.SearchDB turns a fragment into a three-table
 * join SELECT, whose column list depends on the database type and schema version, and reads each
 * result row into a new DbPI. DbPVIPnt and DbSubPitch only wrap their table rows and pass each
 * call on to the table classes; PVI lists come back sorted by cumulative distance.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using ObveDex.Mobile.Common;

using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DBManager
{
	/// <summary>
	/// class of a PI point in a horizontal alignment, associated with Coordinate and PointNameControl record
	/// </summary>
	public class DbPI : DbCoordBase
	{
		/// <summary>
		/// PI-specific row behind every property of this class; coordinate and point-name data are
		/// held in the base-class fields instead.
		/// </summary>
		private TblPI		tblPIField;

		/// <summary>
		/// Starts with an empty PI row, so PI_ID keeps its default until AddToDB assigns the
		/// coordinate's CoordID.
		/// </summary>
		public DbPI() : base()
		{
			this.tblPIField = new TblPI();
		}

		/// <summary>
		/// Takes the given point-name control through the base constructor and pairs it with an
		/// empty PI row.
		/// </summary>
		public DbPI(DbPointNameControl dbPointCtrl) : base(dbPointCtrl)
		{
			this.tblPIField = new TblPI();
		}

		/// <summary>
		/// Builds the PI on an existing coordinate by passing that coordinate's point control and
		/// coordinate row to the base; the PI row itself starts empty.
		/// </summary>
		public DbPI(DbCoordBase coord) : base (coord.dbPointCtrlField, coord.tblCoordinateField)
		{
			this.tblPIField = new TblPI();
		}

		/// <summary>
		/// Wraps rows that have already been read, as done by the search methods and readFunction;
		/// the given PI row is stored as is.
		/// </summary>
		internal DbPI(DbPointNameControl dbPointCtrl, TblCoordinate tblCoordinate, TblPI tblPI) : base(dbPointCtrl, tblCoordinate)
		{
			this.tblPIField = tblPI;
		}

		/// <summary>
		/// primary id is CoordID that is a identification of Coordinate record related this PI
		/// </summary>
		public int          PI_ID           { get { return this.tblPIField.PI_ID; } internal set{this.tblPIField.PI_ID = value;}}
		/// <summary>
		/// Each property here reads and writes the wrapped PI row directly, so changes reach the
		/// database only through UpdateToDB or AddToDB.
		/// </summary>
		public int			HorizontalID	{ get { return this.tblPIField.HorizontalID; } set{this.tblPIField.HorizontalID = value;} }
		public IPType       IPType          { get { return this.tblPIField.IPType; } set{this.tblPIField.IPType = value;} }
		public DirectionType? Direction		{ get { return this.tblPIField.Direction; } set{this.tblPIField.Direction = value;} }
		public double?      A1              { get { return this.tblPIField.A1; } set{this.tblPIField.A1 = value;} }
		public Distance      R               { get { return this.tblPIField.R; } set{this.tblPIField.R = value;} }
		public double?      A2              { get { return this.tblPIField.A2; } set{this.tblPIField.A2 = value;} }
		public Angle        IA              { get { return this.tblPIField.IA; } set{this.tblPIField.IA = value;} }
		public Distance     Distance        { get { return this.tblPIField.Distance; } set{this.tblPIField.Distance = value;} }
		public int          Attributes      { get { return this.tblPIField.Attributes; } set{this.tblPIField.Attributes = value;} }

		/// <summary>
		/// 新規に DB へ登録します
		/// </summary>
		/// <param name="dbConnection">DB connection</param>
		/// <param name="list">新規に登録したいリスト</param>
		public static void AddToDB(DBConnection dbConnection, List<DbPI> list)
		{
			// Each element goes through the instance AddToDB, so each gets its own coordinate
			// record and its own PI_ID; this loop opens no transaction, so elements added before a
			// failing one stay added.
			foreach(DbPI elem in list)
			{
				elem.AddToDB(dbConnection);
			}
		}

		/// <summary>
		/// 指定 ID の DB レコードから、データを復元します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="id">指定する DB レコードの ID</param>
		/// <returns>データを復元して作成したオブジェクト（見つからなかった場合は null を返します）</returns>
		public static DbPI SearchDB(DBConnection dbConnection, int id)
		{
			// Stays null unless the PI row, its coordinate and its point-name control are all
			// found.
			DbPI dbObj = null;

			TblPI tblPI = TblPI.ReadFromDB(dbConnection, id);
			if (tblPI != null)
			{
				// The coordinate is looked up by PI_ID because a PI is stored under its
				// coordinate's CoordID, which is the key the join condition uses.
				TblCoordinate tblCoord = TblCoordinate.ReadFromDB(dbConnection, tblPI.PI_ID);
				if (tblCoord != null)
				{
					// The point-name control is reached through the coordinate's PointID, not
					// through anything in the PI row.
					DbPointNameControl dbPointCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoord.PointID);
					if (dbPointCtrl != null)
					{
						dbObj = new DbPI(dbPointCtrl, tblCoord, tblPI);
					}
				}
			}

			return dbObj;
		}

		/// <summary>
		/// 任意のポイント名で DB をあいまい検索し、一致したレコードだけ、データを
		/// 復元したオブジェクトのリストにして返します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="horizontalID">検索対象とする HorizontalAlignment の ID（0の場合は全体が対象）</param>
		/// <param name="name">任意のポイント名（Null を指定するとポイント名の指定なし）</param>
		/// <returns>データを復元したオブジェクトのリスト</returns>
		public static List<DbPI> SearchDbByName(DBConnection dbConnection,  int horizontalID, string name)
		{
			// Builds the horizontal-alignment fragment and the name fragment; the true flag is the
			// form used by the "And" variants, while the "Or" variants pass false.
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			string cmdName = SqlHelper.CommandPointName(name);
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdName, true);
			return SearchDB(dbConnection, cmd);
		}

		/// <summary>
		/// 任意のフィーチャーコードで DB をあいまい検索し、一致したレコードだけ、データを
		/// 復元したオブジェクトのリストにして返します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="horizontalID">検索対象とする HorizontalAlignment の ID（0の場合は全体が対象）</param>
		/// <param name="code">任意のフィーチャーコード</param>
		/// <returns>データを復元したオブジェクトのリスト</returns>
		public static List<DbPI> SearchDbByCode(DBConnection dbConnection, int horizontalID, string code)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			// Despite its name, cmdName holds the feature-code fragment here.
			string cmdName = SqlHelper.CommandFCode(code);
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdName, true);
			return SearchDB(dbConnection, cmd);
		}

		/// <summary>
		/// 任意のポイント名、フィーチャーコードの組み合わせで DB をあいまい検索し、
		/// 一致したレコードだけ、データを復元したオブジェクトのリストにして返します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="horizontalID">検索対象とする HorizontalAlignment の ID（0の場合は全体が対象）</param>
		/// <param name="name">任意のポイント名（Null を指定するとポイント名の指定なし）</param>
		/// <param name="code">任意のフィーチャーコード（Null を指定するとコードの指定なし）</param>
		/// <returns>データを復元したオブジェクトのリスト</returns>
		public static List<DbPI> SearchDbByNameAndCode(DBConnection dbConnection, int horizontalID, string name, string code)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			string cmdName = SqlHelper.CommandPointName(name);
			string cmdCode = SqlHelper.CommandFCode(code);
			// The three fragments are joined in the true form, the same flag
			// SearchDbByNameAndCode's name implies.
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdName, cmdCode, true);
			return SearchDB(dbConnection, cmd);
		}

		/// <summary>
		/// 任意のポイント名またはフィーチャーコードで DB をあいまい検索し、
		/// 一致したレコードだけ、データを復元したオブジェクトのリストにして返します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="horizontalID">検索対象とする HorizontalAlignment の ID（0の場合は全体が対象）</param>
		/// <param name="name">任意のポイント名（Null を指定するとポイント名の指定なし）</param>
		/// <param name="code">任意のフィーチャーコード（Null を指定するとコードの指定なし）</param>
		/// <returns>データを復元したオブジェクトのリスト</returns>
		public static List<DbPI> SearchDbByNameOrCode(DBConnection dbConnection, int horizontalID, string name, string code)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			string cmdName = SqlHelper.CommandPointName(name);
			string cmdCode = SqlHelper.CommandFCode(code);
			// Same fragments as SearchDbByNameAndCode; only the final false flag differs, giving
			// the "or" form this method is named for.
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdName, cmdCode, false);
			return SearchDB(dbConnection, cmd);
		}

		/// <summary>
		/// 任意のポイント ID で DB を検索し、一致したレコードだけ、データを
		/// 復元したオブジェクトのリストにして返します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="horizontalID">検索対象とする HorizontalAlignment の ID（0の場合は全体が対象）</param>
		/// <param name="pointID">任意のポイント ID（0を指定するとポイント ID の指定なし）</param>
		/// <returns>データを復元したオブジェクトのリスト</returns>
		public static List<DbPI> SearchDbByPointID(DBConnection dbConnection, int horizontalID, int pointID)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			// The point-ID fragment takes the place of the name fragment; the rest matches
			// SearchDbByName.
			string cmdPointID = SqlHelper.CommandPointID(pointID);
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdPointID, true);
			return SearchDB(dbConnection, cmd);
		}

		/// <summary>
		/// 任意のポイント ID、フィーチャーコードの組み合わせで DB を検索し、一致した
		/// レコードだけ、データを復元したオブジェクトのリストにして返します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="horizontalID">検索対象とする HorizontalAlignment の ID（0の場合は全体が対象）</param>
		/// <param name="pointID">任意のポイント ID（0を指定するとポイント ID の指定なし）</param>
		/// <param name="code">任意のフィーチャーコード（Null を指定するとコードの指定なし）</param>
		/// <returns>データを復元したオブジェクトのリスト</returns>
		public static List<DbPI> SearchDbByPointIDAndCode(DBConnection dbConnection, int horizontalID, int pointID, string code)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			string cmdPointID = SqlHelper.CommandPointID(pointID);
			string cmdCode = SqlHelper.CommandFCode(code);
			// Joined with true, mirroring the name-and-code search but keyed on point ID.
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdPointID, cmdCode, true);
			return SearchDB(dbConnection, cmd);
		}

		/// <summary>
		/// 任意のポイント ID またはフィーチャーコードで DB を検索し、一致した
		/// レコードだけ、データを復元したオブジェクトのリストにして返します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="horizontalID">検索対象とする HorizontalAlignment の ID（0の場合は全体が対象）</param>
		/// <param name="pointID">任意のポイント ID（0を指定するとポイント ID の指定なし）</param>
		/// <param name="code">任意のフィーチャーコード（Null を指定するとコードの指定なし）</param>
		/// <returns>データを復元したオブジェクトのリスト</returns>
		public static List<DbPI> SearchDbByPointIDOrCode(DBConnection dbConnection, int horizontalID, int pointID, string code)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			string cmdPointID = SqlHelper.CommandPointID(pointID);
			string cmdCode = SqlHelper.CommandFCode(code);
			// Joined with false, the "or" form, mirroring SearchDbByNameOrCode.
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdPointID, cmdCode, false);
			return SearchDB(dbConnection, cmd);
		}

		/// <summary>
		/// 任意のポイント名データソースで DB をあいまい検索し、一致したレコードだけ、データを
		/// 復元したオブジェクトのリストにして返します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="dataSource">任意のデータソース</param>
		/// <returns>データを復元したオブジェクトのリスト</returns>
		public static List<DbPI> SearchDbByDataSource(DBConnection dbConnection, DataSource dataSource)
		{
			// Matches the enum's integer value against the DataSource column; no
			// horizontal-alignment fragment is added, so matches can come from any alignment.
			string cmd = SqlHelper.MakeID("DataSource", (int)dataSource);
			return SearchDB(dbConnection, cmd);
		}

		/// <summary>
		/// 指定 ID の DB レコードを削除します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="id">指定する DB レコードの ID</param>
		public static bool DeleteFromDB(DBConnection dbConnection, int id)
		{
			// Uses true for autoCoordDelete, so deleting a PI by ID also lets the coordinate step
			// run with auto-delete on.
			return DeleteFromDB(dbConnection, SqlHelper.MakeID("PI_ID",id), true);
		}

		/// <summary>
		/// 指定 ID の DB レコードを削除します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="id">指定する DB レコードの ID</param>
		/// <param name="autoCoordDelete">coord を自動削除するフラグを指定してください</param>
		public static bool DeleteFromDB(DBConnection dbConnection, int id, bool autoCoordDelete)
		{
			return DeleteFromDB(dbConnection, SqlHelper.MakeID("PI_ID",id), autoCoordDelete);
		}

		/// <summary>
		/// 現在の座標値に関連している他のデータをすべて削除します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
        /// <param name="id">指定する DB レコードの ID</param>
		public static bool DeleteRelatedDataFromDB(DBConnection dbConnection, int id)		
		{
            // Collects the keys of GmElement rows that refer to this PI_ID before anything is
            // removed; a null list returns false and leaves both the elements and the PI
            // untouched.
            List<int> idList = TblGmElement.GetPrimarykeyList(dbConnection, SqlHelper.MakeID("PI_ID", id), true);

			if (idList != null)
			{
				foreach(int elemID in idList)
				{
					// Element rows are removed one by one through DbGmElement before the PI row
					// itself.
					DbGmElement.DeleteFromDB(dbConnection, elemID);
				}

				// Deletes the PI through the overload that defaults autoCoordDelete to true; its
				// result becomes this method's result.
				return DeleteFromDB(dbConnection, id);
			}

			return false;
		}

		/// <summary>
		/// The delete-by variants build the same conditions as the matching search variants and
		/// pass them to the internal DeleteFromDB with autoCoordDelete set to true.
		/// </summary>
		public static bool DeleteFromDbByName(DBConnection dbConnection, int horizontalID, string name)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			string cmdName = SqlHelper.CommandPointName(name);
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdName, true);
			return DeleteFromDB(dbConnection, cmd, true);
		}

		public static bool DeleteFromDbByCode(DBConnection dbConnection, int horizontalID, string code)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			string cmdName = SqlHelper.CommandFCode(code);
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdName, true);
			return DeleteFromDB(dbConnection, cmd, true);
		}

		public static bool DeleteFromDbByNameAndCode(DBConnection dbConnection, int horizontalID, string name, string code)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			string cmdName = SqlHelper.CommandPointName(name);
			string cmdCode = SqlHelper.CommandFCode(code);
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdName, cmdCode, true);
			return DeleteFromDB(dbConnection, cmd, true);
		}

		public static bool DeleteFromDbByNameOrCode(DBConnection dbConnection, int horizontalID, string name, string code)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			string cmdName = SqlHelper.CommandPointName(name);
			string cmdCode = SqlHelper.CommandFCode(code);
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdName, cmdCode, false);
			return DeleteFromDB(dbConnection, cmd, true);
		}

		public static bool DeleteFromDbByPointID(DBConnection dbConnection, int horizontalID, int pointID)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			string cmdPointID = SqlHelper.CommandPointID(pointID);
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdPointID, true);
			return DeleteFromDB(dbConnection, cmd, true);
		}

		public static bool DeleteFromDbByPointIDAndCode(DBConnection dbConnection, int horizontalID, int pointID, string code)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			string cmdPointID = SqlHelper.CommandPointID(pointID);
			string cmdCode = SqlHelper.CommandFCode(code);
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdPointID, cmdCode, true);
			return DeleteFromDB(dbConnection, cmd, true);
		}

		public static bool DeleteFromDbByPointIDOrCode(DBConnection dbConnection, int horizontalID, int pointID, string code)
		{
			string cmdHAID = SqlHelper.CommandHorizontalID(horizontalID);
			// cmdName holds the point-ID fragment here, not a name.
			string cmdName = SqlHelper.CommandPointID(pointID);
			string cmdCode = SqlHelper.CommandFCode(code);
			string cmd = SqlHelper.CommandLink(cmdHAID, cmdName, cmdCode, false);
			return DeleteFromDB(dbConnection, cmd, true);
		}

		/// <summary>
		/// horizontalID で指定された HorizontalAlignment に登録されている PI のリストを返します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="horizontalID">目的の HorizontalAlignment の ID</param>
		public static List<DbPI> GetPIListFromDB(DBConnection dbConnection, int horizontalID)
		{
			// Filters only on the horizontal-alignment fragment; the result is null rather than
			// empty when nothing matches, as in SearchDB below.
			return SearchDB(dbConnection, SqlHelper.CommandHorizontalID(horizontalID));
		}

		internal static List<DbPI> SearchDB(DBConnection dbConnection, string searchCondition)
		{
			// Remains null unless readFunction runs for a row, so a null connection or a search
			// with no matches returns null, not an empty list.
			List<DbPI> list = null;

			if (dbConnection != null)
			{
				// GetSqlCommand reads dbConnection.DBType, which is why the null check must come
				// first.
				string sqlCommand = GetSqlCommand(dbConnection, searchCondition);

				BaseTables.ReadFromDB(dbConnection, sqlCommand, readFunction, ref list);
			}

			return list;
		}

		private static void readFunction(DbDataReader reader, ref List<DbPI> list)
		{
			// All three table objects read from the same current reader row, so the SELECT built
			// by GetSqlCommand has to contain the columns each of them reads.
			TblPointNameControl pntCtl = new TblPointNameControl();
			pntCtl.OnReadFromDB(reader);
			TblCoordinate tblCoord = new TblCoordinate();
			tblCoord.OnReadFromDB(reader);

			TblPI tblPI = new TblPI();
			tblPI.OnReadFromDB(reader);

			// The list is created lazily on the first row, which keeps the no-match result null.
			if (list == null)
			{
				list = new List<DbPI>();
			}

			// The raw point-name row is wrapped in DbPointNameControl to match the internal
			// constructor's parameters.
			list.Add(new DbPI(new DbPointNameControl(pntCtl), tblCoord, tblPI));
		}

		private static string GetSqlCommand(DBConnection dbConnection, string searchCondition)
		{
			// SQLight builds its SELECT from parts in GetCommand; other database types use the
			// full literal strings below, which differ only in join nesting and whether a WHERE is
			// appended.
			if (dbConnection.DBType == DBConnection.DataBaseType.SQLight)
			{
				return GetCommand(dbConnection, searchCondition);
			}
			else
			{
				// A null condition returns the SELECT without WHERE, which matches every joined
				// row; any other condition is appended verbatim after WHERE.
				if (searchCondition == null)
				{
					// Schema versions up to 205 omit PI.Attributes, Coordinate.RecordedFunction
					// and Coordinate.RecDate; for example version 205 takes this shorter list and
					// 206 takes the longer one.
					if (dbConnection.GetDatabaseVersion() <= 205)
					{
						return "SELECT PI.PI_ID, PI.HorizontalID, PI.IPType, PI.Direction, PI.A1, PI.R, PI.A2, PI.IA, PI.Distance, "
							+ "Coordinate.CoordID, Coordinate.PointID, Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, Coordinate.Note, "
							+ "PointNameControl.PointName, PointNameControl.FCode "
							+ "FROM PI INNER JOIN (Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) ON Coordinate.CoordID = PI.PI_ID";
					}
					else
					{
						return "SELECT PI.PI_ID, PI.HorizontalID, PI.IPType, PI.Direction, PI.A1, PI.R, PI.A2, PI.IA, PI.Distance, PI.Attributes, "
							+ "Coordinate.CoordID, Coordinate.PointID, Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, Coordinate.RecordedFunction, Coordinate.Note, Coordinate.RecDate, "
							+ "PointNameControl.PointName, PointNameControl.FCode "
							+ "FROM PI INNER JOIN (Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) ON Coordinate.CoordID = PI.PI_ID";
					}
				}
				else
				{
					// Same version split as the no-condition branch, with the caller's condition
					// appended.
					if (dbConnection.GetDatabaseVersion() <= 205)
					{
						return "SELECT PI.PI_ID, PI.HorizontalID, PI.IPType, PI.Direction, PI.A1, PI.R, PI.A2, PI.IA, PI.Distance, "
							+ "Coordinate.CoordID, Coordinate.PointID, Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, Coordinate.Note, "
							+ "PointNameControl.PointName, PointNameControl.FCode "
							+ "FROM PI INNER JOIN (Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) ON Coordinate.CoordID = PI.PI_ID WHERE " + searchCondition;
					}
					else
					{
						return "SELECT PI.PI_ID, PI.HorizontalID, PI.IPType, PI.Direction, PI.A1, PI.R, PI.A2, PI.IA, PI.Distance, PI.Attributes, "
							+ "Coordinate.CoordID, Coordinate.PointID, Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource, Coordinate.RecordedFunction, Coordinate.Note, Coordinate.RecDate, "
							+ "PointNameControl.PointName, PointNameControl.FCode "
							+ "FROM PI INNER JOIN (Coordinate INNER JOIN PointNameControl ON PointNameControl.PointID = Coordinate.PointID) ON Coordinate.CoordID = PI.PI_ID WHERE " + searchCondition;
					}
				}
			}
		}

		private static string GetCommand(DBConnection dbConnection, string searchCondition)
		{
			// Only adds WHERE when a condition exists; for condition "X" the result is the main
			// SELECT followed by " WHERE X".
			if (dbConnection != null)
			{
				string cmdMain = GetCommandMain(dbConnection);

				if (searchCondition == null)
				{
					return cmdMain;
				}
				else
				{				
					return string.Format("{0} WHERE {1}", cmdMain, searchCondition);
				}
			}

			return string.Empty;
		}

		private static string GetCommandMain(DBConnection dbConnection)
		{
			if (dbConnection != null)
			{
				// strHead ends with a comma; every group GetCommandCommon inserts ends with one
				// too except the last, so the space-joined result is a single valid column list.
				string strHead = "SELECT PI.PI_ID, PI.HorizontalID, PI.IPType, PI.Direction, PI.A1, PI.R, PI.A2, PI.IA, PI.Distance,";
				string strCommon = GetCommandCommon(dbConnection, strHead);
				// Both joins are inner, so only PI rows that have a coordinate with a point-name
				// control are returned, the same rows the nested form for other database types
				// yields.
				string strTail = "FROM (PI INNER JOIN Coordinate ON Coordinate.CoordID = PI.PI_ID) INNER JOIN PointNameControl ON Coordinate.PointID = PointNameControl.PointID";

				return string.Format("{0} {1}", strCommon, strTail);
			}

			return string.Empty;
		}

		private static string GetCommandCommon(DBConnection dbConnection, string strHead)
		{
			// Column groups are combined by schema version so that the SQLight list matches the
			// literal lists in GetSqlCommand column for column.
			string strPIAttributes		= "PI.Attributes,";
			string strCoordinate		= "Coordinate.CoordID, Coordinate.PointID, Coordinate.N, Coordinate.E, Coordinate.Z, Coordinate.PointType, Coordinate.DataSource,";
			string strCoordinateAttrib	= "Coordinate.RecordedFunction, Coordinate.Note, Coordinate.RecDate,";
			string strCoordinateNote	= "Coordinate.Note,";
			string strPointNameCtl		= "PointNameControl.PointName, PointNameControl.FCode";

			if (dbConnection != null)
			{
				// Up to version 205 the list is head, coordinate, Note and point name; later
				// versions add PI.Attributes and replace the Note group with RecordedFunction,
				// Note and RecDate.
				if (dbConnection.GetDatabaseVersion() <= 205)
				{
					return string.Format("{0} {1} {2} {3}", strHead, strCoordinate, strCoordinateNote, strPointNameCtl);
				}
				else
				{
					return string.Format("{0} {1} {2} {3} {4}", strHead, strPIAttributes, strCoordinate, strCoordinateAttrib, strPointNameCtl);
				}
			}

			return string.Empty;
		}

		internal static bool DeleteFromDB(DBConnection dbConnection, string searchCondition, bool autoCoordDelete)
		{
			// get Coordid delete params
			string condition = DbCoordBase.GetDelCommand(dbConnection, "PI", "PI_ID", searchCondition);

			// The rewritten condition is used to collect DeleteParams entries that carry the
			// coordinate IDs of the PIs to delete.
			var cids = BaseTables.GetCoordDeleteParams(dbConnection, condition, "PI", "PI_ID");
			
			if (cids != null)
			{
				// result is set only by the first PI row that is actually deleted; later
				// coordinate outcomes do not change it. For example, if the first DelCoordinate
				// returns true and the second false, the method returns true.
				bool? result = null;
				foreach(DbCoordBase.DeleteParams obj in cids)
				{
					if (TblPI.DeleteFromDB(dbConnection, obj.coordID))
					{
						// 8 is the same value passed to AddCoordinate in AddToDB and cleared from
						// PointType in the instance DeleteFromDB.
						bool ret = DbCoordBase.DelCoordinate(dbConnection, obj, autoCoordDelete, 8);
						if (result == null)
						{
							result = ret;
						}
					}
				}
				// Returns false when no entries were found or when TblPI.DeleteFromDB failed for
				// every entry.
				if (result != null)
				{
					return result.Value;
				}
			}
			
			return false;
		}

		#region DbObjectBase
		public override bool ReadFromDB(DBConnection dbConnection, int id)
		{
			// Follows the same lookup chain as the static SearchDB but fills this instance, and
			// assigns the three fields only after all of them are found, so a failed read leaves
			// the object unchanged.
			TblPI dbObj = TblPI.ReadFromDB(dbConnection, id);

			if (dbObj != null)
			{
				TblCoordinate tblCoord = TblCoordinate.ReadFromDB(dbConnection, dbObj.PI_ID);

				if (tblCoord != null)
				{
					DbPointNameControl dbPntCtrl = DbPointNameControl.SearchDB(dbConnection, tblCoord.PointID);

					if (dbPntCtrl != null)
					{
						this.dbPointCtrlField = dbPntCtrl;
						this.tblCoordinateField = tblCoord;
						this.tblPIField = dbObj;
						return true;
					}
				}
			}

			return false;
		}

		public override void AddToDB(DBConnection dbConnection)
		{
			// The coordinate is added first, passing 8 and the current PI_ID; PI_ID is then taken
			// from CoordID, so the PI row is inserted under the coordinate's key, which the
			// searches join on.
			AddCoordinate(dbConnection, 8, tblPIField.PI_ID);

			tblPIField.PI_ID = tblCoordinateField.CoordID;

			tblPIField.AddToDB(dbConnection);
		}

		public override void UpdateToDB(DBConnection dbConnection)
		{
			try
			{
				// The point-name control, coordinate and PI row are updated inside one
				// transaction; any exception rolls all three back and is rethrown.
				dbConnection.BeginTransaction();

				this.dbPointCtrlField.UpdateToDB(dbConnection);

				// The point-name update comes first so the coordinate row can be pointed at the
				// control's current PointID before the coordinate is written.
				if (this.tblCoordinateField.PointID != this.dbPointCtrlField.PointID)
				{
					this.tblCoordinateField.PointID = this.dbPointCtrlField.PointID;
				}

				this.tblCoordinateField.UpdateToDB(dbConnection);

				this.tblPIField.UpdateToDB(dbConnection);

				dbConnection.CommitTransaction();
			}
			catch
			{
				dbConnection.RollBackTransaction();
				throw;
			}
		}

		public override void DeleteFromDB(DBConnection dbConnection)
		{
			// Deletes by PI_ID with coordinate auto-delete on, then clears bit 8 from the
			// in-memory coordinate's PointType; that change is not written back here.
			DeleteFromDB(dbConnection, PI_ID);

			this.tblCoordinateField.PointType &= ~8;
		}
		#endregion
	}

	/// <summary>
	/// class collecting PVI points in a Pitch 
	/// </summary>
	public class DbPVIPnt
	{
		/// <summary>
		/// PVI row behind every property; this class has no coordinate or point-name part.
		/// </summary>
		private TblPVIPnt  tblPVIPntField;

		public DbPVIPnt()
		{
			this.tblPVIPntField = new TblPVIPnt();
		}

		internal DbPVIPnt(TblPVIPnt tblPVIPnt)
		{
			this.tblPVIPntField = tblPVIPnt;
		}

		/// <summary>
		/// These properties read and write the wrapped row directly; changes are stored only
		/// through AddToDB or UpdateToDB.
		/// </summary>
		public int							PVIPntID			{ get { return this.tblPVIPntField.PVIPntID; } internal set{this.tblPVIPntField.PVIPntID = value;} }
		public int							VerticalID			{ get { return this.tblPVIPntField.VerticalID; } set{this.tblPVIPntField.VerticalID = value;} }
		public VerticalPviType				PVItype				{ get { return this.tblPVIPntField.PVItype; } set{this.tblPVIPntField.PVItype = value;} }
		public Distance						CumulativeDist		{ get { return this.tblPVIPntField.CumulativeDist; } set{this.tblPVIPntField.CumulativeDist = value;} }
		public Distance						PH					{ get { return this.tblPVIPntField.PH; } set{this.tblPVIPntField.PH = value;} }
		public Distance						VCL					{ get { return this.tblPVIPntField.VCL; } set{this.tblPVIPntField.VCL = value;} }
		public bool							VCLExport			{ get { return this.tblPVIPntField.VCLExport; } set{this.tblPVIPntField.VCLExport = value;} }
		public Distance						VCR					{ get { return this.tblPVIPntField.VCR; } set{this.tblPVIPntField.VCR = value;} }

		/// <summary>
		/// 新規に DB へ登録します
		/// </summary>
		/// <param name="dbConnection">DB connection</param>
		/// <param name="list">新規に登録したいリスト</param>
		public static void AddToDB(DBConnection dbConnection, List<DbPVIPnt> list)
		{
			// The wrapped rows are collected and passed to TblPVIPnt.AddToDB in one call rather
			// than added one by one.
			List<TblPVIPnt> tblList = new List<TblPVIPnt>( list.Count );
			if (tblList != null)
			{
				foreach(DbPVIPnt elem in list)
				{
					tblList.Add(elem.tblPVIPntField);
				}

				TblPVIPnt.AddToDB(dbConnection, tblList);
			}
		}

		/// <summary>
		/// 指定 ID の DB レコードから、データを復元します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="id">指定する DB レコードの ID</param>
		/// <returns>データを復元して作成したオブジェクト（見つからなかった場合は null を返します）</returns>
		public static DbPVIPnt SearchDB(DBConnection dbConnection, int id)
		{
			DbPVIPnt dbObj = null;

			// Returns null when the table read finds no row.
			TblPVIPnt tblPVIPnt = TblPVIPnt.ReadFromDB(dbConnection, id);

			if (tblPVIPnt != null)
			{
				dbObj = new DbPVIPnt(tblPVIPnt);
			}

			return dbObj;
		}

		internal static List<DbPVIPnt> SearchDB(DBConnection dbConnection, string searchCondition)
		{
			List<DbPVIPnt> list = null;

			// After the rows are wrapped, the list is sorted with CompareByCumulativeDist; a null
			// result from the table search is passed through as null.
			List<TblPVIPnt> tblList = TblPVIPnt.SearchDB(dbConnection, searchCondition, null);
			if (tblList != null)
			{
				list = new List<DbPVIPnt>( tblList.Count );

				foreach(TblPVIPnt tbl in tblList)
				{
					list.Add( new DbPVIPnt( tbl ) );
				}				

				list.Sort(CompareByCumulativeDist);
			}

			return list;
		}

		/// <summary>
		/// 指定 ID の DB レコードを削除します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="id">指定する DB レコードの ID</param>
		public static void DeleteFromDB(DBConnection dbConnection, int id)
		{
			TblPVIPnt.DeleteFromDB(dbConnection, id);
		}

		/// <summary>
		/// pviPntList を累加距離で比較するファンクションです
		/// </summary>
		/// <param name="lhs">比較対象のデータオブジェクトの一つ</param>
		/// <param name="rhs">比較対象のデータオブジェクトの一つ</param>
		/// <returns></returns>
		public static int CompareByCumulativeDist(DbPVIPnt lhs, DbPVIPnt rhs)
		{
			// Nulls sort first: two nulls compare equal, and null against a non-null gives -1.
			if (lhs == null)
			{
				if (rhs != null)
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
			else if (rhs == null)
			{
				return 1;
			}

			// Orders by cumulative distance using Distance's comparison operators; equal distances
			// fall back to the ID difference, for example IDs 7 and 3 give 4, so ID 3 sorts first.
			if (lhs.CumulativeDist < rhs.CumulativeDist)
			{
				return -1;
			}
			else if(lhs.CumulativeDist > rhs.CumulativeDist)
			{
				return 1;
			}

			return (lhs.PVIPntID - rhs.PVIPntID);
		}

		/// <summary>
		/// verticalID で指定された Verticalに登録されている PVIPnt のリストを返します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="verticalID">目的の Verticalの ID</param>
		public static List<DbPVIPnt> GetPVIPntListFromDB(DBConnection dbConnection, int verticalID)
		{
			// Filters on the VerticalID column only; the returned list is sorted by cumulative
			// distance as in SearchDB.
			return SearchDB(dbConnection, SqlHelper.MakeID("VerticalID",verticalID).ToString());
		}

		#region DbObjectBase
		/// <summary>
		/// Replaces the wrapped row only when one is found; otherwise returns false and keeps the
		/// current row.
		/// </summary>
		public bool ReadFromDB(DBConnection dbConnection, int id)
		{
			TblPVIPnt dbObj = TblPVIPnt.ReadFromDB(dbConnection, id);

			if (dbObj != null)
			{
				this.tblPVIPntField = dbObj;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Every instance operation passes straight to the wrapped PVI row.
		/// </summary>
		public void AddToDB(DBConnection dbConnection)
		{
			this.tblPVIPntField.AddToDB(dbConnection);
		}

		public void UpdateToDB(DBConnection dbConnection)
		{
			this.tblPVIPntField.UpdateToDB(dbConnection);
		}

		public void DeleteFromDB(DBConnection dbConnection)
		{
			this.tblPVIPntField.DeleteFromDB(dbConnection);
		}
		#endregion
	}

	/// <summary>
	/// class collecting Sub Pitch in a horizontal alignment, 
	/// </summary>
	public class DbSubPitch
	{
		/// <summary>
		/// Sub-pitch row behind every property; every operation goes to this row.
		/// </summary>
		private TblSubPitch  tblSubPitchField;

		public DbSubPitch()
		{
			this.tblSubPitchField = new TblSubPitch();
		}

		internal DbSubPitch(TblSubPitch tblSubPitch)
		{
			this.tblSubPitchField = tblSubPitch;
		}

		/// <summary>
		/// The properties read and write the wrapped row directly; SubPitchID can be set only
		/// within the assembly.
		/// </summary>
		public int      SubPitchID              { get { return this.tblSubPitchField.SubPitchID; } internal set {this.tblSubPitchField.SubPitchID = value;}}
		public int		HorizontalID			{ get { return this.tblSubPitchField.HorizontalID; } set{this.tblSubPitchField.HorizontalID = value;} }
		public Distance StartCumulativeDist		{ get { return this.tblSubPitchField.StartCumulativeDist; } set{this.tblSubPitchField.StartCumulativeDist = value;} }
		public Distance EndCumulativeDist		{ get { return this.tblSubPitchField.EndCumulativeDist; } set{this.tblSubPitchField.EndCumulativeDist = value;} }
		public Distance Pitch					{ get { return this.tblSubPitchField.Pitch; } set{this.tblSubPitchField.Pitch = value;} }

		/// <summary>
		/// 新規に DB へ登録します
		/// </summary>
		/// <param name="dbConnection">DB connection</param>
		/// <param name="list">新規に登録したいリスト</param>
		public static void AddToDB(DBConnection dbConnection, List<DbSubPitch> list)
		{
			// Collects the wrapped rows and passes them to TblSubPitch.AddToDB in a single call.
			List<TblSubPitch> tblList = new List<TblSubPitch>( list.Count );

			foreach(DbSubPitch elem in list)
			{
				tblList.Add(elem.tblSubPitchField);
			}

			TblSubPitch.AddToDB(dbConnection, tblList);
		}

		/// <summary>
		/// 指定 ID の DB レコードから、データを復元します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="id">指定する DB レコードの ID</param>
		/// <returns>データを復元して作成したオブジェクト（見つからなかった場合は null を返します）</returns>
		public static DbSubPitch SearchDB(DBConnection dbConnection, int id)
		{
			DbSubPitch dbObj = null;

			// Returns null when no row with this ID exists.
			TblSubPitch tblSubPitch = TblSubPitch.ReadFromDB(dbConnection, id);

			if (tblSubPitch != null)
			{
				dbObj = new DbSubPitch(tblSubPitch);
			}

			return dbObj;
		}

		internal static List<DbSubPitch> SearchDB(DBConnection dbConnection, string searchCondition)
		{
			List<DbSubPitch> list = null;

			// Unlike the PVI search, no sort is applied, so the order is whatever
			// TblSubPitch.SearchDB returns; a null result stays null.
			List<TblSubPitch> tblList = TblSubPitch.SearchDB(dbConnection, searchCondition, null);
			if (tblList != null)
			{
				list = new List<DbSubPitch>( tblList.Count );

				foreach(TblSubPitch tbl in tblList)
				{
					list.Add( new DbSubPitch( tbl ) );
				}				
			}

			return list;
		}

		/// <summary>
		/// horizontalID で指定された HorizontalAlignmentに登録されている SubPitchのリストを返します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="horizontalID">目的の HorizontalAlignmentの ID</param>
		public static List<DbSubPitch> GetSubPitchListFromDB(DBConnection dbConnection, int horizontalID)
		{
			// Filters on the HorizontalID column only.
			return SearchDB(dbConnection, SqlHelper.MakeID("HorizontalID", horizontalID));
		}

		/// <summary>
		/// 指定 ID の DB レコードを削除します
		/// </summary>
		/// <param name="dbConnection">データベース接続</param>
		/// <param name="id">指定する DB レコードの ID</param>
		public static void DeleteFromDB(DBConnection dbConnection, int id)
		{
			TblSubPitch.DeleteFromDB(dbConnection, id);
		}

		#region DbObjectBase
		/// <summary>
		/// Replaces the wrapped row only when the read succeeds.
		/// </summary>
		public bool ReadFromDB(DBConnection dbConnection, int id)
		{
			TblSubPitch dbObj = TblSubPitch.ReadFromDB(dbConnection, id);

			if (dbObj != null)
			{
				this.tblSubPitchField = dbObj;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Add, update and delete pass straight to the wrapped sub-pitch row.
		/// </summary>
		public void AddToDB(DBConnection dbConnection)
		{
			this.tblSubPitchField.AddToDB(dbConnection);
		}

		public void UpdateToDB(DBConnection dbConnection)
		{
			this.tblSubPitchField.UpdateToDB(dbConnection);
		}

		public void DeleteFromDB(DBConnection dbConnection)
		{
			this.tblSubPitchField.DeleteFromDB(dbConnection);
		}
		#endregion
	}
}
