/*
 * Turns survey, staking, station-setup, job and GNSS events into tagged log records written
 * through a LogWriter. Most public entry points open a record with LogStart under a TagNo, write
 * named attributes, and close the record with LogEnd. Each attribute name comes from
 * LogTools.CngAtrName for an AtrNo. The private OutCrdData, OutObsData and OutCrdDiff helpers only
 * add attributes to whatever record is open. Values are turned into text before writing: distances
 * and angles go through AppResources and NumberDecimalSeparator, coded settings go through
 * LogAttribute tables, and raw observations are split into TS or GNSS attribute sets. The station
 * and the angle settings taken at construction feed the horizontal and vertical angle conversions,
 * and the static CoordinateLog builds a short-lived instance from a DataCenter.
 */
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Records can nest: LogJobCreate opens JobCreate and then writes two child records inside it
    /// before closing. One instance can therefore write many records in sequence, as long as every
    /// LogStart is matched by a LogEnd in order.
    /// </summary>
    public class LogRecord
    {
        /// <summary>
        /// Lookup tables used only by LogOutAtrb to turn an integer setting code into its log text;
        /// one is created per instance.
        /// </summary>
        private LogAttribute m_attribute;

        private CoordinatePrmIO m_Prm = new CoordinatePrmIO();

        /// <summary>
        /// Supplies V0Direction and H0Direction for the offset, REM and cylinder angle conversions.
        /// The values are those read in the constructor, so they reflect the settings at the time
        /// this instance was built.
        /// </summary>
        private AnglePrmIO m_AnglePrmIO = new AnglePrmIO();

        /// <summary>
        /// The null checks sit only in LogStart, LogEnd, LogOutAtrb and the LogOutValue overloads.
        /// Higher-level methods therefore still run their own work with a null writer, for example
        /// the road calculation in LogOutBPEP, and still evaluate arguments such as
        /// m_Station.BackSightAngle before the check is reached.
        /// </summary>
        private LogWriter m_LogWriter = null;

        /// <summary>
        /// Used only for its BackSightAngle when horizontal angles of TS observations and offsets
        /// are converted. Those paths dereference it without a check, so a station must be supplied
        /// whenever TS data is logged, even when the writer is null.
        /// </summary>
        private Station m_Station = null;

        /// <summary>
        /// The coordinate and angle settings are read once, so later setting changes are not
        /// reflected in this instance. Every output method does nothing when lw is null.
        /// </summary>
        public LogRecord(LogWriter lw,Station station)
        {
            m_LogWriter = lw;
            m_Station = station;

            m_attribute = new LogAttribute();

            m_Prm.Read();
            // Only V0Direction and H0Direction from this read are used later. LogJobOpen and
            // LogInitialPrmAngle do their own fresh read instead of using this copy.
            m_AnglePrmIO.Read();
        }

        /// <summary>
        /// Only drops the reference. The writer is neither closed nor flushed here.
        /// </summary>
        ~LogRecord()
        {
            m_LogWriter = null;
        }

        /// <summary>
        /// The tag text comes from LogTools.CngTagName, so the TagNo value, not the calling method,
        /// decides how the record is named in the log.
        /// </summary>
        public void LogStart(TagNo tagNo)
        {
            if (m_LogWriter == null) return;

            m_LogWriter.WriteStart(LogTools.CngTagName(tagNo));
        }
        /// <summary>
        /// WriteEnd takes no tag, so it must pair with the most recent open LogStart. Nested child
        /// records such as those in LogJobCreate depend on starts and ends being balanced in order.
        /// </summary>
        public void LogEnd()
        {
            if (m_LogWriter == null) return;

            m_LogWriter.WriteEnd();
        }
        /// <summary>
        /// Maps a coded setting to its text. An attribute number with no case here is written with
        /// an empty value, not skipped.
        /// </summary>
        public void LogOutAtrb(AtrNo atrNo, int value)
        {
            if (m_LogWriter == null) return;

            // The name is resolved before the value so that an unmapped code still produces the
            // attribute under its proper name.
            string name = LogTools.CngAtrName(atrNo);

            string valuebuf = "";

            // Each case picks the LogAttribute table for that attribute and passes the raw code
            // through unchanged. What an out-of-range code turns into is decided by that table,
            // not here.
            switch (atrNo)
            {
                case AtrNo.Job_Kind:
                    valuebuf = m_attribute.GetJobType(value);
                    break;
                case AtrNo.Coord_PType:
                    valuebuf = m_attribute.GetPointType(value);
                    break;
                case AtrNo.ImpFormat:
                    valuebuf = m_attribute.GetImportFormat(value);
                    break;
                case AtrNo.ExpFormat:
                    valuebuf = m_attribute.GetExportFormat(value);
                    break;
                case AtrNo.SvXSec_Weather:
                    valuebuf = m_attribute.GetWeatherType(value);
                    break;
                case AtrNo.SvXSec_WindForce:
                    valuebuf = m_attribute.GetWindForceType(value);
                    break;
                case AtrNo.SvXSec_IPMode:
                    valuebuf = m_attribute.GetIPModeType(value);
                    break;
                // The start point and the measure point share the same code table.
                case AtrNo.SvXSec_SP:
                case AtrNo.SvXSec_MPT:
                    valuebuf = m_attribute.GetMPTType(value);
                    break;
                case AtrNo.SvXSec_DIR:
                    valuebuf = m_attribute.GetDirectionType(value);
                    break;
                // Slope and collection observation methods share one observation-type table.
                case AtrNo.SvSlp_ObsMethod:
                case AtrNo.SvColl_ObsMethod:
                    valuebuf = m_attribute.GetObserveType(value);
                    break;
                case AtrNo.SvRmt_RObsMethod:
                    valuebuf = m_attribute.GetRemoteType(value);
                    break;
                case AtrNo.SvOfsL_CPointCoordSetting:
                    valuebuf = m_attribute.GetCoordSettingType(value);
                    break;
                case AtrNo.SvOfsC_DefCurve:
                    valuebuf = m_attribute.GetCurvePrmType(value);
                    break;
                case AtrNo.SvFrm_SecSelection:
                    valuebuf = m_attribute.GetXSectionType(value);
                    break;
                case AtrNo.SvFrm_WorkerType:
                    valuebuf = m_attribute.GetWorkerType(value);
                    break;
                case AtrNo.SvFrm_FObsMethod:
                    valuebuf = m_attribute.GetFormCtrlType(value);
                    break;
                case AtrNo.StkRoad_Stkeout:
                    valuebuf = m_attribute.GetStakeoutType(value);
                    break;
                case AtrNo.StkLin_LDesign:
                    valuebuf = m_attribute.GetCornerCutOffLineType(value);
                    break;
                case AtrNo.StkCnr_CDesign:
                    valuebuf = m_attribute.GetCornerCutOffCurveType(value);
                    break;
                // All three line-definition attributes share the same table, so the same code
                // gives the same text in each.
                case AtrNo.CogoCP_SLineDef:
                case AtrNo.CogoCP_SLineDef1:
                case AtrNo.CogoCP_SLineDef2:
                    valuebuf = m_attribute.GetDefLineType(value);
                    break;
                case AtrNo.CogoOfs_CoordCalc:
                    valuebuf = m_attribute.GetOffsetCalcType(value);
                    break;
                case AtrNo.CogoDiv_Way:
                    valuebuf = m_attribute.GetDivitionWay(value);
                    break;
                case AtrNo.CogoAng_AngCalc:
                    valuebuf = m_attribute.GetAngleCalcType(value);
                    break;
                // StnData_BSDesignMethod and StnKln_StdAxInstMethod share the station-setup table.
                case AtrNo.StnData_BSDesignMethod:
                case AtrNo.StnKln_StdAxInstMethod:
                    valuebuf = m_attribute.GetStationSetupType(value);
                    break;
                case AtrNo.StnData_BenDesignMethod:
                    valuebuf = m_attribute.GetBenchMarkType(value);
                    break;
                case AtrNo.SvTSui_TkS:
                    valuebuf = m_attribute.GetTsuikaiTkType(value);
                    break;
                // The three SvTSui input attributes (INSD, INHA, INVA) share one input-type table.
                case AtrNo.SvTSui_INSD:
                case AtrNo.SvTSui_INHA:
                case AtrNo.SvTSui_INVA:
                    valuebuf = m_attribute.GetTsuikaiInputtype(value);
                    break;
                case AtrNo.SvTSui_FAC:
                    valuebuf = m_attribute.GetTsuikaiFaceType(value);
                    break;
                case AtrNo.SvTSui_TYP:
                    valuebuf = m_attribute.GetTsuikaiPointType(value);
                    break;
                case AtrNo.SvTSui_RTY:
                    valuebuf = m_attribute.GetRetrytype(value);
                    break;
                case AtrNo.SvTSui_BSF:
                    valuebuf = m_attribute.GetBackSightInfo(value);
                    break;
                case AtrNo.Job_DUN:
                    valuebuf = m_attribute.DistanceUnitType(value);
                    break;
                case AtrNo.Job_AUN:
                    valuebuf = m_attribute.AngleUnitType(value);
                    break;
                // Zero-direction and coordinate-order codes reach these cases from
                // LogChildJobCtrlPrmHead, LogJobOpen and LogInitialPrmAngle.
                case AtrNo.Job_ZA0:
                    valuebuf = m_attribute.Azimuth0Type(value);
                    break;
                case AtrNo.Job_VA0:
                    valuebuf = m_attribute.VA0Type(value);
                    break;
                case AtrNo.Job_COD:
                    valuebuf = m_attribute.CoorOrderType(value);
                    break;
                case AtrNo.Job_HA0:
                    valuebuf = m_attribute.HA0Type(value);
                    break;
                // SvAsBLT_Direction is mapped with the Dimention table.
                case AtrNo.SvAsBLT_Direction:
                    valuebuf = m_attribute.Dimention(value);
                    break;
            }

            // The attribute is always written, even when the value maps to nothing.
            m_LogWriter.WriteAttribute<string>(name, valuebuf);
        }

        /// <summary>
        /// Overload choice matters. A double argument selects this overload and is formatted as a
        /// distance in the job unit, while an int, int? or string argument binds to the generic
        /// overload as an exact match and is passed on unformatted.
        /// </summary>
        public void LogOutValue(AtrNo atrNo, double dbl)
        {
            if (m_LogWriter == null) return;

            string name = LogTools.CngAtrName(atrNo);
            // Any double is formatted as a distance in the job unit. Unlike the Distance overload
            // there is no empty-value check.
            string valuebuf = AppResources.ToString((Distance)dbl);
            // Forces a period as the decimal separator, so the logged number does not depend on
            // the device's number format.
            valuebuf = NumberDecimalSeparator.ReplaceToPeriod(valuebuf);

            m_LogWriter.WriteAttribute<string>(name, valuebuf);
        }

        /// <summary>
        /// Callers that want the attribute left out entirely, such as LogoutWidth or the Z handling
        /// in OutCrdData, test HasValue or DataEmpty themselves before calling this.
        /// </summary>
        public void LogOutValue(AtrNo atrNo, Distance dstn)
        {
            if (m_LogWriter == null) return;

            string name = LogTools.CngAtrName(atrNo);
            string valuebuf = "";
            // An empty distance is written as an empty attribute value, so the attribute is still
            // present.
            if (dstn != Distance.DataEmpty)
            {
                valuebuf = AppResources.ToString(dstn);
                valuebuf = NumberDecimalSeparator.ReplaceToPeriod(valuebuf);
            }

            m_LogWriter.WriteAttribute<string>(name, valuebuf);
        }

        /// <summary>
        /// The text comes from ToString_Angle, which follows the global ConstantData.AngleUnit at
        /// call time rather than any setting stored in this instance. No empty-value test is made
        /// before formatting.
        /// </summary>
        public void LogOutValue(AtrNo atrNo, Angle angle)
        {
            if (m_LogWriter == null) return;

            string name = LogTools.CngAtrName(atrNo);

            m_LogWriter.WriteAttribute<string>(name, ToString_Angle(angle));
        }

        /// <summary>
        /// DateTime.ToLocalTime treats a Local value as already local and any other kind, including
        /// Unspecified, as UTC. Callers should therefore pass UTC or Local stamps.
        /// </summary>
        public void LogOutValue(AtrNo atrNo, DateTime dateTime)
        {
            if (m_LogWriter == null) return;

            string name = LogTools.CngAtrName(atrNo);

            // ToString loses milliseconds, and the text uses the current culture.
            string valuebuf = dateTime.ToLocalTime().ToString();
            m_LogWriter.WriteAttribute<string>(name, valuebuf);
        }

        /// <summary>
        /// Writes two attributes: the second-resolution local time under atrNo, and the millisecond
        /// part (0 to 999) always under TSRaw_OTMS, whatever atrNo is. For example, a stamp at
        /// 10:15:30.250 logs the time text and then "250".
        /// </summary>
        public void LogOutValueEx(AtrNo atrNo, DateTime dateTime)
        {
            if (m_LogWriter == null) return;

            string name = LogTools.CngAtrName(atrNo);

            string valuebuf = dateTime.ToLocalTime().ToString();
            m_LogWriter.WriteAttribute<string>(name, valuebuf);

            //ミリ秒を保存
            name = LogTools.CngAtrName(AtrNo.TSRaw_OTMS);
            // Millisecond is read from the value as passed. Converting to local time shifts only
            // whole hours or minutes, so the millisecond part is the same either way.
            m_LogWriter.WriteAttribute<string>(name, dateTime.Millisecond.ToString());
        }

        /// <summary>
        /// Passes the value with its own static type, so how ints, nullable ints, enums and strings
        /// become text is left to WriteAttribute. A null string is passed on as null.
        /// </summary>
        public void LogOutValue<T>(AtrNo atrNo, T value)
        {
            if (m_LogWriter == null) return;

            string name = LogTools.CngAtrName(atrNo);
            m_LogWriter.WriteAttribute<T>(name, value);
        }

        /// <summary>
        /// Plain Coordinate with a separate name, so the string OutCrdData overload applies and a
        /// null name is skipped.
        /// </summary>
        public void LogOutCoord(string name, Coordinate coord, AtrNo atrP, AtrNo atrN, AtrNo atrE, AtrNo atrZ)
        {
            OutCrdData(name, coord, atrP, atrN, atrE, atrZ);
        }

        public void LogOutCoord(SurveyCoordinate coord, bool mode, AtrNo atrP, AtrNo atrN, AtrNo atrE, AtrNo atrZ)
        {
            // When mode is false, None suppresses Z output entirely.
            AtrNo atrZtmp = mode ? atrZ : AtrNo.None;
            OutCrdData(coord, atrP, atrN, atrE, atrZtmp);
        }

        /// <summary>
        /// Uses the standard Coord_Point, Coord_N, Coord_E and Coord_Z attributes, with Z written
        /// only when present.
        /// </summary>
        public void LogOutCoord(string name, Coordinate coord)
        {
            OutCrdData(name, coord, AtrNo.Coord_Point, AtrNo.Coord_N, AtrNo.Coord_E, AtrNo.Coord_Z);
        }

        /// <summary>
        /// The P1 to P4 variants differ only in their attribute set. In each, mode decides whether
        /// Z may be written at all.
        /// </summary>
        public void LogOutCoordP1(SurveyCoordinate coord, bool mode)
        {
            LogOutCoord(coord, mode,
                        AtrNo.Coord_Point1,
                        AtrNo.Coord_P1N,
                        AtrNo.Coord_P1E,
                        AtrNo.Coord_P1Z);
        }

        public void LogOutCoordP2(SurveyCoordinate coord, bool mode)
        {
            LogOutCoord(coord, mode,
                       AtrNo.Coord_Point2,
                       AtrNo.Coord_P2N,
                       AtrNo.Coord_P2E,
                       AtrNo.Coord_P2Z);
        }

        public void LogOutCoordP3(SurveyCoordinate coord, bool mode)
        {
            LogOutCoord(coord, mode,
                        AtrNo.Coord_Point3,
                        AtrNo.Coord_P3N,
                        AtrNo.Coord_P3E,
                        AtrNo.Coord_P3Z);
        }

        public void LogOutCoordP4(SurveyCoordinate coord, bool mode)
        {
            LogOutCoord(coord, mode,
                        AtrNo.Coord_Point4,
                        AtrNo.Coord_P4N,
                        AtrNo.Coord_P4E,
                        AtrNo.Coord_P4Z);
        }

        public void LogOutAzFrom2Pt(SurveyCoordinate coord1, SurveyCoordinate coord2)
        {
            // Azimuth from coord1 to coord2, turned and normalized. Swapping the arguments
            // reverses the direction.
            Angle angle = Common.Calculation.BasicCalc2D.CalcDirAngByCoord(coord1.Coordinate, coord2.Coordinate);
            angle = Common.Calculation.BasicCalc2D.TurnHAngle(angle);
            angle = angle.Normalization();

            // Goes through the Angle overload, so the azimuth is written in the dashed log form of
            // ToString_Angle.
            LogOutValue(AtrNo.TSRaw_AZ, angle);
        }

        /// <summary>
        /// Z is passed as None, so the mode flag has no effect here. Only the name, N, E and the
        /// radius are written.
        /// </summary>
        public void LogOutCoordCP1(SurveyCoordinate coord, Distance rad, bool mode)
        {
            LogOutCoord(coord, mode, AtrNo.CogoCP_CntPoint1, AtrNo.CogoCP_CP1N, AtrNo.CogoCP_CP1E, AtrNo.None);
            LogOutValue(AtrNo.CogoCP_Radius1, rad);
        }

        public void LogOutCoordCP2(SurveyCoordinate coord, Distance rad, bool mode)
        {
            LogOutCoord(coord, mode, AtrNo.CogoCP_CntPoint2, AtrNo.CogoCP_CP2N, AtrNo.CogoCP_CP2E, AtrNo.None);
            LogOutValue(AtrNo.CogoCP_Radius2, rad);
        }

        /// <summary>
        /// Unlike the CP centre points, the C1 and C2 points carry a Z attribute, written when mode
        /// is true and the height is present.
        /// </summary>
        public void LogOutCoordC1(SurveyCoordinate coord, bool mode)
        {
            LogOutCoord(coord, mode, AtrNo.CogoCP_CPoint1, AtrNo.CogoCP_C1N, AtrNo.CogoCP_C1E, AtrNo.CogoCP_C1Z);
        }

        public void LogOutCoordC2(SurveyCoordinate coord, bool mode)
        {
            LogOutCoord(coord, mode, AtrNo.CogoCP_CPoint2, AtrNo.CogoCP_C2N, AtrNo.CogoCP_C2E, AtrNo.CogoCP_C2Z);
        }

        public void LogChildCalArea(string pointName, Coordinate pointCoord)
        {
            LogOutCoord(pointName, pointCoord, AtrNo.Coord_Point, AtrNo.Coord_N, AtrNo.Coord_E, AtrNo.Coord_Z);
        }

        /// <summary>
        /// Both overloads write a CogoCd2Rw record but with different attribute sets; this one logs
        /// a full remote-distance result.
        /// </summary>
        public void LogOutCalcCoordToAngleDist(RdmResult rdmResult)
        {
            LogStart(TagNo.CogoCd2Rw);

            LogOutValue(AtrNo.SvRmt_RSD, rdmResult.rSd);
            LogOutValue(AtrNo.SvRmt_RVD, rdmResult.rVd);
            LogOutValue(AtrNo.SvRmt_RHD, rdmResult.rHd);
            LogOutValue(AtrNo.TSRaw_HA, rdmResult.rHa);
            // rVp is an Angle, so here it goes through ToString_Angle and an empty value is not
            // replaced. LogChildObsRDM writes the same attribute through ToString_rVp instead.
            LogOutValue(AtrNo.SvAsBLT_Slope, rdmResult.rVp);
            LogOutValue(AtrNo.SvRmt_RGD, rdmResult.rGd);

            LogEnd();
        }

        public void LogOutCalcCoordToAngleDist(Angle ca, Distance HDP1P2, Distance HDP1P3)
        {
            LogStart(TagNo.CogoCd2Rw);

            LogOutValue(AtrNo.CogoAng_CA, ca);
            LogOutValue(AtrNo.CogoAng_HDP1P2, HDP1P2);
            LogOutValue(AtrNo.CogoAng_HDP1P3, HDP1P3);

            LogEnd();
        }

        /// <summary>
        /// 路線の開始点(BP)および終点(EP)座標値を出力.
        /// </summary>
        /// <param name="dataCenter">工事データセンター</param>
        /// <param name="tagNo">タグ番号</param>
        public void LogOutBPEP(DataCenter dataCenter, TagNo tagNo)
        {
            // The end point's cumulative distance = start + alignment length. For example 120.000
            // + 350.500 = 470.500.
            Distance bpCumulativeDist = dataCenter.Horizontal.CumulativeDist;
            Distance epCumulativeDist = dataCenter.Horizontal.CumulativeDist + dataCenter.Horizontal.Length;
            // The record is opened only after both cumulative distances are known. Each endpoint
            // block is written only when the road calculation returns a point, so an alignment
            // without geometry gives no endpoint attributes.
            LogStart(tagNo);
            SurveyCoordinate bp = GetCoordinateFromCumulativeDist(dataCenter, bpCumulativeDist);
            if (bp != null)
            {
                // A string argument binds to the generic overload, so the generated point name is
                // written as built.
                this.LogOutValue(AtrNo.CogoRefPt_BP, bp.PointName);
                LogOutValue(AtrNo.CogoRefPt_BPN, bp.Coordinate.N);
                LogOutValue(AtrNo.CogoRefPt_BPE, bp.Coordinate.E);
                // Z is logged only when present, so 2D alignments omit the BPZ/EPZ attributes.
                if (bp.Coordinate.Z != Distance.DataEmpty)
                {
                    LogOutValue(AtrNo.CogoRefPt_BPZ, bp.Coordinate.Z);
                }
            }
            // The end point is computed independently, so a failure at the start point does not
            // stop the end point from being logged.
            SurveyCoordinate ep = GetCoordinateFromCumulativeDist(dataCenter, epCumulativeDist);
            if (ep != null)
            {
                this.LogOutValue(AtrNo.CogoRefPt_EP, ep.PointName);
                LogOutValue(AtrNo.CogoRefPt_EPN, ep.Coordinate.N);
                LogOutValue(AtrNo.CogoRefPt_EPE, ep.Coordinate.E);
                if (ep.Coordinate.Z != Distance.DataEmpty)
                {
                    LogOutValue(AtrNo.CogoRefPt_EPZ, ep.Coordinate.Z);
                }
            }
        }

        /// <summary>
        /// 指定された累積距離における路線の中心線座標を取得する・計算結果はログ出力してはならない.
        /// </summary>
        /// <param name="dataCenter">工事データセンター</param>
        /// <param name="cumulativeDist">累積距離</param>
        /// <returns>座標、計算できない場合はnull</returns>
        private static SurveyCoordinate GetCoordinateFromCumulativeDist(DataCenter dataCenter, Distance cumulativeDist)
        {
            // HasValue rules out an empty cumulative distance before any calculation; either
            // failing test leads straight to the null return.
            if (dataCenter != null && cumulativeDist.HasValue)
            {
                List<DbPVIPnt> pviPntList = null;
                // A vertical ID of 0 means no profile is passed to the road calculation, so the
                // result then has no profile-based height.
                if (dataCenter.Vertical.VerticalID != 0)
                {
                    pviPntList = dataCenter.PVIPntList;
                }
                // The calculation needs a non-null, non-empty ListGM. Otherwise the method falls
                // through to return null and no endpoint is logged.
                CoordinateControlList control = dataCenter.CoordinateControlList;
                if (control.ListGM != null && control.ListGM.Count != 0)
                {
                    // The offset is 0, so the point lies on the centre line.
                    RoadPositionInfo roadPosition = RoadCalculator.CalcCoordinate(cumulativeDist, (Distance)0d, control.ListEM, control.ListGM, pviPntList, dataCenter.AlignmentValid, false);
                    if (roadPosition != null)
                    {
                        // NumberPoint turns the cumulative distance into a station number and an
                        // added distance, using the horizontal alignment and its break list.
                        // CalcStationNo must run before StationNO and AddDist are read.
                        NumberPoint numberPoint = new NumberPoint(dataCenter.Horizontal, dataCenter.BrakeList);
                        numberPoint.CalcStationNo(cumulativeDist);
                        // The point name is built from the station number and the added distance
                        // at this cumulative distance. It follows the job's main interval, prefix
                        // and display style.
                        string name = RoadPointName.ToString(numberPoint.StationNO, numberPoint.AddDist, dataCenter.Horizontal.IntervalMain, dataCenter.PointPrefixInfo.PrefixNO, dataCenter.PointDspStyle);
                        // The coordinate is built from CenterCoord, so whether it has a Z depends
                        // on whether a profile was passed above. LogOutBPEP then tests Z against
                        // DataEmpty.
                        return new SurveyCoordinate(roadPosition.CenterCoord) { PointName = name };
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Writes coordinates first and then the standard observation attributes. Mode is fixed to
        /// true, so Z is written whenever it is present.
        /// </summary>
        public void LogOutCoordObs(SurveyCoordinate coord, TSRawData rawData)
        {
            LogOutCoord(coord, true,
                       AtrNo.Coord_Point,
                       AtrNo.Coord_N,
                       AtrNo.Coord_E,
                       AtrNo.Coord_Z);
            OutObsData(rawData);
        }

        /// <summary>
        /// Writes into whatever record the caller has open and starts none of its own.
        /// </summary>
        public void LogOutObserve(TSRawData rawData)
        {
            OutObsData(rawData);
        }

        public void LogOutObsCoordP1(TSRawData rawData, SurveyCoordinate coord)
        {
            // The name is logged first, and OutCrdData is given None so that it is not repeated.
            this.LogOutValue(AtrNo.Coord_Point1, coord.PointName);

            // Only SD, HA, VA, HT and OT carry the P1 prefix here. Prism constant, point code and
            // point type use the shared names, and HD is always TSRaw_HD.
            OutObsData(rawData,
                       AtrNo.TSRaw_P1SD,
                       AtrNo.TSRaw_P1HA,
                       AtrNo.TSRaw_P1VA,
                       AtrNo.TSRaw_P1HT,
                       AtrNo.TSRaw_PrismConst,
                       AtrNo.TSRaw_P1OT,
                       AtrNo.Coord_PAtrb,
                       AtrNo.Coord_PType);

            OutCrdData(coord, AtrNo.None,
                       AtrNo.Coord_P1N,
                       AtrNo.Coord_P1E,
                       AtrNo.Coord_P1Z);
        }

        /// <summary>
        /// Mirrors LogOutObsCoordP1 with the P2 attribute set; the name is again written first and
        /// skipped in OutCrdData.
        /// </summary>
        public void LogOutObsCoordP2(TSRawData rawData, SurveyCoordinate coord)
        {
            this.LogOutValue(AtrNo.Coord_Point2, coord.PointName);

            OutObsData(rawData,
                       AtrNo.TSRaw_P2SD,
                       AtrNo.TSRaw_P2HA,
                       AtrNo.TSRaw_P2VA,
                       AtrNo.TSRaw_P2HT,
                       AtrNo.TSRaw_PrismConst,
                       AtrNo.TSRaw_P2OT,
                       AtrNo.Coord_PAtrb,
                       AtrNo.Coord_PType);

            OutCrdData(coord, AtrNo.None,
                       AtrNo.Coord_P2N,
                       AtrNo.Coord_P2E,
                       AtrNo.Coord_P2Z);
        }

        public void LogOutObsCoordK(SurveyCoordinate coord, TSRawData rawData)
        {
            // With a null known point only the observation is logged.
            if (coord != null)
            {
                OutCrdData(coord,
                           AtrNo.StnKpt_KPoint,
                           AtrNo.StnKpt_N,
                           AtrNo.StnKpt_E,
                           AtrNo.StnKpt_Z);
            }

            // After the main observation, the face-1 and face-2 sub-observations follow under
            // their own numbered attributes.
            OutObsData(rawData,
                       AtrNo.StnKpt_SD,
                       AtrNo.StnKpt_HA,
                       AtrNo.StnKpt_VA,
                       AtrNo.StnKpt_HT,
                       AtrNo.TSRaw_PrismConst,
                       AtrNo.StnKpt_OT,
                       AtrNo.Coord_PAtrb,
                       AtrNo.Coord_PType);

            OutObsDataF1F2(rawData);
        }

        /// <summary>
        /// Writes environment values into the open record without starting one. Temperature and
        /// pressure get unit suffixes from the global unit settings.
        /// </summary>
        public void LogOutCondition(TSRawData rawData)
        {
            this.LogOutValue(AtrNo.Job_Temp, ToString_Temperature(rawData.Temperature));
            this.LogOutValue(AtrNo.Job_Press, ToString_Pressure(rawData.Pressure));
            // The prism constant is formatted together with its accuracy and then
            // period-normalised, in the same way as in OutObsData and LogOutTargetSet.
            string valuebuff = AppResources.ToString_PrismConst(rawData.PrismConst, rawData.PrismConstAccuracy);
            valuebuff = NumberDecimalSeparator.ReplaceToPeriod(valuebuff);
            this.LogOutValue(AtrNo.TSRaw_PrismConst, valuebuff);
        }

        /// <summary>
        /// coord must not be null. Name, N, E and Z are written unconditionally, so an empty Z goes
        /// through the Distance overload as an empty value, instead of being left out as in
        /// OutCrdData.
        /// </summary>
        public void LogOutDbCoord(SurveyCoordinate coord, string kind)
        {
            this.LogOutValue(AtrNo.Coord_Point, coord.PointName);
            LogOutValue(AtrNo.Coord_N, coord.Coordinate.N);
            LogOutValue(AtrNo.Coord_E, coord.Coordinate.E);
            LogOutValue(AtrNo.Coord_Z, coord.Coordinate.Z);
            // coord.Type goes through the generic overload, so it is written as passed and not
            // mapped through the LogAttribute point-type table that LogOutAtrb would use for
            // Coord_PType.
            this.LogOutValue(AtrNo.Coord_PType, coord.Type);
            // Null and empty text are both normalised to empty, so the attributes are always
            // present.
            string pointCode = (string.IsNullOrEmpty(coord.PointCode)) ? string.Empty : coord.PointCode;
            this.LogOutValue(AtrNo.Coord_PAtrb, pointCode);
            string note = string.IsNullOrEmpty(coord.Note) ? string.Empty : coord.Note;
            this.LogOutValue(AtrNo.Coord_PNote, note);
            kind = string.IsNullOrEmpty(kind) ? string.Empty : kind;
            this.LogOutValue(AtrNo.Coord_PKind, kind);
            // The cast to int makes the log carry the data source's numeric value.
            this.LogOutValue(AtrNo.Coord_PSource, (int)coord.DataSource);
            // The Ex variant also logs milliseconds.
            LogOutValueEx(AtrNo.TSRaw_OT, coord.TimeStamp);
        }

        #region Survey

        /// <summary>
        /// Weather and wind codes go through LogOutAtrb and appear as table text. Temperature and
        /// pressure are the values passed in, not values stored on xMPnts.
        /// </summary>
        public void LogOutXMeasurePnts(XMeasurePnts xMPnts, Temperature temp, Pressure press)
        {
            //メジャメント名称と距離、日時、環境、観測員、機器情報をログ用紙に印字
            LogStart(TagNo.SvyXSectionCrt);

            // The date part is cut from the local date-time text up to and including the first
            // space. If the text has no space, IndexOf returns -1 and the result is an empty
            // string.
            int SpCount;
            string SpTime;
            DateTime dt = xMPnts.CreateDate;
            dt = dt.ToLocalTime();
            string dateText = dt.ToString();

            SpCount = dateText.IndexOf(' ');
            // Keeping the space means the logged value ends with one, and the time part after it
            // is dropped.
            SpTime = dateText.Substring(0, SpCount + 1);

            this.LogOutValue(AtrNo.SvXSec_XSectionName, xMPnts.Name);
            // An empty cumulative distance is still written, with an empty value.
            LogOutValue(AtrNo.SvXSec_Cumulative, xMPnts.CumulativeDist);
            this.LogOutValue(AtrNo.SvXSec_DateTime, SpTime);
            // Weather and wind scale are nullable here. .Value throws if either is unset, so both
            // must be filled before logging.
            LogOutAtrb(AtrNo.SvXSec_Weather, (int)xMPnts.WeatherCode.Value);
            LogOutAtrb(AtrNo.SvXSec_WindForce, (int)xMPnts.WindScale.Value);
            this.LogOutValue(AtrNo.Job_Temp, ToString_Temperature(temp));
            this.LogOutValue(AtrNo.Job_Press, ToString_Pressure(press));
            this.LogOutValue(AtrNo.SvXSec_Model, xMPnts.MachineName);
            this.LogOutValue(AtrNo.SvXSec_Serial, xMPnts.SerialNO);
            this.LogOutValue(AtrNo.SvXSec_Worker, xMPnts.Observer);

            LogEnd();
        }

        /// <summary>
        /// The first-parameter record includes the stake height. LogOutXMeasureSecondPrm writes the
        /// same point and direction attributes under a different tag and without it.
        /// </summary>
        public void LogOutXMeasureFirstPrm(int smrPnt, int direction, Distance heightStake, TSRawData tsRawData)
        {
            LogStart(TagNo.SvyXSectionFprm);
            // The measure-point code is mapped with the table shared by SvXSec_SP and SvXSec_MPT.
            LogOutAtrb(AtrNo.SvXSec_MPT, smrPnt);
            LogOutAtrb(AtrNo.SvXSec_DIR, direction);
            LogOutValue(AtrNo.SvXSec_SL, heightStake);
            OutObsData(tsRawData);
            LogEnd();
        }

        public void LogOutXMeasureSecondPrm(int msrPnt, int direction, TSRawData tsRawData)
        {
            LogStart(TagNo.SvyXSectionPram);
            LogOutAtrb(AtrNo.SvXSec_MPT, msrPnt);
            LogOutAtrb(AtrNo.SvXSec_DIR, direction);
            OutObsData(tsRawData);
            LogEnd();
        }

        /// <summary>
        /// The pole dimensions reuse the line-offset Width and Height attributes.
        /// </summary>
        public void LogOutXMeasurePole(Distance width, Distance height)
        {
            LogStart(TagNo.SvyXSectionPole);
            LogOutValue(AtrNo.SvOfsL_Width, width);
            LogOutValue(AtrNo.SvOfsL_Height, height);
            LogEnd();
        }

        /// <summary>
        /// Writes a JobCreate record holding the job kind, design file and save folder. Two nested
        /// child records, CrtPrmIO and then CtrPrmHead, follow before the closing LogEnd.
        /// </summary>
        public void LogJobCreate(int JobKind,
            string DesignFile,
            string SaveFolder,
            CorrectionPrmIO PrmIO,
            string ApplicationName,
            string ApplicationVersion,
            string InstrumentName,
            string SerialNo,
            int DistanceUnit,
            int AngleUnit,
            int Azimuth0Direction,
            int Va0Direction,
            int CoordOrder,
            int Ha0Direction,
            int TiltCorrectionVA,
            int TiltCorrectionHA,
            DateTime TimeToCreate,
            string SelectionProjectName)
        {
            LogStart(TagNo.JobCreate);

            LogOutAtrb(AtrNo.Job_Kind, JobKind);
            this.LogOutValue(AtrNo.Job_DesignFile, DesignFile);
            this.LogOutValue(AtrNo.Job_SvFolder, SaveFolder);

            // Each child opens and closes its own tag inside JobCreate, so they must run between
            // this method's LogStart and LogEnd.
            LogChildJobCtrlPrmIO(PrmIO);

            LogChildJobCtrlPrmHead(ApplicationName,
                                     ApplicationVersion,
                                     InstrumentName,
                                     SerialNo,
                                     DistanceUnit,
                                     AngleUnit,
                                     Azimuth0Direction,
                                     Va0Direction,
                                     CoordOrder,
                                     Ha0Direction,
                                     TiltCorrectionVA,
                                     TiltCorrectionHA,
                                     TimeToCreate,
                                     SelectionProjectName);

            LogEnd();
        }

        private void LogChildJobCtrlPrmIO(CorrectionPrmIO corrPrm)
        {
            LogStart(TagNo.CrtPrmIO);

            // The scale factor is rounded to 6 decimals in the fixed distance unit, independent of
            // the job unit.
            string workScaleFactor = RoundEx.ToString((Distance)corrPrm.ScaleFactor,ConstantData.DistanceUnit, 0.000001, false);
            this.LogOutValue(AtrNo.Job_ScaleFactor, workScaleFactor);
            // This inverts the flag: true is logged as 0 and false as 1.
            int workCorrectionCurvatureRefraction = (corrPrm.CorrectionCurvatureRefraction) ? 0 : 1;
            this.LogOutValue(AtrNo.Job_CR, workCorrectionCurvatureRefraction);

            LogEnd();
        }

        /// <summary>
        /// The integer parameters hold enum codes. The distance and angle units are cast to their
        /// enums for the fixed unit names, while the direction and order codes go through
        /// LogAttribute tables.
        /// </summary>
        private void LogChildJobCtrlPrmHead(string ApplicationName,
            string ApplicationVersion,
            string InstrumentName,
            string SerialNo,
            int DistanceUnit,
            int AngleUnit,
            int Azimuth0Direction,
            int Va0Direction,
            int CoordOrder,
            int Ha0Direction,
            int TiltCorrectionVA,
            int TiltCorrectionHA,
            DateTime TimeToCreate,
            string SelectionProjectName)
        {
            LogStart(TagNo.CtrPrmHead);

            this.LogOutValue(AtrNo.Job_SOFT, ApplicationName);
            this.LogOutValue(AtrNo.Job_VER, ApplicationVersion);
            this.LogOutValue(AtrNo.Job_INST, InstrumentName);
            this.LogOutValue(AtrNo.Job_SN, SerialNo); 
            // Temperature and pressure units come from the global settings, not from the
            // arguments.
            LogInitialPrmUnitMain((DistanceUnit)DistanceUnit,
                                    (AngleUnit)AngleUnit,
                                    ConstantData.TemperatureUnit,
                                    ConstantData.PressureUnit);
            LogOutAtrb(AtrNo.Job_ZA0, Azimuth0Direction); 
            LogOutAtrb(AtrNo.Job_VA0, Va0Direction); 
            LogOutAtrb(AtrNo.Job_COD, CoordOrder); 
            LogOutAtrb(AtrNo.Job_HA0, Ha0Direction);
            // Both tilt flags go into a single text value; for example VA 0 and HA 2 give "VA:OFF
            // HA:ON".
            this.LogOutValue(AtrNo.Job_TILT, ToString_Tilt(TiltCorrectionVA,TiltCorrectionHA));
            // Creation time goes through the DateTime overload: converted to local time and
            // written without milliseconds.
            LogOutValue(AtrNo.Job_DATE, TimeToCreate);
            this.LogOutValue(AtrNo.Job_SPN, SelectionProjectName);

            LogEnd();
        }

        /// <summary>
        /// The point name is written under Job_Point rather than Coord_Point. N, E and Z use the
        /// Coord attributes, and Z is skipped when empty.
        /// </summary>
        public void LogCdtCreate(SurveyCoordinate survCoord)
        {
            LogStart(TagNo.CdtCreate);
            OutCrdData(survCoord.PointName, survCoord.Coordinate,
                       AtrNo.Job_Point,
                       AtrNo.Coord_N,
                       AtrNo.Coord_E,
                       AtrNo.Coord_Z);
            LogEnd();
        }

        /// <summary>
        /// mode gates every height value: the height, the centre-line Z and the observed Z. The
        /// three differences and the tangent-line angle are written in both modes.
        /// </summary>
        public void LogChildAsBuiltData(BaseRawData rawData, string pointName,
                                        Distance cumulativeDist, Distance offsetDist, Distance height,
                                        Coordinate coord, Coordinate coordMsrCL, Distance diffH, Distance diffCL, Distance diffXSec,
                                        Angle tanLineAngle, string memo, bool mode, DataCenter dataCenter = null)
        {
            LogStart(TagNo.SvyAsBuiltData);

            // The raw observation comes first; dataCenter only matters when rawData is GNSS data.
            OutObsData(rawData, dataCenter);

            this.LogOutValue(AtrNo.Coord_Point, pointName);
            // Cumulative and offset distances reuse the line-offset Length and Width attributes.
            LogOutValue(AtrNo.SvOfsL_Length, cumulativeDist);
            LogOutValue(AtrNo.SvOfsL_Width, offsetDist);
            if (mode)
            {
                LogOutValue(AtrNo.SvOfsL_Height, height);
            }

            LogOutValue(AtrNo.SvFrm_DFSL, diffH);
            LogOutValue(AtrNo.SvFrm_DFCL, diffCL);
            LogOutValue(AtrNo.SvFrm_DFXSEC, diffXSec);

            LogOutValue(AtrNo.CogoRefPt_CPN, coordMsrCL.N);
            LogOutValue(AtrNo.CogoRefPt_CPE, coordMsrCL.E);
            if (mode)
            {
                LogOutValue(AtrNo.CogoRefPt_CPZ, coordMsrCL.Z);
            }
            LogOutValue(AtrNo.ObsData_ObsN, coord.N);
            LogOutValue(AtrNo.ObsData_ObsE, coord.E);
            if (mode)
            {
                LogOutValue(AtrNo.ObsData_ObsZ, coord.Z);
            }
            // The tangent-line angle goes through ToString_Angle.
            LogOutValue(AtrNo.SvAsBLT_TLAngle, tanLineAngle);
            // Only the exact empty string is skipped. A null memo is passed on.
            if (memo != string.Empty)
            {
                this.LogOutValue(AtrNo.MemoData, memo);
            }
            LogEnd();
        }

        /// <summary>
        /// The areas use ToStringArea instead of the distance formatter, and both are always
        /// written, even when the memo is skipped.
        /// </summary>
        public void LogChildObsSlope(int way, Distance areas3D, Distance areas2D, string memo)
        {
            LogStart(TagNo.SvySlope);
            // The method code is mapped with the table shared with SvColl_ObsMethod.
            LogOutAtrb(AtrNo.SvSlp_ObsMethod, way);

            string valueBuf = string.Empty;

            valueBuf = AppResources.ToStringArea(areas3D);
            valueBuf = NumberDecimalSeparator.ReplaceToPeriod(valueBuf);
            this.LogOutValue(AtrNo.SvSlp_SlopeArea, valueBuf);

            valueBuf = AppResources.ToStringArea(areas2D);
            valueBuf = NumberDecimalSeparator.ReplaceToPeriod(valueBuf);
            this.LogOutValue(AtrNo.SvSlp_PlaneArea, valueBuf);

            if (memo != string.Empty)
            {
                this.LogOutValue(AtrNo.MemoData, memo);
            }

            LogEnd();
        }

        /// <summary>
        /// Order inside the record: observation, memo, the from and survey point names, then the
        /// remote result.
        /// </summary>
        public void LogChildObsRDM(BaseRawData rawData, string nameFrom, string nameSv, RdmResult rdmResult, string memo, DataCenter dataCenter = null)
        {
            LogStart(TagNo.SvyRDMData);
            OutObsData(rawData, dataCenter);

            // Here both null and empty memos are skipped.
            if (!string.IsNullOrEmpty(memo))
            {
                this.LogOutValue(AtrNo.MemoData, memo);
            }

            this.LogOutValue(AtrNo.SvFrm_DPoint, nameFrom);
            this.LogOutValue(AtrNo.Coord_Point, nameSv);

            LogOutValue(AtrNo.SvRmt_RSD, rdmResult.rSd);
            LogOutValue(AtrNo.SvRmt_RVD, rdmResult.rVd);
            LogOutValue(AtrNo.SvRmt_RHD, rdmResult.rHd);
            // The horizontal angle goes under SvRmt_RAZ here, but under TSRaw_HA in
            // LogOutCalcCoordToAngleDist.
            LogOutValue(AtrNo.SvRmt_RAZ, rdmResult.rHa);
            // Slope and ground distance use the text forms that substitute "nothing" for empty
            // values, unlike the plain distance output.
            this.LogOutValue(AtrNo.SvAsBLT_Slope, ToString_rVp(rdmResult.rVp));
            this.LogOutValue(AtrNo.SvRmt_RGD, ToString_rGD(rdmResult.rGd));
            LogEnd();
        }

        /// <summary>
        /// The memo, when present, is written before the vertical angle and height.
        /// </summary>
        public void LogChildObsREM(Angle vA, Distance hM, string memo)
        {
            LogStart(TagNo.SvyREMData);
            if (memo != string.Empty)
            {
                this.LogOutValue(AtrNo.MemoData, memo);
            }

            // VA is converted with the zero direction read at construction.
            LogOutValue(AtrNo.TSRaw_VA, AppResources.ConvertVA(vA, m_AnglePrmIO.V0Direction));
            // Height goes through the Distance overload, so an empty height is written as an empty
            // value.
            LogOutValue(AtrNo.SvRmt_HM, hM);
            LogEnd();
        }

        /// <summary>
        /// The point name is written before the observation, unlike LogChildAsBuiltData, where the
        /// observation comes first.
        /// </summary>
        public void LogChildObsOfst(BaseRawData rawData, SurveyCoordinate msrCoord, LineOffsetResult result, DataCenter dataCenter = null)
        {
            LogStart(TagNo.SvyOfsLineData);

            this.LogOutValue(AtrNo.Coord_Point, msrCoord.PointName);
            OutObsData(rawData, dataCenter);
            LogOutValue(AtrNo.SvOfsL_Length, result.OffsetLength);
            LogOutValue(AtrNo.SvOfsL_Width, result.OffsetWidth);
            LogOutValue(AtrNo.SvOfsL_Height, result.OffsetHeight);

            // A copy is logged, so the caller's coordinate is not passed on. The name is already
            // logged, so None skips it.
            SurveyCoordinate msrCoordCopy = new SurveyCoordinate(msrCoord);
            LogOutCoord(msrCoordCopy, true, AtrNo.None, AtrNo.Coord_N, AtrNo.Coord_E, AtrNo.Coord_Z);

            LogEnd();
        }

        /// <summary>
        /// Same layout as LogChildObsOfst, with curve-offset results and the SvyOfsCurvData tag.
        /// </summary>
        public void LogChildObsOfstCurve(BaseRawData rawData, SurveyCoordinate msrCoord, CurveOffsetResult result, DataCenter dataCenter = null)
        {
            LogStart(TagNo.SvyOfsCurvData);

            this.LogOutValue(AtrNo.Coord_Point, msrCoord.PointName);
            OutObsData(rawData, dataCenter);
            LogOutValue(AtrNo.SvOfsL_Length, result.OffsetLength);
            LogOutValue(AtrNo.SvOfsL_Width, result.OffsetWidth);
            LogOutValue(AtrNo.SvOfsL_Height, result.OffsetHeight);

            SurveyCoordinate msrCoordCopy = new SurveyCoordinate(msrCoord);
            LogOutCoord(msrCoordCopy, true, AtrNo.None, AtrNo.Coord_N, AtrNo.Coord_E, AtrNo.Coord_Z);

            LogEnd();
        }

        public void LogSvyFormCalc(FormControlMeasurePoint FormCtrlMsrPnt, XSection xSection, string WorkName, string worker, string workNote)
        {
            switch (FormCtrlMsrPnt.Type)
            {
                // Unlisted types such as quality inspection fall into default and get the
                // observation tag.
                case FormControlMeasurePoint.MeasureSectionType.Controled:
                default:
                    LogStart(TagNo.SvyFormObsCalc);
                    break;
                case FormControlMeasurePoint.MeasureSectionType.BySupervisor:
                case FormControlMeasurePoint.MeasureSectionType.ByInspector:
                    LogStart(TagNo.SvyFormChkCalc);
                    break;
                case FormControlMeasurePoint.MeasureSectionType.ExtraFormControl:
                    LogStart(TagNo.SvyFormObsExtraCalc);
                    break;
            }

            bool isExtraForm = FormCtrlMsrPnt.Type == FormControlMeasurePoint.MeasureSectionType.ExtraFormControl;
            // Section selection is 1 only for extra form control. All other types log 0.
            LogOutAtrb(AtrNo.SvFrm_SecSelection, BoolToInt(isExtraForm));
            // xSection must not be null; only its Name is used.
            this.LogOutValue(AtrNo.SvXSec_XSectionName, xSection.Name);
            // An empty name, observer or note is replaced by the "nothing" resource text. A null
            // value is not replaced and is passed through as is.
            string name = (WorkName == "") ? Properties.Resources.LogNothig : WorkName;
            this.LogOutValue(AtrNo.SvFrm_ConstName, name);
            // The measure type's numeric value is mapped through the worker-type table, so the
            // section type and the worker type come from the same enum.
            LogOutAtrb(AtrNo.SvFrm_WorkerType, (int)FormCtrlMsrPnt.Type);
            string watcher = (worker == "") ? Properties.Resources.LogNothig : worker;
            this.LogOutValue(AtrNo.SvFrm_WatCher, watcher);
            string notes = (workNote == "") ? Properties.Resources.LogNothig : workNote;
            this.LogOutValue(AtrNo.SvFrm_Remarks, notes);
            LogEnd();
        }

        /// <summary>
        /// Tag choice mirrors LogSvyFormCalc but uses data tags. QualityInspection is listed here
        /// with Controled and gets the observation tag.
        /// </summary>
        public void LogSvyFormData(FormControlMeasurePoint msrPnt, BaseRawData rawData, Distance heightDiff, Distance clDiff, Distance xSecDiff)
        {
            switch (msrPnt.Type)
            {
                case FormControlMeasurePoint.MeasureSectionType.Controled:
                case FormControlMeasurePoint.MeasureSectionType.QualityInspection:
                default:
                    LogStart(TagNo.SvyFormObsData);
                    break;

                case FormControlMeasurePoint.MeasureSectionType.BySupervisor:
                case FormControlMeasurePoint.MeasureSectionType.ByInspector:
                    LogStart(TagNo.SvyFormChkData);
                    break;

                case FormControlMeasurePoint.MeasureSectionType.ExtraFormControl:
                    LogStart(TagNo.SvyFormUserObsData);
                    break;
            }

            // msrPnt.SurveyCoordinate must not be null; the reference point name is read from it.
            this.LogOutValue(AtrNo.ObsData_RPoint, msrPnt.SurveyCoordinate.PointName);
            this.LogOutValue(AtrNo.SvFrm_OPCD, msrPnt.TargetPointCode);
            OutObsData(rawData);
            // The height and centre-line differences are left out when they have no value.
            if (heightDiff.HasValue)
            {
                LogOutValue(AtrNo.SvFrm_DFSL, heightDiff);
            }
            if (clDiff.HasValue)
            {
                LogOutValue(AtrNo.SvFrm_DFCL, clDiff);
            }
            // The cross-section difference is not logged for extra form control, and it is written
            // even when empty for the other types.
            if (msrPnt.Type != FormControlMeasurePoint.MeasureSectionType.ExtraFormControl)
            {
                LogOutValue(AtrNo.SvFrm_DFXSEC, xSecDiff);
            }
            LogEnd();
        }

        /// <summary>
        /// layers and the supervisor flag matter only for type 4. Every distance pair is passed for
        /// every type, but only the pairs for the chosen type are read.
        /// </summary>
        public void LogSvyFormPairData(FormControlMeasurePoint msrPnt, string pntRefCode, int type,
                                        Distance slope, Distance slopeDiff, Distance width, Distance widthDiff, Distance thick, Distance thickDiff, Distance depth, Distance depthDiff,
                                        List<string> layers, bool? isMeasuredCoordWorkerRefBySupervisor)
        {
            switch (msrPnt.Type)
            {
                case FormControlMeasurePoint.MeasureSectionType.Controled:
                case FormControlMeasurePoint.MeasureSectionType.QualityInspection:
                default:
                    LogStart(TagNo.SvyFormObsPairData);
                    break;

                case FormControlMeasurePoint.MeasureSectionType.BySupervisor:
                case FormControlMeasurePoint.MeasureSectionType.ByInspector:
                    LogStart(TagNo.SvyFormChkPairData);
                    break;

                case FormControlMeasurePoint.MeasureSectionType.ExtraFormControl:
                    LogStart(TagNo.SvyFormUserObsPairData);
                    break;
            }

            this.LogOutValue(AtrNo.ObsData_RPoint, msrPnt.SurveyCoordinate.PointName);
            this.LogOutValue(AtrNo.SvFrm_OPCD, msrPnt.TargetPointCode);
            this.LogOutValue(AtrNo.SvFrm_DPoint, pntRefCode);

            // Holds the two-letter method code. Each case sets it after writing its values, so the
            // method attribute comes last in the record.
            string FObsType = string.Empty;
            // Codes other than 1, 2, 4, 5 and 8 write no measurement and no method attribute.
            switch (type)
            {
                case 0: // 未入力
                    break;

                case 1: // 幅員
                    LogoutWidth(width, widthDiff);
                    FObsType = "WD";
                    break;

                case 2: // 斜距離
                    LogOutSlope(slope, slopeDiff);
                    FObsType = "SD";
                    break;

                case 4: // 厚み
                    // Thickness and its difference are each left out when empty.
                    if (thick.HasValue)
                    {
                        LogOutValue(AtrNo.SvFrm_TH, thick);
                    }
                    if (thickDiff.HasValue)
                    {
                        LogOutValue(AtrNo.SvFrm_DFTH, thickDiff);
                    }
                    // Layer names are logged only with a thickness and exactly two layers, top
                    // first. MST "CT" needs the flag to be set and false. A null flag does not
                    // produce it.
                    if (thick.HasValue && layers != null && layers.Count == 2)
                    {
                        this.LogOutValue(AtrNo.SvFrm_LAYUP, layers[0]);
                        this.LogOutValue(AtrNo.SvFrm_LAYDWN, layers[1]);
                        if (isMeasuredCoordWorkerRefBySupervisor.HasValue && isMeasuredCoordWorkerRefBySupervisor == false)
                        {
                            this.LogOutValue(AtrNo.SvFrm_MST, "CT");
                        }
                    }
                    // TH is set even when the thickness and its difference are both empty, so the
                    // method attribute can appear on its own.
                    FObsType = "TH";
                    break;

                case 5: // 深さ
                    LogOutDepth(depth, depthDiff);
                    FObsType = "DE";
                    break;

                // Code 8 logs width, slope distance and depth together.
                case 8: // 完全
                    LogoutWidth(width, widthDiff);
                    LogOutSlope(slope, slopeDiff);
                    LogOutDepth(depth, depthDiff);
                    // Each helper skips its own empty values, so a code-8 record can hold any
                    // subset of the six values and still carry DB.
                    FObsType = "DB";
                    break;
            }

            if (!string.IsNullOrEmpty(FObsType))
            {
                // The method code is written as plain text through the generic overload, not
                // through LogOutAtrb.
                this.LogOutValue(AtrNo.SvFrm_FObsMethod, FObsType);
            }

            LogEnd();
        }

        /// <summary>
        /// These three helpers test the value and its difference separately, so a difference can be
        /// logged without its value and the other way round.
        /// </summary>
        private void LogoutWidth(Distance width, Distance widthDiff)
        {
            if (width.HasValue)
            {
                LogOutValue(AtrNo.SvFrm_WD, width);
            }

            if (widthDiff.HasValue)
            {
                LogOutValue(AtrNo.SvFrm_DFWD, widthDiff);
            }
        }

        private void LogOutSlope(Distance slope, Distance slopeDiff)
        {
            if (slope.HasValue)
            {
                LogOutValue(AtrNo.SvFrm_SD, slope);
            }

            if (slopeDiff.HasValue)
            {
                LogOutValue(AtrNo.SvFrm_DFSD, slopeDiff);
            }
        }

        private void LogOutDepth(Distance depth, Distance depthDiff)
        {
            if (depth.HasValue)
            {
                LogOutValue(AtrNo.SvFrm_DE, depth);
            }

            if (depthDiff.HasValue)
            {
                LogOutValue(AtrNo.SvFrm_DFDE, depthDiff);
            }
        }

        /// <summary>
        /// bSettings switches on the settings-only attributes. When it is false, htsui, vtsui,
        /// sdset, sddok, setn and kodj are ignored.
        /// </summary>
        public void LogChildObsTsuiSetting(bool bSettings, int tks, int htsui, int vtsui, int sdset,
                                       int sddok, int? bai, int? kan, int? kods, int? hkak, int? setn, int? setk, bool kodj)
        {
            if (bSettings)
            {
                // A stored 0 is logged as the text "0.5". Other values are logged as the integer.
                if (htsui == 0)
                {
                    this.LogOutValue(AtrNo.SvTSui_HTSUI, "0.5");
                }
                else
                {
                    this.LogOutValue(AtrNo.SvTSui_HTSUI, htsui);
                }

                // The vertical value follows the same 0-to-"0.5" rule as the horizontal one.
                if (vtsui == 0)
                {
                    this.LogOutValue(AtrNo.SvTSui_VTSUI, "0.5");
                }
                else
                {
                    this.LogOutValue(AtrNo.SvTSui_VTSUI, vtsui);
                }

                this.LogOutValue(AtrNo.SvTSui_SDSET, sdset);
                this.LogOutValue(AtrNo.SvTSui_SDDOK, sddok);
            }

            // An unset optional value logs the "nothing" text, so the attribute is always present.
            if (bai != null)
            {
                // bai is an int?, so it binds to the generic overload and the writer receives the
                // nullable type with a value.
                this.LogOutValue(AtrNo.SvTSui_BAI, bai);
            }
            else
            {
                this.LogOutValue(AtrNo.SvTSui_BAI, Properties.Resources.LogNothig);
            }

            if (kan != null)
            {
                this.LogOutValue(AtrNo.SvTSui_KAN, kan);
            }
            else
            {
                this.LogOutValue(AtrNo.SvTSui_KAN, Properties.Resources.LogNothig);
            }

            if (kods != null)
            {
                this.LogOutValue(AtrNo.SvTSui_KODS, kods);
            }
            else
            {
                this.LogOutValue(AtrNo.SvTSui_KODS, Properties.Resources.LogNothig);
            }

            if (hkak != null)
            {
                this.LogOutValue(AtrNo.SvTSui_HKAK, hkak);
            }
            else
            {
                this.LogOutValue(AtrNo.SvTSui_HKAK, Properties.Resources.LogNothig);
            }

            // SETN, and the HTSUI/VTSUI/SDSET/SDDOK and KODJ groups, are written only when
            // bSettings is true. BAI, KAN, KODS, HKAK and SETK are always written.
            if (bSettings)
            {
                if (setn != null)
                {
                    this.LogOutValue(AtrNo.SvTSui_SETN, setn);
                }
                else
                {
                    this.LogOutValue(AtrNo.SvTSui_SETN, Properties.Resources.LogNothig);
                }
            }

            if (setk != null)
            {
                this.LogOutValue(AtrNo.SvTSui_SETK, setk);
            }
            else
            {
                this.LogOutValue(AtrNo.SvTSui_SETK, Properties.Resources.LogNothig);
            }

            // Splitting the bSettings tests keeps this attribute order: HTSUI, VTSUI, SDSET,
            // SDDOK, BAI, KAN, KODS, HKAK, SETN, SETK, KODJ.
            if (bSettings)
            {
                if (kodj)
                {
                    // When kodj is set, the fixed value 60 is logged.
                    this.LogOutValue(AtrNo.SvTSui_KODJ, 60);
                }
                else
                {
                    this.LogOutValue(AtrNo.SvTSui_KODJ, Properties.Resources.LogNothig);
                }
            }
        }

        public void LogFobsBase(BaseRawData rawData, DataCenter dataCenter)
        {
            LogStart(TagNo.FobsBase);

            // TS data adds its face-1/face-2 sub-observations. GNSS data uses dataCenter to name
            // the geoid file.
            TSRawData tsData = rawData as TSRawData;
            if (tsData != null)
            {
                this.LogOutValue(AtrNo.Coord_Point, tsData.PointName);
                // The one-argument call selects the BaseRawData overload, whose TS branch uses the
                // standard TSRaw attributes; dataCenter is not needed.
                OutObsData(tsData);
                OutObsDataF1F2(tsData);
            }
            // Both casts are tried, as in OutObsData, so any other raw data type leaves the record
            // with no attributes.
            GNSSRawData gnssData = rawData as GNSSRawData;
            if (gnssData != null)
            {
                this.LogOutValue(AtrNo.Coord_Point, gnssData.PointName);
                OutObsData(gnssData, dataCenter);
            }

            LogEnd();
        }

        #endregion Survey

        #region Staking

        public void LogOutTargetSet(int averageCount, Distance prismConst, double prismConstAccuracy,
                                           string targetKind, Distance heightTarget, string accuracy,
                                           Temperature Temp, Pressure Press)
        {
            LogStart(TagNo.TargetSet);

            // averageCount binds to the generic overload and is written as a plain integer.
            this.LogOutValue(AtrNo.TSRaw_AverageCount, averageCount);
            string valuebuff = AppResources.ToString_PrismConst(prismConst, prismConstAccuracy);
            valuebuff = NumberDecimalSeparator.ReplaceToPeriod(valuebuff);
            this.LogOutValue(AtrNo.TSRaw_PrismConst, valuebuff);
            this.LogOutValue(AtrNo.TSRaw_TargetKind, targetKind);
            // The target height goes through the Distance overload, so an empty height is written
            // as an empty value.
            LogOutValue(AtrNo.TSRaw_HT, heightTarget);
            this.LogOutValue(AtrNo.TSRaw_MeasureAccuracy, accuracy);
            this.LogOutValue(AtrNo.Job_Temp, ToString_Temperature(Temp));
            this.LogOutValue(AtrNo.Job_Press, ToString_Pressure(Press));
            // Uses the current device time, not the time of an observation.
            LogOutValue(AtrNo.TSRaw_OT, DateTime.Now);
            LogEnd();
        }

        public void LogOutOfsTape(TSRawData rawData)
        {
            LogStart(TagNo.OfsTape);

            this.LogOutValue(AtrNo.SvFrm_ObsPoint, rawData.PointName);
            // The tape offsets are distances written in this order: right/left, forward/back,
            // up/down.
            LogOutValue(AtrNo.TSRawOfs_LftRgt, rawData.Offset.TapeRightLeft);
            LogOutValue(AtrNo.TSRawOfs_FwdBk, rawData.Offset.TapeFowardBack);
            LogOutValue(AtrNo.TSRawOfs_UpDwn, rawData.Offset.TapeUpDown);
            LogOutValue(AtrNo.TSRawOfs_COSD, rawData.Offset.AngleSD);
            // The offset HA is shifted by the current station's back-sight angle, so a station
            // must be set.
            LogOutValue(AtrNo.TSRawOfs_COHA, AppResources.ConvertHA(rawData.Offset.AngleHA, m_AnglePrmIO.H0Direction, m_Station.BackSightAngle));
            // VA uses the V0Direction read at construction. The main observation below uses the
            // one-argument ConvertVA instead.
            LogOutValue(AtrNo.TSRawOfs_COVA, AppResources.ConvertVA(rawData.Offset.AngleVA, m_AnglePrmIO.V0Direction));
            LogOutValue(AtrNo.TSRawOfs_COHT, rawData.Offset.AngleTH);

            // The full observation follows the offset values. These are the same attributes
            // OutObsData(BaseRawData) chooses for TS data, so both paths give identical
            // observation blocks.
            OutObsData(rawData,
                       AtrNo.TSRaw_SD,
                       AtrNo.TSRaw_HA,
                       AtrNo.TSRaw_VA,
                       AtrNo.TSRaw_HT,
                       AtrNo.TSRaw_PrismConst,
                       AtrNo.TSRaw_OT,
                       AtrNo.Coord_PAtrb,
                       AtrNo.Coord_PType);

            LogEnd();
        }

        /// <summary>
        /// Like LogOutOfsTape without the tape distances: only the angle-offset observation and the
        /// main observation.
        /// </summary>
        public void LogOutOfsAngle(TSRawData rawData)
        {
            LogStart(TagNo.OfsAngle);

            this.LogOutValue(AtrNo.SvFrm_ObsPoint, rawData.PointName);
            LogOutValue(AtrNo.TSRawOfs_COSD, rawData.Offset.AngleSD);
            LogOutValue(AtrNo.TSRawOfs_COHA, AppResources.ConvertHA(rawData.Offset.AngleHA, m_AnglePrmIO.H0Direction, m_Station.BackSightAngle));
            LogOutValue(AtrNo.TSRawOfs_COVA, AppResources.ConvertVA(rawData.Offset.AngleVA, m_AnglePrmIO.V0Direction));
            LogOutValue(AtrNo.TSRawOfs_COHT, rawData.Offset.AngleTH);

            OutObsData(rawData,
                       AtrNo.TSRaw_SD,
                       AtrNo.TSRaw_HA,
                       AtrNo.TSRaw_VA,
                       AtrNo.TSRaw_HT,
                       AtrNo.TSRaw_PrismConst,
                       AtrNo.TSRaw_OT,
                       AtrNo.Coord_PAtrb,
                       AtrNo.Coord_PType);

            LogEnd();
        }

        /// <summary>
        /// Target offsets log two distances and the computed P1P2 value. No angle is converted
        /// here, so m_Station is used only by the observation block below.
        /// </summary>
        public void LogOutOfsTarget(TSRawData rawData)
        {
            LogStart(TagNo.OfsTarget);

            this.LogOutValue(AtrNo.SvFrm_ObsPoint, rawData.PointName);
            LogOutValue(AtrNo.TSRawOfs_P1P2, rawData.Offset.TargetP1P2);
            LogOutValue(AtrNo.TSRawOfs_P2Pt, rawData.Offset.TargetP2Pt);
            LogOutValue(AtrNo.TSRawOfs_P1P2Calc, rawData.Offset.TargetP1P2Calc);

            OutObsData(rawData,
                       AtrNo.TSRaw_SD,
                       AtrNo.TSRaw_HA,
                       AtrNo.TSRaw_VA,
                       AtrNo.TSRaw_HT,
                       AtrNo.TSRaw_PrismConst,
                       AtrNo.TSRaw_OT,
                       AtrNo.Coord_PAtrb,
                       AtrNo.Coord_PType);
            LogEnd();
        }

        /// <summary>
        /// Only the horizontal offset distance precedes the main observation.
        /// </summary>
        public void LogOutOfsHD(TSRawData rawData)
        {
            LogStart(TagNo.OfsHD);

            this.LogOutValue(AtrNo.SvFrm_ObsPoint, rawData.PointName);
            LogOutValue(AtrNo.TSRawOfs_AHD, rawData.Offset.HorizontalDstn);

            OutObsData(rawData,
                       AtrNo.TSRaw_SD,
                       AtrNo.TSRaw_HA,
                       AtrNo.TSRaw_VA,
                       AtrNo.TSRaw_HT,
                       AtrNo.TSRaw_PrismConst,
                       AtrNo.TSRaw_OT,
                       AtrNo.Coord_PAtrb,
                       AtrNo.Coord_PType);

            LogEnd();
        }

        /// <summary>
        /// Adds the slope offset distance before the same angle-offset values as LogOutOfsAngle.
        /// </summary>
        public void LogOutOfsSD(TSRawData rawData)
        {
            LogStart(TagNo.OfsSD);

            this.LogOutValue(AtrNo.SvFrm_ObsPoint, rawData.PointName);
            LogOutValue(AtrNo.TSRawOfs_ASD, rawData.Offset.SlopeDstn);
            LogOutValue(AtrNo.TSRawOfs_COSD, rawData.Offset.AngleSD);
            LogOutValue(AtrNo.TSRawOfs_COHA, AppResources.ConvertHA(rawData.Offset.AngleHA, m_AnglePrmIO.H0Direction, m_Station.BackSightAngle));
            LogOutValue(AtrNo.TSRawOfs_COVA, AppResources.ConvertVA(rawData.Offset.AngleVA, m_AnglePrmIO.V0Direction));
            LogOutValue(AtrNo.TSRawOfs_COHT, rawData.Offset.AngleTH);

            OutObsData(rawData,
                       AtrNo.TSRaw_SD,
                       AtrNo.TSRaw_HA,
                       AtrNo.TSRaw_VA,
                       AtrNo.TSRaw_HT,
                       AtrNo.TSRaw_PrismConst,
                       AtrNo.TSRaw_OT,
                       AtrNo.Coord_PAtrb,
                       AtrNo.Coord_PType);
            LogEnd();
        }

        /// <summary>
        /// Logs the cylinder observation, the added distance, two further angle pairs (HA1/VA1 and
        /// HA2/VA2) and the radius. Every angle is converted with the same direction settings and
        /// back-sight angle.
        /// </summary>
        public void LogOutOfsCylinder(TSRawData rawData)
        {
            LogStart(TagNo.OfsCylinder);

            this.LogOutValue(AtrNo.SvFrm_ObsPoint, rawData.PointName);
            LogOutValue(AtrNo.TSRawOfs_COSD, rawData.Offset.CircleSD);
            LogOutValue(AtrNo.TSRawOfs_COHA, AppResources.ConvertHA(rawData.Offset.CircleHA, m_AnglePrmIO.H0Direction, m_Station.BackSightAngle));
            LogOutValue(AtrNo.TSRawOfs_COVA, AppResources.ConvertVA(rawData.Offset.CircleVA, m_AnglePrmIO.V0Direction));
            LogOutValue(AtrNo.TSRawOfs_COHT, rawData.Offset.CircleTH);
            LogOutValue(AtrNo.TSRawOfs_ASD, rawData.Offset.CircleAddSD);
            LogOutValue(AtrNo.TSRawOfs_HA1, AppResources.ConvertHA(rawData.Offset.CircleHA1, m_AnglePrmIO.H0Direction, m_Station.BackSightAngle));
            LogOutValue(AtrNo.TSRawOfs_VA1, AppResources.ConvertVA(rawData.Offset.CircleVA1, m_AnglePrmIO.V0Direction));
            LogOutValue(AtrNo.TSRawOfs_HA2, AppResources.ConvertHA(rawData.Offset.CircleHA2, m_AnglePrmIO.H0Direction, m_Station.BackSightAngle));
            LogOutValue(AtrNo.TSRawOfs_VA2, AppResources.ConvertVA(rawData.Offset.CircleVA2, m_AnglePrmIO.V0Direction));
            LogOutValue(AtrNo.TSRawOfs_Radius, rawData.Offset.CircleRadian);

            OutObsData(rawData,
                       AtrNo.TSRaw_SD,
                       AtrNo.TSRaw_HA,
                       AtrNo.TSRaw_VA,
                       AtrNo.TSRaw_HT,
                       AtrNo.TSRaw_PrismConst,
                       AtrNo.TSRaw_OT,
                       AtrNo.Coord_PAtrb,
                       AtrNo.Coord_PType);

            LogEnd();
        }

        /// <summary>
        /// The battered-rail values are written in a fixed order after the observation. An empty
        /// memo is skipped.
        /// </summary>
        public void LogChildStkRail(BaseRawData rawData, Distance fx, Distance htd, Distance hod, Distance hpd, Distance fcp, Distance fcl, Distance sl, Distance opsl, Distance bpv, Distance bph, string memo, DataCenter dataCenter = null)
        {
            LogStart(TagNo.BatterRailData);

            OutObsData(rawData, dataCenter);
            LogOutValue(AtrNo.StkBatt_FX, fx);
            LogOutValue(AtrNo.StkBatt_HTD, htd);
            LogOutValue(AtrNo.StkBatt_HOD, hod);
            LogOutValue(AtrNo.StkBatt_HPD, hpd);
            LogOutValue(AtrNo.StkBatt_FCP, fcp);
            LogOutValue(AtrNo.StkBatt_FCL, fcl);
            LogOutValue(AtrNo.StkBatt_SL, sl);
            LogOutValue(AtrNo.StkBatt_OPSL, opsl);
            LogOutValue(AtrNo.StkBatt_BPV, bpv);
            LogOutValue(AtrNo.StkBatt_BPH, bph);
            if (memo != string.Empty)
            {
                this.LogOutValue(AtrNo.MemoData, memo);
            }
            LogEnd();
        }

        /// <summary>
        /// 座標測設の結果を記録する
        /// </summary>
        public void LogChildStkCoord(SurveyCoordinate coord, BaseRawData rawData, SurveyCoordinate measureCoord, DataCenter dataCenter = null)
        {
            // Each stakeout variant below wraps the same LogChildStakeout body and differs only in
            // its tag.
            LogStart(TagNo.StkCoord);
            LogChildStakeout(coord, rawData, measureCoord, dataCenter);
            LogEnd();
        }

        private void LogChildStakeout(SurveyCoordinate coord, BaseRawData rawData, SurveyCoordinate measureCoord, DataCenter dataCenter = null)
        {
            // The design point, raw observation, measured point and difference are written in this
            // order inside the caller's element.
            OutCrdData(coord,
                       AtrNo.Coord_Point,
                       AtrNo.Coord_N,
                       AtrNo.Coord_E,
                       AtrNo.Coord_Z);
            OutObsData(rawData, dataCenter);

            // The measured point is written under the ObsData attributes so that it is kept apart
            // from the design point's Coord attributes.
            OutCrdData(measureCoord.PointName,
                        measureCoord.Coordinate,
                        AtrNo.ObsData_RPoint,
                        AtrNo.ObsData_ObsN,
                        AtrNo.ObsData_ObsE,
                        AtrNo.ObsData_ObsZ);

            // Always called in 3D mode, so dZ appears whenever both heights exist.
            OutCrdDiff3D(coord.Coordinate,
                        measureCoord.Coordinate);
        }

        private void OutCrdDiff3D(Coordinate coord, Coordinate measure)
        {
            OutCrdDiff(coord, measure, true);
        }

        /// <summary>
        /// 計画座標値と観測座標値の2次元差分を出力する.
        /// </summary>
        /// <param name="coord">計画座標値</param>
        /// <param name="measure">観測座標値</param>
        private void OutCrdDiff2D(Coordinate coord, Coordinate measure)
        {
            OutCrdDiff(coord, measure, false);
        }

        private void OutCrdDiff(Coordinate coord, Coordinate measure, bool mode)
        {
            // The difference is measured minus design, so positive dN means the measured point
            // lies north of the design. For example 100.012 - 100.000 = 0.012.
            Coordinate DiffBuff = RoundCalc.Subtract(measure, coord);

            LogOutValue(AtrNo.StkData_dN, DiffBuff.N);
            LogOutValue(AtrNo.StkData_dE, DiffBuff.E);
            // dZ is written only in 3D mode and only when both heights exist. A missing height on
            // either side would otherwise produce a meaningless difference.
            if (mode && coord.Z != Distance.DataEmpty && measure.Z != Distance.DataEmpty)
            {
                LogOutValue(AtrNo.StkData_dZ, DiffBuff.Z);
            }
        }

        public void LogChildStkRoad(SurveyCoordinate coord, BaseRawData rawData, SurveyCoordinate measureCoord, DataCenter dataCenter = null)
        {
            LogStart(TagNo.StkRoadData);
            LogChildStakeout(coord, rawData, measureCoord, dataCenter);
            LogEnd();
        }

        public void LogChildStkAngldstn(SurveyCoordinate coord, BaseRawData rawData, SurveyCoordinate measureCoord, DataCenter dataCenter = null)
        {
            LogStart(TagNo.StkCd2RwData);
            LogChildStakeout(coord, rawData, measureCoord, dataCenter);
            LogEnd();
        }

        public void LogChildStkDivision(SurveyCoordinate coord, BaseRawData rawData, SurveyCoordinate measureCoord, DataCenter dataCenter = null)
        {
            LogStart(TagNo.StkDivisionData);
            LogChildStakeout(coord, rawData, measureCoord, dataCenter);
            LogEnd();
        }

        /// <summary>
        /// Offset stakeout adds the reference choice and the height difference after the common
        /// stakeout block.
        /// </summary>
        public void LogChildStkOffset(SurveyCoordinate coord, BaseRawData rawData, SurveyCoordinate measureCoord, bool selectWayRefPoint, Distance diffH, DataCenter dataCenter = null)
        {
            LogStart(TagNo.StkOfsLineData);

            LogChildStakeout(coord, rawData, measureCoord, dataCenter);

            // True is logged as 1 and false as 0.
            int refPoint = !selectWayRefPoint ? 0 : 1;
            this.LogOutValue(AtrNo.SvOfsL_REF, refPoint);
            LogOutValue(AtrNo.SvOfsL_DH, diffH);
            LogEnd();
        }

        public void LogChildStkCornerL(SurveyCoordinate coord, BaseRawData rawData, SurveyCoordinate measureCoord, DataCenter dataCenter = null)
        {
            LogStart(TagNo.StkCnrLineData);
            LogChildStakeout(coord, rawData, measureCoord, dataCenter);
            LogEnd();
        }

        public void LogChildStkCornerC(SurveyCoordinate coord, BaseRawData rawData, SurveyCoordinate measureCoord, DataCenter dataCenter = null)
        {
            LogStart(TagNo.StkCnrCurvData);
            LogChildStakeout(coord, rawData, measureCoord, dataCenter);
            LogEnd();
        }

        /// <summary>
        /// The two LogChildCalOfst overloads differ by the angle. With an angle, the tag is
        /// CogoRw2Cd and CogoCP_Angle1 is written first; without one, the tag is CogoOfsLen.
        /// </summary>
        public void LogChildCalOfst(string name, Angle angle, Distance length, Distance width, Distance height, Coordinate coord)
        {
            LogStart(TagNo.CogoRw2Cd);
            LogOutValue(AtrNo.CogoCP_Angle1, angle);
            LogOutValue(AtrNo.SvOfsL_Length, length);
            LogOutValue(AtrNo.SvOfsL_Width, width);
            LogOutValue(AtrNo.SvOfsL_Height, height);
            // The computed point uses the CogoCP C1 attributes; a null name is skipped by the
            // string overload.
            OutCrdData(name, coord, AtrNo.CogoCP_CPoint1, AtrNo.CogoCP_C1N, AtrNo.CogoCP_C1E, AtrNo.CogoCP_C1Z);
            LogEnd();
        }

        public void LogChildCalOfst(string name, Distance length, Distance width, Distance height, Coordinate coord)
        {
            LogStart(TagNo.CogoOfsLen);
            LogOutValue(AtrNo.SvOfsL_Length, length);
            LogOutValue(AtrNo.SvOfsL_Width, width);
            LogOutValue(AtrNo.SvOfsL_Height, height);
            OutCrdData(name, coord, AtrNo.CogoCP_CPoint1, AtrNo.CogoCP_C1N, AtrNo.CogoCP_C1E, AtrNo.CogoCP_C1Z);
            LogEnd();
        }

        public void LogChildCalRefPt(SurveyCoordinate coordRef, string clName, Coordinate clCoord,
                                     Distance width, Distance height, Distance addDist, string memo)
        {
            LogStart(TagNo.RefPtData);

            // The SurveyCoordinate overload writes the point name even when it is null.
            OutCrdData(coordRef,
                        AtrNo.Coord_Point,
                        AtrNo.Coord_N,
                        AtrNo.Coord_E,
                        AtrNo.Coord_Z);

            this.LogOutValue(AtrNo.CogoRefPt_CP, clName);
            LogOutValue(AtrNo.CogoRefPt_CPN, clCoord.N);
            LogOutValue(AtrNo.CogoRefPt_CPE, clCoord.E);
            // The centre-line Z is omitted when empty.
            if (clCoord.Z != Distance.DataEmpty)
            {
                LogOutValue(AtrNo.CogoRefPt_CPZ, clCoord.Z);
            }

            LogOutValue(AtrNo.SvOfsL_Width, width);
            LogOutValue(AtrNo.SvOfsL_Height, height);
            LogOutValue(AtrNo.CogoRefPt_AddDist, addDist);

            if (memo != string.Empty)
            {
                this.LogOutValue(AtrNo.MemoData, memo);
            }

            LogEnd();
        }

        #endregion Staking

        #region Set station

        /// <summary>
        /// Order inside the record: known point, observation, face sub-observations, then the
        /// residuals dHA, dVD and dHD.
        /// </summary>
        public void LogChildStnKwnp(string kPoint, Coordinate coord, TSRawData rawData, Angle dHA, Distance dVD, Distance dHD)
        {
            LogStart(TagNo.StnKwnp);

            // The known point's name goes under StnRsct_KPoint; N, E and Z use the Coord
            // attributes.
            OutCrdData(kPoint, coord,
                       AtrNo.StnRsct_KPoint,
                       AtrNo.Coord_N,
                       AtrNo.Coord_E,
                       AtrNo.Coord_Z);

            OutObsData(rawData);

            OutObsDataF1F2(rawData);

            LogOutValue(AtrNo.StnRsct_dHA, dHA);
            LogOutValue(AtrNo.StnRsct_dVD, dVD);
            LogOutValue(AtrNo.StnRsct_dHD, dHD);

            LogEnd();
        }

        #endregion Set station

        /// <summary>
        /// Writes a CtrPrmHead record with the zero directions first and the units after.
        /// LogChildJobCtrlPrmHead writes the units first and the directions after.
        /// </summary>
        public void LogJobOpen(DistanceUnit distanceUnit,
                                AngleUnit angleUnit,
                                TemperatureUnit tempUnit,
                                PressureUnit pressUnit)
        {
            // Angle directions are read fresh here, not from the copy loaded in the constructor.
            AnglePrmIO prm = new AnglePrmIO();
            prm.Read();

            LogStart(TagNo.CtrPrmHead);
            // The directions are cast to int and mapped through the LogAttribute tables.
            LogOutAtrb(AtrNo.Job_VA0, (int)prm.V0Direction);
            LogOutAtrb(AtrNo.Job_HA0, (int)prm.H0Direction);
            LogInitialPrmUnitMain(distanceUnit, angleUnit, tempUnit, pressUnit);
            LogEnd();
        }

        /// <summary>
        /// Opens a JobCreate tag but writes only the two direction attributes.
        /// </summary>
        public void LogInitialPrmAngle()
        {
            AnglePrmIO prm = new AnglePrmIO();
            prm.Read();

            LogStart(TagNo.JobCreate);
            LogOutAtrb(AtrNo.Job_VA0, (int)prm.V0Direction);
            LogOutAtrb(AtrNo.Job_HA0, (int)prm.H0Direction);
            LogEnd();
        }

        /// <summary>
        /// Writes a CtrPrmHead record that holds only the four unit attributes.
        /// </summary>
        public void LogInitialPrmUnit(DistanceUnit distanceUnit,
                                        AngleUnit angleUnit,
                                        TemperatureUnit tempUnit,
                                        PressureUnit pressUnit)
        {
            LogStart(TagNo.CtrPrmHead);
            LogInitialPrmUnitMain(distanceUnit, angleUnit, tempUnit, pressUnit);
            LogEnd();
        }

        private void LogInitialPrmUnitMain(DistanceUnit distanceUnit,
                                            AngleUnit angleUnit,
                                            TemperatureUnit tempUnit,
                                            PressureUnit pressUnit)
        {
            // A distance unit with no case leaves the value empty. Unknown angle, temperature and
            // pressure units fall back to their defaults.
            string workString = string.Empty;

            // 距離単位
            switch (distanceUnit)
            {
                case DistanceUnit.Meter:
                    workString = "Metres";
                    break;
                case DistanceUnit.UFeet:
                    workString = "Feet US";
                    break;
                case DistanceUnit.IFeet:
                    workString = "Feet INTL";
                    break;
            }
            this.LogOutValue(AtrNo.Job_DUN, workString);

            // 角度単位
            switch (angleUnit)
            {
                // DMS and decimal degrees both log DDDMMSS.
                case AngleUnit.DMS:
                case AngleUnit.Degree:
                default:
                    workString = "DDDMMSS";
                    break;
                case AngleUnit.Gon:
                    workString = "Gons";
                    break;
                case AngleUnit.Mil:
                    workString = "Mils 6400";
                    break;
            }
            this.LogOutValue(AtrNo.Job_AUN, workString);

            // 温度単位
            switch (tempUnit)
            {
                case TemperatureUnit.Celsius:
                default:
                    workString = "C";
                    break;
                case TemperatureUnit.Fahrenheit:
                    workString = "F";
                    break;
            }
            this.LogOutValue(AtrNo.Job_TUN, workString);

            // 気圧単位
            switch (pressUnit)
            {
                case PressureUnit.HechtPascal:
                default:
                    workString = "hPa";
                    break;
                case PressureUnit.InchHg:
                    workString = "inHg";
                    break;
                case PressureUnit.MillimeterHg:
                    workString = "mmHg";
                    break;
            }
            // Each of the four unit attributes is always written, so a CtrPrmHead record from any
            // caller holds all four.
            this.LogOutValue(AtrNo.Job_PUN, workString);
        }

        /// <summary>
        /// The angle is written as given through ToString_Angle, with no back-sight or
        /// zero-direction conversion, unlike an observation HA.
        /// </summary>
        public void LogWriteSetHA(Angle input)
        {
            LogStart(TagNo.HASet);
            LogOutValue(AtrNo.TSRaw_HA, input);
            LogEnd();
        }

        private void OutCrdData(string name, Coordinate coord, AtrNo atrPN, AtrNo atrN, AtrNo atrE, AtrNo atrZ)
        {
            // Name output is skipped when the attribute is None or the name is null.
            if (atrPN != AtrNo.None && name != null)
            {
                this.LogOutValue(atrPN, name);
            }
            // N and E are always written, even when empty, through the Distance overload, which
            // then leaves the value blank.
            LogOutValue(atrN, coord.N);
            LogOutValue(atrE, coord.E);
            // Z is written only when both requested and present. An empty height leaves the
            // attribute out rather than empty.
            if (atrZ != AtrNo.None)
            {
                if (coord.Z != Distance.DataEmpty)
                {
                    LogOutValue(atrZ, coord.Z);
                }
            }
        }

        /// <summary>
        /// svyCoord must not be null; its PointName and Coordinate are read directly.
        /// </summary>
        private void OutCrdData(SurveyCoordinate svyCoord, AtrNo atrPN, AtrNo atrN, AtrNo atrE, AtrNo atrZ)
        {
            // Unlike the string overload, a null point name is still written here.
            if (atrPN != AtrNo.None)
            {
                this.LogOutValue(atrPN, svyCoord.PointName);
            }
            LogOutValue(atrN, svyCoord.Coordinate.N);
            LogOutValue(atrE, svyCoord.Coordinate.E);
            if (atrZ != AtrNo.None)
            {
                if (svyCoord.Coordinate.Z != Distance.DataEmpty)
                {
                    LogOutValue(atrZ, svyCoord.Coordinate.Z);
                }
            }
        }

        /// <summary>
        /// 生データを出力する
        /// </summary>
        /// <param name="rawData">生データ</param>
        /// <param name="dataCenter">工事データセンター</param>
        /// <remarks>生データが TSRawData の時 dataCenter は不要、生データが GNSSRawData の場合に dataCenter が必要(2020/01/17現在)</remarks>
        public void OutObsData(BaseRawData rawData, DataCenter dataCenter = null)
        {
            // Only TS and GNSS raw data produce output. For any other BaseRawData type, or null,
            // nothing is written. The two casts are independent, so an object matching both would
            // log both blocks.
            TSRawData tsRawData = rawData as TSRawData;
            if (tsRawData != null)
            {
                OutObsData(tsRawData,
                    AtrNo.TSRaw_SD,
                    AtrNo.TSRaw_HA,
                    AtrNo.TSRaw_VA,
                    AtrNo.TSRaw_HT,
                    AtrNo.TSRaw_PrismConst,
                    AtrNo.TSRaw_OT,
                    AtrNo.Coord_PAtrb,
                    AtrNo.Coord_PType);
            }
            GNSSRawData gnssRawData = rawData as GNSSRawData;
            if (gnssRawData != null)
            {
                LogOutValue(AtrNo.TSRaw_OT, gnssRawData.TimeStamp);
                string geoidFile = string.Empty;
                // Only the file name of the geoid path is logged, not its folder. It stays empty
                // when there is no data center, no job info or no path.
                if (dataCenter != null && dataCenter.JobInfo != null)
                {
                    string filePath = dataCenter.JobInfo.GeoidFilePath;
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        // Only the last path segment is kept, so a path such as folder/file.bin
                        // logs "file.bin".
                        geoidFile = System.IO.Path.GetFileName(filePath);
                    }
                }
                OutObsGNSSData(gnssRawData, geoidFile);
            }
        }

        private void OutObsData(TSRawData tsRawData,
            AtrNo atrSD, AtrNo atrHA, AtrNo atrVA, AtrNo atrHT, AtrNo atrPC, AtrNo atrOT, AtrNo atrPA, AtrNo atrPT)
        {
            // HD is always logged under TSRaw_HD whichever attribute set the caller chose. Only
            // the other names vary per caller.
            OutObsData(tsRawData,
                       atrSD,
                       AtrNo.TSRaw_HD,
                       atrHA,
                       atrVA,
                       atrHT,
                       atrPC,
                       atrOT);
            // Point code and type go through the generic overload and are written even when null
            // or empty. Face sub-observations call the seven-attribute overload directly and so
            // carry neither.
            this.LogOutValue(atrPA, tsRawData.PointCode);
            this.LogOutValue(atrPT, tsRawData.PointType);
        }

        private void OutObsData(TSRawData tsRawData,
            AtrNo atrSD, AtrNo atrHD, AtrNo atrHA, AtrNo atrVA, AtrNo atrHT, AtrNo atrPC, AtrNo atrOT)
        {
            // HD is derived from the raw data by AppResources.ConvertHD rather than stored. HA is
            // shifted by the current station's back-sight angle, so m_Station must not be null
            // here. Angles are converted with the job settings at logging time.
            LogOutValue(atrSD, tsRawData.SlopeDistance);
            LogOutValue(atrHD, AppResources.ConvertHD(tsRawData));
            LogOutValue(atrHA, AppResources.ConvertHA(tsRawData.HorizontalAngle, m_Station.BackSightAngle));
            LogOutValue(atrVA, AppResources.ConvertVA(tsRawData.VerticalAngle));
            // Face-1/face-2 output passes None so that those sub-observations carry no target
            // height.
            if (atrHT != AtrNo.None)
            {
                LogOutValue(atrHT, tsRawData.TargetHeight);
            }
            // The prism constant text includes its accuracy and is period-normalised before
            // writing.
            string valuebuff = AppResources.ToString_PrismConst(tsRawData.PrismConst, tsRawData.PrismConstAccuracy);
            valuebuff = NumberDecimalSeparator.ReplaceToPeriod(valuebuff);
            this.LogOutValue(atrPC, valuebuff);
            // The timestamp goes through the DateTime overload: local time, without milliseconds.
            LogOutValue(atrOT, tsRawData.TimeStamp);
        }

        /// <summary>
        /// rawData itself must not be null; only its two face members are tested.
        /// </summary>
        public void OutObsDataF1F2(TSRawData rawData)
        {
            // Each face is written only when present, so a single-face observation logs neither
            // block.
            if (rawData.TSRawData1 != null)
            {
                // Face 1 uses the numbered SD1, HD1, HA1, VA1, PrismConst1 and OT1 attributes;
                // face 2 follows with the 2 set.
                OutObsData(rawData.TSRawData1,
                           AtrNo.TSRaw_SD1,
                           AtrNo.TSRaw_HD1,
                           AtrNo.TSRaw_HA1,
                           AtrNo.TSRaw_VA1,
                           AtrNo.None,
                           AtrNo.TSRaw_PrismConst1,
                           AtrNo.TSRaw_OT1);
            }
            if (rawData.TSRawData2 != null)
            {
                OutObsData(rawData.TSRawData2,
                           AtrNo.TSRaw_SD2,
                           AtrNo.TSRaw_HD2,
                           AtrNo.TSRaw_HA2,
                           AtrNo.TSRaw_VA2,
                           AtrNo.None,
                           AtrNo.TSRaw_PrismConst2,
                           AtrNo.TSRaw_OT2);
            }
        }

        private void OutObsGNSSData(GNSSRawData gnssRawData, string geoidFile)
        {
            // OutObsData always passes an empty name rather than null when no geoid file is known,
            // so that path still writes the full GNSS block.
            if (gnssRawData == null || geoidFile == null)
            {
                return;
            }
            // Any exception is shown to the user and the rest of the block is abandoned. The
            // attributes written up to that point stay inside the open element, so a record can be
            // partial.
            try
            {
                string valueBuf = string.Empty;
                // A ground position is preferred when it has a latitude. Its height is logged as
                // stored. Only the fallback position has the antenna height removed.
                if (gnssRawData.PositionGroundLatitude != Angle.DataEmpty)
                {
                    // In this branch the latitude is known to be set, so only the longitude and
                    // height can end up empty.
                    valueBuf = gnssRawData.PositionGroundLatitude == Angle.DataEmpty ? string.Empty : AppResources.ToStringLatLon(gnssRawData.PositionGroundLatitude, true);
                    this.LogOutValue(AtrNo.GNSSRaw_PLatitude, valueBuf);
                    valueBuf = gnssRawData.PositionGroundLongitude == Angle.DataEmpty ? string.Empty : AppResources.ToStringLatLon(gnssRawData.PositionGroundLongitude, true);
                    this.LogOutValue(AtrNo.GNSSRaw_PLongitude, valueBuf);
                    valueBuf = gnssRawData.PositionGroundWgsHgt == Distance.DataEmpty ? string.Empty : AppResources.ToString(gnssRawData.PositionGroundWgsHgt, 0.001, true);
                    this.LogOutValue(AtrNo.GNSSRaw_PWgsHgt, valueBuf);
                }
                else
                {
                    valueBuf = gnssRawData.PositionLatitude == Angle.DataEmpty ? string.Empty : AppResources.ToStringLatLon(gnssRawData.PositionLatitude, true);
                    this.LogOutValue(AtrNo.GNSSRaw_PLatitude, valueBuf);
                    valueBuf = gnssRawData.PositionLongitude == Angle.DataEmpty ? string.Empty : AppResources.ToStringLatLon(gnssRawData.PositionLongitude, true);
                    this.LogOutValue(AtrNo.GNSSRaw_PLongitude, valueBuf);

                    // The antenna model is built only for its AntennaOffset; the stored AntennaID
                    // is cast to the Antenna_ID enum for it.
                    AntennaVM antennaVM = new AntennaVM((AntennaVM.Antenna_ID)gnssRawData.AntennaID, null);
                    // Height logged for the fallback position = WGS height - (antenna height +
                    // antenna offset for the antenna ID). For example 45.200 - (1.800 + 0.050) =
                    // 43.350. The total height is computed even when the WGS height is empty, and
                    // is then unused.
                    Distance totalHeight = gnssRawData.AntennaHeight + antennaVM.AntennaOffset;
                    valueBuf = gnssRawData.PositionWgsHgt == Distance.DataEmpty ? string.Empty : AppResources.ToString(gnssRawData.PositionWgsHgt - totalHeight, 0.001, true);
                    this.LogOutValue(AtrNo.GNSSRaw_PWgsHgt, valueBuf);
                }
                // The antenna heights, antenna ID and geoid file are written after either position
                // branch.
                valueBuf = gnssRawData.AntennaHeight == Distance.DataEmpty ? string.Empty : AppResources.ToString(gnssRawData.AntennaHeight, 0.001, true);
                this.LogOutValue(AtrNo.GNSSRaw_AntennaHeight, valueBuf);
                valueBuf = gnssRawData.AntennaTotalHeight == Distance.DataEmpty ? string.Empty : AppResources.ToString(gnssRawData.AntennaTotalHeight, 0.001, true);
                this.LogOutValue(AtrNo.GNSSRaw_AntennaTotalHeight, valueBuf);
                this.LogOutValue(AtrNo.GNSSRaw_AntennaID, gnssRawData.AntennaID.ToString());
                this.LogOutValue(AtrNo.GNSSRaw_GeoidFile, geoidFile);
                // PDOP is rounded to 0.1 while the precisions use 0.001. PDOP and RMS are
                // formatted without the third argument the other ToString calls pass as true.
                valueBuf = gnssRawData.PrecisionPDOP == Distance.DataEmpty ? string.Empty : AppResources.ToString(gnssRawData.PrecisionPDOP, 0.1);
                this.LogOutValue(AtrNo.GNSSRaw_PDOP, valueBuf);
                valueBuf = gnssRawData.PrecisionHorizontal == Distance.DataEmpty ? string.Empty : AppResources.ToString(gnssRawData.PrecisionHorizontal, 0.001, true);
                this.LogOutValue(AtrNo.GNSSRaw_PHorizontal, valueBuf);
                valueBuf = gnssRawData.PrecisionVertical == Distance.DataEmpty ? string.Empty : AppResources.ToString(gnssRawData.PrecisionVertical, 0.001, true);
                this.LogOutValue(AtrNo.GNSSRaw_PVertical, valueBuf);
                // The satellite count is written with no empty check.
                this.LogOutValue(AtrNo.GNSSRaw_NumOfSatellites, gnssRawData.NumberOfSatellites.ToString());
                valueBuf = gnssRawData.PrecisionRMS == Distance.DataEmpty ? string.Empty : AppResources.ToString(gnssRawData.PrecisionRMS, 0.001);
                this.LogOutValue(AtrNo.GNSSRaw_PRMS, valueBuf);
                // TotalSeconds uses NaN rather than DataEmpty as its empty marker. The number is
                // formatted by double.ToString with the current culture and is not passed through
                // ReplaceToPeriod.
                valueBuf = double.IsNaN(gnssRawData.TotalSeconds) ? string.Empty : gnssRawData.TotalSeconds.ToString();
                this.LogOutValue(AtrNo.GNSSRaw_TotalSeconds, valueBuf);
                this.LogOutValue(AtrNo.GNSSRaw_SolutionType, gnssRawData.SolutionType.ToString());

                // The correction source is read fresh from stored settings on every observation,
                // not taken from the observation itself. Any type other than RTK rover is logged
                // as VRS rover. For that case port, baud rate and parity are written empty, so the
                // attribute set stays the same size for both sources.
                CorrectionDataSourceRtkRoverPrmIO correctionDataSourceRtkRoverPrmIO = new CorrectionDataSourceRtkRoverPrmIO();
                correctionDataSourceRtkRoverPrmIO.Read();
                GNSSSurveySettings gnssSurveySettings = null;
                switch (correctionDataSourceRtkRoverPrmIO.CorrectionDataSourceType)
                {
                    case GNSSSurveySettings.Type.VRSRover:
                    default:
                        gnssSurveySettings = GNSSSurveySettings.GetCurrentSettingsVRSRover();
                        this.LogOutValue(AtrNo.GNSS_DataFormat, gnssSurveySettings.VrsRover.DataFormat.ToString());
                        this.LogOutValue(AtrNo.GNSS_Port, string.Empty);
                        this.LogOutValue(AtrNo.GNSS_BaudRate, string.Empty);
                        this.LogOutValue(AtrNo.GNSS_Parity, string.Empty);
                        break;
                    case GNSSSurveySettings.Type.RTKRover:
                        // The RTK settings are built from the prm object just read, so port, baud
                        // rate and parity reflect the stored rover settings.
                        gnssSurveySettings = GNSSSurveySettings.GetCurrentSettingsRTKRover(correctionDataSourceRtkRoverPrmIO);
                        this.LogOutValue(AtrNo.GNSS_DataFormat, gnssSurveySettings.RTKRover.RtkFormat.ToString());
                        this.LogOutValue(AtrNo.GNSS_Port, gnssSurveySettings.Serial.Port.ToString());
                        this.LogOutValue(AtrNo.GNSS_BaudRate, gnssSurveySettings.Serial.BaudRate.ToString());
                        this.LogOutValue(AtrNo.GNSS_Parity, gnssSurveySettings.Serial.Parity.ToString());
                        break;
                }

                // The observation time is written twice, once at the start under TSRaw_OT and here
                // under GNSSRaw_OT.
                LogOutValue(AtrNo.GNSSRaw_OT, gnssRawData.TimeStamp);
            }
            catch (Exception ex)
            {
                // Shows the error to the user instead of rethrowing, so the element is still
                // closed by the caller.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Reads the GNSS measurement settings and writes all thirteen values through the generic
        /// overload, each in its own type. LogGnssMSRSetting is the only caller and wraps them in a
        /// GnssMSRSet record.
        /// </summary>
        private void OutObsGNSSSettings()
        {
            try
            {
                MeasureSettingGNSSPrmIO prm = new MeasureSettingGNSSPrmIO();
                prm.Read();
                this.LogOutValue(AtrNo.GNSS_LimitVMask, prm.LimitVerticalMask);
                this.LogOutValue(AtrNo.GNSS_LimitMinSVS, prm.LimitMinSVS);
                this.LogOutValue(AtrNo.GNSS_LimitPDOP, prm.LimitPDOP);
                this.LogOutValue(AtrNo.GNSS_LimitHPrecision, prm.LimitHorizontalPrecision);
                this.LogOutValue(AtrNo.GNSS_LimitVPrecision, prm.LimitVerticalPrecision);
                this.LogOutValue(AtrNo.GNSS_LimitDelayCorr, prm.LimitDelayCorr);
                this.LogOutValue(AtrNo.GNSS_SGPSL5, prm.SatelliteGPSL5);
                this.LogOutValue(AtrNo.GNSS_SGLONASS, prm.SatelliteGLONASS);
                this.LogOutValue(AtrNo.GNSS_SQZSS, prm.SatelliteQZSS);
                this.LogOutValue(AtrNo.GNSS_SGALILEO, prm.SatelliteGALILEO);
                this.LogOutValue(AtrNo.GNSS_Measure, prm.Measure);
                this.LogOutValue(AtrNo.GNSS_BubbleLimit, prm.BubbleLimit);
                this.LogOutValue(AtrNo.GNSS_BubbleSense, prm.BubbleSence);
            }
            catch (Exception ex)
            {
                // Same handling as for observations: the settings block may end part-written.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// GNSS測量設定のログ出力する.
        /// </summary>
        public void LogGnssMSRSetting()
        {
            LogStart(TagNo.GnssMSRSet);

            OutObsGNSSSettings();

            LogEnd();
        }

        /// <summary>
        /// GNSS基準局設定のログ出力する.
        /// </summary>
        /// <param name="settings"><see cref="GNSSSurveySettings"/>のインスタンス</param>
        /// <param name="prm"><see cref="MeasureSettingGNSSPrmIO"/>のインスタンス</param>
        public void LogGnssBaseSetting(GNSSSurveySettings settings, MeasureSettingGNSSPrmIO prm)
        {
            // Returns before LogStart, so missing input writes nothing at all, not even an empty
            // record.
            if (settings == null || prm == null)
            {
                return;
            }
            // settings.RTKBase and its Coordinate must not be null.
            RTKBaseCoordinate coord = settings.RTKBase.Coordinate;

            LogStart(TagNo.GnssBaseSet);

            string valueBuf = string.Empty;
            valueBuf = string.IsNullOrEmpty(coord.PointName) ? string.Empty : coord.PointName;
            this.LogOutValue(AtrNo.Coord_Point, valueBuf);
            // A NaN component is logged as empty text rather than as "NaN".
            valueBuf = double.IsNaN((double)coord.X) ? string.Empty : AppResources.ToString(coord.X, 0.001, true); ;
            this.LogOutValue(AtrNo.Coord_N, valueBuf);
            valueBuf = double.IsNaN((double)coord.Y) ? string.Empty : AppResources.ToString(coord.Y, 0.001, true); ;
            this.LogOutValue(AtrNo.Coord_E, valueBuf);
            valueBuf = double.IsNaN(coord.Height) ? string.Empty : AppResources.ToString((Distance)coord.Height, 0.001, true); ;
            this.LogOutValue(AtrNo.Coord_Z, valueBuf);
            valueBuf = double.IsNaN(coord.Latitude) ? string.Empty : AppResources.ToStringLatLon((Angle)coord.Latitude, true); ;
            this.LogOutValue(AtrNo.GNSSRaw_PLatitude, valueBuf);
            valueBuf = double.IsNaN(coord.Longitude) ? string.Empty : AppResources.ToStringLatLon((Angle)coord.Longitude, true); ;
            this.LogOutValue(AtrNo.GNSSRaw_PLongitude, valueBuf);
            // The antenna values come from prm, not from settings.
            valueBuf = prm.AntennaHeight == Distance.DataEmpty ? string.Empty : AppResources.ToString(prm.AntennaHeight, 0.001, true);
            this.LogOutValue(AtrNo.GNSSRaw_AntennaHeight, valueBuf);
            valueBuf = prm.AntennaTotalHeight == Distance.DataEmpty ? string.Empty : AppResources.ToString(prm.AntennaTotalHeight, 0.001, true);
            this.LogOutValue(AtrNo.GNSSRaw_AntennaTotalHeight, valueBuf);
            // The antenna ID is cast to int, so its numeric code is logged.
            int antennaStatus = (int)prm.AntennaID;
            this.LogOutValue(AtrNo.GNSSRaw_AntennaID, antennaStatus.ToString());
            // Format, port, baud rate and parity are always filled here, unlike the VRS branch in
            // OutObsGNSSData.
            this.LogOutValue(AtrNo.GNSS_DataFormat, settings.RTKBase.RtkFormat.ToString());
            this.LogOutValue(AtrNo.GNSS_Port, settings.Serial.Port.ToString());
            this.LogOutValue(AtrNo.GNSS_BaudRate, settings.Serial.BaudRate.ToString());
            this.LogOutValue(AtrNo.GNSS_Parity, settings.Serial.Parity.ToString());

            LogEnd();
        }

        /// <summary>
        /// GNSS変換座標作成のログ出力する.
        /// </summary>
        /// <param name="transCoord">座標変換補正データのインスタンス</param>
        /// <param name="is3D">true 水平/垂直補正値:3次元変換 / false 水平補正値:2次元変換</param>
        public void LogGnssTransCtdCreate(TransCoord transCoord, bool is3D)
        {
            // Returns before LogStart, so a null transform writes no record.
            if (transCoord == null)
            {
                return;
            }

            LogStart(TagNo.GnssTransCtd);

            string valueBuf = string.Empty;

            // Plain double.ToString with the current culture is used here, with no rounding step
            // and no ReplaceToPeriod; NaN becomes empty text.
            valueBuf = double.IsNaN(transCoord.MoveX) ? string.Empty : transCoord.MoveX.ToString();
            this.LogOutValue(AtrNo.GnssTrCtd_MoveX, valueBuf);
            valueBuf = double.IsNaN(transCoord.MoveY) ? string.Empty : transCoord.MoveY.ToString();
            this.LogOutValue(AtrNo.GnssTrCtd_MoveY, valueBuf);
            valueBuf = double.IsNaN(transCoord.SinS) ? string.Empty : transCoord.SinS.ToString();
            this.LogOutValue(AtrNo.GnssTrCtd_Sin, valueBuf);
            valueBuf = double.IsNaN(transCoord.CosS) ? string.Empty : transCoord.CosS.ToString();
            this.LogOutValue(AtrNo.GnssTrCtd_Cos, valueBuf);
            valueBuf = double.IsNaN(transCoord.Rotation) ? string.Empty : transCoord.Rotation.ToString();
            this.LogOutValue(AtrNo.GnssTrCtd_Rotation, valueBuf);
            // The height offset is always written, and it is empty for a 2D transform, so the
            // attribute set does not vary.
            if (is3D)
            {
                valueBuf = double.IsNaN(transCoord.OffsetZ) ? string.Empty : transCoord.OffsetZ.ToString();
                this.LogOutValue(AtrNo.GnssTrCtd_HOffset, valueBuf);
            }
            else
            {
                this.LogOutValue(AtrNo.GnssTrCtd_HOffset, string.Empty);
            }

            LogEnd();
        }

        /// <summary>
        /// 座標データベースの座標値を記録する。
        /// </summary>
        /// <param name="instance">工事データセンター</param>
        /// <param name="coord">記録する座標</param>
        /// <param name="classText">分類名称</param>
        public static void CoordinateLog(DataCenter instance, SurveyCoordinate coord, string classText)
        {
            if (instance == null)
            {
                return;
            }
            // Builds a new recorder around the data center's writer and current station. A null
            // data center writes nothing.
            LogRecord logRecord = new LogRecord(instance.LogWriter, instance.CurrentStation);
            // The display class text becomes a short symbol; an unmatched class gives an empty
            // symbol, which LogOutDbCoord still writes.
            string workPointKind = CnvKindMark(classText);

            // Uses the same CdtCreate tag as LogCdtCreate but writes the full database attribute
            // set, including code, note, kind, source and the millisecond time.
            logRecord.LogStart(TagNo.CdtCreate);
            logRecord.LogOutDbCoord(coord, workPointKind);
            logRecord.LogEnd();
        }

        /// <summary>
        /// 座標の分類値(日本語)をログに保存する分類値(記号)に変換する。
        /// </summary>
        /// <param name="className">分類値</param>
        /// <returns>分類記号</returns>
        private static string CnvKindMark(string className)
        {
            // 分類の記号
            string classKindSymbol;
            // Compares against localized resource text, so the class name must be the display
            // string for the current language. Any other text, including null, maps to an empty
            // symbol.
            if (className == Properties.Resources.DataOperationCoordinate_Class1ControlPoint)
            {
                // The == comparisons are ordinal and case-sensitive, and the first match wins. If
                // two resources had the same text, the earlier symbol would be returned.
                classKindSymbol = "K1C";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Class2ControlPoint)
            {
                classKindSymbol = "K2C";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Class3ControlPoint)
            {
                classKindSymbol = "K3C";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Class4ControlPoint)
            {
                classKindSymbol = "K4C";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Class1BenchMark)
            {
                classKindSymbol = "S1C";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Class2BenchMark)
            {
                classKindSymbol = "S2C";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Class3BenchMark)
            {
                classKindSymbol = "S3C";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Class4BenchMark)
            {
                classKindSymbol = "S4C";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_ClassSimplifiedBenchmark)
            {
                classKindSymbol = "SSC";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Grade1Trypod)
            {
                classKindSymbol = "T1G";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Grade2Trypod)
            {
                classKindSymbol = "T2G";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Grade3Trypod)
            {
                classKindSymbol = "T3G";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Grade4Trypod)
            {
                classKindSymbol = "T4G";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Grade1BenchMark)
            {
                classKindSymbol = "S1G";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Grade2BenchMark)
            {
                classKindSymbol = "S2G";
            }
            else if (className == Properties.Resources.DataOperationCoordinate_Grade3BenchMark)
            {
                classKindSymbol = "S3G";
            }
            else // 通常の計画点、通常の既知点、ＮＭＡ基準点等
            {
                classKindSymbol = "";
            }
            return classKindSymbol;
        }

        //--------------------------------------------------
        #region Local utilities

        private static int BoolToInt(bool input)
        {
            // Used for the section-selection flag: extra form control gives 1, any other type
            // gives 0.
            if (input) return 1;
            return 0;
        }

        /// <summary>
        /// ログ用の角度表記に変換
        /// </summary>
        private static string ToString_Angle(Angle angle)
        {
            // Rewrites the display angle into the log's dashed form. For Gon and Mil the text is
            // passed through unchanged. For every other unit the first '.' becomes '-', and a
            // second '-' follows the next two characters. For example "12.3456" gives "12-34-56"
            // and "123.45067" gives "123-45-067". Only the first '.' is replaced, and the rest of
            // the digits are copied after the second dash.
            string angleStr = string.Empty;
            // check records that the first '.' has been passed, and count counts the characters
            // after it, so the second dash falls after exactly two.
            bool check = false;
            int count = 0;
            string input = AppResources.ToString(angle);
            // The period swap must come before the loop, because the loop only recognises '.' as
            // the degree separator. A comma from a locale that uses one would otherwise be copied
            // through and no dashes would be added.
            input = NumberDecimalSeparator.ReplaceToPeriod(input);
            // Reads the global ConstantData.AngleUnit at call time.
            switch (ConstantData.AngleUnit)
            {
                case AngleUnit.Gon:
                case AngleUnit.Mil:
                    angleStr = input;
                    break;

                default:
                    // Edge cases traced: "5.0030" gives "5-00-30". Text without a '.' is copied
                    // unchanged. "12.3" gives "12-3" with no second dash. A leading minus is
                    // copied through, so "-1.2030" gives "-1-20-30".
                    for (int i = 0; i < input.Length; i++)
                    {
                        if (input[i] == '.' && check == false)
                        {
                            angleStr += "-";
                            check = true;
                        }
                        else
                        {
                            angleStr += input[i].ToString();            // 分
                            if (check == true)
                            {
                                if (++count == 2)
                                {
                                    angleStr += "-";                    // 秒
                                }
                            }
                        }
                    }
                    break;
            }
            return angleStr;
        }

        private static string ToString_Tilt(int tiltVA, int tiltHA)
        {
            string tiltStr = "";

            tiltStr += "VA:";
            // Any nonzero value counts as ON. The output has the form "VA:ON HA:OFF".
            if (tiltVA == 0)
            {
                tiltStr += "OFF";
            }
            else
            {
                tiltStr += "ON";
            }

            tiltStr += " ";

            tiltStr += "HA:";
            if (tiltHA == 0)
            {
                tiltStr += "OFF";
            }
            else
            {
                tiltStr += "ON";
            }

            return tiltStr;
        }

        /// <summary>
        /// The suffix is chosen from ConstantData.TemperatureUnit, independent of the Temperature
        /// value itself.
        /// </summary>
        private string ToString_Temperature(Temperature temp)
        {
            string valuebuff = AppResources.ToString(temp, false);
            valuebuff = NumberDecimalSeparator.ReplaceToPeriod(valuebuff);
            switch (ConstantData.TemperatureUnit)
            {
                case TemperatureUnit.Celsius:
                default:
                    // Unknown units get the Celsius suffix. For example 20.5 becomes "20.5C".
                    valuebuff += "C";
                    break;
                case TemperatureUnit.Fahrenheit:
                    valuebuff += "F";
                    break;
            }

            return valuebuff;
        }

        /// <summary>
        /// The suffix follows ConstantData.PressureUnit; for example 1013.2 in hPa becomes
        /// "1013.2hPa".
        /// </summary>
        private static string ToString_Pressure(Pressure press)
        {
            string valuebuff = AppResources.ToString(press, false);
            valuebuff = NumberDecimalSeparator.ReplaceToPeriod(valuebuff);
            switch (ConstantData.PressureUnit)
            {
                case PressureUnit.HechtPascal:
                default:
                    // Unknown units get the hPa suffix.
                    valuebuff += "hPa";
                    break;
                case PressureUnit.InchHg:
                    valuebuff += "inHg";
                    break;
                case PressureUnit.MillimeterHg:
                    valuebuff += "mmHg";
                    break;
            }
            return valuebuff;
        }

        public static string ToString_rVp(Angle rVp)
        {
            // An empty slope is logged as the "nothing" text, not as an empty string.
            if (rVp == Angle.DataEmpty)
            {
                return Properties.Resources.LogNothig;
            }

            // 初期値の形式が合っているか不安のため、整形処理を行うよう変更
            string valueBuf = AppResources.ToString_rVp(rVp);
            string escString = @"[,]";
            // Every comma is replaced, not only a decimal one.
            return System.Text.RegularExpressions.Regex.Replace(valueBuf, escString, ".");
        }

        /// <summary>
        /// Public and static, like ToString_rVp, so other code can produce the same log text
        /// without an instance.
        /// </summary>
        public static string ToString_rGD(Distance rGD)
        {
            // An empty ground distance is logged as the "nothing" text.
            if (rGD == Distance.DataEmpty)
            {
                return Properties.Resources.LogNothig;
            }
            // Mirrors ToString_rVp: empty gives the "nothing" text, and otherwise every comma in
            // the formatted value becomes a period.
            string valueBuf = AppResources.ToString_rGd(rGD);
            string escString = @"[,]";
            return System.Text.RegularExpressions.Regex.Replace(valueBuf, escString, ".");
        }
        #endregion
    }
}
