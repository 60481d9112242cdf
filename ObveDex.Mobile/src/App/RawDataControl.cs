/*
 * Moves total-station (TSRawData) and GNSS (GNSSRawData) raw measurements between in-memory
 * objects and database rows (DbTSRawData, DbGPSRawData) through the DataCenter's connection. The
 * add paths first fill a missing timestamp with the current UTC time and build a new row. They
 * then settle the station id, validate the ids, insert, and copy the generated row id back into
 * the caller's object. The update paths load the existing row by id, overwrite it in place,
 * validate it and save it. The read paths rebuild objects from rows and look up each point name
 * with a separate query. Any failure that is not already a DCException is turned into a
 * DCException with ErrorAddToDB or ErrorUpdateToDB.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Nearly every member is static and takes the DataCenter as an argument; an instance only
    /// supplies m_Instance to the SearchDB(int) and SearchGNSSDB(int) wrappers.
    /// </summary>
    public class RawDataControl
    {
        #region public method
        /// <summary>
        /// initial
        /// </summary>
        public RawDataControl(DataCenter instance)
        {
            // Kept for the instance wrappers, which forward to the static lookups with this data
            // center.
            m_Instance = instance;
        }
        #region can use as static
        /// <summary>
        /// A PointID of 0 means the measurement has no point row yet, so one is created from its
        /// name and code and the new id is written back. A later add then passes the PointID check
        /// in CheckInputPrmID. If PointID is already set, nothing is written and an existing row's
        /// name is not refreshed.
        /// </summary>
        internal static void AddToDB_PointName(DataCenter instance, TSRawData rawData)
        {
            if (rawData.PointID == 0)
            {
                var pnt = new DbPointNameControl();
                pnt.PointName = rawData.PointName;
                pnt.FCode = rawData.PointCode;
                pnt.AddToDB(instance.DBConnection);
                rawData.PointID = pnt.PointID;
            }
        }

        /// <summary>
        /// Same rule as the TS overload; the parameter is passed by ref, so the caller's variable
        /// carries the assigned PointID.
        /// </summary>
        internal static void AddToDB_PointName(DataCenter instance, ref GNSSRawData rawData)
        {
            if (rawData.PointID == 0)
            {
                var pnt = new DbPointNameControl();
                pnt.PointName = rawData.PointName;
                pnt.FCode = rawData.PointCode;
                pnt.AddToDB(instance.DBConnection);
                rawData.PointID = pnt.PointID;
            }
        }

        /// <summary>
        /// Does nothing when PointID is 0 or no point row has that id, so a missing point is not
        /// reported as an error. A DCException passes through unchanged; any other failure becomes
        /// ErrorUpdateToDB.
        /// </summary>
        internal static void UpdateToDB_PointName(DataCenter instance, BaseRawData rawData)
        {
            try
            {
                if (rawData.PointID != 0)
                {
                    var pnt = DbPointNameControl.SearchDB(instance.DBConnection, rawData.PointID);
                    if (pnt != null)
                    {
                        pnt.PointName = rawData.PointName;
                        pnt.FCode = rawData.PointCode;
                        pnt.UpdateToDB(instance.DBConnection);
                    }
                }
            }
            catch (DCException ex)
            {
                throw ex;
            }
            catch
            {
                throw new DCException(DCException.IDType.ErrorUpdateToDB);
            }
        }

        /// <summary>
        /// If no row has tsRawID, the method returns without saving or throwing. ConvertDcToDb
        /// copies CoordID, StationID and PointID only when they are nonzero in rawData, so zeros
        /// keep the stored values.
        /// </summary>
        internal static void UpdateToDB_TSRawData(DataCenter instance, int tsRawID, TSRawData rawData)
        {
            try
            {
                var tsRaw = DbTSRawData.SearchDB(instance.DBConnection, tsRawID);
                if (tsRaw != null)
                {
                    ConvertDcToDb( rawData, tsRaw);
                    // The current station replaces whatever station came from the stored row or
                    // from rawData. If CurrentStation is null, the error surfaces as
                    // ErrorUpdateToDB through the general catch.
                    tsRaw.StationID = instance.CurrentStation.StationID;

                    // Runs after the station override, so it checks the station id that will
                    // actually be saved.
                    CheckInputPrmID(instance, tsRaw);
                    tsRaw.UpdateToDB(instance.DBConnection);
                }
            }
            catch (DCException ex)
            {
                throw ex;
            }
            catch
            {
                throw new DCException(DCException.IDType.ErrorUpdateToDB);
            }
        }

        /// <summary>
        /// The station and point ids must both be nonzero, and the station id must match an
        /// existing station row. Each check throws ErrorInput, which is a DCException, so the
        /// callers' first catch rethrows it rather than turning it into an add or update error.
        /// </summary>
        private static void CheckInputPrmID(DataCenter instance, DbTSRawData dbRaw)
        {
            if (dbRaw.StationID == 0)
                throw new DCException(DCException.IDType.ErrorInput);

            if (dbRaw.PointID == 0)
                throw new DCException(DCException.IDType.ErrorInput);

            var ctrlSt = DbStation.SearchDB(instance.DBConnection, dbRaw.StationID);

            if (ctrlSt == null)
                throw new DCException(DCException.IDType.ErrorInput);
        }

        /// <summary>
        /// Mirrors the TS update: a missing row is skipped silently, the station comes from
        /// CurrentStation, and a zero CoordID or PointID in rawData keeps the stored value.
        /// </summary>
        internal static void UpdateToDB_GNSSRawData(DataCenter instance, int gnssRawID, GNSSRawData rawData)
        {
            try
            {
                DbGPSRawData gpsRaw = DbGPSRawData.SearchDB(instance.DBConnection, gnssRawID);
                if (gpsRaw != null)
                {
                    ConvertDcToDb(rawData, ref gpsRaw);
                    gpsRaw.StationID = instance.CurrentStation.StationID;
                    CheckInputPrmID(instance, gpsRaw);
                    gpsRaw.UpdateToDB(instance.DBConnection);
                }
            }
            catch (DCException ex)
            {
                throw ex;
            }
            catch
            {
                throw new DCException(DCException.IDType.ErrorUpdateToDB);
            }
        }

        /// <summary>
        /// Only the point id is checked here; unlike the TS check, the station is not looked up.
        /// </summary>
        private static void CheckInputPrmID(DataCenter instance, DbGPSRawData dbRaw)
        {
            if (dbRaw.PointID == 0)
                throw new DCException(DCException.IDType.ErrorInput);
        }

        #region Internal method

        /// <summary>
        /// Uses the data center's current station, with the station rule applied in SetStationID.
        /// </summary>
        internal static void AddToDB_TSRawData(DataCenter instance, TSRawData rawData)
        {
            try
            {
                AddToDB_TSRawData(instance, instance.CurrentStation, rawData);
            }
            catch (DCException ex)
            {
                throw ex;
            }
            catch
            {
                throw new DCException(DCException.IDType.ErrorAddToDB);
            }
        }

        /// <summary>
        /// The steps run in a fixed order: timestamp and conversion, station choice, validation,
        /// insert, then RawID write-back. Validation must see the final station id, and RawID is
        /// only known after AddToDB fills TSRawID.
        /// </summary>
        internal static void AddToDB_TSRawData(DataCenter instance, Station station, TSRawData rawData)
        {
            try
            {
                var dbRaw = GetDbTSRawData(instance, rawData);
                // A station id of 0 means no station was given, so the measurement's own id is
                // used. For example, station 0 with rawData.StationID 5 stores 5, while station 7
                // stores 7 whatever rawData holds.
                SetStationID(station, rawData, dbRaw);
                CheckInputPrmID(instance, dbRaw);

                dbRaw.AddToDB(instance.DBConnection);
                rawData.RawID = dbRaw.TSRawID;
            }
            catch (DCException ex)
            {
                throw ex;
            }
            catch (Exception)
            {
                throw new DCException(DCException.IDType.ErrorAddToDB);
            }
        }
        /// <summary>
        /// Runs the whole insert in one transaction. The coordinate row supplies the point id, so
        /// any PointID already in tsRawData is replaced. If no coordinate has coordID, the null
        /// dereference is caught, the transaction is rolled back and ErrorAddToDB is thrown.
        /// </summary>
        public static void AddToDB_TSRawData(DataCenter instance, int coordID, TSRawData tsRawData)
        {
            try
            {
                instance.DBConnection.BeginTransaction();

                DbCoordinate dbCoord = DbCoordinate.SearchDB(instance.DBConnection, coordID);
                tsRawData.PointID = dbCoord.PointCtrl.PointID;

                tsRawData.CoordID = coordID;

                AddToDB_TSRawData(instance, tsRawData);

                // Commit happens only after the insert succeeds; both catch paths roll back before
                // rethrowing, so a failed validation leaves no partial row.
                instance.DBConnection.CommitTransaction();
            }
            catch (DCException ex)
            {
                instance.DBConnection.RollBackTransaction();
                throw ex;
            }
            catch
            {
                instance.DBConnection.RollBackTransaction();
                throw new DCException(DCException.IDType.ErrorAddToDB);
            }
        }



        /// <summary>
        /// DateTime.MinValue marks an unset time. The UTC stamp is written into the caller's
        /// rawData, so the object and the stored row hold the same time.
        /// </summary>
        private static DbTSRawData GetDbTSRawData(DataCenter instance, TSRawData rawData)
        {
            if (rawData.TimeStamp == DateTime.MinValue)
            {
                rawData.SetTimeStamp(DateTime.UtcNow);
            }
            return ConvertToDb(rawData);
        }

        private static void SetStationID(Station station, TSRawData rawData, DbTSRawData dbRaw)
        {
            if (station.StationID == 0)
            {
                dbRaw.StationID = rawData.StationID;
            }
            else
            {
                dbRaw.StationID = station.StationID;
            }
        }

        /// <summary>
        /// ConvertDcToDb for GNSS does not copy StationID, and this path does not set it either.
        /// The row keeps the StationID a new DbGPSRawData starts with.
        /// </summary>
        internal static void AddToDB_GNSSRawData(DataCenter instance, ref GNSSRawData rawData)
        {
            try
            {
                var dbRaw = GetDbGPSRawData(instance, rawData);
                CheckInputPrmID(instance, dbRaw);
                dbRaw.AddToDB(instance.DBConnection);
                rawData.RawID = dbRaw.GPSRawID;
            }
            catch (DCException ex)
            {
                throw ex;
            }
            catch
            {
                throw new DCException(DCException.IDType.ErrorAddToDB);
            }
        }

        /// <summary>
        /// Same unset-timestamp rule as GetDbTSRawData, applied to the caller's GNSS object.
        /// </summary>
        private static DbGPSRawData GetDbGPSRawData(DataCenter instance, GNSSRawData rawData)
        {
            if (rawData.TimeStamp == DateTime.MinValue)
            {
                rawData.SetTimeStamp(DateTime.UtcNow);
            }
            return ConvertToDb(rawData);
        }

        /// <summary>
        /// The result is null when the database layer returns null, and empty when no rows match.
        /// Each row costs one extra point-name query.
        /// </summary>
        internal static List<TSRawData> SearchDbByStationID(DataCenter instance, int stationID)
        {
            var lstDb = DbTSRawData.SearchDbByStationID(instance.DBConnection, stationID);
            return ConvertToDc(instance, lstDb);
        }

        /// <summary>
        /// Same null and empty behaviour as SearchDbByStationID, filtered by coordinate.
        /// </summary>
        internal static List<TSRawData> SearchTSRawDbByCoordID(DataCenter instance, int coordID)
        {
            var lstDb = DbTSRawData.SearchDbByCoordID(instance.DBConnection, coordID);
            return ConvertToDc(instance, lstDb);
        }

        /// <summary>
        /// GNSS rows are rebuilt through the connection overload of ConvertToDc, always on
        /// instance.DBConnection.
        /// </summary>
        internal static List<GNSSRawData> SearchGNSSRawDbByCoordID(DataCenter instance, int coordID)
        {
            var lstDb = DbGPSRawData.SearchDbByCoordID(instance.DBConnection, coordID);
            return ConvertToDc(instance, lstDb);
        }

        public static List<TSRawData> SearchDB(DataCenter instance)
        {
            var lstDb = DbTSRawData.SearchDB(instance.DBConnection, null);
            return ConvertToDc(instance, lstDb);
        }

        #endregion

        #endregion


        #region can't use as static

        /// <summary>
        /// Needs an instance built with a DataCenter; it reads m_Instance, which is null until the
        /// constructor sets it.
        /// </summary>
        public TSRawData SearchDB(int id)
        {
            return SearchDB(m_Instance, id);
        }

        /// <summary>
        /// Returns null when no row has this id.
        /// </summary>
        public static TSRawData SearchDB(DataCenter instance, int id)
        {
            var dbRaw = DbTSRawData.SearchDB(instance.DBConnection, id);
            if (dbRaw != null)
                return ConvertToDc(instance, dbRaw);
            return null;
        }

        public GNSSRawData SearchGNSSDB(int id)
        {
            return SearchGNSSDB(m_Instance, id);
        }

        /// <summary>
        /// isControljob switches to ControlJobDBConnection for both the row lookup and the
        /// point-name lookup in ConvertToDc. The TS lookups always use DBConnection.
        /// </summary>
        public static GNSSRawData SearchGNSSDB(DataCenter instance, int id, bool isControljob = false)
        {
            DBConnection con = isControljob? instance.ControlJobDBConnection : instance.DBConnection;
            var dbRaw = DbGPSRawData.SearchDB(con, id);
            if (dbRaw != null)
                return ConvertToDc(con, dbRaw);
            return null;
        }
        #endregion

        #endregion

        #region internal method


        /// <summary>
        /// Builds a fresh row and fills it with the same mapping used for updates, so ids left at 0
        /// in rawData keep the new row's defaults.
        /// </summary>
        internal static DbTSRawData ConvertToDb(TSRawData rawData)
        {
            var dbRaw = new DbTSRawData();
            ConvertDcToDb( rawData, dbRaw);

            return dbRaw;
        }

        /// <summary>
        /// Passing dbRaw by ref lets ConvertDcToDb fill the new row before it is returned.
        /// </summary>
        internal static DbGPSRawData ConvertToDb(GNSSRawData rawData)
        {
            var dbRaw = new DbGPSRawData();
            ConvertDcToDb( rawData, ref dbRaw);
           
            return dbRaw;
        }

        /// <summary>
        /// CoordID and PointID are copied only when nonzero, so an update never clears a stored id
        /// with 0. StationID is never copied. Enum values such as DataSourceType, AlignmentStatus
        /// and State are stored as their int values.
        /// </summary>
        private static void ConvertDcToDb(GNSSRawData rawData, ref DbGPSRawData dbRaw)
        {
            if (rawData.CoordID != 0)
                dbRaw.CoordID = rawData.CoordID;
            dbRaw.EpocNum = rawData.EpocNum;
            dbRaw.Latitude = rawData.PositionLatitude;
            dbRaw.Longitude = rawData.PositionLongitude;
            dbRaw.WgsHgt = rawData.PositionWgsHgt;
            dbRaw.AntennaID = rawData.AntennaID;
            dbRaw.AntennaHeight = rawData.AntennaHeight;
            dbRaw.AntennaTotalHeight = rawData.AntennaTotalHeight;
            dbRaw.MsrDate = rawData.TimeStamp;
            dbRaw.NumSatellite = rawData.NumberOfSatellites;
            dbRaw.RMS = rawData.PrecisionRMS;
            dbRaw.PDOP = rawData.PrecisionPDOP;
            dbRaw.HDOP = rawData.PrecisionHorizontal;
            dbRaw.VDOP = rawData.PrecisionVertical;
            dbRaw.SatelliteG = rawData.Satellite_G_Count;
            dbRaw.SatelliteJ = rawData.Satellite_J_Count;
            dbRaw.SatelliteR = rawData.Satellite_R_Count;
            dbRaw.SatelliteE = rawData.Satellite_E_Count;
            dbRaw.ReceiverID = rawData.ReceiverID;
            dbRaw.ReceiverName = rawData.ReceiverName;
            dbRaw.ElevationMask = rawData.LimitVerticalMask;
            dbRaw.MinSVs = rawData.LimitMinSVS;
            dbRaw.EnableL5 = rawData.EnableL5;
            dbRaw.GNSSType = (int)rawData.DataSourceType;
            dbRaw.RTKBaseID = rawData.RTKBaseID;
            dbRaw.VCVxx = rawData.VCVxx;
            dbRaw.VCVxy = rawData.VCVxy;
            dbRaw.VCVxz = rawData.VCVxz;
            dbRaw.VCVyy = rawData.VCVyy;
            dbRaw.VCVyz = rawData.VCVyz;
            dbRaw.VCVzz = rawData.VCVzz;
            dbRaw.AlignmentStatus = (int)rawData.AlignmentStatus;
            dbRaw.VelocityHeading = rawData.VelocityHeading;
            dbRaw.VelocityHorizontal = rawData.VelocityHorizontal;
            dbRaw.VelocityVertical = rawData.VelocityVertical;
            dbRaw.MotionState = (int)rawData.State;
            dbRaw.TiltPitch = rawData.TiltPitch;
            dbRaw.TiltRoll = rawData.TiltRoll;
            dbRaw.TiltYaw = rawData.TiltYaw;
            dbRaw.TiltPitchPrecision = rawData.TiltPitchPrecision;
            dbRaw.TiltRollPrecision = rawData.TiltRollPrecision;
            dbRaw.TiltYawPrecision = rawData.TiltYawPrecision;
            dbRaw.GroundLatitude = rawData.PositionGroundLatitude;
            dbRaw.GroundLongitude = rawData.PositionGroundLongitude;
            dbRaw.GroundWgsHgt = rawData.PositionGroundWgsHgt;
            // A point type of 0 is stored as 32. ConvertToDc applies the same default on read, so
            // 0 never comes back from the database.
            if (rawData.PointType == 0)
            {
                dbRaw.PointType = 32;
            }
            else
            {
                dbRaw.PointType = rawData.PointType;
            }
            if (rawData.PointID != 0)
                dbRaw.PointID = rawData.PointID;
        }

        /// <summary>
        /// SetData receives angles, distance, target height and measurement date together. CoordID
        /// is nullable in the row and becomes 0 when null, matching the "0 means unset" rule used
        /// when writing.
        /// </summary>
        public static TSRawData ConvertToDc(DataCenter instance, DbTSRawData db)
        {
            var tsRaw = new TSRawData();
            tsRaw.SetData(db.HA, db.VA, db.SD, db.Ht, db.MsrDate);
            tsRaw.SetPrismConst(db.PrismConst);
            tsRaw.SetTemperature(db.Temperature);
            tsRaw.SetPressure(db.Pressure);
            tsRaw.SetPPM(db.PPM);
            tsRaw.RawID = db.TSRawID;
            tsRaw.StationID = db.StationID;
            tsRaw.PointID = db.PointID;
            tsRaw.CoordID = db.CoordID == null ? 0 : (int)db.CoordID;
            tsRaw.SetTimeStamp(db.MsrDate);

            // Point names are not stored in the raw row; one query per row looks the name up by
            // PointID, and a missing point gives an empty name.
            var dbPnt = DbPointNameControl.SearchDB(instance.DBConnection, db.PointID);
            tsRaw.PointName = dbPnt == null ? String.Empty : dbPnt.PointName;
            // The stored ints are cast straight back to the enums with no range check.
            tsRaw.Accuracy = (MeasureAccuracy) db.Accuracy;
            tsRaw.TargetType = (MeasureTarget) db.TargetType;
            if (db.PointType == 0)
            {
                tsRaw.PointType = 32;
            }
            else
            {
                tsRaw.PointType = db.PointType;
            }
            return tsRaw;
        }

        /// <summary>
        /// Returns null for a null input list and an empty list for an empty one, keeping the input
        /// order.
        /// </summary>
        internal static List<TSRawData> ConvertToDc(DataCenter instance, List<DbTSRawData> dbList)
        {
            List<TSRawData> lst = null;
            if (dbList != null)
            {
                lst = new List<TSRawData>();
                foreach (var item in dbList)
                {
                    lst.Add(ConvertToDc(instance, item));
                }
            }

            return lst;
        }



        /// <summary>
        /// StationID, PointID and CoordID are copied only when nonzero. An update with a
        /// measurement whose ids are 0 keeps the row's existing ids; the caller's station override
        /// and validation then apply.
        /// </summary>
        internal static void ConvertDcToDb( TSRawData rawData, DbTSRawData dbRaw)
        {
            if (rawData.CoordID != 0)
                dbRaw.CoordID = rawData.CoordID;
            dbRaw.HA = rawData.HorizontalAngle;
            dbRaw.Ht = rawData.TargetHeight;
            dbRaw.MsrDate = rawData.TimeStamp;
            dbRaw.Pressure = rawData.Pressure;
            dbRaw.PrismConst = rawData.PrismConst;
            dbRaw.SD = rawData.SlopeDistance;
            dbRaw.Temperature = rawData.Temperature;
            dbRaw.PPM = rawData.PPM;
            dbRaw.VA = rawData.VerticalAngle;
            dbRaw.Accuracy = (int)rawData.Accuracy;
            dbRaw.TargetType = (int)rawData.TargetType;
            if (rawData.PointType == 0)
            {
                dbRaw.PointType = 32;
            }
            else
            {
                dbRaw.PointType = rawData.PointType;
            }
            if (rawData.StationID != 0)
                dbRaw.StationID = rawData.StationID;
            if (rawData.PointID != 0)
                dbRaw.PointID = rawData.PointID;
        }      

        /// <summary>
        /// Returns null for null input; each element becomes a new row object with no ids assigned
        /// yet.
        /// </summary>
        internal static List<DbTSRawData> ConvertToDb(List<TSRawData> rawList)
        {
            List<DbTSRawData> lst = null;
            if (rawList != null)
            {
                lst = new List<DbTSRawData>();
                foreach (var item in rawList)
                {
                    lst.Add(ConvertToDb(item));
                }
            }

            return lst;
        }

        /// <summary>
        /// Nullable columns become sentinel values rather than nulls: RMS, PDOP, HDOP and VDOP
        /// become Distance.DataEmpty. Epoch number, satellite counts and receiver id become 0.
        /// </summary>
        public static GNSSRawData ConvertToDc(DBConnection dBConnection, DbGPSRawData db)
        {
            var gpsRaw = new GNSSRawData();
            gpsRaw.SetCoordinate(db.Latitude, db.Longitude, db.WgsHgt);
            gpsRaw.AntennaID = db.AntennaID;
            gpsRaw.AntennaHeight = db.AntennaHeight;
            gpsRaw.AntennaTotalHeight = db.AntennaTotalHeight;
            gpsRaw.SetGroundCoordinate(db.GroundLatitude, db.GroundLongitude, db.GroundWgsHgt);
            gpsRaw.SetRMS(db.RMS == null ? Distance.DataEmpty : (Distance)db.RMS);
            gpsRaw.SetPDOP(db.PDOP == null ? Distance.DataEmpty : (Distance)db.PDOP);
            gpsRaw.SetPrecision(db.HDOP == null ? Distance.DataEmpty : (Distance)db.HDOP,
                                db.VDOP == null ? Distance.DataEmpty : (Distance)db.VDOP);
            gpsRaw.SetEpocNum(db.EpocNum == null ? 0 : (int)db.EpocNum);
            gpsRaw.SetNumberOfSatellites(db.NumSatellite == null ? 0 : (int)db.NumSatellite);
            int sateG = db.SatelliteG == null ? 0 : (int)db.SatelliteG;
            int sateJ = db.SatelliteJ == null ? 0 : (int)db.SatelliteJ;
            int sateR = db.SatelliteR == null ? 0 : (int)db.SatelliteR;
            int sateE = db.SatelliteE == null ? 0 : (int)db.SatelliteE;
            gpsRaw.SetSatellitesCount(sateG, sateJ, sateR, sateE);
            int receiverID = db.ReceiverID == null ? 0 : (int)db.ReceiverID;
            gpsRaw.SetReceiver(receiverID, db.ReceiverName);
            // Elevation mask, minimum SVs and RTK base id use -1 for a null column, which is
            // distinct from a stored 0.
            int elevationMask = db.ElevationMask == null ? -1 : (int)db.ElevationMask;
            gpsRaw.SetLimitVerticalMask(elevationMask);
            int minSVs = db.MinSVs == null ? -1 : (int)db.MinSVs;
            gpsRaw.SetLimitMinSVS(minSVs);
            gpsRaw.SetEnableL5(db.EnableL5);
            gpsRaw.DataSourceType = (GNSSSurveySettings.Type)db.GNSSType;
            int rtkBaseId = db.RTKBaseID == null ? -1 : (int)db.RTKBaseID;
            gpsRaw.SetRTKBaseID(rtkBaseId);
            // The covariance terms are cast directly with no null fallback, unlike the fields
            // around them.
            gpsRaw.SetVCV((double)db.VCVxx, (double)db.VCVxy, (double)db.VCVxz, (double)db.VCVyy, (double)db.VCVyz, (double)db.VCVzz);
            gpsRaw.AlignmentStatus = (GNSSRawData.IMUAlignmentStatus)db.AlignmentStatus;
            // Velocity and tilt values use Double.NaN when the column is null, so arithmetic on a
            // missing value yields NaN rather than a false zero.
            double vHeading = db.VelocityHeading == null ? Double.NaN : (double)db.VelocityHeading;
            gpsRaw.VelocityHeading = vHeading;
            double vHorizontal = db.VelocityHorizontal == null ? Double.NaN : (double)db.VelocityHorizontal;
            gpsRaw.VelocityHorizontal = vHorizontal;
            double vVertical = db.VelocityVertical == null ? Double.NaN : (double)db.VelocityVertical;
            gpsRaw.VelocityVertical = vVertical; 
            gpsRaw.State = (GNSSRawData.MotionState)db.MotionState;
            double tiltPitch = db.TiltPitch == null ? Double.NaN : (double)db.TiltPitch;
            gpsRaw.TiltPitch = tiltPitch; 
            double tiltRoll = db.TiltRoll == null ? Double.NaN : (double)db.TiltRoll;
            gpsRaw.TiltRoll = tiltRoll;
            double tiltYaw = db.TiltYaw == null ? Double.NaN : (double)db.TiltYaw;
            gpsRaw.TiltYaw = tiltYaw; 
            double tiltPitchPrecision = db.TiltPitchPrecision == null ? Double.NaN : (double)db.TiltPitchPrecision;
            gpsRaw.TiltPitchPrecision = tiltPitchPrecision;
            double tiltRollPrecision = db.TiltRollPrecision == null ? Double.NaN : (double)db.TiltRollPrecision;
            gpsRaw.TiltRollPrecision = tiltRollPrecision;
            double tiltYawPrecision = db.TiltYawPrecision == null ? Double.NaN : (double)db.TiltYawPrecision;
            gpsRaw.TiltYawPrecision = tiltYawPrecision;

            gpsRaw.RawID = db.GPSRawID;
            gpsRaw.StationID = db.StationID;
            gpsRaw.PointID = db.PointID;
            gpsRaw.CoordID = db.CoordID == null ? 0 : (int)db.CoordID;
            gpsRaw.SetTimeStamp(db.MsrDate);
            // The point name is read through the same connection as the row, which matters when
            // the row came from the control-job database.
            var dbPnt = DbPointNameControl.SearchDB(dBConnection, db.PointID);

            gpsRaw.PointName = dbPnt == null ? String.Empty : dbPnt.PointName;

            // Same 0-to-32 point type default as the TS read and both write mappings.
            if (db.PointType == 0)
            {
                gpsRaw.PointType = 32;
            }
            else
            {
                gpsRaw.PointType = db.PointType;
            }

            return gpsRaw;
        }

        /// <summary>
        /// Returns null for a null list; each row is rebuilt with instance.DBConnection, so this
        /// helper never reads the control-job database.
        /// </summary>
        internal static List<GNSSRawData> ConvertToDc(DataCenter instance, List<DbGPSRawData> dbList)
        {
            List<GNSSRawData> lst = null;
            if (dbList != null)
            {
                lst = new List<GNSSRawData>();
                foreach (var item in dbList)
                {
                    lst.Add(ConvertToDc(instance.DBConnection, item));
                }
            }

            return lst;
        }
        #endregion

        #region properties

        /// <summary>
        /// Set only by the constructor and read only by the two instance lookup wrappers.
        /// </summary>
        protected DataCenter m_Instance = null;
        #endregion
    }
}
