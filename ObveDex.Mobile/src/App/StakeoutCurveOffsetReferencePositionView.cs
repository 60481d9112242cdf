/*
 * Builds the reference-position screen for a curve-offset stakeout. The start and end points are
 * entered either as raw survey measurements or as coordinates, depending on the logic object's
 * SelectWayCoord. Only the row pair for that mode is created, and every later method branches on
 * the same setting. DoWork and CheckInputData both run DoWorkMain, which copies rows into the
 * logic object, converts or validates the points, checks the chord against the radius, then runs
 * the curve-offset calculation. CheckCalcResults turns the calculation status into a warning, a
 * user question or success.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 基準点入力画面(StakeoutCurveOffset)
    /// </summary>
    public class StakeoutCurveOffsetReferencePositionView : BaseReferencePositionView
    {
        /// <summary>
        /// Shared logic object that GetViewData fills and the checks and calculation read. The
        /// public constructor dereferences it, so it must not be null there.
        /// </summary>
        private StakeoutCurveOffsetLogic Data { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected StakeoutCurveOffsetReferencePositionView()
            : base()
        {
        }

        public StakeoutCurveOffsetReferencePositionView(StakeoutCurveOffsetLogic data)
        {
            Data = data;
            // Passes the data center needed by the coordinate rows and the coordinate mode that
            // decides which rows exist.
            Initialize(data.DataCenter, data.SelectWayCoord);
        }

        /// <summary>
        /// 画面を作成
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="type"></param>
        private void Initialize(DataCenter dataCenter, BaseReferncePositionData.DefSelectWayCoord type)
        {
            ViewList = new List<BaseViewObject>();

            // 画面タイトル
            ViewTitle = ObveDex.Mobile.App.Properties.Resources.CommonTitle_ReferencePosition;
            LayoutType = LayoutType.Normal;

            // In survey mode the coordinate rows stay null, and in coordinate mode the measurement
            // rows do. Code must therefore branch on SelectWayCoord before touching any row.
            if (type == BaseReferncePositionData.DefSelectWayCoord.Survey)
            {
                // 始点 計測値 観測点
                ViewStartPointMsr = new ViewRawData()
                {
                    TextMain = ObveDex.Mobile.App.Properties.Resources.CommonDetail_StartPoint,
                };
                ViewList.Add(ViewStartPointMsr);

                // 終点 計測値 観測点
                ViewEndPointMsr = new ViewRawData()
                {
                    TextMain = ObveDex.Mobile.App.Properties.Resources.CommonDetail_EndPoint,
                };
                ViewList.Add(ViewEndPointMsr);
            }
            else
            {
                // 始点 座標値  (X,Y)  (X,Y,Z)
                ViewStartPointCoord = new ViewSurveyCoordinate(dataCenter)
                {
                    TextMain = ObveDex.Mobile.App.Properties.Resources.CommonDetail_StartPoint,
                    StackPath = StackTool.GetStackPath(dataCenter, "CurveOffset\\StartPoint"),
                };
                ViewList.Add(ViewStartPointCoord);

                // 終点 座標値  (X,Y)  (X,Y,Z)
                ViewEndPointCoord = new ViewSurveyCoordinate(dataCenter)
                {
                    TextMain = ObveDex.Mobile.App.Properties.Resources.CommonDetail_EndPoint,
                    StackPath = StackTool.GetStackPath(dataCenter, "CurveOffset\\EndPoint"),
                };
                ViewList.Add(ViewEndPointCoord);
            }

        }

        // 始点 計測値 観測点
        public ViewRawData ViewStartPointMsr { get; private set; }
        // 終点 計測値 観測点
        public ViewRawData ViewEndPointMsr { get; private set; }
        // 始点 座標値  (X,Y)  (X,Y,Z)
        public ViewSurveyCoordinate ViewStartPointCoord { get; private set; }
        // 終点 座標値  (X,Y)  (X,Y,Z)
        public ViewSurveyCoordinate ViewEndPointCoord { get; private set; }

        /// <summary>
        /// 登録前チェック（リモート・ローカル用）
        /// </summary>
        /// <returns></returns>
        public async Task<bool> CheckInputData()
        {
            // Passing true lets the user accept a hear-pin result instead of it failing outright.
            return await DoWorkMain(true);
        }

        /// <summary>
        /// 基準点入力（ローカル用）
        /// </summary>
        /// <returns></returns>
        public async Task<bool> DoWork()
        {
            // Passing false makes a hear-pin result a plain failure with a warning.
            return await DoWorkMain(false);
        }

        /// <summary>
        /// 基準点入力実行関数
        /// </summary>
        /// <returns></returns>
        private async Task<bool> DoWorkMain(bool flag)
        {
            var data = Data;
            GetViewData(ref data);

            // The curve-offset calculation runs only after the points pass the private input
            // check.
            if (CheckInputData(ref data))
            {
                data.OffsetLength = Distance.DataEmpty;
                return await CheckCalcResults(flag);
            }

            return false;
        }

        /// <summary>
        /// 基準位置入力 画面からデータ取得
        /// </summary>
        /// <param name="data"></param>
        private void GetViewData(ref StakeoutCurveOffsetLogic data)
        {
            var param = new StakeoutCurveOffsetPrmIO();
            param.Read();

            if (data != null)
            {
                param.Write();
                // Only the row pair that exists for the current mode is read.
                if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
                {
                    data.RawDataP1 = ViewStartPointMsr.Item;
                    data.RawDataP2 = ViewEndPointMsr.Item;
                }
                else
                {
                    data.CoordP1 = ViewStartPointCoord.Item;
                    data.CoordP2 = ViewEndPointCoord.Item;
                }
            }
        }
        /// <summary>
        /// 入力が正しいかを判定
        /// </summary>
        /// <returns></returns>
        private bool CheckInputData(ref StakeoutCurveOffsetLogic data)
        {
            // In survey mode the measurements are checked and then converted to coordinates. In
            // coordinate mode the selected coordinates are checked directly.
            if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
            {
                if (!ReferencePotionTool.CheckMeasurePoint(data.RawDataP1))
                {
                    return false;
                }

                // A hidden end row means the method needs no end point. In that case CoordP2 is
                // emptied and named with the end-point label instead of being measured.
                if (ViewEndPointMsr.Visible)
                {
                    if (!ReferencePotionTool.CheckMeasurePoint(data.RawDataP2))
                    {
                        return false;
                    }
                }
                else
                {
                    data.CoordP2.Empty();
                    data.CoordP2.PointName = ObveDex.Mobile.App.Properties.Resources.CommonDetail_EndPoint;
                }

                //局座標が存在する場合は補正する
                SurveyCoordinate coordP1 = data.CoordP1;
                SurveyCoordinate coordP2 = data.CoordP2;

                // The conversion writes into a local copy, and CoordP1 is replaced only when the
                // conversion succeeds. A failure ends the check.
                if (ReferencePotionTool.CalcMeasuredPointCoord(data.DataCenter, data.RawDataP1, ViewStartPointMsr.TextMain, ref coordP1))
                {
                    data.CoordP1 = coordP1;
                }
                else
                {
                    return false;
                }

                // When the end row is hidden, both branches are skipped and the emptied CoordP2 is
                // kept.
                if (ViewEndPointMsr.Visible &&
                    ReferencePotionTool.CalcMeasuredPointCoord(data.DataCenter, data.RawDataP2, ViewEndPointMsr.TextMain, ref coordP2))
                {
                    data.CoordP2 = coordP2;
                }
                else if (ViewEndPointMsr.Visible)
                {
                    return false;
                }
            }
            else
            {
                data.CoordP1 = ViewStartPointCoord.Item;
                // Each coordinate is pushed to its stack as it is read, before validation, so a
                // later rejection still leaves it in the stack.
                ViewStartPointCoord.WriteStack();

                if (ViewEndPointCoord.Visible)
                {
                    data.CoordP2 = ViewEndPointCoord.Item;
                    ViewEndPointCoord.WriteStack();
                }
                else
                {
                    // With the end row hidden, CoordP2 is emptied rather than read from the
                    // screen.
                    data.CoordP2.Empty();
                }

                if (!ReferencePotionTool.CheckSelectCoord(data.CoordP1))
                {
                    return false;
                }

                if (ViewEndPointCoord.Visible && !ReferencePotionTool.CheckSelectCoord(data.CoordP2))
                {
                    return false;
                }
            }

            //  2点COG名が同じの場合
            if (data.CoordP1.IsExist2D() && data.CoordP2.IsExist2D() && !ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1,data.CoordP2))
            {
                // Two points that both have 2D positions and that CheckNotEqualCoordinate reports
                // as equal are rejected. The test is skipped when either point lacks a 2D
                // position.
                return false;
            }

            // ** 始点+終点+半径
            if (data.CurvePrmWay == CurvePrmWay.StartFinish_Radius)
            {
                // A circle of radius R cannot pass through two points more than 2R apart. With R =
                // 10 and points 25 apart, 20 < 25, so the input is refused.
                Distance startEndHD = data.CoordP1.Coordinate.CalcHorizontalDistance(data.CoordP2.Coordinate);
                if (Math.Abs(data.Radius * 2) < startEndHD)
                {
                    MesBox.ShowWarning(string.Format(ObveDex.Mobile.App.Properties.Resources.StakeoutOffsetMessage_CurveLongerThanRadius,
                        AppResources.ToString(startEndHD), AppResources.ToString((Distance)Math.Abs(data.Radius))));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The flag matters only for the hear-pin status. Any status other than General or
        /// ErrorHearPin shows a calculation-failed warning and returns false.
        /// </summary>
        private async Task<bool> CheckCalcResults(bool flag)
        {
            //カーブオフセットの算出
            var curveResults = Data.CurveOffsetResult;

            var status = CalcStakeOutOffset(Data, ref curveResults);

            curveResults.CoordCalc = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);

            switch (status)
            {
                case BasicCalc2D.Status.General:
                    if (Data.CurvePrmWay == CurvePrmWay.Finish_HA)
                    {
                        // For Finish_HA the calculated end point can differ from the entered one.
                        // If it does, the user sees the horizontal gap and decides whether to
                        // continue.
                        if (!RoundCalc.Equals2D(Data.CoordP2.Coordinate, Data.CurveOffsetResult.CoordP2))
                        {
                            Distance dif = Data.CoordP2.Coordinate.CalcHorizontalDistance(Data.CurveOffsetResult.CoordP2);
                            return await MesBox.ShowQuestionAsync(string.Format(ObveDex.Mobile.App.Properties.Resources.StakeoutOffsetMessage_CurveResultsShiftPt2, Data.CoordP2.PointName, AppResources.ToString(dif)));
                        }
                    }
                    else if (Data.CurvePrmWay == CurvePrmWay.StartFinish_Radius)
                    {
                        // For StartFinish_Radius, an intersection angle outside the ranges in
                        // IsCheckIA asks the user to confirm rather than failing.
                        if (!IsCheckIA(Data.CurveOffsetResult.IA))
                        {
                            return await MesBox.ShowQuestionAsync(ObveDex.Mobile.App.Properties.Resources.StakeoutOffsetMessage_CurveResultsIHOver120);
                        }
                    }
                    return true;

                case BasicCalc2D.Status.ErrorHearPin:
                    if (flag)
                    {
                        return await MesBox.ShowQuestionAsync(ObveDex.Mobile.App.Properties.Resources.StakeoutOffsetMessage_CurveResultsHearPinQuestion);
                    }
                    else
                    {
                        MesBox.ShowWarning(ObveDex.Mobile.App.Properties.Resources.StakeoutOffsetMessage_CurveResultsHearPinError);
                        return false;
                    }

                default:
                    MesBox.ShowWarning(ObveDex.Mobile.App.Properties.Resources.CommonMessage_CalculationFailed);
                    return false;
            }
        }

        /// <summary>
        /// The bounds are in radians: 2π/3, 4π/3 and 2π. Angles from 120 to 240 degrees inclusive
        /// return false, as do negative values and values above a full turn.
        /// </summary>
        private static bool IsCheckIA(Angle ia)
        {
            // 0度以上120度未満
            if (0 <= ia && ia < 2.0943951023931953)
            {
                return true;
            }

            // 240度超過360度以内
            if (4.1887902047863905 < ia && ia <= 6.283185307179586)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// カーブオフセット算出
        /// </summary>
        /// <param name="sakeoutCurveOffsetLogic"></param>
        /// <param name="curveOffsetResult"></param>
        /// <returns></returns>
        private static BasicCalc2D.Status CalcStakeOutOffset(StakeoutCurveOffsetLogic sakeoutCurveOffsetLogic,
            ref CurveOffsetResult curveOffsetResult)
        {
            if (sakeoutCurveOffsetLogic != null)
            {
                //割り出し距離を算出
                var status = StakeoutOffsetPrmView.CalcStakeOutCurveOffsetMain(ref sakeoutCurveOffsetLogic, 0, 0, 0);
                // CalcStakeOutCurveOffsetMain updates the logic object itself and is given zero
                // offsets. For a General or hear-pin status on curve data, its CurveOffsetResult
                // is handed back; otherwise curveOffsetResult keeps its incoming value.
                if (status == BasicCalc2D.Status.General ||
                    status == BasicCalc2D.Status.ErrorHearPin)
                {
                    if (sakeoutCurveOffsetLogic.DataType == StakeoutCurveOffsetLogic.Data_Type.Curve)
                    {
                        curveOffsetResult = sakeoutCurveOffsetLogic.CurveOffsetResult;
                    }
                }
                return status;
            }
            // A null logic object is reported as a parameter error, which CheckCalcResults handles
            // in its calculation-failed branch.
            return BasicCalc2D.Status.ErrorParameter;
        }

        /// <summary>
        /// 画面に最新データ設定
        /// </summary>
        public override void OnInitialzeView()
        {
            var data = Data;
            if (data != null)
            {
                // Only Radius_HA and Radius_Length hide the end row. The private CheckInputData
                // later reads that visibility to decide whether an end point is needed.
                bool isEndPointVisible = data.CurvePrmWay != CurvePrmWay.Radius_HA && data.CurvePrmWay != CurvePrmWay.Radius_Length;

                if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
                {
                    ViewStartPointMsr.Item = data.RawDataP1;
                    ViewEndPointMsr.Item = data.RawDataP2;
                    ViewEndPointMsr.Visible = isEndPointVisible;
                }
                else
                {
                    ViewStartPointCoord.Item = data.CoordP1;
                    ViewEndPointCoord.Item = data.CoordP2;
                    ViewEndPointCoord.Visible = isEndPointVisible;
                }
            }
        }

        /// <summary>
        /// 画面からデータ取得
        /// </summary>
        public override void OnGetViewData()
        {
            var data = Data;
            // Copies the rows into the logic object without running any check or calculation.
            GetViewData(ref data);
        }


        /// <summary>
        /// 項目アイテム
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// ステーション
            /// </summary>
            Station = 0,
            // Names the Android screens use.
            StationSetup = Station,
            /// <summary>
            /// Both aliases share the value 0 with Station, so all three names mean the same menu
            /// entry. A switch on OptionMenuItem cannot give them separate cases.
            /// </summary>
            StationSetting = Station,
        }

        /// <summary>
        /// オプションメニュー項目一覧
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> datas = new List<SelectItemData>();

                // With a GNSS connection the list stays empty, so no station-setup entry is
                // offered.
                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    SelectItemData.AddMenuItem<OptionMenuItem>(ObveDex.Mobile.App.Properties.Resources.MainMenu_StationSetup, OptionMenuItem.Station, ref datas);
                }

                return datas;
            }
        }

        /// <summary>
        /// ポップアップメニューを取得
        /// </summary>
        /// <param name="input"></param>
        /// <param name="is3DChecked"></param>
        /// <returns></returns>
        public override List<SelectItemData> GetPopupMenu(BaseViewObject input, ref bool is3DChecked)
        {
            // Survey mode offers a single entry, measuring with station setup; coordinate mode
            // uses the base popup menu.
            if (Data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
            {
                List<SelectItemData> datas = new List<SelectItemData>();

                SelectItemData.AddMenuItem<PopupMenuItem>(ObveDex.Mobile.App.Properties.Resources.CommonTitle_Measure, PopupMenuItem.MeasureWidthStationSetup, ref datas);

                return datas;
            }
            else
            {
                return base.GetPopupMenu(input, ref is3DChecked);
            }
        }

    }
}
