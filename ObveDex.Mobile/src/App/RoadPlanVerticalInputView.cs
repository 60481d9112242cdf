/*
 * Holds the settings screen for entering or editing one vertical alignment point. The screen has
 * an input method (line or curve), an elevation and a curve length. InitialzeView clears the
 * fields and, for an existing record, loads it into EditPviPnt and the fields. DoWork passes the
 * entered values through the VerticalTool checks, saves the point, and then reassigns the point
 * types of the whole vertical. InitialzeView has to run before DoWork, because EditPviPnt decides
 * whether the save edits a loaded record or builds a new one. The nested element type supplies the
 * two-entry line/curve selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;
using static ObveDex.Mobile.App.RoadPlanVerticalInputView;

namespace ObveDex.Mobile.App
{
    public class RoadPlanVerticalInputView : BaseXSectionUserSelectView
    {
        #region Constructor

        public RoadPlanVerticalInputView(DataCenter dataCenter) : base(dataCenter)
        {
            // The fields are built once here; InitialzeView only resets and refills their values.
            Initialize();
        }

        private void Initialize()
        {
            LayoutType = LayoutType.Setting;
            ViewTitle = Resources.RoadPlanVertical_Title;
            ViewXSectionName.TextMain = Resources.RoadPlanVertical_PointName;

            ViewVerticalElementType = new ViewVerticalElement_Type();
            ViewVerticalElementType.TextMain = Resources.CommonDetail_InputMethod;
            // The length field is shown only while Curve is selected, because a line point always
            // gets a VCL of 0 when saved.
            ViewVerticalElementType.SelectedChanged += typeSlectedChanged;
            ViewList.Add(ViewVerticalElementType);

            ViewElevation = new ViewDistance();
            ViewElevation.TextMain = Resources.CommonDetail_Elevation;
            // The elevation accepts -999.99 to 9999.99. The length accepts 0 to 9999.99, but a
            // curve with length 0 is still rejected later by CheckCurveLength.
            ViewElevation.Min = -999.99;
            ViewElevation.Max = 9999.99;
            // DoWork calls WriteStack only after the input checks pass, so only accepted values
            // are stored under this path.
            ViewElevation.StackPath = StackTool.GetStackPath(null, "RoadPlanVertical\\Elevation");
            ViewList.Add(ViewElevation);

            ViewLength = new ViewDistance();
            ViewLength.TextMain = Resources.RoadPlanVertical_CurveLength;
            ViewLength.Min = 0.00;
            ViewLength.Max = 9999.99;
            ViewLength.StackPath = StackTool.GetStackPath(null, "RoadPlanVertical\\CurveLength");
            ViewList.Add(ViewLength);
        }

        private void typeSlectedChanged(object sender, EventArgs e)
        {
            // Only the two enum values exist, so every selection lands in one of these cases.
            switch (ViewVerticalElementType.Item)
            {
                case VerticalTool.InputElementType.Line:
                    ViewLength.Visible = false;
                    break;

                case VerticalTool.InputElementType.Curve:
                    ViewLength.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Null means a new point. When not null, VerticalTool writes the entered values onto this
        /// same object, and its PVIPntID decides between update and insert.
        /// </summary>
        private DbPVIPnt EditPviPnt { get; set; }

        public ViewDistance ViewElevation { get; private set; }
        public ViewDistance ViewLength { get; private set; }
        public ViewVerticalElement_Type ViewVerticalElementType { get; private set; }

        #region Override

        /// <summary>
        /// This view has no option menu.
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas => null;

        public override List<SelectItemData> PopupMenu
        {
            get
            {
                var menu = new List<SelectItemData>();
                // The popup offers a single entry, the element coordinate selection.
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_ElementCoordSelect, PopupMenuItem.Select, ref menu);
                return menu;
            }
        }

        #endregion Override

        #region Public Method

        /// <summary>
        /// Defaults are set first so values from an earlier use never carry over. A record is
        /// loaded only when id is positive and index is -1. For example, id 12 with index -1 loads
        /// record 12, while id 12 with index 3 leaves an empty new-point form. If the record is not
        /// found, the form also stays a new point.
        /// </summary>
        public void InitialzeView(int id, int index)
        {
            ViewXSectionName.Item = string.Empty;
            ViewElevation.Item = 0.00;
            ViewLength.Item = 0.00;
            ViewVerticalElementType.Item = VerticalTool.InputElementType.Line;
            EditPviPnt = null;

            if (id > 0 && index == -1)
            {
                var pviPnt = DbPVIPnt.SearchDB(DataCenter.DBConnection, id);
                if (pviPnt != null)
                {
                    EditPviPnt = pviPnt;
                    ViewXSectionName.Item = XSectionControlEx.GetXsectionName(DataCenter, pviPnt.CumulativeDist);
                    ViewElevation.Item = pviPnt.PH;
                    var isTypeLine = VerticalTool.IsVerticalTypeLine(pviPnt);
                    // A curve shows its stored VCL and a line shows 0, matching what the type
                    // selector is set to on the next line.
                    ViewLength.Item = !isTypeLine ? pviPnt.VCL : (Distance)0.00;
                    ViewVerticalElementType.Item = isTypeLine ? VerticalTool.InputElementType.Line : VerticalTool.InputElementType.Curve;
                }
            }
        }

        #region DoWork

        /// <summary>
        /// Runs the save as a chain: curve length, station and overlap checks, database write, then
        /// type repair. Any failing step returns false at once, so later steps never run on
        /// rejected input.
        /// </summary>
        public async Task<bool> DoWork(int index)
        {
            if (!VerticalTool.CheckCurveLength(ViewVerticalElementType.Item, ViewLength.Item))
            {
                return false;
            }

            // With no cross-section chosen, the point is placed at cumulative distance 0.
            var cumulativDist = UserXSection != null ? UserXSection.CumulativDist : (Distance)0.00;
            if (await VerticalTool.CheckInputData(DataCenter, EditPviPnt, ViewVerticalElementType.Item, ViewLength.Item, ViewElevation.Item, cumulativDist))
            {
                // Input history is written once the checks pass, before the database write.
                ViewElevation.WriteStack();
                ViewLength.WriteStack();
            }
            else
            {
                return false;
            }

            if (!VerticalTool.AddToDB(DataCenter, EditPviPnt, ViewVerticalElementType.Item, ViewLength.Item, ViewElevation.Item, cumulativDist))
            {
                return false;
            }

            // After saving, the first point by station becomes the start point, the last becomes
            // the end point, and the ones in between are revisited.
            if (!VerticalTool.CheckAndUpdate(DataCenter))
            {
                return false;
            }

            return true;
        }

        #endregion DoWork

        #endregion Public Method

        #endregion Constructor

        #region Element public Method

        /// <summary>
        /// Select-type field offering Line and Curve. The chosen enum value is kept as the data of
        /// the selected item.
        /// </summary>
        public class ViewVerticalElement_Type : ViewObject
        {
            public ViewVerticalElement_Type()
            {
                StackList.Add(GetSelectItemData(VerticalTool.InputElementType.Line));
                StackList.Add(GetSelectItemData(VerticalTool.InputElementType.Curve));
                ViewControlType = ViewControlType.Select;
            }

            private static SelectItemData GetSelectItemData(VerticalTool.InputElementType type)
            {
                return new SelectItemData(type, ToString(type));
            }

            public VerticalTool.InputElementType Item
            {
                // The stored data must be an InputElementType, which holds for both entries added
                // in the constructor.
                get => (VerticalTool.InputElementType)SelectItemData.Data;
                set => SetData(value, ToString(value));
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }

            /// <summary>
            /// Any value outside the two cases falls back to the line text.
            /// </summary>
            private static string ToString(VerticalTool.InputElementType type)
            {
                switch (type)
                {
                    case VerticalTool.InputElementType.Line: return Resources.RoadManagerRoad_Line;
                    case VerticalTool.InputElementType.Curve: return Resources.RoadPlanVeirtical_Curve;
                    default:
                        break;
                }
                return Resources.RoadManagerRoad_Line;
            }
        }
        #endregion Element public Method
    }
}
