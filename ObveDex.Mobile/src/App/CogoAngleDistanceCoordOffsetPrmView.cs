/*
 * Collects the offset inputs for the angle-distance calculation and turns them into a computed
 * coordinate. The inputs are a horizontal angle or angle difference, a horizontal distance and an
 * optional height difference. The view shares one CogoAngleDistanceLogic with the coordinate view:
 * it reads the mode and the points P1 and P2 from it and writes the offsets back into it.
 * OnInitialzeView fills the fields from the stored parameters and hides those that the chosen mode
 * or the points' heights leave unused. DoWork then saves the entries, checks the points, writes
 * the input stacks and runs CalcCoordinate, exposing the result through CoordCalc only when the
 * calculation succeeds.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using System.Collections.Generic;
using static ObveDex.Mobile.Common.Calculation.BasicCalc2D;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 角度距离功能偏移量输入界面管理视图类
    /// </summary>
    public class CogoAngleDistanceCoordOffsetPrmView : BaseView
    {
        /// <summary>
        /// 计算角度距离功能的数据类
        /// </summary>
        private CogoAngleDistanceLogic Data { get;  set; }

        /// <summary>
        /// 在各参数界面共享一个数据类
        /// </summary>
        /// <param name="data"> 计算角度距离功能的数据类 </param>
        public CogoAngleDistanceCoordOffsetPrmView(CogoAngleDistanceLogic data)
        {
            // The same logic object is passed to the other views of this function, so values
            // written into it here are seen by them, and the mode and points they set are read
            // here.
            Data = data;

            // Only builds the fields; their values are loaded later by OnInitialzeView.
            Initialize();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialize()
        {
            // Fields appear in the order they are added: horizontal angle, angle difference,
            // distance, height difference.
            ViewList = new List<BaseViewObject>();

            ViewTitle = Properties.Resources.StakeoutOffset_OffsetPrmTitle;
            LayoutType = ObveDex.Mobile.Common.LayoutType.Normal;

            // The horizontal angle used in HA mode starts at zero, and both of its bounds go
            // through Angle.DmsToRadian like the other angle limits.
            ViewOffsetHA = new ViewAngle();
            ViewOffsetHA.TextMain = Properties.Resources.CommonAngle_BS;
            ViewOffsetHA.Min = Angle.DmsToRadian(0);
            ViewOffsetHA.Max = Angle.DmsToRadian(360 * 60 * 60);
            // Each field has its own stack path under Cogo, which WriteStack in DoWork uses.
            ViewOffsetHA.StackPath = StackTool.GetStackPath(null, @"Cogo\AngleDist_HA");

            ViewList.Add(ViewOffsetHA);

            /////////////////////////////////////// 偏移水平角差

            ViewOffsetdHA = new ViewAngle();
            ViewOffsetdHA.TextMain = Properties.Resources.CommonAngle_dHA;
            // The angle difference used in dHA mode is bounded symmetrically around zero, so
            // negative differences are accepted.
            ViewOffsetdHA.Min =  Angle.DmsToRadian(-180 * 60 * 60);
            ViewOffsetdHA.Max =  Angle.DmsToRadian(180 * 60 * 60);
            ViewOffsetdHA.StackPath = StackTool.GetStackPath(null, @"Cogo\AngleDist_dHA");

            ViewList.Add(ViewOffsetdHA);

            /////////////////////////////////////// 水平距离差

            ViewOffsetLength = new ViewDistance();
            ViewOffsetLength.TextMain = Properties.Resources.CogoAngDist_Distance;
            // The distance limit is symmetric, so a negative distance is also accepted.
            ViewOffsetLength.Min = -9999.99;
            ViewOffsetLength.Max = 9999.99;
            ViewOffsetLength.StackPath = StackTool.GetStackPath(null, @"Cogo\AngleDist_Length");

            ViewList.Add(ViewOffsetLength);

            /////////////////////////////////////// 高度差

            ViewOffsetdHeight = new ViewDistance();
            ViewOffsetdHeight.TextMain = Properties.Resources.CogoAngDist_VdFromP1;
            ViewOffsetdHeight.Min = -999.99;
            ViewOffsetdHeight.Max = 999.99;
            // An empty height difference is allowed; CalcCoordinate then uses 0 for the vertical
            // value and gives the result no Z.
            ViewOffsetdHeight.AcceptEmpty = true;
            ViewOffsetdHeight.StackPath = StackTool.GetStackPath(null, @"Cogo\AngleDist_dHeight");

            ViewList.Add(ViewOffsetdHeight);
        }

        /// <summary> 偏移量（水平角）输入项 </summary>
        public ViewAngle ViewOffsetHA { get; private set; }

        /// <summary> 偏移量（水平角差）输入项 </summary>
        public ViewAngle ViewOffsetdHA { get; private set; }

        /// <summary> 偏移量（水平距离差）输入项 </summary>
        public ViewDistance ViewOffsetLength { get; private set; }

        /// <summary> 偏移量（高度差）输入项 </summary>
        public ViewDistance ViewOffsetdHeight { get; private set; }

        /// <summary> 计算坐标 </summary>
        public SurveyCoordinate CoordCalc { get; private set; }

        /// <summary>
        /// 视图的业务处理
        /// </summary>
        /// <returns> </returns>
        public bool DoWork()
        {
            // Only the members of the shared object are changed below; the ref calls never replace
            // the reference itself.
            CogoAngleDistanceLogic data = Data;

            // The offsets are saved to storage here even when the checks that follow fail.
            GetViewData(ref data);

            // Only the points chosen on the coordinate view are checked here; the offsets are not
            // checked in this method.
            if (CheckInputData(data))
            {
                // Input stacks are written after the check but before the calculation, so they are
                // updated even if the calculation then fails.
                ViewOffsetHA.WriteStack();
                ViewOffsetdHA.WriteStack();
                ViewOffsetLength.WriteStack();
                ViewOffsetdHeight.WriteStack();

                Status ret = CalcCoordinate(ref data);
                if (ret == Status.General)
                {
                    // CoordCalc is set only on Status.General; on failure it keeps its earlier
                    // value and a warning is shown.
                    CoordCalc = data.CoordCalc;
                    return true;
                }
                else
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
                }
            }
            return false;
        }

        /// <summary>
        /// 从视图获取值
        /// </summary>
        /// <param name="data">  </param>
        private void GetViewData(ref CogoAngleDistanceLogic data)
        {
            // Stored values are read first so that the angle way, which this view does not edit,
            // is written back unchanged by Write.
            CogoAngleDistancePrmIO ioClass = new CogoAngleDistancePrmIO();
            ioClass.Read();

            if (data != null)
            {
                // Each entry goes into both the shared data and the storage object through one
                // chained assignment.
                ioClass.OffsetHA = data.OffsetHA = ViewOffsetHA.Item;
                ioClass.OffsetdHA = data.OffsetdHA = ViewOffsetdHA.Item;
                ioClass.OffsetLength = data.OffsetLength = ViewOffsetLength.Item;
                ioClass.OffsetdHeight = data.OffsetdHeight = ViewOffsetdHeight.Item;

                ioClass.Write();
            }
        }

        /// <summary>
        /// 偏移量数据校验
        /// </summary>
        /// <param name="data">  </param>
        /// <returns>  </returns>
        private static bool CheckInputData(CogoAngleDistanceLogic data)
        {
            // Null data fails the check; an AngleWay other than HA or dHA passes without any point
            // check.
            if (data != null)
            {
                switch (data.AngleWay)
                {
                    case ObveDex.Mobile.App.AngleWay.HA:
                        // HA mode needs only a selected P1.
                        if (!ReferencePotionTool.CheckSelectCoord(data.CoordP1))
                        {
                            return false;
                        }
                        break;
                    // dHA mode needs P1 and P2 both selected and not equal to each other.
                    case ObveDex.Mobile.App.AngleWay.dHA:
                        if (!ReferencePotionTool.CheckSelectCoord(data.CoordP1))
                        {
                            return false;
                        }
                        if (!ReferencePotionTool.CheckSelectCoord(data.CoordP2))
                        {
                            return false;
                        }
                        if (!ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1, data.CoordP2))
                        {
                            return false;
                        }
                        break;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds an AngleDist from the offsets of the current mode and calls GetCoordFromAngDist,
        /// from P1 alone in HA mode and from P1 and P2 in dHA mode. The result goes into
        /// data.CoordCalc and the call's status is returned. For any other AngleWay no calculation
        /// runs, ret stays General and the stored coordinate is built from a default Coordinate.
        /// </summary>
        private static Status CalcCoordinate(ref CogoAngleDistanceLogic data)
        {
            AngleDist ang = new AngleDist();
            Coordinate result = new Coordinate();

            Status ret = Status.General;

            if (data != null)
            {
                switch (data.AngleWay)
                {
                    case ObveDex.Mobile.App.AngleWay.HA:
                        // HA mode passes the entered angle through TurnHAngle, whereas dHA mode
                        // below uses the entered difference as it is.
                        ang.HaVal = TurnHAngle(data.OffsetHA);
                        ang.HdVal = data.OffsetLength;

                        // An empty height difference still lets the calculation run, with a
                        // vertical value of 0.
                        if (data.OffsetdHeight.HasValue)
                        {
                            ang.VdVal = data.OffsetdHeight;
                        }
                        else
                        {
                            ang.VdVal = 0; // 天顶距差保持0不变
                        }

                        ret = GetCoordFromAngDist(data.CoordP1.Coordinate, ang, out result);

                        break;

                    case ObveDex.Mobile.App.AngleWay.dHA:
                        ang.HaVal = data.OffsetdHA;
                        ang.HdVal = data.OffsetLength;

                        if (data.OffsetdHeight.HasValue)
                        {
                            ang.VdVal = data.OffsetdHeight;
                        }
                        else
                        {
                            ang.VdVal = 0; // 天顶距差保持0不变
                        }

                        ret = GetCoordFromAngDist(data.CoordP1.Coordinate, data.CoordP2.Coordinate, ang, out result);

                        break;
                }

                // A Z is kept only when P1 (and P2 in dHA mode) has a height and a height offset
                // was entered; otherwise the result has N and E with an empty Z. This happens even
                // if ret reports failure.
                if (!data.CoordP1.Coordinate.Z.HasValue 
                    || (data.AngleWay == ObveDex.Mobile.App.AngleWay.dHA && !data.CoordP2.Coordinate.Z.HasValue)
                    || !data.OffsetdHeight.HasValue       )
                {
                    data.CoordCalc.Coordinate = new Coordinate(
                        result.N, result.E, Distance.DataEmpty);
                }
                else
                {
                    data.CoordCalc.Coordinate = result;
                }
            }

            return ret;
        }

        #region 初始化处理

        /// <summary>
        /// 初始化视图显示值 
        /// </summary>
        public override void OnInitialzeView()
        {
            // The stored offsets, not the shared data's current values, seed both the fields and
            // the data each time the view is initialised.
            CogoAngleDistancePrmIO ioClass = new CogoAngleDistancePrmIO();
            ioClass.Read();

            CogoAngleDistanceLogic data = Data;
            if (data != null)
            {
                ViewOffsetHA.Item = data.OffsetHA = ioClass.OffsetHA;
                ViewOffsetdHA.Item = data.OffsetdHA = ioClass.OffsetdHA;
                ViewOffsetLength.Item = data.OffsetLength = ioClass.OffsetLength;
                ViewOffsetdHeight.Item = data.OffsetdHeight = ioClass.OffsetdHeight;

                // The height field is shown only when every point the mode uses has a height,
                // which matches the condition under which CalcCoordinate keeps a Z.
                ViewOffsetdHeight.Visible = GetViewOffsetdHeightVisible(data);

                // Only the angle field of the unused mode is hidden here; an AngleWay other than
                // HA falls to the default branch and hides the HA field.
                switch (data.AngleWay)
                {
                    case ObveDex.Mobile.App.AngleWay.HA:
                        ViewOffsetdHA.Visible = false;
                        break;
                    case ObveDex.Mobile.App.AngleWay.dHA:
                    default:
                        ViewOffsetHA.Visible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// HA mode needs a Z on P1 and dHA mode needs a Z on both P1 and P2; null data or any other
        /// mode gives false.
        /// </summary>
        private static bool GetViewOffsetdHeightVisible(CogoAngleDistanceLogic data)
        {
            if (data != null)
            {
                switch (data.AngleWay)
                {
                    case ObveDex.Mobile.App.AngleWay.HA:
                        return data.CoordP1.Coordinate.Z.HasValue;
                    case ObveDex.Mobile.App.AngleWay.dHA:
                        if (data.CoordP1.Coordinate.Z.HasValue)
                        {
                            return data.CoordP2.Coordinate.Z.HasValue;
                        }
                        else
                        {
                            return false;
                        }
                }
            }

            return false;
        }

        #endregion
    }
}
