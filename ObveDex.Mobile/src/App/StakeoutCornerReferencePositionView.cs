/*
 * Collects three or four reference points for a corner stake-out, either as raw survey
 * measurements or as picked coordinates, then checks them and computes the corner-cut points.
 * Initialize builds one of two sets of four input controls based on SelectWayCoord, and every
 * later method branches on that same value so it only touches the set that exists. OnInitialzeView
 * fills the controls from the shared StakeoutCornerLogic, GetViewData copies them back, and DoWork
 * chains reading, checking and Calc. Calc picks a straight cut or a curve and stores the resulting
 * points as named StakeoutInfo entries on that logic object.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class StakeoutCornerReferencePositionView : BaseReferencePositionView
    {
        /// <summary>
        /// Select control with two choices: the 3-point and the 4-point definition. The selected
        /// enum value is kept in SelectItemData.Data, and its display text comes from the static
        /// mapping below.
        /// </summary>
        public class ViewPointNumDefinition : ViewObject
        {
            public ViewPointNumDefinition()
            {
                StackList.Add(new SelectItemData(StakeoutCornerLogic.PointNumDefinition.Point3Definition, ToString(StakeoutCornerLogic.PointNumDefinition.Point3Definition)));
                StackList.Add(new SelectItemData(StakeoutCornerLogic.PointNumDefinition.Point4Definition, ToString(StakeoutCornerLogic.PointNumDefinition.Point4Definition)));
                ViewControlType = ViewControlType.Select;
            }

            /// <summary>
            /// The getter casts the stored data back to the enum. The setter stores the value
            /// together with its resource text, so text and value always change together.
            /// </summary>
            public StakeoutCornerLogic.PointNumDefinition Item
            {
                get
                {
                    return (StakeoutCornerLogic.PointNumDefinition)SelectItemData.Data;
                }
                set
                {
                    SetData(value, ToString(value));
                }
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }

            /// <summary>
            /// Overload of ToString that takes a parameter, so it does not clash with the instance
            /// override above. It maps each definition to its localized label.
            /// </summary>
            private static string ToString(StakeoutCornerLogic.PointNumDefinition item)
            {
                switch (item)
                {
                    case StakeoutCornerLogic.PointNumDefinition.Point3Definition:
                        return Properties.Resources.StakeoutCorner_Point3Definition;
                    case StakeoutCornerLogic.PointNumDefinition.Point4Definition:
                        return Properties.Resources.StakeoutCorner_Point4Definition;
                }
                // Any value outside the two cases falls back to the 3-point label.
                return Properties.Resources.StakeoutCorner_Point3Definition;
            }
        }

        /// <summary>
        /// Shared logic object. Inputs are read from it and written back to it, and Calc reads the
        /// reference coordinates and options from it.
        /// </summary>
        private StakeoutCornerLogic Data { get; set; }

        private StakeoutCornerReferencePositionView()
        {

        }

        /// <summary>
        /// Builds the control set matching the logic object's input mode, so data must not be null
        /// here.
        /// </summary>
        public StakeoutCornerReferencePositionView(StakeoutCornerLogic data)
        {
            Data = data;
            Initialize(data.DataCenter, data.SelectWayCoord);
        }


        /// <summary>
        /// Builds the definition selector first, then either four raw-measurement controls (Survey
        /// mode) or four coordinate pickers. The other four properties stay null, which is why
        /// every later method checks SelectWayCoord before touching them.
        /// </summary>
        private void Initialize(DataCenter dataCenter, BaseReferncePositionData.DefSelectWayCoord type)
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.CommonTitle_ReferencePosition;
            LayoutType = LayoutType.Normal;

            ViewPointDefinition = new ViewPointNumDefinition();
            ViewPointDefinition.TextMain = Properties.Resources.StakeoutCorner_PointDefinition;
            ViewList.Add(ViewPointDefinition);

            if (type == BaseReferncePositionData.DefSelectWayCoord.Survey)
            {
                ViewPoint1Msr = new ViewRawData();
                ViewList.Add(ViewPoint1Msr);
                ViewPoint2Msr = new ViewRawData();
                ViewList.Add(ViewPoint2Msr);
                ViewPoint3Msr = new ViewRawData();
                ViewList.Add(ViewPoint3Msr);
                ViewPoint4Msr = new ViewRawData();
                ViewList.Add(ViewPoint4Msr);
            }
            else
            {
                ViewPoint1Coord = new ViewSurveyCoordinate(dataCenter);
                // Each picker gets its own stack path, so each of the four points keeps its own
                // entry history when WriteStack is called.
                ViewPoint1Coord.StackPath = StackTool.GetStackPath(dataCenter, "Corner\\Point1");
                ViewList.Add(ViewPoint1Coord);
                ViewPoint2Coord = new ViewSurveyCoordinate(dataCenter);
                ViewPoint2Coord.StackPath = StackTool.GetStackPath(dataCenter, "Corner\\Point2");
                ViewList.Add(ViewPoint2Coord);
                ViewPoint3Coord = new ViewSurveyCoordinate(dataCenter);
                ViewPoint3Coord.StackPath = StackTool.GetStackPath(dataCenter, "Corner\\Point3");
                ViewList.Add(ViewPoint3Coord);
                ViewPoint4Coord = new ViewSurveyCoordinate(dataCenter);
                ViewPoint4Coord.StackPath = StackTool.GetStackPath(dataCenter, "Corner\\Point4");
                ViewList.Add(ViewPoint4Coord);
            }
            ViewReferencePosition = new ViewReferencePosition();
        }

        /// <summary>
        /// Relabels the point inputs for the selected definition. The 3-point choice hides the
        /// fourth input, and the 4-point choice sets its label and shows it again. Any exception is
        /// reported through MesBox instead of being thrown out of the event.
        /// </summary>
        private void pointDefinitionSelectedChanged(object sender, EventArgs e)
        {
            try
            {
                switch (ViewPointDefinition.Item)
                {
                    case StakeoutCornerLogic.PointNumDefinition.Point3Definition:
                        if (Data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
                        {
                            ViewPoint1Msr.TextMain = Properties.Resources.StakeoutCorner_Def3Point1;
                            ViewPoint2Msr.TextMain = Properties.Resources.StakeoutCorner_Def3Point2;
                            ViewPoint3Msr.TextMain = Properties.Resources.StakeoutCorner_Def3Point3;
                            // The fourth control is only hidden, not cleared, so its value is
                            // still copied by GetViewData. It is just never checked or used while
                            // the 3-point definition is selected.
                            ViewPoint4Msr.Visible = false;

                        }
                        else
                        {
                            ViewPoint1Coord.TextMain = Properties.Resources.StakeoutCorner_Def3Point1;
                            ViewPoint2Coord.TextMain = Properties.Resources.StakeoutCorner_Def3Point2;
                            ViewPoint3Coord.TextMain = Properties.Resources.StakeoutCorner_Def3Point3;
                            ViewPoint4Coord.Visible = false;
                        }
                        break;
                    case StakeoutCornerLogic.PointNumDefinition.Point4Definition:
                        if (Data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
                        {
                            ViewPoint1Msr.TextMain = Properties.Resources.StakeoutCorner_Def4Point1;
                            ViewPoint2Msr.TextMain = Properties.Resources.StakeoutCorner_Def4Point2;
                            ViewPoint3Msr.TextMain = Properties.Resources.StakeoutCorner_Def4Point3;
                            ViewPoint4Msr.TextMain = Properties.Resources.StakeoutCorner_Def4Point4;
                            ViewPoint4Msr.Visible = true;
                        }
                        else
                        {
                            ViewPoint1Coord.TextMain = Properties.Resources.StakeoutCorner_Def4Point1;
                            ViewPoint2Coord.TextMain = Properties.Resources.StakeoutCorner_Def4Point2;
                            ViewPoint3Coord.TextMain = Properties.Resources.StakeoutCorner_Def4Point3;
                            ViewPoint4Coord.TextMain = Properties.Resources.StakeoutCorner_Def4Point4;
                            ViewPoint4Coord.Visible = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public ViewPointNumDefinition ViewPointDefinition { get; private set; }
        public ViewRawData ViewPoint1Msr { get; private set; }
        public ViewRawData ViewPoint2Msr { get; private set; }
        public ViewRawData ViewPoint3Msr { get; private set; }
        public ViewRawData ViewPoint4Msr { get; private set; }
        public ViewSurveyCoordinate ViewPoint1Coord { get; private set; }
        public ViewSurveyCoordinate ViewPoint2Coord { get; private set; }
        public ViewSurveyCoordinate ViewPoint3Coord { get; private set; }
        public ViewSurveyCoordinate ViewPoint4Coord { get; private set; }

        public ViewReferencePosition ViewReferencePosition { get; private set; }

        /// <summary>
        /// Returns true only when the inputs are read, every check passes and the calculation
        /// succeeds. Because of the short-circuit &amp;&amp;, Calc does not run after a failed
        /// check.
        /// </summary>
        public bool DoWork()
        {
            StakeoutCornerLogic data = Data;
            // data refers to the same object as Data, so values written here and in CheckInputData
            // are the ones Calc later reads from Data.
            GetViewData(ref data);
            return CheckInputData(ref data) && Calc();
        }

        #region データ取得



        /// <summary>
        /// Saves the chosen point definition to the stored calculation settings and copies all four
        /// inputs of the active mode into the logic object. If data is null, the settings are read
        /// but nothing is written.
        /// </summary>
        private void GetViewData(ref StakeoutCornerLogic data)
        {
            //計算条件の保存
            {
                StakeoutCornerPrmIO prm = new StakeoutCornerPrmIO();
                prm.Read();
                if (data != null)
                {
                    // Assigns the selector value to the logic object and the settings in one
                    // expression, then saves the settings so the choice is restored next time.
                    prm.PointDefinition = data.PointDefinition = ViewPointDefinition.Item;
                    prm.Write();

                    if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
                    {
                        data.RawDataP1 = ViewPoint1Msr.Item;
                        data.RawDataP2 = ViewPoint2Msr.Item;
                        data.RawDataP3 = ViewPoint3Msr.Item;
                        data.RawDataP4 = ViewPoint4Msr.Item;
                    }
                    else
                    {
                        data.CoordP1 = ViewPoint1Coord.Item;
                        data.CoordP2 = ViewPoint2Coord.Item;
                        data.CoordP3 = ViewPoint3Coord.Item;
                        data.CoordP4 = ViewPoint4Coord.Item;
                    }
                }
            }
        }

        /// <summary>
        /// Runs checks in order and returns false at the first failure. First come the per-point
        /// checks for the active mode, then the conversion of survey readings to coordinates, then
        /// checks that every pair of used points differs. Point 4 is included only for the 4-point
        /// definition.
        /// </summary>
        private bool CheckInputData(ref StakeoutCornerLogic data)
        {
            if (data == null)
            {
                return false;
            }

            if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
            {
                if (!ReferencePotionTool.CheckMeasurePoint(data.RawDataP1))
                {
                    return false;
                }
                if (!ReferencePotionTool.CheckMeasurePoint(data.RawDataP2))
                {
                    return false;
                }
                if (!ReferencePotionTool.CheckMeasurePoint(data.RawDataP3))
                {
                    return false;
                }
                // The fourth measurement only matters for the 4-point definition, so a missing one
                // is accepted in 3-point mode.
                if (data.PointDefinition == StakeoutCornerLogic.PointNumDefinition.Point4Definition)
                {
                    if (!ReferencePotionTool.CheckMeasurePoint(data.RawDataP4))
                    {
                        return false;
                    }
                }

                {
                    // When a conversion fails, validation stops and returns false.
                    SurveyCoordinate resultP1 = data.CoordP1;
                    // The coordinate is copied to a local so it can be passed by ref, and it is
                    // written back only when the conversion succeeds. The control's current label
                    // is passed along with the raw reading.
                    if (ReferencePotionTool.CalcMeasuredPointCoord(data.DataCenter, data.RawDataP1, ViewPoint1Msr.TextMain, ref resultP1)) { data.CoordP1 = resultP1; } else { return false; }
                    SurveyCoordinate resultP2 = data.CoordP2;
                    if (ReferencePotionTool.CalcMeasuredPointCoord(data.DataCenter, data.RawDataP2, ViewPoint2Msr.TextMain, ref resultP2)) { data.CoordP2 = resultP2; } else { return false; }
                    SurveyCoordinate resultP3 = data.CoordP3;
                    if (ReferencePotionTool.CalcMeasuredPointCoord(data.DataCenter, data.RawDataP3, ViewPoint3Msr.TextMain, ref resultP3)) { data.CoordP3 = resultP3; } else { return false; }
                    if (data.PointDefinition == StakeoutCornerLogic.PointNumDefinition.Point4Definition)
                    {
                        SurveyCoordinate resultP4 = data.CoordP4;
                        if (ReferencePotionTool.CalcMeasuredPointCoord(data.DataCenter, data.RawDataP4, ViewPoint4Msr.TextMain, ref resultP4)) { data.CoordP4 = resultP4; } else { return false; }
                    }
                }
            }
            else
            {
                if (!ReferencePotionTool.CheckSelectCoord(data.CoordP1))
                {
                    return false;
                }
                if (!ReferencePotionTool.CheckSelectCoord(data.CoordP2))
                {
                    return false;
                }
                if (!ReferencePotionTool.CheckSelectCoord(data.CoordP3))
                {
                    return false;
                }

                // Points 1 to 3 are written to their stacks before point 4 is checked. A later
                // failure on point 4 still leaves these entries saved.
                ViewPoint1Coord.WriteStack();
                ViewPoint2Coord.WriteStack();
                ViewPoint3Coord.WriteStack();

                if (data.PointDefinition == StakeoutCornerLogic.PointNumDefinition.Point4Definition)
                {
                    if (!ReferencePotionTool.CheckSelectCoord(data.CoordP4))
                    {
                        return false;
                    }
                    ViewPoint4Coord.WriteStack();
                }
            }

            // Pairwise distinctness: 3 comparisons for three points (1-2, 1-3, 2-3), plus 3 more
            // with point 4 in 4-point mode, for 6 in total.
            if (!ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1, data.CoordP2))
            {
                return false;
            }
            if (!ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1, data.CoordP3))
            {
                return false;
            }
            if (!ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP2, data.CoordP3))
            {
                return false;
            }
            if (data.PointDefinition == StakeoutCornerLogic.PointNumDefinition.Point4Definition)
            {
                if (!ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1, data.CoordP4))
                {
                    return false;
                }
                if (!ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP2, data.CoordP4))
                {
                    return false;
                }
                if (!ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP3, data.CoordP4))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region 計算

        /// <summary>
        /// Runs the line or curve calculation depending on CornerType. The result has three states:
        /// true means success, false means failure, and null (only from the pitch-based curve)
        /// means the pitch exceeds the arc. Each non-success state shows its own warning.
        /// </summary>
        private bool Calc()
        {
            bool? calcResult = false;
            List<Coordinate> list = null;
            if (Data.CornerType == StakeoutCornerLogic.CornerStyle.Line)
            {
                calcResult = CalcLine(ref list);
            }
            else
            {
                calcResult = CalcCircle(ref list);
            }

            if (calcResult == null)
            {
                // オーバーオーバーワーニングの場合
                MesBox.ShowWarning(Properties.Resources.CommonMessage_OverPitch);
                return false;
            }
            // A line or curve that fails, or returns no list, shows the generic failure warning
            // and falls through to return false.
            if (calcResult == false || list == null)
            {
                // 計算失敗
                MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
            }
            else
            {
                List<StakeoutInfo> stakeoutInfos = Convert(list);
                if (stakeoutInfos != null)
                {
                    // The converted entries are stored before the count limit is checked, so
                    // Data.StakeoutInfos is already replaced when more than 100 points are
                    // rejected.
                    Data.StakeoutInfos = stakeoutInfos;
                    // The limit is strict. For example, 100 points pass, while 101 points show the
                    // warning and return false.
                    if (stakeoutInfos.Count > 100)
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_CalcPointOver100Points);
                        return false;
                    }
                }
            }

            return calcResult == true;
        }



        /// <summary>
        /// Collects the distance parameters for the line style and the reference point array, then
        /// passes both to the line calculation.
        /// </summary>
        private bool CalcLine(ref List<Coordinate> list)
        {
            Distance[] distancePrms;
            GetDistancePrms(Data.LineStyle, Data.PointDistance1, Data.PointDistance2, Data.CutOffLength, Data.PerpendicularLength, out distancePrms);
            Coordinate[] ptArray;
            GetReferencePotionArray(Data.PointDefinition, Data.CoordP1, Data.CoordP2, Data.CoordP3, Data.CoordP4, out ptArray);
            return CalcCornerLineMain(Data.LineStyle, distancePrms, ptArray, ref list);
        }

        private bool? CalcCircle(ref List<Coordinate> list)
        {
            Coordinate[] ptArray;
            GetReferencePotionArray(Data.PointDefinition, Data.CoordP1, Data.CoordP2, Data.CoordP3, Data.CoordP4, out ptArray);

            // CurveStyle decides which single distance describes the curve: the cut-off length or
            // the radius. Any other style leaves it as DataEmpty.
            Distance distanceCurve = Distance.DataEmpty;
            switch (Data.CurveStyle)
            {
                case CornerCutOffCurveType.CutOffLength:
                    distanceCurve = Data.CutOffLength;
                    break;
                case CornerCutOffCurveType.Radius:
                    distanceCurve = Data.Radius;
                    break;
            }

            // Division mode splits the curve into CircleDivisionNum parts and can only succeed or
            // fail. Pitch mode steps by CircleDivisionPitch and is the only path that can return
            // null.
            if (Data.DivisionWay == BaseStakeoutDivisionLogic.Division_Way.Division)
            {
                return CalcCornerCurveDivisionMain(Data.CurveStyle, distanceCurve, Data.CircleDivisionNum, ptArray, ref list);
            }
            else
            {
                return CalcCornerCurvePitchMain(Data.CurveStyle, distanceCurve, Data.CircleDivisionPitch, ptArray, ref list);
            }
        }

        /// <summary>
        /// Turns the calculated coordinates into stake-out entries. The first is named as the
        /// start, the last as the end, and each middle one is formatted with its index. For 4
        /// points this gives start, name(1), name(2), end. A single point gets only the start name,
        /// because index 0 is checked first.
        /// </summary>
        private static List<StakeoutInfo> Convert(List<Coordinate> list)
        {
            if (list != null)
            {
                List<StakeoutInfo> stakeoutInfos = new List<StakeoutInfo>();
                for (int i = 0; i < list.Count; i++)
                {
                    Coordinate coord = Util.Find(list, i);
                    SurveyCoordinate surveyCoord = new SurveyCoordinate(coord);
                    if (i == 0)
                    {
                        surveyCoord.PointName = Properties.Resources.StakeoutCorner_PointNameStart;
                    }
                    else if (i == list.Count - 1)
                    {
                        surveyCoord.PointName = Properties.Resources.StakeoutCorner_PointNameEnd;
                    }
                    else
                    {
                        surveyCoord.PointName = string.Format(Properties.Resources.StakeoutCorner_PointName, i);
                    }
                    // Every entry gets the same corner-cut line stake-out type, whether it came
                    // from the line or the curve calculation.
                    StakeoutInfo stakeoutInfo = new StakeoutInfo(surveyCoord, CoordinateControl.StakeoutType.StakeoutCornerCut_Line);
                    stakeoutInfos.Add(stakeoutInfo);
                }
                return stakeoutInfos;
            }
            return null;
        }

        #endregion

        #region コーナーカット計算

        /// <summary>
        /// Packs the reference coordinates into an array of 3 slots for the 3-point definition and
        /// 4 slots otherwise. It returns false and leaves the remaining slots unfilled when a
        /// needed point is null.
        /// </summary>
        private static bool GetReferencePotionArray(StakeoutCornerLogic.PointNumDefinition pointDefinition, SurveyCoordinate coordP1, SurveyCoordinate coordP2, SurveyCoordinate coordP3, SurveyCoordinate coordP4,
            out Coordinate[] ptArray)
        {
            ptArray = (pointDefinition == StakeoutCornerLogic.PointNumDefinition.Point3Definition) ? new Coordinate[3] : new Coordinate[4];

            if (coordP1 == null || coordP2 == null || coordP3 == null)
            {
                return false;
            }
            ptArray[0] = coordP1.Coordinate;
            ptArray[1] = coordP2.Coordinate;
            ptArray[2] = coordP3.Coordinate;

            if (pointDefinition == StakeoutCornerLogic.PointNumDefinition.Point4Definition)
            {
                if (coordP4 == null)
                {
                    return false;
                }
                ptArray[3] = coordP4.Coordinate;
            }
            return true;
        }

        /// <summary>
        /// Fills a two-slot parameter array for the line calculation and returns true in every
        /// case. Only PointDistance uses both slots. The other styles put their single length in
        /// slot 0 and DataEmpty in slot 1.
        /// </summary>
        private static bool GetDistancePrms(CornerCutOffLineType lineStyle, Distance pointDistance1, Distance pointDistance2, Distance cutOffLength, Distance perpendicularLength,
            out Distance[] distancePrms)
        {
            distancePrms = new Distance[2];

            switch (lineStyle)
            {
                case CornerCutOffLineType.PointDistance:
                    distancePrms[0] = pointDistance1;
                    distancePrms[1] = pointDistance2;
                    break;
                case CornerCutOffLineType.CutOffLength:
                // default shares the cut-off-length branch, so any unlisted line style is treated
                // as a cut-off length.
                default:
                    distancePrms[0] = cutOffLength;
                    distancePrms[1] = Distance.DataEmpty;
                    break;
                case CornerCutOffLineType.PerpendicularLine:
                    distancePrms[0] = perpendicularLength;
                    distancePrms[1] = Distance.DataEmpty;
                    break;
            }
            return true;
        }


        private static void InitializeCornerCutResult(int count, out CornerCutOffLineResult cornerCutOffLineResult)
        {
            cornerCutOffLineResult = new CornerCutOffLineResult();
            cornerCutOffLineResult.CornerCutOffPtArray = new Coordinate[count];
            for (int i = 0; i < count; i++)
            {
                cornerCutOffLineResult.CornerCutOffPtArray[i] = new Coordinate();
            }
        }

        /// <summary>
        /// On a General status the calculation yields two points, taken from slots 0 and 1, which
        /// become the start and end of the cut line. On any other status list is left unchanged and
        /// false is returned.
        /// </summary>
        private static bool CalcCornerLineMain(CornerCutOffLineType lineStyle, Distance[] distPrms, Coordinate[] ptArray, ref List<Coordinate> list)
        {
            CornerCutOffLineResult cornerCutOffLineResult;
            InitializeCornerCutResult(2, out cornerCutOffLineResult);

            if (BasicCalc2D.CalcCornerCutOffLine(lineStyle, distPrms, ptArray, out cornerCutOffLineResult) == BasicCalc2D.Status.General)
            {
                list = new List<Coordinate>();
                list.Add(cornerCutOffLineResult.CornerCutOffPtArray[0]);
                list.Add(cornerCutOffLineResult.CornerCutOffPtArray[1]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies every point of the divided curve into a new list on a General status. On any
        /// other status list stays as passed in.
        /// </summary>
        private static bool CalcCornerCurveDivisionMain(CornerCutOffCurveType curveStyle, Distance distanceCurve, int divNum, Coordinate[] ptArray, ref List<Coordinate> list)
        {
            CornerCutOffCurveResult cornerCutOffCurveResult = new CornerCutOffCurveResult();

            if (BasicCalc2D.CalcCornerCutOffCurve(curveStyle, distanceCurve, divNum, ptArray, out cornerCutOffCurveResult) == BasicCalc2D.Status.General)
            {
                list = new List<Coordinate>();
                for (int i = 0; i < cornerCutOffCurveResult.CornerCutOffPtArray.Length; i++)
                {
                    list.Add(cornerCutOffCurveResult.CornerCutOffPtArray[i]);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as the division variant but steps by a pitch distance. On failure the out result is
        /// still examined to tell a pitch that is too large apart from other errors.
        /// </summary>
        private static bool? CalcCornerCurvePitchMain(CornerCutOffCurveType curveStyle, Distance distanceCurve, Distance pitch, Coordinate[] ptArray, ref List<Coordinate> list)
        {
            CornerCutOffCurveResult cornerCutOffCurveResult = new CornerCutOffCurveResult();

            if (BasicCalc2D.CalcCornerCutOffCurve(curveStyle, distanceCurve, pitch, ptArray, out cornerCutOffCurveResult) == BasicCalc2D.Status.General)
            {
                list = new List<Coordinate>();
                for (int i = 0; i < cornerCutOffCurveResult.CornerCutOffPtArray.Length; i++)
                {
                    list.Add(cornerCutOffCurveResult.CornerCutOffPtArray[i]);
                }
                return true;
            }
            else if (cornerCutOffCurveResult.circleInfo.ArcLength < pitch)
            {
                // The arc is shorter than the requested pitch. Calc reports this with the
                // over-pitch warning instead of the generic failure.
                return null;
            }
            else
            {
                return false;
            }
        }

        #endregion


        #region BaseReferencePositionViewメンバ

        /// <summary>
        /// Loads the logic object's saved definition and the four inputs of the active mode into
        /// the controls. This is the reverse of GetViewData.
        /// </summary>
        public override void OnInitialzeView()
        {
            StakeoutCornerLogic data = Data;
            if (data != null)
            {
                ViewPointDefinition.Item = data.PointDefinition;

                if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
                {
                    ViewPoint1Msr.Item = data.RawDataP1;
                    ViewPoint2Msr.Item = data.RawDataP2;
                    ViewPoint3Msr.Item = data.RawDataP3;
                    ViewPoint4Msr.Item = data.RawDataP4;
                }
                else
                {
                    ViewPoint1Coord.Item = data.CoordP1;
                    ViewPoint2Coord.Item = data.CoordP2;
                    ViewPoint3Coord.Item = data.CoordP3;
                    ViewPoint4Coord.Item = data.CoordP4;
                }
            }
        }

        /// <summary>
        /// Copies control values into the logic object, including saving the point definition,
        /// without checking or calculating.
        /// </summary>
        public override void OnGetViewData()
        {
            StakeoutCornerLogic data = Data;
            GetViewData(ref data);
        }

        /// <summary>
        /// Offers the station setup entry only when the connected instrument is not GNSS. Otherwise
        /// the menu list is empty.
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> list = new List<SelectItemData>();

                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.MainMenu_StationSetup, OptionMenuItem.Station, ref list);
                }

                return list;
            }
        }

        /// <summary>
        /// StationSetup is an alias with the same underlying value as Station, so both names select
        /// the same menu entry.
        /// </summary>
        public enum OptionMenuItem
        {
            Station,
            // Names the Android screens use.
            StationSetup = Station,
        }

        #endregion

        #region イベント設定

        /// <summary>
        /// The handler is called once directly so labels and the fourth point's visibility match
        /// the current selection before any change event arrives. Pair each call with UnSetEvent so
        /// the handler is not subscribed twice.
        /// </summary>
        public void SetEvent()
        {
            pointDefinitionSelectedChanged(this, EventArgs.Empty);
            ViewPointDefinition.SelectedChanged += pointDefinitionSelectedChanged;
        }

        public void UnSetEvent()
        {
            ViewPointDefinition.SelectedChanged -= pointDefinitionSelectedChanged;
        }


        #endregion
    }
}
