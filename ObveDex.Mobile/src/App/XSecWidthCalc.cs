/*
 * Computes the centre height of a cross-section measurement set, and related values, from its
 * stored child points and raw observation records. Instance methods wrap XSecWidthCalcCore
 * (CalcXSec, CalcXSecDiff) and keep the IDs it reports, and look up the centre, TP and head points
 * through XMeasureControl. Static helpers build a height from HeightInput by adding height
 * differences and subtracting instrument heights and stake lengths. They choose the formula by
 * HeightType and by whether the first child point is a non-backsight BM point. Many of these
 * helpers create a fresh XSecWidthCalc per call, so results are not shared between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class XSecWidthCalc
    {
        /// <summary>
        /// PrevPointID and FirstBSPointID are set by CalcXSec and CalcXSecDiff from the last core
        /// run. ListAllData is set only by CalcXSec, so after a CalcXSecDiff it still holds an
        /// earlier CalcXSec result or null.
        /// </summary>
        public int PrevPointID { get; private set; }
        public int FirstBSPointID { get; private set; }
        public List<XSecAllData> ListAllData { get; private set; }

        private DataCenter m_DataCenter;

        /// <summary>
        /// TPNumber value that marks the centre point: GetTPName names 0 to 29 as numbered TPs and
        /// 30 as the centre.
        /// </summary>
        private const int m_Center       = 30;
        private const int m_CenterManualData = 256;
        /// <summary>
        /// HeightType codes compared against XMeasurePnts.HeightType. Types not listed here take
        /// the default branch of GetHeightCenter_Normal.
        /// </summary>
        private const int m_WidthWidth   = 1;
        private const int m_WidthCenter  = 2;
        private const int m_BMWidth      = 3;

        public enum RightLeft
        {
            First_Right,
            First_Left ,
            Normal_Right,
            Normal_Left,
        }

        /// <summary>
        /// MsrState of a backsight: 0 when the instrument stands on the section and only angles
        /// were taken, 1 when a prism was sighted off the section (as XSecWidthData.SetMsrState
        /// stores them).
        /// </summary>
        public enum MeasuringState
        {
            AngleHV,
            Prism,
        }

        /// <summary>
        /// PointType of a benchmark sighting (XSectionBSPoint.BenchMark).
        /// </summary>
        public enum PntType
        {
            BenchMark = 32,
        }

        public XSecWidthCalc(DataCenter dataCenter)
        {
            DataCenter = dataCenter;
        }

        private DataCenter DataCenter
        {
            get
            {
                return m_DataCenter;
            }
            // The XMeasureControl is created on the first assignment only, so a later DataCenter
            // leaves the control bound to the first one.
            set
            {
                m_DataCenter = value;

                if (XMeasureControl == null)
                {
                    XMeasureControl = new XMeasureControl(value);
                }
            }
        }
        private XMeasureControl XMeasureControl { get; set; }

        public static int Center
        {
            get
            {
                return m_Center;
            }
        }

        public static int CenterManualData
        {
            get
            {
                return m_CenterManualData;
            }
        }

        public static int WidthWidth
        {
            get
            {
                return m_WidthWidth;
            }
        }

        public static int WidthCenter
        {
            get
            {
                return m_WidthCenter;
            }
        }

        public static int BMWidth
        {
            get
            {
                return m_BMWidth;
            }
        }

        public List<XMsrResult> CalcXSec(XMeasurePnts xMeasurePnts)
        {
            // Each call uses a new core, and the IDs it reports are copied so that callers such as
            // GetPrevPointData can read PrevPointID after the run.
            var calc = new XSecWidthCalcCore();
            var ret = calc.CalcXSec(DataCenter, xMeasurePnts);
            FirstBSPointID = calc.FirstBSPointID;
            PrevPointID    = calc.PrevPointID;
            ListAllData    = calc.ListAllData;
            return ret;
        }

        public XMsrResult CalcXSecDiff(XMeasurePnts xMeasurePnts)
        {
            var calc = new XSecWidthCalcCore();
            var ret = calc.CalcDiff(DataCenter, xMeasurePnts);
            FirstBSPointID = calc.FirstBSPointID;
            PrevPointID    = calc.PrevPointID;
            return ret;
        }

        public XMeasurePnt FindCenter(XMeasurePnts xMeasurePnts)
        {
            return FindCenter(XMeasureControl, xMeasurePnts);
        }

        public List<XMeasurePnt> FindTP(XMeasurePnts xMeasurePnts)
        {
            return FindTPMain(XMeasureControl, xMeasurePnts);
        }

        /// <summary>
        /// Returns the TP points of the set with the first centre entry (TPNumber equal to Center)
        /// removed, or null when there are none. FindIndex yields -1 when no centre exists, and the
        /// range check then skips the removal.
        /// </summary>
        private static List<XMeasurePnt> FindTPMain(XMeasureControl xMeasureControl, XMeasurePnts xMeasurePnts)
        {
            if (xMeasureControl != null && xMeasurePnts != null)
            {
                int pointType = (int)XMeasureControl.PointType.TP;
                var list = xMeasureControl.SearchDbByNameAndType(xMeasurePnts.XMeasurePntsID, pointType);
                if (Util.Find(list, 0) != null)
                {
                    var index = list.FindIndex(input => input.TPNumber == Center);
                    if (0 <= index && index < list.Count)
                    {
                        list.RemoveAt(index);
                    }
                    return list;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first child point under the set's ID, or null. GetHeight subtracts its
        /// StakeLen.
        /// </summary>
        public XMeasurePnt FindHead(XMeasurePnts xMeasurePnts)
        {
            var list = XMeasureControl.SearchDbByParentID(xMeasurePnts.XMeasurePntsID);
            var HeadXMeasrPoint = Util.Find(list, 0);
            if (HeadXMeasrPoint != null)
            {
                return HeadXMeasrPoint;
            }
            return null;
        }

        public Distance GetHeightCenter(XMeasurePnts xMeasurePnts)
        {
            return GetHeightCenter(DataCenter, xMeasurePnts);
        }

        /// <summary>
        /// Uses the BM formula when at least two child points exist and the first is a
        /// non-backsight BM point. Every other case, including fewer than two points, uses the
        /// normal formula.
        /// </summary>
        private static Distance GetHeightCenter(DataCenter dataCenter, XMeasurePnts xMeasurePnts)
        {
            Distance height = default(Distance);
            var list = GetXMeasurePnt(dataCenter, xMeasurePnts);
            if (list != null && 2 <= list.Count)
            {
                if (list[0].BackSight == false && list[0].PointType == (int)XMeasureControl.PointType.BM)
                {
                    height = GetHeightCenter_BM(dataCenter, xMeasurePnts, list);
                }
                else
                {
                    height = GetHeightCenter_Normal(dataCenter, xMeasurePnts);
                }
            }
            else
            {
                height = GetHeightCenter_Normal(dataCenter, xMeasurePnts);
            }
            return height;
        }

        /// <summary>
        /// Height is HeightInput plus the height difference between the raw records of the first
        /// two child points. From that, the instrument height is subtracted when the second point
        /// was taken as AngleHV, and its stake length when set. Example: 10.000 + 1.250 − 1.500 −
        /// 0.300 = 9.450. Returns DataEmpty when either point or either raw record is missing.
        /// </summary>
        private static Distance GetHeightCenter_BM(DataCenter dataCenter, XMeasurePnts xMeasurePnts, List<XMeasurePnt> list)
        {
            if (dataCenter != null && xMeasurePnts != null)
            {
                var pntBM = Util.Find(list, 0);
                var pntBS = Util.Find(list, 1);
                if(pntBM != null && pntBS != null)
                {
                    var tsRawDataBS = GetTSRawData(dataCenter, pntBM.TSRawID);
                    var tsRawDataFS = GetTSRawData(dataCenter, pntBS.TSRawID);
                    if (tsRawDataBS != null && tsRawDataFS != null)
                    {
                        var HeightBMtoBS = CalcBMtoBS_dH(tsRawDataBS, tsRawDataFS);

                        Distance height;
                        if (xMeasurePnts.HeightType == BMWidth)
                        {
                            var calc = new XSecWidthCalc(dataCenter);
                            var result = calc.CalcXSecDiff(xMeasurePnts);
                            // BMWidth also adds the CalcXSecDiff height, e.g. 10.000 + 1.250 +
                            // 0.400 = 11.650 before the subtractions.
                            height = xMeasurePnts.HeightInput + HeightBMtoBS + result.Height;
                        }
                        else
                        {
                            height = xMeasurePnts.HeightInput + HeightBMtoBS;
                        }

                        // The instrument height comes from the station of the second point's raw
                        // record.
                        if (pntBS.MsrState == (int)MeasuringState.AngleHV)
                        {
                            height -= GetHeightInstrument(dataCenter, tsRawDataFS);
                        }

                        if(pntBS.StakeLen != Distance.DataEmpty)
                        {
                            height -= pntBS.StakeLen;
                        }
                        return height;
                    }
                }
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// WidthWidth adds the CalcXSecDiff height and subtracts the head point's stake.
        /// WidthCenter subtracts only the centre TP's stake. Any other type subtracts the head
        /// point's stake from HeightInput alone. Example for WidthWidth: 20.000 + 0.150 − 0.200 =
        /// 19.950.
        /// </summary>
        private static Distance GetHeightCenter_Normal(DataCenter dataCenter, XMeasurePnts xMeasurePnts)
        {
            var height = default(Distance);
            if (xMeasurePnts.HeightType == WidthWidth)
            {
                var calc = new XSecWidthCalc(dataCenter);
                var xMsrResult = calc.CalcXSecDiff(xMeasurePnts);
                height = xMeasurePnts.HeightInput + xMsrResult.Height;
                height = GetHeight(dataCenter, xMeasurePnts, height);
            }
            else if(xMeasurePnts.HeightType == WidthCenter)
            {
                height = xMeasurePnts.HeightInput;
                height = GetHeightFW(dataCenter, xMeasurePnts, height);
            }
            else
            {
                height = xMeasurePnts.HeightInput;
                height = GetHeight(dataCenter, xMeasurePnts, height);
            }
            return height;
        }

        /// <summary>
        /// Returns DataEmpty when there is no raw record or no station matches its StationID.
        /// </summary>
        private static Distance GetHeightInstrument(DataCenter dataCenter, TSRawData tsRawDataBS)
        {
            if (dataCenter != null && tsRawDataBS != null)
            {
                var station = StationControl.SearchDB(dataCenter, tsRawDataBS.StationID);
                if(station == null)
                {
                    return Distance.DataEmpty;
                }

                return station.InstrumentHeight;
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// FindCenter can return an MP point when no centre TP exists, so the stake is subtracted
        /// only when the found point's TPNumber equals Center.
        /// </summary>
        private static Distance GetHeightFW(DataCenter dataCenter, XMeasurePnts xMeasurePnts, Distance height)
        {
            var calc = new XSecWidthCalc(dataCenter);
            var xMeasurePnt = calc.FindCenter(xMeasurePnts);
            if(xMeasurePnt != null)
            {
                if(xMeasurePnt.TPNumber == Center )
                {
                    if (xMeasurePnt.StakeLen != Distance.DataEmpty)
                    {
                        height -= xMeasurePnt.StakeLen;
                    }
                }
            }
            return height;
        }

        /// <summary>
        /// Returns null when the point has no raw ID, which makes the BM formulas fall back to
        /// DataEmpty.
        /// </summary>
        private static TSRawData GetTSRawData(DataCenter dataCenter, int? tsRawID)
        {
            if(dataCenter != null && tsRawID.HasValue)
            {
                var control = new RawDataControl(dataCenter);
                int id = tsRawID.Value;
                return control.SearchDB(id);
            }
            return null;
        }

        /// <summary>
        /// Works from the previous point of a CalcXSec run: its result height plus its stake (an
        /// empty stake counts as 0) gives Hei. Hei is then combined with the station's instrument
        /// height and the previous point's raw observation. Returns DataEmpty when there is no run
        /// result, stored point or raw record.
        /// </summary>
        public static Distance GetInstrumentZ(DataCenter dc, Station station, XMeasurePnts pnts)
        {
            var id = 0;
            var ret = GetPrevPointData(dc, pnts, out id);
            if (ret == null)
            {
                return Distance.DataEmpty;
            }
                                
            XMeasurePnt PrevPointData = XMeasureControl.SearchDBXMeasurePnt(dc, id); //前局計算ポイント情報を取得
            if (PrevPointData != null)
            {
                if (PrevPointData.TSRawID != null)
                {
                    //一つ前のポイントの観測を取得
                    DbTSRawData dbraw = DbTSRawData.SearchDB(dc.DBConnection, (int)PrevPointData.TSRawID);
                    if (dbraw != null)
                    {
                        TSRawData rawdata = RawDataControl.ConvertToDc(dc, dbraw);

                        //目標標高の算出のため観測データから偏心値を算出する。
                        Distance HT = station.GetTargetVerticalDistance(rawdata);

                        //IH
                        Distance	IH = station.InstrumentHeight;

                        //Height
                        Distance	Hei = ret.Height;

                        //Heightポール高の加算
                        Hei += ret.HeightStake == Distance.DataEmpty ? 0 : ret.HeightStake;

                        //測定高「測量高」の算出 
                        Distance HP = Distance.DataEmpty;
                        // An observation with zero slope distance and zero angles gives Hei + IH,
                        // e.g. 12.000 + 1.500 = 13.500. Otherwise the target height is added and
                        // HT + IH subtracted, e.g. 12.000 + 1.600 − (2.100 + 1.500) = 10.000.
                        if (rawdata.SlopeDistance==0 && rawdata.VerticalAngle == 0 && rawdata.HorizontalAngle == 0)
                        {
                            HP = Hei + IH;
	                    }else
	                    {
                            HP = Hei + rawdata.TargetHeight - (HT + IH);
	                    }
                        return HP;
                    }
                }
            }

            return Distance.DataEmpty;
        }

        /// <summary>
        /// Runs a full CalcXSec and returns the result row for the reported PrevPointID, or null
        /// when no row matches. When the run yields no list at all, id is 0 and the result is null.
        /// </summary>
        private static XMsrResult GetPrevPointData(DataCenter dc, XMeasurePnts pnts, out int id)
        {
            var calc = new XSecWidthCalc(dc);
            var ret  = calc.CalcXSec(pnts);
            id = 0;
            if(ret != null)
            {
                id = calc.PrevPointID;
                return ret.Find(input => input.XMeasurePntID == calc.PrevPointID);
            }
            return null;
        }

        public static Distance CalcBMtoBS_dH(TSRawData bm, TSRawData bs)
        {
            if(bm != null && bs != null)
            {
                // A station at the origin with zero instrument height makes both target
                // coordinates relative to the same point. Their vertical distance is then the
                // height difference between the two sightings, independent of any real station.
                var station = new Station();
                station.SetInstrumentCoordinate(new Coordinate(0.0, 0.0, 0.0));
                station.SetInstrumentHeight(0);
                var posBM = station.GetTargetCoordinate(bm);
                var posBS = station.GetTargetCoordinate(bs);
                return posBM.CalcVerticalDistance(posBS);
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// A given point always counts as a centre. Without one, only WidthWidth or BMWidth sets
        /// qualify, and only when they have a Width or both WidthInput and HeightBuff.
        /// </summary>
        public static bool IsExistCenter(XMeasurePnts input, XMeasurePnt pnt)
        {
            if(pnt == null)
            {
                if(input.HeightType == XSecWidthCalc.WidthWidth || input.HeightType == XSecWidthCalc.BMWidth)
                {
                    if(input.Width!= Distance.DataEmpty)
                    {
                        return true;
                    }
                    else if(input.WidthInput != Distance.DataEmpty && input.HeightBuff != Distance.DataEmpty)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// TPNumber 0 to 29 gives the TP label with a 1-based number (TPNumber 4 appends "5").
        /// Center gives the centre label, and anything else returns an empty string.
        /// </summary>
        public static string GetTPName(XMeasurePnt xMeasurePnt)
        {
            string strTP = String.Empty;
            if (0 <= xMeasurePnt.TPNumber && xMeasurePnt.TPNumber <= 29)
            {
                strTP = Resources.SurveyXSectionWidth_PointTypeTP;
                strTP += (xMeasurePnt.TPNumber + 1).ToString();
            }
            else if (xMeasurePnt.TPNumber == XSecWidthCalc.Center)
            {
                strTP = Resources.SurveyXSectionWidth_PointTypeCenter;
            }
            return strTP;
        }

        /// <summary>
        /// Runs CalcDirect on the first observation's horizontal angle, and with mode true that
        /// result decides the return value. Otherwise a second run on tsRawData decides it on its
        /// own. Returns 1 on success and -1 on failure.
        /// </summary>
        public static int CalcDirect(TSRawData tsRawDataBS, TSRawData tsRawDataFirst, TSRawData tsRawData, int msrState, bool leftSide, bool mode)
        {
            var directCalc = new CalcXSecDirect();
            directCalc.AngleHA_BS = tsRawDataBS.HorizontalAngle;
            directCalc.MsrState = msrState;

            bool process = directCalc.CalcDirect(tsRawDataFirst.HorizontalAngle, true, leftSide);
            if (mode)
            {
                if ( process == false)
                {
                    return -1; //Error
                }
                return 1; //Success
            }

            process = directCalc.CalcDirect(tsRawData.HorizontalAngle, false, leftSide);
            if ( process == false)
            {
                return -1; //Error
            }
            return 1; //Success
        }

        /// <summary>
        /// Uses the stored HeightCenter when a centre point exists. Without one, a WidthWidth or
        /// BMWidth set with a Width or WidthInput gets its height recomputed by GetHeightCenter,
        /// and every other case falls back to the stored value.
        /// </summary>
        internal static Distance GetCenterHeight(DataCenter dataCenter, XMeasureControl xMeasureControl, XMeasurePnts xMeasurePnts)
        {
            var pnt = XSecWidthCalc.FindCenter(xMeasureControl, xMeasurePnts);
            if (pnt != null)
            {
                return (Distance)xMeasurePnts.HeightCenter;
            }
            else
            {
                if (xMeasurePnts.HeightType == XSecWidthCalc.WidthWidth || xMeasurePnts.HeightType == XSecWidthCalc.BMWidth)
                {
                    if (Distance.DataEmpty != XSecWidthCalc.GetWidth(xMeasurePnts))
                    {
                        return GetHeightCenter(dataCenter, xMeasurePnts);
                    }
                    else
                    {
                        return (Distance)xMeasurePnts.HeightCenter;
                    }
                }
                else
                {
                    return (Distance)xMeasurePnts.HeightCenter;
                }
            }
        }

        /// <summary>
        /// Subtracts the head point's stake length when the head point exists and has a stake
        /// length; otherwise the height is returned unchanged.
        /// </summary>
        internal static Distance GetHeight(DataCenter dataCenter, XMeasurePnts xMeasurePnts, Distance height)
        {
            var calc = new XSecWidthCalc(dataCenter);
            var xMeasurePnt = calc.FindHead(xMeasurePnts);
            if (xMeasurePnt != null)
            {
                if (xMeasurePnt.StakeLen != Distance.DataEmpty)
                {
                    height -= xMeasurePnt.StakeLen;
                }
            }
            return height;
        }

        /// <summary>
        /// Same formula as GetHeightCenter_BM but without the CalcXSecDiff term, so it is applied
        /// the same way for every HeightType.
        /// </summary>
        internal static Distance GetHeightWidth_BM(DataCenter dataCenter, XMeasurePnts xMeasurePnts, List<XMeasurePnt> list)
        {
            if (dataCenter != null && xMeasurePnts != null)
            {
                var pntBM = Util.Find(list, 0);
                var pntBS = Util.Find(list, 1);
                if(pntBM != null && pntBS != null)
                {
                    var tsRawDataBS = GetTSRawData(dataCenter, pntBM.TSRawID);
                    var tsRawDataFS = GetTSRawData(dataCenter, pntBS.TSRawID);
                    if (tsRawDataBS != null && tsRawDataFS != null)
                    {
                        var HeightBMtoBS = CalcBMtoBS_dH(tsRawDataBS, tsRawDataFS);
                        Distance height = xMeasurePnts.HeightInput + HeightBMtoBS;

                        if (pntBS.MsrState == (int)MeasuringState.AngleHV)
                        {
                            height -= GetHeightInstrument(dataCenter, tsRawDataFS);
                        }

                        if(pntBS.StakeLen != Distance.DataEmpty)
                        {
                            height -= pntBS.StakeLen;
                        }
                        return height;
                    }
                }
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// Prefers a TP point whose TPNumber equals Center, then the first MP point, and returns
        /// null when neither exists. Both arguments are dereferenced, so they must not be null.
        /// </summary>
        internal static XMeasurePnt FindCenter(XMeasureControl xMeasureControl, XMeasurePnts xMeasurePnts)
        {
            var list = xMeasureControl.SearchDbByNameAndType(xMeasurePnts.XMeasurePntsID, (int)XMeasureControl.PointType.TP);
            var first = Util.Find(list, 0);
            if (first != null)
            {
                var pnt = list.Find(input => input.TPNumber == Center);
                if (pnt != null)
                {
                    return pnt;
                }
            }

            list = null;
            list = xMeasureControl.SearchDbByNameAndType(xMeasurePnts.XMeasurePntsID, (int)XMeasureControl.PointType.MP);
            first = Util.Find(list, 0);
            if (first != null)
            {
                return first;
            }
            return null;
        }

        /// <summary>
        /// The measured Width takes precedence over the entered WidthInput. Returns DataEmpty when
        /// neither is set or the set is null.
        /// </summary>
        internal static Distance GetWidth(XMeasurePnts xMeasurePnts)
        {
            if(xMeasurePnts != null)
            {
                if(xMeasurePnts.Width != Distance.DataEmpty)
                {
                    return xMeasurePnts.Width;
                }
                if(xMeasurePnts.WidthInput != Distance.DataEmpty)
                {
                    return xMeasurePnts.WidthInput;
                }
                return Distance.DataEmpty;
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// Returns all child points of the set, in the order SearchDbByParentID returns them.
        /// GetHeightCenter and the BM formulas read the first two.
        /// </summary>
        internal static List<XMeasurePnt> GetXMeasurePnt(DataCenter dc, XMeasurePnts input)
        {
            var control = new XMeasureControl(dc);
            return control.SearchDbByParentID(input.XMeasurePntsID);
        }
    }
}
