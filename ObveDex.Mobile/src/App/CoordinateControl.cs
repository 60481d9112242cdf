/*
 * Saves survey points to the job database and keeps the DataCenter's in-memory point lists
 * (CoordinateControlList) in step with those writes. Stakeout results go through
 * RecordToDB_StakeoutData, which picks a total-station or GNSS path by raw-data type, then adds or
 * updates by whether the stakeout coordinate's CoordID is 0. Each path runs in one transaction and
 * writes a coordinate, its raw data, a stakeout row and, for coordinate stakeouts, a link item on
 * the source point. Deletion follows a coordinate's point-type bits through the control-point,
 * benchmark, element and intermediate tables, then measurement rows, then stakeout links. The
 * search methods turn DbCoordinate rows into SurveyCoordinate objects. Each database write is
 * paired with AddToGlobalList, RemoveFromGlobalList or UpdateGlobalList (remove, then add again)
 * so the lists match the database.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObveDex.Mobile.App
{
	public class CoordinateControl
	{
		/// <summary>
		/// The single point types that ConvertPointType gives (SurveyCoordinate.PointType bits).
		/// </summary>
		public static class PointType
		{
			/// <summary>
			/// The first group gives the SurveyCoordinate bit values under local names; the later
			/// group gives the same values under further names, so equal constants may be tested
			/// interchangeably.
			/// </summary>
			public const int Undefined = SurveyCoordinate.PointType.Undefined;
			public const int ControlPoint = SurveyCoordinate.PointType.ControlPoint;
			public const int BenchMarkPoint = SurveyCoordinate.PointType.BenchMarkPoint;
			public const int Element = SurveyCoordinate.PointType.ElementPoint;
			public const int RoadIP = SurveyCoordinate.PointType.IntersectionPoint;
			public const int ElementEdit = SurveyCoordinate.PointType.IntermediatePoint;
			public const int MeasurePoint = SurveyCoordinate.PointType.MeasurePoint;
			public const int StakeoutPoint = SurveyCoordinate.PointType.StakeoutPoint;
			public const int CalculatedPoint = SurveyCoordinate.PointType.CalculatedPoint;
			// The names the point lists and the point-type labels use for the same bits
			public const int UnknownPoint = Undefined;
			public const int BenchMark = BenchMarkPoint;
			public const int ElementPoint = Element;
			public const int IntersectionPoint = RoadIP;
			public const int Intermediate = ElementEdit;
			public const int TotalSurveyStation = MeasurePoint;
			public const int Gnss = StakeoutPoint;
			public const int ComputationalCoordinate = CalculatedPoint;
			public const int CONTROL = ControlPoint;
			public const int HORIZCONTROL = BenchMarkPoint;
			public const int SS = MeasurePoint;
			public const int CC = CalculatedPoint;
			/// <summary>
			/// This is the only constant in the class that has no alias in the first group.
			/// </summary>
			public const int INVISIBLEPOINT = SurveyCoordinate.PointType.InvisiblePoint;
		}

		/// <summary>
		/// Icon kinds of ConvertPointType(int): its results, with 8192 marking a point set by RTK.
		/// </summary>
		public enum POINT_TYPE
		{
			/// <summary>
			/// STATION (8192) is added to a base kind for an RTK point: BASE_RTK is 8192 | 1 and
			/// PRIME_RTK is 8192 | 4.
			/// </summary>
			UNDEFINED = 0,
			BASE = 1,
			BM = 2,
			PRIME = 4,
			OBSERVE = 32,
			S_O = 64,
			CALC = 256,
			STATION = 8192,
			BASE_RTK = 8193,
			PRIME_RTK = 8196,
		}

		/// <summary>
		/// The reason CheckRemovableSelectedData gives through its out parameter. It is set to -1,
		/// which is not a member, when the coordinate is not found.
		/// </summary>
		public enum NotRemovableType : int
		{
			Enabled,
			Design,
			Road
		}

		/// <summary>
		/// Members take the implicit values 0 to 13 in order, so StakeoutRoad_Point is 6,
		/// StakeoutRoad_List 7, SurveyAsBuilt 9 and ObservationRoad 10.
		/// </summary>
		public enum StakeoutType : int
		{
			StakeoutCoord,
			StakeoutAngleDistance,
			StakeoutDivision,
			StakeoutOffset,
			StakeoutCornerCut_Line,
			StakeoutCornerCut_Curve,
			StakeoutRoad_Point,
			StakeoutRoad_List,
			StakeoutCoord_List,
			SurveyAsBuilt,
			ObservationRoad,
			XSectionOffsetPoint,
			LineOffset,
			UserXSectionMeasure,
			/// <summary>
			/// The aliases share values with earlier members, so Road cannot be told apart from
			/// StakeoutRoad_Point, nor ObservationRoadOffsetPoint from SurveyAsBuilt, nor
			/// EndStationMeasureOffset from ObservationRoad. A road test against StakeoutRoad_Point
			/// also matches Road.
			/// </summary>
			Road = StakeoutRoad_Point,
			AsBuilt = SurveyAsBuilt,
			ObservationRoadOffsetPoint = SurveyAsBuilt,
			EndStationMeasureOffset = ObservationRoad,
		}

		/// <summary>
		/// The instance methods use this DataCenter's DBConnection and Horizontal, while the static
		/// methods take a DataCenter as an argument.
		/// </summary>
		protected DataCenter m_Instance;

		/// <summary>
		/// 383 is 1+2+4+8+16+32+64+256: every bit from 1 to 256 except 128.
		/// </summary>
		internal const int PointTypeAll = 383;

		/// <summary>
		/// A rawData value that is neither TSRawData nor GNSSRawData, including null, writes
		/// nothing and returns 0. Otherwise the result is the SO_ID of the DbStakeOut row that was
		/// added or updated.
		/// </summary>
		public static int RecordToDB_StakeoutData(DataCenter instance, SurveyCoordinate sourceCoord, SurveyCoordinate stakeoutCoord, BaseRawData rawData, StakeoutType type)
		{
			TSRawData tSRawData = rawData as TSRawData;
			if (tSRawData != null)
			{
				return RecordToDB_StakeoutDataForTS(instance, sourceCoord, stakeoutCoord, tSRawData, type);
			}
			GNSSRawData gNSSRawData = rawData as GNSSRawData;
			if (gNSSRawData != null)
			{
				return RecordToDB_StakeoutDataForGNSS(instance, sourceCoord, stakeoutCoord, gNSSRawData, type);
			}
			return 0;
		}

		private static int RecordToDB_StakeoutDataForTS(DataCenter instance, SurveyCoordinate sourceCoord, SurveyCoordinate stakeoutCoord, TSRawData tsRawData, StakeoutType type)
		{
			// A CoordID of 0 means the stakeout point has not been saved yet. Any other value is
			// the ID of the row to overwrite.
			if (stakeoutCoord.CoordID == 0)
			{
				return AddToDBStakeoutTS(instance, sourceCoord, stakeoutCoord, tsRawData, type);
			}
			return UpdateToDBStakeoutTS(instance, sourceCoord, stakeoutCoord, tsRawData, type);
		}

		private static int RecordToDB_StakeoutDataForGNSS(DataCenter instance, SurveyCoordinate sourceCoord, SurveyCoordinate stakeoutCoord, GNSSRawData gnssRawData, StakeoutType type)
		{
			if (stakeoutCoord.CoordID == 0)
			{
				return AddToDBStakeoutGNSS(instance, sourceCoord, stakeoutCoord, gnssRawData, type);
			}
			return UpdateToDBStakeoutGNSS(instance, sourceCoord, stakeoutCoord, gnssRawData, type);
		}

		/// <summary>
		/// The order of the writes matters. The coordinate is added first so its CoordID can be
		/// copied into the raw data, the raw row is written before the DbStakeOut row so that
		/// rawData.RawID is set, and the link item needs the saved coordinate.
		/// </summary>
		private static int AddToDBStakeoutTS(DataCenter instance, SurveyCoordinate sourceCoord, SurveyCoordinate stakeoutCoord, TSRawData rawData, StakeoutType type)
		{
			int result;
			try
			{
				instance.DBConnection.BeginTransaction();
				// mode false builds a new DbCoordinate, and isGNSS false sets the data source to
				// StakeoutTS.
				DbCoordinate dbCoordinate = CoordinateControl.ConvStakeOutToDbCoordinate(instance, stakeoutCoord, false, false);
				// Only the two road stakeout values, 6 (including the Road alias) and 7, are
				// recorded as StakeoutRoad; every other StakeoutType is recorded as Stakeout.
				if (type == StakeoutType.StakeoutRoad_List || type == StakeoutType.StakeoutRoad_Point)
				{
					dbCoordinate.RecordedFunction = RecordedFunction.StakeoutRoad;
				}
				else
				{
					dbCoordinate.RecordedFunction = RecordedFunction.Stakeout;
				}
				// The raw measurement time becomes the coordinate's record date and is also
				// written back to the caller's SurveyCoordinate, so both carry the same time.
				dbCoordinate.RecDate = new DateTime?(rawData.TimeStamp);
				stakeoutCoord.TimeStamp = rawData.TimeStamp;
				dbCoordinate.AddToDB(instance.DBConnection);
				rawData.CoordID = dbCoordinate.CoordID;
				rawData.PointName = stakeoutCoord.PointName;
				rawData.PointCode = stakeoutCoord.PointCode;
				// The caller's stakeout coordinate gets its new ID here, so a later
				// RecordToDB_StakeoutData call with the same object takes the update path.
				stakeoutCoord.CoordID = dbCoordinate.CoordID;
				CoordinateControl.AddToGlobalList(instance, dbCoordinate);
				RawDataControl.AddToDB_PointName(instance, rawData);
				RawDataControl.AddToDB_TSRawData(instance, rawData);
				DbStakeOut dbStakeOut = new DbStakeOut
				{
					TSRawID = new int?(rawData.RawID),
					Note = dbCoordinate.Note
				};
				dbStakeOut.AddToDB(instance.DBConnection);
				CoordinateControl.DbSoCoordItemInfo_AddToDB(instance, sourceCoord, dbCoordinate, type);
				instance.DBConnection.CommitTransaction();
				result = dbStakeOut.SO_ID;
			}
			catch (DCException)
			{
				instance.DBConnection.RollBackTransaction();
				throw;
			}
			catch (Exception)
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorAddToDB, "Resources.DCExceptionMes_ErrorAddToDB");
			}
			return result;
		}

		/// <summary>
		/// Same sequence as AddToDBStakeoutTS, except that the data source is StakeoutGPS, the
		/// raw-data helpers take the GNSS data by ref, and the DbStakeOut row links through
		/// GPSRawID.
		/// </summary>
		private static int AddToDBStakeoutGNSS(DataCenter instance, SurveyCoordinate sourceCoord, SurveyCoordinate stakeoutCoord, GNSSRawData rawData, StakeoutType type)
		{
			int result;
			try
			{
				instance.DBConnection.BeginTransaction();
				DbCoordinate dbCoordinate = CoordinateControl.ConvStakeOutToDbCoordinate(instance, stakeoutCoord, false, true);
				if (type == StakeoutType.StakeoutRoad_List || type == StakeoutType.StakeoutRoad_Point)
				{
					dbCoordinate.RecordedFunction = RecordedFunction.StakeoutRoad;
				}
				else
				{
					dbCoordinate.RecordedFunction = RecordedFunction.Stakeout;
				}
				dbCoordinate.RecDate = new DateTime?(rawData.TimeStamp);
				stakeoutCoord.TimeStamp = rawData.TimeStamp;
				dbCoordinate.AddToDB(instance.DBConnection);
				rawData.CoordID = dbCoordinate.CoordID;
				rawData.PointName = stakeoutCoord.PointName;
				rawData.PointCode = stakeoutCoord.PointCode;
				stakeoutCoord.CoordID = dbCoordinate.CoordID;
				CoordinateControl.AddToGlobalList(instance, dbCoordinate);
				RawDataControl.AddToDB_PointName(instance, ref rawData);
				RawDataControl.AddToDB_GNSSRawData(instance, ref rawData);
				DbStakeOut dbStakeOut = new DbStakeOut
				{
					GPSRawID = new int?(rawData.RawID),
					Note = dbCoordinate.Note
				};
				dbStakeOut.AddToDB(instance.DBConnection);
				CoordinateControl.DbSoCoordItemInfo_AddToDB(instance, sourceCoord, dbCoordinate, type);
				instance.DBConnection.CommitTransaction();
				result = dbStakeOut.SO_ID;
			}
			catch (DCException)
			{
				instance.DBConnection.RollBackTransaction();
				throw;
			}
			catch (Exception)
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorAddToDB, "Resources.DCExceptionMes_ErrorAddToDB");
			}
			return result;
		}

		/// <summary>
		/// Updates the coordinate in place. Unlike the add path, it does not set RecordedFunction
		/// or RecDate from the raw data; SetToDbCoordinate takes both from stakeoutCoord.
		/// </summary>
		private static int UpdateToDBStakeoutTS(DataCenter instance, SurveyCoordinate sourceCoord, SurveyCoordinate stakeoutCoord, TSRawData rawData, StakeoutType type)
		{
			int result;
			try
			{
				instance.DBConnection.BeginTransaction();
				DbCoordinate dbCoordinate = CoordinateControl.ConvStakeOutToDbCoordinate(instance, stakeoutCoord, true, false);
				dbCoordinate.UpdateToDB(instance.DBConnection);
				rawData.CoordID = dbCoordinate.CoordID;
				CoordinateControl.UpdateGlobalList(instance, dbCoordinate);
				// The existing raw row is found by coordinate ID and only the first match is
				// rewritten with the new raw values. When none is found, no raw row or point name
				// is written.
				List<TSRawData> list = RawDataControl.SearchTSRawDbByCoordID(instance, rawData.CoordID);
				if (list != null && list.Count > 0)
				{
					RawDataControl.UpdateToDB_TSRawData(instance, list[0].RawID, rawData);
					// PointID is copied from the stored row before UpdateToDB_PointName, so the
					// name update reaches the point record that already exists.
					rawData.PointID = list[0].PointID;
					RawDataControl.UpdateToDB_PointName(instance, rawData);
				}
				// The DbStakeOut row is looked up by the coordinate's ID; only its Note is
				// refreshed from the coordinate.
				DbStakeOut dbStakeOut = DbStakeOut.SearchDbByCoordID(instance.DBConnection, dbCoordinate.CoordID);
				dbStakeOut.Note = dbCoordinate.Note;
				dbStakeOut.UpdateToDB(instance.DBConnection);
				CoordinateControl.DbSoCoordItemInfo_AddToDB(instance, sourceCoord, dbCoordinate, type);
				instance.DBConnection.CommitTransaction();
				result = dbStakeOut.SO_ID;
			}
			catch (DCException)
			{
				instance.DBConnection.RollBackTransaction();
				throw;
			}
			catch (Exception)
			{
				// An update failure is reported with the ErrorUpdateToDB ID, but with the same
				// message resource as the add paths.
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorUpdateToDB, "Resources.DCExceptionMes_ErrorAddToDB");
			}
			return result;
		}

		/// <summary>
		/// GNSS version of UpdateToDBStakeoutTS: it looks up, rewrites and reads PointID from the
		/// first GNSS raw row in the same way.
		/// </summary>
		private static int UpdateToDBStakeoutGNSS(DataCenter instance, SurveyCoordinate sourceCoord, SurveyCoordinate stakeoutCoord, GNSSRawData rawData, StakeoutType type)
		{
			int result;
			try
			{
				instance.DBConnection.BeginTransaction();
				DbCoordinate dbCoordinate = CoordinateControl.ConvStakeOutToDbCoordinate(instance, stakeoutCoord, true, true);
				dbCoordinate.UpdateToDB(instance.DBConnection);
				rawData.CoordID = dbCoordinate.CoordID;
				CoordinateControl.UpdateGlobalList(instance, dbCoordinate);
				List<GNSSRawData> list = RawDataControl.SearchGNSSRawDbByCoordID(instance, rawData.CoordID);
				if (list != null && list.Count > 0)
				{
					RawDataControl.UpdateToDB_GNSSRawData(instance, list[0].RawID, rawData);
					rawData.PointID = list[0].PointID;
					RawDataControl.UpdateToDB_PointName(instance, rawData);
				}
				DbStakeOut dbStakeOut = DbStakeOut.SearchDbByCoordID(instance.DBConnection, dbCoordinate.CoordID);
				dbStakeOut.Note = dbCoordinate.Note;
				dbStakeOut.UpdateToDB(instance.DBConnection);
				CoordinateControl.DbSoCoordItemInfo_AddToDB(instance, sourceCoord, dbCoordinate, type);
				instance.DBConnection.CommitTransaction();
				result = dbStakeOut.SO_ID;
			}
			catch (DCException)
			{
				instance.DBConnection.RollBackTransaction();
				throw;
			}
			catch (Exception)
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorUpdateToDB, "Resources.DCExceptionMes_ErrorAddToDB");
			}
			return result;
		}

		/// <summary>
		/// mode true loads the stored row for stakeoutCoord.CoordID and overwrites it from
		/// stakeoutCoord; false builds a new row. In both cases PointType is forced to 64 whatever
		/// stakeoutCoord.Type holds, and DataSource is set by isGNSS.
		/// </summary>
		private static DbCoordinate ConvStakeOutToDbCoordinate(DataCenter instance, SurveyCoordinate stakeoutCoord, bool mode, bool isGNSS)
		{
			DbCoordinate dbCoordinate;
			if (mode)
			{
				dbCoordinate = CoordinateControl.ConvertToDbCoordinate(instance, stakeoutCoord, stakeoutCoord.CoordID);
			}
			else
			{
				dbCoordinate = CoordinateControl.ConvertToSetDbCoordinate(stakeoutCoord);
			}
			dbCoordinate.PointType = 64;
			if (isGNSS)
			{
				dbCoordinate.DataSource = DataSource.StakeoutGPS;
			}
			else
			{
				dbCoordinate.DataSource = DataSource.StakeoutTS;
			}
			return dbCoordinate;
		}

		/// <summary>
		/// Runs only for StakeoutCoord (0) and StakeoutCoord_List (8). It creates or updates the
		/// link item keyed by the source point's CoordID. The item's SO_ID holds the stakeout
		/// coordinate's CoordID, not the DbStakeOut row's SO_ID; GetSOCoordinate and
		/// RemoveDbStakeOutData look it up on that basis.
		/// </summary>
		private static void DbSoCoordItemInfo_AddToDB(DataCenter instance, SurveyCoordinate sourceCoord, DbCoordinate soCoord, StakeoutType type)
		{
			StakeoutType stakeoutType = type;
			if (stakeoutType == StakeoutType.StakeoutCoord || stakeoutType == StakeoutType.StakeoutCoord_List)
			{
				DbSoCoordItemInfo dbSoCoordItemInfo = DbSoCoordItemInfo.SearchDB(instance.DBConnection, sourceCoord.CoordID);
				// flag records whether a stored item existed, so the item is updated rather than
				// added a second time for the same source point.
				bool flag = dbSoCoordItemInfo != null;
				if (dbSoCoordItemInfo == null)
				{
					dbSoCoordItemInfo = new DbSoCoordItemInfo();
				}
				dbSoCoordItemInfo.Checked = true;
				dbSoCoordItemInfo.CoordID = sourceCoord.CoordID;
				dbSoCoordItemInfo.SO_ID = new int?(soCoord.CoordID);
				dbSoCoordItemInfo.Measured = true;
				dbSoCoordItemInfo.Attributes = 64;
				if (flag)
				{
					dbSoCoordItemInfo.UpdateToDB(instance.DBConnection);
				}
				else
				{
					dbSoCoordItemInfo.AddToDB(instance.DBConnection);
				}
				// The cached CoordSOInfo for this source point is replaced so the in-memory list
				// shows the new link.
				CoordinateControl.AddToGlobalSOList(instance, dbSoCoordItemInfo);
			}
		}

		/// <summary>
		/// Returns null when the coordinate has no stakeout link item.
		/// </summary>
		public static CoordSOInfo GetCoordSOInfo(DataCenter instance, SurveyCoordinate coordinate)
		{
			CoordSOInfo result = null;
			DbSoCoordItemInfo dbSoCoordItemInfo = DbSoCoordItemInfo.SearchDB(instance.DBConnection, coordinate.CoordID);
			if (dbSoCoordItemInfo != null)
			{
				result = new CoordSOInfo(dbSoCoordItemInfo);
			}
			return result;
		}

		public static void SetCoordSOInfo(DataCenter instance, CoordSOInfo soInfo)
		{
			soInfo.UpdateToDB(instance);
		}

		/// <summary>
		/// Returns null when SO_ID is empty, or when the stakeout row, its raw row or the raw row's
		/// coordinate ID is missing. When both TSRawID and GPSRawID are set, the total-station
		/// branch is taken.
		/// </summary>
		public static SurveyCoordinate GetSOCoordinate(DataCenter dc, CoordSOInfo soInfo)
		{
			SurveyCoordinate result = null;
			if (soInfo.SO_ID.HasValue)
			{
				DbStakeOut dbStakeOut = DbStakeOut.SearchDbByCoordID(dc.DBConnection, soInfo.SO_ID.Value);
				if (dbStakeOut != null && dbStakeOut.TSRawID.HasValue)
				{
					// A total-station stakeout takes its time stamp from the raw row.
					DbTSRawData dbTSRawData = DbTSRawData.SearchDB(dc.DBConnection, dbStakeOut.TSRawID.Value);
					if (dbTSRawData != null && dbTSRawData.CoordID.HasValue)
					{
						result = CoordinateControl.ConvertToSurveyCoordinate(DbCoordinate.SearchDB(dc.DBConnection, dbTSRawData.CoordID.Value));
						result.TimeStamp = dbTSRawData.MsrDate;
					}
				}
				else if (dbStakeOut != null && dbStakeOut.GPSRawID.HasValue)
				{
					// On the GNSS branch the time stamp stays the coordinate's own RecDate.
					result = CoordinateControl.SearchCoordinateByGNSSRawDataID(dc, dbStakeOut.GPSRawID.Value);
				}
			}
			return result;
		}

		/// <summary>
		/// Never returns null: a null connection or no stored items gives an empty list. The
		/// (string) cast on null picks the list-returning overload of SearchDB instead of the
		/// single-item lookup by ID.
		/// </summary>
		public static List<CoordSOInfo> GetCoordSOInfoList(DBConnection dbConnection)
		{
			List<CoordSOInfo> list = new List<CoordSOInfo>();
			if (dbConnection != null)
			{
				List<DbSoCoordItemInfo> soCoordItemInfoList = DbSoCoordItemInfo.SearchDB(dbConnection, (string)null);
				if (soCoordItemInfoList != null)
				{
					foreach (DbSoCoordItemInfo current in soCoordItemInfoList)
					{
						list.Add(new CoordSOInfo(current));
					}
				}
			}
			return list;
		}

		public CoordinateControl(DataCenter instance)
		{
			this.m_Instance = instance;
		}

		/// <summary>
		/// RecDate is always set by SetToDbCoordinate, either from coord.TimeStamp or from UtcNow,
		/// so reading .Value is safe. The new CoordID and the stored time are written back to
		/// coord.
		/// </summary>
		public static DbCoordinate AddToDB_Coordinate(DataCenter instance, SurveyCoordinate coord)
		{
			DbCoordinate dbCoordinate = CoordinateControl.ConvertToSetDbCoordinate(coord);
			CoordinateControl.AddToDB_Coordinate(instance, dbCoordinate);
			coord.CoordID = dbCoordinate.CoordID;
			coord.TimeStamp = dbCoordinate.RecDate.Value;
			return dbCoordinate;
		}

		internal static void AddToDB_Coordinate(DataCenter instance, DbCoordinate coord)
		{
			coord.AddToDB(instance.DBConnection);
			CoordinateControl.AddToGlobalList(instance, coord);
		}

		public static void AddToDB_BenchMark(DataCenter instance, SurveyCoordinate coord, string className)
		{
			// The benchmark row is built from a new DbCoordinate, and coord.Type is read back from
			// the saved row, so the caller sees the type the benchmark row carries.
			DbBenchMark dbBenchMark = new DbBenchMark(CoordinateControl.ConvertToSetDbCoordinate(coord))
			{
				ClassName = className
			};
			dbBenchMark.AddToDB(instance.DBConnection);
			coord.Type = dbBenchMark.PointType;
			coord.CoordID = dbBenchMark.CoordID;
			CoordinateControl.AddToGlobalList(instance, dbBenchMark);
		}

		public static void AddToDB_ControlPoint(DataCenter instance, SurveyCoordinate coord, string className)
		{
			DbControlPoint dbControlPoint = new DbControlPoint(CoordinateControl.ConvertToSetDbCoordinate(coord))
			{
				ClassName = className
			};
			dbControlPoint.AddToDB(instance.DBConnection);
			coord.Type = dbControlPoint.PointType;
			coord.CoordID = dbControlPoint.CoordID;
			CoordinateControl.AddToGlobalList(instance, dbControlPoint);
		}

		/// <summary>
		/// Returns the PointCtrl.PointID of the saved row, not its CoordID.
		/// </summary>
		public static int RecordToDB_Coordinate(DataCenter instance, SurveyCoordinate coordinate)
		{
			int result;
			if (coordinate.CoordID == 0)
			{
				result = CoordinateControl.AddToDB_Coordinate(instance, coordinate).PointCtrl.PointID;
			}
			else
			{
				result = CoordinateControl.UpdateToDB_Coordinate(instance, coordinate).PointCtrl.PointID;
			}
			return result;
		}

		/// <summary>
		/// The coordinate is read before the transaction starts. Every exception is caught: the
		/// user gets an error message and the transaction is rolled back, and nothing is rethrown,
		/// so callers cannot see that the delete failed.
		/// </summary>
		public static void DeleteCoordinate(DataCenter instance, int coordID)
		{
			try
			{
				DbCoordinate dbCoordinate = DbCoordinate.SearchDB(instance.DBConnection, coordID);
				instance.DBConnection.BeginTransaction();
				CoordinateControl.RemoveControlData(instance, coordID, dbCoordinate);
				// Measurement data and stakeout data are exclusive. A point with the MeasurePoint
				// bit has its measurement rows removed; any other point goes through the stakeout
				// cleanup.
				bool flag = false;
				if (CoordinateControl.CheckPointTypeT(dbCoordinate, PointType.MeasurePoint))
				{
					CoordinateControl.RemoveSurveyData(instance, coordID, dbCoordinate);
					flag = true;
				}
				if (!flag)
				{
					CoordinateControl.RemoveDbStakeOutData(instance, dbCoordinate);
				}
				instance.DBConnection.CommitTransaction();
			}
			catch (Exception)
			{
				MesBox.ShowError(Resources.DCExceptionMessage_ErrorDeleteToDB);
				instance.DBConnection.RollBackTransaction();
			}
		}

		/// <summary>
		/// Only the first matching branch runs, in the order control point, benchmark, element
		/// point, intermediate point. For example, a type with both the control-point and
		/// element-point bits set is handled as a control point only. The element and intermediate
		/// branches also delete the base coordinate row; the control-point and benchmark branches
		/// do not.
		/// </summary>
		private static void RemoveControlData(DataCenter instance, int coordID, DbCoordinate cd)
		{
			if ((cd.PointType & PointType.ControlPoint) > 0)
			{
				DbControlPoint dbControlPoint = DbControlPoint.SearchDB(instance.DBConnection, coordID);
				if (dbControlPoint != null)
				{
					DbControlPoint.DeleteFromDB(instance.DBConnection, coordID, false);
				}
				CoordinateControl.RemoveFromGlobalList(instance, dbControlPoint);
				return;
			}
			if ((cd.PointType & PointType.BenchMarkPoint) > 0)
			{
				DbBenchMark dbBenchMark = DbBenchMark.SearchDB(instance.DBConnection, coordID);
				if (dbBenchMark != null)
				{
					dbBenchMark.DeleteFromDB(instance.DBConnection);
				}
				CoordinateControl.RemoveFromGlobalList(instance, dbBenchMark);
				return;
			}
			if ((cd.PointType & PointType.ElementPoint) > 0)
			{
				DbElementPnt dbElementPnt = DbElementPnt.SearchDB(instance.DBConnection, coordID);
				if (dbElementPnt != null)
				{
					DbElementPnt.DeleteFromDB(instance.DBConnection, coordID, true);
				}
				CoordinateControl.RemoveFromGlobalList(instance, dbElementPnt);
				CoordinateControl.DbCoordinateDeleteFromDB(instance, cd);
				return;
			}
			if ((cd.PointType & PointType.Intermediate) > 0)
			{
				DbIntermediatePnt dbIntermediatePnt = DbIntermediatePnt.SearchDB(instance.DBConnection, coordID);
				if (dbIntermediatePnt != null)
				{
					dbIntermediatePnt.DeleteFromDB(instance.DBConnection);
				}
				CoordinateControl.RemoveFromGlobalList(instance, dbIntermediatePnt);
				CoordinateControl.DbCoordinateDeleteFromDB(instance, cd);
			}
		}

		/// <summary>
		/// TS rows are tried first, then GNSS rows, then imported raw rows; each helper returns
		/// true when it found rows, so only one source is handled.
		/// </summary>
		private static void RemoveSurveyData(DataCenter instance, int coordID, DbCoordinate cd)
		{
			if (CoordinateControl.RemoveSurveyDataTS(instance, coordID, cd))
			{
				return;
			}
			if (CoordinateControl.RemoveSurveyDataGNSS(instance, coordID, cd))
			{
				return;
			}
			CoordinateControl.RemoveFormControlImpRawData(instance, coordID, cd);
		}

		/// <summary>
		/// Two cases. If the coordinate is a source point with a link item, the item is deleted
		/// along with the coordinate and its TS raw rows. Any item whose SO_ID points at this
		/// coordinate is then reset. Otherwise the coordinate is treated as a stakeout result: the
		/// item pointing at it is reset and the coordinate is deleted.
		/// </summary>
		private static void RemoveDbStakeOutData(DataCenter dataCenter, DbCoordinate cd)
		{
			if (dataCenter != null && cd != null)
			{
				DbSoCoordItemInfo dbSoCoordItemInfo = DbSoCoordItemInfo.SearchDB(dataCenter.DBConnection, cd.CoordID);
				if (dbSoCoordItemInfo != null)
				{
					CoordinateControl.RemoveDbStakeOutDataMain(dataCenter, dbSoCoordItemInfo, cd, true);
					dbSoCoordItemInfo = Util.Find<DbSoCoordItemInfo>(DbSoCoordItemInfo.SearchDbBySO_ID(dataCenter.DBConnection, cd.CoordID), 0);
					if (dbSoCoordItemInfo != null)
					{
						// cd is passed as null here because the coordinate was already deleted in
						// the call above.
						CoordinateControl.RemoveDbStakeOutDataMain(dataCenter, dbSoCoordItemInfo, null, false);
					}
				}
				else
				{
					dbSoCoordItemInfo = Util.Find<DbSoCoordItemInfo>(DbSoCoordItemInfo.SearchDbBySO_ID(dataCenter.DBConnection, cd.CoordID), 0);
					CoordinateControl.RemoveDbStakeOutDataMain(dataCenter, dbSoCoordItemInfo, cd, false);
				}
			}
		}

		/// <summary>
		/// mode true deletes the link item. mode false keeps it but resets it to unmeasured with
		/// Attributes 0 and no SO_ID. When cd is given, its TS raw rows and the coordinate are
		/// deleted after the item is handled.
		/// </summary>
		private static void RemoveDbStakeOutDataMain(DataCenter dataCenter, DbSoCoordItemInfo soInfo, DbCoordinate cd, bool mode)
		{
			if (soInfo != null)
			{
				if (mode)
				{
					soInfo.DeleteFromDB(dataCenter.DBConnection);
				}
				else
				{
					soInfo.Measured = false;
					soInfo.Attributes = 0;
					soInfo.SO_ID = null;
					soInfo.UpdateToDB(dataCenter.DBConnection);
				}
			}
			if (cd != null)
			{
				List<DbTSRawData> list = DbTSRawData.SearchDbByCoordID(dataCenter.DBConnection, new int?(cd.CoordID));
				if (list != null)
				{
					foreach (DbTSRawData current in list)
					{
						CoordinateControl.RemoveStationData(dataCenter, current);
					}
				}
				CoordinateControl.DbCoordinateDeleteFromDB(dataCenter, cd);
			}
		}

		/// <summary>
		/// A coordID of 0 or less, or a null instance, does nothing. After the deletes, ListCoordSO
		/// is reloaded from the database rather than edited entry by entry.
		/// </summary>
		private static void RemoveDbStakeInfoData(DataCenter instance, int coordID)
		{
			if (instance != null && coordID > 0)
			{
				List<DbSoCoordItemInfo> list = DbSoCoordItemInfo.SearchDbByCoordID(instance.DBConnection, coordID);
				if (list != null && list.Count > 0)
				{
					foreach (DbSoCoordItemInfo current in list)
					{
						current.DeleteFromDB(instance.DBConnection);
					}
					instance.CoordinateControlList.GetListCoordSOFromDB(instance.DBConnection);
				}
			}
		}

		/// <summary>
		/// Each TS raw row is matched against the measurement tables in order: basic, form-control,
		/// cross-section, station-reference, X measurement, then a fallback. The first table that
		/// holds the row decides what happens. Returns true whenever raw rows existed, so
		/// RemoveSurveyData does not go on to GNSS or imported data.
		/// </summary>
		private static bool RemoveSurveyDataTS(DataCenter instance, int coordID, DbCoordinate cd)
		{
			if (instance != null && cd != null && coordID > 0)
			{
				List<DbTSRawData> list = DbTSRawData.SearchDbByCoordID(instance.DBConnection, new int?(coordID));
				if (list != null && list.Count > 0)
				{
					foreach (DbTSRawData current in list)
					{
						DbBasicMeasurePnt dbBasicMeasurePnt = DbBasicMeasurePnt.SearchDbByTSRawID(instance.DBConnection, current.TSRawID);
						if (dbBasicMeasurePnt != null)
						{
							dbBasicMeasurePnt.DeleteFromDB(instance.DBConnection);
							CoordinateControl.RemoveStationData(instance, current);
							CoordinateControl.DbCoordinateDeleteFromDB(instance, cd);
						}
						else
						{
							DbFormControlMeasurePnt dbFormControlMeasurePnt = DbFormControlMeasurePnt.SearchDbByTSRawID(instance.DBConnection, current.TSRawID);
							if (dbFormControlMeasurePnt != null)
							{
								// A form-control measurement keeps its coordinate row. Bit 128 is
								// added and saved, and the point is only taken out of the
								// in-memory lists; its raw row is kept.
								cd.PointType |= 128;
								cd.UpdateToDB(instance.DBConnection);
								CoordinateControl.RemoveFromGlobalList(instance, cd);
							}
							else
							{
								DbXSecCoordMeasurePnt dbXSecCoordMeasurePnt = DbXSecCoordMeasurePnt.SearchDbByTSRawID(instance.DBConnection, current.TSRawID);
								if (dbXSecCoordMeasurePnt != null)
								{
									dbXSecCoordMeasurePnt.DeleteFromDB(instance.DBConnection);
									CoordinateControl.RemoveStationData(instance, current);
									CoordinateControl.DbCoordinateDeleteFromDB(instance, cd);
								}
								else
								{
									DbStationRefPnt dbStationRefPnt = DbStationRefPnt.SearchDbByTSRawID(instance.DBConnection, current.TSRawID);
									if (dbStationRefPnt != null)
									{
										dbStationRefPnt.DeleteFromDB(instance.DBConnection);
										CoordinateControl.RemoveStationData(instance, current);
										CoordinateControl.DbCoordinateDeleteFromDB(instance, cd);
									}
									else
									{
										DbXMeasurePnt dbXMeasurePnt = DbXMeasurePnt.SearchDbByTSRawID(instance.DBConnection, current.TSRawID);
										if (dbXMeasurePnt != null)
										{
											dbXMeasurePnt.DeleteFromDB(instance.DBConnection);
											CoordinateControl.RemoveStationData(instance, current);
											CoordinateControl.DbCoordinateDeleteFromDB(instance, cd);
										}
										else
										{
											CoordinateControl.RemoveStationData(instance, current);
											CoordinateControl.DbCoordinateDeleteFromDB(instance, cd);
										}
									}
								}
							}
						}
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same matching order as RemoveSurveyDataTS, but with no X measurement check. The fallback
		/// deletes the coordinate without deleting the GNSS raw row.
		/// </summary>
		private static bool RemoveSurveyDataGNSS(DataCenter instance, int coordID, DbCoordinate cd)
		{
			if (instance != null && cd != null && coordID > 0)
			{
				List<DbGPSRawData> list = DbGPSRawData.SearchDbByCoordID(instance.DBConnection, new int?(coordID));
				if (list != null && list.Count > 0)
				{
					foreach (DbGPSRawData current in list)
					{
						DbBasicMeasurePnt dbBasicMeasurePnt = DbBasicMeasurePnt.SearchDbByGPSRawID(instance.DBConnection, current.GPSRawID);
						if (dbBasicMeasurePnt != null)
						{
							dbBasicMeasurePnt.DeleteFromDB(instance.DBConnection);
							CoordinateControl.RemoveStationData(instance, current);
							CoordinateControl.DbCoordinateDeleteFromDB(instance, cd);
						}
						else
						{
							DbFormControlMeasurePnt dbFormControlMeasurePnt = DbFormControlMeasurePnt.SearchDbByGPSRawID(instance.DBConnection, current.GPSRawID);
							if (dbFormControlMeasurePnt != null)
							{
								cd.PointType |= 128;
								cd.UpdateToDB(instance.DBConnection);
								CoordinateControl.RemoveFromGlobalList(instance, cd);
							}
							else
							{
								DbXSecCoordMeasurePnt dbXSecCoordMeasurePnt = DbXSecCoordMeasurePnt.SearchDbByGPSRawID(instance.DBConnection, current.GPSRawID);
								if (dbXSecCoordMeasurePnt != null)
								{
									dbXSecCoordMeasurePnt.DeleteFromDB(instance.DBConnection);
									CoordinateControl.RemoveStationData(instance, current);
									CoordinateControl.DbCoordinateDeleteFromDB(instance, cd);
								}
								else
								{
									DbStationRefPnt dbStationRefPnt = DbStationRefPnt.SearchDbByGPSRawID(instance.DBConnection, current.GPSRawID);
									if (dbStationRefPnt != null)
									{
										dbStationRefPnt.DeleteFromDB(instance.DBConnection);
										CoordinateControl.RemoveStationData(instance, current);
										CoordinateControl.DbCoordinateDeleteFromDB(instance, cd);
									}
									else
									{
										CoordinateControl.DbCoordinateDeleteFromDB(instance, cd);
									}
								}
							}
						}
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Imported raw rows always end with bit 128 set on the coordinate rather than a delete.
		/// With a form-control measurement, its related data is deleted by FCMsrPntID; otherwise
		/// the imported raw row itself is deleted.
		/// </summary>
		private static bool RemoveFormControlImpRawData(DataCenter instance, int coordID, DbCoordinate cd)
		{
			if (instance != null && cd != null && coordID > 0)
			{
				List<DbImpRawData> list = DbImpRawData.SearchDbByCoordID(instance.DBConnection, new int?(coordID));
				if (list != null && list.Count > 0)
				{
					foreach (DbImpRawData current in list)
					{
						DbFormControlMeasurePnt dbFormControlMeasurePnt = DbFormControlMeasurePnt.SearchDbByImpRawID(instance.DBConnection, current.ImpRawID);
						if (dbFormControlMeasurePnt != null)
						{
							DbFormControlMeasurePnt.DeleteRelatedDataFromDB(instance.DBConnection, dbFormControlMeasurePnt.FCMsrPntID, true);
							cd.PointType |= 128;
							cd.UpdateToDB(instance.DBConnection);
							CoordinateControl.RemoveFromGlobalList(instance, cd);
						}
						else
						{
							current.DeleteFromDB(instance.DBConnection);
							cd.PointType |= 128;
							cd.UpdateToDB(instance.DBConnection);
							CoordinateControl.RemoveFromGlobalList(instance, cd);
						}
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The flag passed to DeleteFromDB depends only on whether the raw row belongs to
		/// instance.CurrentStation: false for the current station, true for any other.
		/// </summary>
		private static void RemoveStationData(DataCenter instance, DbTSRawData tsRaw)
		{
			if (tsRaw.StationID == instance.CurrentStation.StationID)
			{
				tsRaw.DeleteFromDB(instance.DBConnection, false);
				return;
			}
			tsRaw.DeleteFromDB(instance.DBConnection, true);
		}

		private static void RemoveStationData(DataCenter instance, DbGPSRawData gnssRaw)
		{
			gnssRaw.DeleteFromDB(instance.DBConnection);
		}

		/// <summary>
		/// A null row is ignored; otherwise the database row and its in-memory entries go together.
		/// </summary>
		private static void DbCoordinateDeleteFromDB(DataCenter instance, DbCoordBase cd)
		{
			if (cd != null)
			{
				cd.DeleteFromDB(instance.DBConnection);
				CoordinateControl.RemoveFromGlobalList(instance, cd);
			}
		}

		/// <summary>
		/// The checks run in order. Design data is refused first, then points carrying the element,
		/// intermediate or intersection bit. Any other found coordinate is removable.
		/// </summary>
		public static bool CheckRemovableSelectedData(DataCenter instance, int coordID, out NotRemovableType type)
		{
			DbCoordinate dbCoordinate = DbCoordinate.SearchDB(instance.DBConnection, coordID);
			if (dbCoordinate != null)
			{
				if (dbCoordinate.DataSource == DataSource.Design)
				{
					type = NotRemovableType.Design;
					return false;
				}
				if (CoordinateControl.CheckPointTypeT(dbCoordinate, PointType.ElementPoint) || CoordinateControl.CheckPointTypeT(dbCoordinate, PointType.Intermediate) || CoordinateControl.CheckPointTypeT(dbCoordinate, PointType.IntersectionPoint))
				{
					type = NotRemovableType.Road;
					return false;
				}
				type = NotRemovableType.Enabled;
				return true;
			}
			type = ((NotRemovableType)(-1));
			return false;
		}

		/// <summary>
		/// The control-point row is deleted by ControlPointID and the list entry is dropped first.
		/// UpdateToDB_Coordinate then writes coord into the base row and adds it back through
		/// UpdateGlobalList, so the row's PointType becomes coord.Type. Nothing happens when no
		/// control-point row exists for coord.CoordID.
		/// </summary>
		public static void UpdateToDB_ControlPointToCoordinate(DataCenter instance, SurveyCoordinate coord)
		{
			DbControlPoint dbControlPoint = DbControlPoint.SearchDB(instance.DBConnection, coord.CoordID);
			if (dbControlPoint != null)
			{
				CoordinateControl.RemoveFromGlobalList(instance, dbControlPoint);
				DbControlPoint.DeleteFromDB(instance.DBConnection, dbControlPoint.ControlPointID, false);
				CoordinateControl.UpdateToDB_Coordinate(instance, coord);
			}
		}

		public static void UpdateToDB_BenchMarkToCoordinate(DataCenter instance, SurveyCoordinate coord)
		{
			DbBenchMark dbBenchMark = DbBenchMark.SearchDB(instance.DBConnection, coord.CoordID);
			if (dbBenchMark != null)
			{
				CoordinateControl.RemoveFromGlobalList(instance, dbBenchMark);
				DbBenchMark.DeleteFromDB(instance.DBConnection, dbBenchMark.BenchMarkID, false);
				CoordinateControl.UpdateToDB_Coordinate(instance, coord);
			}
		}

		/// <summary>
		/// Copies all editable fields onto the control-point row. Unlike the
		/// UpdateToDB_OnlyCoordinate variants, it does not touch the in-memory ListCP entry.
		/// </summary>
		public static void UpdateToDB_ControlPoint(DataCenter instance, SurveyCoordinate coord, string className)
		{
			DbControlPoint dbControlPoint = DbControlPoint.SearchDB(instance.DBConnection, coord.CoordID);
			if (dbControlPoint != null)
			{
				dbControlPoint.ClassName = className;
				dbControlPoint.CoordValue = coord.Coordinate;
				dbControlPoint.DataSource = (DataSource)coord.DataSource;
				dbControlPoint.RecordedFunction = (RecordedFunction)coord.RecordedFunction;
				dbControlPoint.Note = coord.Note;
				dbControlPoint.PointCtrl.PointName = coord.PointName;
				dbControlPoint.PointCtrl.FCode = coord.PointCode;
				dbControlPoint.UpdateToDB(instance.DBConnection);
			}
		}

		public static void UpdateToDB_BenchMark(DataCenter instance, SurveyCoordinate coord, string className)
		{
			DbBenchMark dbBenchMark = DbBenchMark.SearchDB(instance.DBConnection, coord.CoordID);
			if (dbBenchMark != null)
			{
				dbBenchMark.ClassName = className;
				dbBenchMark.CoordValue = coord.Coordinate;
				dbBenchMark.DataSource = (DataSource)coord.DataSource;
				dbBenchMark.RecordedFunction = (RecordedFunction)coord.RecordedFunction;
				dbBenchMark.Note = coord.Note;
				dbBenchMark.PointCtrl.PointName = coord.PointName;
				dbBenchMark.PointCtrl.FCode = coord.PointCode;
				dbBenchMark.UpdateToDB(instance.DBConnection);
			}
		}

		/// <summary>
		/// The stored row is loaded and overwritten from coord, its old list entry is dropped, and
		/// it is saved again wrapped as a new control-point row. The base DbCoordinate itself is
		/// not updated here; its values reach the database through the control-point AddToDB.
		/// </summary>
		public static void UpdateToDB_CoordinateToControlPoint(DataCenter instance, SurveyCoordinate coord, string className)
		{
			DbCoordinate dbCoordinate = CoordinateControl.ConvertToDbCoordinate(instance, coord, coord.CoordID);
			CoordinateControl.RemoveFromGlobalList(instance, dbCoordinate);
			DbControlPoint dbControlPoint = new DbControlPoint(dbCoordinate)
			{
				ClassName = className
			};
			dbControlPoint.AddToDB(instance.DBConnection);
			CoordinateControl.AddToGlobalList(instance, dbControlPoint);
		}

		public static void UpdateToDB_CoordinateToBenchMark(DataCenter instance, SurveyCoordinate coord, string className)
		{
			DbCoordinate dbCoordinate = CoordinateControl.ConvertToDbCoordinate(instance, coord, coord.CoordID);
			CoordinateControl.RemoveFromGlobalList(instance, dbCoordinate);
			DbBenchMark dbBenchMark = new DbBenchMark(dbCoordinate)
			{
				ClassName = className
			};
			dbBenchMark.AddToDB(instance.DBConnection);
			CoordinateControl.AddToGlobalList(instance, dbBenchMark);
		}

		/// <summary>
		/// Returns null and leaves coord unchanged when no row has coord.CoordID. Otherwise
		/// coord.TimeStamp takes the stored RecDate, which SetToDbCoordinate set to coord's own
		/// time or to UtcNow when coord's time was MinValue.
		/// </summary>
		public static DbCoordinate UpdateToDB_Coordinate(DataCenter instance, SurveyCoordinate coord)
		{
			DbCoordinate dbCoordinate = CoordinateControl.ConvertToDbCoordinate(instance, coord, coord.CoordID);
			if (dbCoordinate != null)
			{
				dbCoordinate.UpdateToDB(instance.DBConnection);
				CoordinateControl.UpdateGlobalList(instance, dbCoordinate);
				coord.TimeStamp = dbCoordinate.RecDate.Value;
			}
			return dbCoordinate;
		}

		/// <summary>
		/// A coordinate with no TS raw rows counts as the same station. Otherwise at least one of
		/// its raw rows must carry currentStationID.
		/// </summary>
		public static bool IsSameStation(DataCenter instance, int currentStationID, int coordinateID)
		{
			List<DbTSRawData> list = DbTSRawData.SearchDbByCoordID(instance.DBConnection, new int?(coordinateID));
			if (list.Count == 0)
			{
				return true;
			}
			if (list.Find((DbTSRawData raw) => raw.StationID == currentStationID) != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only CoordValue is changed. The list entry is removed and added again so the in-memory
		/// list holds this freshly loaded object. Returns null without writing when no
		/// control-point row matches.
		/// </summary>
		public static DbControlPoint UpdateToDB_OnlyCoordinate_ControlPoint(DataCenter instance, SurveyCoordinate coord)
		{
			DbControlPoint dbControlPoint = DbControlPoint.SearchDB(instance.DBConnection, coord.CoordID);
			if (dbControlPoint != null)
			{
				dbControlPoint.CoordValue = coord.Coordinate;
				dbControlPoint.UpdateToDB(instance.DBConnection);
				CoordinateControl.RemoveFromGlobalList(instance, dbControlPoint);
				CoordinateControl.AddToGlobalList(instance, dbControlPoint);
			}
			return dbControlPoint;
		}

		public static DbBenchMark UpdateToDB_OnlyCoordinate_BenchMark(DataCenter instance, SurveyCoordinate coord)
		{
			DbBenchMark dbBenchMark = DbBenchMark.SearchDB(instance.DBConnection, coord.CoordID);
			if (dbBenchMark != null)
			{
				dbBenchMark.CoordValue = coord.Coordinate;
				dbBenchMark.UpdateToDB(instance.DBConnection);
				CoordinateControl.RemoveFromGlobalList(instance, dbBenchMark);
				CoordinateControl.AddToGlobalList(instance, dbBenchMark);
			}
			return dbBenchMark;
		}

		public static DbElementPnt UpdateToDB_OnlyCoordinate_ElementPnt(DataCenter instance, SurveyCoordinate coord)
		{
			DbElementPnt dbElementPnt = DbElementPnt.SearchDB(instance.DBConnection, coord.CoordID);
			if (dbElementPnt != null)
			{
				dbElementPnt.CoordValue = coord.Coordinate;
				dbElementPnt.UpdateToDB(instance.DBConnection);
				CoordinateControl.RemoveFromGlobalList(instance, dbElementPnt);
				CoordinateControl.AddToGlobalList(instance, dbElementPnt);
			}
			return dbElementPnt;
		}

		public static DbIntermediatePnt UpdateToDB_OnlyCoordinate_IntermediatePnt(DataCenter instance, SurveyCoordinate coord)
		{
			DbIntermediatePnt dbIntermediatePnt = DbIntermediatePnt.SearchDB(instance.DBConnection, coord.CoordID);
			if (dbIntermediatePnt != null)
			{
				dbIntermediatePnt.CoordValue = coord.Coordinate;
				dbIntermediatePnt.UpdateToDB(instance.DBConnection);
				CoordinateControl.RemoveFromGlobalList(instance, dbIntermediatePnt);
				CoordinateControl.AddToGlobalList(instance, dbIntermediatePnt);
			}
			return dbIntermediatePnt;
		}

		/// <summary>
		/// Two searches are joined: all types except 128 (PointTypeAll) with the given horizontal
		/// ID, then type 0. The type-0 path ignores the horizontal ID.
		/// </summary>
		public List<SurveyCoordinate> SearchCoordinateByName(string name, int horizontalID)
		{
			List<SurveyCoordinate> list = CoordinateControl.SearchCoordinateByNameAndType(this.m_Instance.DBConnection, name, PointTypeAll, horizontalID);
			list.AddRange(this.SearchCoordinateByNameAndType(name, 0));
			return list;
		}

		public List<SurveyCoordinate> SearchCoordinateByName(string name)
		{
			List<SurveyCoordinate> list = this.SearchCoordinateByNameAndType(name, PointTypeAll);
			list.AddRange(this.SearchCoordinateByNameAndType(name, 0));
			return list;
		}

		/// <summary>
		/// Uses the current Horizontal of the DataCenter, so element, intersection and intermediate
		/// points come from that alignment.
		/// </summary>
		public List<SurveyCoordinate> SearchCoordinateByNameAndType(string name, int pointType)
		{
			return CoordinateControl.SearchCoordinateByNameAndType(this.m_Instance.DBConnection, name, pointType, this.m_Instance.Horizontal.HorizontalID);
		}

		/// <summary>
		/// The points of that name; the caller keeps those its recorded function made.
		/// </summary>
		public List<SurveyCoordinate> SearchCoordinateByNameAndType(string name, SurveyCoordinate.RecordedFunctionT recordedFunction)
		{
			return SearchCoordinateByName(name);
		}

		/// <summary>
		/// Returns null when no row has that ID.
		/// </summary>
		public static SurveyCoordinate SearchCoordinateByID(DataCenter instance, int id)
		{
			DbCoordinate dbCoordinate = DbCoordinate.SearchDB(instance.DBConnection, id);
			SurveyCoordinate result;
			if (dbCoordinate == null)
			{
				result = null;
			}
			else
			{
				result = CoordinateControl.ConvertToSurveyCoordinate(dbCoordinate);
			}
			return result;
		}

		public SurveyCoordinate SearchCoordinateByID(int id)
		{
			return CoordinateControl.SearchCoordinateByID(this.m_Instance, id);
		}

		/// <summary>
		/// Returns null, not an empty list, when the database search gives null.
		/// </summary>
		public static List<SurveyCoordinate> SearchCoordinateByType(DataCenter instance, int pointType)
		{
			List<SurveyCoordinate> result = null;
			List<DbCoordinate> list = DbCoordinate.SearchDbByType(instance.DBConnection, pointType);
			if (list != null)
			{
				result = CoordinateControl.ConvertToSurveyCoordinate(list);
			}
			return result;
		}

		public List<SurveyCoordinate> SearchCoordinateByType(int pointType)
		{
			return CoordinateControl.SearchCoordinateByType(this.m_Instance, pointType);
		}

		/// <summary>
		/// Returns null when the record has none of the three raw IDs. The raw rows are read in the
		/// order imported, GNSS, TS, and each later one found overwrites num, so TS wins over GNSS
		/// and GNSS over imported. A later raw row with a null CoordID sets num back to null.
		/// </summary>
		public static SurveyCoordinate SearchCoordinateByDbFormControlMeasurementPnt(DataCenter instance, DbFormControlMeasurePnt recordPnt)
		{
			if (!recordPnt.TSRawID.HasValue)
			{
				if (!recordPnt.ImpRawID.HasValue)
				{
					if (!recordPnt.GPSRawID.HasValue)
					{
						return null;
					}
				}
			}
			int? num = null;
			if (recordPnt.ImpRawID.HasValue)
			{
				DbImpRawData dbImpRawData = DbImpRawData.SearchDB(instance.DBConnection, recordPnt.ImpRawID.Value);
				if (dbImpRawData != null)
				{
					num = dbImpRawData.CoordID;
				}
			}
			if (recordPnt.GPSRawID.HasValue)
			{
				DbGPSRawData dbGPSRawData = DbGPSRawData.SearchDB(instance.DBConnection, recordPnt.GPSRawID.Value);
				if (dbGPSRawData != null)
				{
					num = dbGPSRawData.CoordID;
				}
			}
			if (recordPnt.TSRawID.HasValue)
			{
				DbTSRawData dbTSRawData = DbTSRawData.SearchDB(instance.DBConnection, recordPnt.TSRawID.Value);
				if (dbTSRawData != null)
				{
					num = dbTSRawData.CoordID;
				}
			}
			SurveyCoordinate result = null;
			if (num.HasValue)
			{
				result = CoordinateControl.ConvertToSurveyCoordinate(DbCoordinate.SearchDB(instance.DBConnection, num.Value));
			}
			return result;
		}

		/// <summary>
		/// Null when the DataCenter or its connection is missing, or when the search gives no list.
		/// </summary>
		public static List<SurveyCoordinate> SearchCoordinateByRecordedFunction(DataCenter dataCenter, RecordedFunction recordFunc)
		{
			if (dataCenter != null && dataCenter.DBConnection != null)
			{
				List<SurveyCoordinate> result = null;
				List<DbCoordinate> list = DbCoordinate.SearchDbByRecordedFunction(dataCenter.DBConnection, recordFunc);
				if (list != null)
				{
					result = CoordinateControl.ConvertToSurveyCoordinate(list);
				}
				return result;
			}
			return null;
		}

		/// <summary>
		/// IDs of 0 or less, a missing raw row or a raw row without a CoordID all give null.
		/// </summary>
		public static SurveyCoordinate SearchCoordinateByTSRawDataID(DataCenter dataCenter, int tsRawDataID)
		{
			if (tsRawDataID > 0)
			{
				DbTSRawData dbTSRawData = DbTSRawData.SearchDB(dataCenter.DBConnection, tsRawDataID);
				if (dbTSRawData != null)
				{
					if (dbTSRawData.CoordID.HasValue)
					{
						return CoordinateControl.SearchCoordinateByID(dataCenter, dbTSRawData.CoordID.Value);
					}
				}
			}
			return null;
		}

		public static SurveyCoordinate SearchCoordinateByGNSSRawDataID(DataCenter dataCenter, int gnssRawDataID)
		{
			if (gnssRawDataID > 0)
			{
				DbGPSRawData dbGPSRawData = DbGPSRawData.SearchDB(dataCenter.DBConnection, gnssRawDataID);
				if (dbGPSRawData != null)
				{
					if (dbGPSRawData.CoordID.HasValue)
					{
						return CoordinateControl.SearchCoordinateByID(dataCenter, dbGPSRawData.CoordID.Value);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the point name from the row with the highest CoordID that has a PointCtrl.
		/// Returns an empty string when there is no connection, no list, or the Util.Find lookup
		/// gives null.
		/// </summary>
		public static string GetLastMeasurePointNameByRecordedFunction(DataCenter dataCenter, RecordedFunction recordFunc)
		{
			string result;
			if (dataCenter != null && dataCenter.DBConnection != null)
			{
				List<DbCoordinate> list = DbCoordinate.SearchDbByRecordedFunction(dataCenter.DBConnection, recordFunc);
				if (list != null)
				{
					// The comparer returns 1 when a.CoordID <= b.CoordID, so larger IDs sort
					// first. For example, IDs 3, 9, 5 become 9, 5, 3.
					list.Sort(delegate(DbCoordinate a, DbCoordinate b)
					{
						if (a.CoordID <= b.CoordID)
						{
							return 1;
						}
						return -1;
					});
					int coordID = list.FindIndex((DbCoordinate input) => input.PointCtrl != null);
					DbCoordinate dbCoordinate = Util.Find<DbCoordinate>(list, coordID);
					if (dbCoordinate != null)
					{
						result = dbCoordinate.PointCtrl.PointName;
						return result;
					}
				}
			}
			result = string.Empty;
			return result;
		}

		/// <summary>
		/// Control-job searches pass horizontal ID 0, so the element, intersection and intermediate
		/// tables are never read and the full mask goes to the coordinate table.
		/// </summary>
		public static List<SurveyCoordinate> SearchCoordinateControlJobByName(DataCenter instance, string name)
		{
			List<SurveyCoordinate> list = CoordinateControl.SearchCoordinateControlJobByNameAndType(instance, name, PointTypeAll);
			list.AddRange(CoordinateControl.SearchCoordinateControlJobByNameAndType(instance, name, 0));
			return list;
		}

		/// <summary>
		/// Returns an empty list when no control job is set.
		/// </summary>
		public static List<SurveyCoordinate> SearchCoordinateControlJobByNameAndType(DataCenter instance, string name, int pointType)
		{
			List<SurveyCoordinate> result = new List<SurveyCoordinate>();
			if (instance.IsSettedControlJob)
			{
				result = CoordinateControl.SearchCoordinateByNameAndType(instance.ControlJobDBConnection, name, pointType, 0);
			}
			return result;
		}

		/// <summary>
		/// 355 is 256+64+32+2+1. Rows of those types are collected first, then rows of type 0, into
		/// a list that is never null.
		/// </summary>
		public static List<DbCoordinate> GetCoordinateListFromControlJob(DataCenter instance)
		{
			int pointType = 355;
			List<DbCoordinate> list = new List<DbCoordinate>();
			if (instance.IsSettedControlJob)
			{
				List<DbCoordinate> coordList = DbCoordinate.SearchDbByType(instance.ControlJobDBConnection, pointType);
				if (coordList != null)
				{
					list.AddRange(coordList);
				}
				coordList = DbCoordinate.SearchDbByType(instance.ControlJobDBConnection, 0);
				if (coordList != null)
				{
					list.AddRange(coordList);
				}
			}
			return list;
		}

		/// <summary>
		/// With pointType 0, the coordinate table is searched for untyped points only. Otherwise,
		/// when a horizontal ID is given, the element, intersection and intermediate tables for
		/// that alignment are searched per requested bit before the coordinate table is searched
		/// for the remaining bits.
		/// </summary>
		public static List<SurveyCoordinate> SearchCoordinateByNameAndType(DBConnection dbConnection, string name, int pointType, int horizontalID)
		{
			List<SurveyCoordinate> list = new List<SurveyCoordinate>();
			if (pointType == 0)
			{
				List<DbCoordinate> coordList = DbCoordinate.SearchDbByNameAndType(dbConnection, name, pointType);
				if (coordList != null)
				{
					list.AddRange(CoordinateControl.ConvertToSurveyCoordinate(coordList));
				}
			}
			else
			{
				if (horizontalID != 0)
				{
					if (CoordinateControl.CheckPointTypeT(pointType, PointType.ElementPoint))
					{
						List<DbElementPnt> elementPntList = DbElementPnt.SearchDbByName(dbConnection, horizontalID, name);
						if (elementPntList != null)
						{
							foreach (DbElementPnt elementPnt in elementPntList)
							{
								list.Add(CoordinateControl.ConvertToSurveyCoordinate(elementPnt));
							}
						}
					}
					if (CoordinateControl.CheckPointTypeT(pointType, PointType.IntersectionPoint))
					{
						List<DbPI> piList = DbPI.SearchDbByName(dbConnection, horizontalID, name);
						if (piList != null)
						{
							foreach (DbPI pi in piList)
							{
								list.Add(CoordinateControl.ConvertToSurveyCoordinate(pi));
							}
						}
					}
					if (CoordinateControl.CheckPointTypeT(pointType, PointType.Intermediate))
					{
						List<DbIntermediatePnt> intermediatePntList = DbIntermediatePnt.SearchDbByName(dbConnection, horizontalID, name);
						if (intermediatePntList != null)
						{
							foreach (DbIntermediatePnt intermediatePnt in intermediatePntList)
							{
								list.Add(CoordinateControl.ConvertToSurveyCoordinate(intermediatePnt));
							}
						}
					}
					// -29 is ~28, which clears bits 4, 8 and 16. For example, 383 becomes 355
					// before the coordinate table is searched; a request for bit 4 alone becomes
					// 0, so the coordinate table is skipped.
					pointType &= -29;
				}
				if (pointType > 0)
				{
					List<DbCoordinate> coordList = DbCoordinate.SearchDbByNameAndType(dbConnection, name, pointType);
					if (coordList != null)
					{
						list.AddRange(CoordinateControl.ConvertToSurveyCoordinate(coordList));
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Matches by name and by coordinate.Type, and returns the first row found. search is null
		/// when there is no match.
		/// </summary>
		public static bool CheckExistSameNameCoordinateByInput(DataCenter instance, SurveyCoordinate coordinate, out SurveyCoordinate search)
		{
			int type = coordinate.Type;
			List<DbCoordinate> list = DbCoordinate.SearchDbByNameAndType(instance.DBConnection, coordinate.PointName, type);
			if (list != null && list.Count > 0)
			{
				search = CoordinateControl.ConvertToSurveyCoordinate(list[0]);
				return true;
			}
			search = null;
			return false;
		}

		/// <summary>
		/// On a match, the found row is overwritten in memory with the input's values but not
		/// saved, so the caller can write it under the existing CoordID. The result is true
		/// whenever a row was found.
		/// </summary>
		internal static bool CheckExistSameNameCoordinateByInput(DataCenter instance, DbCoordinate coordinate, out DbCoordinate search)
		{
			int pointType = coordinate.PointType;
			List<DbCoordinate> list = DbCoordinate.SearchDbByNameAndType(instance.DBConnection, coordinate.PointCtrl.PointName, pointType);
			DbCoordinate dbCoordinate = Util.Find<DbCoordinate>(list, 0);
			if (dbCoordinate != null)
			{
				search = dbCoordinate;
				CoordinateControl.CopyToDbCoordinate(coordinate, search);
				return list.Count > 0;
			}
			search = null;
			return false;
		}

		/// <summary>
		/// When the source's PointID is 0, only the name and code are copied and the target keeps
		/// its own point record. Otherwise the target is given the same PointCtrl object as the
		/// source.
		/// </summary>
		private static void CopyToDbCoordinate(DbCoordinate fromCoord, DbCoordinate toCoord)
		{
			toCoord.CoordValue = new Coordinate((double)fromCoord.CoordValue.N, (double)fromCoord.CoordValue.E, (double)fromCoord.CoordValue.Z);
			toCoord.DataSource = fromCoord.DataSource;
			toCoord.Note = fromCoord.Note;
			if (fromCoord.PointCtrl.PointID == 0)
			{
				toCoord.PointCtrl.PointName = fromCoord.PointCtrl.PointName;
				toCoord.PointCtrl.FCode = fromCoord.PointCtrl.FCode;
			}
			else
			{
				toCoord.PointCtrl = fromCoord.PointCtrl;
			}
			toCoord.PointType = fromCoord.PointType;
		}

		/// <summary>
		/// True for N, E and Z all set, for N and E without Z, or for Z alone. For example, N and Z
		/// without E gives false, as does an empty coordinate.
		/// </summary>
		public static bool CheckCoordinate(Coordinate coord)
		{
			bool result = false;
			if (coord.N.HasValue)
			{
				if (coord.E.HasValue)
				{
					if (coord.Z.HasValue)
					{
						result = true;
					}
				}
			}
			if (coord.N.HasValue)
			{
				if (coord.E.HasValue)
				{
					if (!coord.Z.HasValue)
					{
						result = true;
					}
				}
			}
			if (!coord.N.HasValue)
			{
				if (!coord.E.HasValue)
				{
					if (coord.Z.HasValue)
					{
						result = true;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Same cases as CheckCoordinate, given as a dimension: 3 for N, E and Z, 2 for N and E
		/// only, 1 for Z only, and 0 for any other mix.
		/// </summary>
		public static int CheckCoordinateDimension(Coordinate coord)
		{
			int result = 0;
			if (coord.N.HasValue)
			{
				if (coord.E.HasValue)
				{
					if (coord.Z.HasValue)
					{
						result = 3;
					}
				}
			}
			if (coord.N.HasValue)
			{
				if (coord.E.HasValue)
				{
					if (!coord.Z.HasValue)
					{
						result = 2;
					}
				}
			}
			if (!coord.N.HasValue)
			{
				if (!coord.E.HasValue)
				{
					if (coord.Z.HasValue)
					{
						result = 1;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// True when any bit of pointType is set in coordinateType. For example, type 33 tested
		/// against mask 96 gives 32, which is true.
		/// </summary>
		public static bool CheckPointTypeT(int coordinateType, int pointType)
		{
			return (coordinateType & pointType) > 0;
		}

		public static bool CheckPointTypeT(DbCoordBase cd, int pointType)
		{
			return (cd.PointType & pointType) > 0;
		}

		public static SurveyCoordinate ConvertToSurveyCoordinate(DbCoordBase coord)
		{
			// The explicit (double) casts of the nullable N, E and Z throw
			// InvalidOperationException when any of them is missing. A missing RecDate becomes
			// DateTime.MinValue, which SetToDbCoordinate later treats as having no time.
			return new SurveyCoordinate((double)coord.CoordValue.N, (double)coord.CoordValue.E, (double)coord.CoordValue.Z)
			{
				Type = coord.PointType,
				PointName = coord.PointCtrl.PointName,
				PointCode = coord.PointCtrl.FCode,
				CoordID = coord.CoordID,
				DataSource = (SurveyCoordinate.DataSourceT)coord.DataSource,
				RecordedFunction = (SurveyCoordinate.RecordedFunctionT)coord.RecordedFunction,
				Note = coord.Note,
				TimeStamp = ((coord.RecDate != null) ? coord.RecDate.Value : DateTime.MinValue)
			};
		}

		internal static List<SurveyCoordinate> ConvertToSurveyCoordinate(List<DbCoordinate> dbList)
		{
			List<SurveyCoordinate> list = new List<SurveyCoordinate>();
			foreach (DbCoordinate current in dbList)
			{
				list.Add(CoordinateControl.ConvertToSurveyCoordinate(current));
			}
			return list;
		}

		public static DbCoordinate ConvertToSetDbCoordinate(SurveyCoordinate coord)
		{
			DbCoordinate dbCoordinate = new DbCoordinate();
			CoordinateControl.SetToDbCoordinate(coord, dbCoordinate);
			return dbCoordinate;
		}

		private static void SetToDbCoordinate(SurveyCoordinate coord, DbCoordinate dbCoord)
		{
			// Requires all three of N, E and Z, because the nullable casts throw when one is
			// missing. A TimeStamp of DateTime.MinValue means no time was set and is replaced with
			// the current UTC time.
			dbCoord.CoordValue = new Coordinate((double)coord.Coordinate.N, (double)coord.Coordinate.E, (double)coord.Coordinate.Z);
			dbCoord.PointType = coord.Type;
			dbCoord.PointCtrl.PointName = coord.PointName;
			dbCoord.PointCtrl.FCode = coord.PointCode;
			dbCoord.Note = coord.Note;
			dbCoord.DataSource = (DataSource)coord.DataSource;
			dbCoord.RecordedFunction = (RecordedFunction)coord.RecordedFunction;
			if (DateTime.MinValue != coord.TimeStamp)
			{
				dbCoord.RecDate = new DateTime?(coord.TimeStamp);
			}
			else
			{
				dbCoord.RecDate = new DateTime?(DateTime.UtcNow);
			}
		}

		/// <summary>
		/// Returns null when no row has that ID. Otherwise the stored row keeps its CoordID and
		/// takes every other field from coord.
		/// </summary>
		public static DbCoordinate ConvertToDbCoordinate(DataCenter instance, SurveyCoordinate coord, int id)
		{
			DbCoordinate dbCoordinate = DbCoordinate.SearchDB(instance.DBConnection, id);
			if (dbCoordinate != null)
			{
				CoordinateControl.SetToDbCoordinate(coord, dbCoordinate);
			}
			return dbCoordinate;
		}

		/// <summary>
		/// Reduces a bit mask to one type by fixed priority: 128, 256, 32, 64, 1, 2, 4, 16, 8, and
		/// otherwise 0. For example, 33 gives 32, and 8193 (1 plus 8192) gives 8193, the BASE_RTK
		/// kind. The 8192 bit is ignored with every other type.
		/// </summary>
		public static int ConvertPointType(int type)
		{
			if ((type & 128) > 0)
			{
				return 128;
			}
			if ((type & 256) > 0)
			{
				return 256;
			}
			if ((type & 32) > 0)
			{
				return 32;
			}
			if ((type & 64) > 0)
			{
				return 64;
			}
			if ((type & 1) > 0)
			{
				if ((type & 8192) > 0)
				{
					return 8193;
				}
				return 1;
			}
			else
			{
				if ((type & 2) > 0)
				{
					return 2;
				}
				if ((type & 4) > 0)
				{
					return 4;
				}
				if ((type & 16) > 0)
				{
					return 16;
				}
				if ((type & 8) > 0)
				{
					return 8;
				}
				return 0;
			}
		}

		/// <summary>
		/// A type that is already a single value is returned unchanged. Otherwise the bit for input
		/// is tried first, then the other indexes 0 to 7. For example, type 33 with input 1 gives
		/// 1, but with input 2 it gives 32. Bit 8 is not among the eight checks, so a type of 8
		/// combined only with bits outside those eight gives 0.
		/// </summary>
		public static int ConvertPointType(int type, int input)
		{
			if (CoordinateControl.IsSingleType(type))
			{
				return type;
			}
			int num = CoordinateControl.PointTypeT_ToIndex(input);
			int type2;
			if (num != -1)
			{
				type2 = CoordinateControl.CheckType(num, type);
				if (type2 != 0)
				{
					return type2;
				}
			}
			for (int i = 0; i < 8; i++)
			{
				if (i != num)
				{
					type2 = CoordinateControl.CheckType(i, type);
					if (type2 != 0)
					{
						return type2;
					}
				}
			}
			return 0;
		}

		private static bool IsSingleType(int type)
		{
			// 0 and 8 count as single types, as do each of the eight bits that CheckType tests.
			return type == 256 || type == 32 || type == 64 || type == 128 || type == 1 || type == 2 || type == 4 || type == 16 || type == 8 || type == 0;
		}

		/// <summary>
		/// The index order 256, 32, 64, 128, 1, 2, 4, 16 also sets the fallback order of the loop
		/// in ConvertPointType. An input outside these values gives -1, so no type is preferred.
		/// </summary>
		private static int PointTypeT_ToIndex(int input)
		{
			int result;
			switch (input)
			{
			case 256:
				result = 0;
				return result;
			case 32:
				result = 1;
				return result;
			case 64:
				result = 2;
				return result;
			case 128:
				result = 3;
				return result;
			case 1:
				result = 4;
				return result;
			case 2:
				result = 5;
				return result;
			case 4:
				result = 6;
				return result;
			case 16:
				result = 7;
				return result;
			}
			result = -1;
			return result;
		}

		private static int CheckType(int index, int type)
		{
			int result;
			switch (index)
			{
			case 0:
				result = CoordinateControl.CheckType_CalculatedPoint(type);
				break;
			case 1:
				result = CoordinateControl.CheckType_MeasurePoint(type);
				break;
			case 2:
				result = CoordinateControl.CheckType_StakeoutPoint(type);
				break;
			case 3:
				result = CoordinateControl.CheckType_InvisiblePoint(type);
				break;
			case 4:
				result = CoordinateControl.CheckType_ControlPoint(type);
				break;
			case 5:
				result = CoordinateControl.CheckType_BenchMarkPoint(type);
				break;
			case 6:
				result = CoordinateControl.CheckType_ElementPoint(type);
				break;
			case 7:
				result = CoordinateControl.CheckType_IntermediatePoint(type);
				break;
			default:
				result = 0;
				break;
			}
			return result;
		}

		private static int CheckType_CalculatedPoint(int type)
		{
			if ((type & 256) > 0)
			{
				return 256;
			}
			return 0;
		}

		private static int CheckType_MeasurePoint(int type)
		{
			if ((type & 32) > 0)
			{
				return 32;
			}
			return 0;
		}

		private static int CheckType_StakeoutPoint(int type)
		{
			if ((type & 64) > 0)
			{
				return 64;
			}
			return 0;
		}

		private static int CheckType_InvisiblePoint(int type)
		{
			if ((type & 128) > 0)
			{
				return 128;
			}
			return 0;
		}

		private static int CheckType_ControlPoint(int type)
		{
			int result;
			if ((type & 1) > 0)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		private static int CheckType_BenchMarkPoint(int type)
		{
			int result;
			if ((type & 2) > 0)
			{
				result = 2;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		private static int CheckType_ElementPoint(int type)
		{
			int result;
			if ((type & 4) > 0)
			{
				result = 4;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		private static int CheckType_IntermediatePoint(int type)
		{
			int result;
			if ((type & 16) > 0)
			{
				result = 16;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Uses the same field mapping and UTC fallback for a missing time as SetToDbCoordinate, on
		/// a new DbElementPnt that is not saved here.
		/// </summary>
		public static DbElementPnt ConvertToElementPnt(SurveyCoordinate coord)
		{
			DbElementPnt dbElementPnt = new DbElementPnt();
			dbElementPnt.CoordValue = new Coordinate((double)coord.Coordinate.N, (double)coord.Coordinate.E, (double)coord.Coordinate.Z);
			dbElementPnt.PointType = coord.Type;
			dbElementPnt.PointCtrl.PointName = coord.PointName;
			dbElementPnt.PointCtrl.FCode = coord.PointCode;
			dbElementPnt.Note = coord.Note;
			dbElementPnt.DataSource = (DataSource)coord.DataSource;
			dbElementPnt.RecordedFunction = (RecordedFunction)coord.RecordedFunction;
			if (DateTime.MinValue != coord.TimeStamp)
			{
				dbElementPnt.RecDate = new DateTime?(coord.TimeStamp);
			}
			else
			{
				dbElementPnt.RecDate = new DateTime?(DateTime.UtcNow);
			}
			return dbElementPnt;
		}

		/// <summary>
		/// Returns null when the ID is 0 or not found. A row that already has the element-point bit
		/// keeps its element record; when that record's horizontal ID differs, the record is given
		/// the new ID, added and listed. Any other row loses its Z value, has its type replaced by
		/// 4 alone, and is saved again wrapped as a new element point.
		/// </summary>
		private static DbElementPnt ConvertToElementPnt(DataCenter instance, int horizontalID, int SurveyCoordID)
		{
			DbElementPnt dbElementPnt = null;
			DbCoordinate dbCoordinate = null;
			if (SurveyCoordID != 0)
			{
				dbCoordinate = CoordinateControl.ConvertToDbCoordinateByID(instance, SurveyCoordID);
			}
			if (dbCoordinate != null)
			{
				if ((dbCoordinate.PointType & PointType.ElementPoint) > 0)
				{
					dbElementPnt = DbElementPnt.SearchDB(instance.DBConnection, SurveyCoordID);
					if (dbElementPnt.HorizontalID != horizontalID)
					{
						dbElementPnt.HorizontalID = horizontalID;
						dbElementPnt.AddToDB(instance.DBConnection);
						CoordinateControl.AddToGlobalList(instance, dbElementPnt);
					}
				}
				else
				{
					dbCoordinate.CoordValue = new Coordinate((double)dbCoordinate.CoordValue.N, (double)dbCoordinate.CoordValue.E);
					dbCoordinate.PointType = 4;
					dbCoordinate.AddToDB(instance.DBConnection);
					dbElementPnt = new DbElementPnt(dbCoordinate);
					dbElementPnt.HorizontalID = horizontalID;
					dbElementPnt.AddToDB(instance.DBConnection);
					CoordinateControl.AddToGlobalList(instance, dbElementPnt);
				}
			}
			return dbElementPnt;
		}

		private static DbCoordinate ConvertToDbCoordinateByID(DataCenter instance, int coordID)
		{
			DbCoordinate result;
			if (coordID != 0)
			{
				result = DbCoordinate.SearchDB(instance.DBConnection, coordID);
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// The routing is exclusive, checked in order. A hidden point goes to a list chosen by its
		/// recorded function, and any other function adds it nowhere; in both cases it returns
		/// before drawing. Type 256 goes to ListCC, and types with bit 32 or 64 go to ListSS. Type
		/// exactly 0 goes to ListUDF. For example, 288 lands in ListCC only, while a plain row of
		/// type 2 is drawn but listed nowhere.
		/// </summary>
		private static void AddToGlobalList(DataCenter instance, DbCoordinate coord)
		{
			if (CoordinateControl.CheckPointTypeT(coord, PointType.INVISIBLEPOINT))
			{
				switch (coord.RecordedFunction)
				{
				case RecordedFunction.FormControl:
					instance.CoordinateControlList.ListUVSS.Add(coord);
					break;
				case RecordedFunction.XSecCoordMeasure:
					instance.CoordinateControlList.ListXSec.Add(coord);
					break;
				case RecordedFunction.XRadialMeasure:
					instance.CoordinateControlList.ListXSecRoad.Add(coord);
					break;
				}
				return;
			}
			else if (CoordinateControl.CheckPointTypeT(coord, PointType.CalculatedPoint))
			{
				instance.CoordinateControlList.ListCC.Add(coord);
			}
			else if (CoordinateControl.CheckPointTypeT(coord, 96))
			{
				instance.CoordinateControlList.ListSS.Add(coord);
			}
			else if (coord.PointType == 0)
			{
				instance.CoordinateControlList.ListUDF.Add(coord);
			}
			instance.CoordinateControlList.DrawCoordinate(coord);
		}

		private static void AddToGlobalList(DataCenter instance, DbControlPoint coord)
		{
			instance.CoordinateControlList.ListCP.Add(coord);
			instance.CoordinateControlList.DrawCoordinate(coord);
		}

		private static void AddToGlobalList(DataCenter instance, DbBenchMark coord)
		{
			instance.CoordinateControlList.ListBM.Add(coord);
			instance.CoordinateControlList.DrawCoordinate(coord);
		}

		public static void AddToGlobalList(DataCenter instance, DbElementPnt coord)
		{
			instance.CoordinateControlList.ListEM.Add(coord);
			instance.CoordinateControlList.DrawCoordinate(coord);
		}

		private static void AddToGlobalList(DataCenter instance, DbIntermediatePnt coord)
		{
			instance.CoordinateControlList.ListMid.Add(coord);
			instance.CoordinateControlList.DrawCoordinate(coord);
		}

		/// <summary>
		/// Does nothing when the list or the item is null. The first cached entry with the same
		/// source CoordID is replaced by a new wrapper appended at the end.
		/// </summary>
		public static void AddToGlobalSOList(DataCenter instance, DbSoCoordItemInfo dbcdSoInfo)
		{
			List<CoordSOInfo> listCoordSO = instance.CoordinateControlList.ListCoordSO;
			if (listCoordSO != null && dbcdSoInfo != null)
			{
				CoordSOInfo coordSOInfo = listCoordSO.Where((CoordSOInfo x) => x.CoordID == dbcdSoInfo.CoordID).FirstOrDefault<CoordSOInfo>();
				if (coordSOInfo != null)
				{
					listCoordSO.Remove(coordSOInfo);
				}
				listCoordSO.Add(new CoordSOInfo(dbcdSoInfo));
			}
		}

		/// <summary>
		/// An ID with no stored row leaves the lists unchanged.
		/// </summary>
		public static void RemoveFromGlobalList(DataCenter instance, int coordID)
		{
			DbCoordinate dbCoordinate = DbCoordinate.SearchDB(instance.DBConnection, coordID);
			if (dbCoordinate != null)
			{
				CoordinateControl.RemoveFromGlobalList(instance, dbCoordinate);
			}
		}

		/// <summary>
		/// Lists are matched by CoordID, and only the first match in each list is removed. ListCC,
		/// the mask-1632 group and ListUDF exclude one another. 1632 is 32+64+512+1024, and that
		/// group clears ListSS and all three hidden-point lists. The control, benchmark, element
		/// and intermediate checks each run independently afterwards.
		/// </summary>
		public static void RemoveFromGlobalList(DataCenter instance, DbCoordBase coord)
		{
			if (CoordinateControl.CheckPointTypeT(coord, PointType.CalculatedPoint))
			{
				int index = instance.CoordinateControlList.ListCC.FindIndex((DbCoordinate cd) => cd.CoordID == coord.CoordID);
				if (index >= 0)
				{
					instance.CoordinateControlList.ListCC.RemoveAt(index);
				}
			}
			else if (CoordinateControl.CheckPointTypeT(coord, 1632))
			{
				int index = instance.CoordinateControlList.ListSS.FindIndex((DbCoordinate cd) => cd.CoordID == coord.CoordID);
				if (index >= 0)
				{
					instance.CoordinateControlList.ListSS.RemoveAt(index);
				}
				index = instance.CoordinateControlList.ListUVSS.FindIndex((DbCoordinate cd) => cd.CoordID == coord.CoordID);
				if (index >= 0)
				{
					instance.CoordinateControlList.ListUVSS.RemoveAt(index);
				}
				index = instance.CoordinateControlList.ListXSec.FindIndex((DbCoordinate cd) => cd.CoordID == coord.CoordID);
				if (index >= 0)
				{
					instance.CoordinateControlList.ListXSec.RemoveAt(index);
				}
				index = instance.CoordinateControlList.ListXSecRoad.FindIndex((DbCoordinate cd) => cd.CoordID == coord.CoordID);
				if (index >= 0)
				{
					instance.CoordinateControlList.ListXSecRoad.RemoveAt(index);
				}
			}
			else if (coord.PointType == 0)
			{
				int index = instance.CoordinateControlList.ListUDF.FindIndex((DbCoordinate cd) => cd.CoordID == coord.CoordID);
				if (index >= 0)
				{
					instance.CoordinateControlList.ListUDF.RemoveAt(index);
				}
			}
			if (CoordinateControl.CheckPointTypeT(coord, PointType.ControlPoint))
			{
				int index = instance.CoordinateControlList.ListCP.FindIndex((DbControlPoint cd) => cd.CoordID == coord.CoordID);
				if (index >= 0)
				{
					instance.CoordinateControlList.ListCP.RemoveAt(index);
				}
			}
			if (CoordinateControl.CheckPointTypeT(coord, PointType.BenchMarkPoint))
			{
				int index = instance.CoordinateControlList.ListBM.FindIndex((DbBenchMark cd) => cd.CoordID == coord.CoordID);
				if (index >= 0)
				{
					instance.CoordinateControlList.ListBM.RemoveAt(index);
				}
			}
			if (CoordinateControl.CheckPointTypeT(coord, PointType.ElementPoint))
			{
				int index = instance.CoordinateControlList.ListEM.FindIndex((DbElementPnt cd) => cd.CoordID == coord.CoordID);
				if (index >= 0)
				{
					instance.CoordinateControlList.ListEM.RemoveAt(index);
				}
			}
			if (CoordinateControl.CheckPointTypeT(coord, PointType.Intermediate))
			{
				int index = instance.CoordinateControlList.ListMid.FindIndex((DbIntermediatePnt cd) => cd.CoordID == coord.CoordID);
				if (index >= 0)
				{
					instance.CoordinateControlList.ListMid.RemoveAt(index);
				}
			}
			List<ObveDex.Mobile.Cad.CadEntity> cadEntities = instance.CoordinateControlList.CadEntities;
			// The loop runs backwards so that RemoveAt does not shift entries not yet visited.
			// Only type-0 CAD entities whose DataHandle equals the CoordID are deleted from the
			// drawing and from the list.
			for (int i = cadEntities.Count; i > 0; i--)
			{
				int index = i - 1;
				if (0 <= index && index < cadEntities.Count && cadEntities[index].Type == 0 && cadEntities[index].DataHandle == coord.CoordID)
				{
					instance.CoordinateControlList.DeleteCoordinate(cadEntities[index]);
					cadEntities.RemoveAt(index);
				}
			}
		}

		/// <summary>
		/// The remove must come first. Otherwise AddToGlobalList would leave a second entry beside
		/// the old one.
		/// </summary>
		internal static void UpdateGlobalList(DataCenter instance, DbCoordinate coord)
		{
			CoordinateControl.RemoveFromGlobalList(instance, coord);
			CoordinateControl.AddToGlobalList(instance, coord);
		}
	}
}
