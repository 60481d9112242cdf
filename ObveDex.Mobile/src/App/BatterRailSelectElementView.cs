/*
 * Shows a road cross-section in a CAD control next to a list of batter rail results, and lets the
 * user pick one segment of the section as the slope line. GetData loads the cross-section, either
 * by index from the road plan's list or from the user's own section, and OnCadControlDrawBase
 * redraws it together with the batter rail overlay. Picking a line in OnSetEntitySelected stores
 * it, draws markers, fits the viewport and runs CalcAll, which recomputes the values, refreshes
 * the result rows and highlights the stored result row. BatterRailData and BatterRailSelectData
 * are shared by all of these steps. Each step passes them by ref to static helpers and writes them
 * back afterwards.
 */
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Drawing;
namespace ObveDex.Mobile.App
{
    public class BatterRailSelectElementView : BaseXSectionCadControlSelectComposedPntMapView
    {
        /// <summary>
        /// Menu commands for this view. The last three names are aliases: BackSight equals Station,
        /// BackSection equals Prev and NextSection equals Next. A switch cannot list both names of
        /// a pair, and Enum.ToString may give either name for a value.
        /// </summary>
        public enum OptionMenuItem
        {
            Station,
            Prev,
            Next,
            BackSight = Station,
            BackSection = Prev,
            NextSection = Next,
        }
        /// <summary>
        /// Builds a top list holding only the road-name row, and an empty result list that
        /// OnInitialzeView fills later. The BatterRailCadDraw made here is not bound to a control
        /// until OnCadControlDrawBase runs.
        /// </summary>
        public BatterRailSelectElementView(DataCenter dataCenter, RoadPlanXSectionData data, BatterRailData batterRailData, BatterRailSelectData batterRailSelectData) : base(dataCenter, data)
        {
            this.BatterRailCadDraw = new BatterRailCadDraw(dataCenter);
            this.BatterRailData = batterRailData;
            this.BatterRailSelectData = batterRailSelectData;

            this.ViewListTop = new List<BaseViewObject>();
            ViewRoadName = new ViewDetail();
            ViewRoadName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            ViewListTop.Add((BaseViewObject)ViewRoadName);

            this.ViewTitle = Properties.Resources.MainMenu_Stakeout_BatterRail;
            this.ViewList = new List<BaseViewObject>();
            this.ViewListHeight = 370;//変更しないでください。

            this.LayoutType = LayoutType.Setting;
        }

        private BatterRailCadDraw BatterRailCadDraw
        {
            get; set;
        }

        /// <summary>
        /// Holds the picked line and its line base. It is replaced after each ref-based helper
        /// call.
        /// </summary>
        private BatterRailSelectData BatterRailSelectData
        {
            get; set;
        }

        /// <summary>
        /// Holds the computed results, the chosen ResultItem, and whether the user's own
        /// cross-section is used instead of a road plan section.
        /// </summary>
        private BatterRailData BatterRailData
        {
            get; set;
        }

        public ViewDetail ViewRoadName
        {
            get;
            set;
        }
        /// <summary>
        /// Properties cannot be passed by ref, so the two data objects are copied to locals,
        /// possibly replaced by the helper, and stored back at the end. SelectItem runs before that
        /// write-back, so it reads the ResultItem from the object held before this call.
        /// </summary>
        public void CalcAll(XSection xSection)
        {
            BatterRailData batterRailData = this.BatterRailData;
            BatterRailSelectData batterRailSelectData = this.BatterRailSelectData;
            BatterRailSelectDetailView.CalcBatterRailParameter(this.DataCenter, xSection, ref batterRailData, ref batterRailSelectData);
            this.UpdateResultList(xSection, batterRailData, batterRailSelectData);
            this.SelectItem();

            this.BatterRailData = batterRailData;
            this.BatterRailSelectData = batterRailSelectData;
        }

        /// <summary>
        /// Finds the row whose tag matches the stored ResultItem, stores it again and highlights
        /// it. If no row matches, find is null and both calls do nothing, so the earlier highlight
        /// stays.
        /// </summary>
        private void SelectItem()
        {
            BaseViewObject find = BatterRailSelectDetailView.Find(this.ViewList, this.BatterRailData.ResultItem);
            this.SetResultItem(find);
            this.SetBackColor(find);
        }

        /// <summary>
        /// The helper writes the computed values into the existing rows. The road name is only
        /// refreshed when a section is present, so a null section keeps the last name shown.
        /// </summary>
        private void UpdateResultList(XSection xSection, BatterRailData batterRailData, BatterRailSelectData selectData)
        {
            List<BaseViewObject> list = this.ViewList;
            BatterRailSelectDetailView.UpdateResultListMain(xSection, batterRailData, selectData, ref list);
            if (xSection != null)
            {
                this.ViewRoadName.TextData = xSection.Name;
            }
            this.ViewList = list;
        }

        /// <summary>
        /// Returns true only when a road plan section is found at index and loaded into XSection. A
        /// user cross-section is assigned but reports false, and a missing index leaves XSection
        /// unchanged. viewList is not touched.
        /// </summary>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            if (!this.BatterRailData.IsUserXSection)
            {
                RoadPlanXSectionData roadPlanXSectionData = RoadPlanXSectionData.GetInstance(data);
                if (roadPlanXSectionData != null)
                {
                    XSectionData data2 = Util.Find<XSectionData>(roadPlanXSectionData.XSectionList, index);
                    if (data2 != null)
                    {
                        XSection xsec = RoadPlanXSectionData.GetXSection(this.DataCenter, data2);
                        this.XSection = xsec;
                        return true;
                    }
                }
            }
            else
            {
                this.XSection = this.BatterRailData.UserXSection;
            }
            return false;
        }

        /// <summary>
        /// Runs only for an XSectionCadControl with a loaded section. It removes all entities,
        /// loads the section again, clears the overlay drawer and binds it to this control, then
        /// redraws markers for the line picked earlier. Nothing is drawn if no line has been
        /// picked.
        /// </summary>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            XSectionCadControl xSectionCadControl = cadcontrol as XSectionCadControl;
            XSection xSection = this.XSection;
            if (xSectionCadControl != null && xSection != null)
            {
                xSectionCadControl.DeleteEntityAll();
                xSectionCadControl.SetupData(this.XSection);
                this.BatterRailCadDraw.Clear();
                this.BatterRailCadDraw.XSectionCadControl = xSectionCadControl;
                this.ViewRoadName.TextData = xSection.Name;
                this.DrawBatterRailInfo(this.BatterRailSelectData.SelectedLine);
            }
        }

        /// <summary>
        /// Takes the first Line entity among the hits. Lines with DataHandle -1 are ignored,
        /// because the segment lookup needs a composed-point handle. Picking the same segment twice
        /// reverses its line base before it is stored again. Returns true when the pick was used,
        /// and false for a null list or no usable line.
        /// </summary>
        public override bool OnSetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            if (entList != null)
            {
                CadLineEntity cadLineEntity = null;
                foreach (CadEntity cadEntity in entList)
                {
                    if (cadEntity.Type == CadEntity.EntityType.Line)
                    {
                        cadLineEntity = (CadLineEntity)cadEntity;
                        break;
                    }
                }
                if (cadLineEntity != null && cadLineEntity.DataHandle != -1)
                {
                    if (CompareSelectedLine(this.BatterRailSelectData.SelectedLine, cadLineEntity))
                    {
                        this.BatterRailSelectData.ReverseLineBase();
                    }
                    this.BatterRailSelectData.SelectedLine = cadLineEntity;
                    Sound.Play(Sound.CommonSound.Pic);
                    this.DrawBatterRailInfo(cadLineEntity);
                    this.SetViewPort();
                    this.CalcAll(this.XSection);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches by reference first, then by DataHandle, so a newly built entity for the same
        /// segment still counts as the same line. If either line is null the result is false, so
        /// the first pick never reverses the line base.
        /// </summary>
        private static bool CompareSelectedLine(CadLineEntity lineA, CadLineEntity lineB)
        {
            if (lineA != null && lineB != null)
            {
                if (lineA == lineB)
                {
                    return true;
                }
                return lineA.DataHandle == lineB.DataHandle;
            }
            return false;
        }

        private void SetViewPort()
        {
            if (this.BatterRailData != null && this.BatterRailSelectData != null && this.BatterRailCadDraw != null)
            {
                this.BatterRailCadDraw.SetViewPort(this.BatterRailData, this.BatterRailSelectData);
            }
        }
        /// <summary>
        /// Rebuilds the 15 result rows with empty values, in display order. Each row is tagged with
        /// its ResultItem, which SelectItem and SetResultItem later match against.
        /// </summary>
        public override void OnInitialzeView()
        {
            base.OnInitialzeView();
            List<BaseViewObject> list = this.ViewList;
            list.Clear();
            AdList(Properties.Resources.CommonRoad_DiffXSection, string.Empty, BatterRailSelectDetailView.ResultItem.FromXSection, ref list);
            AdList(Properties.Resources.BatterRailLabel_HorizontalDiffernece, string.Empty, BatterRailSelectDetailView.ResultItem.HorizontalDiffernece, ref list);
            AdList(Properties.Resources.BatterRailLabel_HeightDifference, string.Empty, BatterRailSelectDetailView.ResultItem.HeightDifference, ref list);
            AdList(Properties.Resources.BatterRailLabel_PerpendicularDiffernece, string.Empty, BatterRailSelectDetailView.ResultItem.PerpendicularDiffernece, ref list);
            AdList(Properties.Resources.BatterRailLabel_MeasurePointSlopeLength, string.Empty, BatterRailSelectDetailView.ResultItem.MeasurePointSlopeLength, ref list);
            AdList(Properties.Resources.BatterRailLabel_HeightStartPoint, string.Empty, BatterRailSelectDetailView.ResultItem.HeightStartPoint, ref list);
            AdList(Properties.Resources.BatterRailLabel_HorizontalStartPoint, string.Empty, BatterRailSelectDetailView.ResultItem.HorizontalStartPoint, ref list);
            AdList(Properties.Resources.BatterRailLabel_SeaLevel, string.Empty, BatterRailSelectDetailView.ResultItem.SeaLevel, ref list);
            AdList(Properties.Resources.CommonRoad_Width_FromCenterPoint, string.Empty, BatterRailSelectDetailView.ResultItem.FromCenterPoint, ref list);
            AdList(Properties.Resources.CommonRoad_CLWidth, string.Empty, BatterRailSelectDetailView.ResultItem.FromCenterLine, ref list);
            AdList(Properties.Resources.BatterRailLabel_SlopeGradient, string.Empty, BatterRailSelectDetailView.ResultItem.SlopeGradient, ref list);
            AdList(Properties.Resources.BatterRailLabel_SlopeGradientRatio, string.Empty, BatterRailSelectDetailView.ResultItem.SlopeGradientRatio, ref list);
            AdList(Properties.Resources.BatterRailLabel_SlopeLength, string.Empty, BatterRailSelectDetailView.ResultItem.SlopeLength, ref list);
            AdList(Properties.Resources.BatterRailLabel_HorizontalWidth, string.Empty, BatterRailSelectDetailView.ResultItem.HorizontalWidth, ref list);
            AdList(Properties.Resources.BatterRailLabel_VerticalHeight, string.Empty, BatterRailSelectDetailView.ResultItem.VerticalHeight, ref list);
        }

        /// <summary>
        /// Creates the list through ref when it is null. It always returns true.
        /// </summary>
        private static bool AdList(string titleText, string text, BatterRailSelectDetailView.ResultItem resultItem, ref List<BaseViewObject> list)
        {
            ViewDetail viewDetail = new ViewDetail(titleText, text);
            if (list == null)
            {
                list = new List<BaseViewObject>();
            }
            viewDetail.SelectItemData = new SelectItemData();
            viewDetail.SelectItemData.Data = resultItem;
            viewDetail.ViewControlType = ViewControlType.Detail;
            list.Add(viewDetail);
            return true;
        }

        /// <summary>
        /// Offers the detail, scale and point-name map commands. The final list is built from
        /// CadControlPrmIO by GetPopupMenuMap.
        /// </summary>
        public override List<SelectItemData> PopupMenuMap
        {
            get
            {
                List<BaseDetailMapView.PopupMenuMapItem> list = new List<BaseDetailMapView.PopupMenuMapItem>();
                list.Add(BaseDetailMapView.PopupMenuMapItem.Detail);
                list.Add(BaseDetailMapView.PopupMenuMapItem.Scale);
                list.Add(BaseDetailMapView.PopupMenuMapItem.PointName);
                return BaseDetailMapView.GetPopupMenuMap(this.DataCenter.CadControlPrmIO, list);
            }
        }

        /// <summary>
        /// Unboxes the row's tag as a ResultItem. Rows made by AdList always carry one, but a row
        /// with a different Data value would throw InvalidCastException.
        /// </summary>
        public void SetResultItem(BaseViewObject input)
        {
            if (input != null && input.SelectItemData != null)
            {
                BatterRailSelectDetailView.ResultItem resultItem = (BatterRailSelectDetailView.ResultItem)input.SelectItemData.Data;
                this.BatterRailData.ResultItem = resultItem;
            }
        }

        /// <summary>
        /// Gives only the matching row in ViewList the light blue color and resets every other row
        /// to Color.Empty. A null input leaves all colors as they were.
        /// </summary>
        public void SetBackColor(BaseViewObject input)
        {
            if (input != null)
            {
                foreach (BaseViewObject baseViewObject in this.ViewList)
                {
                    if (baseViewObject == input)
                    {
                        baseViewObject.BackColor = System.Drawing.Color.LightBlue;
                    }
                    else
                    {
                        baseViewObject.BackColor = System.Drawing.Color.Empty;
                    }
                }
            }
        }

        public static string TabName
        {
            get
            {
                return Properties.Resources.CommonItem_Select;
            }
        }

        /// <summary>
        /// Runs GetData with the current LogicData and throws away the list, so a test can load the
        /// section at index.
        /// </summary>
        public void GetDataForTest(int index)
        {
            List<BaseViewObject> init = new List<BaseViewObject>();
            this.GetData(this.LogicData, index, ref init);
        }

        /// <summary>
        /// Ignores a null line. Otherwise it copies the data to locals for the ref call and writes
        /// the possibly replaced objects back.
        /// </summary>
        public void DrawBatterRailInfo(CadLineEntity ln)
        {
            if (ln != null)
            {
                BatterRailData batterRailData = this.BatterRailData;
                BatterRailSelectData batterRailSelectData = this.BatterRailSelectData;
                DrawBatterRailInfoMain(this.DataCenter, ln, this.XSection, this.BatterRailCadDraw, ref batterRailData, ref batterRailSelectData);
                this.BatterRailSelectData = batterRailSelectData;
                this.BatterRailData = batterRailData;
            }
        }

        /// <summary>
        /// The measure point icon is drawn before the segment lookup, so it appears even when the
        /// lookup fails and false is returned. The line base is then taken from the segment ends
        /// before the selection, the base icon and the parameters are handled. The assistance line
        /// comes last because it uses the values CalcBatterRailParameter has just computed. Any
        /// null argument returns false without drawing.
        /// </summary>
        private static bool DrawBatterRailInfoMain(DataCenter dataCenter, CadLineEntity ln, XSection xSection, BatterRailCadDraw cadDraw, ref BatterRailData batterRailData, ref BatterRailSelectData batterRailSelectData)
        {
            if (ln != null && xSection != null && cadDraw != null && batterRailData != null && batterRailSelectData != null)
            {
                cadDraw.DrawMeasurePointIcon(batterRailData, batterRailSelectData);
                Coordinate coordinate;
                Coordinate coordinate2;
                if (!GetXSecCadCoordinate(ln, xSection, out coordinate, out coordinate2))
                {
                    return false;
                }
                batterRailSelectData.GetLineBasePoint(coordinate, coordinate2);
                cadDraw.ActivateSelection(batterRailSelectData.SelectedLine);
                cadDraw.DrawLineBaseIcon(batterRailSelectData);
                BatterRailCalc.CalcBatterRailParameter(dataCenter, xSection, ref batterRailData, ref batterRailSelectData);
                cadDraw.DrawAssistanceLine(batterRailData, batterRailSelectData);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A line's segment runs from the composed point with its DataHandle to the one with the
        /// next handle. For example, handle 3 uses points 3 and 4. If either point is missing the
        /// result is false; coordStart may already be set when only the end point is missing.
        /// </summary>
        private static bool GetXSecCadCoordinate(CadLineEntity ln, XSection xSection, out Coordinate coordStart, out Coordinate coordEnd)
        {
            Coordinate coordinate = default(Coordinate);
            coordEnd = (coordStart = coordinate);
            if (ln != null && xSection != null)
            {
                ComposedPoint composedPoint = Util.Find<ComposedPoint>(xSection.ComposedPoints, ln.DataHandle);
                if (composedPoint != null)
                {
                    coordStart = ConvertToXSecCadCoordinate(composedPoint);
                }
                else
                {
                    return false;
                }
                ComposedPoint composedPoint2 = Util.Find<ComposedPoint>(xSection.ComposedPoints, ln.DataHandle + 1);
                if (composedPoint2 != null)
                {
                    coordEnd = ConvertToXSecCadCoordinate(composedPoint2);
                }
                else
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the CAD coordinate from the point's elevation Z first and its centre-line length
        /// second.
        /// </summary>
        private static Coordinate ConvertToXSecCadCoordinate(ComposedPoint cmp)
        {
            return new Coordinate((double)cmp.Coordinate.Z, (double)cmp.CLLength);
        }

        public void ClearSelctData()
        {
            if (this.BatterRailSelectData != null)
            {
                this.BatterRailSelectData.Clear();
            }
        }

        public bool LogBatterRail()
        {
            return BatterRailSelectDetailView.LogBatterRail(this.DataCenter, this.XSection, this.BatterRailData);
        }

        /// <summary>
        /// This selection callback does nothing here; picking is handled in OnSetEntitySelected.
        /// </summary>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
        }

        public override void OnDeleteLayer(CadControl cadControl)
        {
        }

        /// <summary>
        /// Previous and next section commands appear only for road plan sections, which GetData
        /// looks up by index. The user's own cross-section has no list to step through. Station
        /// setup is hidden when the instrument style is GNSS.
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> list = new List<SelectItemData>();
                if (!this.BatterRailData.IsUserXSection)
                {
                    SelectItemData.AddMenuItem<BatterRailSelectElementView.OptionMenuItem>(Properties.Resources.CommonMenuItem_XSectionPrev, BatterRailSelectElementView.OptionMenuItem.Prev, ref list);
                    SelectItemData.AddMenuItem<BatterRailSelectElementView.OptionMenuItem>(Properties.Resources.CommonMenuItem_XSectionNext, BatterRailSelectElementView.OptionMenuItem.Next, ref list);
                }
                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    SelectItemData.AddMenuItem<BatterRailSelectElementView.OptionMenuItem>(Properties.Resources.MainMenu_StationSetup, BatterRailSelectElementView.OptionMenuItem.Station, ref list);
                }
                return list;
            }
        }
    }
}
