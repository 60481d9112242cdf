/*
 * Settings screen for the height side of a stakeout offset, working on a BaseStakeoutOffsetLogic
 * passed to the constructor. An input method selector decides which two of four value fields
 * (width, slope, height difference, slope ratio) are shown, and two handlers keep the height and
 * ratio signs in step. OnInitialzeView copies the data into the views, splitting the signed offset
 * width into side and magnitude. GetViewData does the reverse, writing into the data and into
 * StakeoutLineOffsetPrmIO, which it saves. DoWork runs GetViewData, the input check and Calc; Calc
 * derives a length and height, calls StakeoutOffsetPrmView.CalcStakeOutOffset and, on success,
 * exposes a StakeoutInfo.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 測設オフセット のパラメータ
    /// </summary>
    public class StakeoutOffsetPrmVDView : BaseReferencePositionView
    {
        /// <summary>
        /// OnInitialzeView reads from this object, and GetViewData and Calc write the inputs and
        /// the signed width into it.
        /// </summary>
        private BaseStakeoutOffsetLogic Data { get; set; }

        /// <summary>
        /// 測設オフセット のパラメータ の設定画面
        /// </summary>
		/// <param name="data">指定の縦横断平面線形</param>
        public StakeoutOffsetPrmVDView(BaseStakeoutOffsetLogic data)
        {
            Data = data;
            this.Initalize();
        }

        private void Initalize()
        {
            this.ViewList = new List<BaseViewObject>();
            // LayoutType
            LayoutType = ObveDex.Mobile.Common.LayoutType.Setting;
            // Location
            ViewTitle = Properties.Resources.StakeoutOffset_VOffsetPrmTitle;

            // 高さ情報入力方法
            this.ViewSelectWayHeight = new View_SelectWayHeight();
            this.ViewSelectWayHeight.TextMain = Properties.Resources.CommonDetail_InputMethod;
            this.ViewSelectWayHeight.SelectedChanged += this.typeSlectedChanged;
            ViewList.Add(this.ViewSelectWayHeight);

            // 左右方向
            this.ViewRightLeft = new ViewRightLeft();
            this.ViewRightLeft.TextMain = Properties.Resources.StakeoutOffset_WidthRL;
            this.ViewList.Add(this.ViewRightLeft);

            // 幅員
            this.ViewWidth = new ViewDistance();
            this.ViewWidth.TextMain = Properties.Resources.SurveyLineOffset_OffsetWidth; // = "オフセット幅";
            // The width is entered as a magnitude of 0 to 9999.99. Its sign comes from
            // ViewRightLeft when GetViewData copies it into the data.
            this.ViewWidth.Min = 0;
            this.ViewWidth.Max = 9999.99;
            this.ViewList.Add(this.ViewWidth);

            // 勾配
            this.ViewSlope = new ViewDistance();
            this.ViewSlope.TextMain = Properties.Resources.CommonRoad_Slope;
            // Slope is entered in percent, from -100 to 100.
            this.ViewSlope.Min = -100;
            this.ViewSlope.Max = 100;
            this.ViewSlope.UnitString = "%";
            this.ViewList.Add(this.ViewSlope);

            // 距離差
            this.ViewDiffHeight = new ViewDistance();
            this.ViewDiffHeight.TextMain= Properties.Resources.CommonRoad_RelativeHeight; // = "距離差";
            this.ViewDiffHeight.Min = -999.99;
            this.ViewDiffHeight.Max = 999.99;
            this.ViewDiffHeight.SelectedChanged += this.diffHeight_SelectedChanged;
            this.ViewList.Add(this.ViewDiffHeight);

            // 勾配比
            this.ViewSlopeRatio = new ViewDistance();
            this.ViewSlopeRatio.TextMain = Properties.Resources.CommonRoad_SlopeRatio;
            // Slope ratio runs from -10 to 10 and is shown without a unit. For the ratio-based
            // methods, the two handlers below keep its sign equal to that of the height
            // difference.
            this.ViewSlopeRatio.Min = -10;
            this.ViewSlopeRatio.Max = 10;
            this.ViewSlopeRatio.IsAddUnit = false;
            this.ViewSlopeRatio.SelectedChanged += this.slopeRatio_SelectedChanged;
            this.ViewList.Add(this.ViewSlopeRatio);
        }

        /// <summary>
        /// Each input method shows exactly two fields: W_VP shows width and slope, H_GD height
        /// difference and slope ratio, W_H width and height difference, and W_GD width and slope
        /// ratio. Any other value leaves visibility as it was.
        /// </summary>
        private void typeSlectedChanged(object sender, EventArgs e)
        {
            switch (this.ViewSelectWayHeight.Item)
            {
                case RoadPlanXSectionInputPrmView.InputTypeT.W_VP:
                    this.ViewWidth.Visible = true;
                    this.ViewDiffHeight.Visible = false;
                    this.ViewSlope.Visible = true;
                    this.ViewSlopeRatio.Visible = false;
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.H_GD:
                    this.ViewWidth.Visible = false;
                    this.ViewDiffHeight.Visible = true;
                    this.ViewSlope.Visible = false;
                    this.ViewSlopeRatio.Visible = true;
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.W_H:
                    this.ViewWidth.Visible = true;
                    this.ViewDiffHeight.Visible = true;
                    this.ViewSlope.Visible = false;
                    this.ViewSlopeRatio.Visible = false;
                    break;
                case RoadPlanXSectionInputPrmView.InputTypeT.W_GD:
                    this.ViewWidth.Visible = true;
                    this.ViewDiffHeight.Visible = false;
                    this.ViewSlope.Visible = false;
                    this.ViewSlopeRatio.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// For the two ratio-based methods, the slope ratio takes the sign of the height difference
        /// and keeps its magnitude. With a height of -1.5 and a ratio of 2.0, the ratio becomes
        /// -2.0; a height of 0 counts as positive. Once the signs agree, neither this handler nor
        /// slopeRatio_SelectedChanged changes anything, because each assigns only when the value
        /// differs.
        /// </summary>
        private void diffHeight_SelectedChanged(object sender, EventArgs e)
        {
            if (this.ViewSelectWayHeight.Item == RoadPlanXSectionInputPrmView.InputTypeT.H_GD || this.ViewSelectWayHeight.Item == RoadPlanXSectionInputPrmView.InputTypeT.W_GD)
            {
                double abs = (double)this.ViewDiffHeight.Item >= 0.0 ? Math.Abs((double)this.ViewSlopeRatio.Item) : -1.0 * Math.Abs((double)this.ViewSlopeRatio.Item);
                if (this.ViewSlopeRatio.Item != abs)
                {
                    this.ViewSlopeRatio.Item = abs;
                }
            }
        }

        /// <summary>
        /// Mirror of diffHeight_SelectedChanged: the height difference takes the sign of the slope
        /// ratio. A ratio of -0.5 with a height of 3.0 sets the height to -3.0, and a ratio of 0
        /// makes the height positive.
        /// </summary>
        private void slopeRatio_SelectedChanged(object sender, EventArgs e)
        {
            if (this.ViewSelectWayHeight.Item == RoadPlanXSectionInputPrmView.InputTypeT.H_GD || this.ViewSelectWayHeight.Item == RoadPlanXSectionInputPrmView.InputTypeT.W_GD)
            {
                double abs = (double)this.ViewSlopeRatio.Item >= 0.0 ? Math.Abs((double)this.ViewDiffHeight.Item) : -1.0 * Math.Abs((double)this.ViewDiffHeight.Item);
                if (this.ViewDiffHeight.Item != abs)
                {
                    this.ViewDiffHeight.Item = abs;
                }
            }
        }

        // *-*-* Properties *-*-*

        public View_SelectWayHeight ViewSelectWayHeight { get; private set; }

        /// <summary>左右方向</summary>
        public ViewRightLeft ViewRightLeft { get; private set; }
        /// <summary>幅員</summary>
        public ViewDistance ViewWidth { get; private set; }
        /// <summary>勾配</summary>
        public ViewDistance ViewSlope { get; private set; }

        /// <summary>勾配比</summary>
        public ViewDistance ViewSlopeRatio { get; private set; }
        /// <summary>距離差</summary>
        public ViewDistance ViewDiffHeight { get; private set; }

        /// <summary>作成された法線情報</summary>
        public StakeoutInfo StakeoutInfo { get; private set; }

        /// <summary>
        /// データの取得、データチェック、計算、を行う
        /// </summary>
		/// <param name="flag">ストア</param>
		/// <returns>成功したら true</returns>
        public bool DoWork(bool flag)
        {
            // データの取得
            var data = this.Data;
            // Reading the views also saves them to StakeoutLineOffsetPrmIO, so the inputs are
            // stored even when the check or the calculation below fails.
            this.GetViewData(ref data);
            // データの確認
            bool bChecked = CheckInputData(data);
            // StakeoutInfo is replaced only when both the check and the calculation succeed. On
            // failure it keeps its previous value, which is null until the first success.
            if (bChecked)
            {
                StakeoutInfo stakeoutInfo = null;

                // 計算
                bool result = Calc(data, flag, out stakeoutInfo);
                if (result)
                {
                    this.StakeoutInfo = stakeoutInfo;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the saved StakeoutLineOffsetPrmIO first, so its fields that this view does not set
        /// keep their stored values when it is written back. Then five of them are overwritten
        /// together with the matching data fields. With null data nothing is written.
        /// </summary>
        private void GetViewData(ref BaseStakeoutOffsetLogic data)
        {
            var prm = new StakeoutLineOffsetPrmIO();
            prm.Read();
            if (data != null)
            {
                prm.SelectWayHeight = data.SelectWayHeight = this.ViewSelectWayHeight.Item;

                // Side item 0 keeps the entered width positive, and any other side negates it: a
                // width of 3.2 with the other side becomes -3.2.
                prm.Width = data.OffsetWidth = ((int)this.ViewRightLeft.Item == 0) ? this.ViewWidth.Item : -1 * this.ViewWidth.Item;
                prm.DiffHeight = data.DiffHeight = this.ViewDiffHeight.Item;
                prm.Slope = data.Slope = this.ViewSlope.Item;
                prm.SlopeRatio = data.SlopeRatio = this.ViewSlopeRatio.Item;

                prm.Write();
            }
        }

        /// <summary>
        /// Returns false on null data; otherwise it delegates to
        /// RoadPlanXSectionInputPrmView.CheckInputDataMain with the five values just copied in.
        /// </summary>
        private static bool CheckInputData(BaseStakeoutOffsetLogic data)
        {
            return data != null && RoadPlanXSectionInputPrmView.CheckInputDataMain(data.SelectWayHeight, data.OffsetWidth, data.Slope, data.SlopeRatio, data.DiffHeight);
        }

        private bool Calc(BaseStakeoutOffsetLogic data, bool flag, out StakeoutInfo stakeoutInfo)
        {
            // The out value must be assigned on every path; callers get null on any failure.
            stakeoutInfo = null;

            if (data != null)
            {
                Distance knownHe, length;
                // Turns the chosen pair of inputs into a horizontal length and a known height;
                // both are used below, the offset length comes from data.
                bool flg = RoadPlanXSectionInputPrmView.CalcComposedPntPrmMain(
                data.SelectWayHeight, data.OffsetWidth, data.Slope, data.SlopeRatio, data.DiffHeight,
                out length, out knownHe);

                // A failed conversion warns and returns before any offset is computed.
                if (!flg)
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_CheckInputData);
                    return false;
                }
                // The height and slope ratio give the width without a sign, so it takes the side
                // picked, as in GetViewData, and is kept as the offset width that is logged.
                length = data.OffsetWidth = ((int)this.ViewRightLeft.Item == 0) ? Math.Abs(length) : -1 * Math.Abs(length);

                // Filled by CalcStakeOutOffset through ref; it is only read when the status is
                // General.
                Coordinate coord = new Coordinate();

                // data.OffsetLength is passed as stored, together with the signed horizontal
                // length from above and the derived known height.
                var res = StakeoutOffsetPrmView.CalcStakeOutOffset(ref data, data.OffsetLength, length, knownHe, ref coord);
                switch (res)
                {
                    case BasicCalc2D.Status.General:
                        SurveyCoordinate stakeoutCoord = new SurveyCoordinate(coord);
                        // 重複を避けた ポイント名にする
                        if (flag)
                        {
                            // An empty or null DefaultPointName falls back to the
                            // CommonCoordType_SO resource text as the base name.
                            // GetUniquePointName is given the data center and the offset stakeout
                            // type along with it.
                            string pointName = (!string.IsNullOrEmpty(data.DefaultPointName)) ? data.DefaultPointName : Properties.Resources.CommonCoordType_SO;
                            stakeoutCoord.PointName = StakeoutTools.GetUniquePointName(data.DataCenter, pointName, CoordinateControl.StakeoutType.StakeoutOffset);
                        }
                        else
                        {
                            // ポイント名は空欄
                            stakeoutCoord.PointName = string.Empty;
                        }

                        stakeoutInfo = new StakeoutInfo(stakeoutCoord, CoordinateControl.StakeoutType.StakeoutOffset);

                        return true;
                    case BasicCalc2D.Status.ErrorHearPin:
                        // 緩和曲線内部で 対象となる 複心杭 が存在しない
                        MesBox.ShowWarning(Properties.Resources.StakeoutOffsetMessage_CurveResultsHearPinError);
                        return false;
                    default:
                        // 計算 失敗！
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Splits the signed OffsetWidth into side and magnitude: -3.2 shows LEFT and 3.2, and 0
        /// counts as RIGHT. The other four values are shown unchanged, and nothing happens when
        /// Data is null.
        /// </summary>
        public override void OnInitialzeView()
        {
            var data = this.Data;
            if (data != null)
            {
                this.ViewSelectWayHeight.Item = data.SelectWayHeight;
                this.ViewRightLeft.Item = ((double)data.OffsetWidth >= 0.0) ? RightLeft.RIGHT : RightLeft.LEFT;
                this.ViewWidth.Item = Math.Abs((double)data.OffsetWidth);
                this.ViewSlope.Item = data.Slope;
                this.ViewSlopeRatio.Item = data.SlopeRatio;
                this.ViewDiffHeight.Item = data.DiffHeight;
            }
        }

        /// <summary>
        /// Saves the current inputs into Data and StakeoutLineOffsetPrmIO without the check or
        /// calculation that DoWork adds.
        /// </summary>
        public override void OnGetViewData()
        {
            var data = this.Data;
            GetViewData(ref data);
        }

        /// <summary>
        /// Input method selector limited to four choices, listed as W_GD, W_H, W_VP, H_GD. W is not
        /// offered, though ToString can label it.
        /// </summary>
        public class View_SelectWayHeight : RoadPlanXSectionInputPrmView.ViewXSectionInputTypeT
        {
            public View_SelectWayHeight()
            {
                this.StackList.Clear();
                this.StackList.Add(GetSelectItemData(RoadPlanXSectionInputPrmView.InputTypeT.W_GD));
                this.StackList.Add(GetSelectItemData(RoadPlanXSectionInputPrmView.InputTypeT.W_H));
                this.StackList.Add(GetSelectItemData(RoadPlanXSectionInputPrmView.InputTypeT.W_VP));
                this.StackList.Add(GetSelectItemData(RoadPlanXSectionInputPrmView.InputTypeT.H_GD));
            }

            private static SelectItemData GetSelectItemData(RoadPlanXSectionInputPrmView.InputTypeT type)
            {
                return new SelectItemData(type, View_SelectWayHeight.ToString(type));
            }

            /// <summary>
            /// Builds each label by joining the resource texts of the two values the method uses. W
            /// gives a single label, and W_VP and any unlisted value fall through to width with
            /// slope.
            /// </summary>
            public static string ToString(RoadPlanXSectionInputPrmView.InputTypeT type)
            {
                switch (type)
                {
                    case RoadPlanXSectionInputPrmView.InputTypeT.H_GD:
                        return RoadPlanXSectionInputPrmView.ViewXSectionInputTypeT.AddString(Properties.Resources.CommonRoad_RelativeHeight, Properties.Resources.CommonRoad_SlopeRatio);
                    case RoadPlanXSectionInputPrmView.InputTypeT.W_H:
                        return RoadPlanXSectionInputPrmView.ViewXSectionInputTypeT.AddString(Properties.Resources.CommonRoad_Width_FromCenterPoint, Properties.Resources.CommonRoad_RelativeHeight);
                    case RoadPlanXSectionInputPrmView.InputTypeT.W_GD:
                        return RoadPlanXSectionInputPrmView.ViewXSectionInputTypeT.AddString(Properties.Resources.CommonRoad_Width_FromCenterPoint, Properties.Resources.CommonRoad_SlopeRatio);
                    case RoadPlanXSectionInputPrmView.InputTypeT.W:
                        return Properties.Resources.CommonRoad_Width_FromCenterPoint;
                    case RoadPlanXSectionInputPrmView.InputTypeT.W_VP:
                    default:
                        return RoadPlanXSectionInputPrmView.ViewXSectionInputTypeT.AddString(Properties.Resources.CommonRoad_Width_FromCenterPoint, Properties.Resources.CommonRoad_Slope);
                }
            }
        }
    }
}
