/*
 * Builds the settings screen for staking out a corner cut-off, and moves its values between the
 * screen and a StakeoutCornerLogic object. Three nested selector views map the corner-style and
 * cut-off-style enums to localized labels. The outer view lists them in ViewList next to distance,
 * count and division-way inputs. The selection handlers call one another so that only the inputs
 * for the chosen corner type, cut-off style and division way are visible. OnInitialzeView loads
 * the logic object into the inputs; OnGetViewData and DoWork copy the inputs back, save them
 * through StakeoutCornerPrmIO and write each numeric field's stack.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class StakeoutCornerPrmView : BaseReferencePositionView
    {
        #region CornerType
        /// <summary>
        /// Selector whose choices are Line and then Curve; Item reads and writes the chosen
        /// CornerStyle together with its localized label.
        /// </summary>
        public class ViewCornerCutOffType : ViewObject
        {
            public ViewCornerCutOffType()
            {
                StackList.Add(new SelectItemData(
                    StakeoutCornerLogic.CornerStyle.Line,
                    ToString(StakeoutCornerLogic.CornerStyle.Line)));

                StackList.Add(new SelectItemData(
                    StakeoutCornerLogic.CornerStyle.Curve,
                    ToString(StakeoutCornerLogic.CornerStyle.Curve)));
        
                ViewControlType = ViewControlType.Select;
            }

            public StakeoutCornerLogic.CornerStyle Item
            {
                // The getter casts the stored selection data back to CornerStyle, so every entry
                // added to StackList must carry a CornerStyle value, as the constructor's entries
                // do.
                get {return (StakeoutCornerLogic.CornerStyle) SelectItemData.Data;}
                // The label is computed from the same value, so the shown text always matches the
                // enum that Item returns.
                set { SetData(value, ToString(value)); }
            }

            public override string ToString()
            {
                // Returns the label of the current selection; the static overload below is the one
                // that maps an arbitrary enum value to text.
                return SelectItemData.Text;
            }

            private static string ToString(StakeoutCornerLogic.CornerStyle item)
            {
                switch (item)
                {
                    case StakeoutCornerLogic.CornerStyle.Line:
                        {
                            return Resources.RoadManagerRoad_Line;
                        }
                    case StakeoutCornerLogic.CornerStyle.Curve:
                        {
                            return Resources.RoadManagerRoad_Curve;
                        }
                    default:
                        break;
                }

                // Any value other than Line or Curve, such as an integer cast to CornerStyle that
                // the enum does not define, falls through the switch and is shown with the Line
                // label.
                return Resources.RoadManagerRoad_Line;
            }
        }
        #endregion

        #region LineStyle
        /// <summary>
        /// Selector for how a straight cut-off is specified: by cut-off length, by two point
        /// distances, or by a perpendicular length. Each choice matches one branch of
        /// lineStyleSelectdChaged.
        /// </summary>
        public class ViewCornerCutOffLineType : ViewObject
        {
            public ViewCornerCutOffLineType()
            {
                StackList.Add(new SelectItemData(
                    CornerCutOffLineType.CutOffLength,
                    ToString(CornerCutOffLineType.CutOffLength)));

                StackList.Add(new SelectItemData(
                    CornerCutOffLineType.PointDistance,
                    ToString(CornerCutOffLineType.PointDistance)));

                StackList.Add(new SelectItemData(
                    CornerCutOffLineType.PerpendicularLine,
                    ToString(CornerCutOffLineType.PerpendicularLine)));

                ViewControlType = ViewControlType.Select;
            }

            public CornerCutOffLineType Item
            {
                get { return (CornerCutOffLineType)SelectItemData.Data; }
                set { SetData(value, ToString( value)); }
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }

            private static string ToString(CornerCutOffLineType item)
            {
                switch (item)
                {
                    case CornerCutOffLineType.CutOffLength:
                        {
                            return Resources.StakeoutCorner_CornerLength;
                        }
                    case CornerCutOffLineType.PointDistance:
                        {
                            return Resources.StakeoutCornaer_PointDistance;
                        }
                    case CornerCutOffLineType.PerpendicularLine:
                        {
                            return Resources.StakeoutCorner_PerpendicularLength;
                        }
                    default:
                        break;
                }

                // Unlisted values fall back to the cut-off length label, the same as the first
                // entry.
                return Resources.StakeoutCorner_CornerLength;
            }
        }
        #endregion

        #region CurveStyle
        /// <summary>
        /// Selector for how a curved cut-off is specified: by cut-off length or by radius. The
        /// cut-off length entry shares its label with the line selector's first entry.
        /// </summary>
        public class ViewCornerCutOffCurveType : ViewObject
        {
            public ViewCornerCutOffCurveType()
            {
                StackList.Add(new SelectItemData(
                    CornerCutOffCurveType.CutOffLength,
                    ToString(CornerCutOffCurveType.CutOffLength)));

                StackList.Add(new SelectItemData(
                    CornerCutOffCurveType.Radius,
                    ToString(CornerCutOffCurveType.Radius)));

                ViewControlType = ViewControlType.Select;
            }

            public CornerCutOffCurveType Item
            {
                get { return (CornerCutOffCurveType)SelectItemData.Data; }
                set { SetData(value, ToString(value)); }
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }

            private static string ToString(CornerCutOffCurveType item)
            {
                switch (item)
                {
                    case CornerCutOffCurveType.CutOffLength:
                        {
                            return Resources.StakeoutCorner_CornerLength;
                        }
                    case CornerCutOffCurveType.Radius:
                        {
                            return Resources.CommonRoad_Radius;
                        }
                    default:
                        break;
                }

                // Unlisted values fall back to the cut-off length label.
                return Resources.StakeoutCorner_CornerLength;
            }
        }
        #endregion

        /// <summary>
        /// Logic object given to the constructor; OnInitialzeView reads it and GetViewData writes
        /// the screen values into it. It may be null, in which case both do nothing with it.
        /// </summary>
        private StakeoutCornerLogic Data { get; set; }

        public StakeoutCornerPrmView(StakeoutCornerLogic data)
        {
            Data = data;
            Initalize();
        }

        /// <summary>
        /// Creates every input in a fixed order and sets its default selection, label, bounds and
        /// stack path. Visibility is not set here; it is decided only by the selection handlers
        /// below.
        /// </summary>
        void Initalize()
        {
            ViewList = new List<BaseViewObject>();

            LayoutType = LayoutType.Setting;

            ViewTitle = Resources.MainMenu_Stakeout_Corner;

            ViewCornerType = new ViewCornerCutOffType();
            ViewCornerType.TextMain = Resources.StakeoutCorner_CornerType;
            // Defaults before any stored data is loaded: a Line corner with cut-off length style.
            // The curve style and division way get defaults further down.
            ViewCornerType.Item = StakeoutCornerLogic.CornerStyle.Line;
            ViewCornerType.SelectedChanged += cornerTypeSelectedChanged;

            ViewList.Add(ViewCornerType);

            ViewLineStyle = new ViewCornerCutOffLineType();
            ViewLineStyle.TextMain = Resources.StakeoutCorner_CornerLineCurveStyle;
            ViewLineStyle.Item = CornerCutOffLineType.CutOffLength;
            ViewLineStyle.SelectedChanged += lineStyleSelectdChaged;

            ViewList.Add(ViewLineStyle);

            ViewCurveStyle = new ViewCornerCutOffCurveType();
            ViewCurveStyle.TextMain = Resources.StakeoutCorner_CornerLineCurveStyle;
            ViewCurveStyle.Item = CornerCutOffCurveType.CutOffLength;
            ViewCurveStyle.SelectedChanged += curveStyleSelectdChaged;

            ViewList.Add(ViewCurveStyle);

            ViewPointDistance1 = new ViewDistance();
            ViewPointDistance1.TextMain = Resources.StakeoutCorner_PointDistance1;
            // Both point distances are bounded to 0.01 through 99.99, a narrower range than the
            // length and radius inputs below.
            ViewPointDistance1.Min = (Distance) 0.01;
            ViewPointDistance1.Max = (Distance) 99.99;
            // Each numeric input gets its own stack path under Corner, and GetViewData calls
            // WriteStack on each of them after saving.
            ViewPointDistance1.StackPath = StackTool.GetStackPath(null, @"Corner\PointDistance1");

            ViewList.Add(ViewPointDistance1);

            ViewPointDistance2 = new ViewDistance();
            ViewPointDistance2.TextMain = Resources.StakeoutCorner_PointDistance2;
            ViewPointDistance2.Min = (Distance) 0.01;
            ViewPointDistance2.Max = (Distance) 99.99;
            ViewPointDistance2.StackPath = StackTool.GetStackPath(null, @"Corner\PointDistance2");

            ViewList.Add(ViewPointDistance2);

            // This single cut-off length input serves both the Line and the Curve corner types;
            // the line and curve style handlers each decide whether it is shown.
            ViewCutOffLength = new ViewDistance();
            ViewCutOffLength.TextMain = Resources.StakeoutCorner_CornerLength;
            ViewCutOffLength.Min = (Distance) 0.01;
            ViewCutOffLength.Max = (Distance) 9999.99;
            ViewCutOffLength.StackPath = StackTool.GetStackPath(null, @"Corner\CutOffLength");

            ViewList.Add(ViewCutOffLength);

            ViewPerpendicularLength = new ViewDistance();
            ViewPerpendicularLength.TextMain = Resources.StakeoutCorner_PerpendicularLength;
            ViewPerpendicularLength.Min = (Distance) 0.01;
            ViewPerpendicularLength.Max = (Distance) 9999.99;
            ViewPerpendicularLength.StackPath = StackTool.GetStackPath(null, @"Corner\PerpendicularLength");

            ViewList.Add(ViewPerpendicularLength);

            ViewRadius = new ViewDistance();
            ViewRadius.TextMain = Resources.CommonRoad_Radius;
            ViewRadius.Min = (Distance) 0.01;
            ViewRadius.Max = (Distance) 9999.99;
            ViewRadius.StackPath = StackTool.GetStackPath(null, @"Corner\Radius");

            ViewList.Add(ViewRadius);

            // Reuses the division-way selector type from the line division screen, so the Division
            // and Pitch choices here are the same as on that screen.
            ViewDivisionWay = new StakeoutDivisionLineReferencePositionView.ViewPointNumDefinition();
            ViewDivisionWay.TextMain = Resources.StakeoutDivision_DivisionWay;
            ViewDivisionWay.Item = BaseStakeoutDivisionLogic.Division_Way.Division;
            ViewDivisionWay.SelectedChanged = divisionWaySelectedChanged;

            ViewList.Add(ViewDivisionWay);

            // The division count runs from 2 through 100 and is shown only when the way is
            // Division; the pitch input below is shown only when the way is Pitch.
            ViewDivisionNum = new ViewInt();
            ViewDivisionNum.TextMain = Resources.StakeoutDivision_DivisionNum;
            ViewDivisionNum.Min = 2;
            ViewDivisionNum.Max = 100;
            ViewDivisionNum.StackPath = StackTool.GetStackPath(null, @"Corner\DivNum");

            ViewList.Add(ViewDivisionNum);

            ViewDivisionPitch = new ViewDistance();
            ViewDivisionPitch.TextMain = Resources.StakeoutDivision_DivisionPitch;
            ViewDivisionPitch.Min = (Distance) 0.01;
            ViewDivisionPitch.Max = (Distance) 999.99;
            ViewDivisionPitch.StackPath = StackTool.GetStackPath(null, @"Corner\Pitch");

            ViewList.Add(ViewDivisionPitch);
        }

        /// <summary>
        /// Refreshes every dependent row when the corner type changes. It first hides the other
        /// type's inputs, then shows the matching style selector, then reruns that style's handler
        /// and the division handler. Example: switching to Curve with curve style Radius and way
        /// Pitch leaves visible the curve style, radius, division way and pitch rows, and hides
        /// cut-off length, both point distances, perpendicular length, line style and division
        /// count.
        /// </summary>
        void cornerTypeSelectedChanged(object sender, EventArgs e)
        {
            try
            {
                switch (ViewCornerType.Item)
                {
                    case StakeoutCornerLogic.CornerStyle.Line:
                        {
                            // Hides the radius and the shared cut-off length.
                            // lineStyleSelectdChaged then shows cut-off length again if that is
                            // the selected line style.
                            SetVisibleCurve();

                            ViewLineStyle.Visible = true;
                            ViewCurveStyle.Visible = false;

                            // The handlers are called directly with the incoming sender and
                            // arguments, so the visibility is the same as if the user had just
                            // picked the current style.
                            lineStyleSelectdChaged(sender, e);
                            // For a Line corner this hides all three division rows, because
                            // divisionWaySelectedChanged shows them only for Curve.
                            divisionWaySelectedChanged(sender, e);
                        }
                        break;
                    case StakeoutCornerLogic.CornerStyle.Curve:
                        {
                            // Hides the cut-off length and the three line-only inputs;
                            // curveStyleSelectdChaged then shows either cut-off length or radius.
                            SetVisibleLine();

                            ViewLineStyle.Visible = false;
                            ViewCurveStyle.Visible = true;

                            curveStyleSelectdChaged(sender, e);
                            divisionWaySelectedChanged(sender, e);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                // Any exception is shown in a message box instead of leaving the event handler, so
                // a failed refresh can leave visibility partly updated.
                MesBox.ShowUnexpected(exc);
            }
        }

        /// <summary>
        /// Hides every input used by the line styles, including the shared cut-off length. It is
        /// called when Curve is chosen.
        /// </summary>
        void SetVisibleLine()
        {
            ViewCutOffLength.Visible = false;

            ViewPointDistance1.Visible = false;
            ViewPointDistance2.Visible = false;
            ViewPerpendicularLength.Visible = false;
        }

        /// <summary>
        /// Hides the inputs used by the curve styles, including the shared cut-off length. It is
        /// called when Line is chosen.
        /// </summary>
        void SetVisibleCurve()
        {
            ViewCutOffLength.Visible = false;

            ViewRadius.Visible = false;
        }

        /// <summary>
        /// Shows exactly one group of line inputs: the cut-off length, both point distances, or the
        /// perpendicular length. It does not touch the radius, so the caller must hide that first,
        /// as cornerTypeSelectedChanged does.
        /// </summary>
        void lineStyleSelectdChaged(object sender, EventArgs e)
        {
            try
            {
                switch (ViewLineStyle.Item)
                {
                    case CornerCutOffLineType.CutOffLength:
                        {
                            ViewCutOffLength.Visible = true;

                            ViewPointDistance1.Visible = false;
                            ViewPointDistance2.Visible = false;
                            ViewPerpendicularLength.Visible = false;
                        }
                        break;
                    case CornerCutOffLineType.PointDistance:
                        {
                            ViewCutOffLength.Visible = false;

                            ViewPointDistance1.Visible = true;
                            ViewPointDistance2.Visible = true;
                            ViewPerpendicularLength.Visible = false;
                        }
                        break;
                    case CornerCutOffLineType.PerpendicularLine:
                        {
                            ViewCutOffLength.Visible = false;

                            ViewPointDistance1.Visible = false;
                            ViewPointDistance2.Visible = false;
                            ViewPerpendicularLength.Visible = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                MesBox.ShowUnexpected(exc);
            }
        }

        /// <summary>
        /// Shows either the cut-off length or the radius for a curved corner. It then reapplies the
        /// division rows, because these depend on the corner type.
        /// </summary>
        void curveStyleSelectdChaged(object sender, EventArgs e)
        {
            try
            {
                switch (ViewCurveStyle.Item)
                {
                    case CornerCutOffCurveType.CutOffLength:
                        {
                            ViewCutOffLength.Visible = true;

                            ViewRadius.Visible = false;
                            divisionWaySelectedChanged(sender, e);
                        }
                        break;
                    case CornerCutOffCurveType.Radius:
                        {
                            ViewCutOffLength.Visible = false;

                            ViewRadius.Visible = true;
                            divisionWaySelectedChanged(sender, e);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                MesBox.ShowUnexpected(exc);
            }
        }

        /// <summary>
        /// Division rows apply only to Curve corners. For any other corner type all three are
        /// hidden, whatever way is selected. For Curve the way selector is shown, together with
        /// either the count (Division) or the pitch (Pitch).
        /// </summary>
        void divisionWaySelectedChanged(object sender, EventArgs e)
        {
            try
            {
                // The corner type is checked before the way, so selecting a way while the corner
                // is Line still hides everything.
                if (ViewCornerType.Item != StakeoutCornerLogic.CornerStyle.Curve)
                {
                    ViewDivisionWay.Visible = false;
                    ViewDivisionNum.Visible = false;
                    ViewDivisionPitch.Visible = false;
                    return;
                }

                switch (ViewDivisionWay.Item)
                {
                    case BaseStakeoutDivisionLogic.Division_Way.Division:
                        {
                            ViewDivisionWay.Visible = true;
                            ViewDivisionNum.Visible = true;
                            ViewDivisionPitch.Visible = false;
                        }
                        break;
                    case BaseStakeoutDivisionLogic.Division_Way.Pitch:
                        {
                            ViewDivisionWay.Visible = true;

                            ViewDivisionNum.Visible = false;
                            ViewDivisionPitch.Visible = true;
                        }
                        break;
                    default:
                        // An unlisted way leaves the three rows as they were.
                        break;
                }
            }
            catch (Exception exc)
            {
                MesBox.ShowUnexpected(exc);
            }
        }

        public ViewCornerCutOffType ViewCornerType { get; set; }

        public ViewCornerCutOffLineType ViewLineStyle { get; set; }

        public ViewDistance ViewPointDistance1 { get; set; }

        public ViewDistance ViewPointDistance2 { get; set; }

        public ViewDistance ViewCutOffLength { get; set; }

        public ViewDistance ViewPerpendicularLength { get; set; }

        public ViewCornerCutOffCurveType ViewCurveStyle { get; set; }

        public ViewDistance ViewRadius { get; set; }

        /// <summary>
        /// The division way and count have private setters because only Initalize creates them; the
        /// other inputs can be replaced from outside.
        /// </summary>
        public StakeoutDivisionLineReferencePositionView.ViewPointNumDefinition ViewDivisionWay { get; private set; }

        public ViewInt ViewDivisionNum { get; private set; }

        public ViewDistance ViewDivisionPitch { get; set; }

        public SurveyCoordinate TargetCoordinate { get; private set; }

        /// <summary>
        /// Copies the screen into Data and saves it, then returns true whatever happened.
        /// Exceptions from reading or writing are not caught here.
        /// </summary>
        public bool DoWork()
        {
            var curveData = Data;
            // GetViewData changes only members of the object, never the reference, so passing a
            // local copy by ref has the same effect as passing Data.
            GetViewData(ref curveData);

            return true;
        }

        /// <summary>
        /// Reads the stored settings first, then assigns each field to both the logic object and
        /// the IO object in one chained statement, so the two always receive the same view values.
        /// It then writes the IO object and each numeric input's stack. When data is null the
        /// settings are still read, but nothing is assigned or written.
        /// </summary>
        private void GetViewData(ref StakeoutCornerLogic data)
        {
            StakeoutCornerPrmIO LogicData = new StakeoutCornerPrmIO();
            // Read runs before the assignments, so any stored values these lines do not set are
            // kept when Write saves the object.
            LogicData.Read();

            if (data != null)
            {
                // All styles and inputs are copied whether or not they are currently visible. A
                // hidden input's last value is still saved, for example the radius while the
                // corner type is Line.
                LogicData.CornerType = data.CornerType = this.ViewCornerType.Item;
                LogicData.LineStyle = data.LineStyle = this.ViewLineStyle.Item;
                LogicData.CurveStyle = data.CurveStyle = this.ViewCurveStyle.Item;
                LogicData.PointDistance1 = data.PointDistance1 = this.ViewPointDistance1.Item;
                LogicData.PointDistance2 = data.PointDistance2 = this.ViewPointDistance2.Item;
                LogicData.CutOffLength = data.CutOffLength = this.ViewCutOffLength.Item;
                LogicData.PerpendicularLength = data.PerpendicularLength = this.ViewPerpendicularLength.Item;
                LogicData.Radius = data.Radius = this.ViewRadius.Item;

                LogicData.DivisionWay = data.DivisionWay = this.ViewDivisionWay.Item;
                LogicData.CircleDivisionNum = data.CircleDivisionNum = this.ViewDivisionNum.Item;
                LogicData.CircleDivisionPitch = data.CircleDivisionPitch = this.ViewDivisionPitch.Item;

                // Saving happens only after every field has been assigned. Moving Write above the
                // assignments would store the old values.
                LogicData.Write();

                // Only the numeric inputs have stack paths, so the three selectors are saved only
                // through StakeoutCornerPrmIO.
                this.ViewPointDistance1.WriteStack();
                this.ViewPointDistance2.WriteStack();
                this.ViewCutOffLength.WriteStack();
                this.ViewPerpendicularLength.WriteStack();
                this.ViewRadius.WriteStack();
                this.ViewDivisionNum.WriteStack();
                this.ViewDivisionPitch.WriteStack();
            }
        }

        /// <summary>
        /// Loads Data into the inputs when the view is initialized. With a null Data the defaults
        /// from Initalize stay.
        /// </summary>
        public override void OnInitialzeView()
        {
            var curveData = Data;

            if (curveData != null)
            {
                this.ViewPointDistance1.Item = curveData.PointDistance1;
                this.ViewPointDistance2.Item = curveData.PointDistance2;
                this.ViewCutOffLength.Item = curveData.CutOffLength;
                this.ViewPerpendicularLength.Item = curveData.PerpendicularLength;
                this.ViewRadius.Item = curveData.Radius;

                this.ViewDivisionNum.Item = curveData.CircleDivisionNum;
                this.ViewDivisionPitch.Item = curveData.CircleDivisionPitch;
                this.ViewDivisionWay.Item = curveData.DivisionWay;

                // The style and way selectors are loaded before the corner type, because
                // cornerTypeSelectedChanged reads ViewLineStyle, ViewCurveStyle and
                // ViewDivisionWay to decide which rows to show.
                this.ViewLineStyle.Item = curveData.LineStyle;
                this.ViewCurveStyle.Item = curveData.CurveStyle;

                // Set last so the corner type is applied once the selectors it depends on already
                // hold their loaded values.
                this.ViewCornerType.Item = curveData.CornerType;
            }
        }

        /// <summary>
        /// Same save path as DoWork, without the return value.
        /// </summary>
        public override void OnGetViewData()
        {
            var curveData = Data;
            GetViewData(ref curveData);
        }
    }
}
