/*
 * Creates, reads, updates and deletes survey station setups, mapping between the in-memory Station
 * and the stored DbStation row with its backsight, reference point and point name rows. Each add
 * path sets the setup way and saves the station row first, because that save writes the new
 * StationID back onto the Station. The backsight and reference point rows that follow read that
 * StationID. Height edits rewrite the station row and then shift or recompute the coordinates
 * observed from it, which in turn rebuilds the shared ListSS on the DataCenter. Deletes run inside
 * a database transaction and remove dependent rows before the station row. Lookups rebuild Station
 * objects but take scale and correction settings from the DataCenter's current station.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App {
    /// <summary>
    /// Holds a DataCenter given at construction, but every operation shown is static and receives
    /// the DataCenter as a parameter instead.
    /// </summary>
    public class StationControl {

        /// <summary>
        /// Set only by the constructor; none of the static methods below read it.
        /// </summary>
        protected DataCenter m_Instance;

        public StationControl(DataCenter instance) {
            m_Instance = instance;
        }

        #region "static parameter adding"

        /// <summary>
        /// A local setup is the only add path that stores LocalCoordSys as true, and it writes no
        /// backsight row at all.
        /// </summary>
        public static void AddToDBLocalStation(DataCenter instance, Station station) {
            station.SetupWay = SetupWay.Local;
            AddToDB_Station(instance, station, true);
        }

        /// <summary>
        /// Known setup without reference coordinates: the station row is saved first so the
        /// backsight row can carry its StationID, and a null reference coordinate means no
        /// reference point row is added.
        /// </summary>
        public static void AddToDBKnownStation(DataCenter instance,
                               Station station,
                               TSRawData backSingtRaw,
                               Angle? InputBsAngle) {
            // Setting the observation's name to the station's backsight name makes
            // AddToDB_BSPointName look up or create a name row for that name.
            backSingtRaw.PointName = station.BackSightName;
           
            station.SetupWay = SetupWay.Known;
            AddToDB_Station(instance, station, false);
            AddToDB_BSRaw(instance, backSingtRaw, station, null);
        }

        /// <summary>
        /// Known setup that may carry reference coordinates for the instrument and backsight; it
        /// shares its body with the quick and BaseXYZ paths.
        /// </summary>
        public static void AddToDBKnownStation(DataCenter instance,
                                               Station station,
                                               SurveyCoordinate refInstCoord,
                                               TSRawData backSingtRaw,
                                               Angle? InputBsAngle,
                                               SurveyCoordinate refBsCoord) {

            AddToBaseStation(instance,
                 station,
                 refInstCoord,
                 backSingtRaw,
                 InputBsAngle,
                 refBsCoord,
                 SetupWay.Known);
        }

        /// <summary>
        /// Shared by the Known, Quick and BaseXYZ setups, which differ only in the setup way and
        /// which references they pass. The station and backsight are saved in two separate
        /// transactions, so if the backsight save throws, the station row has already been
        /// committed.
        /// </summary>
        private static void AddToBaseStation(DataCenter instance,
                                               Station station,
                                               SurveyCoordinate refInstCoord,
                                               TSRawData backSingtRaw,
                                               Angle? InputBsAngle,
                                               SurveyCoordinate refBsCoord,
                                               SetupWay setupWay) {
            // A RefInstCoordID of 0 means no reference coordinate, and AddToDB_Station then leaves
            // the row's CoordID unset.
            if (refInstCoord != null) {
                station.RefInstCoordID = refInstCoord.CoordID;
            } else {
                station.RefInstCoordID = 0;
            }
            backSingtRaw.PointName = station.BackSightName;

            station.SetupWay = setupWay;
            AddToDB_Station(instance, station, false);
            AddToDB_BSRaw(instance, backSingtRaw, station, refBsCoord);
        }

        /// <summary>
        /// Resection setup: coordList and rawList are parallel lists, and the entry at index is the
        /// backsight while every other entry becomes a reference point. An index that is valid for
        /// rawList must also be valid for coordList.
        /// </summary>
        public static void AddToDBResection(DataCenter instance,
                                     Station station,
                                     List<SurveyCoordinate> coordList,
                                     List<TSRawData> rawList,
                                     int index) {
            TSRawData beckSingtRaw = null;
            // An index outside rawList leaves the station stored without a backsight or reference
            // points.
            if (rawList != null && 0 <= index && index < rawList.Count) {
                beckSingtRaw = rawList[index];
            }
            // The setup way is assigned before the save because AddToDB_Station copies it into the
            // row.
            station.SetupWay = SetupWay.Resection;
            AddToDB_Station(instance, station, false);
            if (beckSingtRaw != null) {
                // The backsight takes the known point's name and code from the coordinate list
                // rather than keeping the observed name.
                beckSingtRaw.PointName = coordList[index].PointName;
                beckSingtRaw.PointCode = coordList[index].PointCode;
                AddToDB_BSRaw(instance,
                      beckSingtRaw,
                      station,
                      coordList[index]);
                AddToDBStationRefPnt(instance,
                  station,
                  coordList,
                  rawList,
                  index);

            }
        }
 
        /// <summary>
        /// Baseline setup: this works like resection, but the backsight keeps the station's
        /// BackSightName instead of the coordinate's name.
        /// </summary>
        public static void AddToDBBaseLine(DataCenter instance,
                                Station station,
                                List<SurveyCoordinate> coordList,
                                List<TSRawData> rawList,
                                int bsIndex) {
            // With no observations nothing is stored, and an out of range index also stores
            // nothing, unlike resection.
            if (rawList == null) {
                return;
            }
            if (0 <= bsIndex && bsIndex < rawList.Count) {
                // Renaming the observation makes AddToDB_BSPointName resolve the station's
                // backsight name, not the name that came with the observation.
                if (rawList[bsIndex].PointName != station.BackSightName) {
                    rawList[bsIndex].PointName = station.BackSightName;
                }
                station.SetupWay = SetupWay.BaseLine;
                AddToDB_Station(instance, station, false);
                AddToDB_BSRaw(instance,
                      rawList[bsIndex],
                      station,
                      coordList[bsIndex]);
                AddToDBStationRefPnt(instance,
                  station,
                  coordList,
                  rawList,
                  bsIndex);
            }
        }
        /// <summary>
        /// Links the station, each non-backsight coordinate and its observation in one reference
        /// point row. It needs the StationID that AddToDB_Station set, and unlike the station and
        /// backsight saves it opens no transaction of its own.
        /// </summary>
        private static void AddToDBStationRefPnt(DataCenter instance,
                                      Station station,
                                      List<SurveyCoordinate> coordList,
                                      List<TSRawData> rawList,
                                      int bsIndex) {
            // Every coordinate except the backsight becomes a reference point; rawList must be at
            // least as long as coordList.
            for (int i = 0; i < coordList.Count; i++) {
                if (i != bsIndex) {
                    DbStationRefPnt stationRefPnt = new DbStationRefPnt();
                    stationRefPnt.StationID = station.StationID;
                    stationRefPnt.BSRawID = null;
                    stationRefPnt.CoordID = coordList[i].CoordID;
                    // An observation with RawID 0 is inserted here under this station first, with
                    // a point name row built from the coordinate's name and code when it has no
                    // PointID. TSRawID is read from the observation only after that insert.
                    if (rawList[i].RawID == 0) {
                        rawList[i].StationID = station.StationID;
                        if (rawList[i].PointID == 0) {
                            DbPointNameControl dbPointName = new DbPointNameControl();
                            dbPointName.PointName = coordList[i].PointName;
                            dbPointName.FCode = coordList[i].PointCode;
                            dbPointName.AddToDB(instance.DBConnection);
                            rawList[i].PointID = dbPointName.PointID;
                        }
                        RawDataControl.AddToDB_TSRawData(instance, rawList[i]);
                    }
                    stationRefPnt.TSRawID = rawList[i].RawID;
                    // refType
                    if (station.InstrumentCoordinate.Z.HasValue) {
                        if (coordList[i].Coordinate.Z.HasValue) {
                            stationRefPnt.RefType = RefType.Ref_3D;
                        } else {
                            stationRefPnt.RefType = RefType.Ref_2D;
                        }
                    } else {
                        stationRefPnt.RefType = RefType.Ref_2D;
                    }
                    stationRefPnt.AddToDB(instance.DBConnection);
                }
            }
        }
        /// <summary>
        /// Quick setup, stored through the same path as Known with only the setup way changed.
        /// </summary>
        public static void AddToDBQuickStation(DataCenter instance,
                                             Station station,
                                             SurveyCoordinate refInstCoord,
                                             TSRawData backSingtRaw,
                                             Angle? InputBsAngle,
                                             SurveyCoordinate refBsCoord) {

            AddToBaseStation(instance,
                     station,
                     refInstCoord,
                     backSingtRaw,
                     InputBsAngle,
                     refBsCoord,
                     SetupWay.Quick);
        }
        /// <summary>
        /// BaseXYZ setup: no instrument reference coordinate and no backsight reference, so
        /// RefInstCoordID becomes 0 and no reference point row is written.
        /// </summary>
        public static void AddToDBBaseXYZ(DataCenter instance,
                                          Station station,
                                          TSRawData backSingtRaw,
                                          Angle? InputBsAngle) {
            AddToBaseStation(instance,
                             station,
                             null,
                             backSingtRaw,
                             InputBsAngle,
                             null,
                             SetupWay.BaseXYZ);
        }
        /// <summary>
        /// Rewrites a stored station from an edited Station and works out the height shift dz for
        /// coordinates observed from it. Worked example: stored Zi 100.000 and Hi 1.500, new Zi
        /// 100.200 and Hi 1.550, gives dz = 0.200 + 0.050 = 0.250, so every observed coordinate
        /// with a height rises by 0.250.
        /// </summary>
        public static void UpdateStation(DataCenter instance, int stationID, Station station,
                                        SurveyCoordinate coordBM, TSRawData rawBM) {
            DbStation dbStation = DbStation.SearchDB(instance.DBConnection, stationID);
            Distance dz = Distance.DataEmpty;
            Distance zi = station.InstrumentCoordinate.Z;
            bool isNewBM = false;
            // When either height is missing the whole new Zi becomes the shift and the station is
            // treated as newly tied to a bench mark, which alone allows the reference point insert
            // further down.
            if (zi.HasValue && dbStation.Zi.HasValue) {
                dz = zi - dbStation.Zi;
            } else {
                dz = zi;
                isNewBM = true;
            }
            if (dbStation.Zi != station.InstrumentCoordinate.Z) {
                dbStation.Zi = station.InstrumentCoordinate.Z;
            }
            // A changed instrument height is added to the Zi difference computed above, so when both
            // Zi and Hi change both differences are applied to dependent coordinates.
            if (dbStation.Hi != station.InstrumentHeight) {
                Distance dh = station.InstrumentHeight - dbStation.Hi;
                dz = dz.HasValue ? dz + dh : dh;
                dbStation.Hi = station.InstrumentHeight;
            }
            // Equipment type and setup way are overwritten on every call, whether or not they
            // changed.
            dbStation.EquipmentType = station.EquipmentType;
            dbStation.SetupWay = station.SetupWay;
            if (station.DeltaF1F2 != dbStation.DeltaF1F2) {
                dbStation.DeltaF1F2 = station.DeltaF1F2;
            }
            // This save must precede the coordinate update, because heightless coordinates are
            // recomputed from the station as read back from the database.
            dbStation.UpdateToDB(instance.DBConnection);
            // Runs after the station row is saved; it is skipped when dz has no value, which happens
            // when the incoming Zi is empty and the height is unchanged.
            if (dz.HasValue) {
                StationControl.UpdateCoordinateZ(instance, dbStation.StationID, dz);
            }
            // The bench mark reference is added only when a coordinate is given and the height
            // path above marked the station as newly tied.
            if ((coordBM != null) && isNewBM) {
                DbStationRefPnt stationRefPnt = new DbStationRefPnt();
                stationRefPnt.StationID = dbStation.StationID;
                stationRefPnt.BSRawID = null;
                stationRefPnt.CoordID = coordBM.CoordID;
                // A RawID of 0 marks an observation not yet stored, so it is inserted here with a
                // point name row created first when it has no PointID.
                if (rawBM.RawID == 0) {
                    rawBM.StationID = dbStation.StationID;
                    if (rawBM.PointID == 0) {
                        DbPointNameControl dbPointName = new DbPointNameControl();
                        dbPointName.PointName = coordBM.PointName;
                        dbPointName.FCode = coordBM.PointCode;
                        dbPointName.AddToDB(instance.DBConnection);
                        rawBM.PointID = dbPointName.PointID;
                    }
                    RawDataControl.AddToDB_TSRawData(instance, rawBM);
                }
                stationRefPnt.TSRawID = rawBM.RawID;
                // Bench mark references carry no backsight ID and are tagged Ref_BM, which
                // separates them from the 2D and 3D references that the add paths create.
                stationRefPnt.RefType = RefType.Ref_BM;
                stationRefPnt.AddToDB(instance.DBConnection);
            }
        }

        /// <summary>
        /// Returns null when no row has the ID; otherwise it builds a full Station, including the
        /// backsight name (flag true).
        /// </summary>
        public static Station SearchDB(DataCenter instance, int stationID) {
            Station ret = null;
            DbStation dbSt = DbStation.SearchDB(instance.DBConnection, stationID);
            if (dbSt != null) {
                Station dumy = new Station();
                ret = DbStationToStation(instance, dbSt, dumy, true);
            }
            return ret;
        }

        /// <summary>
        /// Builds a Station as a copy of the template dumy, then fills it from the stored row. The
        /// instrument name comes from the point name row that StnPointID refers to, and flag
        /// decides whether the backsight name is also looked up.
        /// </summary>
        private static Station DbStationToStation(DataCenter instance,
                                       DbStation dbSt,
                                       Station dumy,
                                       bool flag) {
            Station ret = new Station(dumy);
            ret.SetBackSightAngle(dbSt.BSInputAngle);
            ret.SetInstrumentCoordinate(new Coordinate((double)(dbSt.Ni),
                                                       (double)(dbSt.Ei),
                                                       (double)(dbSt.Zi)));
            ret.SetInstrumentHeight(dbSt.Hi);
            ret.StationID = dbSt.StationID;
            // A row with no StnPointID reads back with an empty instrument name.
            if (!dbSt.StnPointID.HasValue) {
                ret.SetInstrumentName(string.Empty);
            } else if (dbSt.StnPointID.HasValue) {
                ret.SetInstrumentName
                (DbPointNameControl.SearchDB(instance.DBConnection, dbSt.StnPointID.Value).PointName);
            }
            ret.SetDeltaF1F2(dbSt.DeltaF1F2);
            // Missing setup way and date read back as Undefined and DateTime.MinValue.
            ret.SetupWay = dbSt.SetupWay == null ? SetupWay.Undefined : (SetupWay)dbSt.SetupWay;
            ret.SetupDate = dbSt.SetupDate == null ? DateTime.MinValue : (DateTime)dbSt.SetupDate;
            // Scale and correction settings come from the current station, not from the stored
            // row.
            ret.MapScale = instance.CurrentStation.MapScale;
            ret.CorrectionScale = instance.CurrentStation.CorrectionScale;
            ret.CurvatureRefractionParameter = instance.CurrentStation.CurvatureRefractionParameter;
            ret.CorrectionCurvatureRefraction = instance.CurrentStation.CorrectionCurvatureRefraction;
            ret.CorrectionProjection = instance.CurrentStation.CorrectionProjection;
            // Only the single-station lookup reads the backsight name; the list lookup skips it.
            if (flag) {
                List<DbBSRawData> _list = DbBSRawData.SearchDbByStationID(instance.DBConnection, dbSt.StationID);
                if (_list != null && _list.Count > 0) {
                    // Only the first backsight row's point name is used; a missing name row gives
                    // an empty backsight name.
                    DbPointNameControl dbPointName = DbPointNameControl.SearchDB(instance.DBConnection, _list[0].PointID);
                    String bsPointName = (dbPointName != null) ? dbPointName.PointName : string.Empty;
                    ret.SetBackSightName(bsPointName);
                }
            }
            // A missing equipment type reads back as Undefined.
            ret.EquipmentType = !dbSt.EquipmentType.HasValue ? EquipmentType.Undefined : dbSt.EquipmentType.Value;
            return ret;
        }

        /// <summary>
        /// Converts every stored station with flag false, so the returned stations carry no
        /// backsight name.
        /// </summary>
        public static List<Station> SearchDB(DataCenter instance) {
            List<Station> ret = null;
            List<DbStation> list = DbStation.SearchDB(instance.DBConnection, null);
            // Returns null rather than an empty list when no station is stored.
            if (Util.Find(list, 0) != null) {
                // One template is shared; each station is a fresh copy made from it by
                // DbStationToStation.
                Station dumy = new Station();
                foreach (DbStation st in list) {
                    Station oneStation = DbStationToStation(instance, st, dumy, false);
                    if (ret == null) {
                        ret = new List<Station>();
                    }
                    ret.Add(oneStation);
                }
            }

            return ret;
        }

        /// <summary>
        /// Deletes a station and its backsight rows only. Reference points, observations and
        /// coordinates linked to the station are not touched here.
        /// </summary>
        public static void DeleteStationWithBS(DataCenter instance, DbStation st) {
            try {
                // Backsight rows are removed before the station inside one transaction, so a
                // failure leaves both in place.
                instance.DBConnection.BeginTransaction();
                List<DbBSRawData> dbBsRaws = DbBSRawData.SearchDbByStationID(instance.DBConnection, st.StationID);
                if (dbBsRaws != null) {
                    foreach (DbBSRawData bs in dbBsRaws) {
                        bs.DeleteFromDB(instance.DBConnection);
                    }
                }
                st.DeleteFromDB(instance.DBConnection);
                instance.DBConnection.CommitTransaction();
            } catch (DCException e) {
                instance.DBConnection.RollBackTransaction();
                throw e;
            } catch {
                instance.DBConnection.RollBackTransaction();
                // Any failure other than DCException is rolled back and reported as a delete
                // error.
                throw new DCException(DCException.IDType.ErrorDeleteToDB);
            }
        }

        /// <summary>
        /// Full station delete in one transaction, in this order: basic measure points, then each
        /// reference point row with its observation and coordinate, then the station with its
        /// backsight rows if no raw data remains. Any failure rolls back the database work.
        /// </summary>
        public static void Delete_StationAndAllBasicMsrPnts(DataCenter instance, int stationID) {
            try {
                instance.DBConnection.BeginTransaction();
                #region "Basic Measursement Point"
                List<DbBasicMeasurePnt> dbBmps = DbBasicMeasurePnt.SearchDbByStationID(instance.DBConnection, stationID);
                if (dbBmps != null && dbBmps.Count > 0) {
                    foreach (DbBasicMeasurePnt bmp in dbBmps) {
                        // Each point is removed by ID through BasicMeasureControl, inside this
                        // method's transaction.
                        BasicMeasureControl.Delete_BasicMeasurePnt(instance, bmp.BasicMsrPntID);
                    }
                }
                #endregion

                #region "41G"
                List<DbStationRefPnt> dbStationRefPnts = DbStationRefPnt.SearchDbByStationID(instance.DBConnection, stationID);
                if (dbStationRefPnts != null && dbStationRefPnts.Count > 0) {
                    foreach (DbStationRefPnt refPnt in dbStationRefPnts) {

                        // The reference row is deleted before its observation and coordinate; the
                        // observation is then found through the TSRawID kept on the loaded row.
                        DbStationRefPnt.DeleteFromDB(instance.DBConnection, refPnt.StationRefPntID);

                        // Each reference observation is deleted together with the coordinate it
                        // produced, and that coordinate is also dropped from the in-memory lists.
                        if (refPnt.TSRawID.HasValue == true) {

                            DbTSRawData dbTsRaw =
 DbTSRawData.SearchDB(instance.DBConnection, (int)refPnt.TSRawID);
                            if (dbTsRaw != null) {
                                dbTsRaw.DeleteFromDB(instance.DBConnection, true);
                                if (dbTsRaw.CoordID.HasValue == true) {
                                    DbCoordinate dbCoord =
               DbCoordinate.SearchDB(instance.DBConnection, (int)dbTsRaw.CoordID);
                                    if (dbCoord != null) {
                                        dbCoord.DeleteFromDB(instance.DBConnection);
                                        CoordinateControl.RemoveFromGlobalList(instance, dbCoord);
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                // The station row and its backsight rows are removed only when no raw data remains
                // on it; otherwise the station stays and only its reference points go.
                if (DbStation.CountRawData(instance.DBConnection, stationID) == 0) {
                    List<DbBSRawData> dbBsRaws = DbBSRawData.SearchDbByStationID(instance.DBConnection, stationID);
                    if (dbBsRaws != null) {
                        foreach (DbBSRawData bs in dbBsRaws) {
                            bs.DeleteFromDB(instance.DBConnection);
                        }
                    }
                    DbStation.DeleteFromDB(instance.DBConnection, stationID);
                }

                instance.DBConnection.CommitTransaction();
            } catch (DCException e) {
                instance.DBConnection.RollBackTransaction();
                throw e;
            } catch {
                instance.DBConnection.RollBackTransaction();
                // Errors other than DCException are reported as a delete error after the rollback.
                throw new DCException(DCException.IDType.ErrorDeleteToDB);
            }
        }

        /// <summary>
        /// Checks whether the raw data count equals the basic measure point count; for example, 5
        /// raw observations with 5 points gives true, and 5 with 4 gives false.
        /// </summary>
        public static Boolean CanDeleteTheStation(DataCenter instance, int stationID) {
            List<DbBasicMeasurePnt> dbBmps = DbBasicMeasurePnt.SearchDbByStationID(instance.DBConnection, stationID);
            // A null point list counts as zero, so a station with no raw data and no points can be
            // deleted.
            int bmps = (dbBmps == null) ? 0 : dbBmps.Count;
            // Deletion is allowed only when every raw observation on the station belongs to a
            // basic measure point, since those are the ones the full delete removes.
            if (DbStation.CountRawData(instance.DBConnection, stationID) != bmps) {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Decides whether a coordinate may be tied to a station as its bench mark.
        /// </summary>
        public static Boolean CanUseTheCoordinateForBenchMark(DataCenter instance, int stationID,
                                                              SurveyCoordinate coordinate) {

            // An ID of 0 on either side means there is no stored row to link, so the answer is
            // false.
            if (stationID == 0 || coordinate.CoordID == 0) {
                return false;
            }

            // Coordinates not produced by measurement can always serve as a bench mark; a measured
            // one is refused when it was observed from this same station.
            if (coordinate.DataSource != SurveyCoordinate.DataSourceT.Measure) {
                return true;
            }
            List<DbTSRawData> dbsDbTSRawDatas =
        DbTSRawData.SearchDbByCoordID(instance.DBConnection, coordinate.CoordID);
            if (dbsDbTSRawDatas != null) {
                foreach (DbTSRawData tsRaw in dbsDbTSRawDatas) {
                    if (tsRaw.StationID == stationID) {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns null when the station list is null or no station qualifies. Reverse changes the
        /// list from GetStationListFromDB in place, and each candidate is fully reloaded through
        /// SearchDB.
        /// </summary>
        public static Station GetLastStation(DataCenter instance) {
            List<DbStation> dbStations = DbStation.GetStationListFromDB(instance.DBConnection);
            if (dbStations != null) {
                // Stations are walked newest first; the first one with a stored name, or a BaseXYZ
                // setup without a name, is returned.
                dbStations.Reverse();
                for (int i = 0; i < dbStations.Count; i++) {
                    Station st = GetStationWithStaionName(instance, dbStations[i]);
                    if (st != null) {
                        return st;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Loads the station by ID and checks the stored name separately through GetStationName, so
        /// an empty InstrumentName on the loaded Station is not what decides the result.
        /// </summary>
        private static Station GetStationWithStaionName(DataCenter instance, DbStation dbStation) {
            Station station = StationControl.SearchDB(instance, dbStation.StationID);
            if (station != null) {
                // An unnamed station is usable only as a BaseXYZ setup; other unnamed setups are
                // skipped.
                if (GetStationName(instance, dbStation) == string.Empty) {
                    if (station.SetupWay == SetupWay.BaseXYZ) {
                        return station;
                    }
                    return null;
                } else {
                    return station;
                }
            } else {
                return null;
            }
        }
        /// <summary>
        /// Returns an empty string when there is no name ID, when the ID is 0, when the name row is
        /// missing, or when its name is empty.
        /// </summary>
        private static String GetStationName(DataCenter instance, DbStation station) {
            if (station.StnPointID.HasValue == true && station.StnPointID.Value != 0) {
                DbPointNameControl dbPt =
                    DbPointNameControl.SearchDB(instance.DBConnection, station.StnPointID.Value);
                if (dbPt != null && !String.IsNullOrEmpty(dbPt.PointName)) {
                    return dbPt.PointName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Renames a station's point and returns true only when something was written; a missing
        /// station row gives false. The path depends on whether the station already points at a
        /// name row.
        /// </summary>
        public static Boolean UpdateToDB_Station(DataCenter instance, int id, string pointName) {
            Boolean ret = false;
            DbStation station = DbStation.SearchDB(instance.DBConnection, id);
            if (station != null) {
                if (station.StnPointID.HasValue) {
                    ret = UpdateToDB_StnPointName(instance, station, pointName);
                } else {
                    ret = UpdateToDB_StnPointNameEx(instance, station, pointName);
                }
                return ret;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Returns true only when the height differed and was saved. Unlike
        /// UpdataToDB_InstrumentHeight, it leaves dependent coordinates as they were.
        /// </summary>
        public static Boolean UpdateToDB_StationInstrument(DataCenter instance, Station st) {
            Boolean ret = false;
            DbStation station = DbStation.SearchDB(instance.DBConnection, st.StationID);
            if (station != null) {
                // Only the height row is written; dependent coordinates are not shifted here.
                if (station.Hi != st.InstrumentHeight) {
                    station.Hi = st.InstrumentHeight;
                    station.UpdateToDB(instance.DBConnection);
                    ret = true;
                }
                return ret;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Returns false when the name is unchanged. Example: a stored "A" with a new "A" gives
        /// false, while a stored "A" with a new "B" renames that row and gives true.
        /// </summary>
        private static Boolean UpdateToDB_StnPointName(DataCenter instance,
                                        DbStation station,
                                        String pointName) {
            DbPointNameControl pointname =
                DbPointNameControl.SearchDB(instance.DBConnection, station.StnPointID.Value);
            // An existing name row is renamed in place; an empty one gets a new name row instead,
            // so the stored empty row is left unchanged.
            if (String.IsNullOrEmpty(pointname.PointName) == false) {
                if (pointname.PointName != pointName) {
                    pointname.PointName = pointName;
                    pointname.UpdateToDB(instance.DBConnection);
                    return true;
                } else {
                    return false;
                }
            } else {
                // The stored name is empty, so a new name row is added and the station is pointed
                // at it.
                if (pointname.PointName != pointName) {
                    AddToDB_PointNameCtrl(instance, station, pointName);
                    return true;
                } else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Used for a station that has no name row. A non-empty name gets a new row; an empty name
        /// clears StnPointID and saves only for a local coordinate station, and returns false
        /// otherwise.
        /// </summary>
        private static Boolean UpdateToDB_StnPointNameEx(DataCenter instance,
                                          DbStation station,
                                          String pointName) {

            if (String.IsNullOrEmpty(pointName) == false) {
                AddToDB_PointNameCtrl(instance, station, pointName);
                return true;
            } else {
                //  一覧では未定義表示にしているため pointNameを DEF," "だけにしない
                if (station.LocalCoordSys) {
                    station.StnPointID = null;
                    station.UpdateToDB(instance.DBConnection);
                    return true;
                } else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Always inserts a new name row, even if one with the same name exists, then points the
        /// station at it and saves the station. AddToDB_BSPointName, by contrast, reuses matching
        /// rows.
        /// </summary>
        private static void AddToDB_PointNameCtrl(DataCenter instance,
                                        DbStation station,
                                        String pointName) {
            DbPointNameControl dbPointname = new DbPointNameControl();
            dbPointname.PointName = pointName;
            dbPointname.AddToDB(instance.DBConnection);
            station.StnPointID = dbPointname.PointID;
            station.UpdateToDB(instance.DBConnection);
        }
        /// <summary>
        /// Returns true only when the height changed beyond rounding, in which case the row is
        /// saved and the coordinates are shifted.
        /// </summary>
        public static Boolean UpdataToDB_InstrumentHeight(DataCenter instance
                        , int id, Distance hi) {
            Boolean ret = false;
            DbStation station = DbStation.SearchDB(instance.DBConnection, id);
            // Compared with rounding, so a height that differs only below display precision causes
            // no update or coordinate shift.
            if (RoundCalc.Compare(hi, station.Hi) != 0) {
                ret = UpdataToDB_InstrumentHeight(instance, station, hi);
            }
            return ret;
        }

        /// <summary>
        /// dz is the new height minus the old; for example, Hi 1.500 to 1.620 gives dz 0.120. The
        /// station row is saved before the shift because heightless coordinates are recomputed from
        /// the stored station.
        /// </summary>
        private static Boolean UpdataToDB_InstrumentHeight(DataCenter instance,
                                DbStation station,
                                Distance hi) {
            Distance dz = hi - station.Hi;
            station.Hi = hi;
            station.UpdateToDB(instance.DBConnection);
            StationControl.UpdateCoordinateZ(instance, station.StationID, dz);
            return true;
        }
        private static void UpdateCoordinateZ(DataCenter instance, int stationID, Distance dZ) {
            // A station ID of 0 or an empty shift is rejected before any coordinate is touched.
            Boolean listChange = false;
            if (stationID == 0) {
                throw new DCException(DCException.IDType.ErrorInput);
            }
            if (!dZ.HasValue) {
                throw new DCException(DCException.IDType.ErrorInput);
            }
            // DCException passes through unchanged, and any other failure in the coordinate update
            // or list rebuild becomes ErrorUpdateToDB.
            try {
                listChange = UpdateToDB_Coordinate(instance, stationID, dZ);
                // The global ListSS is refreshed only when at least one coordinate was rewritten.
                if (listChange) {
                    SetGlobalListSS(instance);
                }
            } catch (DCException e) {
                throw e;
            } catch {
                throw new DCException(DCException.IDType.ErrorUpdateToDB);
            }
        }

        /// <summary>
        /// For each observation from the station that has a coordinate ID, rewrites the coordinate
        /// it produced. Returns false when there are no observations or none had a stored
        /// coordinate, and true when at least one was rewritten.
        /// </summary>
        private static Boolean UpdateToDB_Coordinate(DataCenter instance, int stationID, Distance dZ) {
            List<DbTSRawData> raws =
        DbTSRawData.SearchDbByStationID(instance.DBConnection, stationID);
            if (raws == null) {
                return false;
            }
            Boolean retFlag = false;
            foreach (DbTSRawData raw in raws) {
                if (raw.CoordID.HasValue) {
                    DbCoordinate coordinate =
                        DbCoordinate.SearchDB(instance.DBConnection, raw.CoordID.Value);
                    if (coordinate != null) {
                        Coordinate coord;
                        if (coordinate.CoordValue.Z.HasValue) {

                            // Coordinates with a height are shifted by dZ; for example Z 10.000
                            // with dZ 0.150 becomes 10.150.
                            Distance z = coordinate.CoordValue.Z + dZ;
                            // North and east are kept; only the height changes.
                            coord = new Coordinate((double)coordinate.CoordValue.N,
                                                   (double)coordinate.CoordValue.E,
                                                   (double)z);
                        } else {
                            // Coordinates without a height are recomputed from the stored
                            // observation using the station as it now reads from the database, so
                            // the station row must already be updated before this runs.
                            coord = StationControl.SearchDB(instance, stationID)
                                .GetTargetCoordinate(RawDataControl.ConvertToDc(instance, raw));
                        }
                        // The new value replaces the stored one, so calling this twice with the
                        // same dZ shifts heighted coordinates twice.
                        coordinate.CoordValue = coord;
                        coordinate.UpdateToDB(instance.DBConnection);
                        retFlag = true;
                    }
                }
            }
            return retFlag;
        }
        internal static void SetGlobalListSS(DataCenter instance) {
            // Clearing empties the old list object before the new one is assigned, so anything
            // still holding that old list sees it empty.
            instance.CoordinateControlList.ListSS.Clear();
            // Type 96 selects the coordinate records held in ListSS; the list is rebuilt from the
            // database after heights change and never left null.
            instance.CoordinateControlList.ListSS = DbCoordinate.SearchDbByType(instance.DBConnection, 96);
            if (instance.CoordinateControlList.ListSS == null) {
                instance.CoordinateControlList.ListSS = new List<DbCoordinate>();
            }
        }
        /// <summary>
        /// Rebuilds ListXSec from the coordinates recorded by the cross-section measurement
        /// function, using the same clear-and-replace steps as ListSS and never leaving it null.
        /// </summary>
        internal static void SetGlobalListXSec(DataCenter instance) {
            instance.CoordinateControlList.ListXSec.Clear();
            instance.CoordinateControlList.ListXSec =
        DbCoordinate.SearchDbByRecordedFunction(instance.DBConnection, RecordedFunction.XSecCoordMeasure);
            if (instance.CoordinateControlList.ListXSec == null) {

                instance.CoordinateControlList.ListXSec = new List<DbCoordinate>();
            }
        }

        /// <summary>
        /// Inserts the station row in its own transaction, adding a point name row for a non-empty
        /// instrument name. It writes the new StationID and SetupDate back onto the caller's
        /// Station, and every backsight and reference point row added afterwards depends on that
        /// ID.
        /// </summary>
        private static void AddToDB_Station(DataCenter instance,
                         Station station,
                         Boolean localFlag) {
            try {
                instance.DBConnection.BeginTransaction();
                DbStation dbSt = new DbStation();
                dbSt.LocalCoordSys = localFlag;
                dbSt.Ni = station.InstrumentCoordinate.N;
                dbSt.Ei = station.InstrumentCoordinate.E;
                dbSt.Zi = station.InstrumentCoordinate.Z;
                dbSt.Hi = station.InstrumentHeight;
                dbSt.BSInputAngle = station.BackSightAngle;
                dbSt.DeltaF1F2 = station.DeltaF1F2;
                // A name row is added only for a non-empty instrument name; otherwise StnPointID
                // stays null and the station reads back with an empty name.
                if (station.InstrumentName != null && station.InstrumentName.Length > 0) {
                    DbPointNameControl dbPoint = new DbPointNameControl();
                    dbPoint.PointName = station.InstrumentName;
                    dbPoint.AddToDB(instance.DBConnection);
                    dbSt.StnPointID = dbPoint.PointID;
                }
                dbSt.SetupWay = station.SetupWay;
                dbSt.EquipmentType = station.EquipmentType;
                // The setup date is stamped in UTC at save time and copied back onto the Station
                // below.
                dbSt.SetupDate = DateTime.UtcNow;
                // A RefInstCoordID of 0 means no reference coordinate and leaves CoordID unset.
                if (station.RefInstCoordID != 0) {
                    dbSt.CoordID = station.RefInstCoordID;
                }
                dbSt.Note = station.Note;
                dbSt.AddToDB(instance.DBConnection);
                station.StationID = dbSt.StationID;
                station.SetupDate = (DateTime)dbSt.SetupDate;
                instance.DBConnection.CommitTransaction();
                // Written after commit so the returned station ID refers to a stored row.
                JobReturnPrmIO.WriteStation(dbSt.StationID, station.IsUseControlAndBMPoint);
            } catch (DCException e) {
                instance.DBConnection.RollBackTransaction();
                throw e;
            } catch {
                instance.DBConnection.RollBackTransaction();
                throw new DCException(DCException.IDType.ErrorAddToDB);
            }
        }

        /// <summary>
        /// Copies the backsight observation into a new row, resolves its point name and inserts it,
        /// all in one transaction. The Station must already carry its StationID, and the reference
        /// row links to the new BSRawID.
        /// </summary>
        private static void AddToDB_BSRaw(DataCenter instance,
                         TSRawData backSingtRaw,
                         Station station,
                         SurveyCoordinate refBsCoord) {
            try {
                instance.DBConnection.BeginTransaction();
                DbBSRawData bsRaw = new DbBSRawData();
                bsRaw.HA = backSingtRaw.HorizontalAngle;
                bsRaw.VA = backSingtRaw.VerticalAngle;
                bsRaw.SD = backSingtRaw.SlopeDistance;
                bsRaw.Ht = backSingtRaw.TargetHeight;
                bsRaw.MsrDate = backSingtRaw.TimeStamp;
                bsRaw.Pressure = backSingtRaw.Pressure;
                bsRaw.PrismConst = backSingtRaw.PrismConst;
                bsRaw.Temperature = backSingtRaw.Temperature;
                bsRaw.PPM = backSingtRaw.PPM;
                // Accuracy and target type are stored as their integer enum values.
                bsRaw.Accuracy = (int)backSingtRaw.Accuracy;
                bsRaw.TargetType = (int)backSingtRaw.TargetType;
                bsRaw.StationID = station.StationID;
                AddToDB_BSPointName(instance, backSingtRaw, station, bsRaw);
                bsRaw.AddToDB(instance.DBConnection);
                // A backsight on a known coordinate also gets a reference point row, 3D only when
                // the instrument has a height.
                if (refBsCoord != null) {
                    DbStationRefPnt refpnt = new DbStationRefPnt();
                    refpnt.StationID = station.StationID;
                    refpnt.BSRawID = bsRaw.BSRawID;
                    refpnt.CoordID = refBsCoord.CoordID;
                    refpnt.TSRawID = null;
                    if (station.InstrumentCoordinate.Z.HasValue) {
                        refpnt.RefType = RefType.Ref_3D;
                    } else {
                        refpnt.RefType = RefType.Ref_2D;
                    }
                    refpnt.AddToDB(instance.DBConnection);
                }
                instance.DBConnection.CommitTransaction();
            } catch (DCException e) {
                instance.DBConnection.RollBackTransaction();
                throw e;
            } catch {
                instance.DBConnection.RollBackTransaction();
                throw new DCException(DCException.IDType.ErrorAddToDB);
            }
        }

        /// <summary>
        /// Sets only bsRaw.PointID and runs inside the caller's transaction. Example: with no
        /// observed name and a station BackSightName of BS1 that already has a row, the first
        /// matching row's PointID is reused.
        /// </summary>
        private static void AddToDB_BSPointName(DataCenter instance,
                                      TSRawData backSingtRaw,
                                      Station station,
                                      DbBSRawData bsRaw) {
            String pointname;
            // The observed point name wins over the name typed at setup; an existing name row is
            // reused by its first match, otherwise a new one is added, even for an empty name.
            if (!string.IsNullOrEmpty(backSingtRaw.PointName)) {
                pointname = backSingtRaw.PointName;       //  TS
            } else {
                pointname = station.BackSightName;        //  StationInput
            }
            DbPointNameControl pointnameCtrl = null;
            if (string.IsNullOrEmpty(pointname) == false) {
                List<DbPointNameControl> dbPtName = null;

                dbPtName = DbPointNameControl.SearchDbByName(instance.DBConnection, pointname);
                if (dbPtName != null && dbPtName.Count > 0) {
                    pointnameCtrl = dbPtName[0];
                }
            }

            // Reached when no name was found or the name is empty; in the empty case a new row
            // with an empty name is still added.
            if (pointnameCtrl == null) {
                pointnameCtrl = new DbPointNameControl();
                pointnameCtrl.PointName = pointname;
                pointnameCtrl.AddToDB(instance.DBConnection);
            }
            bsRaw.PointID = pointnameCtrl.PointID;
        }

        /// <summary>
        /// Public form for adding a backsight to an already saved station without a reference point
        /// row; it is otherwise the same as the private overload.
        /// </summary>
        public static void AddToDB_BSRaw(DataCenter instance,
                         TSRawData backSingtRaw,
                         Station station) {
            try {
                instance.DBConnection.BeginTransaction();
                DbBSRawData bsRaw = new DbBSRawData();
                bsRaw.HA = backSingtRaw.HorizontalAngle;
                bsRaw.VA = backSingtRaw.VerticalAngle;
                bsRaw.SD = backSingtRaw.SlopeDistance;
                bsRaw.Ht = backSingtRaw.TargetHeight;
                bsRaw.MsrDate = backSingtRaw.TimeStamp;
                bsRaw.Pressure = backSingtRaw.Pressure;
                bsRaw.PrismConst = backSingtRaw.PrismConst;
                bsRaw.Temperature = backSingtRaw.Temperature;
                bsRaw.PPM = backSingtRaw.PPM;
                bsRaw.Accuracy = (int)backSingtRaw.Accuracy;
                bsRaw.TargetType = (int)backSingtRaw.TargetType;
                bsRaw.StationID = station.StationID;
                AddToDB_BSPointName(instance, backSingtRaw, station, bsRaw);
                // The name row from AddToDB_BSPointName and this backsight row are committed
                // together or rolled back together.
                bsRaw.AddToDB(instance.DBConnection);
                instance.DBConnection.CommitTransaction();
            } catch (DCException e) {
                instance.DBConnection.RollBackTransaction();
                throw e;
            } catch {
                instance.DBConnection.RollBackTransaction();
                throw new DCException(DCException.IDType.ErrorAddToDB);
            }
        }

        #endregion
    }
}
