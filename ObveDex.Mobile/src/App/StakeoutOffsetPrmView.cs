/*
 * Provides the settings view for a stakeout offset: it builds the length, side, width, 3D and
 * P1-height controls, fills them from stored settings and the data object, and copies edits back
 * to both. DoWork copies the edits, runs CalcStakeOutOffset, and on success wraps the resulting
 * coordinate in a StakeoutInfo, optionally under a unique point name. The calculation branches on
 * DataType to either the line path or the curve path. In both paths P2 may first take P1's height.
 * When a reference point that the mode uses has no height, the 3D and height-constant toggles are
 * forced off and disabled.
 */
namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.Common.Calculation;
    using System;
    using System.Collections.Generic;

    public class StakeoutOffsetPrmView : BaseReferencePositionView
    {
        private BaseStakeoutOffsetLogic Data { get; set; }
        public StakeoutOffsetPrmView(BaseStakeoutOffsetLogic data)
        {
            this.Data = data;
            this.Initalize();
        }
        /// <summary>
        /// The order in which controls are added to ViewList gives their display order: length,
        /// side, width, 3D, P1 height constant.
        /// </summary>
        private void Initalize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = Common.LayoutType.Setting;
            ViewTitle = Properties.Resources.StakeoutOffset_OffsetPrmTitle;
            ViewLength = new ViewDistance();
            ViewLength.TextMain = Properties.Resources.SurveyLineOffset_OffsetLength;
            ViewList.Add(ViewLength);
            ViewRightLeft = new ViewRightLeft();
            ViewRightLeft.TextMain = Properties.Resources.StakeoutOffset_WidthRL;
            ViewList.Add(ViewRightLeft);
            ViewWidth = new ViewDistance();
            ViewWidth.TextMain = Properties.Resources.SurveyLineOffset_OffsetWidth;
            // Width is entered as a magnitude from 0 to 9999.99. Its sign comes from the
            // right/left control when GetViewData combines the two.
            ViewWidth.Min = 0;
            ViewWidth.Max = 9999.99;
            ViewList.Add(ViewWidth);
            ViewDimention = new ViewBool();
            ViewDimention.TextMain = Properties.Resources.StakeoutOffset_DiffHeightInput;
            ViewList.Add(ViewDimention);
            ViewP1HeightConst = new ViewBool();
            ViewP1HeightConst.TextMain = Properties.Resources.StakeoutOffset_P1HeightConst;
            ViewList.Add(ViewP1HeightConst);
        }
        public ViewDistance ViewLength { get; private set; }
        public ViewRightLeft ViewRightLeft { get; private set; }
        public ViewDistance ViewWidth { get; private set; }
        public ViewBool ViewDimention { get; private set; }
        public ViewBool ViewP1HeightConst { get; private set; }
        public StakeoutInfo StakeoutInfo { get; private set; }
        /// <summary>
        /// Returns true only when the calculation reports General, and only then replaces
        /// StakeoutInfo. Other statuses show a warning and return false, as does a null data
        /// object. The flag decides whether the result gets a unique point name or an empty one.
        /// </summary>
        public bool DoWork(bool flag)
        {
            var data = this.Data;
            if (data != null)
            {
                // Copies the current control values into data and storage first, so the
                // calculation uses what the user just entered.
                this.GetViewData(ref data);
                Coordinate resultCoord = new Coordinate();
                // The height offset is always passed as 0 from this view.
                BasicCalc2D.Status result = CalcStakeOutOffset(ref data, data.OffsetLength, data.OffsetWidth, 0, ref resultCoord);
                switch (result)
                {
                    case (BasicCalc2D.Status.General):
                        var coord = new SurveyCoordinate(resultCoord);

                        if (flag)
                        {
                            // With DefaultPointName empty, the SO resource name is the base;
                            // GetUniquePointName then makes it unique among stakeout offset points
                            // in the DataCenter.
                            string defPointName = string.IsNullOrEmpty(data.DefaultPointName) ? Properties.Resources.CommonCoordType_SO : data.DefaultPointName;
                            coord.PointName = StakeoutTools.GetUniquePointName(data.DataCenter, defPointName, CoordinateControl.StakeoutType.StakeoutOffset);
                        }
                        else
                        {
                            coord.PointName = string.Empty;
                        }
                        this.StakeoutInfo = new StakeoutInfo(coord, CoordinateControl.StakeoutType.StakeoutOffset);
                        return true;
                    // A curve hear-pin error gets its own message; every other non-General status
                    // shows the generic calculation failure.
                    case (BasicCalc2D.Status.ErrorHearPin):
                        MesBox.ShowWarning(Properties.Resources.StakeoutOffsetMessage_CurveResultsHearPinError);
                        return false;
                    default:
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
                        return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Reads the stored settings before overwriting four of them. Settings this view does not
        /// show, such as Direction or SelectWayCoord, are therefore written back unchanged.
        /// </summary>
        private void GetViewData(ref BaseStakeoutOffsetLogic data)
        {
            if (data != null)
            {
                StakeoutLineOffsetPrmIO io = new StakeoutLineOffsetPrmIO();
                io.Read();
                io.Length = data.OffsetLength = ViewLength.Item;
                // The side sets the sign: Left with width 2.5 gives -2.5, and Right with 2.5 gives
                // +2.5.
                io.Width = data.OffsetWidth = ViewRightLeft.Item == RightLeft.L ? (-1) * ViewWidth.Item : ViewWidth.Item;
                io.Dimention = data.Dimention = ViewDimention.Item ? Dimention.Dimention_3D : Dimention.Dimention_2D;
                io.P1HeightConst = data.P1HeightConst = ViewP1HeightConst.Item;
                io.Write();
            }
        }
        /// <summary>
        /// Length comes fresh from storage, while side, width, dimension and height-constant come
        /// from the data object, which its constructor loaded from the same storage.
        /// </summary>
        public override void OnInitialzeView()
        {
            var data = this.Data;
            if (data != null)
            {
                StakeoutLineOffsetPrmIO io = new StakeoutLineOffsetPrmIO();
                io.Read();                

                var dataCenter = this.Data.DataCenter;
                ViewLength.Item = data.OffsetLength = io.Length;
                // A width of exactly 0 shows as Right, because only negative values map to Left.
                ViewRightLeft.Item = data.OffsetWidth >= 0 ? RightLeft.R : RightLeft.L;
                ViewWidth.Item = Math.Abs(data.OffsetWidth);
                ViewDimention.Item = data.Dimention == Dimention.Dimention_3D ? true : false;
                ViewP1HeightConst.Item = data.P1HeightConst;

                // With a reference height missing, a 3D offset cannot be computed, so the view
                // forces 2D and locks both height-related toggles.
                if (!IsP1P2CoordZHasValue(data))
                {
                    this.ViewDimention.Item = false;
                    this.ViewDimention.Enabled = false;
                    this.ViewP1HeightConst.Enabled = false;
                }
            }
        }

        /// <summary>
        /// A null reference point is skipped, not treated as missing. A point counts as missing
        /// only when it exists and its Z has no value. Curve modes check P2 only for
        /// StartFinish_Radius. An unlisted curve mode or data type returns false.
        /// </summary>
        private static bool IsP1P2CoordZHasValue(BaseStakeoutOffsetLogic data)
        {
            if (data.DataType == BaseStakeoutOffsetLogic.Data_Type.Line)
            {
                if (data.CoordP1 != null)
                {
                    if (!data.CoordP1.Coordinate.Z.HasValue)
                    {
                        return false;
                    }
                }
                if (data.CoordP2 != null)
                {
                    if (!data.CoordP2.Coordinate.Z.HasValue)
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                if (data.DataType == BaseStakeoutOffsetLogic.Data_Type.Curve)
                {
                    // A Curve data type must be a StakeoutCurveOffsetLogic; otherwise the cast
                    // yields null and reading CurvePrmWay fails.
                    var curseData = data as StakeoutCurveOffsetLogic;
                    switch (curseData.CurvePrmWay)
                    {
                        case CurvePrmWay.StartFinish_Radius:
                            if (data.CoordP1 != null)
                            {
                                if (!data.CoordP1.Coordinate.Z.HasValue)
                                {
                                    return false;
                                }
                            }
                            if (data.CoordP2 != null)
                            {
                                if (!data.CoordP2.Coordinate.Z.HasValue)
                                {
                                    return false;
                                }
                            }
                            return true;
                        case CurvePrmWay.Finish_HA:
                        case CurvePrmWay.Radius_HA:
                        case CurvePrmWay.Radius_Length:
                            if (data.CoordP1 != null)
                            {
                                if (!data.CoordP1.Coordinate.Z.HasValue)
                                {
                                    return false;
                                }
                            }
                            return true;
                        default:
                            return false;                            
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        public override void OnGetViewData()
        {
            var data = this.Data;
            this.GetViewData(ref data);
        }
        /// <summary>
        /// Leaves stakeoutCoordinate untouched unless the chosen calculation returns General, so
        /// callers should read it only on that status.
        /// </summary>
        internal static BasicCalc2D.Status CalcStakeOutOffset(ref BaseStakeoutOffsetLogic data, Distance offsetLength, Distance offsetWidth, Distance offsetHeight, ref Coordinate stakeoutCoordinate)
        {
            BasicCalc2D.Status result = BasicCalc2D.Status.General;

            switch (data.DataType)
            {
                case (BaseStakeoutOffsetLogic.Data_Type.Line):
                    var lineData = data as StakeoutLineOffsetLogic;
                    result = CalcStakeOutLineOffsetMain(ref lineData, offsetLength, offsetWidth, offsetHeight);
                    if (result == BasicCalc2D.Status.General)
                    {
                        stakeoutCoordinate = lineData.LineOffsetResult.CoordCalc;
                    }
                    break;
                case (BaseStakeoutOffsetLogic.Data_Type.Curve):
                    var curveData = data as StakeoutCurveOffsetLogic;
                    result = CalcStakeOutCurveOffsetMain(ref curveData, offsetLength, offsetWidth, offsetHeight);
                    if (result == BasicCalc2D.Status.General)
                    {
                        stakeoutCoordinate = curveData.CurveOffsetResult.CoordCalc;
                    }
                    break;
            }
            return result;
        }
        /// <summary>
        /// For StartPoint, the offset runs from P1 toward P2. Otherwise it runs from P2 toward P1,
        /// with length and width negated so the stored values keep their meaning from the other
        /// end. The result object is replaced only on success.
        /// </summary>
        private static BasicCalc2D.Status CalcStakeOutLineOffsetMain(ref StakeoutLineOffsetLogic data, Distance length, Distance width, Distance height)
        {
            BasicCalc2D.Status result;
            Coordinate resultCoord = new Coordinate();
            Coordinate coordP2 = new Coordinate();
            GetCoordP2(data, ref coordP2);
            if (data.ReferencePositionType == ReferencePositionType.StartPoint)
            {
                result = BasicCalc2D.GetCoordFromOffset(data.CoordP1.Coordinate, coordP2, length, width, height, out resultCoord);
            }
            else
            {
                result = BasicCalc2D.GetCoordFromOffset(data.CoordP2.Coordinate, coordP2, (-1) * length, (-1) * width, height, out resultCoord);
            }
            if (result != BasicCalc2D.Status.General)
            {
                return result;
            }
            data.LineOffsetResult = new LineOffsetResult();
            data.LineOffsetResult.CoordCalc = resultCoord;
            return result;
        }
        /// <summary>
        /// Returns the far point for the chosen reference end: P2 for StartPoint, else P1. With
        /// P1HeightConst, the far point takes the base point's Z. For example, base Z 10.0 and far
        /// Z 12.0 give a far point at 10.0, a level line.
        /// </summary>
        private static void GetCoordP2(StakeoutLineOffsetLogic data, ref Coordinate coordP2)
        {
            Coordinate coordP1;
            if (data.ReferencePositionType == ReferencePositionType.StartPoint)
            {
                coordP1 = data.CoordP1.Coordinate;
                coordP2 = data.CoordP2.Coordinate;
            }
            else
            {
                coordP1 = data.CoordP2.Coordinate;
                coordP2 = data.CoordP1.Coordinate;
            }
            if (data.P1HeightConst)
            {
                coordP2 = new Coordinate(coordP2.N, coordP2.E, coordP1.Z);
            }
        }
        /// <summary>
        /// Starts at ErrorBadGeometry, so an unlisted CurvePrmWay returns that status. P2 is used
        /// only by the StartFinish_Radius and Finish_HA modes, and the angles pass through
        /// TurnHAngle first. A copy of the result is kept on General, and also on ErrorHearPin when
        /// one was produced.
        /// </summary>
        internal static BasicCalc2D.Status CalcStakeOutCurveOffsetMain(ref StakeoutCurveOffsetLogic data, Distance offsetLength, Distance offsetWidth, Distance offsetHeight)
        {
            BasicCalc2D.Status result = BasicCalc2D.Status.ErrorBadGeometry;
            CurveOffsetResult curveOffsetResult = null;
            Coordinate coordP2 = new Coordinate();
            switch (data.CurvePrmWay)
            {
                case (CurvePrmWay.StartFinish_Radius):
                    GetCoordP2(data, ref coordP2);
                    result = BasicCalc2D.GetCoordFromCurveOffset(data.CoordP1.Coordinate, coordP2, data.Radius, offsetLength, offsetWidth, offsetHeight, out curveOffsetResult);
                    break;
                case (CurvePrmWay.Finish_HA):
                    GetCoordP2(data, ref coordP2);
                    result = BasicCalc2D.GetCoordFromCurveOffset(data.CoordP1.Coordinate, coordP2, BasicCalc2D.TurnHAngle(data.HA1), BasicCalc2D.TurnHAngle(data.HA2), offsetLength, offsetWidth, offsetHeight, out curveOffsetResult);
                    break;
                case (CurvePrmWay.Radius_HA):
                    result = BasicCalc2D.GetCoordFromCurveOffset(data.CoordP1.Coordinate, BasicCalc2D.TurnHAngle(data.HA1), BasicCalc2D.TurnHAngle(data.HA2), data.Radius, offsetLength, offsetWidth, offsetHeight, out curveOffsetResult);
                    break;
                case (CurvePrmWay.Radius_Length):
                    result = BasicCalc2D.GetCoordFromCurveOffset(data.CoordP1.Coordinate, BasicCalc2D.TurnHAngle(data.HA1), data.Radius, data.ArcLength, offsetLength, offsetWidth, offsetHeight, out curveOffsetResult);
                    break;
            }
            if (result == BasicCalc2D.Status.General && curveOffsetResult != null)
            {
                data.CurveOffsetResult = new CurveOffsetResult(curveOffsetResult);
            }
            else if (result == BasicCalc2D.Status.ErrorHearPin)
            {
                if (curveOffsetResult != null)
                {
                    data.CurveOffsetResult = new CurveOffsetResult(curveOffsetResult);
                }
            }
            return result;
        }
        /// <summary>
        /// Unlike the line version, this one ignores ReferencePositionType and always treats P1 as
        /// the base; P1HeightConst replaces only P2's Z with P1's.
        /// </summary>
        private static void GetCoordP2(StakeoutCurveOffsetLogic data, ref Coordinate coordP2)
        {
            if (data.P1HeightConst)
            {
                coordP2 = new Coordinate(data.CoordP2.Coordinate.N, data.CoordP2.Coordinate.E, data.CoordP1.Coordinate.Z);
            }
            else
            {
                coordP2 = data.CoordP2.Coordinate;
            }
        }
    }
}
