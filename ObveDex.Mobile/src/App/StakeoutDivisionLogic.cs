/*
 * Holds the inputs and results for dividing a line, circle or curve into stakeout points. Each
 * concrete logic restores the saved division settings from the parameter file in its constructor.
 * The screens then copy their inputs into it and write those inputs back to the file. The
 * calculated points are stored in StakeoutInfos. The curve variant wraps a curve offset logic,
 * whose start and end points the curve screen copies into this object.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Shared state for line, circle and curve division. P1 and P2 are the defining points, and
    /// StakeoutInfos holds the last calculated points.
    /// </summary>
    public abstract class BaseStakeoutDivisionLogic : BaseReferncePositionData
    {
        /// <summary>棒打ちの分割方法</summary>
        public enum DivisionStyle
        {
            Line = 0,
            Circle,
            Curve,          //補正量の追加
        }

        /// <summary>
        /// Division means DivisionNum is used and Pitch means DivisionPitch is used; the screens
        /// read this value to choose which input to show and which calculation to run.
        /// </summary>
        public enum Division_Way
        {
            Division = 0,
            Pitch
        }

        public BaseStakeoutDivisionLogic(DataCenter dataCenter)
        {
            // The points start as new empty objects rather than null, so the screens can read and
            // assign them before anything is entered, while StakeoutInfos stays null until a
            // calculation stores a result.
            this.DataCenter = dataCenter;
            CoordP1 = new SurveyCoordinate();
            CoordP2 = new SurveyCoordinate();
            CoordPT = new SurveyCoordinate();
            RawDataP1 = new BaseRawData();
            RawDataP2 = new BaseRawData();
            RawDataPT = new BaseRawData();
        }

        public SurveyCoordinate CoordP1 { get; set; }
        public SurveyCoordinate CoordP2 { get; set; }
        public BaseRawData RawDataP1 { get; set; }
        public BaseRawData RawDataP2 { get; set; }

        public Int32 DivisionNum { get; set; }
        public Distance DivisionPitch { get; set; }
        /// <summary>
        /// Set once by each concrete constructor to match its kind of division.
        /// </summary>
        public DivisionStyle DisisionType { get; set; }
        public Division_Way DivisionWay { get; set; }

        /// <summary>
        /// The circle and curve screens store results here even when there are more than 100
        /// points, and only then refuse to go on.
        /// </summary>
        public List<StakeoutInfo> StakeoutInfos { get; set; }

        /// <summary>
        /// The count, spacing and method are kept, so the remembered settings outlive a clear.
        /// </summary>
        public override void Clear()
        {
            CoordP1 = new SurveyCoordinate();
            CoordP2 = new SurveyCoordinate();
            CoordPT = new SurveyCoordinate();
            RawDataP1 = RawDataTool.Empty(RawDataP1);
            RawDataP2 = RawDataTool.Empty(RawDataP2);
            RawDataPT = RawDataTool.Empty(RawDataPT);
            if (StakeoutInfos != null)
            {
                // The list is emptied in place, so any other holder of the same list reference
                // also sees it empty.
                StakeoutInfos.Clear();
            }
        }

        public void ClearCoordinate()
        {
            // Resets the same points, raw data and results as Clear, and also keeps the count,
            // spacing and method.
            CoordP1 = new SurveyCoordinate();
            CoordP2 = new SurveyCoordinate();
            CoordPT = new SurveyCoordinate();
            RawDataP1 = RawDataTool.Empty(RawDataP1);
            RawDataP2 = RawDataTool.Empty(RawDataP2);
            RawDataPT = RawDataTool.Empty(RawDataPT);
            if (StakeoutInfos != null)
            {
                StakeoutInfos.Clear();
            }
        }

    }
    /// <summary>
    /// 等分割
    /// 
    /// </summary>
    public class StakeoutDivisionLineLogic : BaseStakeoutDivisionLogic
    {
        public StakeoutDivisionLineLogic(DataCenter dataCenter)
            : base(dataCenter)
        {
            this.DisisionType = BaseStakeoutDivisionLogic.DivisionStyle.Line;
            StakeoutDivisionPrmIO io = new StakeoutDivisionPrmIO();
            io.Read();
            // Line division restores its own saved count and spacing, together with the
            // OutsidePoint flag.
            DivisionWay = io.DivisionWay;
            DivisionNum = io.LineDivisionNum;
            DivisionPitch = io.LineDivisionPitch;
            OutsidePoint = io.OutsidePoint;
        }

        /// <summary>外側出力有無</summary>
        public bool OutsidePoint { get; set; }
    }
    /// <summary>
    /// 等点分割（円）
    /// 
    /// </summary>
    public class StakeoutDivisionCircleLogic : BaseStakeoutDivisionLogic
    {
        public StakeoutDivisionCircleLogic(DataCenter dataCenter)
            : base(dataCenter)
        {
            this.DisisionType = BaseStakeoutDivisionLogic.DivisionStyle.Circle;
            StakeoutDivisionPrmIO io = new StakeoutDivisionPrmIO();
            io.Read();
            DivisionWay = io.DivisionWay;
            DivisionNum = io.CircleDivisionNum;
            DivisionPitch = io.CircleDivisionPitch;
            // The radius is restored from the parameter file, which the circle screen rewrites
            // each time it reads its inputs.
            this.Radius = io.Radius;
        }
        public Distance Radius { get; set; }
    }

    /// <summary>
    /// 曲線部切り出し分割決め
    /// 中取り計算に補正量の与える座標配列を作成する
    /// 
    /// </summary>
    public class StakeoutDivisionCurveLogic : BaseStakeoutDivisionLogic
    {
        public StakeoutDivisionCurveLogic(DataCenter dataCenter)
            : base(dataCenter)
        {
            this.DisisionType = BaseStakeoutDivisionLogic.DivisionStyle.Curve;
            StakeoutDivisionPrmIO io = new StakeoutDivisionPrmIO();
            io.Read();
            DivisionWay = io.DivisionWay;
            // The curve logic starts from the circle's saved count and spacing, because both
            // screens share those parameter fields.
            DivisionNum = io.CircleDivisionNum;
            DivisionPitch = io.CircleDivisionPitch;
            // Built with the same DataCenter, and the curve screen passes it to its base view; its
            // CoordP1 and CoordP2 are later copied into this object.
            StakeoutCurveOffsetLogic = new StakeoutCurveOffsetLogic(dataCenter);
        }

        public StakeoutCurveOffsetLogic StakeoutCurveOffsetLogic { get; private set; }

        /// <summary>
        /// The coordinate selection is passed on to the inner curve offset logic, so the two stay
        /// in step.
        /// </summary>
        public override DefSelectWayCoord SelectWayCoord
        {
            get
            {
                return base.SelectWayCoord;
            }
            set
            {
                base.SelectWayCoord = value;
                // The getter reads only the base value, so the inner logic stays current only
                // through this setter.
                StakeoutCurveOffsetLogic.SelectWayCoord = value;
            }
        }

    }

}
