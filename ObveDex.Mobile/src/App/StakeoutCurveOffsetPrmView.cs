/*
 * Builds the settings screen that describes the curve for a curve-offset stakeout, and moves its
 * values between the screen rows and a StakeoutCurveOffsetLogic object. The input-method selector
 * decides which of the direction, radius, HA1, HA2 and curve-length rows are visible.
 * OnInitialzeView loads the rows from the logic object and stores the direction as the sign of the
 * radius. DoWork reverses that: GetViewData copies the rows into both the logic object and the
 * saved StakeoutCurveOffsetPrmIO parameters, and CheckInputData validates them for the chosen
 * input method. Only when validation passes are the numeric rows written to their stacks.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using System.Threading.Tasks;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// StakeoutCurveOffsetPrm画面
    /// </summary>
    public class StakeoutCurveOffsetPrmView : BaseView
    {
        /// <summary>
        /// Shared logic object that OnInitialzeView reads and GetViewData fills. When it is null,
        /// OnInitialzeView leaves the rows untouched and DoWork returns false.
        /// </summary>
        private StakeoutCurveOffsetLogic Data { get; set; }

        public StakeoutCurveOffsetPrmView(StakeoutCurveOffsetLogic data)
        {
            Data = data;
            // All rows are created here once, so OnInitialzeView, DoWork and the change handler
            // can use every row property without null checks.
            Initalize();
        }

        private void Initalize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Setting;

            // 画面タイトル
            ViewTitle = ObveDex.Mobile.App.Properties.Resources.StakeoutOffset_CurvePrmTitle;

            // 入力方法
            ViewCurvePrmWay = new View_CurveType()
            {
                TextMain = ObveDex.Mobile.App.Properties.Resources.CommonDetail_InputMethod,
            };
            // Subscribing here lets each change of input method rerun the visibility switch in
            // viewCurveType_SelectedChanged.
            ViewCurvePrmWay.SelectedChanged += new EventHandler(viewCurveType_SelectedChanged);
            ViewList.Add(ViewCurvePrmWay);

            // HA1
            ViewHA1 = new ViewAngle()
            {
                TextMain = string.Format(ObveDex.Mobile.App.Properties.Resources.StakeoutOffset_HA_X, "HA1"),
                StackPath = StackTool.GetStackPath(null, "CurveOffset\\HA1"),
            };
            ViewList.Add(ViewHA1);

            // 方向
            ViewCurveDirection = new View_CurveDirection()
            {
                TextMain = ObveDex.Mobile.App.Properties.Resources.RoadManagerRoad_Curve,
            };
            ViewList.Add(ViewCurveDirection);

            // 半径 [Rh]
            ViewRadius = new ViewDistance()
            {
                TextMain = string.Format(ObveDex.Mobile.App.Properties.Resources.CogoInterSection_Radius_X, string.Empty),
                Min = 0.001,
                Max = 9999.99,
                StackPath = StackTool.GetStackPath(null, "CurveOffset\\Radius"),
            };
            // The radius row takes only a magnitude from 0.001 to 9999.99. Its sign comes from the
            // direction row; see GetViewData.
            ViewList.Add(ViewRadius);

            // HA2
            ViewHA2 = new ViewAngle()
            {
                TextMain = string.Format(ObveDex.Mobile.App.Properties.Resources.StakeoutOffset_HA_X, "HA2"),
                StackPath = StackTool.GetStackPath(null, "CurveOffset\\HA2"),
            };
            ViewList.Add(ViewHA2);

            // カーブ長
            ViewCurveLength = new ViewDistance()
            {
                TextMain = ObveDex.Mobile.App.Properties.Resources.RoadManagerRoad_CurveLength,
                Min = 0.001,
                Max = 9999.99,
                StackPath = StackTool.GetStackPath(null, "CurveOffset\\ViewCurveLength"),
            };
            // Curve length uses the same 0.001 to 9999.99 range. CheckInputData also caps it at
            // half the circle circumference for the Radius_Length method.
            ViewList.Add(ViewCurveLength);
        }

        /// <summary>
        /// Shows only the rows the selected input method needs. Each case sets all five rows, so
        /// switching from any method leaves no row from the previous layout visible.
        /// </summary>
        private void viewCurveType_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                switch (ViewCurvePrmWay.Item)
                {
                    // 3点(Start,Finish,Radius)
                    case CurvePrmWay.StartFinish_Radius:
                    // Any unlisted CurvePrmWay value falls back to the start/finish/radius layout,
                    // which shows only direction and radius.
                    default:
                        ViewCurveDirection.Visible = true;
                        ViewRadius.Visible = true;
                        ViewHA1.Visible = false;
                        ViewHA2.Visible = false;
                        ViewCurveLength.Visible = false;
                        break;
                    // 始点, 中間点(HA1), 終点(HA2)
                    case CurvePrmWay.Finish_HA:
                        // This method validates only the two angles from this screen, so the
                        // direction and radius rows are hidden.
                        ViewCurveDirection.Visible = false;
                        ViewRadius.Visible = false;
                        ViewHA1.Visible = true;
                        ViewHA2.Visible = true;
                        ViewCurveLength.Visible = false;
                        break;
                    // 始点, 半径, HA1, HA2
                    case CurvePrmWay.Radius_HA:
                        ViewCurveDirection.Visible = true;
                        ViewRadius.Visible = true;
                        ViewHA1.Visible = true;
                        ViewHA2.Visible = true;
                        ViewCurveLength.Visible = false;
                        break;
                    // 始点, 半径, HA1, カーブ長
                    case CurvePrmWay.Radius_Length:
                        // The curve-length row is visible only for this method, where it replaces
                        // HA2.
                        ViewCurveDirection.Visible = true;
                        ViewRadius.Visible = true;
                        ViewHA1.Visible = true;
                        ViewHA2.Visible = false;
                        ViewCurveLength.Visible = true;
                        break;
                }
            }
            catch(Exception ex)
            {
                // An exception while toggling rows is reported to the user instead of escaping the
                // event handler.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// The row properties are publicly readable but are assigned only in Initalize.
        /// </summary>
        public View_CurveType ViewCurvePrmWay { get; private set; }
        public View_CurveDirection ViewCurveDirection { get; private set; }
        public ViewDistance ViewRadius { get; private set; }
        public ViewAngle ViewHA1 { get; private set; }
        public ViewAngle ViewHA2 { get; private set; }
        public ViewDistance ViewCurveLength { get; private set; }

        /// <summary>
        /// 処理実行
        /// 入力データチェック
        /// </summary>
        /// <returns></returns>
        public async Task<bool> DoWork()
        {
            // GetViewData takes this by ref but only changes its members, so data and Data remain
            // the same instance.
            var data = Data;
            if (data != null)
            {
                // 画面からデータ取得
                GetViewData(ref data);

                // 入力データチェック
                if (await CheckInputData(data))
                {
                    // スタックファイル書き込み
                    ViewHA1.WriteStack();
                    ViewHA2.WriteStack();
                    ViewRadius.WriteStack();
                    ViewCurveLength.WriteStack();
                    // Stacks are written only after validation passes, so rejected values never
                    // reach the stack files. Only the four numeric rows are written; the two
                    // selector rows are not.
                    return true;
                }
            }
            // Returned both when the logic object is missing and when CheckInputData rejects the
            // input or the user declines its question.
            return false;
        }

        /// <summary>
        /// 画面入力データ取得
        /// </summary>
        /// <param name="data"></param>
        private void GetViewData(ref StakeoutCurveOffsetLogic data)
        {
            if (data != null)
            {
                //パラメータの読み込み
                var param = new StakeoutCurveOffsetPrmIO();
                param.Read();

                // 画面からデータ取得
                param.CurvePrmWay = data.CurvePrmWay = ViewCurvePrmWay.Item;

                // Clockwise gives +1 and counter-clockwise -1. For example, CCW with radius 25
                // stores Radius = -25, which OnInitialzeView turns back into CCW and 25.
                double curveDirectionCoefficient = ViewCurveDirection.Item == DirectionType.CW ? 1 : -1;
                param.Radius = data.Radius = ViewRadius.Item * curveDirectionCoefficient;

                param.HA1 = data.HA1 = ViewHA1.Item;
                param.HA2 = data.HA2 = ViewHA2.Item;
                // The curve length is called ArcLength on the logic object but CurveLength in the
                // parameter file.
                param.CurveLength = data.ArcLength = ViewCurveLength.Item;

                //パラメータの書き込み
                param.Write();
            }
        }

        /// <summary>
        /// 画面に最新データ設定
        /// </summary>
        public override void OnInitialzeView()
        {
            var data = Data;
            if (data != null)
            {
                // A radius of exactly 0 is shown as clockwise because the test is >= 0.
                ViewCurveDirection.Item = data.Radius >= 0 ? DirectionType.CW : DirectionType.CCW;
                // The row shows only the magnitude; the sign is carried by the direction row
                // above.
                ViewRadius.Item = Math.Abs(data.Radius);
                ViewHA1.Item = data.HA1;
                ViewHA2.Item = data.HA2;
                ViewCurveLength.Item = data.ArcLength;
                ViewCurvePrmWay.Item = data.CurvePrmWay;
            }
        }

        /// <summary>
        /// 入力データチェック
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static async Task<bool> CheckInputData(StakeoutCurveOffsetLogic data)
        {
            // Returns true when the values suit the chosen input method. A failed check shows a
            // warning and returns false. A hear-pin result instead returns the user's answer.
            if (data != null)
            {
                Distance arcLenth;
                switch (data.CurvePrmWay)
                {
                    // 3点(Start,Finish,Radius)
                    case CurvePrmWay.StartFinish_Radius:
                        // No parameter check is done here. The chord between start and finish is
                        // checked against the radius on the reference-position screen.
                        break;
                    // 始点, 中間点(HA1), 終点(HA2)
                    case CurvePrmWay.Finish_HA:
                        // HA1 and HA2 that RoundCalc.Compare reports as equal are rejected with a
                        // warning.
                        if (RoundCalc.Compare(data.HA1, data.HA2) == 0)
                        {
                            MesBox.ShowWarning(ObveDex.Mobile.App.Properties.Resources.StakeoutOffsetMessage_CurveHorizontal);
                            return false;
                        }
                        break;
                    // 始点, 半径, HA1, HA2
                    case CurvePrmWay.Radius_HA:
                        if (RoundCalc.Compare(data.HA1, data.HA2) == 0)
                        {
                            MesBox.ShowWarning(ObveDex.Mobile.App.Properties.Resources.StakeoutOffsetMessage_CurveHorizontal);
                            return false;
                        }

                        CurveOffsetResult curveResults = new CurveOffsetResult();
                        // Trial calculation from the origin (0,0,0) with zero offsets, using the
                        // turned angles and the signed radius. Only its status is used;
                        // curveResults is not read afterwards.
                        var status = BasicCalc2D.GetCoordFromCurveOffset(
                            new Coordinate(0, 0, 0), BasicCalc2D.TurnHAngle(data.HA1), BasicCalc2D.TurnHAngle(data.HA2),
                            data.Radius, 0, 0, 0, out curveResults);

                        // Only the hear-pin status is acted on, and the user's answer becomes the
                        // result. Every other status falls through to success.
                        if (status == BasicCalc2D.Status.ErrorHearPin)
                        {
                            return await MesBox.ShowQuestionAsync(ObveDex.Mobile.App.Properties.Resources.StakeoutOffsetMessage_CurveResultsHearPinQuestion);
                        }
                        break;
                    // 始点, 半径, HA1, カーブ長
                    case CurvePrmWay.Radius_Length:
                        // The longest allowed arc is half the circumference, |R| times pi. With R
                        // = 10 the limit is about 31.416, so an arc length of 40 is refused while
                        // 31 passes.
                        arcLenth = Math.Abs(data.Radius) * Math.PI;
                        if (arcLenth < data.ArcLength)
                        {
                            MesBox.ShowWarning(string.Format(ObveDex.Mobile.App.Properties.Resources.StakeoutOffsetMessage_CurveMaxArcLength, AppResources.ToString(arcLenth), AppResources.ToString(data.ArcLength)));
                            return false;
                        }

                        break;
                }

                return true;
            }
            return false;
        }


        /// <summary>
        /// 曲線の入力方法
        /// </summary>
        public class View_CurveType : ViewObject
        {
            /// <summary>
            /// The order in which entries are added to StackList is the order the four methods
            /// appear in the selector.
            /// </summary>
            public View_CurveType()
            {
                StackList.Add(GetSelectItemData(CurvePrmWay.StartFinish_Radius));
                StackList.Add(GetSelectItemData(CurvePrmWay.Finish_HA));
                StackList.Add(GetSelectItemData(CurvePrmWay.Radius_HA));
                StackList.Add(GetSelectItemData(CurvePrmWay.Radius_Length));
                ViewControlType = ViewControlType.Select;
            }
            private static SelectItemData GetSelectItemData(CurvePrmWay type)
            {
                return new SelectItemData(type, ToString(type));
            }

            /// <summary>
            /// 項目アイテム
            /// </summary>
            public CurvePrmWay Item
            {
                // Casts the selected entry's data back to the enum. This relies on StackList
                // holding only CurvePrmWay values.
                get { return (CurvePrmWay)(SelectItemData.Data); }
                set { SetData(value, ToString(value)); }
            }

            /// <summary>
            /// 文字変換
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                return SelectItemData.Text;
            }
            /// <summary>
            /// Maps each method to its resource label. Unknown values get the start/finish/radius
            /// label, matching the default layout in the change handler.
            /// </summary>
            private static string ToString(CurvePrmWay type)
            {
                switch (type)
                {
                    case CurvePrmWay.StartFinish_Radius:
                    default:
                        return ObveDex.Mobile.App.Properties.Resources.StakeoutOffset_CurvePrmWay_StartFinish_Radius;

                    case CurvePrmWay.Finish_HA:
                        return ObveDex.Mobile.App.Properties.Resources.StakeoutOffset_CurvePrmWay_Finish_HA;

                    case CurvePrmWay.Radius_HA:
                        return ObveDex.Mobile.App.Properties.Resources.StakeoutOffset_CurvePrmWay_Radius_HA;

                    case CurvePrmWay.Radius_Length:
                        return ObveDex.Mobile.App.Properties.Resources.StakeoutOffset_CurvePrmWay_Radius_Length;
                }
            }
        }

        /// <summary>
        /// 曲線の方向
        /// </summary>
        public class View_CurveDirection : ViewObject
        {
            public View_CurveDirection()
            {
                // Clockwise is added first, then counter-clockwise, which sets the selector order.
                StackList.Add(GetSelectItemData(DirectionType.CW));
                StackList.Add(GetSelectItemData(DirectionType.CCW));
                ViewControlType = ViewControlType.Select;
            }
            private static SelectItemData GetSelectItemData(DirectionType type)
            {
                return new SelectItemData(type, ToString(type));
            }

            /// <summary>
            /// 項目アイテム
            /// </summary>
            public DirectionType Item
            {
                // Casts the selected entry's data back to DirectionType. This relies on StackList
                // holding only DirectionType values.
                get { return (DirectionType)(SelectItemData.Data); }
                set { SetData(value, ToString(value)); }
            }

            /// <summary>
            /// 文字変換
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                return SelectItemData.Text;
            }
            /// <summary>
            /// Unknown direction values get the clockwise label.
            /// </summary>
            private static string ToString(DirectionType type)
            {
                switch (type)
                {
                    case DirectionType.CW:
                    default:
                        return ObveDex.Mobile.App.Properties.Resources.RoadManagerRoad_Clockwise;

                    case DirectionType.CCW:
                        return ObveDex.Mobile.App.Properties.Resources.RoadManagerRoad_Counterclockwise;
                }
            }
        }
    }
}
