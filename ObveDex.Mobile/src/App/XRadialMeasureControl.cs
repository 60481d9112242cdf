/*
 * Static helpers that store, read and remove radial measure records: a set of points tied to the
 * current alignment, the points in a set, and the poles under each point, each wrapped in an
 * app-side object that holds its Db record. Adding a point or pole writes a coordinate first, then
 * its point name and TS or GNSS raw data, then the record carrying that raw ID, all under one
 * DBConnection transaction. Deletes cascade from set to points to poles, and also remove the
 * linked raw data and coordinates. A coordinate is dropped from the global list before its row is
 * deleted. On failure each transaction rolls back; a DCException is rethrown as is, and any other
 * exception becomes a DCException with an IDType for the operation.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// Summary description for XRadialMeasureControl.
	/// </summary>
	public class XRadialMeasureControl
	{
		/// <summary>
		/// Add XRadialMeasurePnt to DataBase
		/// </summary>
		/// <param name="instance"></param>
		public static void AddToDBXRadialMeasurePnts(DataCenter instance, XRadialMeasurePnts xmeasurePnts)
		{
			// Stamped before AddToDB so the stored set row belongs to whichever alignment is
			// current in the DataCenter.
			xmeasurePnts.DbXRadialMeasurePnts.AlignmentID = instance.Horizontal.HorizontalID;
			xmeasurePnts.DbXRadialMeasurePnts.AddToDB(instance.DBConnection);
		}

		/// <summary>
		/// Update XRadialMeasurePnt on DataBase
		/// </summary>
		/// <param name="instance"></param>
		public static void UpdateToDB(DataCenter instance, XRadialMeasurePnts xmeasurePnts)
		{
			// The alignment ID is stamped again on every update, so updating a set while another
			// alignment is current stores that alignment's ID.
			xmeasurePnts.DbXRadialMeasurePnts.AlignmentID = instance.Horizontal.HorizontalID;
			xmeasurePnts.DbXRadialMeasurePnts.UpdateToDB(instance.DBConnection);
		}

		/// <summary>
		/// Delete XRadialMeasurePnts and XRadialMeasurePnt and XRadialMeasurePole which related XRadialMeasurePnts from DataBase
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="id">XRadialMeasurePntsID</param>
		public static void DeleteFromDBXRadialMeasurePnts(DataCenter instance, int id)
		{
			//DataBaseから基準のXRadialMeasurePntの全てを消す
			List<DbXRadialMeasurePnt> xRadMsrPntList = DbXRadialMeasurePnt.GetXRadialMeasurePntListFromDB(instance.DBConnection, id);
			// A null list means the set has no points, so the method goes straight to removing the
			// set row.
			if(xRadMsrPntList !=null) {
				// Each point goes through DeleteFromDBXRadialMeasurePnt, which opens its own
				// transaction, so points already removed stay removed if a later point or the set
				// delete fails.
				foreach(DbXRadialMeasurePnt xRadMsrPnt in xRadMsrPntList)
				{
					//XRadialMeasurePntを消す
					DeleteFromDBXRadialMeasurePnt(instance, xRadMsrPnt.XRadialMeasurePntID);
				}
			}

			//Db上のXRadialMeasurePntsを消す
			DbXRadialMeasurePnts.DeleteRelatedDataFromDB(instance.DBConnection, id, false); //XRadialMeasurePoleを消したので外部キーの関係から消しただけ
		}

		/// <summary>
		/// Search DataBase
		/// </summary>
		/// <param name="instance"></param>
		public static XRadialMeasurePnts SearchDBXRadialMeasurePnts(DataCenter instance, int id)
		{
			// A search miss gives null, because ConvertToDc passes null through.
			return ConvertToDc(DbXRadialMeasurePnts.SearchDB(instance.DBConnection, id));
		}

		/// <summary>
		/// Convert Db -> Dc
		/// </summary>
		/// <param name="db">Input</param>
		/// <returns></returns>
		private static XRadialMeasurePnts ConvertToDc(DbXRadialMeasurePnts db)
		{
			// Null in gives null out, so callers test the result instead of catching an exception.
			if (db == null)
			{
				return null;
			}

			// The wrapper only holds the Db record; no fields are copied out of it.
			XRadialMeasurePnts values = new XRadialMeasurePnts();
			values.DbXRadialMeasurePnts = db;
			return values;
		}

		/// <summary>
		/// Get XRadialMeasurePnt List From Database
		/// </summary>
		/// <param name="instance">DataCenter Instance</param>
		/// <returns></returns>
		public static List<XRadialMeasurePnts> GetXRadialMeasurePntsListFromDB(DataCenter instance)
		{
			// Only sets whose alignment ID matches the current HorizontalID are returned.
			List<DbXRadialMeasurePnts> DbXRadialMeasurePntsList = DbXRadialMeasurePnts.GetXRadialMeasurePntsListFromDB(instance.DBConnection, instance.Horizontal.HorizontalID);
			List<XRadialMeasurePnts> xRadialMeasurePntsList = new List<XRadialMeasurePnts>();
			// A null result from the lookup yields an empty list rather than null.
			if (DbXRadialMeasurePntsList != null)
			{
				foreach (DbXRadialMeasurePnts DbXRadialMeasurePnts in DbXRadialMeasurePntsList)
				{
					xRadialMeasurePntsList.Add(ConvertToDc(DbXRadialMeasurePnts));
				}
			}
			return xRadialMeasurePntsList;
		}

		/// <summary>
		/// Get XRadialMeasurePnt List From Database
		/// </summary>
		/// <param name="instance">DataCenter Instance</param>
		/// <param name="startCumulativeDist">Longitudinal distance of start point</param>
		/// <param name="endCumulativeDist">Longitudinal distance of end point</param>
		/// <returns></returns>
		public static List<XRadialMeasurePnts> GetXRadialMeasurePntsListFromDB(DataCenter instance, Distance startCumulativeDist, Distance endCumulativeDist)
		{
			// The range query narrows the current alignment's sets to those between the two
			// cumulative distances.
			List<DbXRadialMeasurePnts> DbXRadialMeasurePntsList = DbXRadialMeasurePnts.GetXRadialMeasurePntsListFromDB(instance.DBConnection, instance.Horizontal.HorizontalID, startCumulativeDist, endCumulativeDist);
			List<XRadialMeasurePnts> xRadialMeasurePntsList = new List<XRadialMeasurePnts>();
			// Unlike the overload above, this loop has no null check, so it relies on the range
			// query returning a list.
			foreach (DbXRadialMeasurePnts DbXRadialMeasurePnts in DbXRadialMeasurePntsList)
			{
				xRadialMeasurePntsList.Add(ConvertToDc(DbXRadialMeasurePnts));
			}
			return xRadialMeasurePntsList;
		}

		/// <summary>
		/// Add XRadialMeasurePnt to DataBase
		/// </summary>
		/// <param name="instance"></param>
		public static void AddToDBXRadialMeasurePnt(DataCenter instance, Station station, XRadialMeasurePnt xmeasurePnt, SurveyCoordinate coordinate, BaseRawData rawData)
		{
			// The raw data type decides the path: TS data is stored as TS raw data, GNSS data as
			// GNSS raw data. Raw data of any other type adds nothing and raises no error.
			if (rawData is TSRawData)
			{
				AddToDBXRadialMeasurePntTS(instance, station, xmeasurePnt, coordinate, (TSRawData)rawData);
			}

			if (rawData is GNSSRawData)
			{
				AddToDBXRadialMeasurePntGNSS(instance, station, xmeasurePnt, coordinate, (GNSSRawData)rawData);
			}
		}

		/// <summary>
		/// Add XRadialMeasurePnt to DataBase (Measurement TS)
		/// </summary>
		/// <param name="instance"></param>
		private static void AddToDBXRadialMeasurePntTS(DataCenter instance, Station station, XRadialMeasurePnt xmeasurePnt, SurveyCoordinate coordinate, TSRawData rawData)
		{
			// Coordinate, point name, raw data and point row are written in one transaction, so a
			// failure at any step leaves none of them in the database.
			try
			{
				instance.DBConnection.BeginTransaction();

				//CoordinateをDBへ追加
				coordinate.Type = (SurveyCoordinate.PointType.XRadialMsrPoint | SurveyCoordinate.PointType.InvisiblePoint);
				// The point is flagged as a radial measure point that is also invisible, recorded
				// by the radial measure function and sourced from a TS measurement.
				coordinate.RecordedFunction = SurveyCoordinate.RecordedFunctionT.XRadialMeasure;
				coordinate.DataSource = SurveyCoordinate.DataSourceT.Measure;
				// The lines after this read coordinate.CoordID back, so this call must run before
				// the raw data is linked.
				CoordinateControl.AddToDB_Coordinate(instance, coordinate);

				// The coordinate row is read back to get the PointID of the point name created
				// with it; if it has no point control, rawData keeps the PointID it arrived with.
				DbCoordinate dbCoordinate = DbCoordinate.SearchDB(instance.DBConnection, coordinate.CoordID);
				//追加したPointNameを取得しRawDataへ格納
				rawData.StationID = station.StationID;
				rawData.CoordID = coordinate.CoordID;
				if (dbCoordinate != null && dbCoordinate.PointCtrl != null)
				{
					rawData.PointID = dbCoordinate.PointCtrl.PointID;
				}
				// The point name is written before the TS raw data, and rawData.RawID is read from
				// the raw data only after AddToDB_TSRawData has run.
				RawDataControl.AddToDB_PointName(instance, rawData);
				//RawDataをDBへ追加
				RawDataControl.AddToDB_TSRawData(instance, station, rawData);

				// Exactly one raw link is set: a TS point holds TSRawID and GPSRawID stays null,
				// which the delete and update paths use to pick the TS branch.
				xmeasurePnt.DbXRadialMeasurePnt.TSRawID = rawData.RawID;
				xmeasurePnt.DbXRadialMeasurePnt.GPSRawID = null;
				//XRadialMeasurePntをDBへ追加
				xmeasurePnt.DbXRadialMeasurePnt.AddToDB(instance.DBConnection);

				// Commits only after the point row exists, so the new coordinate and raw data
				// never stay behind without a point.
				instance.DBConnection.CommitTransaction();
			}
			catch (DCException exception)
			{
				// DCException keeps its own IDType after rollback; any other exception is replaced
				// by ErrorAddToDB below.
				instance.DBConnection.RollBackTransaction();
				throw exception;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorAddToDB);
			}
		}

		/// <summary>
		/// Add XRadialMeasurePnt to DataBase (GNSS)
		/// </summary>
		/// <param name="instance"></param>
		private static void AddToDBXRadialMeasurePntGNSS(DataCenter instance, Station station, XRadialMeasurePnt xmeasurePnt, SurveyCoordinate coordinate, GNSSRawData rawData)
		{
			try
			{
				instance.DBConnection.BeginTransaction();

				//CoordinateをDBへ追加
				coordinate.Type = (SurveyCoordinate.PointType.XRadialMsrPoint | SurveyCoordinate.PointType.InvisiblePoint);
				coordinate.RecordedFunction = SurveyCoordinate.RecordedFunctionT.XRadialMeasure;
				// Same steps as the TS path, but the coordinate is marked with a GNSS data source.
				coordinate.DataSource = SurveyCoordinate.DataSourceT.Gnss;
				CoordinateControl.AddToDB_Coordinate(instance, coordinate);

				DbCoordinate dbCoordinate = DbCoordinate.SearchDB(instance.DBConnection, coordinate.CoordID);
				//追加したPointNameを取得しGPSRawDataへ格納
				if (dbCoordinate != null && dbCoordinate.PointCtrl != null)
				{
					rawData.PointID = dbCoordinate.PointCtrl.PointID;
				}
				rawData.StationID = station.StationID;
				rawData.CoordID = coordinate.CoordID;
				// Both calls take rawData by ref, so RawID at the link step is read from whatever
				// object the calls leave in rawData.
				RawDataControl.AddToDB_PointName(instance, ref rawData);
				//RawDataをDBへ追加
				RawDataControl.AddToDB_GNSSRawData(instance, ref rawData);

				// GNSS points keep TSRawID null and link through GPSRawID only.
				xmeasurePnt.DbXRadialMeasurePnt.TSRawID        = null;
				xmeasurePnt.DbXRadialMeasurePnt.GPSRawID = rawData.RawID;
				//XRadialMeasurePntをDBへ追加
				xmeasurePnt.DbXRadialMeasurePnt.AddToDB(instance.DBConnection);

				instance.DBConnection.CommitTransaction();
			}
			catch (DCException exception)
			{
				instance.DBConnection.RollBackTransaction();
				throw exception;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorAddToDB);
			}
		}

		/// <summary>
		/// Update XRadialMeasurePnt on DataBase
		/// </summary>
		/// <param name="instance"></param>
		public static void UpdateToDBXRadialMeasurePnt(DataCenter instance, XRadialMeasurePnt xmeasurePnt)
		{
			// Writes the record as it stands; unlike the set update, no alignment ID is stamped
			// here.
			xmeasurePnt.DbXRadialMeasurePnt.UpdateToDB(instance.DBConnection);
		}
        public static bool UpdateToDB_XRadialMeasurePnt(DataCenter instance, int id, string pointName, Distance ht, string code, string note)
        {
            // Returns true if any of point name or code, height, TS raw data or note was written.
            // Only a TS-linked point can change the first three; for a GNSS point only the note
            // can change.
            bool isUpdated = false;

            DbXRadialMeasurePnt dbXradMsrPnt = DbXRadialMeasurePnt.SearchDB(instance.DBConnection, id);
            if (dbXradMsrPnt != null)
            {
                if (dbXradMsrPnt.TSRawID != null)
                {
                    // The TS raw row is found through the point's TSRawID and then passed to each
                    // of the rewrite steps below.
                    DbTSRawData tsRawData = DbTSRawData.SearchDB(instance.DBConnection, dbXradMsrPnt.TSRawID.Value);
                    //PointName&PointCodeの書き換え
                    if (XSecCoordMeasureControl.UpdateToDB_PointName(instance, tsRawData, pointName, code))
                    {
                        isUpdated = true;
                    }
                    //HeightAboveSeaLevelの書き換え
                    if (tsRawData != null && RoundCalc.Compare(tsRawData.Ht, ht) != 0)
                    {
                        // Runs only when the new ht differs from the stored Ht by
                        // RoundCalc.Compare. It runs before the TS raw data rewrite, so the delta
                        // is taken against the stored Ht.
                        if (UpdateToDB_Height(instance.DBConnection, ref dbXradMsrPnt, tsRawData, ht))
                        {
                            isUpdated = true;
                        }
                    }
                    //TSRawDataの書き換え
                    if (XSecCoordMeasureControl.UpdateToDB_TSRawData(instance, tsRawData, ht))
                    {
                        isUpdated = true;
                    }
                }
            }
            //Noteの書き換え
            if (dbXradMsrPnt != null && dbXradMsrPnt.Note != note)
            {
                // The note is compared with string inequality, so null and empty count as
                // different and cause a write. Writing here also saves any height set on the same
                // object above.
                dbXradMsrPnt.Note = note;
                dbXradMsrPnt.UpdateToDB(instance.DBConnection);
                isUpdated = true;
            }

            return isUpdated;
        }

        /// <summary>
        /// Shifts the point's Height by the change in Ht. Example: stored Ht 1.500, new ht 1.800,
        /// so dht = 0.300. With a coordinate whose Z is 100.000, Height becomes 99.700.
        /// </summary>
        private static bool UpdateToDB_Height(DBConnection dbConnection, ref DbXRadialMeasurePnt xradMsrPnt, DbTSRawData tsRawData, Distance ht)
        {
            // Returns false on any null argument, so the caller does not count a height change.
            if (dbConnection == null || xradMsrPnt == null || tsRawData == null)
            {
                return false;
            }

            // Starts empty; both branches that use dht overwrite it before use.
            Distance dht = Distance.DataEmpty;
            if (tsRawData.CoordID != null)
            {
                //海抜の書き換え（CoordIDが設定されていた場合は、設計解析値 の座標高の書き換え）
                DbCoordinate coord = DbCoordinate.SearchDB(dbConnection, tsRawData.CoordID.Value);
                // When the linked coordinate has no Z, Height is left unchanged and false is
                // returned.
                if (coord.CoordValue.Z != null)
                {
                    dht =  ht - tsRawData.Ht; 
                    // With a coordinate, Height is rebuilt from its Z rather than the current
                    // Height, so edits do not add up. Example: Z 100.000 minus dht 0.300 gives
                    // 99.700 each time the change is 0.300.
                    xradMsrPnt.Height = (double)(coord.CoordValue.Z - dht);
                    xradMsrPnt.UpdateToDB(dbConnection);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                dht = ht - tsRawData.Ht; 
                // With no coordinate, the current Height itself is shifted. Example: Height 50.000
                // and dht 0.300 give 49.700, and the same change applied again gives 49.400.
                xradMsrPnt.Height = (double)((Distance)xradMsrPnt.Height - dht);
                xradMsrPnt.UpdateToDB(dbConnection);
                return true;
            }
        }

        
        /// <summary>
		/// Search DataBase
		/// </summary>
		/// <param name="instance"></param>
		public static XRadialMeasurePnt SearchDBXRadialMeasurePnt(DataCenter instance, int id)
		{
			// Null when no point has this ID.
			return ConvertToDc(DbXRadialMeasurePnt.SearchDB(instance.DBConnection, id));
		}

		/// <summary>
		/// Convert Db -> Dc
		/// </summary>
		/// <param name="db">Input</param>
		/// <returns></returns>
		private static XRadialMeasurePnt ConvertToDc(DbXRadialMeasurePnt db)
		{
			if (db == null)
			{
				return null;
			}

			XRadialMeasurePnt values = new XRadialMeasurePnt();
			values.DbXRadialMeasurePnt = db;
			return values;
		}

		/// <summary>
		/// Delete XRadialMeasurePnt and XRadialMeasurePole from DataBase
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="xsecCdMsrPntID">XRadialMeasurePntID</param>
		public static void DeleteFromDBXRadialMeasurePnt(DataCenter instance, int xsecCdMsrPntID)
		{
			// Steps run in this order: poles, then the point row, then the point's raw data and
			// coordinate. Each pole delete opens its own transaction while this one is still open.
			try
			{
				instance.DBConnection.BeginTransaction();

				//DataBaseから基準のXRadialMeasurePntを消す
				DbXRadialMeasurePnt xRadMsrPnt = DbXRadialMeasurePnt.SearchDB(instance.DBConnection, xsecCdMsrPntID);
				//DataBaseから基準のXMeasurePntに対応するXRadialMeasurePoleを消す
				List<DbXRadialMeasurePole> xRadMsrPoleList = DbXRadialMeasurePole.GetXRadialMeasurePoleListFromDB(instance.DBConnection, xRadMsrPnt.XRadialMeasurePntID);
				// A null pole list means the point has no poles to remove.
				if (xRadMsrPoleList != null)
				{
					foreach (DbXRadialMeasurePole xRadMsrPole in xRadMsrPoleList)
					{
						//XRadialMeasurePoleを消す
						DeleteFromDBXRadialMeasurePole(instance, xRadMsrPole.XRadialMeasurePoleID);
						//CoordinateとRawdataも消す
						//DBからXRadialMeasurePntの削除をするとトリガーでXRadialMeasurePoleの削除は行われるが座標と観測データの削除は行われない
					}
				}
				//基準のXRadialMeasurePntを消す
				xRadMsrPnt.DeleteFromDB(instance.DBConnection);

				//Station観測点TS観測値は切片のTS観測値なので、切片自体が残っていれば、唯一の観測値として残し続けておかなければならない。
				int? tsRawID = xRadMsrPnt.TSRawID;
				// TSRawID is checked before GPSRawID, so a point holding both takes only the TS
				// branch.
				if(tsRawID != null)
				{
					//アラインメント上の観測点なので、通常観測点のTSsWawDataは削除しない
					DbTSRawData tsRawData = DbTSRawData.SearchDB(instance.DBConnection, tsRawID.Value);

					// The coordinate is removed from the global in-memory list before its row is
					// deleted, so the list never points to a deleted row.
					int? coordID = tsRawData.CoordID;
					if (coordID != null)
					{
						//Remove Related Coordinate From Global Coordinates List
						CoordinateControl.RemoveFromGlobalList(instance, coordID.Value);

						//Alignment上の観測点のTSRawDataはRemoveしても通常の観測点は問題ない
						DbCoordinate.DeleteFromDB(instance.DBConnection, coordID.Value);
					}
					
					// The flag passed to DeleteFromDB depends only on whether the raw data belongs
					// to the current station.
					if (tsRawData.StationID == instance.CurrentStation.StationID)
					{
						//Is Interpoated Data
						tsRawData.DeleteFromDB(instance.DBConnection, false);
					}
					else
					{
						//Is Error Occured
						tsRawData.DeleteFromDB(instance.DBConnection, true);
					}
				}
				else if (xRadMsrPnt.GPSRawID != null)
				{
					// In the GNSS branch the raw row is deleted before the coordinate; the TS
					// branch above deletes the coordinate first.
					DbGPSRawData gpsRawData = DbGPSRawData.SearchDB(instance.DBConnection, xRadMsrPnt.GPSRawID.Value);

					//Db上でGPSRawDataを削除
					gpsRawData.DeleteFromDB(instance.DBConnection);

					//Db上でCoordinateを削除
					int? coordID = gpsRawData.CoordID;
					if (coordID != null)
					{
						//Remove Related Coordinate From Global Coordinates List
						CoordinateControl.RemoveFromGlobalList(instance, coordID.Value);

						DbCoordinate.DeleteFromDB(instance.DBConnection, coordID.Value);
					}
				}

				// Commits only after the point, its poles, its raw data and its coordinate have
				// all been handled.
				instance.DBConnection.CommitTransaction();
			}
			catch (DCException exception)
			{
				instance.DBConnection.RollBackTransaction();
				throw exception;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				// Any non-DCException failure is reported as ErrorDeleteToDB after rollback.
				throw new DCException(DCException.IDType.ErrorDeleteToDB);
			}
		}

		/// <summary>
		/// Overwrite XRadialMeasurePnt to DataBase
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="xmeasurePnt">Previous acquired data</param>
		/// <param name="coordinate"></param>
		/// <param name="tsRawData"></param>
		public static void OverwriteToDB_XRadialMeasurePnt(DataCenter instance, XRadialMeasurePnt xmeasurePnt, SurveyCoordinate coordinate, TSRawData tsRawData)
		{
			try
			{
				// The point row, its TS raw data and its coordinate are rewritten together; the
				// point row is written first.
				instance.DBConnection.BeginTransaction();

				//Update XRadialMeasurePnt
				xmeasurePnt.DbXRadialMeasurePnt.UpdateToDB(instance.DBConnection);

				//Update RawData
				DbTSRawData dbTSRawData = DbTSRawData.SearchDB(instance.DBConnection, (int)xmeasurePnt.TSRawID);

				// A missing raw row throws ErrorUpdateToDB. The first catch below rolls back and
				// rethrows it, so the point row update is undone too.
				if (dbTSRawData == null)
				{
					throw new DCException(DCException.IDType.ErrorUpdateToDB);
				}

				// The new raw data keeps the stored CoordID and PointID, so it stays linked to the
				// same coordinate and point name when ConvertDcToDb copies it onto the stored row.
				// If CoordID is null, .Value throws, and the catch turns that into
				// ErrorUpdateToDB.
				tsRawData.CoordID = dbTSRawData.CoordID.Value;
				tsRawData.PointID = dbTSRawData.PointID;
				RawDataControl.ConvertDcToDb(tsRawData, dbTSRawData);
				dbTSRawData.UpdateToDB(instance.DBConnection);

				//Update Coordinate
				CoordinateControl.UpdateToDB_Coordinate(instance, coordinate);

				instance.DBConnection.CommitTransaction();
			}
			catch (DCException exception)
			{
				instance.DBConnection.RollBackTransaction();
				throw exception;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorUpdateToDB);
			}
		}

		/// <summary>
		/// Get TSRawData
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="id">XRadialMeasurePntID</param>
		/// <param name="note"></param>
		/// <returns></returns>
		public static TSRawData GetRawData(DataCenter instance, int id, out string note)
		{
			// The point's note comes back through the out parameter. GetDbTSRawData reads TSRawID
			// straight from the found point, so id must name a point measured by TS.
			DbXRadialMeasurePnt DbxRadialMsr = GetDbXRadialMeasurePnt(instance, id, out note);
			DbTSRawData dbTSRawData = GetDbTSRawData(instance, DbxRadialMsr);

			//Db->Dc
			TSRawData tsRawData = RawDataControl.ConvertToDc(instance, dbTSRawData);

			// The point code is taken from the point name row's FCode; if that row is missing,
			// PointCode keeps whatever ConvertToDc set.
			DbPointNameControl dbPointName = DbPointNameControl.SearchDB(instance.DBConnection, dbTSRawData.PointID);
			if (dbPointName != null)
			{
				tsRawData.PointCode = dbPointName.FCode;
			}

			return tsRawData;
		}

		/// <summary>
		/// Get DbXRadialMeasurePnt
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="id">XRadialMeasurePntID</param>
		/// <param name="note"></param>
		/// <returns></returns>
		private static DbXRadialMeasurePnt GetDbXRadialMeasurePnt(DataCenter instance, int id, out string note)
		{
			DbXRadialMeasurePnt dbXRadMsr = DbXRadialMeasurePnt.SearchDB(instance.DBConnection, id);
			if (dbXRadMsr == null)
			{
				// When no point is found, the note is empty, never null.
				note = string.Empty;
				return null;
			}
			note = dbXRadMsr.Note;
			return dbXRadMsr;
		}

		/// <summary>
		/// Get DbTSRawData from DbXRadialMeasurePnt
		/// </summary>
		/// <returns></returns>
		private static DbTSRawData GetDbTSRawData(DataCenter instance, DbXRadialMeasurePnt xRadialMsrPnt)
		{
			// The nullable TSRawID is cast to int, so a point with no TS link cannot be used here.
			return DbTSRawData.SearchDB(instance.DBConnection, (int)xRadialMsrPnt.TSRawID);
		}

		/// <summary>
		/// 新規モード、及び測距線が作られていない時は空のリスト取得
		/// </summary>
		/// <param name="instance"></param>
		/// <returns></returns>
		public static List<XRadialMeasurePnt> GetXRadialMeasurePntListFromDB(DataCenter instance, int xRadialMeasurePntsID)
		{
			// The result can be null, since ConvertToListDc passes a null DB list through.
			return ConvertToListDc(DbXRadialMeasurePnt.GetXRadialMeasurePntListFromDB(instance.DBConnection, xRadialMeasurePntsID));
		}

		/// <summary>
		/// Convert DbList -> DcList
		/// </summary>
		/// <param name="db">Input</param>
		/// <returns></returns>
		private static List<XRadialMeasurePnt> ConvertToListDc(List<DbXRadialMeasurePnt> dbList)
		{
			List<XRadialMeasurePnt> DcList = null;
			// Null in gives null out, unlike the set list method above, which returns an empty
			// list.
			if (dbList != null)
			{
				DcList = new List<XRadialMeasurePnt>();
				foreach (DbXRadialMeasurePnt db in dbList)
				{
					DcList.Add(ConvertToDc(db));
				}
			}

			return DcList;
		}

		/// <summary>
		/// 全アラインメント基準中心線のXRadialMeasurePntリストを返す
		/// 中間に配置される視準点は出力されない
		/// </summary>
		/// <param name="instance"></param>
		/// <returns></returns>
		public static List<XRadialMeasurePnt> GetXRadialMeasurePntListFromDBAll(DataCenter dataCenter)
		{
			// Passing a null ID to SearchDB makes it return a list of points rather than one
			// record.
			return ConvertToListDc(DbXRadialMeasurePnt.SearchDB(dataCenter.DBConnection, null));
		}

		/// <summary>
		/// Add XRadialMeasurePole to DataBase
		/// </summary>
		/// <param name="instance"></param>
		public static void AddToDBXRadialMeasurePole(DataCenter instance, Station station, XRadialMeasurePole xmeasurePole, SurveyCoordinate coordinate, BaseRawData rawData)
		{
			try
			{
				// Opens the only transaction for a pole add; the TS and GNSS helpers below write
				// without their own, so they depend on this one.
				instance.DBConnection.BeginTransaction();

				// Pole raw data of a type other than TS or GNSS adds nothing, and the transaction
				// still commits.
				if (rawData is TSRawData)
				{
					AddToDBXRadialMeasurePoleTS(instance, station,xmeasurePole, coordinate, (TSRawData)rawData);
				}
				if (rawData is GNSSRawData)
				{
					AddToDBXRadialMeasurePoleGNSS(instance, station, xmeasurePole, coordinate, (GNSSRawData)rawData);
				}
				instance.DBConnection.CommitTransaction();
			}
			catch (DCException exception)
			{
				instance.DBConnection.RollBackTransaction();
				throw exception;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorAddToDB);
			}
		}

		/// <summary>
		/// Add XRadialMeasurePole to DataBase (Measurement)
		/// </summary>
		/// <param name="instance"></param>
		private static void AddToDBXRadialMeasurePoleTS(DataCenter instance, Station station, XRadialMeasurePole xmeasurePole, SurveyCoordinate coordinate, TSRawData rawData)
		{
			//CoordinateをDBへ追加
			coordinate.Type = (SurveyCoordinate.PointType.XRadialMsrPoint | SurveyCoordinate.PointType.InvisiblePoint);
			// Poles get the same coordinate flags, recorded function and TS data source as points.
			coordinate.RecordedFunction = SurveyCoordinate.RecordedFunctionT.XRadialMeasure;
			coordinate.DataSource = SurveyCoordinate.DataSourceT.Measure;
			CoordinateControl.AddToDB_Coordinate(instance, coordinate);

			// The coordinate is read back for its point name's PointID, as in the point add path.
			DbCoordinate dbCoordinate = DbCoordinate.SearchDB(instance.DBConnection, coordinate.CoordID);
			//追加したPointNameを取得しRawDataへ格納
			if (dbCoordinate != null && dbCoordinate.PointCtrl != null)
			{
				rawData.PointID = dbCoordinate.PointCtrl.PointID;
			}
			rawData.StationID = station.StationID;
			rawData.CoordID = coordinate.CoordID;
			RawDataControl.AddToDB_PointName(instance, rawData);
			//RawDataをDBへ追加
			RawDataControl.AddToDB_TSRawData(instance, station, rawData);

			// Links the pole to its TS raw data only; GPSRawID stays null, which the delete path
			// uses to pick its branch.
			xmeasurePole.DbXRadialMeasurePole.TSRawID        = rawData.RawID;
			xmeasurePole.DbXRadialMeasurePole.GPSRawID       = null;
			//XRadialMeasurePntをDBへ追加
			xmeasurePole.DbXRadialMeasurePole.AddToDB(instance.DBConnection);
		}

		/// <summary>
		/// Add XRadialMeasurePole to DataBase (GNSS)
		/// </summary>
		/// <param name="instance"></param>
		private static void AddToDBXRadialMeasurePoleGNSS(DataCenter instance, Station station, XRadialMeasurePole xmeasurePole, SurveyCoordinate coordinate, GNSSRawData rawData)
		{
			//CoordinateをDBへ追加
			coordinate.Type = (SurveyCoordinate.PointType.XRadialMsrPoint | SurveyCoordinate.PointType.InvisiblePoint);
			coordinate.RecordedFunction = SurveyCoordinate.RecordedFunctionT.XRadialMeasure;
			// The data source is set to GNSS for coordinates of GNSS-measured poles.
			coordinate.DataSource = SurveyCoordinate.DataSourceT.Gnss;
			CoordinateControl.AddToDB_Coordinate(instance, coordinate);

			DbCoordinate dbCoordinate = DbCoordinate.SearchDB(instance.DBConnection, coordinate.CoordID);
			//追加したPointNameを取得しGPSRawDataへ格納
			if (dbCoordinate != null && dbCoordinate.PointCtrl != null)
			{
				rawData.PointID = dbCoordinate.PointCtrl.PointID;
			}
			rawData.StationID = station.StationID;
			rawData.CoordID = coordinate.CoordID;
			// Both raw data calls take rawData by ref, so the RawID used below comes from the
			// object they leave behind.
			RawDataControl.AddToDB_PointName(instance, ref rawData);
			//RawDataをDBへ追加
			RawDataControl.AddToDB_GNSSRawData(instance, ref rawData);

			// A GNSS pole links through GPSRawID only.
			xmeasurePole.DbXRadialMeasurePole.TSRawID        = null;
			xmeasurePole.DbXRadialMeasurePole.GPSRawID = rawData.RawID;
			//XRadialMeasurePntをDBへ追加
			xmeasurePole.DbXRadialMeasurePole.AddToDB(instance.DBConnection);
		}

		/// <summary>
		/// Update XRadialMeasurePole on DataBase
		/// </summary>
		/// <param name="instance"></param>
		public static void UpdateToDBXRadialMeasurePole(DataCenter instance, XRadialMeasurePole xmeasurePole)
		{
			// Writes the pole row alone; its coordinate and raw data are not touched.
			xmeasurePole.DbXRadialMeasurePole.UpdateToDB(instance.DBConnection);
		}

		/// <summary>
		/// Overwrite XRadialMeasurePnt to DataBase
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="xmeasurePnt">Previous acquired data</param>
		/// <param name="coordinate"></param>
		/// <param name="tsRawData"></param>
		public static void OverwriteToDB_XRadialMeasurePole(DataCenter instance, XRadialMeasurePole xmeasurePnt, SurveyCoordinate coordinate, TSRawData tsRawData)
		{
			try
			{
				// Pole row, TS raw data (when present) and coordinate are rewritten in one
				// transaction.
				instance.DBConnection.BeginTransaction();

				//Update XRadialMeasurePnt
				xmeasurePnt.DbXRadialMeasurePole.UpdateToDB(instance.DBConnection);

				//Update RawData
				// A pole measured by GNSS has no TS raw data.
				if (xmeasurePnt.TSRawID != null)
				{
					// The cast is safe here because TSRawID was checked for null just above.
					DbTSRawData dbTSRawData = DbTSRawData.SearchDB(instance.DBConnection, (int)xmeasurePnt.TSRawID);

					if (dbTSRawData == null)
					{
						throw new DCException(DCException.IDType.ErrorUpdateToDB);
					}

					// Keeps the stored coordinate and point name links before copying the new
					// values onto the stored raw row.
					tsRawData.CoordID = dbTSRawData.CoordID.Value;
					tsRawData.PointID = dbTSRawData.PointID;
					RawDataControl.ConvertDcToDb(tsRawData, dbTSRawData);
					dbTSRawData.UpdateToDB(instance.DBConnection);
				}

				//Update Coordinate
				CoordinateControl.UpdateToDB_Coordinate(instance, coordinate);

				instance.DBConnection.CommitTransaction();
			}
			catch (DCException exception)
			{
				instance.DBConnection.RollBackTransaction();
				throw exception;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorUpdateToDB);
			}
		}

		/// <summary>
		/// Delete XRadialMeasurePole from DataBase
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="xrdMsrPoleID">XRadialMeasurePoleID</param>
		public static void DeleteFromDBXRadialMeasurePole(DataCenter instance, int xrdMsrPoleID)
		{
			try
			{
				// Deletes the pole row first, then its raw data and coordinate. The IDs are read
				// from the in-memory record after its row is gone.
				instance.DBConnection.BeginTransaction();

				//Database confirm data deletes it
				DbXRadialMeasurePole xRadialMsrPole = DbXRadialMeasurePole.SearchDB(instance.DBConnection, xrdMsrPoleID);

				//XRadialMeasurePoleを消す
				xRadialMsrPole.DeleteFromDB(instance.DBConnection);

				int? tsRawID = xRadialMsrPole.TSRawID;
				int? gpsRawID = xRadialMsrPole.GPSRawID;
				
				// TS is checked before GPS, so a pole holding both IDs takes only the TS branch.
				if (tsRawID != null)
				{
					//XMeasurePoleのTS観測時に計算した坐標値と観測値を削除するため、登録したRawは全て削除
					DbTSRawData dbTSRawData = DbTSRawData.SearchDB(instance.DBConnection, tsRawID.Value);
				
					//Db上でTSRawDataを削除
					if (dbTSRawData.StationID == instance.CurrentStation.StationID)
					{
						//Is Interpoated Data
						dbTSRawData.DeleteFromDB(instance.DBConnection, false);
					}
					else
					{
						//Is DeadData
						dbTSRawData.DeleteFromDB(instance.DBConnection, true);
					}
				
					//Db上でCoordinateを削除
					int? coordID = dbTSRawData.CoordID;
					// The TS branch deletes the raw row before the coordinate, then drops the
					// coordinate from the global list before deleting its row.
					if (coordID != null)
					{
						//Remove Related Coordinate From Global Coordinates List
						CoordinateControl.RemoveFromGlobalList(instance, coordID.Value);

						//XMeasurePoleのRawDataをRemove
						DbCoordinate.DeleteFromDB(instance.DBConnection, coordID.Value);
					}
				}
				else if (gpsRawID != null)
				{
					//XMeasurePoleのGPS観測時に計算した坐標値と観測値を削除するため、登録したRawは全て削除
					DbGPSRawData rawData = DbGPSRawData.SearchDB(instance.DBConnection, gpsRawID.Value);
				
					//Db上でGPSRawDataを削除
					rawData.DeleteFromDB(instance.DBConnection);
				
					//Db上でCoordinateを削除
					int? coordID = rawData.CoordID;
					// The GNSS branch removes the coordinate from the global list and then deletes
					// its row, as the TS branch does.
					if (coordID != null)
					{
						//Remove Related Coordinate From Global Coordinates List
						CoordinateControl.RemoveFromGlobalList(instance, coordID.Value);

						//XMeasurePoleのRawDataをRemove
						DbCoordinate.DeleteFromDB(instance.DBConnection, coordID.Value);
					}
				}

				instance.DBConnection.CommitTransaction();
			}
			catch (DCException exception)
			{
				instance.DBConnection.RollBackTransaction();
				throw exception;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				// Any non-DCException failure is reported as ErrorDeleteToDB after rollback.
				throw new DCException(DCException.IDType.ErrorDeleteToDB);
			}
		}

		/// <summary>
		/// Search DataBase
		/// </summary>
		/// <param name="instance"></param>
		public static XRadialMeasurePole SearchDBXRadialMeasurePole(DataCenter instance, int id)
		{
			// Null when no pole has this ID.
			return ConvertToDc(DbXRadialMeasurePole.SearchDB(instance.DBConnection, id));
		}

		/// <summary>
		/// Convert Db -> Dc
		/// </summary>
		/// <param name="db">Input</param>
		/// <returns></returns>
		private static XRadialMeasurePole ConvertToDc(DbXRadialMeasurePole db)
		{
			if (db == null)
			{
				return null;
			}

			XRadialMeasurePole values = new XRadialMeasurePole();
			values.DbXRadialMeasurePole = db;
			return values;
		}

		/// <param name="instance"></param>
		/// <returns></returns>
		public static List<XRadialMeasurePole> GetXRadialMeasurePoleListFromDB(DataCenter instance, int xRadialMeasurePntID)
		{
			// Poles are looked up by their parent point's ID; the result can be null, since null
			// passes through ConvertToListDc.
			return ConvertToListDc(DbXRadialMeasurePole.GetXRadialMeasurePoleListFromDB(instance.DBConnection, xRadialMeasurePntID));
		}

		/// <summary>
		/// Convert DbList -> DcList
		/// </summary>
		/// <param name="db">Input</param>
		/// <returns></returns>
		internal static List<XRadialMeasurePole> ConvertToListDc(List<DbXRadialMeasurePole> dbList)
		{
			// Null in gives null out, and each pole record is wrapped in order.
			List<XRadialMeasurePole> DcList = null;
			if (dbList != null)
			{
				DcList = new List<XRadialMeasurePole>();
				foreach (DbXRadialMeasurePole db in dbList)
				{
					DcList.Add(ConvertToDc(db));
				}
			}

			return DcList;
		}

	} // end of XRadialMeasureControl


}
