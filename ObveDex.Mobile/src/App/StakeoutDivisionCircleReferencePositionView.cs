/*
 * Builds the input form for splitting a whole circle into stakeout points and runs that
 * calculation. The constructor chooses the center-point input from the logic's SelectWayCoord: a
 * measured observation, or a chosen coordinate. It then adds inputs for the radius, the division
 * way, the point count and the pitch. DoWork writes the view values into the shared logic object
 * and saves the division settings. It then checks the center and the pitch, divides the circle
 * with BasicCalc2D.CalcCurveDivision, and stores the resulting points on the logic as named
 * StakeoutInfo entries. SetEvent shows the count or pitch input to match the current division way
 * and subscribes to its changes; UnSetEvent removes that subscription.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App
{
    public class StakeoutDivisionCircleReferencePositionView : BaseReferencePositionView
    {
        /// <summary>
        /// Logic object shared with the caller; input values are written into it, and the computed
        /// StakeoutInfos are stored back on it.
        /// </summary>
        private StakeoutDivisionCircleLogic Data { get; set; }

        /// <summary>
        /// Leaves Data null and builds no views.
        /// </summary>
        protected StakeoutDivisionCircleReferencePositionView() : base() { }
        /// <summary>
        /// SelectWayCoord is read once here, so only one of ViewPoint1Msr and ViewPoint1Coord is
        /// ever created, and later branches on the same value rely on that.
        /// </summary>
        public StakeoutDivisionCircleReferencePositionView(StakeoutDivisionCircleLogic data)
        {
            Data = data;
            Initialize(data.DataCenter, data.SelectWayCoord);
        }

        /// <summary>
        /// ViewList is created anew here and filled in this order: center point, radius, division
        /// way, count, pitch.
        /// </summary>
        private void Initialize(DataCenter dataCenter, BaseReferncePositionData.DefSelectWayCoord type)
        {
            ViewList = new List<BaseViewObject>();

            ViewTitle = Resources.StakeoutDivisionTitle;
            LayoutType = LayoutType.Normal;

            // 基準点計算方法
            if (type == BaseReferncePositionData.DefSelectWayCoord.Survey)
            {
                // In Survey mode the center is a raw measurement; CheckInputData later turns it
                // into a coordinate.
                ViewPoint1Msr = new ViewRawData();
                ViewPoint1Msr.TextMain = Resources.StakeoutDivision_CircleCoord;
                ViewList.Add(ViewPoint1Msr);
            }
            else
            {
                ViewPoint1Coord = new ViewSurveyCoordinate(dataCenter);
                ViewPoint1Coord.TextMain = Resources.StakeoutDivision_CircleCoord;
                ViewPoint1Coord.StackPath = StackTool.GetStackPath(dataCenter, @"Division\CenterPoint");
                ViewList.Add(ViewPoint1Coord);
            }

            // 半径
            ViewRadius = new ViewDistance();
            ViewRadius.TextMain = Resources.CommonRoad_Radius;
            // Radius is limited to 0.01 through 999.99.
            ViewRadius.Min = 0.01;
            ViewRadius.Max = 999.99;
            ViewList.Add(ViewRadius);

            // 分割
            ViewDivisionWay = new StakeoutDivisionLineReferencePositionView.ViewPointNumDefinition();
            ViewDivisionWay.TextMain = Resources.StakeoutDivision_DivisionWay;
            ViewList.Add(ViewDivisionWay);

            // 分割数
            ViewDivisionNum = new ViewInt();
            ViewDivisionNum.TextMain = Resources.StakeoutDivision_DivisionNum;
            // The count is limited to 2 through 100.
            ViewDivisionNum.Min = 2;
            ViewDivisionNum.Max = 100;
            ViewList.Add(ViewDivisionNum);

            // 分割ピッチ
            ViewDivisionPitch = new ViewDistance();
            ViewDivisionPitch.TextMain = Resources.StakeoutDivision_DivisionPitch;
            ViewDivisionPitch.Min = 0.01;
            ViewDivisionPitch.Max = 999.99;
            ViewList.Add(ViewDivisionPitch);
        }

        /// <summary>
        /// Exceptions raised while switching the inputs are shown through MesBox and not passed on
        /// to the caller of the event.
        /// </summary>
        void divisionWaySelectedChanged(object sender, EventArgs e)
        {
            try
            {
                divisionWay_CreateControl();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        private void divisionWay_CreateControl()
        {
            // Only the Division and Pitch values are handled; any other value leaves both inputs'
            // visibility unchanged.
            switch (ViewDivisionWay.Item)
            {
                case BaseStakeoutDivisionLogic.Division_Way.Division:
                    ViewDivisionNum.Visible = true;
                    ViewDivisionPitch.Visible = false;
                    break;
                case BaseStakeoutDivisionLogic.Division_Way.Pitch:
                    ViewDivisionNum.Visible = false;
                    ViewDivisionPitch.Visible = true;
                    break;
            }
        }

        #region ビューデータプロパティ

        public ViewRawData ViewPoint1Msr { get; private set; }
        public ViewSurveyCoordinate ViewPoint1Coord { get; private set; }

        public StakeoutDivisionLineReferencePositionView.ViewPointNumDefinition ViewDivisionWay { get; private set; }
        public ViewDistance ViewRadius { get; private set; }
        public ViewInt ViewDivisionNum { get; private set; }
        public ViewDistance ViewDivisionPitch { get; set; }

        #endregion

        #region 計算


        /// <summary>
        /// mode is passed through to point naming: when it is false, names use the next group
        /// number from the existing coordinate list. The method stops with false at the first stage
        /// that fails.
        /// </summary>
        public bool DoWork(bool mode)
        {
            StakeoutDivisionCircleLogic TargetData = Data;
            //View --> ReferencePositionData
            GetViewData(ref TargetData);
            //入力データチェック
            if (!CheckInputData(ref TargetData)) { return false; }
            //棒打ち点の計算
            if (!Calc(mode)) { return false; }

            return true;
        }

        /// <summary>
        /// The saved parameters are read before the circle fields are overwritten and written back.
        /// The division fields are assigned on Data, not on the parameter, so these writes reach
        /// the logic only when the caller passes Data, as both callers do.
        /// </summary>
        private void GetViewData(ref StakeoutDivisionCircleLogic data)
        {
            StakeoutDivisionPrmIO io = new StakeoutDivisionPrmIO();
            io.Read();
            if (data != null)
            {
                // Each chained assignment sets the logic value and the saved parameter from one
                // view read.
                io.DivisionWay = Data.DivisionWay = ViewDivisionWay.Item;
                io.CircleDivisionNum = Data.DivisionNum = ViewDivisionNum.Item;
                io.CircleDivisionPitch = Data.DivisionPitch = ViewDivisionPitch.Item;
                io.Radius = Data.Radius = ViewRadius.Item;
                io.Write();

                if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
                {
                    data.RawDataP1 = ViewPoint1Msr.Item;
                }
                else
                {
                    data.CoordP1 = ViewPoint1Coord.Item;
                }
            }
        }

        /// <summary>
        /// Survey input must pass CheckMeasurePoint and convert to a coordinate. Coordinate input
        /// is re-read from the view and checked. In pitch mode the pitch may not exceed the
        /// circumference 2πr: with r = 1, 2π ≈ 6.283, so a pitch of 7 is rejected with
        /// CommonMessage_OverPitch.
        /// </summary>
        private bool CheckInputData(ref StakeoutDivisionCircleLogic data)
        {
            // 計算
            if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
            {
                // 既知点計算
                if (!ReferencePotionTool.CheckMeasurePoint(data.RawDataP1)) { return false; }
                SurveyCoordinate tmp = data.CoordP1;
                // If the measured point cannot be turned into a coordinate, CoordP1 keeps its
                // earlier value and the check fails.
                if (ReferencePotionTool.CalcMeasuredPointCoord(data.DataCenter, data.RawDataP1, ViewPoint1Msr.TextMain, ref tmp))
                {
                    data.CoordP1 = tmp;
                }
                else { return false; }
            }
            else
            {
                // 座標入力
                data.CoordP1 = ViewPoint1Coord.Item;
                if (!ReferencePotionTool.CheckSelectCoord(data.CoordP1)) { return false; }
            }
            if (data.DivisionWay == BaseStakeoutDivisionLogic.Division_Way.Pitch && 2 * Math.PI * data.Radius < data.DivisionPitch)
            {
                MesBox.ShowWarning(Resources.CommonMessage_OverPitch);
                return false;
            }

            return true;
        }
        ///<summary>棒打ち点の計算</summary>
        private bool Calc(bool mode)
        {
            // Three outcomes: true means the points were built, false means the calculation
            // failed, and null (pitch mode only) means the pitch was too large.
            bool? ret = false;
            List<Coordinate> list = null;
            if (Data.DivisionWay == BaseStakeoutDivisionLogic.Division_Way.Division)
            {
                ret = CalcCircleNum(ref list);
            }
            else
            {
                ret = CalcCirclePitch(ref list);
            }

            if (ret == null)
            {
                MesBox.ShowWarning(Resources.CommonMessage_OverPitch);
                return false;
            }
            // When ret is true the helper has always filled list, so this branch is reached only
            // with ret false.
            if (ret != true || list == null)
            {
                MesBox.ShowWarning(Resources.CommonMessage_CalculationFailed);
            }
            else
            {
                List<StakeoutInfo> infos = Convert(list, mode);
                if (infos != null)
                {
                    Data.StakeoutInfos = infos;
                    // StakeoutInfos is already stored on the logic before more than 100 points are
                    // rejected.
                    if (infos.Count > 100)
                    {
                        MesBox.ShowWarning(Resources.CommonMessage_CalcPointOver100Points);
                        return false;
                    }
                }
            }
            // Cannot be null here, because null returned earlier.
            return (bool)ret;
        }

        private bool CalcCircleNum(ref List<Coordinate> list)
        {
            return CalcDivisionCircleMain(Data.CoordP1.Coordinate, Data.Radius, Data.DivisionNum
                , ref list);
        }

        /// <summary>
        /// Divides by count. The list is replaced only when CalcCurveDivision reports Normal.
        /// </summary>
        private static bool CalcDivisionCircleMain(Coordinate center, Distance radius, int divNum
            , ref List<Coordinate> list)
        {
            DivisionResult divisionResult = new DivisionResult();
            if (BasicCalc2D.CalcCurveDivision(center, radius, divNum
                , out divisionResult) == BasicCalc2D.Status.Normal)
            {
                GetDivisionResults(divisionResult, ref list);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces list with a new list holding every point of DivisionPtArray, in array order.
        /// </summary>
        private static void GetDivisionResults(DivisionResult divisionResult, ref List<Coordinate> list)
        {
            list = new List<Coordinate>();
            for (int i = 0; i < divisionResult.DivisionPtArray.Length; i++)
            {
                list.Add(divisionResult.DivisionPtArray[i]);
            }
        }

        private bool? CalcCirclePitch(ref List<Coordinate> list)
        {
            return CalcDivisionCirclePitchMain(Data.CoordP1.Coordinate, Data.Radius, Data.DivisionPitch, ref list);
        }

        /// <summary>
        /// Divides by pitch. When that fails, null is returned if half the circumference (πr) is
        /// shorter than the pitch. With r = 2, πr ≈ 6.28 and 2πr ≈ 12.57, so a pitch of 8 passes
        /// CheckInputData, and on failure it yields null rather than false.
        /// </summary>
        private static bool? CalcDivisionCirclePitchMain(Coordinate center, Distance radius, Distance pitch
            , ref List<Coordinate> list)
        {
            DivisionResult divisionResult = new DivisionResult();
            if (BasicCalc2D.CalcCurveDivision(center, radius, pitch
                , out divisionResult) == BasicCalc2D.Status.Normal)
            {
                GetDivisionResults(divisionResult, ref list);
                return true;
            }
            if (radius * Math.PI < pitch)
            {
                return (null);
            }
            return false;
        }

        /// <summary>
        /// Returns null only for a null list. Points are named from StakeoutDivision_PointName, a
        /// group number (1 when mode is true) and a 1-based index. Every entry starts checked.
        /// </summary>
        private List<StakeoutInfo> Convert(List<Coordinate> list, bool mode)
        {
            if (list != null)
            {
                int groupNo = 1;
                if (!mode)
                {
                    groupNo = StakeoutDivisionLineReferencePositionView.GetGroupNo(Data.DataCenter.CoordinateControlList.ListCC);
                }
                List<StakeoutInfo> infos = new List<StakeoutInfo>();
                for (int i = 0; i < list.Count; i++)
                {
                    Coordinate coord = Util.Find<Coordinate>(list, i);
                    StakeoutInfo info = new StakeoutInfo(coord, CoordinateControl.StakeoutType.StakeoutDivision);
                    info.TargetCoordinate.PointName = StakeoutDivisionLineReferencePositionView.GetPointName(mode, Resources.StakeoutDivision_PointName, groupNo, i + 1);
                    info.Checked = true;
                    infos.Add(info);
                }
                return infos;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Copies the logic values into the views. The point input is chosen by the same
        /// SelectWayCoord test as the constructor, so the matching view exists.
        /// </summary>
        public override void OnInitialzeView()
        {
            StakeoutDivisionCircleLogic data = Data;
            if (data != null)
            {
                ViewRadius.Item = data.Radius;
                ViewDivisionNum.Item = data.DivisionNum;
                ViewDivisionPitch.Item = data.DivisionPitch;
                ViewDivisionWay.Item = data.DivisionWay;

                if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
                {
                    ViewPoint1Msr.Item = data.RawDataP1;
                }
                else
                {
                    ViewPoint1Coord.Item = data.CoordP1;
                }
            }
        }

        public override void OnGetViewData()
        {
            StakeoutDivisionCircleLogic data = Data;
            GetViewData(ref data);
        }

        /// <summary>
        /// Applies the visibility for the current selection before subscribing, so the inputs are
        /// correct without waiting for a change. Each call adds another handler, and each
        /// UnSetEvent removes one.
        /// </summary>
        public void SetEvent()
        {
            if (ViewDivisionWay != null)
            {
                divisionWay_CreateControl();
                ViewDivisionWay.SelectedChanged += divisionWaySelectedChanged;
            }
        }

        public void UnSetEvent()
        {
            if (ViewDivisionWay != null)
            {
                ViewDivisionWay.SelectedChanged -= divisionWaySelectedChanged;
            }
        }

        /// <summary>
        /// StationSetup has the same value as Station.
        /// </summary>
        public enum OptionMenuItem
        {
            Station,
            // Names the Android screens use.
            StationSetup = Station,
        }
        /// <summary>
        /// The menu holds the Station entry only when the connected instrument is not GNSS;
        /// otherwise it is empty.
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> menu = new List<SelectItemData>();
                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    SelectItemData.AddMenuItem<OptionMenuItem>(Resources.MainMenu_StationSetup, OptionMenuItem.Station, ref menu);
                }
                return menu;
            }
        }


    }
}
