/*
 * Builds an XML GNSS survey ledger for the current job and saves it to a file. ExportXml forwards
 * to MakeGNSSXmlFile. That method first calls GetRawData to collect measurement records from the
 * ListSS, ListXSec and ListXSecRoad coordinate lists, the coordinate-transformation known points
 * and the control points, and split them by GNSSType into time-sorted lists. Records with matching
 * settings are grouped onto "SyoboKibo" pages, each holding a SyuboHeader and a KiboHeader;
 * optional "CoordExchange" and "CoordDifference" pages follow, all under one JobFile root. The
 * static _sessionCount is reset per export and advanced once per ledger page, so both headers on a
 * page share one session name. CalcDiff must update the known points before MakeCoordExchange
 * reads their residuals.
 */
using ObveDex.Mobile.DBManager.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ObveDex.Mobile.DBManager
{
    #region XMLエクスポートクラス
    /// <summary>
    /// 測量簿XMLエクスポートクラス
    /// </summary>
    public class XmlExportGNSSLedger
    {
        #region Fields

        /// <summary>
        /// Session counter shared by the page builders. It is static, so its value outlives a
        /// single call. MakeGNSSXmlFile resets it to 1, MakeSyuboHeader and MakeKiboHeader read it,
        /// and it is incremented once per ledger page after both headers are built.
        /// </summary>
        private static int _sessionCount = 1;

        #endregion

        #region 用途種別
        /// <summary>
        /// Role a record plays in the ledger. MakeSyuboRover and MakeKiboRover turn it into the
        /// memo1 text, and None gives an empty memo.
        /// </summary>
        private enum Type : int
        {
            /// <summary>
            /// Default for records gathered without a role, such as entries from the coordinate
            /// lists whose PointType is not STAKEOUT.
            /// </summary>
            None = 0,
            /// <summary>
            /// Set by GetRawData on records belonging to the coordinate-transformation known
            /// points.
            /// </summary>
            TransCoord = 1,
            /// <summary>
            /// Set by the list-based GetRawData overload when the source coordinate's PointType
            /// equals STAKEOUT.
            /// </summary>
            Stakeout = 2,
            /// <summary>
            /// Set on records reached through control-target coordinates when the coordinate
            /// difference output is requested.
            /// </summary>
            Control = 3,
        }
        #endregion

        #region 拡張測量簿クラス
        /// <summary>
        /// Copy of a DbGPSRawData row that also carries a Type role. Records from different sources
        /// can then be merged into one list and still be labelled individually in the output.
        /// </summary>
        private class ExtendDbGPSRawData : DbGPSRawData
        {
            public Type Type { get; set; }

            /// <summary>
            /// Carries over only the properties assigned below. Type starts as None until the
            /// caller sets it after construction.
            /// </summary>
            public ExtendDbGPSRawData(DbGPSRawData data)
            {
                this.CoordID = data.CoordID;
                this.EpocNum = data.EpocNum;
                this.Latitude = data.Latitude;
                this.Longitude = data.Longitude;
                this.WgsHgt = data.WgsHgt;
                this.AntennaID = data.AntennaID;
                this.AntennaHeight = data.AntennaHeight;
                this.AntennaTotalHeight = data.AntennaTotalHeight;
                this.MsrDate = data.MsrDate;
                this.NumSatellite = data.NumSatellite;
                this.RMS = data.RMS;
                this.PDOP = data.PDOP;
                this.HDOP = data.HDOP;
                this.VDOP = data.VDOP;
                this.SatelliteG = data.SatelliteG;
                this.SatelliteJ = data.SatelliteJ;
                this.SatelliteR = data.SatelliteR;
                this.SatelliteE = data.SatelliteE;
                this.ReceiverID = data.ReceiverID;
                this.ReceiverName = data.ReceiverName;
                this.ElevationMask = data.ElevationMask;
                this.MinSVs = data.MinSVs;
                this.EnableL5 = data.EnableL5;
                this.GNSSType = data.GNSSType;
                this.RTKBaseID = data.RTKBaseID;
                this.VCVxx = data.VCVxx;
                this.VCVxy = data.VCVxy;
                this.VCVxz = data.VCVxz;
                this.VCVyy = data.VCVyy;
                this.VCVyz = data.VCVyz;
                this.VCVzz = data.VCVzz;
                this.AlignmentStatus = data.AlignmentStatus;
                this.VelocityHeading = data.VelocityHeading;
                this.VelocityHorizontal = data.VelocityHorizontal;
                this.VelocityVertical = data.VelocityVertical;
                this.MotionState = data.MotionState;
                this.TiltPitch = data.TiltPitch;
                this.TiltRoll = data.TiltRoll;
                this.TiltYaw = data.TiltYaw;
                this.TiltPitchPrecision = data.TiltPitchPrecision;
                this.TiltRollPrecision = data.TiltRollPrecision;
                this.TiltYawPrecision = data.TiltYawPrecision;
                this.GroundLatitude = data.GroundLatitude;
                this.GroundLongitude = data.GroundLongitude;
                this.GroundWgsHgt = data.GroundWgsHgt;
                // For control points, GetRawData overwrites PointID on the source row before
                // building this copy, so the copy carries that override into every later
                // point-name lookup.
                this.PointID = data.PointID;
            }
        }

        #endregion

        #region Functions
        #region Public Functions

        /// <summary>
        /// XML出力
        /// </summary>
        public async System.Threading.Tasks.Task<bool> ExportXml(ObveDex.Mobile.App.DataCenter dataCenter, string xmlPath, bool isShuboKibo, bool isCoordExchange, bool isDiff, bool isCoordList)
        {
            // Entry point. The result is true only when the file was saved. Every failure path
            // except the null/empty-argument check shows a message before returning false.
            return await MakeGNSSXmlFile(dataCenter, xmlPath, isShuboKibo, isCoordExchange, isDiff, isCoordList);
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// XMLファイル化
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xmlPath"></param>
        private static async System.Threading.Tasks.Task<bool> MakeGNSSXmlFile(ObveDex.Mobile.App.DataCenter dataCenter, string xmlPath, bool isShuboKibo, bool isCoordExchange, bool isDiff, bool isCoordList)
        {
            try
            {
                // A null data center or an empty path returns false without showing any message,
                // unlike the other failure paths.
                if (dataCenter == null || string.IsNullOrEmpty(xmlPath))
                {
                    return false;
                }

                List<ExtendDbGPSRawData> vrsRawList;
                List<ExtendDbGPSRawData> rtkRawList;
                List<DbSoCoordItemInfo> soCoordItemInfoList;
                List<ExtendDbGPSRawData> soRawList;
                // GetRawData assigns all four lists before any return, empty when nothing is
                // found, so the Any() checks below never see null. A false result means no record
                // has GNSSType 0 or 1, and the export is treated as having no data.
                if (!GetRawData(dataCenter, isShuboKibo, isCoordExchange, isDiff, out vrsRawList, out rtkRawList, out soCoordItemInfoList, out soRawList))
                {
                    // Tells the user there is nothing to export; no file is written in this case.
                    await ObveDex.Mobile.Common.MesBox.ShowErrorAsync(ObveDex.Mobile.App.Properties.Resources.DataExchangeMessage_ExportNoData);
                    return false;
                }

                // Reset before any page is built, so session names start at "A" for every export
                // regardless of earlier calls.
                _sessionCount = 1;

                // Root element. Pages are appended in a fixed order: VRS ledger pages, RTK ledger
                // pages, coordinate exchange, then coordinate difference.
                XElement xJobFile = new XElement("JobFile");

                // Holds one representative record per group that already has a page, so later
                // members of the same group are skipped by the loops below.
                List<ExtendDbGPSRawData> tmp = new List<ExtendDbGPSRawData>();
                // ＶＲＳの詳細出力
                if (vrsRawList.Any())
                {
                    // Walks the time-sorted VRS list, so pages come out in the order of each
                    // group's earliest record.
                    foreach (ExtendDbGPSRawData vrs in vrsRawList)
                    {
                        // A record opens a new page only when no earlier representative matches it
                        // on short date string, MinSVs, ElevationMask, AntennaTotalHeight,
                        // EnableL5 and ReceiverName. Example: three VRS records on one day that
                        // differ only in receiver name "A", "A", "B" produce two pages. The first
                        // page lists both "A" records and the second lists the "B" record.
                        if (!tmp.Any() || !tmp.Any(x => x.MsrDate.ToShortDateString() == vrs.MsrDate.ToShortDateString() && x.MinSVs == vrs.MinSVs && x.ElevationMask == vrs.ElevationMask && x.AntennaTotalHeight == vrs.AntennaTotalHeight && x.EnableL5 == vrs.EnableL5 && x.ReceiverName == vrs.ReceiverName))
                        {
                            tmp.Add(vrs);
                            // Collects every group member from the whole list, both before and
                            // after vrs, keeping the time order of vrsRawList.
                            List<ExtendDbGPSRawData> list = vrsRawList.Where(x => x.MsrDate.ToShortDateString() == vrs.MsrDate.ToShortDateString() && x.MinSVs == vrs.MinSVs && x.ElevationMask == vrs.ElevationMask && x.AntennaTotalHeight == vrs.AntennaTotalHeight && x.EnableL5 == vrs.EnableL5 && x.ReceiverName == vrs.ReceiverName).ToList();

                            // "SyoboKibo" becomes the page's Type attribute. MakePageHeader adds
                            // the job name and product details.
                            XElement xPage = MakePageHeader(dataCenter, "SyoboKibo");

                            // Both headers on this page read the same _sessionCount value, because
                            // the increment comes only after them.
                            xPage.Add(MakeSyuboHeader(dataCenter, list));

                            xPage.Add(MakeKiboHeader(dataCenter, list));
                            // Advances the session so the next page, VRS or RTK, gets the next
                            // suffix. Two VRS groups and one RTK group give sessions A, B and C.
                            _sessionCount++;

                            xJobFile.Add(xPage);
                        }
                    }
                }
                // Cleared so VRS representatives cannot suppress RTK groups that happen to share
                // the same settings.
                tmp.Clear();

                // ＲＴＫの詳細出力
                if (rtkRawList.Any())
                {
                    foreach (ExtendDbGPSRawData rtk in rtkRawList)
                    {
                        // Same grouping as the VRS loop with RTKBaseID added, so records tied to
                        // different base stations never share a page.
                        if (!tmp.Any() || !tmp.Any(x => x.RTKBaseID == rtk.RTKBaseID && x.MsrDate.ToShortDateString() == rtk.MsrDate.ToShortDateString() && x.MinSVs == rtk.MinSVs && x.ElevationMask == rtk.ElevationMask && x.AntennaTotalHeight == rtk.AntennaTotalHeight && x.EnableL5 == rtk.EnableL5 && x.ReceiverName == rtk.ReceiverName))
                        {
                            tmp.Add(rtk);
                            List<ExtendDbGPSRawData> list = rtkRawList.Where(x => x.RTKBaseID == rtk.RTKBaseID && x.MsrDate.ToShortDateString() == rtk.MsrDate.ToShortDateString() && x.MinSVs == rtk.MinSVs && x.ElevationMask == rtk.ElevationMask && x.AntennaTotalHeight == rtk.AntennaTotalHeight && x.EnableL5 == rtk.EnableL5 && x.ReceiverName == rtk.ReceiverName).ToList();

                            XElement xPage = MakePageHeader(dataCenter, "SyoboKibo");

                            xPage.Add(MakeSyuboHeader(dataCenter, list));

                            xPage.Add(MakeKiboHeader(dataCenter, list));
                            // RTK pages continue the session sequence left by the VRS pages rather
                            // than restarting it.
                            _sessionCount++;
                            xJobFile.Add(xPage);
                        }
                    }
                }

                // COORD EXCHANGE の出力
                if (isCoordExchange && dataCenter.TransCoordData != null && dataCenter.TransCoordData.IsSettingDone)
                {
                    // Runs only when the caller asked for it and the transformation setting is
                    // finished, the same condition GetRawData used when collecting transformation
                    // records. CheckRawData guarantees a checked known point with a raw record;
                    // MakeCoordExchange calls First() on the checked points and depends on that.
                    if (CheckRawData(dataCenter))
                    {
                        XElement xPage = MakePageHeader(dataCenter, "CoordExchange");

                        TransCoordData data = dataCenter.TransCoordData;
                        // CalcDiff writes SDDiff, HOffset and HDiff into the KnownCoord objects
                        // held by dataCenter.TransCoordData, which MakeConvertCoord then reads. It
                        // must therefore run before MakeCoordExchange. Its result flag is not
                        // inspected here.
                        CalcDiff(ref data);

                        xPage.Add(MakeCoordExchange(dataCenter));

                        xJobFile.Add(xPage);
                    }
                }

                // Coordinate difference
                if (isDiff && soCoordItemInfoList.Any() && soRawList.Any())
                {
                    // Written only when control coordinates were found and at least one had a raw
                    // record. Neither this page nor the exchange page consumes a session number.
                    XElement xPage = MakePageHeader(dataCenter, "CoordDifference");

                    xPage.Add(MakeCoordDifference(dataCenter, soCoordItemInfoList, soRawList));

                    xJobFile.Add(xPage);
                }

                // Saves the whole tree at once. An exception here, like any other in this method,
                // lands in the catch block and the method returns false.
                xJobFile.Save(xmlPath);

                return true;
            }
            catch (Exception e)
            {
                // Any exception from database lookups, coordinate conversion or saving is reported
                // twice: first the exception itself, then the generic export-failed message.
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(e);
                await ObveDex.Mobile.Common.MesBox.ShowErrorAsync(ObveDex.Mobile.App.Properties.Resources.DataExchangeMessage_ExportFaild);
                return false;
            }
        }

        /// <summary>
        /// ページ
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="attribute"></param>
        /// <returns></returns>
        private static XElement MakePageHeader(ObveDex.Mobile.App.DataCenter dataCenter, string attribute)
        {
            // A null or empty attribute yields a Page without a Type attribute. Every caller in
            // this class passes a non-empty value.
            XElement xPage = string.IsNullOrEmpty(attribute) ? new XElement("Page") : new XElement("Page", new XAttribute("Type", attribute));

            // Every page starts with the same three identification elements: job name, program
            // name and program version.
            XElement xElement = new XElement("jobName", dataCenter.JobInfo.JobName);
            xPage.Add(xElement);

            xElement = new XElement("product", App.Utility.GetProgramName());
            xPage.Add(xElement);

            xElement = new XElement("productVersion", App.Utility.GetVersion());
            xPage.Add(xElement);

            return xPage;
        }

		/// <summary>
        /// 測量簿ヘッダ 
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="rawList"></param>
        /// <returns></returns>
        private static XElement MakeSyuboHeader(ObveDex.Mobile.App.DataCenter dataCenter, List<ExtendDbGPSRawData> rawList)
        {
            // Returns null for an empty group. XContainer.Add ignores null content, so the page
            // simply lacks this header.
            if (rawList == null || !rawList.Any())
            {
                return null;
            }
            // Header fields come from the group's first, earliest record. The grouping rule
            // guarantees the other members share its date, receiver, mask, minimum satellites, L5
            // flag and antenna height.
            ExtendDbGPSRawData data = rawList.First();

            XElement xHeader = new XElement("SyuboHeader");

            XElement xUnit = new XElement("date", data.MsrDate.ToShortDateString());
            xHeader.Add(xUnit);

            // Uses the shared counter. Example: a first-page measurement on 1 February gives
            // "32-A".
            xUnit = new XElement("sessionName", MakeSessionName(data.MsrDate, _sessionCount));
            xHeader.Add(xUnit);

            // GNSSType 0 is labelled as VRS and any other value as RTK. The same test selects the
            // baseline mode and gnssType texts below.
            string unit = data.GNSSType == 0 ? "ＲＴＫ－ＧＮＳＳ（ＶＲＳ）" : "ＲＴＫ－ＧＰＳ";
            xUnit = new XElement("analysisSoftware", unit);
            xHeader.Add(xUnit);

            unit = data.GNSSType == 0 ? "ｾｯﾄ内全ﾃﾞｰﾀ" : "ｾｯﾄ内独立";
            xUnit = new XElement("baselineAnalysisMode", unit);
            xHeader.Add(xUnit);

            unit = "ＧＲＳ８０";
            xUnit = new XElement("ellipsoidName", unit);
            xHeader.Add(xUnit);

            // Base frequencies come from the base station row, not from the rover record; if no
            // row is found the element is empty. RTKBaseID must have a value here.
            unit = SetFrequencyTypeBase(dataCenter.DBConnection, data.RTKBaseID.Value);
            xUnit = new XElement("frequencyTypeBase", unit);
            xHeader.Add(xUnit);

            // Rover frequencies come from the record's own EnableL5 flag.
            unit = data.EnableL5 ? "L1,L2,L5" : "L1,L2";
            xUnit = new XElement("frequencyTypeRover", unit);
            xHeader.Add(xUnit);

            unit = data.GNSSType == 0 ? "ネットワーク型RTK" : "RTK-OTF";
            xUnit = new XElement("gnssType", unit);
            xHeader.Add(xUnit);

            // Base and rover equipment sections describe the group as a whole, so only the first
            // record feeds them.
            xHeader.Add(MakeSyuboHeaderBase(dataCenter, data.RTKBaseID.Value, "SyuboHeaderBase"));

            xHeader.Add(MakeSyuboHeaderRover(data, "SyuboHeaderRover"));

            // Adds one SyuboRover element per group member, in time order.
            foreach (ExtendDbGPSRawData rawData in rawList)
            {
                xHeader.Add(MakeSyuboRover(dataCenter, rawData));
            }

            return xHeader;
        }

        /// <summary>
        /// 基準局情報の生成
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="rtkID"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        private static XElement MakeSyuboHeaderBase(ObveDex.Mobile.App.DataCenter dataCenter, int rtkID, string tag)
        {
            // The tag parameter lets one layout serve the ledger ("SyuboHeaderBase"), coordinate
            // exchange ("CoordHeaderBase") and coordinate difference ("StakeoutHeaderBase") pages.
            XElement xBase = new XElement(tag);
            // With ID 0 there is no base row to read. The same nine elements are written empty so
            // every base section has an identical shape.
            if (rtkID == 0) //（rtkID == 0）はVRSの場合
            {
                XElement xUnit = new XElement("pointName", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("receiverName", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("receiverSN", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("antennaName", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("antennaSN", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("interval", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("elevationMask", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("minSVs", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("antennaHeight", string.Empty);
                xBase.Add(xUnit);
            }
            else
            {
				// A missing base row returns the element with no child elements at all.
				TblRTKBaseData data = TblRTKBaseData.ReadFromDB(dataCenter.DBConnection, rtkID);
                if (data == null)
                {
                    return xBase;
                }

                XElement xUnit = new XElement("pointName", data.PointName);
                xBase.Add(xUnit);

                string name = string.Empty;
                string sn = string.Empty;
                // ReceiverName is split on commas, and only an exact two-part result is used.
                // Example: "R1,12345" gives name "R1" and serial "12345", while "R1" or "R1,2,3"
                // leaves both empty.
                string[] rec = data.ReceiverName.Split(',');
                if (rec.Length == 2)
                {
                    name = rec[0];
                    sn = rec[1];
                }
                xUnit = new XElement("receiverName", name);
                xBase.Add(xUnit);

                xUnit = new XElement("receiverSN", sn);
                xBase.Add(xUnit);

                // AntennaID is cast to Antenna_ID, and the displayed name comes from AntennaVM
                // rather than from the database row.
                ObveDex.Mobile.App.AntennaVM antVM = new ObveDex.Mobile.App.AntennaVM((ObveDex.Mobile.App.AntennaVM.Antenna_ID)data.AntennaID);
                xUnit = new XElement("antennaName", antVM.AntennaName);
                xBase.Add(xUnit);

                // The antenna serial element is filled with the receiver serial parsed above.
                xUnit = new XElement("antennaSN", sn);
                xBase.Add(xUnit);

                // The interval is written as the fixed text "1".
                xUnit = new XElement("interval", "1");
                xBase.Add(xUnit);

                xUnit = new XElement("elevationMask", data.ElevationMask.ToString());
                xBase.Add(xUnit);

                xUnit = new XElement("minSVs", data.MinSVs.ToString());
                xBase.Add(xUnit);

				// The base antenna height is formatted to 0.001 and suffixed with " True Vert".
				string val = ObveDex.Mobile.App.AppResources.ToString(data.AntennaTotalHeight, 0.001, true);
				xUnit = new XElement("antennaHeight", val + " True Vert");
                xBase.Add(xUnit);
            }

            return xBase;
        }

        /// <summary>
        /// 移動局情報の生成
        /// </summary>
        /// <param name="dbRawData"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        private static XElement MakeSyuboHeaderRover(DbGPSRawData dbRawData, string tag)
        {
            // Overload for database records, used by the ledger and coordinate difference pages.
            // It returns the element without children when dbRawData is null.
            XElement xRover = new XElement(tag);

            if( dbRawData == null )
            {
                return xRover;
            }

            string name = string.Empty;
            string sn = string.Empty;
            // Same "name,serial" rule as the base section: anything other than exactly two parts
            // leaves both fields empty.
            string[] rec = dbRawData.ReceiverName.Split(',');
            if (rec.Length == 2)
            {
                name = rec[0];
                sn = rec[1];
            }
            XElement xUnit = new XElement("receiverName", name);
            xRover.Add(xUnit);

            xUnit = new XElement("receiverSN", sn);
            xRover.Add(xUnit);

            ObveDex.Mobile.App.AntennaVM antVM = new ObveDex.Mobile.App.AntennaVM((ObveDex.Mobile.App.AntennaVM.Antenna_ID)dbRawData.AntennaID);
            xUnit = new XElement("antennaName", antVM.AntennaName);
            xRover.Add(xUnit);

            
            xUnit = new XElement("antennaSN", sn);
            xRover.Add(xUnit);

            xUnit = new XElement("interval", "1");
            xRover.Add(xUnit);

            // Mask, minimum satellites and antenna height come from the rover record itself.
            xUnit = new XElement("elevationMask", dbRawData.ElevationMask.ToString());
            xRover.Add(xUnit);

            xUnit = new XElement("minSVs", dbRawData.MinSVs.ToString());
            xRover.Add(xUnit);

			string val = ObveDex.Mobile.App.AppResources.ToString(dbRawData.AntennaTotalHeight, 0.001, true);
			xUnit = new XElement("antennaHeight", val + " True Vert");
            xRover.Add(xUnit);

            return xRover;
        }

        /// <summary>
        /// 移動局情報の生成
        /// </summary>
        /// <param name="rawData"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        private static XElement MakeSyuboHeaderRover(ObveDex.Mobile.App.GNSSRawData rawData, string tag)
        {
            // Overload for the in-memory GNSSRawData used by the coordinate exchange page. The
            // layout is the same, but mask and minimum satellites come from LimitVerticalMask and
            // LimitMinSVS.
            XElement xRover = new XElement(tag);

            if (rawData == null)
            {
                return xRover;
            }

            string name = string.Empty;
            string sn = string.Empty;
            // Same two-part split as the database overload; the antenna serial again reuses the
            // receiver serial.
            string[] rec = rawData.ReceiverName.Split(',');
            if (rec.Length == 2)
            {
                name = rec[0];
                sn = rec[1];
            }
            XElement xUnit = new XElement("receiverName", name);
            xRover.Add(xUnit);

            xUnit = new XElement("receiverSN", sn);
            xRover.Add(xUnit);

            ObveDex.Mobile.App.AntennaVM antVM = new ObveDex.Mobile.App.AntennaVM((ObveDex.Mobile.App.AntennaVM.Antenna_ID)rawData.AntennaID);
            xUnit = new XElement("antennaName", antVM.AntennaName);
            xRover.Add(xUnit);


            xUnit = new XElement("antennaSN", sn);
            xRover.Add(xUnit);

            xUnit = new XElement("interval", "1");
            xRover.Add(xUnit);

            xUnit = new XElement("elevationMask", rawData.LimitVerticalMask.ToString());
            xRover.Add(xUnit);

            xUnit = new XElement("minSVs", rawData.LimitMinSVS.ToString());
            xRover.Add(xUnit);

            string val = ObveDex.Mobile.App.AppResources.ToString(rawData.AntennaTotalHeight, 0.001, true);
            xUnit = new XElement("antennaHeight", val + " True Vert");
            xRover.Add(xUnit);

            return xRover;
        }

        /// <summary>
        /// Builds one rover row for the SyuboHeader. If the data center or record is null, or no
        /// point-name row exists for PointID, an empty SyuboRover element is returned.
        /// </summary>
        private static XElement MakeSyuboRover(ObveDex.Mobile.App.DataCenter dataCenter, ExtendDbGPSRawData rawData)
        {
            XElement xRover = new XElement("SyuboRover");

            if (dataCenter == null || rawData == null)
            {
                return xRover;
            }

            // PointID may hold the control coordinate ID that GetRawData put there, so the name
            // shown is that coordinate's name.
            DbPointNameControl pointNameControl = DbPointNameControl.SearchDB(dataCenter.DBConnection, rawData.PointID);
            if (pointNameControl == null)
            {
                return xRover;
            }

            // Both pointNo and pointName are filled with the same point name.
            XElement xUnit = new XElement("pointNo", pointNameControl.PointName);
            xRover.Add(xUnit);

            xUnit = new XElement("pointName", pointNameControl.PointName);
            xRover.Add(xUnit);


            // Unlike the header sections, this antenna height has no " True Vert" suffix and uses
            // the two-argument formatting.
            string val = ObveDex.Mobile.App.AppResources.ToString(rawData.AntennaTotalHeight, 0.001);
            xUnit = new XElement("antennaHeight", val);
            xRover.Add(xUnit);


            // EpocNum is treated as a count of seconds ending at MsrDate. Example: MsrDate
            // 10:00:30 with EpocNum 30 gives startTime 10:00:00 and endTime 10:00:30.
            TimeSpan timeSpan = new TimeSpan(0, 0, 0, (int)rawData.EpocNum);
            DateTime startTime = rawData.MsrDate - timeSpan;
            xUnit = new XElement("startTime", startTime.ToLongTimeString());
            xRover.Add(xUnit);

            xUnit = new XElement("endTime", rawData.MsrDate.ToLongTimeString());
            xRover.Add(xUnit);

            // Writes the total satellite count, then the per-constellation counts in the G, J, R
            // and E elements, unchanged from the record.
            xUnit = new XElement("svs", rawData.NumSatellite);
            xRover.Add(xUnit);

            xUnit = new XElement("G", rawData.SatelliteG);
            xRover.Add(xUnit);
            xUnit = new XElement("J", rawData.SatelliteJ);
            xRover.Add(xUnit);
            xUnit = new XElement("R", rawData.SatelliteR);
            xRover.Add(xUnit);
            xUnit = new XElement("E", rawData.SatelliteE);
            xRover.Add(xUnit);

            string memo = string.Empty;
            // memo1 reflects the role assigned in GetRawData, and records with role None get an
            // empty memo. memo2 is always empty.
            switch (rawData.Type)
            {
                case Type.TransCoord:
                    memo = "座標変換に使用";
                    break;
                case Type.Control:
                    memo = "精度確認に使用";
                    break;
                case Type.Stakeout:
                    memo = "測設点";
                    break;
                default:
                    memo = string.Empty;
                    break;
            }
            xUnit = new XElement("memo1", memo);
            xRover.Add(xUnit);

            xUnit = new XElement("memo2", string.Empty);
            xRover.Add(xUnit);

            return xRover;
        }

        /// <summary>
        /// 杭打情報
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="rawList"></param>
        /// <returns></returns>
        private static XElement MakeKiboHeader(ObveDex.Mobile.App.DataCenter dataCenter, List<ExtendDbGPSRawData> rawList)
        {
            // Same null handling and first-record rule as MakeSyuboHeader. This header
            // additionally carries geoid and coordinate-system details.
            if (rawList == null || !rawList.Any())
            {
                return null;
            }
            ExtendDbGPSRawData data = rawList.First();

            XElement xHeader = new XElement("KiboHeader");

            XElement xUnit = new XElement("date", data.MsrDate.ToShortDateString());
            xHeader.Add(xUnit);

            // Reads the same _sessionCount as the SyuboHeader on this page, so both headers show
            // identical session names.
            xUnit = new XElement("sessionName", MakeSessionName(data.MsrDate, _sessionCount));
            xHeader.Add(xUnit);

            string unit = data.GNSSType == 0 ? "ＲＴＫ－ＧＮＳＳ（ＶＲＳ）" : "ＲＴＫ－ＧＰＳ";
            xUnit = new XElement("analysisSoftware", unit);
            xHeader.Add(xUnit);

            unit = data.GNSSType == 0 ? "ｾｯﾄ内全ﾃﾞｰﾀ" : "ｾｯﾄ内独立";
            xUnit = new XElement("baselineAnalysisMode", unit);
            xHeader.Add(xUnit);

            unit = "ＧＲＳ８０";
            xUnit = new XElement("ellipsoidName", unit);
            xHeader.Add(xUnit);

            // Unlike the Syubo header, the frequency text here also lists the constellations seen
            // by the first record, via SetFrequencyType.
            unit = SetFrequencyType(data);
            xUnit = new XElement("frequencyType", unit);
            xHeader.Add(xUnit);

            unit = data.GNSSType == 0 ? "ネットワーク型RTK" : "RTK-OTF";
            xUnit = new XElement("gnssType", unit);
            xHeader.Add(xUnit);

            // Only the geoid file's base name is written; for example, a path ending in
            // "model.gsf" gives "model". An empty path gives an empty element.
            string geoidName = string.IsNullOrEmpty(dataCenter.JobInfo.GeoidFilePath) ? string.Empty : System.IO.Path.GetFileNameWithoutExtension(dataCenter.JobInfo.GeoidFilePath);
            xUnit = new XElement("geoidName", geoidName);
            xHeader.Add(xUnit);

            xUnit = new XElement("no", dataCenter.JobInfo.CoordinateSystemNo);
            xHeader.Add(xUnit);

            // The base section is built from the first record's RTKBaseID, which the grouping
            // keeps constant within RTK pages.
            xHeader.Add(MakeKiboBase(dataCenter, data));

            // Adds one KiboRover element per group member, in time order.
            foreach (ExtendDbGPSRawData rawData in rawList)
            {
                xHeader.Add(MakeKiboRover(dataCenter, rawData));
            }

            return xHeader;
        }

        /// <summary>
        /// 搬送Frequencyを設定
        /// </summary>
        /// <param name="raw"></param>
        /// <returns></returns>
        private static string SetFrequencyType(DbGPSRawData raw)
        {
            // A null record gives empty text rather than an exception.
            if (raw == null)
            {
                return string.Empty;
            }

            // Starts from GPS and appends each other constellation whose satellite count on this
            // record is positive. Example: SatelliteR 5, SatelliteJ 0, SatelliteE 3 and EnableL5
            // false give "GPS ＆ GLONASS ＆ Galileo L1 + L2". SatelliteG is not consulted, so GPS is
            // always listed.
            string unit = "GPS";
            string freq = raw.EnableL5 ? "L1,L2,L5" : "L1 + L2";
            if (raw.SatelliteR > 0)
            {
                unit += " ＆ GLONASS";
            }
            if (raw.SatelliteJ > 0)
            {
                unit += " ＆ QZSS";
            }
            if (raw.SatelliteE > 0)
            {
                unit += " ＆ Galileo";
            }

            return unit + " " + freq;
        }

        /// <summary>
        /// 搬送Frequencyを設定
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="rtkID"></param>
        /// <returns></returns>
        private static string SetFrequencyTypeBase(DBConnection dbConnection, int rtkID)
        {
            // Returns empty text when the connection is missing or no base row has this ID, so
            // callers get an empty element instead of an exception.
            if (dbConnection == null)
            {
                return string.Empty;
            }

            TblRTKBaseData data = TblRTKBaseData.ReadFromDB(dbConnection, rtkID);
            if (data == null)
            {
                return string.Empty;
            }

            // Only the base row's EnableL5 decides between the two frequency texts.
            if (!data.EnableL5)
            {
                return "L1,L2";
            }
            return "L1,L2,L5";
        }

        /// <summary>
        /// 杭打情報基準局の生成
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static XElement MakeKiboBase(ObveDex.Mobile.App.DataCenter dataCenter, DbGPSRawData data)
        {
            // Returns a KiboBase element with no children when the record is null.
            XElement xBase = new XElement("KiboBase");
            if (data == null)
            {
                return xBase;
            }

            // Base ID 0 is the VRS case: no base row is read and every child is written empty,
            // though surveyWay still follows GNSSType.
            if (data.RTKBaseID == 0)    // VRS
            {
                string unit = data.GNSSType == 0 ? "VRS" : "RTK";
                XElement xUnit = new XElement("surveyWay", unit);
                xBase.Add(xUnit);

                xUnit = new XElement("pointName", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("geoidName", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("no", string.Empty);
                xBase.Add(xUnit);

				xUnit = new XElement("localX", string.Empty);
                xBase.Add(xUnit);

				xUnit = new XElement("localY", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("elevation", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("geoidH", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("lat", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("lon", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("hgt", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("X", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("Y", string.Empty);
                xBase.Add(xUnit);

                xUnit = new XElement("H", string.Empty);
                xBase.Add(xUnit);
            }
            else
            {
				// A missing base row gives a KiboBase without child elements.
				TblRTKBaseData tblBase = TblRTKBaseData.ReadFromDB(dataCenter.DBConnection, data.RTKBaseID.Value);
                if (tblBase == null)
                {
                    return xBase;
                }

				// surveyWay is fixed to "RTK" once a base row exists, whatever the record's
				// GNSSType.
				string unit = "RTK";
                XElement xUnit = new XElement("surveyWay", unit);
                xBase.Add(xUnit);

                xUnit = new XElement("pointName", tblBase.PointName);
                xBase.Add(xUnit);

                xUnit = new XElement("geoidName", tblBase.GeoidName);
                xBase.Add(xUnit);

                xUnit = new XElement("no", tblBase.No);
                xBase.Add(xUnit);

                // localX and localY show the base row's LocalX and LocalY to 0.001.
                string val = ObveDex.Mobile.App.AppResources.ToString(tblBase.LocalX, 0.001);
				xUnit = new XElement("localX", val);
                xBase.Add(xUnit);

                val = ObveDex.Mobile.App.AppResources.ToString(tblBase.LocalY, 0.001);
                xUnit = new XElement("localY", val);
                xBase.Add(xUnit);

                // Elevation and geoid height are both left empty when the stored GeoidH is exactly
                // 0; otherwise elevation shows LocalZ.
                val = tblBase.GeoidH == 0 ? string.Empty : ObveDex.Mobile.App.AppResources.ToString(tblBase.LocalZ, 0.001);
                xUnit = new XElement("elevation", val);
                xBase.Add(xUnit);

                val = tblBase.GeoidH == 0 ? string.Empty : ObveDex.Mobile.App.AppResources.ToString(tblBase.GeoidH, 0.001);
                xUnit = new XElement("geoidH", val);
                xBase.Add(xUnit);

                // Latitude and longitude use the same ToStringLatLon formatting as the rover rows.
                string val2 = ObveDex.Mobile.App.AppResources.ToStringLatLon(tblBase.Latitude, true);
                xUnit = new XElement("lat", val2);
                xBase.Add(xUnit);

                string val3 = ObveDex.Mobile.App.AppResources.ToStringLatLon(tblBase.Longitude, true);
                xUnit = new XElement("lon", val3);
                xBase.Add(xUnit);

                ObveDex.Mobile.App.AntennaVM antVM = new ObveDex.Mobile.App.AntennaVM((ObveDex.Mobile.App.AntennaVM.Antenna_ID)tblBase.AntennaID);
                ObveDex.Mobile.Common.Distance height = tblBase.AntennaHeight + antVM.AntennaOffset;

                // Ground ellipsoidal height is WgsHgt minus the sum of antenna height and the
                // antenna model's offset. Example: WgsHgt 50.000, AntennaHeight 1.500 and offset
                // 0.060 give hgt 48.440.
                val = ObveDex.Mobile.App.AppResources.ToString(tblBase.WgsHgt - height, 0.001);
                xUnit = new XElement("hgt", val);
                xBase.Add(xUnit);


				// X, Y and H show the base row's stored X, Y and Z. MakeKiboRover subtracts these
				// same values to form baseline components.
				val = ObveDex.Mobile.App.AppResources.ToString(tblBase.X, 0.001);
                xUnit = new XElement("X", val);
                xBase.Add(xUnit);
				val = ObveDex.Mobile.App.AppResources.ToString(tblBase.Y, 0.001);
                xUnit = new XElement("Y", val);
                xBase.Add(xUnit);
				val = ObveDex.Mobile.App.AppResources.ToString(tblBase.Z, 0.001);
                xUnit = new XElement("H", val);
                xBase.Add(xUnit);
            }
            return xBase;
        }

        /// <summary>
        /// 杭打情報移動局の生成
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static XElement MakeKiboRover(ObveDex.Mobile.App.DataCenter dataCenter, ExtendDbGPSRawData data)
        {
            XElement xRover = new XElement("KiboRover");

            if (data == null )
            {
                return xRover;
            }

            // ControlBaseRover
            string unit = data.GNSSType == 0 ? "VRS" : "RTK";
            // surveyWay follows the record's GNSSType: 0 is "VRS" and anything else "RTK".
            XElement xUnit = new XElement("surveyWay", unit);
            xRover.Add(xUnit);

            DbPointNameControl pointNameControl = DbPointNameControl.SearchDB(dataCenter.DBConnection, data.PointID);
            // A missing point-name row gives an empty pointName rather than an empty element.
            string point = pointNameControl == null ? string.Empty : pointNameControl.PointName;
            xUnit = new XElement("pointName", point);
            xRover.Add(xUnit);

            string x;
            string y;
            string z;
            ObveDex.Mobile.Common.Coordinate coord = new ObveDex.Mobile.Common.Coordinate();
            DbCoordinate dbCoord = null;
            // Without a CoordID, the local grid coordinate is computed on the fly: the record is
            // converted by RawDataControl.ConvertToDc and projected by the current station using
            // the job's coordinate system number and geoid file. With a CoordID, the stored
            // coordinate is used, and a missing row leaves all three local elements empty.
            if (!data.CoordID.HasValue)
            {
                App.GNSSRawData dc = App.RawDataControl.ConvertToDc(dataCenter.DBConnection, data);
                coord = dataCenter.CurrentStation.GetTargetCoordinate(dataCenter.JobInfo.CoordinateSystemNo, dc, dataCenter.JobInfo.GeoidFilePath);

                // localX carries northing N and localY carries easting E; the x and y variable
                // names follow the opposite order.
                y = ObveDex.Mobile.App.AppResources.ToString(coord.N, 0.001);
                xUnit = new XElement("localX", y);
                xRover.Add(xUnit);
                x = ObveDex.Mobile.App.AppResources.ToString(coord.E, 0.001);
                xUnit = new XElement("localY", x);
                xRover.Add(xUnit);
                z = ObveDex.Mobile.App.AppResources.ToString(coord.Z, 0.001);
                // The local height string z is reused below as the Z element when a geoid file is
                // set.
                xUnit = new XElement("localh", z);
                xRover.Add(xUnit);
            }
            else
            {
                // 調整座標でのNかE
                dbCoord = DbCoordinate.SearchDB(dataCenter.DBConnection, (int)data.CoordID);
                // Reads the stored, adjusted coordinate; dbCoord stays null when the row is
                // missing, which the geoid step below also checks.
                y = dbCoord == null ? string.Empty : ObveDex.Mobile.App.AppResources.ToString(dbCoord.CoordValue.N, 0.001);
                xUnit = new XElement("localX", y);
                xRover.Add(xUnit);
                x = dbCoord == null ? string.Empty : ObveDex.Mobile.App.AppResources.ToString(dbCoord.CoordValue.E, 0.001);
                xUnit = new XElement("localY", x);
                xRover.Add(xUnit);
                z = dbCoord == null ? string.Empty : ObveDex.Mobile.App.AppResources.ToString(dbCoord.CoordValue.Z, 0.001);
                xUnit = new XElement("localh", z);
                xRover.Add(xUnit);
            }

            // 緯度経度
			string lat = ObveDex.Mobile.App.AppResources.ToStringLatLon(data.Latitude, true);
			xUnit = new XElement("lat", lat);
            xRover.Add(xUnit);
			string lon = ObveDex.Mobile.App.AppResources.ToStringLatLon(data.Longitude, true);
			xUnit = new XElement("lon", lon);
            xRover.Add(xUnit);

            // アンテナ高
            ObveDex.Mobile.App.AntennaVM antVM = new ObveDex.Mobile.App.AntennaVM((ObveDex.Mobile.App.AntennaVM.Antenna_ID)data.AntennaID);
            // Same ground height formula as KiboBase: WgsHgt minus antenna height plus the model
            // offset.
            ObveDex.Mobile.Common.Distance height = data.AntennaHeight + antVM.AntennaOffset;
            string val = ObveDex.Mobile.App.AppResources.ToString(data.WgsHgt - height, 0.001);
            xUnit = new XElement("hgt", val);
            xRover.Add(xUnit);

            // XYH
            ObveDex.Mobile.Communications.CoordinateManager coordTrans = ObveDex.Mobile.Communications.CoordinateManager.GetInstance();
            double outX = 0;
            double outY = 0;
            double outH = 0;
            // Converts the record's latitude, longitude and WgsHgt, not reduced by antenna height,
            // to X, Y and H through CoordinateManager. If the conversion fails, the three elements
            // are written empty.
            if (coordTrans.Examination_BLtoXYZ(data.Latitude, data.Longitude, data.WgsHgt, out outX, out outY, out outH))
            {
                x = ObveDex.Mobile.App.AppResources.ToString((ObveDex.Mobile.Common.Distance)outX, 0.001);
                xUnit = new XElement("X", x);
                xRover.Add(xUnit);
                x = ObveDex.Mobile.App.AppResources.ToString((ObveDex.Mobile.Common.Distance)outY, 0.001);
                xUnit = new XElement("Y", x);
                xRover.Add(xUnit);
                x = ObveDex.Mobile.App.AppResources.ToString((ObveDex.Mobile.Common.Distance)outH, 0.001);
                xUnit = new XElement("H", x);
                xRover.Add(xUnit);
            }
            else
            {
                xUnit = new XElement("X", string.Empty);
                xRover.Add(xUnit);
                xUnit = new XElement("Y", string.Empty);
                xRover.Add(xUnit);
                xUnit = new XElement("H", string.Empty);
                xRover.Add(xUnit);
            }

			// With a geoid file, geoidH is the ground ellipsoidal height minus the local height,
			// taken from the stored coordinate when one was found and otherwise from the computed
			// one. Example: hgt 48.440 and local height 10.000 give geoidH 38.440. Without a geoid
			// file, geoidH and Z are both empty.
			if (!string.IsNullOrEmpty(dataCenter.JobInfo.GeoidFilePath))
            {
                x = ObveDex.Mobile.App.AppResources.ToString(dbCoord != null ? data.WgsHgt - height - dbCoord.CoordValue.Z : data.WgsHgt - height - coord.Z, 0.001);
                xUnit = new XElement("geoidH", x);
                xRover.Add(xUnit);
                xUnit = new XElement("Z", z);
                xRover.Add(xUnit);
            }

            else
            {
                xUnit = new XElement("geoidH", string.Empty);
                xRover.Add(xUnit);
                xUnit = new XElement("Z", string.Empty);
                xRover.Add(xUnit);
            }

            // dX, dY, dH, S
            TblRTKBaseData rtkBaseData = TblRTKBaseData.ReadFromDB(dataCenter.DBConnection, data.RTKBaseID.Value);
            // Baseline components are the rover X, Y and H minus the base row's X, Y and Z, and S
            // is their Euclidean length. Example: dX 3.000, dY 4.000 and dH 12.000 give S 13.000.
            // Without a base row, all four are empty. RTKBaseID must have a value.
            if (rtkBaseData == null)
            {
                xUnit = new XElement("dX", string.Empty);
                xRover.Add(xUnit);

                xUnit = new XElement("dY", string.Empty);
                xRover.Add(xUnit);

                xUnit = new XElement("dH", string.Empty);
                xRover.Add(xUnit);

                xUnit = new XElement("S", string.Empty);
                xRover.Add(xUnit);
            }
            else
            {
                ObveDex.Mobile.Common.Distance dX = (ObveDex.Mobile.Common.Distance)outX - rtkBaseData.X;
                ObveDex.Mobile.Common.Distance dY = (ObveDex.Mobile.Common.Distance)outY - rtkBaseData.Y;
                ObveDex.Mobile.Common.Distance dH = (ObveDex.Mobile.Common.Distance)outH - rtkBaseData.Z;

                x = ObveDex.Mobile.App.AppResources.ToString(dX, 0.001);
                xUnit = new XElement("dX", x);
                xRover.Add(xUnit);

                x = ObveDex.Mobile.App.AppResources.ToString(dY, 0.001);
                xUnit = new XElement("dY", x);
                xRover.Add(xUnit);

                x = ObveDex.Mobile.App.AppResources.ToString(dH, 0.001);
                xUnit = new XElement("dH", x);
                xRover.Add(xUnit);

                x = ObveDex.Mobile.App.AppResources.ToString((ObveDex.Mobile.Common.Distance)Math.Sqrt((double)(dX * dX + dY * dY + dH * dH)), 0.001);
                xUnit = new XElement("S", x);
                xRover.Add(xUnit);
            }

            // ここはハードコードで良い
            xUnit = new XElement("solutionType", "FIX");
            xRover.Add(xUnit);

            string str = string.Empty;
            // Same role-to-memo mapping as MakeSyuboRover; memo2 stays empty.
            switch (data.Type)
            {
                case Type.TransCoord:
                    str = "座標変換に使用";
                    break;
                case Type.Control:
                    str = "精度確認に使用";
                    break;
                case Type.Stakeout:
                    str = "測設点";
                    break;
                default:
                    str = string.Empty;
                    break;
            }
            xUnit = new XElement("memo1", str);
            xRover.Add(xUnit);

            xUnit = new XElement("memo2", string.Empty);
            xRover.Add(xUnit);

            return xRover;
        }

        /// <summary>
        /// 座標変換に使用する Raw データがあるかどうかをチェック
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        private static bool CheckRawData(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            // Decides whether the coordinate exchange page can be built; MakeGNSSXmlFile calls it
            // before CalcDiff and MakeCoordExchange.
            if (dataCenter == null)
            {
                return false;
            }

            // TransCoordData must be non-null here; the caller has already checked it.
            List<Common.TransCoord.KnownCoord> list = dataCenter.TransCoordData.CoordList;

            // An empty known-point list returns false.
            if (!list.Any())
            {
                return false;
            }

            // Only the first checked point is examined; it must carry GNSSRawData with a nonzero
            // RawID. Unchecked points do not affect the result.
            Common.TransCoord.KnownCoord first = list.Where(x => x.Checked).FirstOrDefault();
            if (first == null || first.GNSSRawData == null || first.GNSSRawData.RawID == 0)  //「座標変換に使用」ポイントが存在してないなら
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 座標系変換の生成
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        private static XElement MakeCoordExchange(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            // Returns an empty CoordExchange element when there is no data center or
            // transformation data.
            XElement xCoordExchange = new XElement("CoordExchange");
            if (dataCenter == null || dataCenter.TransCoordData == null)
            {
                return xCoordExchange;
            }

            List<Common.TransCoord.KnownCoord> list = dataCenter.TransCoordData.CoordList;
            // Header details come from the first checked point, which CheckRawData has confirmed
            // exists; without that check, First() throws on an empty selection.
            App.GNSSRawData knownData = list.Where(x => x.Checked).First().GNSSRawData;
            XElement xUnit = new XElement("date", knownData.TimeStamp.ToShortDateString());
            xCoordExchange.Add(xUnit);

            // Here the VRS/RTK choice comes from DataSourceType instead of GNSSType.
            string unit = knownData.DataSourceType == Communications.GNSSSurveySettings.Type.VRS ? "ＲＴＫ－ＧＮＳＳ（ＶＲＳ）" : "ＲＴＫ－ＧＰＳ";
            xUnit = new XElement("analysisSoftware", unit);
            xCoordExchange.Add(xUnit);

            unit = "ＧＲＳ８０";
            xUnit = new XElement("ellipsoidName", unit);
            xCoordExchange.Add(xUnit);

            // Base frequencies are read from the base row named by the checked point's RTKBaseID.
            unit = SetFrequencyTypeBase(dataCenter.DBConnection, knownData.RTKBaseID);
            xUnit = new XElement("frequencyTypeBase", unit);
            xCoordExchange.Add(xUnit);

            unit = knownData.EnableL5 ? "L1,L2,L5" : "L1,L2";
            xUnit = new XElement("frequencyTypeRover", unit);
            xCoordExchange.Add(xUnit);


            unit = knownData.DataSourceType == Communications.GNSSSurveySettings.Type.VRS ? "ネットワーク型RTK" : "RTK-OTF";
            xUnit = new XElement("gnssType", unit);
            xCoordExchange.Add(xUnit);

            xUnit = new XElement("no", dataCenter.JobInfo.CoordinateSystemNo);
            xCoordExchange.Add(xUnit);

            // As in the Kibo header, only the geoid file's base name is written.
            unit = string.IsNullOrEmpty(dataCenter.JobInfo.GeoidFilePath) ? string.Empty : System.IO.Path.GetFileNameWithoutExtension(dataCenter.JobInfo.GeoidFilePath);
            xUnit = new XElement("geoidName", unit);
            xCoordExchange.Add(xUnit);

            // Base and rover sections reuse the ledger builders with different tags. The
            // GNSSRawData overload is chosen for the rover here.
            xCoordExchange.Add(MakeSyuboHeaderBase(dataCenter, knownData.RTKBaseID, "CoordHeaderBase"));

            xCoordExchange.Add(MakeSyuboHeaderRover(knownData, "CoordHeaderRover"));

            // Every known point gets a Coord row, checked or not, as long as its raw record still
            // exists in the database. The Use element tells checked and unchecked points apart.
            foreach (Common.TransCoord.KnownCoord coord in list)
            {
                DbGPSRawData rawData = DbGPSRawData.SearchDB(dataCenter.DBConnection, coord.GNSSRawData.RawID);
                if (rawData != null)
                {
                    xCoordExchange.Add(MakeConvertCoord(dataCenter, coord, rawData));
                }
            }
            return xCoordExchange;
        }

        /// <summary>
        /// Builds one Coord row comparing a known point's original coordinate with its observed
        /// coordinate, plus the raw record's position and the residuals CalcDiff stored.
        /// </summary>
        private static XElement MakeConvertCoord(ObveDex.Mobile.App.DataCenter dataCenter, Common.TransCoord.KnownCoord coord, DbGPSRawData dbGPSRawData)
        {
            XElement xCoord = new XElement("Coord");

            if (dataCenter == null || coord == null || dbGPSRawData == null)
            {
                return xCoord;
            }

            // Heights appear only in a 3D transformation and only when the point has a 3D value.
            bool is3d = dataCenter.TransCoordData.Is3DCalc;

            XElement xUnit = new XElement("pointName", coord.Kwn.PointName);
            xCoord.Add(xUnit);

            xUnit = new XElement("solutionType", "FIX");
            xCoord.Add(xUnit);

            // Checked points are marked "使用"; unchecked points get an empty Use element.
            string use = coord.Checked ? "使用" : string.Empty;
            xUnit = new XElement("Use", use);
            xCoord.Add(xUnit);

            // originalX and originalY come from the known coordinate (Kwn); exchangeX and
            // exchangeY come from the observed coordinate (Obs). In both, N goes into X and E into
            // Y.
            string val = ObveDex.Mobile.App.AppResources.ToString(coord.Kwn.Coordinate.N, 0.001);
            xUnit = new XElement("originalX", val);
            xCoord.Add(xUnit);

            string val2 = ObveDex.Mobile.App.AppResources.ToString(coord.Kwn.Coordinate.E, 0.001);
            xUnit = new XElement("originalY", val2);
            xCoord.Add(xUnit);

            string val3 = coord.Kwn.IsExist3D() && is3d ? ObveDex.Mobile.App.AppResources.ToString(coord.Kwn.Coordinate.Z, 0.001) : string.Empty;
            xUnit = new XElement("originalH", val3);
            xCoord.Add(xUnit);

            string val4 = ObveDex.Mobile.App.AppResources.ToString(coord.Obs.Coordinate.N, 0.001);
            xUnit = new XElement("exchangeX", val4);
            xCoord.Add(xUnit);

            string val5 = ObveDex.Mobile.App.AppResources.ToString(coord.Obs.Coordinate.E, 0.001);
            xUnit = new XElement("exchangeY", val5);
            xCoord.Add(xUnit);

            string val6 = coord.Obs.IsExist3D() && is3d ? ObveDex.Mobile.App.AppResources.ToString(coord.Obs.Coordinate.Z, 0.001) : string.Empty;
            xUnit = new XElement("exchangeH", val6);
            xCoord.Add(xUnit);

			string lat = ObveDex.Mobile.App.AppResources.ToStringLatLon(dbGPSRawData.Latitude, true);
			xUnit = new XElement("lat", lat);
            xCoord.Add(xUnit);
			string lon = ObveDex.Mobile.App.AppResources.ToStringLatLon(dbGPSRawData.Longitude, true);
			xUnit = new XElement("lon", lon);
            xCoord.Add(xUnit);

            ObveDex.Mobile.App.AntennaVM antVM = new ObveDex.Mobile.App.AntennaVM((ObveDex.Mobile.App.AntennaVM.Antenna_ID)dbGPSRawData.AntennaID);
            // Ground ellipsoidal height uses the same antenna-offset formula as the rover rows.
            ObveDex.Mobile.Common.Distance height = dbGPSRawData.AntennaHeight + antVM.AntennaOffset;
            string val7 = ObveDex.Mobile.App.AppResources.ToString(dbGPSRawData.WgsHgt - height, 0.001);
            xUnit = new XElement("hgt", val7);
            xCoord.Add(xUnit);

			// With a geoid file, geoidH is the ground ellipsoidal height minus the observed local
			// height, and Z is that local height when 3D. Without one, geoidH is empty and Z
			// repeats the hgt value.
			if (!string.IsNullOrEmpty(dataCenter.JobInfo.GeoidFilePath))
            {
                string val8 = ObveDex.Mobile.App.AppResources.ToString(dbGPSRawData.WgsHgt - height - coord.Obs.Coordinate.Z, 0.001);
                xUnit = new XElement("geoidH", val8);
                xCoord.Add(xUnit);

                string val9 = coord.Obs.IsExist3D() ? ObveDex.Mobile.App.AppResources.ToString(coord.Obs.Coordinate.Z, 0.001) : string.Empty;
                xUnit = new XElement("Z", val9);
                xCoord.Add(xUnit);
            }
            else
            {
                xUnit = new XElement("geoidH", string.Empty);
                xCoord.Add(xUnit);

                xUnit = new XElement("Z", val7);
                xCoord.Add(xUnit);
            }

            // Residuals are written only for checked points; horizontal is the SDDiff value set by
            // CalcDiff.
            if (coord.Checked)
            {
                string val8 = ObveDex.Mobile.App.AppResources.ToString((ObveDex.Mobile.Common.Distance)coord.SDDiff, 0.001);
                xUnit = new XElement("horizontal", val8);
                xCoord.Add(xUnit);

                // When HOffset holds a number, it goes into baseH and vertical is left empty;
                // CalcDiff assigns HOffset only to the first checked point of a 3D calculation.
                // Otherwise vertical shows HDiff, or stays empty when HDiff is NaN.
                if (!double.IsNaN(coord.HOffset))
                {
                    xUnit = new XElement("vertical", "");
                    xCoord.Add(xUnit);

                    string tmp = !double.IsNaN(coord.HOffset) ? ObveDex.Mobile.App.AppResources.ToString((ObveDex.Mobile.Common.Distance)coord.HOffset, 0.001) : string.Empty;
                    xUnit = new XElement("baseH", tmp);
                    xCoord.Add(xUnit);
                }
                else
                {
                    string tmp = !double.IsNaN(coord.HDiff) ? ObveDex.Mobile.App.AppResources.ToString((ObveDex.Mobile.Common.Distance)coord.HDiff, 0.001) : string.Empty;
                    xUnit = new XElement("vertical", tmp);
                    xCoord.Add(xUnit);

                    xUnit = new XElement("baseH", string.Empty);
                    xCoord.Add(xUnit);
                }
            }
            else
            {
                // Unchecked points keep all three residual elements, empty, so every Coord row has
                // the same shape.
                xUnit = new XElement("horizontal", string.Empty);
                xCoord.Add(xUnit);

                xUnit = new XElement("vertical", string.Empty);
                xCoord.Add(xUnit);

                xUnit = new XElement("baseH", string.Empty);
                xCoord.Add(xUnit);
            }

            return xCoord;
        }

        /// <summary>
        /// 座標差の生成
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        private static XElement MakeCoordDifference(ObveDex.Mobile.App.DataCenter dataCenter, List<DbSoCoordItemInfo> soCoordItemInfoList, List<ExtendDbGPSRawData> soRawList)
        {
            XElement xCoordDiff = new XElement("CoordDifference");

            // Returns an empty CoordDifference element when either list is missing or empty.
            if (dataCenter == null || soCoordItemInfoList == null || soRawList == null || !soCoordItemInfoList.Any() || !soRawList.Any())
            {
                return xCoordDiff;
            }
            // Header details come from the first control record.
            ExtendDbGPSRawData data = soRawList.First();

            XElement xUnit = new XElement("date", data.MsrDate.ToShortDateString());
            xCoordDiff.Add(xUnit);

            string unit = data.GNSSType == 0 ? "ＲＴＫ－ＧＮＳＳ（ＶＲＳ）" : "ＲＴＫ－ＧＰＳ";
            xUnit = new XElement("analysisSoftware", unit);
            xCoordDiff.Add(xUnit);

            unit = "ＧＲＳ８０";
            xUnit = new XElement("ellipsoidName", unit);
            xCoordDiff.Add(xUnit);

            // RTKBaseID must have a value here.
            unit = SetFrequencyTypeBase(dataCenter.DBConnection, data.RTKBaseID.Value);
            xUnit = new XElement("frequencyTypeBase", unit);
            xCoordDiff.Add(xUnit);

            unit = data.EnableL5 ? "L1,L2,L5" : "L1,L2";
            xUnit = new XElement("frequencyTypeRover", unit);
            xCoordDiff.Add(xUnit);

            unit = data.GNSSType == 0 ? "ネットワーク型RTK" : "RTK-OTF";
            xUnit = new XElement("gnssType", unit);
            xCoordDiff.Add(xUnit);

            xUnit = new XElement("no", dataCenter.JobInfo.CoordinateSystemNo);
            xCoordDiff.Add(xUnit);

            unit = string.IsNullOrEmpty(dataCenter.JobInfo.GeoidFilePath) ? string.Empty : System.IO.Path.GetFileNameWithoutExtension(dataCenter.JobInfo.GeoidFilePath);
            xUnit = new XElement("geoidName", unit);
            xCoordDiff.Add(xUnit);

            // Base and rover sections reuse the ledger builders with "Stakeout" tags; the rover
            // section comes from the first control record.
            xCoordDiff.Add(MakeSyuboHeaderBase(dataCenter, data.RTKBaseID.Value, "StakeoutHeaderBase"));

            xCoordDiff.Add(MakeSyuboHeaderRover(data, "StakeoutHeaderRover"));

            // Info entries and raw records are paired by index, so rows are written only when both
            // lists have the same length. When GetRawData keeps an info entry that has no raw
            // record, the counts differ and no StakeoutCoord rows are written.
            if (soCoordItemInfoList.Count() == soRawList.Count())
            {
                for (int index = 0; index < soCoordItemInfoList.Count(); index++)
                {
                    DbSoCoordItemInfo soCoordItemInfo = soCoordItemInfoList[index];
                    ExtendDbGPSRawData soRawData = soRawList[index];

                    xCoordDiff.Add(MakeCoord(dataCenter, soCoordItemInfo, soRawData));
                }
            }

            return xCoordDiff;
        }

        /// <summary>
        /// 座標の生成
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="soCoordItemInfo"></param>
        /// <param name="soRawData"></param>
        /// <returns></returns>
        private static XElement MakeCoord(ObveDex.Mobile.App.DataCenter dataCenter, DbSoCoordItemInfo soCoordItemInfo, DbGPSRawData soRawData)
        {
            XElement xCoord = new XElement("StakeoutCoord");

            // Returns a StakeoutCoord element with no children when any argument is null.
            if (dataCenter == null || soCoordItemInfo == null || soRawData == null)
            {
                return xCoord;
            }

            // 杭名
            DbPointNameControl pointNameControl = DbPointNameControl.SearchDB(dataCenter.DBConnection, soRawData.PointID);
            // soRawData.PointID holds the control coordinate ID set in GetRawData, so both this
            // name and the planned coordinate below are looked up by that ID.
            string name = pointNameControl == null ? string.Empty : pointNameControl.PointName;
            XElement xUnit = new XElement("pointName", name);
            xCoord.Add(xUnit);

            // 点タイプ
            xUnit = new XElement("solutionType", "FIX");
            // solutionType is always written as "FIX".
            xCoord.Add(xUnit);

            // 事前座標
            DbCoordinate preCoord = DbCoordinate.SearchDB(dataCenter.DBConnection, soRawData.PointID);
            
            // originalX, originalY and originalH come from the coordinate stored under PointID;
            // originalH is empty when that coordinate has no 3D value.
            string val = ObveDex.Mobile.App.AppResources.ToString(preCoord.CoordValue.N, 0.001);
            xUnit = new XElement("originalX", val);
            xCoord.Add(xUnit);

            string val2 = ObveDex.Mobile.App.AppResources.ToString(preCoord.CoordValue.E, 0.001);
            xUnit = new XElement("originalY", val2);
            xCoord.Add(xUnit);

            string val3 = preCoord.CoordValue.IsExist3D() ? ObveDex.Mobile.App.AppResources.ToString(preCoord.CoordValue.Z, 0.001) : string.Empty;
            xUnit = new XElement("originalH", val3);
            xCoord.Add(xUnit);

            // 観測座標
            DbCoordinate obsCoord = DbCoordinate.SearchDB(dataCenter.DBConnection, soCoordItemInfo.SO_ID.Value);

            // Observation values come from the coordinate stored under the info entry's SO_ID,
            // which must have a value.
            string val4 = ObveDex.Mobile.App.AppResources.ToString(obsCoord.CoordValue.N, 0.001);
            xUnit = new XElement("observationX", val4);
            xCoord.Add(xUnit);

            string val5 = ObveDex.Mobile.App.AppResources.ToString(obsCoord.CoordValue.E, 0.001);
            xUnit = new XElement("observationY", val5);
            xCoord.Add(xUnit);

            string val6 = obsCoord.CoordValue.IsExist3D() ? ObveDex.Mobile.App.AppResources.ToString(obsCoord.CoordValue.Z, 0.001) : string.Empty;
            xUnit = new XElement("observationH", val6);
            xCoord.Add(xUnit);


			// 緯度経度
			string lat = ObveDex.Mobile.App.AppResources.ToStringLatLon(soRawData.Latitude, true);
			xUnit = new XElement("lat", lat);
            xCoord.Add(xUnit);
			string lon = ObveDex.Mobile.App.AppResources.ToStringLatLon(soRawData.Longitude, true);
			xUnit = new XElement("lon", lon);
            xCoord.Add(xUnit);

            // アンテナ高
            ObveDex.Mobile.App.AntennaVM antVM = new ObveDex.Mobile.App.AntennaVM((ObveDex.Mobile.App.AntennaVM.Antenna_ID)soRawData.AntennaID);
            // Ground ellipsoidal height uses the same antenna-offset formula as the other rows.
            ObveDex.Mobile.Common.Distance height = soRawData.AntennaHeight + antVM.AntennaOffset;
            string val7 = ObveDex.Mobile.App.AppResources.ToString(soRawData.WgsHgt - height, 0.001);
            xUnit = new XElement("hgt", val7);
            xCoord.Add(xUnit);

			// With a geoid file, geoidH uses the observed local height while Z shows the planned
			// height. Without a geoid file, geoidH is empty and Z repeats hgt.
			if (!string.IsNullOrEmpty(dataCenter.JobInfo.GeoidFilePath))
            {
                string val8 = ObveDex.Mobile.App.AppResources.ToString(soRawData.WgsHgt - height - obsCoord.CoordValue.Z, 0.001);
                xUnit = new XElement("geoidH", val8);
                xCoord.Add(xUnit);

                string val9 = preCoord.CoordValue.IsExist3D() ? ObveDex.Mobile.App.AppResources.ToString(preCoord.CoordValue.Z, 0.001) : string.Empty;
                xUnit = new XElement("Z", val9);
                xCoord.Add(xUnit);
            }
            else
            {
                xUnit = new XElement("geoidH", string.Empty);
                xCoord.Add(xUnit);

                xUnit = new XElement("Z", val7);
                xCoord.Add(xUnit);
            }

            if (preCoord != null && obsCoord != null)
            {
                // Differences are observed minus planned, computed by RoundCalc.Subtract. Example:
                // observed N 100.012 and planned N 100.000 give deltaX 0.012. deltaH is empty when
                // the difference has no 3D value.
                ObveDex.Mobile.Common.Coordinate diff = ObveDex.Mobile.Common.RoundCalc.Subtract(obsCoord.CoordValue, preCoord.CoordValue);

                string val10 = ObveDex.Mobile.App.AppResources.ToString(diff.N, 0.001);
                xUnit = new XElement("deltaX", val10);
                xCoord.Add(xUnit);

                string val11 = ObveDex.Mobile.App.AppResources.ToString(diff.E, 0.001);
                xUnit = new XElement("deltaY", val11);
                xCoord.Add(xUnit);

                string val12 = diff.IsExist3D() ? ObveDex.Mobile.App.AppResources.ToString(diff.Z, 0.001) : string.Empty;
                xUnit = new XElement("deltaH", val12);
                xCoord.Add(xUnit);
            }
            else
            {
                // Without both coordinates, all three delta elements are written empty.
                string val10 = string.Empty;
                xUnit = new XElement("deltaX", val10);
                xCoord.Add(xUnit);

                xUnit = new XElement("deltaY", val10);
                xCoord.Add(xUnit);

                xUnit = new XElement("deltaH", val10);
                xCoord.Add(xUnit);
            }

            return xCoord;
        }

        /// <summary>
        /// ジョブ内のデータを取得
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="isShuboKibo"></param>
        /// <param name="isCoordExchange"></param>
        /// <param name="isDiff"></param>
        /// <returns></returns>
        private static bool GetRawData(ObveDex.Mobile.App.DataCenter dataCenter, bool isShuboKibo, bool isCoordExchange, bool isDiff, out List<ExtendDbGPSRawData> vrsRawList, out List<ExtendDbGPSRawData> rtkRawList, out List<DbSoCoordItemInfo> soCoordItemInfoList, out List<ExtendDbGPSRawData> soRawList)
        {
            // All four outputs are assigned before any return, so callers always receive non-null
            // lists.
            vrsRawList = new List<ExtendDbGPSRawData>();
            rtkRawList = new List<ExtendDbGPSRawData>();
            soRawList = new List<ExtendDbGPSRawData>();
            soCoordItemInfoList = new List<DbSoCoordItemInfo>();

            if (dataCenter == null)
            {
                return false;
            }

            List<ExtendDbGPSRawData> list = new List<ExtendDbGPSRawData>();
            // Ledger records come from the ListSS, ListXSec and ListXSecRoad lists; only the first
            // raw record of each coordinate is taken.
            if (isShuboKibo)
            {
                ObveDex.Mobile.App.CoordinateControlList cclist = dataCenter.CoordinateControlList;
                GetRawData(dataCenter.DBConnection, cclist.ListSS, ref list);
                GetRawData(dataCenter.DBConnection, cclist.ListXSec, ref list);
                GetRawData(dataCenter.DBConnection, cclist.ListXSecRoad, ref list);
            }

            // Transformation points are added with role TransCoord, and a point whose RawID has no
            // database row is skipped. The same record may already have been gathered from the
            // lists above.
            if (isCoordExchange && dataCenter.TransCoordData != null && dataCenter.TransCoordData.IsSettingDone)
            {
                foreach (Common.TransCoord.KnownCoord coord in dataCenter.TransCoordData.CoordList)
                {
                    DbGPSRawData rawData = DbGPSRawData.SearchDB(dataCenter.DBConnection, coord.GNSSRawData.RawID);
                    if (rawData != null)
                    {
                        ExtendDbGPSRawData extDbGPSRawData = new ExtendDbGPSRawData(rawData);
                        extDbGPSRawData.Type = Type.TransCoord;
                        list.Add(extDbGPSRawData);
                    }
                }
            }

            if (isDiff)
            {
                // Returns the coordinates whose PointType equals the combined control flags, or
                // null when the search fails.
                List<DbCoordinate> list2 = SearchDbByType(dataCenter);
                if (list2 != null)
                {
                    foreach (DbCoordinate coord in list2)
                    {
                        // DbCoordinate.CoordIDをDbGPSRawData.PointIDに入れる
                        DbSoCoordItemInfo info = DbSoCoordItemInfo.SearchDB(dataCenter.DBConnection, coord.CoordID);
                        // The info entry is kept even when no raw record follows, so
                        // soCoordItemInfoList can end up longer than soRawList.
                        if (info != null)
                        {
                            soCoordItemInfoList.Add(info);
                            List<DbGPSRawData> rawList = DbGPSRawData.SearchDbByCoordID(dataCenter.DBConnection, info.SO_ID);
                            if (rawList != null && rawList.Any())
                            {
								// Only the first raw record for the SO_ID is used. Its PointID is
								// overwritten with the control coordinate's ID before copying, so
								// later lookups by PointID find the control coordinate rather than
								// the record's own point.
								DbGPSRawData rawData = rawList.First();
                                rawData.PointID = coord.CoordID;
                                ExtendDbGPSRawData extDbGPSRawData = new ExtendDbGPSRawData(rawData);
                                extDbGPSRawData.Type = Type.Control;
                                soRawList.Add(extDbGPSRawData);
                                // Any records with the same CoordID gathered earlier are removed,
                                // so the control copy with role Control replaces them on the
                                // ledger pages.
                                list.RemoveAll(x => x.CoordID == rawData.CoordID);
                            }
                        }
                    }
                }
                if (soRawList.Any())
                {
                    // Control records also feed the ledger pages, besides the coordinate
                    // difference page.
                    list.AddRange(soRawList);
                }
            }

            if (list == null || !list.Any())
            {
                return false;
            }

            // Sorted by MsrDate; OrderBy is stable, so records with equal times keep their
            // collection order. Records are then split by GNSSType: 0 goes to the VRS list, 1 to
            // the RTK list, and any other value to neither.
            var dateSortedList = list.OrderBy(x => x.MsrDate);

            vrsRawList = dateSortedList.Where(x => x.GNSSType == 0).ToList();
            rtkRawList = dateSortedList.Where(x => x.GNSSType == 1).ToList();
            // Only records with GNSSType 0 or 1 count; if there are none, the export reports no
            // data.
            if (!vrsRawList.Any() && !rtkRawList.Any())
            {
                return false;
            }

            return true;
        }

        private static List<DbCoordinate> SearchDbByType(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            // Combines the two control flags with bitwise OR and searches with that value. FindAll
            // then keeps only rows whose PointType equals the exact combination, dropping rows
            // that carry just one of the flags.
            int pointTypeT = ((int)DbCoordinate.ePointType.CONTROL_TARGET) | ((int)DbCoordinate.ePointType.CONTROL_KNOWN_TARGET);
            List<DbCoordinate> list = DbCoordinate.SearchDbByType(dataCenter.DBConnection, pointTypeT);
            if (list != null)
            {
                return list.FindAll(delegate (DbCoordinate input) { return input.PointType == pointTypeT; });
            }
            return null;
        }

        /// <summary>
        /// ジョブ内のデータを取得
        /// </summary>
        /// <param name="dBConnection"></param>
        /// <param name="list"></param>
        /// <param name="rawDataList"></param>
        private static void GetRawData(DBConnection dBConnection, List<DbCoordinate> list, ref List<ExtendDbGPSRawData> rawDataList)
        {
            // Nothing is added when any argument is null or the coordinate list is empty; the
            // caller's list is extended in place.
            if (dBConnection == null || list == null || !list.Any() || rawDataList == null)
            {
                return;
            }

            foreach (DbCoordinate coord in list)
            {
                // Only the first raw record per coordinate is used, and coordinates without
                // records contribute nothing.
                List<DbGPSRawData> data = DbGPSRawData.SearchDbByCoordID(dBConnection, coord.CoordID);
                if (data != null && data.Any())
                {
                    ExtendDbGPSRawData extDbGPSRawData = new ExtendDbGPSRawData(data.First());
                    // The Stakeout role is set only for an exact STAKEOUT PointType; every other
                    // coordinate keeps role None.
                    if (coord.PointType == (int)DbCoordinate.ePointType.STAKEOUT)
                    {
                        extDbGPSRawData.Type = Type.Stakeout;
                    }
                    rawDataList.Add(extDbGPSRawData);
                }
            }
        }

        /// <summary>
        /// 高さ差を計算させ、再取得
        /// </summary>
        /// <returns></returns>
        private static bool CalcDiff(ref TransCoordData data)
        {
            // Returns false for null data. The KnownCoord objects in data.CoordList are updated in
            // place, which is how MakeConvertCoord later sees the results.
            if (data == null)
            {
                return false;
            }

            Common.TransCoord transCoord = Common.TransCoord.GetInstance();
            List<Common.TransCoord.KnownCoord> list = data.CoordList;

            // SetTransSetting receives the whole known-point list together with the 3D flag as 1
            // or 0.
            int is3d = data.Is3DCalc ? 1 : 0;
            if (transCoord.SetTransSetting(1, is3d, list))
            {
                // When the Helmert parameters are fitted, each checked point's observed coordinate
                // is transformed and compared with its known coordinate, and SDDiff becomes the
                // horizontal distance between them. If setup or fitting fails, SDDiff keeps its
                // previous value and the 3D step still runs.
                if (transCoord.CalcParameterHelmert())
                {
                    // 標準偏差算出
                    foreach (Common.TransCoord.KnownCoord coord in list)
                    {
                        if (coord.Checked)
                        {
                            // 検証計算
                            double[] offset = transCoord.CalcCoordHelmert(coord.Obs.Coordinate.N, coord.Obs.Coordinate.E, coord.Obs.Coordinate.Z);

                            // 標準偏差
                            coord.SDDiff = CalcSDdiff(coord.Kwn.Coordinate.N, offset[0], coord.Kwn.Coordinate.E, offset[1]);
                        }
                    }
                }
            }

            // For a 3D calculation, the rounded one-point vertical shift is stored on the first
            // checked point only, and every checked point's HDiff uses that same shift. A failed
            // shift returns false before any HDiff is set.
            if (data.Is3DCalc)
            {
                List<Common.TransCoord.KnownCoord> checkedList = list.Where(x => x.Checked).ToList();
                if (checkedList.Count() != 0)
                {
                    double offsetH = double.NaN;

                    // ワンポイントシフト算出
                    if (transCoord.CalcParamterOneShift())
                    {
                        checkedList[0].HOffset = ObveDex.Mobile.Common.RoundCalc.Round((ObveDex.Mobile.Common.Distance)transCoord.OffsetZ);
                        offsetH = checkedList[0].HOffset;
                    }
                    else
                    {
                        return false;
                    }

                    // 標準偏差算出
                    foreach (Common.TransCoord.KnownCoord coord in checkedList)
                    {
                        // HDiff compares each known height with the observed height raised by the
                        // shared shift.
                        coord.HDiff = CalcHdiff(coord.Kwn.Coordinate.Z, coord.Obs.Coordinate.Z, offsetH);
                    }
                }
            }

            return true;
        }

        private static double CalcSDdiff(double ox, double ix, double oy, double iy)
        {
            // Horizontal distance between two points, with each component and the result rounded
            // by RoundCalc.Round. Example: ox 100.003, ix 100.000, oy 50.004 and iy 50.000 give
            // deltas 0.003 and 0.004 and a distance of 0.005 before rounding.
            ObveDex.Mobile.Common.Distance deltaX = ObveDex.Mobile.Common.RoundCalc.Round((ObveDex.Mobile.Common.Distance)ox - (ObveDex.Mobile.Common.Distance)ix);
            ObveDex.Mobile.Common.Distance deltaY = ObveDex.Mobile.Common.RoundCalc.Round((ObveDex.Mobile.Common.Distance)oy - (ObveDex.Mobile.Common.Distance)iy);
            return ObveDex.Mobile.Common.RoundCalc.Round((ObveDex.Mobile.Common.Distance)Math.Sqrt(Math.Pow((double)deltaX, 2) + Math.Pow((double)deltaY, 2)));
        }

        private static double CalcHdiff(double oh, double ih, double offset)
        {
            // Height residual: the known height minus the observed height plus the shift. Example:
            // oh 10.000, ih 9.950 and offset 0.030 give 0.020 before rounding.
            return ObveDex.Mobile.Common.RoundCalc.Round((ObveDex.Mobile.Common.Distance)(oh - (ih + offset)));
        }

        /// <summary>
        /// Make SessionName 
        /// </summary>
        /// <param name="date"></param>
        /// <param name="sessionNo"></param>
        /// <returns></returns>
        private static string MakeSessionName(DateTime date, int sessionNo)
        {
            string alp;
            // Numbers 1 to 26 become letters by adding 64 to form the character code, so 1 is "A"
            // and 26 is "Z". From 27 on, the suffix is the number minus 26, so 27 is "1" and 28 is
            // "2". Zero or a negative number gives a character below "A".
            if (sessionNo < 27)
            {
                alp = System.Convert.ToChar(64 + sessionNo).ToString();
            }
            else
            {
                alp = (sessionNo - 26).ToString();
            }
            // The prefix is the day of the year. Example: 1 February with session 3 gives "32-C".
            return date.DayOfYear.ToString() + "-" + alp;
        }
        #endregion
        #endregion
    }
    #endregion
}
