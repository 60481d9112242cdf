/*
 * Moves cross-section measurement data between wrapper objects and database records, using the
 * connection and current alignment held by a DataCenter. It handles three record kinds: point
 * sets, single points and tape offsets. Each wrapper carries a Db* record that does the storage
 * work, so the methods here mostly pass the connection through and re-wrap the results. Instance
 * methods use the DataCenter given to the constructor; static overloads take one explicitly, so
 * code without a controller can run the same queries. Set-level list queries return an empty list
 * when the database layer returns null, while point and tape-offset list conversions return null
 * instead.
 */
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	public class XMeasureControl
	{
		/// <summary>
		/// Supplies the database connection and the current Horizontal to every instance method;
		/// all static overloads read the same two things from their argument instead.
		/// </summary>
		protected DataCenter m_Instance;

		/// <summary>
		/// PointType bits of a cross-section point: MP the centre (1), TP a turning point (16),
		/// BM a benchmark (32).
		/// </summary>
		public enum PointType
		{
			MP = 1,
			TP = 16,
			BM = 32,
		}

		public XMeasureControl(DataCenter instance)
		{
			this.m_Instance = instance;
		}

		#region XMeasurePnts

		#region Add/Update
		public void AddToDB(XMeasurePnts xmeasurePnts)
		{
			// AlignmentID is overwritten with the active horizontal's ID before saving, so a set
			// is stored under whatever alignment is current when this is called, whatever value
			// the caller had set.
			xmeasurePnts.DbXMeasurePnts.AlignmentID = this.m_Instance.Horizontal.HorizontalID; 

			xmeasurePnts.DbXMeasurePnts.AddToDB(this.m_Instance.DBConnection);
		}

		public void UpdateToDB(XMeasurePnts xmeasurePnts)
		{
			xmeasurePnts.DbXMeasurePnts.AlignmentID = this.m_Instance.Horizontal.HorizontalID;

			xmeasurePnts.DbXMeasurePnts.UpdateToDB(this.m_Instance.DBConnection);
		}

		#endregion

		#region Delete

		public void DeleteFromDBXMeasurePnts(int id)
		{
			DeleteFromDBXMeasurePnts(this.m_Instance, id);
		}

		public static void DeleteFromDBXMeasurePnts(DataCenter instance, int id)
		{
			DbXMeasurePnts.DeleteRelatedDataFromDB(instance.DBConnection, id, true);
		}

		#endregion

		#region Search

		public XMeasurePnts SearchDBXMeasurePnts(int id)
		{
			return SearchDBXMeasurePnts(this.m_Instance, id);
		}

		public static XMeasurePnts SearchDBXMeasurePnts(DataCenter instance, int id)
		{
			return ConvertToDc(DbXMeasurePnts.SearchDB(instance.DBConnection, id));
		}

		public List<XMeasurePnts> SearchDbByName(string name)
		{
			// The name search is limited to the current alignment; use the static overload to
			// search another horizontal ID.
			return SearchDbByName(this.m_Instance, this.m_Instance.Horizontal.HorizontalID, name);
		}

		public static List<XMeasurePnts> SearchDbByName(DataCenter instance, int horizontalID, string name)
		{
			List<DbXMeasurePnts> dbList = DbXMeasurePnts.SearchDbByName(instance.DBConnection, horizontalID, name);
			List<XMeasurePnts> dcList = new List<XMeasurePnts>();

			// A null result from the database layer becomes an empty list, so callers of the
			// set-level queries can iterate without a null check.
			if (dbList != null)
			{
				foreach (DbXMeasurePnts db in dbList)
				{
					dcList.Add(ConvertToDc(db));
				}
			}

			return dcList;
		}

		public List<XMeasurePnts> GetXMeasurePntsListFromDB()
		{
			return GetXMeasurePntsListFromDB(this.m_Instance);
		}

		public static List<XMeasurePnts> GetXMeasurePntsListFromDB(DataCenter instance)
		{
			List<DbXMeasurePnts> dbList = DbXMeasurePnts.GetXMeasurePntsListFromDB(instance.DBConnection, instance.Horizontal.HorizontalID);
			List<XMeasurePnts> dcList = new List<XMeasurePnts>();

			if (dbList != null)
			{
				foreach (DbXMeasurePnts db in dbList)
				{
					dcList.Add(ConvertToDc(db));
				}
			}

			return dcList;
		}

		#endregion

		#region Utility

		/// <summary>
		/// A missing record gives null rather than an empty wrapper. Otherwise the wrapper holds
		/// the record by assignment. The same applies to the point and tape-offset overloads below.
		/// </summary>
		internal static XMeasurePnts ConvertToDc(DbXMeasurePnts db)
		{
			if (db == null)
			{
				return null;
			}

			return new XMeasurePnts()
			{
				DbXMeasurePnts = db
			};
		}

		#endregion

		#endregion

		#region XMeasurePnt

		#region Add/Update

		/// <summary>
		/// The order matters. First the coordinate is resolved, then the point name is registered
		/// and the raw data stored, and only then is the point saved. The point reads rawData.RawID
		/// after AddToDB_TSRawData, so it links to the raw row written by that call.
		/// </summary>
		public void AddToDB(Station station, XMeasurePnt xmeasurePnt, TSRawData rawData)
		{
			// A CoordID of 0 means no coordinate is attached. When one is found, its point ID and
			// name replace those on rawData before the name is registered.
			if (rawData.CoordID != 0)
			{
				DbCoordinate coord = DbCoordinate.SearchDB(this.m_Instance.DBConnection, rawData.CoordID);
				if (coord != null)
				{
					rawData.PointID = coord.PointCtrl.PointID;
					rawData.PointName = coord.PointCtrl.PointName;
				}
			}

			RawDataControl.AddToDB_PointName(m_Instance, rawData);

			RawDataControl.AddToDB_TSRawData(m_Instance, station, rawData);

			xmeasurePnt.DbXMeasurePnt.TSRawID = rawData.RawID;
			// GPSRawID is cleared, so a point added here is tied only to total-station raw data.
			xmeasurePnt.DbXMeasurePnt.GPSRawID = null;

			xmeasurePnt.DbXMeasurePnt.AddToDB(this.m_Instance.DBConnection);
		}

		public void UpdateToDB(XMeasurePnt xmeasurePnt)
		{
			xmeasurePnt.DbXMeasurePnt.UpdateToDB(this.m_Instance.DBConnection);
		}

		public void UpdateToDBTargetHeight(XMeasurePnt xmeasurePnt, Distance targetHeight)
		{
			// Target height lives on the linked raw record, not on the point itself. If no raw
			// record matches TSRawID, nothing is written.
			DbTSRawData dbRawData = DbTSRawData.SearchDB(this.m_Instance.DBConnection, (int)xmeasurePnt.TSRawID);
			if (dbRawData != null)
			{
				dbRawData.Ht = targetHeight;

				dbRawData.UpdateToDB(this.m_Instance.DBConnection);
			}
		}
		#endregion

		public List<XMeasurePnt> GetChildrenFromDB(XMeasurePnt xmeasurePnt)
		{
			return ConvertToListDc(xmeasurePnt.DbXMeasurePnt.GetChildrenFromDB(this.m_Instance.DBConnection));
		}

		#region Search

		public XMeasurePnt SearchDBXMeasurePnt(int id)
		{
			return ConvertToDc(DbXMeasurePnt.SearchDB(this.m_Instance.DBConnection, id));
		}

		public static XMeasurePnt SearchDBXMeasurePnt(DataCenter instance, int id)
		{
			return ConvertToDc(DbXMeasurePnt.SearchDB(instance.DBConnection, id));
		}

		#endregion

		#region Delete

		public void DeleteFromDBXMeasurePnt(int id)
		{
			DbXMeasurePnt.DeleteRelatedDataFromDB(this.m_Instance.DBConnection, id, true);
		}

		#endregion

		/// <summary>
		/// parentID defaults to null. How null is matched is decided by
		/// DbXMeasurePnt.SearchDbByParentID.
		/// </summary>
		public List<XMeasurePnt> SearchDbByParentID(int xMeasurePntsID, int? parentID = null)
		{
			return ConvertToListDc(DbXMeasurePnt.SearchDbByParentID(this.m_Instance.DBConnection, xMeasurePntsID, parentID));
		}

		public static List<XMeasurePnt> SearchDbByParentID(DataCenter instance, int xMeasurePntsID, int? parentID)
		{
			return ConvertToListDc(DbXMeasurePnt.SearchDbByParentID(instance.DBConnection, xMeasurePntsID, parentID));
		}

		public List<XMeasurePnt> SearchDbByNameAndType(int xMeasurePntsID, int pointType)
		{
			return ConvertToListDc(DbXMeasurePnt.SearchDbByNameAndType(this.m_Instance.DBConnection, xMeasurePntsID, pointType));
		}

		#region Utility

		private static XMeasurePnt ConvertToDc(DbXMeasurePnt db)
		{
			if (db == null)
			{
				return null;
			}

			return new XMeasurePnt()
			{
				DbXMeasurePnt = db
			};
		}

		/// <summary>
		/// A null input list gives null, not an empty list. Callers of the point and tape-offset
		/// list methods must therefore check for null, unlike the set-level queries.
		/// </summary>
		private static List<XMeasurePnt> ConvertToListDc(List<DbXMeasurePnt> dbList)
		{
			List<XMeasurePnt> dcList = null;
			if (dbList != null)
			{
				dcList = new List<XMeasurePnt>();
				foreach (DbXMeasurePnt db in dbList)
				{
					dcList.Add(ConvertToDc(db));
				}
			}

			return dcList;
		}

		#endregion

		#endregion

		#region XMeasureTapeOffset

		#region Add/Update

		/// <summary>
		/// Unlike point sets, tape offsets are saved without any alignment ID being assigned here.
		/// </summary>
		public void AddToDB(XMeasureTapeOffset xmeasureTapeOffset)
		{
			xmeasureTapeOffset.DbXMeasureTapeOffset.AddToDB(this.m_Instance.DBConnection);
		}

		public void UpdateToDB(XMeasureTapeOffset xmeasureTapeOffset)
		{
			xmeasureTapeOffset.DbXMeasureTapeOffset.UpdateToDB(this.m_Instance.DBConnection);
		}

		/// <summary>
		/// Deletes through the wrapper's own record. DeleteFromDBXMeasureTapeOffset below deletes
		/// by ID without loading the record.
		/// </summary>
		public void DeleteFromDB(XMeasureTapeOffset xmeasureTapeOffset)
		{
			xmeasureTapeOffset.DbXMeasureTapeOffset.DeleteFromDB(this.m_Instance.DBConnection);
		}

		#endregion

		#region Delete

		public void DeleteFromDBXMeasureTapeOffset(int id)
		{
			DeleteFromDBXMeasureTapeOffset(m_Instance, id);
		}

		public static void DeleteFromDBXMeasureTapeOffset(DataCenter instance, int id)
		{
			DbXMeasureTapeOffset.DeleteFromDB(instance.DBConnection, id);
		}

		#endregion

		#region Search

		public XMeasureTapeOffset SearchDBXMeasureTapeOffset(int id)
		{
			return SearchDBXMeasureTapeOffset(m_Instance, id);
		}

		public static XMeasureTapeOffset SearchDBXMeasureTapeOffset(DataCenter instance, int id)
		{
			return ConvertToDc(DbXMeasureTapeOffset.SearchDB(instance.DBConnection, id));
		}

		public List<XMeasureTapeOffset> GetXMeasureTapeOffsetListFromDB(int xMeasurePntID)
        {
			return GetXMeasureTapeOffsetListFromDB(m_Instance, xMeasurePntID);
		}

		public static List<XMeasureTapeOffset> GetXMeasureTapeOffsetListFromDB(DataCenter instance, int xMeasurePntID)
		{
			return ConvertToListDc(DbXMeasureTapeOffset.GetXMeasureTapeOffsetListFromDB(instance.DBConnection, xMeasurePntID));
		}

		#endregion

		#region Utility

		private static XMeasureTapeOffset ConvertToDc(DbXMeasureTapeOffset db)
		{
			if (db == null)
			{
				return null;
			}

			return new XMeasureTapeOffset()
			{
				DbXMeasureTapeOffset = db
			};
		}

		/// <summary>
		/// This conversion is internal, so other classes in the assembly can reuse it. It keeps the
		/// same null-in, null-out rule.
		/// </summary>
		internal static List<XMeasureTapeOffset> ConvertToListDc(List<DbXMeasureTapeOffset> dbList)
		{
			List<XMeasureTapeOffset> dcList = null;
			if (dbList != null)
			{
				dcList = new List<XMeasureTapeOffset>();
				foreach (DbXMeasureTapeOffset db in dbList)
				{
					dcList.Add(ConvertToDc(db));
				}
			}

			return dcList;
		}

		#endregion

		#endregion
	}
}
