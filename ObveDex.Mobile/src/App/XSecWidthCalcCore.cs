/*
 * Builds a cross-section profile of width stakes from stored total-station observations and
 * returns each point's horizontal offset (Length) and height. The public CalcXSec and CalcDiff
 * both run the same recursive main pass. That pass walks measured points in list order: a BM point
 * only records its observation, a backsight point fixes the reference observation for its level,
 * and each forward point gets its Length and height relative to that backsight. Child points
 * recurse with the parent's forward result as their new base. CalcXSec then adds a manual centre,
 * sorts, shifts to the centre and names the points, while CalcDiff only sorts and returns the
 * centre entry. Both copy the shared XSecCalcDataRef state into the public properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断幅杭計算
    /// </summary>
    class XSecWidthCalcCore
    {
        /// <summary>
        /// 横断幅杭計算
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xMeasurePnts"></param>
        /// <returns></returns>
        public List<XMsrResult> CalcXSec(DataCenter dataCenter, XMeasurePnts xMeasurePnts)
        {
            // Returns null without computing when either argument is null; the properties then
            // keep their earlier values.
            if (dataCenter != null && xMeasurePnts != null)
            {
                XSecCalcDataConst xSecCalcDataConst = new XSecCalcDataConst();
                // The false flag is the difference from CalcDiff, which passes true; whatever
                // Initialize derives from it is later read as IsFindFWDLPoint by the main pass.
                xSecCalcDataConst.Initialize(dataCenter, xMeasurePnts, false);

                // Holds the mutable state shared by every level of the recursion: the result list,
                // the direction records, the BS name, the side flag, the BM flag and the highest
                // forward ID.
                XSecCalcDataRef xSecCalcDataRef = new XSecCalcDataRef();
                // An empty result that serves as the zero base for the top-level backsight; child
                // levels get a copy of their parent's forward result instead.
                XCalcResult xCalcResultBS = new XCalcResult();
                //主処理
                CalcXSec(xSecCalcDataConst, xSecCalcDataConst.ListPnt, ref xSecCalcDataRef, xCalcResultBS);

                // The post-processing must run after the main pass because it reorders and shifts
                // the list that the pass filled.
                List<XMsrResult> ret = CalcXSecEx(xSecCalcDataConst, ref xSecCalcDataRef);
                
                // ListXCalcResult is the internal list after post-processing, while ret holds the
                // same entries converted to XMsrResult.
                this.ListXCalcResult = xSecCalcDataRef.ListXCalcResult;
                this.ListAllData = xSecCalcDataRef.ListAllData;
                this.PrevPointID = xSecCalcDataRef.PrevPointID;

                // Scans the top-level input list again, independent of the calculated results.
                this.FirstBSPointID = GetFirstBacksightPointID(xSecCalcDataConst.ListPnt);
                return ret;
            }
            return null;
        }

        /// <summary>
        /// 主処理
        /// </summary>
        /// <param name="xSecCalcDataConst"></param>
        /// <param name="listPnt"></param>
        /// <param name="xSecCalcDataRef"></param>
        /// <param name="xCalcResultBS"></param>
        private static void CalcXSec(XSecCalcDataConst xSecCalcDataConst, List<XMeasurePnt> listPnt,
            ref XSecCalcDataRef xSecCalcDataRef, XCalcResult xCalcResultBS)
        {

            // A fresh XSecPrm is made on every call, so each recursion level keeps its own BS, BM
            // and FW data while sharing xSecCalcDataRef.
            if (listPnt != null && xSecCalcDataConst != null && xSecCalcDataRef != null)
            {
                // Forward points read MsrDataBS and CalcBS_LH from here, so within one list a
                // backsight is expected to come before the forward points measured from it.
                XSecPrm xSecPrm = new XSecPrm();

                foreach (XMeasurePnt xMeasurePnt in listPnt)
                {

                    switch (xMeasurePnt.PointType)
                    {
                        // BM points are only recorded, set ExistBM (which changes backsight
                        // naming) and are not recursed into.
                        case 32: //BMで計算はしない
                            SetDataBM(xSecCalcDataConst, xMeasurePnt, ref xSecPrm, ref xSecCalcDataRef);
                            break;
                        default:
                            // Every non-BM point, backsight or forward, has its children processed
                            // next, using the current CalcFW_LH as their base.
                            if (xMeasurePnt.BackSight)
                            {
                                SetDataBS(xSecCalcDataConst, xMeasurePnt, ref xSecPrm, ref xSecCalcDataRef, xCalcResultBS);
                            }
                            else
                            {
                                CalcForwardPoint(xSecCalcDataConst, xMeasurePnt, ref xSecPrm, ref xSecCalcDataRef, xCalcResultBS);
                            }
                            //子がいる場合は再帰
                            SetChildren(xSecCalcDataConst, xMeasurePnt, xSecPrm, ref xSecCalcDataRef);
                            break;
                    }

                    // Checked after SetChildren, so once a centre forward point is found at any
                    // depth, this level and every enclosing level stop too, provided the constant
                    // data requests the stop.
                    if (xSecCalcDataConst.IsFindFWDLPoint && xSecCalcDataRef.FindFWCLPoint) return;
                }
            }
        }
        /// <summary>
        /// 観測データの取得
        /// </summary>
        /// <param name="xSecCalcDataConst"></param>
        /// <param name="xMeasurePnt"></param>
        /// <returns></returns>
        private static XSecMsrData GetXSecMsrData(XSecCalcDataConst xSecCalcDataConst, XMeasurePnt xMeasurePnt, bool mode,
            ref List<CalcXSecDirect> listCalcXSecDirect)
        {
            // Reads one observation and turns it into a target coordinate, adjusting the target
            // height for stake length and, in backsight mode, for instrument height.
            XSecMsrData xSecMsrData = new XSecMsrData();

            // TSRawID.Value requires the point to carry a raw ID, and the raw record must exist in
            // the list for the station lookup below.
            xSecMsrData.TSRawData = xSecCalcDataConst.ListTSRawData.Find(input => input.RawID == xMeasurePnt.TSRawID.Value);
            Station station = xSecCalcDataConst.ListStation.Find(input => input.StationID == xSecMsrData.TSRawData.StationID);
            // An empty instrument Z is replaced by 0 so that the target coordinate can still be
            // computed; heights then come out relative to an instrument at zero.
            if (station.InstrumentCoordinate.Z == Distance.DataEmpty)
            {
                station.SetInstrumentCoordinate(new Coordinate((double)station.InstrumentCoordinate.N,
                                                               (double)station.InstrumentCoordinate.E,
                                                                0));
            }
            // The stake length is added to the target height of the found raw record itself, so
            // the record read here carries the raised height.
            if (xMeasurePnt.StakeLen != Distance.DataEmpty)
            {
                xSecMsrData.TSRawData.TargetHeight += xMeasurePnt.StakeLen;
            }

            // Only backsight reads (mode true) add a direction record holding the backsight
            // horizontal angle; forward points of the same parent later find it by ParentID in
            // GetCalcDirect.
            if (mode)
            {
                CalcXSecDirect cxd = new CalcXSecDirect();
                cxd.MsrState = xMeasurePnt.MsrState;
                cxd.AngleHA_BS = xSecMsrData.TSRawData.HorizontalAngle;
                cxd.ParentID = xMeasurePnt.ParentID;
                listCalcXSecDirect.Add(cxd);

                // With MsrState 0 the instrument height is also added to the target height before
                // the coordinate is computed.
                if (xMeasurePnt.MsrState == 0)
                {
                    xSecMsrData.TSRawData.TargetHeight += station.InstrumentHeight;
                }
            }

            // Computed after the height changes above so that the coordinate reflects them.
            xSecMsrData.Coord = station.GetTargetCoordinate(xSecMsrData.TSRawData);

            return xSecMsrData;
        }
        /// <summary>
        /// 後視点のデータ作成（BM）
        /// </summary>
        /// <param name="xSecCalcDataConst"></param>
        /// <param name="xMeasurePnt"></param>
        /// <param name="xSecPrm"></param>
        /// <param name="xSecCalcDataRef"></param>
        private static void SetDataBM(XSecCalcDataConst xSecCalcDataConst, XMeasurePnt xMeasurePnt, 
            ref XSecPrm xSecPrm, ref XSecCalcDataRef xSecCalcDataRef)
        {
            // The direction list is passed but is not changed, because mode is false.
            List<CalcXSecDirect> listCalcXSecDirect = xSecCalcDataRef.ListCalcXSecDirect; 
            xSecPrm.MsrDataBM = GetXSecMsrData(xSecCalcDataConst, xMeasurePnt, false, ref listCalcXSecDirect);
            xSecPrm.CalcBM_LH = new XCalcResult();
            // From now on, backsights in this calculation take the centre and width resource names
            // instead of raw point names.
            xSecCalcDataRef.ExistBM = true;
        }

        /// <summary>
        /// 後視点のデータ作成（後視）
        /// </summary>
        /// <param name="xSecCalcDataConst"></param>
        /// <param name="xMeasurePnt"></param>
        /// <param name="xSecPrm"></param>
        /// <param name="xSecCalcDataRef"></param>
        /// <param name="xCalcResultBS"></param>
        private static void SetDataBS(XSecCalcDataConst xSecCalcDataConst, XMeasurePnt xMeasurePnt,
            ref XSecPrm xSecPrm, ref XSecCalcDataRef xSecCalcDataRef, XCalcResult xCalcResultBS)
        {

            //親の距離を入れる
            xSecPrm.CalcBS_LH = new XCalcResult(xCalcResultBS);

            // CalcFW_LH is still null only for the first backsight at this level; seeding it with
            // the parent result means that children of the backsight start from the parent's
            // position.
            if (xSecPrm.CalcFW_LH == null)  //初期化
            {
                xSecPrm.CalcFW_LH = new XCalcResult(xCalcResultBS);
            }

            //BS
            List<CalcXSecDirect> listCalcXSecDirect = xSecCalcDataRef.ListCalcXSecDirect;
            // Mode true records this backsight's angle for the direction decision of later forward
            // points.
            xSecPrm.MsrDataBS = GetXSecMsrData(xSecCalcDataConst, xMeasurePnt, true, ref listCalcXSecDirect);
            xSecCalcDataRef.ListCalcXSecDirect = listCalcXSecDirect;

            //後視点は孫以下にはくる事はないし、ListはひとつでOK
            if (xSecCalcDataRef.ListXCalcResult == null || xSecCalcDataRef.ListXCalcResult.Count == 0)
            {
                // Only the very first backsight of the whole calculation is added as a result row,
                // because the shared list is empty only then; later backsights, including those in
                // child levels, change only the base values.
                xSecPrm.CalcBS_LH.HeightStake = xMeasurePnt.StakeLen;
                xSecPrm.CalcBS_LH.PointType = xMeasurePnt.PointType;
                xSecPrm.CalcBS_LH.TPNumber = xMeasurePnt.TPNumber;
                xSecPrm.CalcBS_LH.XMeasurePntID = xMeasurePnt.XMeasurePntID;
                // Naming order: a preceding BM gives centre or width names (PointType 1 meaning
                // centre); otherwise the width-based height types give the width name and keep the
                // raw name in BSName; otherwise the raw name is used.
                if (xSecCalcDataRef.ExistBM)
                {
                    if (xMeasurePnt.PointType == 1)
                    {
                        xSecPrm.CalcBS_LH.PointName = Properties.Resources.SurveyXSectionWidth_PointTypeCenter;
                    }
                    else
                    {
                        xSecPrm.CalcBS_LH.PointName = Properties.Resources.SurveyXSectionWidth_PointTypeWidth;
                    }
                }
                else if (xSecCalcDataConst.XMeasurePnts.HeightType == XSecWidthCalc.WidthCenter
                    || xSecCalcDataConst.XMeasurePnts.HeightType == XSecWidthCalc.BMWidth)
                {
                    xSecPrm.CalcBS_LH.PointName = Properties.Resources.SurveyXSectionWidth_PointTypeWidth;
                    // BSName is later given to the forward point whose TPNumber is Center, in
                    // CalcForwardPoint.
                    xSecCalcDataRef.BSName = xSecPrm.MsrDataBS.TSRawData.PointName;
                }
                else
                {
                    xSecPrm.CalcBS_LH.PointName = xSecPrm.MsrDataBS.TSRawData.PointName;
                }

                // The backsight row keeps the base Length and Height copied from xCalcResultBS,
                // which are zero at the top level.
                xSecCalcDataRef.ListXCalcResult.Add(xSecPrm.CalcBS_LH);
            }
        }
        /// <summary>
        /// 先視点から計算（BS発視点の場合は計算しない）
        /// </summary>
        /// <param name="xSecCalcDataConst"></param>
        /// <param name="xMeasurePnt"></param>
        /// <param name="xSecPrm"></param>
        /// <param name="xSecCalcDataRef"></param>
        /// <param name="xCalcResultBS"></param>
        private static void CalcForwardPoint(XSecCalcDataConst xSecCalcDataConst, XMeasurePnt xMeasurePnt,
            ref XSecPrm xSecPrm, ref XSecCalcDataRef xSecCalcDataRef, XMsrResult xMsrResultBS)
        {
            //BS観測点からの計測値
            xSecPrm.CalcFW_LH = CalcLHFromBS(xSecCalcDataConst, xMeasurePnt, xSecPrm, ref xSecCalcDataRef);

            // Finding the centre sets FindFWCLPoint, which can end the main loop early, and gives
            // the centre the remembered backsight name.
            if (xMeasurePnt.TPNumber == XSecWidthCalc.Center)
            {
                xSecCalcDataRef.FindFWCLPoint = true;
                xSecPrm.CalcFW_LH.PointName = xSecCalcDataRef.BSName;
            }
            else if (xMeasurePnt.TPNumber != -1)
            {
                // A TPNumber other than -1 and Center gets its name from XSecWidthCalc.GetTPName;
                // -1 marks an ordinary point, which only gets a PointNameNum of 1, and its final
                // name is set in SetPointName.
                xSecPrm.CalcFW_LH.PointName = XSecWidthCalc.GetTPName(xMeasurePnt);
            }
            else
            {
                xSecPrm.CalcFW_LH.PointNameNum = 1;
            }

            //測点追加
            List<XCalcResult> listXCalcResult = xSecCalcDataRef.ListXCalcResult;
            // The forward row goes in before its tape offsets so that the tape rows follow their
            // parent in input order.
            listXCalcResult.Add(xSecPrm.CalcFW_LH);

            //テープオフセットからの追加
            // LH計算(テープオフセットより)
            CalcLHFromTape(xSecCalcDataConst.XMeasureControl, xMeasurePnt, xSecPrm, ref listXCalcResult);

            // The list was changed in place, so this assignment only keeps the reference
            // consistent.
            xSecCalcDataRef.ListXCalcResult = listXCalcResult;
        }

        /// <summary>
        /// 座標計算（BSの観測情報から）
        /// </summary>
        /// <param name="xMeasurePnts"></param>
        /// <param name="xMeasurePnt"></param>
        /// <returns></returns>
        private static XCalcResult CalcLHFromBS(XSecCalcDataConst xSecCalcDataConst, XMeasurePnt xMeasurePnt,
            XSecPrm xSecPrm, ref XSecCalcDataRef xSecCalcDataRef)
        {
            // These come from the last backsight at this level; the forward point is measured
            // against that observation.
            XSecMsrData xMsrDataBS = xSecPrm.MsrDataBS;
            XCalcResult calcBS_LH = xSecPrm.CalcBS_LH;

            List<CalcXSecDirect> listCalcXSecDirect = xSecCalcDataRef.ListCalcXSecDirect;
            XSecMsrData xMsrDataFW = GetXSecMsrData(xSecCalcDataConst, xMeasurePnt, false, ref listCalcXSecDirect);
            xSecCalcDataRef.ListCalcXSecDirect = listCalcXSecDirect;

            //FW垂直距離
            //TPN(TBは水張を点名か知りための点としています)のセンターは計算出来ずに設定された水張を代入
            XCalcResult calcFW_LH = new XCalcResult();

            // A centre point takes the entered height (HeightBuff) when one is set, instead of its
            // measured height.
            if (xMeasurePnt.TPNumber == XSecWidthCalc.Center
                && xSecCalcDataConst.XMeasurePnts.HeightBuff != Distance.DataEmpty)
            {
                calcFW_LH.Height = xSecCalcDataConst.XMeasurePnts.HeightBuff;
            }
            else
            {
                // Height is carried along as backsight base height plus the vertical difference
                // from the backsight target to this target.
                calcFW_LH.Height = calcBS_LH.Height + xMsrDataBS.Coord.CalcVerticalDistance(xMsrDataFW.Coord);  //VMD
            }
            calcFW_LH.PointType = xMeasurePnt.PointType;
            calcFW_LH.TPNumber = xMeasurePnt.TPNumber;
            calcFW_LH.HeightStake = xMeasurePnt.StakeLen;
            calcFW_LH.XMeasurePntID = xMeasurePnt.XMeasurePntID;
            calcFW_LH.ParentID = xMeasurePnt.ParentID;
            calcFW_LH.NoSortFlag = xMeasurePnt.NoSortFlag;

            // PrevPointID keeps the highest forward point ID seen, which later marks the most
            // recent point with bit 2.
            if (xSecCalcDataRef.PrevPointID < xMeasurePnt.XMeasurePntID)
            {
                xSecCalcDataRef.PrevPointID = xMeasurePnt.XMeasurePntID;
            }

            // LeftSide holds an int that is cast to the enum; the First values also set the shared
            // side flag, while the Normal values and any other value leave it unchanged and pass
            // blCount false.
            bool blCount = false;
            XSecWidthCalc.RightLeft rightLeft = XSecWidthCalc.RightLeft.First_Right;
            rightLeft = (XSecWidthCalc.RightLeft)xMeasurePnt.LeftSide;
            switch (rightLeft)
            {
                case XSecWidthCalc.RightLeft.First_Right:
                    xSecCalcDataRef.LeftSide = false;
                    blCount = true;
                    break;
                case XSecWidthCalc.RightLeft.First_Left:
                    xSecCalcDataRef.LeftSide = true;
                    blCount = true;
                    break;
                case XSecWidthCalc.RightLeft.Normal_Right:
                case XSecWidthCalc.RightLeft.Normal_Left:
                    blCount = false;
                    break;
            }

            // mode gives the side sign: 0 when no direction record matches this point's ParentID,
            // so Length stays equal to the base. For example, a base Length of 2.0 with a
            // horizontal distance of 3.5 becomes 5.5 for mode 1 and -1.5 for mode -1.
            int mode = 0;
            CalcXSecDirect cxd = GetCalcDirect(xMeasurePnt, listCalcXSecDirect);
            if (cxd != null)
            {
                // The recorded backsight angle, the forward angle, the first-point flag and the
                // current side decide whether the horizontal distance is added or subtracted.
                mode = cxd.CalcDirect(xMsrDataFW.TSRawData.HorizontalAngle, blCount, xSecCalcDataRef.LeftSide) ? 1 : -1;
            }

            //LengthはHD
            calcFW_LH.Length = calcBS_LH.Length + mode * xMsrDataBS.Coord.CalcHorizontalDistance(xMsrDataFW.Coord);    //HD
            return calcFW_LH;
        }
        /// <summary>
        /// 子供がいた場合、再帰
        /// </summary>
        private static void SetChildren(XSecCalcDataConst xSecCalcDataConst, XMeasurePnt xMeasurePnt,
            XSecPrm xSecPrm, ref XSecCalcDataRef xSecCalcDataRef)
        {
            //再帰処理
            List<XMeasurePnt> children = xSecCalcDataConst.XMeasureControl.GetChildrenFromDB(xMeasurePnt);
            // The children are read from the database for each point. A copy of this point's
            // forward result becomes their zero base, and a copy is used so that the children do
            // not change the parent's entry.
            if (children != null && children.Count != 0)
            {
                XCalcResult calcBS = new XCalcResult(xSecPrm.CalcFW_LH);
                CalcXSec(xSecCalcDataConst, children, ref xSecCalcDataRef, calcBS);
            }
        }

        /// <summary>
        /// 座標計算(テープオフセットより)
        /// </summary>
        /// <param name="xMeasureControl"></param>
        /// <param name="tapeOffsets"></param>
        /// <param name="calcXpMsrDatas"></param>
        private static void CalcLHFromTape(XMeasureControl xMeasureControl, XMeasurePnt xMeasurePnt,
            XSecPrm xSecPrm, ref List<XCalcResult> listXCalcResult)
        {
            if (xMeasureControl != null && xSecPrm != null && xMeasurePnt != null)
            {
                List<XMeasureTapeOffset> listTapeOffsets
                                = xMeasureControl.GetXMeasureTapeOffsetListFromDB(xMeasurePnt.XMeasurePntID);
                if (Util.Find(listTapeOffsets, 0) != null)
                {

                    // The offsets form a chain: each one is relative to the previous tape point,
                    // not to the forward point.
                    Distance Height = xSecPrm.CalcFW_LH.Height;
                    Distance Length = xSecPrm.CalcFW_LH.Length;

                    // Example: forward H 10.0, L 5.0 with offsets (H -0.5, W 1.0) then (H 0.2, W
                    // 2.0) gives (9.5, 6.0) then (9.7, 8.0).
                    foreach (var tapeOffset in listTapeOffsets)
                    {
                        XCalcResult calcTape = new XCalcResult();

                        calcTape.Height = tapeOffset.OffsetH + Height;
                        calcTape.Length = tapeOffset.OffsetW + Length;
                        // NoSortFlag together with PointType 0x40 (64) keeps tape rows out of the
                        // Length sort; Sort puts them back beside their parent.
                        calcTape.NoSortFlag = true;
                        calcTape.PointType = 0x40;
                        // ParentID links the row to its measured point, which Sort uses to find
                        // where to insert it; the row's own ID is the tape offset ID.
                        calcTape.ParentID = tapeOffset.XMeasurePntID;
                        calcTape.XMeasurePntID = tapeOffset.XSTapeOffsetID;
                        listXCalcResult.Add(calcTape);

                        Height = calcTape.Height;
                        Length = calcTape.Length;
                    }
                }
            }
        }

        /// <summary>
        /// スタート方向を取得
        /// </summary>
        /// <param name="xMeasurePnt"></param>
        /// <param name="listCalcXSecDirect"></param>
        /// <returns></returns>
        private static CalcXSecDirect GetCalcDirect(XMeasurePnt xMeasurePnt,
            List<CalcXSecDirect> listCalcXSecDirect)
        {
            // Returns the first direction record with the same ParentID, meaning the backsight
            // recorded at the same level; a null ParentID matches a record with a null ParentID.
            if (xMeasurePnt != null && listCalcXSecDirect != null)
            {
                return listCalcXSecDirect.Find(
                    input => input.ParentID == xMeasurePnt.ParentID);
            }
            return null;
        }

        #region CalcXSec補助

        /// <summary>
        /// 後計算
        /// </summary>
        /// <param name="xSecCalcDataConst"></param>
        /// <param name="xSecCalcDataRef"></param>
        /// <returns></returns>
        private static List<XMsrResult> CalcXSecEx(XSecCalcDataConst xSecCalcDataConst, ref XSecCalcDataRef xSecCalcDataRef)
        {
            // Post-processing order matters: the manual centre is added before sorting, sorting
            // comes before the shift so that inserted points also shift, and names are assigned
            // last.
            DataCenter dataCenter = xSecCalcDataConst.DataCenter;
            XMeasureControl xMeasureControl = xSecCalcDataConst.XMeasureControl;
            XMeasurePnts xMeasurePnts = xSecCalcDataConst.XMeasurePnts;
            List<XCalcResult> listXCalcResult = xSecCalcDataRef.ListXCalcResult;

            // ret is created only when there is at least one result, so an empty list also yields
            // null.
            List<XMsrResult> ret = null;

            if (xMeasureControl != null && xMeasurePnts != null
                && listXCalcResult != null)
            {
                //水位取得
                Distance heightSea = XSecWidthCalc.GetCenterHeight(dataCenter, xMeasureControl, xMeasurePnts);

                // 中心手入力点登録
                CreateCenterManualData(xMeasurePnts, ref listXCalcResult);

                //ソート
                Sort(ref listXCalcResult);

                // 画面登録点幅シフト
                ShiftCenter(dataCenter, xMeasureControl, xMeasurePnts, heightSea, ref listXCalcResult);

                // 直前点表示設定
                SetPointType_PrevData(xSecCalcDataRef.PrevPointID, ref listXCalcResult);

                // 横断幅杭のうち編集可能データを取得
                XSecWidthEditParts xSecWidthEditParts = new XSecWidthEditParts(dataCenter);
                // ListAllData is stored for callers and is also the source of the point names
                // below.
                xSecCalcDataRef.ListAllData = xSecWidthEditParts.ReadAllData(xMeasurePnts);

                // 点名は後処理
                SetPointName(dataCenter, xSecCalcDataRef.ListAllData, ref listXCalcResult);

                // Each XCalcResult is assigned to an XMsrResult variable and collected into a new
                // list; the internal list stays in ListXCalcResult.
                foreach (XCalcResult calcResult in listXCalcResult)
                {
                    if (ret == null) ret = new List<XMsrResult>();
                    XMsrResult xMsrResult = calcResult;
                    ret.Add(xMsrResult);
                }
            }
            return ret;
        }

        /// <summary>
        /// 中心手入力点の追加
        /// </summary>
        /// <param name="xMeasurePnts"></param>
        /// <param name="listXCalcResult"></param>
        private static void CreateCenterManualData(XMeasurePnts xMeasurePnts, ref List<XCalcResult> listXCalcResult)
        {
            // The manual centre is added only when both the height and the width are entered.
            if (xMeasurePnts.HeightBuff != Distance.DataEmpty
                && xMeasurePnts.WidthInput != Distance.DataEmpty)
            {
                XCalcResult center = new XCalcResult();
                center.Height = xMeasurePnts.HeightBuff;
                // Length is -WidthInput so that when ShiftCenter subtracts diffWidth =
                // -WidthInput, this point lands at Length 0.
                center.Length = -1 * xMeasurePnts.WidthInput;
                center.TPNumber = XSecWidthCalc.Center;
                center.PointType = 1;
                // The CenterManualData bit lets IsManualCenter exclude this point from the height
                // adjustment in ShiftCenter.
                center.PointType += XSecWidthCalc.CenterManualData;

                listXCalcResult.Add(center);
            }
        }

        /// <summary>
        /// ソート
        /// </summary>
        /// <param name="listXCalcResult"></param>
        private static void Sort(ref List<XCalcResult> listXCalcResult)
        {
            // The sort takes the NoSortFlag rows out, sorts the rest by Length, then puts back
            // chained points and then pole groups next to their parents.
            List<XCalcResult> listContinue = null;

            //連続補正点の取得
            listContinue = GetListContinue(listXCalcResult);

            //ベクトル設定
            SetVector(ref listXCalcResult);

            //一次ソート
            RemoveListContinue(ref listXCalcResult);
            // SetVector runs before the removal so that the removed rows also carry their side,
            // which decides whether they go after or before their parent.
            SortList(ref listXCalcResult);

            //連続ソート
            List<List<XCalcResult>> listlistPole = null;
            // Pole rows (bit 64) move out of listContinue into groups by parent, so that
            // InsertListContinue handles only the other chained rows.
            DivideContinue(ref listContinue, ref listlistPole);
            InsertListContinue(ref listContinue, ref listXCalcResult);
            // Poles are inserted last, after the other chained rows are already in place, and each
            // group is placed next to its own parent.
            InsertListContinuePole(listlistPole, ref listXCalcResult);

            // Entries left in listContinue had no parent present in the sorted list and are
            // dropped here.
            listContinue.Clear();
        }

        /// <summary>
        /// 連続補正点のみのリスト
        /// </summary>
        /// <param name="listXCalcResult"></param>
        /// <returns></returns>
        private static List<XCalcResult> GetListContinue(List<XCalcResult> listXCalcResult)
        {
            // Collects the NoSortFlag rows that must be placed relative to a parent instead of
            // sorted by Length.
            List<XCalcResult> listContinue = new List<XCalcResult>();

            foreach (XCalcResult xCalcResult in listXCalcResult)
            {
                // Tape or pole rows and rows that already have a positive ParentID are kept as
                // they are; other unsorted rows get a parent assigned here.
                if (xCalcResult.NoSortFlag)
                {
                    if ((xCalcResult.PointType & 64) == 64)
                    {
                        listContinue.Add(xCalcResult);
                    }
                    else if (xCalcResult.ParentID > 0)
                    {
                        // This case covers rows whose ParentID is null or not positive.
                        listContinue.Add(xCalcResult);
                    }
                    else
                    {
                        int keyID = xCalcResult.XMeasurePntID;
                        List<XCalcResult> selectedXCalcResult = listXCalcResult.FindAll(
                            input => FilterNoSort(input, keyID));
                        if (selectedXCalcResult != null && selectedXCalcResult.Count > 0)
                        {
                            // Descending by ID, so index 0 is the nearest earlier point. FindAll
                            // never returns null, so if no earlier point exists the list is empty
                            // and no parent is assigned.
                            selectedXCalcResult.Sort((a, b) => (b.XMeasurePntID - a.XMeasurePntID));
                            xCalcResult.ParentID = selectedXCalcResult[0].XMeasurePntID;
                            listContinue.Add(xCalcResult);
                        }
                    }
                }
            }
            return listContinue;
        }

        /// <summary>
        /// 取得条件
        /// </summary>
        /// <param name="input"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static bool FilterNoSort(XCalcResult input, int id)
        {
            // A row counts as an earlier candidate parent when it has a positive ID, is not a
            // bit-64 row, and has a lower ID than the row being placed.
            if (input.XMeasurePntID > 0
                && (input.PointType & 64) != 64
                && input.XMeasurePntID < id)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 連続補正点の除去
        /// </summary>
        /// <param name="listXCalcResult"></param>
        private static void RemoveListContinue(ref List<XCalcResult> listXCalcResult)
        {
            if (listXCalcResult != null)
            {
                int nCount = listXCalcResult.Count;
                for (int i = 0; i < nCount; i++)
                {
                    // The loop walks the indices backwards so that removing an item does not shift
                    // the indices still to be visited.
                    int nIndex = nCount - 1 - i;
                    if (listXCalcResult[nIndex].NoSortFlag)
                    {
                        listXCalcResult.RemoveAt(nIndex);
                    }
                }
            }
        }

        /// <summary>
        /// ベクトル設定
        /// </summary>
        /// <param name="listXCalcResult"></param>
        private static void SetVector(ref List<XCalcResult> listXCalcResult)
        {
            foreach (XCalcResult xCalcResult in listXCalcResult)
            {
                // true marks the right side (Length >= 0); for example Length -0.01 is the left
                // side and Length 0 is the right side.
                xCalcResult.Vector = (double)xCalcResult.Length >= 0;
            }
        }

        /// <summary>
        /// ソート
        /// </summary>
        /// <param name="listXCalcResult"></param>
        private static void SortList(ref List<XCalcResult> listXCalcResult)
        {
            if (listXCalcResult != null)
            {
                // Ascending by Length; the difference is scaled by 1000 before it is converted to
                // int as the comparison result.
                listXCalcResult.Sort((x, y) => (int)((x.Length * 1000) - (y.Length * 1000)));
            }
        }

        /// <summary>
        /// 連続補正点の挿入
        /// </summary>
        /// <param name="listContinue"></param>
        /// <param name="listXCalcResult"></param>
        private static void InsertListContinue(ref List<XCalcResult> listContinue, ref List<XCalcResult> listXCalcResult)
        {
            // 親点名取得
            for (int j = 0; j < listContinue.Count; j++)
            {
                // Rows whose parent is not found are left in listContinue for a later pass or,
                // failing that, dropped.
                XCalcResult xCalcResultContinue = listContinue[j];
                //繰り返し
                for (int i = 0; i < listXCalcResult.Count; i++)
                {
                    XCalcResult xCalcResult = listXCalcResult[i];
                    // The parent is matched by ID while excluding rows whose PointType is exactly
                    // 64, because tape rows reuse IDs from a different numbering.
                    if (xCalcResult.PointType != 64
                        && xCalcResult.XMeasurePntID == xCalcResultContinue.ParentID)
                    {
                        //親連続点リストを作成
                        List<XCalcResult> contListRight = null;
                        // All continue rows of the same parent are split by side, so one parent
                        // gets all of its chained rows inserted at once.
                        List<XCalcResult> contListLeft = null;
                        GetContList(listContinue, xCalcResultContinue.ParentID
                                 , ref contListRight, ref contListLeft);

                        //連続点挿入
                        if (contListRight != null)
                        {
                            // Right-side rows go directly after the parent in their collected
                            // order.
                            listXCalcResult.InsertRange(i + 1, contListRight);
                            RemoveRange(contListRight, ref listContinue);
                        }
                        if (contListLeft != null)
                        {
                            contListLeft.Reverse();
                            // Left-side rows are reversed and placed before the parent, so the one
                            // nearest the parent ends up adjacent to it.
                            listXCalcResult.InsertRange(i, contListLeft);
                            RemoveRange(contListLeft, ref listContinue);
                        }

                        //再帰処理
                        InsertListContinue(ref listContinue, ref listXCalcResult);
                        // After an insertion, both lists have changed, so the search restarts
                        // recursively and this inner loop stops.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 親連続点リストを作成
        /// </summary>
        /// <param name="listContinue"></param>
        /// <param name="parentID"></param>
        /// <param name="contListRight"></param>
        /// <param name="contListLeft"></param>
        /// <returns></returns>
        private static bool GetContList(List<XCalcResult> listContinue, int? parentID
                               , ref List<XCalcResult> contListRight, ref List<XCalcResult> contListLeft)
        {
            // FindAll returns an empty list, not null, when nothing matches, so true is returned
            // even when both side lists stay null.
            List<XCalcResult> list = listContinue.FindAll(
                input => input.ParentID == parentID);

            if (list != null)
            {
                foreach (XCalcResult input in list)
                {
                    if (input.Vector)
                    {
                        if (contListRight == null) contListRight = new List<XCalcResult>();
                        contListRight.Add(input);
                    }
                    else
                    {
                        if (contListLeft == null) contListLeft = new List<XCalcResult>();
                        contListLeft.Add(input);
                    }
                }
                // Callers only test the out lists for null, not this return value.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 標識をList<List<XCalcResult>>に分割
        /// </summary>
        /// <param name="listContinue"></param>
        /// <param name="listlistPole"></param>
        /// <returns></returns>
        private static bool DivideContinue(ref List<XCalcResult> listContinue, ref List<List<XCalcResult>> listlistPole)
        {
            if (listContinue != null)
            {
                //標識を取得
                List<XCalcResult> listContPole = listContinue.FindAll(
                    input => (input.PointType & 64) == 64);
                // The pole rows are removed from listContinue by ID and PointType before grouping.
                if (listContPole != null && RemoveRange(listContPole, ref listContinue))
                {
                    listlistPole = GetPoleListList(listContPole);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 標識を分割
        /// </summary>
        /// <param name="listContPole"></param>
        /// <returns></returns>
        private static List<List<XCalcResult>> GetPoleListList(List<XCalcResult> listContPole)
        {
            if (listContPole != null)
            {
                // 0 serves as "no group started yet".
                int firstParentID = 0;

                List<XCalcResult> listContPoleOrg = new List<XCalcResult>();
                List<List<XCalcResult>> listlistPole = new List<List<XCalcResult>>();
                foreach (XCalcResult input in listContPole)
                {
                    // Groups are built from consecutive rows with the same ParentID; a parent that
                    // appears again after another parent starts a new group, so parents 5, 5, 7, 5
                    // give [5, 5], [7], [5].
                    if (firstParentID != 0)
                    {
                        if (firstParentID == input.ParentID.Value)
                        {
                            listContPoleOrg.Add(input);
                        }
                        else
                        {
                            // When the parent changes, the finished group is stored and a new
                            // group starts with the current row.
                            listlistPole.Add(listContPoleOrg);

                            firstParentID = input.ParentID.Value;
                            listContPoleOrg = new List<XCalcResult>();
                            listContPoleOrg.Add(input);
                        }
                    }
                    else
                    {
                        firstParentID = input.ParentID.Value;
                        listContPoleOrg.Add(input);
                    }
                }
                // The last open group is added only if it has a first element, so an empty input
                // gives no empty group.
                if(Util.Find(listContPoleOrg, 0) != null)
                {
                    listlistPole.Add(listContPoleOrg);
                }
                return listlistPole;
            }
            return null;
        }

        /// <summary>
        /// 標識の挿入
        /// </summary>
        /// <param name="listlistPole"></param>
        /// <param name="listContinueRight"></param>
        /// <returns></returns>
        private static void InsertListContinuePole(List<List<XCalcResult>> listlistContPole, ref List<XCalcResult> listXCalcResult)
        {
            if (listlistContPole != null && listXCalcResult != null)
            {
                // Groups are inserted in the order they were built, each beside its own parent.
                foreach (List<XCalcResult> listContPole in listlistContPole)
                {
                    InsertPoleList(listContPole, ref listXCalcResult);
                }
            }
        }

        /// <summary>
        /// 標識点はひとつの親に複数からぶら下がるので重ならないように挿入
        /// </summary>
        /// <param name="listContPole"></param>
        /// <param name="listXCalcResult"></param>
        /// <returns></returns>
        private static bool InsertPoleList(List<XCalcResult> listContPole, ref List<XCalcResult> listXCalcResult)
        {
            if (listContPole != null && listXCalcResult != null)
            {
                XCalcResult xCalcResult = Util.Find(listContPole, 0);
                // The first row of the group decides both the parent and the side for the whole
                // group.
                if (xCalcResult != null)
                {
                    //親点の番号を取得
                    int nIndex = listXCalcResult.FindIndex(
                        input => input.XMeasurePntID == xCalcResult.ParentID
                                    && input.PointType != 64);
                    //挿入
                    if (xCalcResult.Vector)
                    {
                        // Right-side poles go directly after the parent row.
                        listXCalcResult.InsertRange(nIndex + 1, listContPole);
                    }
                    else
                    {
                        // Left-side poles are reversed and inserted at the parent's index, which
                        // places them just before it with the nearest pole adjacent.
                        listContPole.Reverse();
                        listXCalcResult.InsertRange(nIndex, listContPole);
                    }

                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// List<XCalcResult>を除去
        /// </summary>
        /// <param name="contList"></param>
        /// <param name="listContinue"></param>
        /// <returns></returns>
        private static bool RemoveRange(List<XCalcResult> contList, ref List<XCalcResult> listContinue)
        {
            if (contList != null && listContinue != null)
            {
                foreach (XCalcResult xCalcResult in contList)
                {
                    // Rows are matched by both ID and PointType, because a tape row can share an
                    // ID number with a measured point; only the first match is removed.
                    int index = listContinue.FindIndex(input => input.XMeasurePntID == xCalcResult.XMeasurePntID
                                                             && input.PointType == xCalcResult.PointType);
                    if (0 <= index && index < listContinue.Count)
                    {
                        listContinue.RemoveAt(index);
                    }
                }
                // true means that the arguments were present, not that anything was removed.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 中心合わせのシフト
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xMeasureControl"></param>
        /// <param name="xMeasurePnts"></param>
        /// <param name="heightSea"></param>
        /// <param name="listXCalcResult"></param>
        /// <returns></returns>
        private static void ShiftCenter(DataCenter dataCenter, XMeasureControl xMeasureControl,
                                        XMeasurePnts xMeasurePnts, Distance heightSea,
                                        ref List<XCalcResult> listXCalcResult)
        {

            //水張は、中心の高さを引いて差分を参照点の高さを足す
            Distance diffHeight = new Distance(0.0);
            // Shifts every row so that the centre sits at the reference width and height:
            // diffWidth is subtracted from each Length, and heights are either re-based on the
            // centre or offset by an adjustment.
            Distance diffWidth = new Distance(0.0);
            bool found = false;

            //中心データを取得して、見つかれば設定
            XMeasurePnt xMsrPntCenter = XSecWidthCalc.FindCenter(xMeasureControl, xMeasurePnts);

            // When a centre point exists, its Length and Height are taken from the first matching
            // row that is not exactly PointType 64.
            if (xMsrPntCenter != null)
            {
                //片側のみの場合
                foreach (XCalcResult xCalcResult in listXCalcResult)
                {
                    // Rows of type 64 are skipped because their IDs come from tape offsets and
                    // could match the centre's ID.
                    if (xCalcResult.PointType != 64)
                    {
                        if (xCalcResult.XMeasurePntID == xMsrPntCenter.XMeasurePntID)
                        {
                            diffWidth = xCalcResult.Length;
                            diffHeight = xCalcResult.Height;
                            found = true;
                            break;
                        }
                    }
                } 
            }

            else if (xMeasurePnts.HeightType == XSecWidthCalc.WidthWidth
                    || xMeasurePnts.HeightType == XSecWidthCalc.BMWidth)
                {
                    // This branch runs only when no centre point exists; the stored width is then
                    // negated so that the subtraction below moves each row by +width.
                    if (Distance.DataEmpty != XSecWidthCalc.GetWidth(xMeasurePnts)) 
                    {
                        diffWidth = -1 * XSecWidthCalc.GetWidth(xMeasurePnts);
                    }
                }

            // If a centre is known but has no row in the list, found stays false, and the else
            // branch runs with diffWidth 0.
            if (found)
            {
                if (xMeasurePnts.WidthInput != Distance.DataEmpty)
                {
                    // An entered width replaces the measured centre offset. For example, with
                    // WidthInput 1.5 a row at Length 5.0 moves to 6.5, and the manual centre at
                    // -1.5 moves to 0.
                    diffWidth = -1 * xMeasurePnts.WidthInput;
                }

                foreach (XCalcResult result in listXCalcResult)
                {
                    // Heights are re-based to the centre and then raised by the water level when
                    // set. For example, centre height 12.0 and heightSea 50.0 turn a row at 12.4
                    // into 50.4.
                    result.Height -= diffHeight;
                    if (heightSea != Distance.DataEmpty)
                    {
                        result.Height += heightSea;
                    }
                    result.Length -= diffWidth;
                }
            }
            else
            {
                //幅杭手入力の水張差込
                Distance adjustHeight = new Distance(0.0);

                // Without a centre row, the height adjustment depends on HeightType: entered
                // height for WidthWidth, BM-based height for BMWidth, and 0 for any other type.
                if (xMeasurePnts.HeightType == XSecWidthCalc.WidthWidth)
                {
                    adjustHeight = XSecWidthCalc.GetHeight(dataCenter, xMeasurePnts, xMeasurePnts.HeightInput);
                }
                else if (xMeasurePnts.HeightType == XSecWidthCalc.BMWidth)
                {
                    List<XMeasurePnt> xMeasurePntList = XSecWidthCalc.GetXMeasurePnt(dataCenter, xMeasurePnts);
                    adjustHeight = XSecWidthCalc.GetHeightWidth_BM(dataCenter, xMeasurePnts, xMeasurePntList);
                }
                else
                {
                    adjustHeight = new Distance(0.0);
                }

                //標識の再帰手前までに、高さを調整しない。
                //前の標識と矛盾する可能性がある。
                foreach (XCalcResult xCalcResult in listXCalcResult)
                {
                    // Every row is shifted in width, but the manual centre keeps its entered
                    // height because it already holds an absolute value.
                    xCalcResult.Length -= diffWidth;
                    if (!IsManualCenter(xCalcResult))
                    {
                        xCalcResult.Height += adjustHeight;
                    }
                }
            }
        }
        
        /// <summary>
        /// 手入力判定
        /// </summary>
        /// <param name="xMsrResult"></param>
        /// <returns></returns>
        private static bool IsManualCenter(XMsrResult xMsrResult)
        {
            // Both conditions are needed: the Center TP number and the CenterManualData bit set by
            // CreateCenterManualData.
            if (xMsrResult.TPNumber == XSecWidthCalc.Center
                && (xMsrResult.PointType & XSecWidthCalc.CenterManualData) == XSecWidthCalc.CenterManualData)
            {
                return true;
            }
                return false;
        }

        /// <summary>
        /// 直前点表示の設定
        /// </summary>
        /// <param name="pointID"></param>
        /// <param name="listXCalcResult"></param>
        private static void SetPointType_PrevData(int prevPointID, ref List<XCalcResult> listXCalcResult)
        {
            if (listXCalcResult != null)
            {
                foreach (XCalcResult xCalcResult in listXCalcResult)
                {
                    // Only the first row with the highest forward ID gets the bit-2 "previous
                    // point" mark; a tape row whose offset ID happens to match could take that
                    // mark instead.
                    if (xCalcResult.XMeasurePntID == prevPointID)
                    {
                        // The bit is ORed so that any other type bits stay set.
                        xCalcResult.PointType |= 2;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 点名のストリングの設定
        /// </summary>
        /// <param name="listAllData"></param>
        /// <param name="listXCalcResult"></param>
        private static void SetPointName(DataCenter dataCenter, List<XSecAllData> listAllData, ref List<XCalcResult> listXCalcResult)
        {
            // Names come from the editable data read in CalcXSecEx, so SetPointName must run after
            // ListAllData is loaded.
            XSecWidthEditData data = new XSecWidthEditData(dataCenter);
            data.Initialize(listAllData);
            for (int i = 0; i < listXCalcResult.Count; i++)
            {
                XCalcResult xCalcResult = listXCalcResult[i];
                // Only rows whose type is exactly 64 are named as poles; a 64 row carrying other
                // bits is named as a forward point.
                if (xCalcResult.PointType == 64)
                {
                    xCalcResult.PointName = data.ToStringPole(xCalcResult.XMeasurePntID);
                }
                else
                {
                    xCalcResult.PointName = data.ToStringFW(xCalcResult.XMeasurePntID);
                }
            }

        }
        #endregion

        #region ...Diff補助

        /// <summary>
        /// Returns the ID of the last top-level backsight (no ParentID) in list order, or 0 when
        /// there is none.
        /// </summary>
        private static int GetFirstBacksightPointID(List<XMeasurePnt> listPnt)
        {
            int firstBSPointID = 0;
            if (listPnt != null)
            {
                foreach (var pnt in listPnt)
                {
                    if (pnt != null)
                    {
                        // There is no break here, so a later top-level backsight overwrites an
                        // earlier one.
                        if (!pnt.ParentID.HasValue && pnt.BackSight)
                        {
                            firstBSPointID = pnt.XMeasurePntID;
                        } 
                    }
                }
            }
            return firstBSPointID;
        }
        /// <summary>
        /// Runs the same main pass as CalcXSec but returns only the centre row, as computed from
        /// the backsight chain without the centre shift, water level or names; returns null on null
        /// input.
        /// </summary>
        public XMsrResult CalcDiff(DataCenter dataCenter, XMeasurePnts xMeasurePnts)
        {
            if (dataCenter != null && xMeasurePnts != null)
            {
                XSecCalcDataConst xSecCalcDataConst = new XSecCalcDataConst();
                // true is the flag that lets the main pass stop once the centre forward point is
                // found.
                xSecCalcDataConst.Initialize(dataCenter, xMeasurePnts, true);

                XSecCalcDataRef xSecCalcDataRef = new XSecCalcDataRef();
                XCalcResult xCalcResultBS = new XCalcResult();
                //主処理
                CalcXSec(xSecCalcDataConst, xSecCalcDataConst.ListPnt, ref xSecCalcDataRef, xCalcResultBS);

                // Only the sort is applied, so the returned Length and Height are relative to the
                // backsight base.
                XMsrResult ret = CalcDiffEx(xSecCalcDataRef);
                
                // ListAllData is not changed here, so it keeps whatever an earlier CalcXSec call
                // stored.
                this.ListXCalcResult = xSecCalcDataRef.ListXCalcResult;
                this.PrevPointID = xSecCalcDataRef.PrevPointID;

                this.FirstBSPointID = GetFirstBacksightPointID(xSecCalcDataConst.ListPnt);
                return ret;
            }
            return null;
        }
        private static XMsrResult CalcDiffEx(XSecCalcDataRef xSecCalcDataRef)
        {
            List<XCalcResult> listXCalcResult = xSecCalcDataRef.ListXCalcResult;

            // The sort also puts chained and pole rows back, and drops any that have no parent,
            // before the centre is searched for.
            Sort(ref listXCalcResult);

            foreach (XCalcResult xCalcResult in listXCalcResult)
            {
                // Returns the first row with TPNumber Center after sorting, which is the leftmost
                // one if there are several; returns null when there is none.
                if(xCalcResult.TPNumber == XSecWidthCalc.Center)
                {
                    XMsrResult xMsrResult;
                    xMsrResult = xCalcResult;
                    return xMsrResult;
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// 計算用リスト
        /// </summary>
        public List<XCalcResult> ListXCalcResult { get; private set; }

        /// <summary>
        /// The ID of the last top-level backsight of the latest run, or 0.
        /// </summary>
        public int FirstBSPointID { get; private set; }

        /// <summary>
        /// The highest forward point ID from the latest run; the public setter lets callers
        /// overwrite it, though nothing here reads the property back.
        /// </summary>
        public int PrevPointID { get; set; }

        /// <summary>
        /// The editable data read in CalcXSec; only CalcXSec sets it.
        /// </summary>
        public List<XSecAllData> ListAllData { get; private set; }
    }
}
