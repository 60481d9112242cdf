/*
 * Loads the vertical alignment's PVI points for the current vertical from the database and turns
 * them into view rows. Each point becomes one list row, and a chosen point becomes a set of detail
 * rows. SetViewVerticalList must run first, because it fills PVIList, which the detail path uses
 * to find neighbouring points for the slopes. Those slopes are taken from the points on either
 * side in cumulative-distance order. Building detail rows can also write back into the point
 * object itself: a missing radius is calculated and stored, and the length and radius are cleared
 * on straight sections.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
    public class RoadPlanVerticalData : BaseLogicData
    {
        public RoadPlanVerticalData(DataCenter dataCenter)
            : base(dataCenter) { }

        /// <summary>
        /// Sorted by cumulative distance once loaded. It is null until SetViewVerticalList
        /// succeeds.
        /// </summary>
        public List<DbPVIPnt> PVIList { get; set; }

        /// <summary>
        /// PVIList is replaced only when the read succeeds. On failure the old list and the rows
        /// are left as they were, and the method returns false.
        /// </summary>
        public bool SetViewVerticalList(ref List<BaseViewObject> listViewDetail)
        {
            List<DbPVIPnt> pviList = null;
            if (ReadDbPVIPnt(DataCenter, ref pviList))
            {
                PVIList = pviList;
                return SetDataListViewMain(DataCenter, pviList, ref listViewDetail);
            }
            return false;
        }

        /// <summary>
        /// Does nothing and returns false when there is no DataCenter or VerticalID is 0.
        /// </summary>
        private static bool ReadDbPVIPnt(DataCenter dataCenter, ref List<DbPVIPnt> pviList)
        {
            if (dataCenter != null && dataCenter.Vertical.VerticalID != 0)
            {
                pviList = DbPVIPnt.GetPVIPntListFromDB(dataCenter.DBConnection, dataCenter.Vertical.VerticalID);
                //■DataCenter格納
                dataCenter.PVIPntList = pviList;
                // Succeeds only when Util.Find returns an item at index 0. The list is stored in
                // DataCenter before this check, so DataCenter receives it even when the check
                // fails.
                if (Util.Find(pviList, 0) != null)
                {
                    // Sorts in place. DataCenter.PVIPntList holds the same list object, so it ends
                    // up sorted too. CalcSlope depends on this order to treat index-1 and index+1
                    // as the points before and after.
                    pviList.Sort(DbPVIPnt.CompareByCumulativeDist);
                    return true;
                }
            }
            return false;
        }

        private static bool SetDataListViewMain(DataCenter dataCenter, List<DbPVIPnt> pviList, ref List<BaseViewObject> listViewDetail)
        {
            if (dataCenter != null && listViewDetail != null)
            {
                listViewDetail.Clear();

                foreach (var pvi in pviList)
                {
                    String name = String.Empty;
                    // Points whose name cannot be built are left out of the rows.
                    if (GetPVIPntName(dataCenter, pvi, ref name))
                        AddListMain(name, pvi, ref listViewDetail);
                }
                return true;
            }
            return false;
        }

        private static bool GetPVIPntName(DataCenter dataCenter, DbPVIPnt pvi, ref String name)
        {
            if (dataCenter != null && pvi != null)
            {
                // A cross section found at this cumulative distance gives its own name. Otherwise
                // the name is built from the station number and the added distance.
                var xsection = XSectionControl.FindXSectionName(pvi.CumulativeDist, dataCenter.CoordinateControlList.ListEMDist);
                if (xsection != null)
                {
                    name = xsection.Name;
                }
                else
                {
                    var noPoint = new NumberPoint(dataCenter.Horizontal, dataCenter.BrakeList);
                    noPoint.CalcStationNo(pvi.CumulativeDist);
                    name = RoadPointName.ToString(noPoint.StationNO, noPoint.AddDist, dataCenter.Horizontal.IntervalMain, dataCenter.PointPrefixInfo.PrefixNO, dataCenter.PointDspStyle);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false without adding a row when the name is empty or the point or list is null.
        /// </summary>
        private static bool AddListMain(String name, DbPVIPnt pvi, ref List<BaseViewObject> listViewDetail)
        {
            if (!String.IsNullOrEmpty(name) && pvi != null && listViewDetail != null)
            {
                var viewPVIPnt = new ViewDetail();
                viewPVIPnt.SetData(pvi, name);
                viewPVIPnt.ViewControlType = ViewControlType.ListView;
                viewPVIPnt.TextMain = name;

                viewPVIPnt.TextSub = String.Format("{0}:{1}" + "  " + "{2}:{3}",
                Resources.CommonRoad_Cumulative, AppResources.ToString(pvi.CumulativeDist),
                Resources.CommonDetail_Elevation, AppResources.ToString(pvi.PH));

                viewPVIPnt.SetData(pvi, String.Empty);

                //■曲線長（VCL）で「曲線」か「直線」かを
                if (pvi.VCL.HasValue)
                    if (Double.IsNaN((double)pvi.VCL))
                        pvi.VCL = (Distance)0d;
                //■直線もしくは円曲線
                var isCurve = IsCurveOrLine(pvi.VCL);

                // Uses the curve icon when VCL has a non-zero value and the line icon otherwise. A
                // NaN VCL has already been set to 0 above, so it counts as a line.
                viewPVIPnt.Image = isCurve ? AppResources.GetImage(Resource.Drawable.Curve) : AppResources.GetImage(Resource.Drawable.Line);
                viewPVIPnt.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);

                listViewDetail.Add(viewPVIPnt);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the rows before filling them. It returns true even if the detail rows could not
        /// be built. PVIList must already be loaded to get both slopes.
        /// </summary>
        public bool SetViewVerticalDetail(DbPVIPnt item, ref List<BaseViewObject> listViewDetail)
        {
            if (item != null && listViewDetail != null)
            {
                listViewDetail.Clear();

                SetViewVerticalDetailMain(DataCenter, item, PVIList, ref listViewDetail);
                return true;
            }
            return false;
        }

        private static bool SetViewVerticalDetailMain(DataCenter dataCenter, DbPVIPnt pvi, List<DbPVIPnt> pviList, ref List<BaseViewObject> listViewDetail)
        {
            Distance frontSlope = Distance.DataEmpty, iab = Distance.DataEmpty, rearSlope = Distance.DataEmpty, ibc = Distance.DataEmpty;

            if (CalcSlope(pvi, pviList, ref frontSlope, ref iab, ref rearSlope, ref ibc))
            {
                var noPoint = new NumberPoint(dataCenter.Horizontal, dataCenter.BrakeList);
                noPoint.CalcStationNo(pvi.CumulativeDist);

                var name = RoadPointName.ToString(noPoint.StationNO, noPoint.AddDist, dataCenter.Horizontal.IntervalMain, dataCenter.PointPrefixInfo.PrefixNO, dataCenter.PointDspStyle);

                return AddDetailMain(pvi, noPoint, frontSlope, iab, rearSlope, ibc, ref listViewDetail);
            }
            return false;
        }

        /// <summary>
        /// iab is the grade to the previous point and ibc the grade to the next one, each as the
        /// rise over the run in cumulative distance. Example: the previous point has PH 10 at
        /// distance 100 and this point has PH 12 at distance 200, so iab = 2/100 = 0.02 and
        /// frontSlope = 2. The first point has no front slope and the last has no rear slope; both
        /// stay DataEmpty.
        /// </summary>
        private static bool CalcSlope(DbPVIPnt pvi, List<DbPVIPnt> pviList, ref Distance frontSlope, ref Distance iab, ref Distance rearSlope, ref Distance ibc)
        {
            if (pvi != null && pviList != null)
            {
                var index = pviList.FindIndex(input => input.PVIPntID == pvi.PVIPntID);
                if (index > 0)
                {
                    var front = Util.Find(pviList, index - 1);
                    if (front != null)
                    {
                        iab = (pvi.PH - front.PH) / (pvi.CumulativeDist - front.CumulativeDist);
                        CalcSlopeRate(iab, ref frontSlope);
                    }
                }

                if (index < pviList.Count - 1)
                {
                    var rear = Util.Find(pviList, index + 1);
                    if (rear != null)
                    {
                        ibc = (rear.PH - pvi.PH) / (rear.CumulativeDist - pvi.CumulativeDist);
                        CalcSlopeRate(ibc, ref rearSlope);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns a grade ratio into a percentage, for example 0.02 × 100 = 2. A NaN result, such as
        /// 0/0 from two points at the same distance, becomes DataEmpty.
        /// </summary>
        private static void CalcSlopeRate(Distance input, ref Distance slopeRate)
        {
            slopeRate = input * (Distance)100d;
            if (Double.IsNaN((double)slopeRate))
                slopeRate = Distance.DataEmpty;
        }

        private static bool AddDetailMain(DbPVIPnt pvi, NumberPoint noPoint, Distance frontSlope, Distance iab, Distance rearSlope, Distance ibc, ref List<BaseViewObject> listViewDetail)
        {
            if (pvi != null && listViewDetail != null)
            {
                //■番号
                String noName = Resources.RoadPlanVertical_StationNo;

                ListTool.AddList(noName,        noPoint.StationNO.ToString(), ref listViewDetail);
                //■追加距離
                ListTool.AddList(Resources.RoadPlanVertical_AddDist, AppResources.ToString(noPoint.AddDist), ref listViewDetail);
                //■累加距離
                ListTool.AddList(Resources.CommonRoad_Cumulative, AppResources.ToString(pvi.CumulativeDist), ref listViewDetail);
                //■計画高
                ListTool.AddList(Resources.RoadPlanVertical_Elevation, AppResources.ToString(pvi.PH), ref listViewDetail);
                //■曲線長（VCL）で「曲線」か「直線」か
                if (pvi.VCL.HasValue)
                    if (Double.IsNaN((double)pvi.VCL))
                        pvi.VCL = (Distance)0d;
                // Decides curve or line after a NaN VCL has been set to 0, so such a point is
                // shown as a line.
                var curveLine = IsCurveOrLine(pvi.VCL);
                ListTool.AddList(Resources.RoadManagerVertical_Type,      curveLine ? Resources.RoadManagerRoad_Curve : Resources.RoadManagerRoad_Line, ref listViewDetail);
                //■曲線の長さ（VCL)
                ListTool.AddList(Resources.RoadPlanVertical_CurveLength, AppResources.ToString(pvi.VCL), ref listViewDetail);
                //■円曲線の半径（計算値）
                if (curveLine)
                {
                    // Fills a missing radius as VCL divided by the change in grade, and writes it
                    // back onto the point. Example: VCL 60, iab 0.02 and ibc −0.01 give |60 /
                    // −0.03| = 2000. The radius is skipped when either grade is missing or NaN, or
                    // when the grades are equal, which would divide by zero.
                    if (!pvi.VCR.HasValue && ibc.HasValue && iab.HasValue && !Double.IsNaN((double)ibc) && !Double.IsNaN((double)iab) && (ibc - iab) != (Distance)0d)
                        pvi.VCR = (Distance)Math.Abs((double)(pvi.VCL / (ibc - iab)));
                }
                else
                {
                    // On a line, both length and radius are cleared on the point itself. The
                    // curve-length row was already added above with the earlier value.
                    pvi.VCL = pvi.VCR = Distance.DataEmpty;
                }
                ListTool.AddList(Resources.RoadPlanVertical_Radius, AppResources.ToString(pvi.VCR), ref listViewDetail);

                ListTool.AddList(Resources.RoadPlanVertical_FrontSlope,  AppResources.ToString_rVp((double)frontSlope),  ref listViewDetail);
                ListTool.AddList(Resources.RoadPlanVertical_RearSlope, AppResources.ToString_rVp((double)rearSlope), ref listViewDetail);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null for a null input and for data of any other type.
        /// </summary>
        internal static RoadPlanVerticalData GetInstance(BaseLogicData input)
        {
            if (input == null)
                return null;
            return input as RoadPlanVerticalData;
        }

        //■曲線長（VCL）が0なら直線
        private static bool IsCurveOrLine(Distance vcl)
        {
            // Returns true for a curve: VCL has a value and it is not 0.
            return vcl.HasValue && vcl != (Distance)0d;
        }
    }
}
