/*
 * Exports raw total-station observations as a list of text records and leaves import unsupported.
 * ExportExecute writes one A header and one B header dated from the earliest backsight. Then for
 * each station it merges, sorts and walks that station's observations, adding B, C, D and E
 * records around the first one and an F record for every observation. A Z record closes the
 * output. The last B and C texts are carried between calls by ref so repeated identical records
 * are suppressed. The internal Create*BlockString helpers format single records and are also used
 * for the measurement-data path.
 */
namespace ObveDex.Mobile.DataExchange
{
    using System;
    using System.Collections.Generic;
    using ObveDex.Mobile.App;
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.Communications;
    using ObveDex.Mobile.DBManager;

    // class APARawState --------------------------------------------------------
    internal class APARawState : State
    {
        // method ---------------------------------------------------------------
        #region "public APARawState()"
        public APARawState()
        {
        }
        #endregion (constructor)

        #region "public override State ImportExecute(Context context, DataExchangeParam param, string strLine)"
        public override State ImportExecute(Context context, DataExchangeParam param, string strLine)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region "public override State ExportExecute(Context context, DataExchangeParam param, out List<string> stringList)"
        /// <summary>
        /// Returning null ends the export here; a caller loop such as CSVContext.Export stops
        /// pulling states when it receives null.
        /// </summary>
        public override State ExportExecute(Context context, DataExchangeParam param, out List<string> stringList)
        {
            // The out list is created first so callers always get a list, even when the guard
            // below fails and nothing is written.
            stringList = new List<string>();

            if ((context != null) && (param != null) && (param.DataCenter != null) && (param.DataCenter.DBConnection != null))
            {
                DBConnection dbConnection = param.DataCenter.DBConnection;
                List<DbStation> stationList = DbStation.GetStationListFromDB(dbConnection);
                // With no first station, export aborts with ERR_NODATA rather than producing a
                // file holding only headers.
                if (Util.Find(stationList, 0) == null)
                {
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
                }

                // These hold the text of the last B and C records written; the later Add helpers
                // compare against them so an unchanged record is not repeated.
                string lastBBlock = string.Empty;
                string lastCBlock = string.Empty;
                AddList_BlockA(param, ref stringList);
                AddList_BlockB(param, dbConnection, stationList, ref lastBBlock, ref stringList);

                // Per station the order is B (only if its date differs), C, D and E around the
                // first observation, then an F for that and each later observation. Later
                // observations add only a changed C and their F.
                foreach (DbStation station in stationList)
                {
                    List<DbTSRawData> tsRawDataList = GetStationRawList(dbConnection, station);

                    bool first = true;
                    // F numbering restarts at 1 for each station; for example, the third
                    // observation of a station gets direction index 3, printed as 003.
                    int index = 1;
                    foreach (DbTSRawData tsRawData in tsRawDataList)
                    {
                        // Cancellation is checked once per observation, so a long export can stop
                        // between F records.
                        CheckCancel(context);
                        if (first)
                        {
                            AddList_BlockBAgain(param, tsRawData, ref lastBBlock, ref lastCBlock, ref stringList);
                        }
                        AddList_BlockC(param.Settings, tsRawData, ref lastCBlock, ref stringList);
                        if (first)
                        {
                            AddList_BlockD(dbConnection, station, tsRawDataList, ref stringList);
                            AddList_BlockE(ref stringList);
                            first = false;
                        }
                        AddList_BlockF(param, dbConnection, index, tsRawData, station, ref stringList);
                        index++;
                    }
                }

                AddList_BlockZ(ref stringList);
            }
            return null;
        }
        #endregion

        #region "private static List<DbTSRawData> GetStationRawList(DBConnection dbConnection, DbStation station)"
        /// <summary>
        /// Basic-measurement and stake-out observations of the station are merged into one list,
        /// sorted by measurement time. Stake-out records are appended only when both searches
        /// returned a list. If the basic search returns null, the result stays null unless a
        /// backsight record is inserted.
        /// </summary>
        private static List<DbTSRawData> GetStationRawList(DBConnection dbConnection, DbStation station)
        {
            if ((dbConnection != null) && (station != null))
            {
                List<DbTSRawData> bmTSRawDataList = null;
                DbBasicMeasurePnt.SearchDbByStationID(dbConnection, station.StationID, out bmTSRawDataList);
                List<DbTSRawData> soTSRawDataList = null;
                DbStakeOut.SearchDbByStationID(dbConnection, station.StationID, out soTSRawDataList);
                if ((bmTSRawDataList != null) && (soTSRawDataList != null))
                {
                    bmTSRawDataList.AddRange(soTSRawDataList);
                }

                // Stations not on a local coordinate system get a synthetic backsight observation
                // built from their first backsight record.
                if (!station.LocalCoordSys)
                {
                    InsertStationRawData(dbConnection, station, ref bmTSRawDataList);
                }

                // Sorting happens only when the list has a first element, so a null list is
                // returned as is.
                if (Util.Find(bmTSRawDataList, 0) != null)
                {
                    bmTSRawDataList.Sort(MsrDate);
                }
                return bmTSRawDataList;
            }
            return null;
        }
        #endregion

        #region "private static bool InsertStationRawData(DBConnection dbConnection, DbStation station, ref List<DbTSRawData> tsRawDataList)"
        /// <summary>
        /// Copies the station's first backsight record into a new observation and puts it at index
        /// 0, creating the list if needed. The following sort in GetStationRawList may move it.
        /// Returns false when there is no backsight record.
        /// </summary>
        private static bool InsertStationRawData(DBConnection dbConnection, DbStation station, ref List<DbTSRawData> tsRawDataList)
        {
            if ((dbConnection != null) && (station != null))
            {
                List<DbBSRawData> bsRawDataList = DbBSRawData.SearchDbByStationID(dbConnection, station.StationID);
                if (bsRawDataList != null)
                {
                    DbBSRawData dbBSRawData = Util.Find(bsRawDataList, 0);
                    if (dbBSRawData != null)
                    {
                        DbTSRawData dbTSRawData = new DbTSRawData();
                        dbTSRawData.Accuracy = dbBSRawData.Accuracy;
                        // The horizontal angle is the station's entered backsight angle, not an
                        // angle read from the backsight record.
                        dbTSRawData.HA = station.BSInputAngle;
                        dbTSRawData.Ht = dbBSRawData.Ht;
                        dbTSRawData.MsrDate = dbBSRawData.MsrDate;
                        dbTSRawData.PointID = dbBSRawData.PointID;
                        dbTSRawData.PPM = dbBSRawData.PPM;
                        dbTSRawData.Pressure = dbBSRawData.Pressure;
                        dbTSRawData.PrismConst = dbBSRawData.PrismConst;
                        dbTSRawData.SD = dbBSRawData.SD;
                        dbTSRawData.StationID = dbBSRawData.StationID;
                        dbTSRawData.TargetType = dbBSRawData.TargetType;
                        dbTSRawData.Temperature = dbBSRawData.Temperature;
                        dbTSRawData.VA = dbBSRawData.VA;

                        if (tsRawDataList == null)
                        {
                            tsRawDataList = new List<DbTSRawData>();
                        }
                        tsRawDataList.Insert(0, dbTSRawData);
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region "private static int MsrDate(DbTSRawData lhs, DbTSRawData rhs)"
        /// <summary>
        /// Comparison for List.Sort giving ascending measurement time; DateTime.Compare looks only
        /// at ticks, so the Kind of the two values does not matter.
        /// </summary>
        private static int MsrDate(DbTSRawData lhs, DbTSRawData rhs)
        {
            return DateTime.Compare(lhs.MsrDate, rhs.MsrDate);
        }
        #endregion

        #region "private static bool AddList_BlockA(DataExchangeParam param, ref List<string> stringList)"
        private static bool AddList_BlockA(DataExchangeParam param, ref List<string> stringList)
        {
            if ((param != null) && (stringList != null))
            {
                stringList.Add(CreateABlockString(param));
                return true;
            }
            return false;
        }
        #endregion

        #region "private static bool AddList_BlockB(DataExchangeParam param, DBConnection dbConnection, List<DbStation> stationList, ref string lastBBlock, ref List<string> stringList)"
        /// <summary>
        /// Writes the first B record, dated with the earliest backsight time found over all
        /// stations. The text is remembered in lastBBlock so a station whose first observation
        /// falls on the same local date does not emit another B.
        /// </summary>
        private static bool AddList_BlockB(DataExchangeParam param, DBConnection dbConnection, List<DbStation> stationList, ref string lastBBlock, ref List<string> stringList)
        {
            if ((param != null) && (stationList != null))
            {
                DateTime msrDate = GetMsrDate(dbConnection, stationList);
                string strBlockB = CreateBBlockString(param.Job.JobName, param.Const.InstrumentName, param.Const.SerialNumber, null, msrDate);
                lastBBlock = strBlockB;
                stringList.Add(strBlockB);
                return true;
            }
            return false;
        }
        #endregion

        #region "private static DateTime GetMsrDate(DBConnection dbConnection, List<DbStation> stationList)"
        /// <summary>
        /// Starts from DateTime.MaxValue tagged Utc and keeps the earliest backsight MsrDate of all
        /// stations. Each fetched date is re-tagged Utc so ToLocalTime later converts it.
        /// </summary>
        private static DateTime GetMsrDate(DBConnection dbConnection, List<DbStation> stationList)
        {
            DateTime msrDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            if ((dbConnection != null) && (stationList != null))
            {
                foreach (DbStation station in stationList)
                {
                    List<DbBSRawData> bsRawDataList = DbBSRawData.SearchDbByStationID(dbConnection, station.StationID);
                    if (bsRawDataList != null)
                    {
                        foreach (DbBSRawData bsRawData in bsRawDataList)
                        {
                            bsRawData.MsrDate = new DateTime(bsRawData.MsrDate.Ticks, DateTimeKind.Utc);
                            if (msrDate > bsRawData.MsrDate)
                            {
                                msrDate = bsRawData.MsrDate;
                            }
                        }

                        // Only while no earlier date has been found, the station's raw
                        // observations are used instead. Because the current value is MaxValue,
                        // the first observation below it is taken and the scan stops. If no
                        // station has any date, MaxValue is returned.
                        if (msrDate == DateTime.MaxValue)
                        {
                            List<DbTSRawData> bmRawDataList = DbTSRawData.SearchDbByStationID(dbConnection, station.StationID);
                            if (bmRawDataList != null)
                            {
                                foreach (DbTSRawData bmRawData in bmRawDataList)
                                {
                                    bmRawData.MsrDate = new DateTime(bmRawData.MsrDate.Ticks, DateTimeKind.Utc);
                                    if (msrDate > bmRawData.MsrDate)
                                    {
                                        msrDate = bmRawData.MsrDate;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return msrDate;
        }
        #endregion

        #region "private static bool AddList_BlockBAgain(DataExchangeParam param, DbTSRawData tsRawData, ref string lastBBlock, ref string lastCBlock, ref List<string> stringList)"
        /// <summary>
        /// Builds a B record from the date of a station's first observation and adds it only if its
        /// text differs from the last B. Adding a new B clears lastCBlock, so the next C record is
        /// written again under the new header.
        /// </summary>
        private static bool AddList_BlockBAgain(DataExchangeParam param, DbTSRawData tsRawData, ref string lastBBlock, ref string lastCBlock, ref List<string> stringList)
        {
            if ((param != null) && (tsRawData != null))
            {
                DateTime time = new DateTime(tsRawData.MsrDate.Ticks, DateTimeKind.Utc);
                string strBlockB = CreateBBlockString(param.Job.JobName, param.Const.InstrumentName, param.Const.SerialNumber, null, time);
                if (string.Compare(lastBBlock, strBlockB) != 0)
                {
                    lastBBlock = strBlockB;
                    stringList.Add(strBlockB);
                    lastCBlock = string.Empty;
                }
                return true;
            }
            return false;
        }
        #endregion

        #region "private static bool AddList_BlockC(DataExchangeParam.SettingsPrm observ, DbTSRawData tsRawData, ref string lastCBlock, ref List<string> stringList)"
        /// <summary>
        /// Weather is written as undefined with wind scale 0. The C record is added only when its
        /// text differs from the previous C, so consecutive observations with the same temperature,
        /// pressure and ppm share one record.
        /// </summary>
        private static bool AddList_BlockC(DataExchangeParam.SettingsPrm observ, DbTSRawData tsRawData, ref string lastCBlock, ref List<string> stringList)
        {
            if ((observ != null) && (tsRawData != null) && (stringList != null))
            {
                string strBlockC = CreateCBlockString(WeatherCode.Undefined, 0, tsRawData.Temperature, tsRawData.Pressure, tsRawData.PPM, observ.Meteorological);
                if (string.Compare(lastCBlock, strBlockC) != 0)
                {
                    stringList.Add(strBlockC);
                    lastCBlock = strBlockC;
                }
                return true;
            }
            return false;
        }
        #endregion

        #region "private static bool AddList_BlockD(DBConnection dbConnection, DbStation station, List<DbTSRawData> tsRawDataList, ref List<string> stringList)"
        /// <summary>
        /// The D record is written once per station and covers the whole sorted observation list,
        /// so its count and time range describe all of the station's observations.
        /// </summary>
        private static bool AddList_BlockD(DBConnection dbConnection, DbStation station, List<DbTSRawData> tsRawDataList, ref List<string> stringList)
        {
            if ((dbConnection != null) && (station != null) && (tsRawDataList != null))
            {
                string stnPointName = GetStationName(dbConnection, station);

                string strBlockD = CreateDBlockString(stnPointName, station.Hi, tsRawDataList);
                stringList.Add(strBlockD);
                return true;
            }
            return false;
        }
        #endregion

        #region "private static string GetStationName(DBConnection dbConnection, DbStation station)"
        /// <summary>
        /// Returns an empty name when the station has no point ID or the point name lookup finds
        /// nothing.
        /// </summary>
        private static string GetStationName(DBConnection dbConnection, DbStation station)
        {
            string stnPointName = string.Empty;
            if (station.StnPointID.HasValue)
            {
                DbPointNameControl dbPointNameControl = DbPointNameControl.SearchDB(dbConnection, station.StnPointID.Value);
                if (dbPointNameControl != null)
                {
                    stnPointName = dbPointNameControl.PointName;
                }
            }
            return stnPointName;
        }
        #endregion

        #region "private static bool AddList_BlockE(ref List<string> stringList)"
        private static bool AddList_BlockE(ref List<string> stringList)
        {
            if (stringList != null)
            {
                stringList.Add(CreateEBlockString(false));
                return true;
            }
            return false;
        }
        #endregion

        #region "private static bool AddList_BlockF(DataExchangeParam param, DBConnection dbConnection, int index, DbTSRawData tsRawData, DbStation station, ref List<string> stringList)"
        /// <summary>
        /// The F record is added even when CreateFBlockStringByTSRawData returns an empty string
        /// because the point was not found.
        /// </summary>
        private static bool AddList_BlockF(DataExchangeParam param, DBConnection dbConnection, int index, DbTSRawData tsRawData, DbStation station, ref List<string> stringList)
        {
            if (stringList != null)
            {
                stringList.Add(CreateFBlockStringByTSRawData(param, dbConnection, index, tsRawData, station.BSInputAngle));
                return true;
            }
            return false;
        }
        #endregion

        #region "private static bool AddList_BlockZ(ref List<string> stringList)"
        private static bool AddList_BlockZ(ref List<string> stringList)
        {
            if (stringList != null)
            {
                stringList.Add(CreateZBlockString());
                return true;
            }
            return false;
        }
        #endregion

        #region common

        #region "internal static string CreateABlockString(DataExchangeParam param)"
        /// <summary>
        /// Settings.DspCode chooses the format version: off gives "A,01,", on gives "A,02,"
        /// followed by software name and version. The same flag switches the F record layout.
        /// </summary>
        internal static string CreateABlockString(DataExchangeParam param)
        {
            if (param != null)
            {
                string strDataForm;
                if (!param.Settings.DspCode)
                {
                    strDataForm = "A,01,";
                }
                else
                {
                    strDataForm = string.Format("A,02,{0:s},{1:s},", param.Const.SoftName, param.Const.SoftVersion);
                }

                return AddEnd(strDataForm);
            }
            return string.Empty;
        }
        #endregion

        #region "internal static string CreateBBlockString(string jobName, string instrument, string serialNumber, string observer, DateTime time)"
        /// <summary>
        /// A null observer is formatted as an empty field. The date is converted to local time and
        /// formatted as yy/MM/dd, where "/" is the current culture's date separator.
        /// </summary>
        internal static string CreateBBlockString(string jobName, string instrument, string serialNumber, string observer, DateTime time)
        {
            return AddEnd(string.Format("B,{0:s},{1:s},{2:s},{3:s},{4:s},", jobName, instrument, serialNumber, observer, time.ToLocalTime().ToString("yy/MM/dd")));
        }
        #endregion

        #region "internal static string CreateCBlockString(WeatherCode weatherCode, int windScale, Temperature temprature, Pressure pressure, double? ppmValue, bool meteorological)"
        /// <summary>
        /// A stored ppm value is used when present. Otherwise, if meteorological correction is on,
        /// ppm is computed from temperature and pressure, else it is 0. Rounding keeps one decimal
        /// and the int cast then truncates, so 12.46 becomes 12.5 and then 12. The trailing field
        /// is always 1.
        /// </summary>
        internal static string CreateCBlockString(WeatherCode weatherCode, int windScale, Temperature temprature, Pressure pressure, double? ppmValue, bool meteorological)
        {
            int ppm = 0;
            if (!ppmValue.HasValue)
            {
                ppm = meteorological ? (int)(double)Distance.Round((Distance)TSControl.GetDistPPM((double)temprature, (double)pressure), DistanceUnit.Meter, 1) : 0;
            }
            else
            {
                ppm = (int)(double)Distance.Round((Distance)ppmValue.Value, DistanceUnit.Meter, 1);
            }

            return AddEnd(string.Format("C,{0:D},{1:D},{2:s},{3:s},{4:D},{5:D},", (int)weatherCode, windScale, temprature.ToString(), pressure.ToString(), ppm, 1));
        }
        #endregion

        #region "internal static string CreateDBlockString(string stnPointName, Distance hi, List<DbTSRawData> tsRawDataList)"
        /// <summary>
        /// The count field is "9911" followed by the observation count in at least three digits, so
        /// 12 observations give 9911012. Start and end times are the local HH:mm of the first and
        /// last list entries, which after sorting are the earliest and latest.
        /// </summary>
        internal static string CreateDBlockString(string stnPointName, Distance hi, List<DbTSRawData> tsRawDataList)
        {
            if (tsRawDataList != null)
            {
                DateTime timeFr = GetDateTimeUTC(tsRawDataList, false);
                DateTime timeTo = GetDateTimeUTC(tsRawDataList, true);
                timeFr = timeFr.ToLocalTime();
                timeTo = timeTo.ToLocalTime();

                // D,ＳＴ－１,,＋０．１７１,0,9911170,,11:28,11:31,
                return AddEnd(string.Format("D,{0:s},{1:s},{2:dist},{3:s},{4:s}{5:000},{6:s},{7:s},", stnPointName, null, ToStringOutput(hi), "0", "9911", tsRawDataList.Count, timeFr.ToString("HH:mm"), timeTo.ToString("HH:mm")));
            }
            return string.Empty;
        }
        #endregion

        #region "private static DateTime GetDateTimeUTC(List<DbTSRawData> tsRawDataList, bool mode) "
        /// <summary>
        /// mode true picks the last entry and false the first; the date is re-tagged Utc so
        /// ToLocalTime converts it. An empty or null list yields DateTime.MaxValue.
        /// </summary>
        private static DateTime GetDateTimeUTC(List<DbTSRawData> tsRawDataList, bool mode)
        {
            if (tsRawDataList != null)
            {
                int index = mode ? tsRawDataList.Count - 1 : 0;
                DbTSRawData dbTSRawData = Util.Find(tsRawDataList, index);
                if (dbTSRawData != null)
                {
                    return new DateTime(dbTSRawData.MsrDate.Ticks, DateTimeKind.Utc);
                }
            }
            return DateTime.MaxValue;
        }
        #endregion

        #region "internal static string CreateFBlockStringByTkMeasureData(DataExchangeParam.SettingsPrm settings, DBConnection dbCconnection, DbTkMeasuringCondition tkMeasuringCondition, DbTkMeasureData tkMeasureData, int directionIndex)"
        /// <summary>
        /// Blanks fields that the measuring condition says were not observed. For check points, HA
        /// is dropped in round 1, and HA and VA are dropped in later rounds. With VTsuikai 0, VA
        /// and height survive only in round 1 on face 1. Otherwise they are dropped for rounds
        /// beyond VTsuikai.
        /// </summary>
        internal static string CreateFBlockStringByTkMeasureData(DataExchangeParam.SettingsPrm settings, DBConnection dbCconnection, DbTkMeasuringCondition tkMeasuringCondition, DbTkMeasureData tkMeasureData, int directionIndex)
        {
            if (dbCconnection != null && tkMeasureData != null)
            {
                DbTkDirectionPoint dbDirPoint = DbTkDirectionPoint.SearchDB(dbCconnection, tkMeasureData.DirPntID);
                if (dbDirPoint != null)
                {
                    string destPt = dbDirPoint.PointName;
                    string destCode = dbDirPoint.FCode;
                    Distance destHt = tkMeasureData.Ht;
                    Angle destVa = tkMeasureData.VA;
                    Angle destHa = tkMeasureData.HA;
                    Distance destSd1 = tkMeasureData.SD1;
                    Distance destSd2 = tkMeasureData.SD2;
                    Distance destPrismConst = tkMeasureData.PrismConst;
                    string destInputCode = string.Empty;
                    if (dbDirPoint.PointType == TkPointType.Check)
                    {
                        if (tkMeasureData.TsuikaiNumber == 1)
                        {
                            destHa = Angle.DataEmpty;
                        }
                        else
                        {
                            destHa = Angle.DataEmpty;
                            destVa = Angle.DataEmpty;
                        }
                    }
                    if (tkMeasuringCondition.VTsuikai == 0)
                    {
                        if (tkMeasureData.TsuikaiNumber != 1 || tkMeasureData.Face2)
                        {
                            destVa = Angle.DataEmpty;
                            destHt = Distance.DataEmpty;
                        }
                    }
                    else if (tkMeasuringCondition.VTsuikai < tkMeasureData.TsuikaiNumber)
                    {
                        destVa = Angle.DataEmpty;
                        destHt = Distance.DataEmpty;
                    }

                    // Without either slope distance the prism constant is meaningless, so it is
                    // blanked too.
                    if (destSd1 == Distance.DataEmpty && destSd2 == Distance.DataEmpty)
                    {
                        destPrismConst = Distance.DataEmpty;
                    }

                    // Three flag characters in HA, VA, SD order; for example, HA and SD entered
                    // gives "101".
                    destInputCode += ((tkMeasureData.InputCode & TkInputCode.HA) == TkInputCode.HA) ? "1" : "0";
                    destInputCode += ((tkMeasureData.InputCode & TkInputCode.VA) == TkInputCode.VA) ? "1" : "0";
                    destInputCode += ((tkMeasureData.InputCode & TkInputCode.SD) == TkInputCode.SD) ? "1" : "0";

                    // HTsuikai 0 passes 0, which CreateFBlockString prints as round 9; otherwise
                    // the actual round number is used.
                    int hTsuikai = tkMeasuringCondition.HTsuikai == 0 ? 0 : tkMeasureData.TsuikaiNumber;
                    return CreateFBlockString(settings.DspCode, tkMeasureData.Face2, hTsuikai, directionIndex, destPt, destCode, destHt, destVa, destHa, destSd1, destSd2, destPrismConst, destInputCode);
                }
            }
            return string.Empty;
        }
        #endregion

        #region "internal static string CreateFBlockStringByTSRawData(DataExchangeParam param, DBConnection dbConnection, int index, DbTSRawData tsRawData, Angle bsInputAngle)"
        internal static string CreateFBlockStringByTSRawData(DataExchangeParam param, DBConnection dbConnection, int index, DbTSRawData tsRawData, Angle bsInputAngle)
        {
            if ((dbConnection != null) && (tsRawData != null))
            {
                // --- get PointName and f-code ---
                DbPointNameControl dbPoint = DbPointNameControl.SearchDB(dbConnection, tsRawData.PointID);
                if (dbPoint != null)
                {
                    string destPt = dbPoint.PointName;
                    string destCode = dbPoint.FCode;

                    Distance destHt = tsRawData.Ht;
                    Angle destVa = tsRawData.VA;
                    Angle destHa = tsRawData.HA;
                    // With a backsight zero direction, HA is reduced by the station's backsight
                    // input angle and passed through Angle.Normalization; for example, HA 100°
                    // with backsight 30° gives 70°.
                    if (param.Settings.H0Direction == AngleH0Direction.BackSight)
                    {
                        destHa = Angle.Normalization(tsRawData.HA - bsInputAngle);
                    }
                    Distance destSd1 = tsRawData.SD;
                    Distance destPrismConst = tsRawData.PrismConst;

                    // Raw observations always use face 1, round 0 (printed as 9), no second
                    // distance and input code "000".
                    return CreateFBlockString(param.Settings.DspCode, false, 0, index, destPt, destCode, destHt, destVa, destHa, destSd1, Distance.DataEmpty, destPrismConst, "000");
                }
            }
            return string.Empty;
        }
        #endregion

        #region "internal static string CreateFBlockString(bool dspCode, bool face2, int hTsuikai, int directionIndex, string pt, string code, Distance ht, Angle va, Angle ha, Distance sd1, Distance sd2, Distance prismConst, string inputCode)"
        /// <summary>
        /// digit2 is a lowercase face letter, the round digit and a three-digit direction index.
        /// For example, face 2, round 1, index 12 gives "l1012", and face 1, round 0, index 5 gives
        /// "r9005".
        /// </summary>
        internal static string CreateFBlockString(bool dspCode, bool face2, int hTsuikai, int directionIndex, string pt, string code, Distance ht, Angle va, Angle ha, Distance sd1, Distance sd2, Distance prismConst, string inputCode)
        {
            // F,Eye,_3.950,L112,0,,_70.70.15,_352.45.47,,RG,000,
            // L  : Face2
            // 112: HGroup
            string digit2 = string.Format("{0:s}{1:D}{2:000}", face2 ? "l" : "r", hTsuikai == 0 ? 9 : hTsuikai, directionIndex);

            string prismConstString = AppResources.ToString_PrismConst(prismConst, 1.0, false);

            string strPoint = string.Empty;
            // Without DspCode the prism constant goes in the second field and the code is not
            // written. With DspCode the second field is empty, and the prism constant and code
            // follow the input code.
            if (!dspCode)
            {
                strPoint = string.Format("F,{0:s},{1:s},{2:s},{3:s},{4:s},{5:s},{6:s},{7:s},,,{8:s},", pt, prismConstString, ToStringOutput(ht), digit2, ToStringOutput(ha), ToStringOutput(va), ToStringOutput(sd1), ToStringOutput(sd2), inputCode);
            }
            else
            {
                strPoint = string.Format("F,{0:s},{1:s},{2:s},{3:s},{4:s},{5:s},{6:s},{7:s},,,{8:s},{9:s},{10:s},", pt, null, ToStringOutput(ht), digit2, ToStringOutput(ha), ToStringOutput(va), ToStringOutput(sd1), ToStringOutput(sd2), inputCode, prismConstString, code);
            }

            return AddEnd(strPoint);
        }
        #endregion

        #region "internal static string CreateEBlockString(bool retry)"
        /// <summary>
        /// retry false gives "E,0,", true gives "E,1,".
        /// </summary>
        internal static string CreateEBlockString(bool retry)
        {
            string strBlockFormat = "E,{0:s},";
            string digit1 = retry ? "1" : "0";
            return AddEnd(string.Format(strBlockFormat, digit1));
        }
        #endregion

        #region "internal static string CreateZBlockString()"
        /// <summary>
        /// Terminating record written after the last station's observations.
        /// </summary>
        internal static string CreateZBlockString()
        {
            return AddEnd("Z,");
        }
        #endregion

        #endregion

    }
}
