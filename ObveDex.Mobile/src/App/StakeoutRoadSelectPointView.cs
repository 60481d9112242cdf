/*
 * Lets the user pick a road cross-section stakeout target, either one of the section's composed
 * points or a point given by side, width, relative height, slope or slope ratio, and previews it
 * as one icon on a cross-section CAD control. Input changes funnel into rightLef_SelectedChanged
 * or SetComposedPoint, which recompute width and height and move that icon; tapping a drawn point
 * back-fills the inputs. Widths are measured from the centre-type composed point, and their sign
 * flips for river jobs. DoWork saves the inputs, turns them into a coordinate and road position,
 * and stores the target. CAD state exists only after OnCadControlDrawBase has run.
 */
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;


namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Builds on the composed-point map view base with cross-section logic. The section in use is
    /// held in the inherited XSection property, which the constructor, GetData and the user-section
    /// path replace. All width and height conversions read from it.
    /// </summary>
    public class StakeoutRoadSelectPointView : BaseXSectionCadControlSelectComposedPntMapView
    {
        #region フィールド
        /// <summary>
        /// Drawing helper bound to the current cross-section control. It is created in
        /// OnCadControlDrawBase, so until then it is null and every icon-drawing call returns false
        /// without drawing.
        /// </summary>
        private CadDraw CadDraw { get; set; }
        /// <summary>
        /// The single marker icon for the previewed point. It is created on first draw and
        /// afterwards only moved. Code that clears the CAD entities sets it to null so that a fresh
        /// icon gets drawn.
        /// </summary>
        private CadIconEntity m_IconEntity;
        #endregion

        #region デフォルトコンストラクタ
        /// <summary>
        /// The base receives the plan data that GetData later indexes into. XSection starts as the
        /// logic object's section, so calculations have a section before any GetData call.
        /// </summary>
        public StakeoutRoadSelectPointView(DataCenter dataCenter, StakeoutRoadPointLogic stakeoutRoadData)
            : base(dataCenter, stakeoutRoadData.RoadPlanXSectionData)
        {
            this.XSection = stakeoutRoadData.XSection;
            this.StakeoutRoadData = stakeoutRoadData;

            Initialize();
        }
        /// <summary>
        /// Creates the section-name row in ViewListTop and the input rows in ViewList. Each input
        /// row except centre height is wired to a handler that recomputes the preview.
        /// </summary>
        private void Initialize()
        {
            this.ViewList = new List<BaseViewObject>();
            this.ViewListTop = new List<BaseViewObject>();
            this.LayoutType = LayoutType.Setting;

            this.ViewTitle = Properties.Resources.CommonTitle_StakeoutPointSelect;

            this.ViewRoadName = new ViewDetail();
            this.ViewRoadName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            this.ViewListTop.Add(this.ViewRoadName);


            this.ViewStakeoutType = new View_StakeoutType();
            this.ViewStakeoutType.TextMain = Properties.Resources.CommonDetail_InputMethod;
            this.ViewStakeoutType.SelectedChanged += new EventHandler(stakeoutType_SelectedChanged);
            this.ViewList.Add(this.ViewStakeoutType);

            this.ViewStakeoutPoint = new ViewComposedPoint();
            this.ViewStakeoutPoint.TextMain = Properties.Resources.CommonCoordType_SO;
            this.ViewStakeoutPoint.SelectedChanged += new EventHandler(stakeoutPoint_SelectedChanged);
            this.ViewList.Add(this.ViewStakeoutPoint);
            // Selects the first entry of the point list as it stands at construction. The list is
            // refilled later by InitViewStakeoutPoint or SetStakeoutPoint.
            this.ViewStakeoutPoint.SelectFirstStackList();

            this.ViewRightLeft = new ViewRightLeft();
            this.ViewRightLeft.TextMain = Properties.Resources.StakeoutOffset_WidthRL;
            this.ViewRightLeft.SelectedChanged += new EventHandler(rightLef_SelectedChanged);
            this.ViewList.Add(this.ViewRightLeft);

            this.ViewWidth = new ViewDistance();
            this.ViewWidth.TextMain = Properties.Resources.CommonRoad_Width_FromCenterPoint;
            // Width is entered as an absolute value from 0 to 9999.99. The side comes from
            // ViewRightLeft, and GetRealWidth applies the sign.
            this.ViewWidth.Min = 0;
            this.ViewWidth.Max = 9999.99;
            this.ViewWidth.SelectedChanged += new EventHandler(width_SelectedChanged);
            this.ViewList.Add(this.ViewWidth);

            this.ViewSlope = new ViewDistance();
            this.ViewSlope.TextMain = Properties.Resources.CommonRoad_Slope;
            // Slope is a percent from -100 to 100, in the same units CalcSlope produces: height
            // change over width, times 100.
            this.ViewSlope.Min = -100;
            this.ViewSlope.Max = 100;
            this.ViewSlope.UnitString = "%";
            this.ViewSlope.SelectedChanged += new EventHandler(slope_SelectedChanged);
            this.ViewList.Add(this.ViewSlope);

            this.ViewDiffHeight = new ViewDistance();
            this.ViewDiffHeight.TextMain = Properties.Resources.CommonRoad_RelativeHeight;
            // Relative height is measured from the centre height, within ±999.99.
            this.ViewDiffHeight.Min = -999.99;
            this.ViewDiffHeight.Max = 999.99;
            this.ViewDiffHeight.SelectedChanged += new EventHandler(diffHeight_SelectedChanged);
            this.ViewList.Add(this.ViewDiffHeight);

            this.ViewSlopeRatio = new ViewDistance();
            this.ViewSlopeRatio.TextMain = Properties.Resources.CommonRoad_SlopeRatio;
            // Slope ratio is a unitless width-to-height ratio limited to ±10. This matches
            // CalcSlopeRatio, which blanks any ratio whose magnitude exceeds 10.
            this.ViewSlopeRatio.Min = -10;
            this.ViewSlopeRatio.Max = 10;
            this.ViewSlopeRatio.IsAddUnit = false;
            this.ViewSlopeRatio.SelectedChanged += new EventHandler(slopeRatio_SelectedChanged);
            this.ViewList.Add(this.ViewSlopeRatio);

            // Centre height has no change handler. GetData fills it and DoWork reads it, and
            // SetVisibleControl never shows it.
            this.ViewCenterHeight = new ViewDistance();
            this.ViewCenterHeight.TextMain = Properties.Resources.CommonDetail_CenterHeight;
            this.ViewList.Add(this.ViewCenterHeight);

            // Lets AddRange offer the composed-point input type when the section has composed
            // points.
            this.AddComposedPoint = true;
        }


        private ViewDetail ViewRoadName { get; set; }
        public View_StakeoutType ViewStakeoutType { get; set; }
        public ViewComposedPoint ViewStakeoutPoint { get; set; }
        public ViewDistance ViewDiffHeight { get; set; }
        public ViewDistance ViewSlope { get; set; }
        public ViewDistance ViewSlopeRatio { get; private set; }
        public ViewDistance ViewWidth { get; set; }
        public ViewDistance ViewCenterHeight { get; set; }
        public ViewRightLeft ViewRightLeft { get; set; }
        /// <summary>
        /// Shared logic object. It supplies the section, the user-section flag and the dimension,
        /// and it receives the RoadPlan and StakeoutInfo computed by DoWork.
        /// </summary>
        public StakeoutRoadPointLogic StakeoutRoadData { get; private set; }
        public bool AddComposedPoint { get; set; }
        #endregion

        #region 親基本画面メソッドの実装
        /// <summary>
        /// Loads the section for the given index. A plan section is taken from the plan list;
        /// otherwise the logic object's user section is used. It then shows the section's name and
        /// centre height. True is returned only from the plan-list branch when a section was found.
        /// </summary>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            //横断図
            RoadPlanXSectionData roadPlan = RoadPlanXSectionData.GetInstance(data);
            if (roadPlan != null)
            {
                // Plan sections are picked by index; a user-defined section ignores the index.
                if (!this.StakeoutRoadData.IsUserXSection)
                {
                    XSectionData xsData = Util.Find(roadPlan.XSectionList, index);
                    if (xsData != null)
                    {
                        // Resolves the stored section data into an XSection through the
                        // DataCenter. The result replaces the section that every later calculation
                        // uses.
                        XSection xs = RoadPlanXSectionData.GetXSection(this.DataCenter, xsData);
                        this.XSection = xs;
                        this.ViewRoadName.TextData = xs.Name;

                        // Starts empty and stays empty only if GetCenterHeight gets a null
                        // section.
                        Distance centerHeight = Distance.DataEmpty;
                        GetCenterHeight(this.XSection, ref centerHeight);
                        this.ViewCenterHeight.Item = centerHeight;
                        return true;
                    }
                }
                else
                {
                    // The user section replaces XSection directly, with no lookup in the plan
                    // list.
                    this.XSection = this.StakeoutRoadData.UserXSection;
                    this.ViewRoadName.TextData = this.XSection.Name;

                    Distance centerHeight = Distance.DataEmpty;
                    GetCenterHeight(this.XSection, ref centerHeight);
                    this.ViewCenterHeight.Item = centerHeight;                    
                }
            }

            return false;
        } 
        /// <summary>
        /// Without composed points, the height is the centre coordinate's Z, or 0 when that Z is
        /// empty. With composed points, it is computed through CalcCengerHeight with mode true, so
        /// missing parts stay empty. Returns false only for a null section, and then leaves
        /// centerHeight unchanged.
        /// </summary>
        private static bool GetCenterHeight(XSection xSection, ref Distance centerHeight)
        {
            if (xSection != null)
            {
                if (!CheckXSectionPresence(xSection))
                {
                    if (xSection.CenterCoordinate.Z != Distance.DataEmpty)
                    {
                        centerHeight = xSection.CenterCoordinate.Z;
                    }
                    else
                    {
                        centerHeight = 0.0;
                    }
                }
                else
                {
                    centerHeight = CalcCengerHeight(xSection, true);
                }

                return true;
            }

            return false;
        }
        /// <summary>
        /// Adds the centre coordinate's Z to the Z of CalcOffset, which is the centre point's
        /// Height minus that same Z. With both present, the result is the centre point's Height: Z
        /// 10.20 and Height 10.50 give an offset of 0.30 and a result of 10.50. Mode true
        /// substitutes DataEmpty for missing parts; mode false substitutes 0, so later arithmetic
        /// gets a number.
        /// </summary>
        private static Distance CalcCengerHeight(XSection xSection, bool mode)
        {
            Distance zero = mode ? Distance.DataEmpty : 0.0;

            Coordinate offset = CalcOffset(xSection);

            Distance zZero = xSection.CenterCoordinate.Z.HasValue ? xSection.CenterCoordinate.Z : zero;
            Distance offsetZ = offset.Z.HasValue ? offset.Z : zero;
            return zZero + offsetZ;
        }
        /// <summary>
        /// True only when the section exists and has at least one composed point. This decides both
        /// the centre-height path and whether the composed-point input type is offered.
        /// </summary>
        internal static bool CheckXSectionPresence(XSection xSection)
        {
            if (xSection != null)
            {
                if( (xSection.ComposedPoints != null) && (xSection.ComposedPoints.Count != 0) )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }
        #endregion

        #region Cad
        /// <summary>
        /// Kept from the last draw so that a type change can redraw the section and restore the
        /// viewport. It is null until OnCadControlDrawBase runs with a cross-section control.
        /// </summary>
        private XSectionCadControl XSectionCadControl { get; set; }
        /// <summary>
        /// Redraws only when the CAD control is a cross-section control and a section is loaded. It
        /// rebinds CadDraw to that control, clears the entities, draws the section, and then
        /// rebuilds the point list and the marker.
        /// </summary>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            XSectionCadControl control = cadcontrol as XSectionCadControl;
            XSection xSection = this.XSection;
            if ((control != null) && (xSection != null))
            {
                this.XSectionCadControl = control;
                this.CadDraw = new CadDraw(control);
                control.DeleteEntityAll();
                control.SetupData(this.XSection);

                InitViewStakeoutPoint();
            }
        }
        /// <summary>
        /// C# cannot pass a property by ref, so the point view goes through a local and is written
        /// back afterwards. The icon field can be passed directly.
        /// </summary>
        private void InitViewStakeoutPoint()
        {
            var viewStakeoutPoint = this.ViewStakeoutPoint;
            InitViewStakeoutPointMain(this.CadDraw, this.XSection, ref this.m_IconEntity, ref viewStakeoutPoint);
            this.ViewStakeoutPoint = viewStakeoutPoint;
        }
        /// <summary>
        /// Deletes an existing marker and, only in that case, remembers the code of the selected
        /// point. It then refills the list from the section and reselects the point with that code,
        /// falling back to the point Util.Find gives for index 0. Returns false, changing nothing,
        /// when the section or CadDraw is null.
        /// </summary>
        private static bool InitViewStakeoutPointMain(
            CadDraw cadDraw, XSection xSection, ref CadIconEntity iconEntity, ref ViewComposedPoint viewStakeoutPoint)
        {
            if ((xSection != null) && (cadDraw != null))
            {
                string name = string.Empty;
                if (iconEntity != null)
                {
                    cadDraw.DeleteIcon(iconEntity);
                    iconEntity = null;

                    if (viewStakeoutPoint.Item != null)
                    {
                        name = viewStakeoutPoint.Item.Code;
                    }
                }

                // The list is cleared even when the section has no composed points, which leaves
                // it empty.
                viewStakeoutPoint.Clear();
                if (Util.Find(xSection.ComposedPoints, 0) != null)
                {
                    viewStakeoutPoint.AddRange(xSection.ComposedPoints);
                    ComposedPoint item = xSection.ComposedPoints.Find(input => input.Code == name);
                    if (item != null)
                    {
                        viewStakeoutPoint.Item = item;
                    }
                    else
                    {
                        item = Util.Find(xSection.ComposedPoints, 0);
                        if (item != null)
                        {
                            viewStakeoutPoint.Item = item;
                        }
                    }
                }

                return true;
            }

            return false;
        }
        /// <summary>
        /// For each tapped point entity, finds the composed point drawn at that location and
        /// selects it in the list. It then plays the pick sound and back-fills the numeric rows and
        /// the marker through SetComposedPoint. Non-point entities and points that match nothing
        /// are ignored, and the method returns false in every case.
        /// </summary>
        public override bool OnSetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            if (entList != null)
            {
                foreach (var ent in entList)
                {
                    if (ent.Type == CadEntity.EntityType.Point)
                    {
                        CadPointEntity pointEnt = ent as CadPointEntity;
                        if (pointEnt != null)
                        {
                            CadPointEntity cadPointEnt = pointEnt;
                            var pt = new SurveyCoordinate();
                            if (entList != null)
                            {
                                ComposedPoint composedPoint = FindItemFormCoord(XSection, cadPointEnt);
                                if (composedPoint != null)
                                {
                                    ViewStakeoutPoint.Item = composedPoint;
                                    Sound.Play(Sound.CommonSound.Pic);

                                    SetComposedPoint(composedPoint);
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Recomputes each composed point's map coordinate the same way it is drawn, then compares
        /// it to the entity location with RoundCalc.Equals. The first match wins; null means no
        /// composed point lies there.
        /// </summary>
        private static ComposedPoint FindItemFormCoord(XSection xSection, CadPointEntity pt)
        {
            if ((xSection != null ) && (xSection.ComposedPoints != null))
            {
                foreach (var cp in xSection.ComposedPoints)
                {
                    Coordinate coord = FormCtrlCadDraw.GetMapCoord(cp, xSection);
                    if (RoundCalc.Equals(coord, pt.Location))
                    {
                        return cp;
                    }
                }
            }

            return null;
        }
        #endregion

        #region stakeoutType_SelectedChanged
        /// <summary>
        /// After the input type changes, updates which rows are visible, redraws the section from
        /// scratch and re-places the marker for the new type. The viewport is captured first and
        /// reapplied last, so the redraw keeps the user's zoom. Exceptions are shown through MesBox
        /// and not propagated.
        /// </summary>
        private void stakeoutType_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                SetVisibleControl();

                if (this.XSectionCadControl != null)
                {
                    var viewport = this.XSectionCadControl.GetCurrentViewport();

                    // Dropping the reference after DeleteEntityAll makes DrawComposedPointIcon
                    // create a new icon instead of editing the old one.
                    this.m_IconEntity = null;
                    this.XSectionCadControl.DeleteEntityAll();
                    this.XSectionCadControl.SetupData(this.XSection);
                    stakeoutPoint_SelectedChanged(sender, e);

                    this.XSectionCadControl.ZoomWindow(viewport[0], viewport[1]);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// The composed-point type shows only the point row. Each numeric type shows the side row
        /// plus its own inputs: W_H width and height, W_VP width and slope, W_GD width and ratio, W
        /// width only, H_GD height and ratio. The centre height row is hidden for every listed
        /// type, and a type outside the list leaves visibility unchanged. Always returns false.
        /// </summary>
        private bool SetVisibleControl()
        {
            switch (ViewStakeoutType.Item)
            {
                case RoadPlanXSectionInputPrmView.InputTypeT.ComposedPioint:
                    ViewStakeoutPoint.Visible = true;
                    ViewRightLeft.Visible = false;
                    ViewWidth.Visible = false;
                    ViewDiffHeight.Visible = false;
                    ViewSlope.Visible = false;
                    ViewCenterHeight.Visible = false;
                    ViewSlopeRatio.Visible = false;
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.W_H:
                    ViewStakeoutPoint.Visible = false;
                    ViewRightLeft.Visible = true;
                    ViewWidth.Visible = true;
                    ViewDiffHeight.Visible = true;
                    ViewSlope.Visible = false;
                    ViewCenterHeight.Visible = false;
                    ViewCenterHeight.Enabled = false;
                    ViewSlopeRatio.Visible = false;
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.W_VP:
                    ViewStakeoutPoint.Visible = false;
                    ViewRightLeft.Visible = true;
                    ViewWidth.Visible = true;
                    ViewDiffHeight.Visible = false;
                    ViewSlope.Visible = true;
                    ViewCenterHeight.Visible = false;
                    ViewCenterHeight.Enabled = false;
                    ViewSlopeRatio.Visible = false;
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.W_GD:
                    ViewStakeoutPoint.Visible = false;
                    ViewRightLeft.Visible = true;
                    ViewWidth.Visible = true;
                    ViewDiffHeight.Visible = false;
                    ViewSlope.Visible = false;
                    ViewCenterHeight.Visible = false;
                    ViewSlopeRatio.Visible = true;
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.W:
                    ViewStakeoutPoint.Visible = false;
                    ViewRightLeft.Visible = true;
                    ViewWidth.Visible = true;
                    ViewDiffHeight.Visible = false;
                    ViewSlope.Visible = false;
                    ViewCenterHeight.Visible = false;
                    ViewCenterHeight.Enabled = false;
                    ViewSlopeRatio.Visible = false;
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.H_GD:
                    ViewStakeoutPoint.Visible = false;
                    ViewRightLeft.Visible = true;
                    ViewWidth.Visible = false;
                    ViewDiffHeight.Visible = true;
                    ViewSlope.Visible = false;
                    ViewCenterHeight.Visible = false;
                    ViewSlopeRatio.Visible = true;
                    break;
            }

            return false;
        }
        
        #endregion

        #region stakeoutPoint_SelectedChanged
        /// <summary>
        /// Routes a point-list change by type. The numeric types recompute the preview from their
        /// rows; the composed-point type fills those rows from the selected point.
        /// </summary>
        private void stakeoutPoint_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                switch (ViewStakeoutType.Item)
                {
                    case RoadPlanXSectionInputPrmView.InputTypeT.W_H:
                    case RoadPlanXSectionInputPrmView.InputTypeT.W_VP:
                    case RoadPlanXSectionInputPrmView.InputTypeT.W_GD:
                    case RoadPlanXSectionInputPrmView.InputTypeT.W:
                    case RoadPlanXSectionInputPrmView.InputTypeT.H_GD:
                        rightLef_SelectedChanged(sender, e);
                        break;
                    case RoadPlanXSectionInputPrmView.InputTypeT.ComposedPioint:
                        SetComposedPoint(this.ViewStakeoutPoint.Item);
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// Places the target icon at the point's map coordinate. It creates the icon on first use
        /// and afterwards moves it with EditEntity, so repeated calls move one marker instead of
        /// adding more. Returns false without drawing when an argument is null or Util.Find yields
        /// nothing for index 0.
        /// </summary>
        private static bool DrawComposedPointIcon(CadDraw cadDraw, XSection xSection, ComposedPoint composedPoint, ref CadIconEntity iconEntity)
        {
            if ((composedPoint != null) && (cadDraw != null) && (xSection != null))
            {
                if (Util.Find(xSection.ComposedPoints, 0) == null)
                {
                    return false;
                }

                Coordinate coord = FormCtrlCadDraw.GetMapCoord(composedPoint, xSection);
                if (iconEntity == null)
                {
                    iconEntity = cadDraw.DrawIcon(Resource.Drawable.Targetpo, coord);
                }
                else
                {
                    iconEntity.Location = coord;
                    cadDraw.EditEntity(iconEntity);
                }

                return true;
            }
            return false;
        }
        /// <summary>
        /// Converts a composed point into the values the numeric rows show. Width is the point's
        /// CLLength minus the centre point's CLLength, and its sign gives the side. Height is the
        /// point's Z minus the centre height, with missing parts taken as 0. Road example: CLLength
        /// 4.0, centre 0.5, Z 9.8 and centre height 10.0 give width 3.5 (Right), height -0.2, slope
        /// about -5.71, and a ratio of -17.5, which is blanked.
        /// </summary>
        private static bool SetWidthDataMain(DataCenter dataCenter, XSection xSection, ComposedPoint item, 
            ref bool isRight, ref Distance width, ref Distance diffHeight,  ref Distance slope, ref Distance slopeRatio)
        {
            if (dataCenter != null && xSection != null && item != null )
            {
                // update width,diffHeight for change isRitht
                Coordinate offset = CalcOffset(xSection);
                RoundCalc.Subtract(item.CLLength, offset.N);
                width = item.CLLength - offset.N;
                isRight = IsRight(dataCenter, width);

                Distance centerHeight = CalcCengerHeight(xSection, false);
                diffHeight = RoundCalc.Subtract(item.Coordinate.Z, centerHeight);

                slope = CalcSlope(width, diffHeight);
                // The ratio uses the absolute width, so its sign follows the height alone.
                slopeRatio = CalcSlopeRatio(Math.Abs(width), diffHeight);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds the preview point from user values. CLLength is the side-signed width plus the
        /// centre point's CLLength; Height is the centre height (missing parts taken as 0) plus the
        /// relative height. Road example: Left 3.0 with a centre CLLength of 0.5 gives CLLength
        /// -2.5. Only CLLength and Height are set on pnt.
        /// </summary>
        private static bool GetComposedPoint(DataCenter dataCenter, XSection xSection, RightLeft rightLeft, Distance widthAbs, Distance dh, ref ComposedPoint pnt)
        {
            if (dataCenter != null && xSection != null)
            {
                Coordinate offset = CalcOffset(xSection);
                Distance realWidth = GetRealWidth(dataCenter, rightLeft, widthAbs) + offset.N;
                Distance cHeightDh = RoundCalc.Add(CalcCengerHeight(xSection, false), dh);

                pnt.CLLength = realWidth;
                pnt.Height = cHeightDh;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills side, absolute width, relative height, slope and ratio from the chosen point, then
        /// moves the marker to it. The marker call runs even when the conversion returns false; a
        /// null point does nothing.
        /// </summary>
        private void SetComposedPoint(ComposedPoint composedPoint)
        {
            if (composedPoint != null)
            {
                bool isRight = false;
                Distance width = Distance.DataEmpty;
                Distance diffHeight = Distance.DataEmpty;
                Distance slope = Distance.DataEmpty;
                Distance slopeRatio = Distance.DataEmpty;
                if (SetWidthDataMain(this.DataCenter, this.XSection, composedPoint, 
                    ref isRight, ref width, ref diffHeight, ref slope, ref slopeRatio))
                {
                    ViewRightLeft.Item = isRight ? RightLeft.Right : RightLeft.Left;
                    ViewWidth.Item = Math.Abs(width);
                    ViewDiffHeight.Item = diffHeight;
                    ViewSlope.Item = slope;
                    ViewSlopeRatio.Item = slopeRatio;
                }
                DrawComposedPointIcon(this.CadDraw, this.XSection, composedPoint, ref this.m_IconEntity);
            }
        }
        #endregion

        #region rightLef_SelectedChanged

        /// <summary>
        /// Central preview handler for the numeric types. It works out the relative height the
        /// current type implies, and for H_GD also the width, then moves the marker there. The
        /// composed-point type falls through without action, and errors surface through MesBox.
        /// </summary>
        private void rightLef_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                Distance diffHeight = Distance.DataEmpty;
                switch (ViewStakeoutType.Item)
                {
                    case RoadPlanXSectionInputPrmView.InputTypeT.W_H:                        
                        DrawWidthHeightIcon(ViewWidth.Item, ViewDiffHeight.Item);
                        break;
                    case RoadPlanXSectionInputPrmView.InputTypeT.W_VP:
                        diffHeight = CalcDiffHeight_FromSlope(ViewWidth.Item, ViewSlope.Item);
                        DrawWidthHeightIcon(ViewWidth.Item, diffHeight);
                        break;
                    case RoadPlanXSectionInputPrmView.InputTypeT.W_GD:
                        diffHeight = CalcDiffHeight_FromSlopeRatio(this.ViewWidth.Item, this.ViewSlopeRatio.Item);
                        DrawWidthHeightIcon(this.ViewWidth.Item, diffHeight);
                        break;
                    case RoadPlanXSectionInputPrmView.InputTypeT.H_GD:
                        Distance width;
                        // H_GD has no width input: width and height both come from the entered
                        // height and the unsigned ratio, and then the side sign is applied.
                        // DrawWidthHeightIcon takes the absolute width again and reapplies the
                        // side from ViewRightLeft.
                        CalcWidthDiffHeight_FromSlopeRatio(this.ViewDiffHeight.Item, Math.Abs(ViewSlopeRatio.Item), out width, out diffHeight);
                        width = GetRealWidth(DataCenter, ViewRightLeft.Item, width);
                        DrawWidthHeightIcon(width, diffHeight);
                        break;
                    case RoadPlanXSectionInputPrmView.InputTypeT.W:
                        // A width-only point previews at the centre height, with a relative height
                        // of zero.
                        DrawWidthHeightIcon(ViewWidth.Item, new Distance(0));
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// Creates a temporary point and draws the marker at it. The absolute width is passed
        /// because GetComposedPoint applies the sign from the side row.
        /// </summary>
        private void DrawWidthHeightIcon(Distance width, Distance diffHeight)
        {
            ComposedPoint composedPoint = new ComposedPoint();
            if (GetComposedPoint(this.DataCenter, this.XSection, this.ViewRightLeft.Item, Math.Abs(width), diffHeight, ref composedPoint))
            {
                DrawComposedPointIcon(this.CadDraw, this.XSection, composedPoint, ref this.m_IconEntity);
            }
        }

        #endregion

        #region SelectedChanged
        /// <summary>
        /// Width and slope changes only need a new preview.
        /// </summary>
        private void width_SelectedChanged(object sender, EventArgs e)
        {
            rightLef_SelectedChanged(sender, e);
        }
        /// <summary>
        /// After redrawing, makes the slope ratio's sign match the relative height for W_H and
        /// H_GD. For example, a height of -1.2 with a ratio of 2.0 turns the ratio into -2.0, and a
        /// height of 0 makes it positive. The comparison skips the assignment when the sign already
        /// agrees.
        /// </summary>
        private void diffHeight_SelectedChanged(object sender, EventArgs e)
        {
            rightLef_SelectedChanged(sender, e);

            switch (ViewStakeoutType.Item)
            {
                case RoadPlanXSectionInputPrmView.InputTypeT.W_H:
                case RoadPlanXSectionInputPrmView.InputTypeT.H_GD:
                    double sRatio = (ViewDiffHeight.Item >= 0) ? Math.Abs(ViewSlopeRatio.Item) : -1.0 * Math.Abs(ViewSlopeRatio.Item);
                    if (ViewSlopeRatio.Item != sRatio)
                    {
                        this.ViewSlopeRatio.Item = sRatio;
                    }
                    break;
            }
        }
        private void slope_SelectedChanged(object sender, EventArgs e)
        {
            rightLef_SelectedChanged(sender, e);
        }
        /// <summary>
        /// Mirror of the height handler for H_GD and W_GD: the relative height takes the ratio's
        /// sign. A ratio of -1.5 with a height of 0.8 gives -0.8, and a ratio of 0 gives a positive
        /// height.
        /// </summary>
        private void slopeRatio_SelectedChanged(object sender, EventArgs e)
        {
            rightLef_SelectedChanged(sender, e);

            switch (ViewStakeoutType.Item)
            {
                case RoadPlanXSectionInputPrmView.InputTypeT.H_GD:
                case RoadPlanXSectionInputPrmView.InputTypeT.W_GD:
                    double dh = (ViewSlopeRatio.Item >= 0) ? Math.Abs(ViewDiffHeight.Item) : -1.0 * Math.Abs(ViewDiffHeight.Item);
                    if (ViewDiffHeight.Item != dh)
                    {
                        this.ViewDiffHeight.Item = dh;
                    }
                    break;
            }
        }
        #endregion

        #region test
        /// <summary>
        /// Runs GetData against the logic object's plan data with a throwaway view list, so a
        /// section can be loaded by index directly.
        /// </summary>
        public void GetDataForTest(int index)
        {
            List<BaseViewObject> viewList = new List<BaseViewObject>();
            GetData(this.StakeoutRoadData.RoadPlanXSectionData, index, ref viewList);
        }
        #endregion

        #region DoWork
        /// <summary>
        /// Reads the saved inputs and records the chosen type. For each type it writes back only
        /// the values that type uses, then converts the inputs into a stakeout coordinate. On
        /// success it stores that coordinate's road position on the logic object and passes the
        /// coordinate to SetupTargetCoordinate. A failed calculation or an unlisted type returns
        /// false. Inputs are written before calculating, so they persist even when the calculation
        /// fails.
        /// </summary>
        public bool DoWork()
        {
            SurveyCoordinate coordinate = new SurveyCoordinate();
            StakeoutRoadPointPrmIO prmIO = new StakeoutRoadPointPrmIO();
            prmIO.Read();
            prmIO.RoadStakeoutType = ViewStakeoutType.Item;
            // Side-signed width: for a road job, Right 2.5 gives 2.5 and Left 2.5 gives -2.5, and
            // a river job flips both. This signed value is what gets saved, so SetupData can
            // recover the side from its sign.
            Distance width = GetRealWidth(DataCenter, ViewRightLeft.Item, ViewWidth.Item);
            switch (ViewStakeoutType.Item)
            {
                // The composed-point type saves only the type. The coordinate is the point's own,
                // named by its code.
                case RoadPlanXSectionInputPrmView.InputTypeT.ComposedPioint:
                    prmIO.Write();
                    if (CalcStakeoutCoordinate_FromComposedPoint(this.ViewStakeoutPoint.Item, ref coordinate))
                    {
                        this.StakeoutRoadData.RoadPlan = CalcRoadPosition(this.DataCenter, this.XSection, coordinate.Coordinate);
                        return SetupTargetCoordinate(coordinate);
                    }
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.W_H:
                    prmIO.Width = width;
                    prmIO.DiffHeight = this.ViewDiffHeight.Item;
                    prmIO.Write();
                    if (CalcStakeoutCoordinate_FromDiffHeight(
                        this.DataCenter,
                        this.XSection, 
                        this.StakeoutRoadData.Dimention,
                        this.ViewCenterHeight.Item, 
                        width, 
                        this.ViewDiffHeight.Item, 
                        ref coordinate))
                    {
                        this.StakeoutRoadData.RoadPlan = CalcRoadPosition(this.DataCenter, this.XSection, coordinate.Coordinate);
                        return SetupTargetCoordinate(coordinate);
                    }
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.W_VP:
                    prmIO.Width = width;
                    prmIO.Slope = this.ViewSlope.Item;
                    prmIO.Write();
                    if (CalcStakeoutCoordinate_FromSlope(
                        this.DataCenter,
                        this.XSection, 
                        this.StakeoutRoadData.Dimention,
                        this.ViewCenterHeight.Item, 
                        width, 
                        this.ViewSlope.Item, 
                        ref coordinate))
                    {
                        this.StakeoutRoadData.RoadPlan = CalcRoadPosition(this.DataCenter, this.XSection, coordinate.Coordinate);
                        return SetupTargetCoordinate(coordinate);
                    }
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.W_GD:
                    prmIO.Width = width;
                    prmIO.SlopeRatio = this.ViewSlopeRatio.Item;
                    prmIO.Write();
                    if (CalcStakeoutCoordinate_FromSlopeRatio(
                        this.DataCenter,
                        this.XSection, 
                        this.StakeoutRoadData.Dimention,
                        this.ViewCenterHeight.Item,
                        width, 
                        this.ViewSlopeRatio.Item, 
                        ref coordinate))
                    {
                        this.StakeoutRoadData.RoadPlan = CalcRoadPosition(this.DataCenter, this.XSection, coordinate.Coordinate);
                        return SetupTargetCoordinate(coordinate);
                    }
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.H_GD:
                    prmIO.DiffHeight = this.ViewDiffHeight.Item;
                    prmIO.SlopeRatio = this.ViewSlopeRatio.Item;
                    prmIO.Write();
                    if (CalcStakeoutCoordinate_FromWidthSlopeRatio(
                        this.DataCenter,
                        this.XSection, 
                        this.StakeoutRoadData.Dimention,
                        this.ViewCenterHeight.Item,
                        this.ViewDiffHeight.Item, 
                        Math.Abs(this.ViewSlopeRatio.Item), 
                        this.ViewRightLeft.Item, 
                        ref coordinate))
                    {
                        this.StakeoutRoadData.RoadPlan = CalcRoadPosition(this.DataCenter, this.XSection, coordinate.Coordinate);
                        return SetupTargetCoordinate(coordinate);
                    }
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.W:
                    prmIO.Width = width;
                    prmIO.Write();
                    if (CalcStakeoutCoordinate_FromDiffHeight(
                        this.DataCenter,
                        this.XSection,
                        this.StakeoutRoadData.Dimention,
                        this.ViewCenterHeight.Item,
                        width,
                        new Distance(0),
                        ref coordinate))
                    {
                        this.StakeoutRoadData.RoadPlan = CalcRoadPosition(this.DataCenter, this.XSection, coordinate.Coordinate);
                        // The road position is computed from the full coordinate first. The height
                        // is then blanked, so a width-only target carries no Z.
                        coordinate.Coordinate = new Coordinate(coordinate.Coordinate.N, coordinate.Coordinate.E, Distance.DataEmpty);
                        return SetupTargetCoordinate(coordinate);
                    }
                    break;
            }

            return false;
        }
        #region 路線設計点を利用する
        /// <summary>
        /// Copies the point's coordinate and names it with its composed-point code. A null point
        /// returns false and leaves the coordinate unchanged.
        /// </summary>
        private static bool CalcStakeoutCoordinate_FromComposedPoint(ComposedPoint composedPoint, ref SurveyCoordinate coordinate)
        {
            if (composedPoint != null)
            {
                coordinate = new SurveyCoordinate(composedPoint.Coordinate);
                coordinate.PointName = composedPoint.ComposedPnt.CPCode;
                return true;
            }

            return false;
        }
        #endregion
        #region 左右・比高を利用する
        /// <summary>
        /// The horizontal position always comes from the width. A height is produced only in 3D:
        /// the centre height (empty taken as 0) plus the relative height. A missing relative height
        /// shows a warning and fails. In 2D the Z stays empty. For example, a centre height of 10.0
        /// and a relative height of -0.3 give Z 9.7.
        /// </summary>
        private static bool CalcStakeoutCoordinate_FromDiffHeight(DataCenter dataCenter, XSection xSection, 
            Dimention dimention, Distance centerHeight, Distance width, Distance diffHeight, ref SurveyCoordinate coordinate)
        {
            if (dataCenter != null && xSection != null)
            {
                Distance coordinateZ = Distance.DataEmpty;
                if (dimention == Dimention.Dimention_3D)
                {
                    if (!CheckCenterHeight(ref centerHeight))
                    {
                        return false;
                    }
                    if (!diffHeight.HasValue)
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_CheckInputData);
                        return false;
                    }
                    coordinateZ = centerHeight + diffHeight;
                }

                RoadPosition position = CalcPosition_FromCLLenght(dataCenter, xSection, width);

                return GetStakeoutCoordinate(dataCenter, xSection, width, position, coordinateZ, ref coordinate);
            }

            return false;
        }
        #endregion
        #region 左右・斜度を利用する
        /// <summary>
        /// Works like the height variant, but derives the relative height from the slope percent
        /// and the absolute width. In 3D a missing slope shows a warning and fails.
        /// </summary>
        private static bool CalcStakeoutCoordinate_FromSlope(DataCenter dataCenter, XSection xSection, 
            Dimention dimention, Distance centerHeight, Distance width, Distance slope, ref SurveyCoordinate coordinate)
        {
            if (dataCenter != null && xSection != null)
            {
                RoadPosition position;
                Distance coordinateZ = Distance.DataEmpty;
                if (dimention == Dimention.Dimention_3D)
                {
                    if (!CheckCenterHeight(ref centerHeight))
                    {
                        return false;
                    }
                    if (!slope.HasValue)
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_CheckInputData);
                        return false;
                    }

                    Distance diffHeight = CalcDiffHeight_FromSlope(width, slope);
                    coordinateZ = centerHeight + diffHeight;
                }
                position = CalcPosition_FromCLLenght(dataCenter, xSection, width);

                return GetStakeoutCoordinate(dataCenter, xSection, width, position, coordinateZ, ref coordinate);
            }

            return false;
        }
        #endregion
        #region 左右・法勾配を利用する
        /// <summary>
        /// Works like the height variant, but derives the relative height from the slope ratio and
        /// the absolute width. In 3D a missing ratio shows a warning and fails.
        /// </summary>
        private static bool CalcStakeoutCoordinate_FromSlopeRatio(DataCenter dataCenter, XSection xSection,
            Dimention dimention, Distance centerHeight, Distance width, Distance slopeRatio, ref SurveyCoordinate coordinate)
        {
            if (dataCenter != null && xSection != null)
            {
                Distance coordinateZ = Distance.DataEmpty;

                if (dimention == Dimention.Dimention_3D)
                {
                    if (!CheckCenterHeight(ref centerHeight))
                    {
                        return false;
                    }
                    if (!slopeRatio.HasValue)
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_CheckInputData);
                        return false;
                    }

                    Distance diffHeight = CalcDiffHeight_FromSlopeRatio(width, slopeRatio);
                    coordinateZ = centerHeight + diffHeight;
                }

                RoadPosition position = CalcPosition_FromCLLenght(dataCenter, xSection, width);

                return GetStakeoutCoordinate(dataCenter, xSection, width, position, coordinateZ, ref coordinate);
            }

            return false;
        }
        #endregion
        #region 比高・法勾配を利用する
        /// <summary>
        /// For H_GD the width is an output. In 3D, the horizontal distance and height come from the
        /// entered height and the absolute ratio, the side sign is applied, and Z is the centre
        /// height plus the resulting height. The point name then uses that signed width.
        /// </summary>
        private static bool CalcStakeoutCoordinate_FromWidthSlopeRatio(DataCenter dataCenter, XSection xSection,
            Dimention dimention, Distance centerHeight, Distance diffHeight, Distance slopeRatioAbs, RightLeft rightLeft, ref SurveyCoordinate coordinate)
        {
            if (dataCenter != null && xSection != null)
            {
                Distance width = Distance.DataEmpty;
                Distance coordinateZ = Distance.DataEmpty;
                if (dimention == Dimention.Dimention_3D)
                {
                    if (!CheckCenterHeight(ref centerHeight))
                    {
                        return false;
                    }
                    if (!slopeRatioAbs.HasValue)
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_CheckInputData);
                        return false;
                    }
                    CalcWidthDiffHeight_FromSlopeRatio(diffHeight, slopeRatioAbs, out width, out diffHeight);
                    width = GetRealWidth(dataCenter, rightLeft, width);
                    coordinateZ = centerHeight + diffHeight;
                }
                RoadPosition position = CalcPosition_FromCLLenght(dataCenter, xSection, width);
                return GetStakeoutCoordinate(dataCenter, xSection, width, position, coordinateZ, ref coordinate);
            }

            return false;
        }
        #endregion
        /// <summary>
        /// Stores the coordinate as the road-point stakeout target only when StakeoutTools accepts
        /// it against the current station. Otherwise the logic object is left unchanged and false
        /// is returned.
        /// </summary>
        private bool SetupTargetCoordinate(SurveyCoordinate coordinate) 
        {
            if (StakeoutTools.CheckSelectCoord(coordinate, this.DataCenter.CurrentStation))
            {
                this.StakeoutRoadData.StakeoutInfo = new StakeoutInfo(coordinate, CoordinateControl.StakeoutType.StakeoutRoad_Point);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Treats a missing centre height as 0 and always succeeds, so the failure checks in the 3D
        /// branches come only from the other inputs.
        /// </summary>
        private static bool CheckCenterHeight(ref Distance centerHeight)
        {            
            if (!centerHeight.HasValue)
            {
                centerHeight = 0.0;
            }

            return true;
        }
        #region CalcPosition_FromCLLenght
        /// <summary>
        /// Converts the centre-relative width into CLLength terms by adding the centre point's
        /// CLLength, then asks RoadCalc for the position at the section's cumulative distance. For
        /// example, width -3.0 with a centre CLLength of 0.5 becomes -2.5. Null inputs give null,
        /// which GetStakeoutCoordinate rejects.
        /// </summary>
        private static RoadPosition CalcPosition_FromCLLenght(DataCenter dataCenter, XSection xSection, Distance width)
        {
            if (dataCenter != null && xSection != null)
            {
                Coordinate offset = CalcOffset(xSection);
                width += offset.N;

                return RoadCalc.CalcCoordinate(dataCenter, xSection.CumulativDist, width);
            }

            return null;
        }
        #endregion
        /// <summary>
        /// Takes N and E from the position's offset coordinate and Z from the given value, and
        /// names the point after the section and the centre-relative width. Fails when no position
        /// was computed.
        /// </summary>
        private static bool GetStakeoutCoordinate(DataCenter dataCenter, XSection xSection, Distance width, RoadPosition position, Distance coordinateZ, ref SurveyCoordinate coordinate)
        {
            if (dataCenter != null && xSection != null && position != null)
            {
                coordinate = new SurveyCoordinate(position.OffsetCoord.N, position.OffsetCoord.E, coordinateZ);
                coordinate.PointName = GetStkeoutPointName(dataCenter, xSection.Name, width);
                return true;
            }

            return false;
        }
        #region CalcDiffHeight_FromSlope
        /// <summary>
        /// Delegates to the shared W_VP calculation with the absolute width and only the slope set;
        /// only the height output is kept.
        /// </summary>
        private static Distance CalcDiffHeight_FromSlope(Distance width, Distance slope)
        {
            Distance dw, diffHeight;
            RoadPlanXSectionInputPrmView.CalcComposedPntPrmMain(RoadPlanXSectionInputPrmView.InputTypeT.W_VP,
                Math.Abs(width), slope, Distance.DataEmpty, Distance.DataEmpty, out dw, out diffHeight);

            return diffHeight;
        }
        #endregion
        #region CalcDiffHeight_FromSlopeRatio
        /// <summary>
        /// Delegates to the shared W_GD calculation with the absolute width and only the ratio set;
        /// only the height output is kept.
        /// </summary>
        private static Distance CalcDiffHeight_FromSlopeRatio(Distance width, Distance slopeRatio)
        {
            Distance dw, diffHeight;
            RoadPlanXSectionInputPrmView.CalcComposedPntPrmMain(RoadPlanXSectionInputPrmView.InputTypeT.W_GD,
                Math.Abs(width), Distance.DataEmpty, slopeRatio, Distance.DataEmpty, out dw, out diffHeight);

            return diffHeight;
        }
        #endregion
        #region CalcWidthDiffHeight_FromSlopeRatio
        /// <summary>
        /// Delegates to the shared H_GD calculation with the relative height and the absolute
        /// ratio. Callers apply the side sign to the width it returns.
        /// </summary>
        private static void CalcWidthDiffHeight_FromSlopeRatio(Distance diffHeight, Distance slopeRatioAbs, out Distance dW, out Distance dH)
        {
            RoadPlanXSectionInputPrmView.CalcComposedPntPrmMain(RoadPlanXSectionInputPrmView.InputTypeT.H_GD,
                Distance.DataEmpty, Distance.DataEmpty, Math.Abs(slopeRatioAbs), diffHeight, out dW, out dH);
        }
        #endregion
        #region CalcSlope
        /// <summary>
        /// Slope in percent, as height over absolute width times 100: width -4.0 and height 0.2
        /// give 5.0. A missing or zero height gives 0, not empty.
        /// </summary>
        private static Distance CalcSlope(Distance width, Distance diffHeight)
        {
            Distance slope = 0.0;
            if (diffHeight.HasValue && diffHeight != 0.0)
            {
                slope = diffHeight / Math.Abs(width) * new Distance(100);
            }
            return slope;
        }
        /// <summary>
        /// Width over height, so the ratio takes the height's sign: width 6.0 and height -3.0 give
        /// -2.0. A zero height yields empty, and any ratio beyond ±10 is also blanked, matching the
        /// row's input range.
        /// </summary>
        private static Distance CalcSlopeRatio(Distance widthAbs, Distance diffHeight)
        {
            Distance slopeRatio = (diffHeight == 0.0) ? Distance.DataEmpty : new Distance(Math.Abs(widthAbs) / diffHeight);
            if (Math.Abs(slopeRatio) > 10.0)
            {
                slopeRatio = Distance.DataEmpty;
            }
            return slopeRatio;
        }
        #endregion
        /// <summary>
        /// Finds the centre-type composed point and returns its CLLength in N, 0 in E, and its
        /// Height minus the section's centre Z in Z. Without such a point every component is 0, so
        /// conversions measure from the section centre itself.
        /// </summary>
        private static Coordinate CalcOffset(XSection xSection)
        {
            int index = FindCenterIndex(xSection);
            if ((0 <= index) && (index < xSection.ComposedPoints.Count))
            {
                return new Coordinate( 
                    xSection.ComposedPoints[index].CLLength, 0, xSection.ComposedPoints[index].Height - xSection.CenterCoordinate.Z);
            }

            return new Coordinate(0, 0, 0);
        }
        /// <summary>
        /// Returns the index of the first composed point typed Center, or -1 when there is none or
        /// the section or its list is null. CalcOffset's range check relies on that -1.
        /// </summary>
        private static int FindCenterIndex(XSection xSection)
        {
            if ((xSection != null) && (xSection.ComposedPoints != null))
            {
                return xSection.ComposedPoints.FindIndex(input => input.LocationType == LocationType.Center);
            }

            return -1;
        }

        /// <summary>
        /// Restores the numeric rows from saved parameters. The saved width is side-signed, so its
        /// sign picks the side and its magnitude fills the width: for a road job, -2.5 becomes Left
        /// and 2.5.
        /// </summary>
        public void SetupData()
        {
            StakeoutRoadPointPrmIO prmIO = new StakeoutRoadPointPrmIO();
            prmIO.Read();
            this.ViewRightLeft.Item = GetRealRightLeft(this.DataCenter, prmIO.Width);
            this.ViewWidth.Item = Math.Abs(prmIO.Width);
            this.ViewDiffHeight.Item = prmIO.DiffHeight;
            this.ViewSlope.Item = prmIO.Slope;
            this.ViewSlopeRatio.Item = prmIO.SlopeRatio;
        }

        /// <summary>
        /// Rechecks the target stored by DoWork against the current station with the same test
        /// SetupTargetCoordinate uses.
        /// </summary>
        public bool CheckStationSetupCoord()
        {
            return StakeoutTools.CheckSelectCoord(StakeoutRoadData.StakeoutInfo.TargetCoordinate, DataCenter.CurrentStation);
        }

        /// <summary>
        /// Appends the section's composed points to the point list without clearing it first; a
        /// null section is ignored.
        /// </summary>
        public void SetStakeoutPoint(XSection xSection)
        {
            if (xSection != null)
            {
                this.ViewStakeoutPoint.AddRange(xSection.ComposedPoints);
            }
        }
        /// <summary>
        /// Rebuilds the type list when its size no longer matches what the station and section
        /// allow, then selects the first entry and switches to the saved type if the list holds it.
        /// Visibility is updated in every case.
        /// </summary>
        public void SetStakeoutType(XSection xSection)
        {
            var viewStakeoutType = ViewStakeoutType;
            if (AddRange(this.DataCenter.CurrentStation, xSection, this.AddComposedPoint, ref viewStakeoutType))
            {
                this.ViewStakeoutType.SelectFirstStackList();
                StakeoutRoadPointPrmIO prmIO = new StakeoutRoadPointPrmIO();
                prmIO.Read();
                this.ViewStakeoutType.Item = prmIO.RoadStakeoutType;

            }

            SetVisibleControl();
        }
        /// <summary>
        /// Builds the allowed types. The composed-point type is added only when the section has
        /// composed points and AddComposedPoint is set. All five numeric types are added when the
        /// instrument coordinate has a Z; otherwise only the width type. Only the count is compared
        /// with the existing list, so a list of equal length is kept as is. True means the list was
        /// replaced.
        /// </summary>
        private static bool AddRange(Station station, XSection xSection, bool addComposedPoint, ref View_StakeoutType viewStakeoutType)
        {
            if (viewStakeoutType != null)
            {
                List<RoadPlanXSectionInputPrmView.InputTypeT> list = new List<RoadPlanXSectionInputPrmView.InputTypeT>();

                if (CheckXSectionPresence(xSection) & addComposedPoint)
                {
                    list.Add(RoadPlanXSectionInputPrmView.InputTypeT.ComposedPioint);
                }
                if (station.InstrumentCoordinate.Z.HasValue)
                {
                    list.Add(RoadPlanXSectionInputPrmView.InputTypeT.W_GD);
                    list.Add(RoadPlanXSectionInputPrmView.InputTypeT.W_H);
                    list.Add(RoadPlanXSectionInputPrmView.InputTypeT.W_VP);
                    list.Add(RoadPlanXSectionInputPrmView.InputTypeT.H_GD);
                    list.Add(RoadPlanXSectionInputPrmView.InputTypeT.W);
                }
                else
                {
                    list.Add(RoadPlanXSectionInputPrmView.InputTypeT.W);
                }

                if (!Compare(viewStakeoutType.StackList, list.Count))
                {
                    viewStakeoutType.Clear();
                    viewStakeoutType.AddRange(list);

                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns false for a null list, so a missing list always leads to a rebuild.
        /// </summary>
        private static bool Compare(List<SelectItemData> list, int count)
        {
            if (list == null)
            {
                return false;
            }

            return list.Count == count;
        }
        #endregion

        #region BaseComposedPointSelectMapView
        /// <summary>
        /// Point selection is handled in OnSetEntitySelected; this override and OnDeleteLayer are
        /// empty.
        /// </summary>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
        }
        public override void OnDeleteLayer(CadControl cadControl)
        {
        }
        #endregion

        #region 静的関数
        /// <summary>
        /// Option menu actions; Prev and Next are offered only for plan sections.
        /// </summary>
        public enum OptionMenuItem
        {
            Station,
            Prev,
            Next,
            // Names the Android screens use.
            StationSetup = Station,
            Previous = Prev,
        }
        /// <summary>
        /// Finds a coordinate's position on the road with RoadCalc.CalcAsBuilt, then subtracts the
        /// centre point's CLLength from the offset distance so it is measured from the centre
        /// point, like the user's width. For example, an as-built offset of -2.5 with a centre
        /// CLLength of 0.5 gives -3.0. Returns null when an input is null or no position is found.
        /// </summary>
        internal static RoadPosition CalcRoadPosition(DataCenter dataCenter, XSection xSection, Coordinate coordinate)
        {
            if (dataCenter != null && xSection != null)
            {
                RoadPosition roadPosition = RoadCalc.CalcAsBuilt(dataCenter, coordinate);
                if (roadPosition != null)
                {
                    Coordinate offset = CalcOffset(xSection);
                    roadPosition.OffsetDist -= offset.N;
                    roadPosition.OffsetCoord = new Coordinate(roadPosition.OffsetCoord.N, roadPosition.OffsetCoord.E, roadPosition.OffsetCoord.Z - offset.E);

                    return roadPosition;
                }
            }

            return null;
        } 

        /// <summary>
        /// Derives the centre-relative width and the slope percent from the road position DoWork
        /// stored. Fails when there is no section or no position.
        /// </summary>
        internal static bool CalcWidthSlope(StakeoutRoadPointLogic data, ref Distance width, ref Distance slope)
        {
            if (data != null && data.XSection != null && data.RoadPlan != null)
            {
                width = data.RoadPlan.OffsetDist;
                slope = CalcSlopeFromXSection(data.XSection, data.RoadPlan.OffsetCoord, width);
                return true;
            }

            return false;
        } 
        /// <summary>
        /// Takes the position's Z minus the centre height (missing parts taken as 0) as the height,
        /// then converts it with CalcSlope.
        /// </summary>
        private static Distance CalcSlopeFromXSection(XSection xSection, Coordinate coord, Distance width)
        {
            if (xSection != null)
            {
                Distance centerHeight = CalcCengerHeight(xSection, false);
                Distance diffHeight = RoundCalc.Subtract(coord.Z, centerHeight);
                return CalcSlope(width, diffHeight);
            }

            return Distance.DataEmpty;
        }
        /// <summary>
        /// Turns a side plus an absolute width into a signed CLLength offset. Roads use Right as
        /// positive, river structures use Right as negative. Road Left 3.0 gives -3.0, and river
        /// Right 3.0 also gives -3.0.
        /// </summary>
        internal static Distance GetRealWidth(DataCenter dataCenter, RightLeft rightLeft, Distance widthAbs)
        {
            Distance sign = Distance.DataEmpty;
            if (IsStructureTypeRiver(dataCenter))
            {
                sign = rightLeft == RightLeft.Right ? -1 : 1;
            }
            else
            {
                sign = rightLeft == RightLeft.Right ? 1 : -1;
            }

            return sign * widthAbs;
        } 
        /// <summary>
        /// Inverse of GetRealWidth's sign rule. A width of exactly 0 maps to Right for roads and to
        /// Left for rivers, following IsRight.
        /// </summary>
        internal static RightLeft GetRealRightLeft(DataCenter dataCenter, Distance width)
        {
            return IsRight(dataCenter, width) ? RightLeft.Right : RightLeft.Left;
        }
        /// <summary>
        /// Builds a point name from the section name, a right or left resource label, and the
        /// absolute width formatted with M3. When the width compares equal to 0, the section name
        /// is used alone. A null DataCenter or an empty section name gives an empty string.
        /// </summary>
        internal static string GetStkeoutPointName(DataCenter dataCenter, string centerName, Distance clLength)
        {
            if (dataCenter != null && !string.IsNullOrEmpty(centerName))
            {
                string name = centerName;

                if (RoundCalc.Compare(clLength, 0.0) != 0)
                {
                    bool isRight = IsRight(dataCenter, clLength);
                    clLength = Math.Abs(clLength);

                    string riOrLe = isRight ? Properties.Resources.StakeoutRoad_PointRight : Properties.Resources.StakeoutRoad_PointLeft;

                    name = name + riOrLe + clLength.ToString("M3");
                }

                return name;
            }

            return string.Empty;
        }
        /// <summary>
        /// Gets the side from a signed width: for roads, a width of 0 or more is Right; for rivers,
        /// a width below 0 is Right.
        /// </summary>
        private static bool IsRight(DataCenter dataCenter, Distance width)
        {
            if (IsStructureTypeRiver(dataCenter))
            {
                return width < 0;
            }
            else
            {
                return width >= 0;
            }
        }
        /// <summary>
        /// River and PaviorRiver jobs reverse the width sign convention; a null DataCenter counts
        /// as non-river.
        /// </summary>
        private static bool IsStructureTypeRiver(DataCenter dataCenter)
        {
            if (dataCenter != null)
            {
                switch (dataCenter.JobInfo.StructureType)
                {
                    case StructureType.River:
                    case StructureType.PaviorRiver:
                        return true;
                }
                return false;
            }

            return false;
        } 

        #endregion
        #region OptionMenuDatas
        /// <summary>
        /// Built on each read. Previous and next section appear only for plan sections, and station
        /// setup only when the instrument connection is not GNSS.
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get 
            {
                List<SelectItemData> optionMenuDatas = new List<SelectItemData>();
                if (!this.StakeoutRoadData.IsUserXSection)
                {
                    SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_XSectionPrev, OptionMenuItem.Prev, ref optionMenuDatas);
                    SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_XSectionNext, OptionMenuItem.Next, ref optionMenuDatas);
                }
                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    SelectItemData.AddMenuItem(Properties.Resources.MainMenu_StationSetup, OptionMenuItem.Station, ref optionMenuDatas);
                }

                return optionMenuDatas;
            }
        }

        #endregion

        #region ViewInputType
        /// <summary>
        /// Selection row holding InputTypeT values, each shown with a label made from resource
        /// strings.
        /// </summary>
        public class View_StakeoutType : ViewObject
        {
            public View_StakeoutType()
                : base()
            {
                ViewControlType = ViewControlType.Select;
            }

            /// <summary>
            /// Returns the selected type, or a value one below the enum's default when the selected
            /// data is not an InputTypeT.
            /// </summary>
            public RoadPlanXSectionInputPrmView.InputTypeT Item
            {
                get
                {
                    if (this.SelectItemData.Data.GetType() == typeof(RoadPlanXSectionInputPrmView.InputTypeT))
                    {
                        return (RoadPlanXSectionInputPrmView.InputTypeT)this.SelectItemData.Data;
                    }

                    return default(RoadPlanXSectionInputPrmView.InputTypeT) - 1;
                }
                // Changes the selection only when the value is in the list and differs from the
                // current one, so assigning a type the list does not hold is ignored.
                set
                {
                    if (null != this.StackList.Find(input => (RoadPlanXSectionInputPrmView.InputTypeT)input.Data == value))
                    {
                        if ((RoadPlanXSectionInputPrmView.InputTypeT)this.SelectItemData.Data != value)
                        {
                            SetData(value, ToString(value));
                        }
                    }
                }
            }

            /// <summary>
            /// Wraps each added type in a SelectItemData carrying its display label; null items are
            /// skipped.
            /// </summary>
            protected override void OnStackListAdd<T>(T item)
            {
                object item2 = item;
                if (item2 != null)
                {
                    RoadPlanXSectionInputPrmView.InputTypeT data = (RoadPlanXSectionInputPrmView.InputTypeT)item2;
                    var select = new SelectItemData(item2, ToString(data));

                    this.StackList.Add(select);
                }
            }

            public override string ToString()
            {
                return this.SelectItemData.Text;
            }
            
            /// <summary>
            /// Each label combines the width, relative height, slope and slope ratio resource
            /// strings to reflect that type's inputs; an unlisted type gets an empty label.
            /// </summary>
            private static string ToString(RoadPlanXSectionInputPrmView.InputTypeT type)
            {
                switch (type)
                {
                    case RoadPlanXSectionInputPrmView.InputTypeT.ComposedPioint:
                        return Properties.Resources.CommonRoad_ComposedPioint;
                    case RoadPlanXSectionInputPrmView.InputTypeT.W_H:
                        return AddString(Properties.Resources.CommonRoad_Width_FromCenterPoint, Properties.Resources.CommonRoad_RelativeHeight);
                    case RoadPlanXSectionInputPrmView.InputTypeT.W_VP:
                        return AddString(Properties.Resources.CommonRoad_Width_FromCenterPoint, Properties.Resources.CommonRoad_Slope);
                    case RoadPlanXSectionInputPrmView.InputTypeT.W_GD:
                        return AddString(Properties.Resources.CommonRoad_Width_FromCenterPoint, Properties.Resources.CommonRoad_SlopeRatio);
                    case RoadPlanXSectionInputPrmView.InputTypeT.W:
                        return Properties.Resources.CommonRoad_Width_FromCenterPoint;
                    case RoadPlanXSectionInputPrmView.InputTypeT.H_GD:
                        return AddString(Properties.Resources.CommonRoad_RelativeHeight, Properties.Resources.CommonRoad_SlopeRatio);
                }

                return string.Empty;
            }
            /// <summary>
            /// Joins two labels with a hyphen, as in width-relative height.
            /// </summary>
            private static string AddString(string inputA, string inputB)
            {
                return string.Format("{0}-{1}", inputA, inputB);
            }
        } 
        #endregion

    }
}
