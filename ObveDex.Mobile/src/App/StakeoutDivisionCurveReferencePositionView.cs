/*
 * Extends the curve-offset form with division inputs and splits the defined curve into stakeout
 * points. DoWork first awaits the base DoWork, copies the start and end coordinates from the
 * nested StakeoutCurveOffsetLogic, and saves the division settings. Each calculation begins with a
 * zero-offset curve run that fills CurveOffsetResult with the arc length and end points. Count
 * mode derives the pitch from that run; pitch mode derives the count. Further offset runs then
 * walk along the arc, collecting the start, intermediate and end points, which ConvertMain turns
 * into named StakeoutInfo entries. SetEvent and UnSetEvent manage the division-way handler as in
 * the circle form.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    public class StakeoutDivisionCurveReferencePositionView : StakeoutCurveOffsetReferencePositionView
    {
        private StakeoutDivisionCurveLogic Data { get; set; }
        protected StakeoutDivisionCurveReferencePositionView() : base() { }
        /// <summary>
        /// The base receives the nested StakeoutCurveOffsetLogic, so the base's curve inputs and
        /// these division inputs work on the same curve data.
        /// </summary>
        public StakeoutDivisionCurveReferencePositionView(StakeoutDivisionCurveLogic data)
            : base(data.StakeoutCurveOffsetLogic)
        {
            Data = data;
            Initialize();
        }

        /// <summary>
        /// ViewList is not created here; the division views are appended after whatever the base
        /// constructor put in it.
        /// </summary>
        private void Initialize()
        {
            // 分割
            ViewDivisionWay = new StakeoutDivisionLineReferencePositionView.ViewPointNumDefinition();
            ViewDivisionWay.TextMain = Resources.StakeoutDivision_DivisionWay;
            ViewList.Add(ViewDivisionWay);

            // 分割数
            ViewDivisionNum = new ViewInt();
            ViewDivisionNum.TextMain = Resources.StakeoutDivision_DivisionNum;
            ViewDivisionNum.Min = 2;
            ViewDivisionNum.Max = 100;
            // StackPath is built with a null DataCenter under Division\CurveDivNum.
            ViewDivisionNum.StackPath = StackTool.GetStackPath(null, @"Division\CurveDivNum");
            ViewList.Add(ViewDivisionNum);

            // 分割ピッチ
            ViewDivisionPitch = new ViewDistance();
            ViewDivisionPitch.TextMain = Resources.StakeoutDivision_DivisionPitch;
            ViewDivisionPitch.Min = 0.01;
            ViewDivisionPitch.Max = 999.99;
            ViewDivisionPitch.StackPath = StackTool.GetStackPath(null, @"Division\CurvePitch");
            ViewList.Add(ViewDivisionPitch);
        }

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

        public StakeoutDivisionLineReferencePositionView.ViewPointNumDefinition ViewDivisionWay { get; private set; }
        public ViewInt ViewDivisionNum { get; private set; }
        public ViewDistance ViewDivisionPitch { get; set; }

        #endregion

        /// <summary>
        /// Base values are loaded first, then the division settings.
        /// </summary>
        public override void OnInitialzeView()
        {
            base.OnInitialzeView();
            StakeoutDivisionCurveLogic data = Data;
            if (data != null)
            {
                ViewDivisionNum.Item = data.DivisionNum;
                ViewDivisionPitch.Item = data.DivisionPitch;
                ViewDivisionWay.Item = data.DivisionWay;
            }
        }

        /// <summary>
        /// input becomes the mode passed on to naming. When the base DoWork fails, no division data
        /// is touched and false is returned.
        /// </summary>
        public async Task<bool> DoWork(bool input)
        {
            if (await base.DoWork())
            {
                //データ待避
                StakeoutDivisionCurveLogic local = Data;
                // The start and end points are taken from the curve logic so that Convert can read
                // their names.
                local.CoordP1 = local.StakeoutCurveOffsetLogic.CoordP1;
                local.CoordP2 = local.StakeoutCurveOffsetLogic.CoordP2;

                // An end point with no name gets the CommonDetail_EndPoint label.
                if (String.IsNullOrEmpty(local.CoordP2.PointName))
                {
                    local.CoordP2.PointName = Resources.CommonDetail_EndPoint;
                }

                //View --> ReferencePositionData
                GetViewData(ref local);
                //棒打ちの座標配列作成
                if (!Calc(input)) { return false; }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The curve count and pitch are saved into the same CircleDivisionNum and
        /// CircleDivisionPitch fields the circle form uses. Both inputs also write their stack.
        /// </summary>
        private void GetViewData(ref StakeoutDivisionCurveLogic data)
        {
            StakeoutDivisionPrmIO io = new StakeoutDivisionPrmIO();
            io.Read();
            if (data != null)
            {
                io.DivisionWay = Data.DivisionWay = ViewDivisionWay.Item;
                io.CircleDivisionNum = Data.DivisionNum = ViewDivisionNum.Item;
                io.CircleDivisionPitch = Data.DivisionPitch = ViewDivisionPitch.Item;
                io.Write();

                ViewDivisionNum.WriteStack();
                ViewDivisionPitch.WriteStack();
            }
        }

        /// <summary>
        /// divNum is set by whichever helper runs and passed to Convert. StakeoutInfos is stored
        /// before more than 100 points are rejected.
        /// </summary>
        private bool Calc(bool mode)
        {
            bool ret = false;
            List<Coordinate> list = null;
            int divNum = 0;
            if (Data.DivisionWay == BaseStakeoutDivisionLogic.Division_Way.Division)
            {
                ret = CalcCurveNum(ref divNum, ref list);
            }
            else
            {
                ret = CalcCurvePitch(ref divNum, ref list);
            }

            if ((ret == false) || (list == null))
            {
                MesBox.ShowWarning(Resources.CommonMessage_CalculationFailed);
            }
            else
            {
                List<StakeoutInfo> infos = Convert(divNum, list, mode);
                if (infos != null)
                {
                    Data.StakeoutInfos = infos;
                    if (infos.Count > 100)
                    {
                        MesBox.ShowWarning(Resources.CommonMessage_CalcPointOver100Points);
                        return false;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Count mode: pitch = arc length / count. For an arc of 30 and a count of 3, the pitch is
        /// 10, giving points at 0, 10, 20 and 30.
        /// </summary>
        private bool CalcCurveNum(ref int divNum, ref List<Coordinate> list)
        {
            StakeoutCurveOffsetLogic data = Data.StakeoutCurveOffsetLogic;
            divNum = Data.DivisionNum;

            //1.中心処理(追加補正量0.0)
            if (CalcStakeOutCurveOffsetMain(ref data, 0.0, 0.0, 0.0)
                != BasicCalc2D.Status.Normal)
            {
                // The zero-offset run must succeed, because it supplies the arc length and the
                // start and end points used below.
                return false;
            }

            //2.分割処理
            Distance pitch = (Distance)(data.CurveOffsetResult.ArcLength / divNum);

            return CalcDivisionCurveMain(data, divNum, pitch, ref list);
        }

        /// <summary>
        /// Pitch mode: the count is the arc length divided by the pitch, truncated. For an arc of
        /// 25 and a pitch of 10 the count is 2, giving the start point, a point at 10, and the end
        /// point at 25.
        /// </summary>
        private bool CalcCurvePitch(ref int divNum, ref List<Coordinate> list)
        {
            StakeoutCurveOffsetLogic data = Data.StakeoutCurveOffsetLogic;
            Distance pitch = Data.DivisionPitch;

            //1.中心処理(追加補正量0.0)
            if (CalcStakeOutCurveOffsetMain(ref data, 0.0, 0.0, 0.0)
                != BasicCalc2D.Status.Normal)
            {
                return false;
            }

            //2.分割処理
            divNum = (int)(Double)(data.CurveOffsetResult.ArcLength / pitch);

            return CalcDivisionCurveMain(data, divNum, pitch, ref list);
        }

        /// <summary>
        /// Always returns true. A successful offset run replaces data.CurveOffsetResult, so each
        /// step reads the latest result. A step that does not return Normal adds no point and does
        /// not advance offsetLength, so the next pass tries the same distance again. A count of 0
        /// or 1 yields only the start and end points.
        /// </summary>
        private static bool CalcDivisionCurveMain(
            StakeoutCurveOffsetLogic data, int divNum
            , Distance pitch, ref List<Coordinate> list)
        {
            List<Coordinate> ret = new List<Coordinate>();

            //CalcStakeOutCurveOffsetMain()によって計算結果は維持されるので、そのままコピー
            ret.Add(data.CurveOffsetResult.CoordP1);

            //3.中心処理(追加補正量は加算誤差を減らすため，その都度に加算していく
            Distance offsetLength = pitch;
            // Runs count − 1 times; with count 3, offsets are tried at pitch and 2·pitch.
            for (int i = 0; i < divNum - 1; i++)
            {
                if (CalcStakeOutCurveOffsetMain(ref data, offsetLength, 0.0, 0.0)
                           == BasicCalc2D.Status.Normal)
                {
                    ret.Add(data.CurveOffsetResult.CoordCalc);
                    offsetLength += pitch;
                }
            }
            // The end point comes from the latest successful run's result.
            ret.Add(data.CurveOffsetResult.CoordP2);

            list = ret;
            return true;
        }

        /// <summary>
        /// Calls the GetCoordFromCurveOffset overload that matches CurvePrmWay, converting angles
        /// with TurnHAngle. An unlisted way leaves the status at ErrorBadGeometry. The result is
        /// stored, as a new CurveOffsetResult, only on Normal with a non-null result; otherwise the
        /// previous result stays.
        /// </summary>
        private static BasicCalc2D.Status CalcStakeOutCurveOffsetMain(
            ref StakeoutCurveOffsetLogic data, Distance offsetLength
            , Distance offsetWidth, Distance offsetHeight)
        {
            BasicCalc2D.Status status = BasicCalc2D.Status.ErrorBadGeometry;
            CurveOffsetResult curveOffsetResult = null;
            switch (data.CurvePrmWay)
            {
                // 始点 終点 半径
                case CurvePrmWay.StartFinish_Radius:
                    status = BasicCalc2D.GetCoordFromCurveOffset(
                        data.CoordP1.Coordinate
                       , data.CoordP2.Coordinate
                       , (double)data.Radius
                       , offsetLength
                       , offsetWidth
                       , offsetHeight
                       , out curveOffsetResult);
                    break;
                // 終点 半径 始点 終点接線方向
                case CurvePrmWay.Finish_HA:
                    status = BasicCalc2D.GetCoordFromCurveOffset(
                        data.CoordP1.Coordinate
                        , data.CoordP2.Coordinate
                        , BasicCalc2D.TurnHAngle(data.HA1)
                        , BasicCalc2D.TurnHAngle(data.HA2)
                        , offsetLength
                        , offsetWidth
                        , offsetHeight
                        , out curveOffsetResult);
                   break;
                // 半径 始点 始点接線方向 終点接線方向
                case CurvePrmWay.Radius_HA:
                    status = BasicCalc2D.GetCoordFromCurveOffset(
                        data.CoordP1.Coordinate
                        , BasicCalc2D.TurnHAngle(data.HA1)
                        , BasicCalc2D.TurnHAngle(data.HA2)
                        , (double)data.Radius
                        , offsetLength
                        , offsetWidth
                        , offsetHeight
                        , out curveOffsetResult);
                    break;
                //半径 始点 始点接線方向 弧長
                case CurvePrmWay.Radius_Length:
                    status = BasicCalc2D.GetCoordFromCurveOffset(
                        data.CoordP1.Coordinate
                        , BasicCalc2D.TurnHAngle(data.HA1)
                        , (double)data.Radius
                        , (double)data.ArcLength
                        , offsetLength
                        , offsetWidth
                        , offsetHeight
                        , out curveOffsetResult);
                    break;
                default:
                    break;
            }

            if (status == BasicCalc2D.Status.Normal)
            {
                if (curveOffsetResult != null)
                {
                    data.CurveOffsetResult = new CurveOffsetResult(curveOffsetResult);
                }
            }

            return status;
        }

        /// <summary>
        /// The group number is 1 when mode is true, or taken from the existing coordinate list when
        /// it is false. The start and end names are passed so ConvertMain can label those points.
        /// </summary>
        private List<StakeoutInfo> Convert(int divNum, List<Coordinate> list, bool mode)
        {
            int nextIndex = 1;
            if (!mode)
            {
                nextIndex = StakeoutDivisionLineReferencePositionView.GetGroupNo(Data.DataCenter.CoordinateControlList.ListCC);
            }
            return StakeoutDivisionLineReferencePositionView.ConvertMain(list, divNum, false, 
                Data.CoordP1.PointName, Data.CoordP2.PointName, mode, nextIndex);
        }

        /// <summary>
        /// Sets visibility for the current way before subscribing. Repeated calls add duplicate
        /// handlers.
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
    }
}
