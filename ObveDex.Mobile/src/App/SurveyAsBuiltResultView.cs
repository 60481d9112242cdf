/*
 * Builds the as-built result screen from one StakeoutRoadPointLogic and records the result when
 * the user moves on. OnInitialzeView computes the height, centre-line width and cross-section
 * position differences once with CalcDiff. Only if that succeeds does it append rows to ViewList
 * in a fixed order: a summary of the differences; plan, measured and difference groups for
 * elevation, width and position; the coordinate difference; the measured, plan and centre
 * coordinates; and the tangent angle. Differences are shown as magnitudes followed by the text
 * from FormCtrlView helpers. DoWork writes the log through SurveyAsBuiltLogRecordTool.
 * IsStructureTypeRiver is shared with that tool to reverse offset signs for river jobs.
 */
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;
using System.Collections.Generic;
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 測量計算結果(AsBuilt施工管理)表示用クラス
    /// </summary>
    public class SurveyAsBuiltResultView : BaseView
    {
        #region プロパティ
        /// <summary>
        /// Set once by the constructor and read by both OnInitialzeView and DoWork. When it is
        /// null, OnInitialzeView adds no rows.
        /// </summary>
        private StakeoutRoadPointLogic Data { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SurveyAsBuiltResultView(StakeoutRoadPointLogic data)
        {
            // メンバ変数の初期化
            this.Data = data;
            // ViewList must exist before OnInitialzeView appends to it.
            Initialize();
            LayoutType = LayoutType.Normal;
            ViewTitle = Resources.CommonTitle_MeasureResult;
        }
        /// <summary>
        /// 画面用構造体の初期化
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// AsBuilt計算画面 次へボタンの処理記述メソッド
        /// </summary>
        /// <returns>true:保存成功 false:保存失敗</returns>
        public bool DoWork()
        {
            // The log result is not checked. The message is shown and true is returned even when
            // LogWrite returns false, for example when there is no road measurement data.
            SurveyAsBuiltLogRecordTool.LogWrite(Data);
            // ログ記録メッセージを表示
            MesBox.ShowRecordLogMessage();
            return true;
        }
        /// <summary>
        /// ビュー生成時に呼ばれる
        /// </summary>
        public override void OnInitialzeView()
        {
            var list = ViewList;
            var data = Data;
            // One CoordinateResources instance is shared by all four coordinate blocks below.
            var resultForm = new CoordinateResources();
            if (data != null)
            {
                var dataCenter = data.DataCenter;
                var dimention = data.Dimention;

                Distance diffHeight = Distance.DataEmpty;
                Distance diffCLLength = Distance.DataEmpty;
                Distance diffCumulativeDist = Distance.DataEmpty;
                // The three differences start empty and are filled by CalcDiff. When it returns
                // false, none of the rows below are added.
                if (SurveyAsBuiltMeasureTSView.CalcDiff(data.RoadMeasure, data.RoadPlan, ref diffHeight, ref diffCLLength, ref diffCumulativeDist))
                {
                    AddList_FormCtrlMain(data, dimention, diffHeight, diffCLLength, diffCumulativeDist, ref list);
                    // Elevation compares the Z of the planned and measured offset points, with the
                    // difference text computed again from diffHeight.
                    AddList_DiffHeight(data.RoadPlan.OffsetCoord.Z, data.RoadMeasure.OffsetCoord.Z, diffHeight, FormCtrlView.GetHeightDiffStr(diffHeight), ref list);
                    AddList_CLLength(data.RoadPlan.OffsetDist, data.RoadMeasure.OffsetDist, diffCLLength, FormCtrlView.GetCLLengthDiffStr(diffCLLength, data.XSection), ref list);
                    AddList_CumulativeDist(data.RoadPlan.CumulativeDist, data.RoadMeasure.CumulativeDist, diffCumulativeDist, FormCtrlView.GetCumulativeDistDiffStr(diffCumulativeDist), ref list);
                    // The coordinate difference comes first, then the measured point, the planned
                    // offset point and the cross-section centre. Each block is skipped when its
                    // coordinate has no 2D position.
                    AddList_CoordDiff(Resources.StakeoutResult_DiffCoord, data.StakeoutInfo.CalcDiffCoordinate(), resultForm, dimention, ref list);
                    AddList_Coord(Util.AddBrackets(Resources.CommonDetail_MeasureCoord), data.StakeoutInfo.MeasureCoordinate.Coordinate, resultForm, dimention, ref list);
                    AddList_Coord(Util.AddBrackets(Resources.CommonDetail_PlanCoord), data.RoadPlan.OffsetCoord, resultForm, dimention, ref list);
                    AddList_Coord(Util.AddBrackets(Resources.CommonDetail_CenterCoord), data.XSection.CenterCoordinate, resultForm, dimention, ref list);
                    AddList_Other(data.RoadPlan, ref list);
                }
            }
        }
        #endregion

        #region 表示用文字列 編集用メソッド
        /// <summary>
        /// Adds the summary block: a bracketed header, then the vertical, width and cross-section
        /// differences, then a blank row as a spacer. Only a null data returns false.
        /// </summary>
        private static bool AddList_FormCtrlMain(StakeoutRoadPointLogic data, Dimention dimention,
            Distance diffHeight, Distance diffCLLength, Distance diffCumulativeDist, ref List<BaseViewObject> list)
        {
            if (data != null)
            {
                ListTool.AddList(Util.AddBrackets(Resources.CommonTitle_MeasureResult), string.Empty, ref list);

                string tmp = string.Empty;
                // The vertical difference appears in this summary only for 3D work. The elevation
                // group from AddList_DiffHeight is shown in both modes.
                if (dimention == Dimention.Dimention_3D)
                {
                    tmp = FormCtrlView.GetHeightDiffStr(diffHeight);
                    ListTool.AddList(Resources.CommonRoad_DiffVertical, ToString(diffHeight, tmp), ref list);
                }

                tmp = FormCtrlView.GetCLLengthDiffStr(diffCLLength, data.XSection);
                ListTool.AddList(Resources.CommonRoad_DiffWidth_FromCenterPoint, ToString(diffCLLength, tmp), ref list);

                tmp = FormCtrlView.GetCumulativeDistDiffStr(diffCumulativeDist);
                ListTool.AddList(Resources.CommonRoad_DiffXSection, ToString(diffCumulativeDist, tmp), ref list);
                // 改行
                ListTool.AddList(string.Empty, string.Empty, ref list);

                return true;
            }
            return false;
        }
        private static bool AddList_Coord(string title, Coordinate coord, CoordinateResources prm, Dimention dimention, ref List<BaseViewObject> list)
        {
            // A coordinate without a 2D position adds nothing, not even its title, and false is
            // returned.
            if (coord.IsExist2D())
            {
                ListTool.AddList(title, string.Empty, ref list);
                // The job dimension selects between ListTool's 3D and 2D row layouts for the same
                // coordinate.
                if (dimention == Dimention.Dimention_3D)
                {
                    ListTool.AddListVertical3D(coord, prm, ref list);
                }
                else
                {
                    ListTool.AddListVertical2D(coord, prm, ref list);
                }
                // 改行
                ListTool.AddList(string.Empty, string.Empty, ref list);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same layout rules as AddList_Coord, but it uses ListTool's difference rows, so the
        /// values are shown as differences rather than positions.
        /// </summary>
        private static bool AddList_CoordDiff(string title, Coordinate coord, CoordinateResources prm, Dimention dimention, ref List<BaseViewObject> list)
        {
            if (coord.IsExist2D())
            {
                ListTool.AddList(title, string.Empty, ref list);
                if (dimention == Dimention.Dimention_3D)
                {
                    ListTool.AddListVerticalDiff3D(coord, prm, ref list);
                }
                else
                {
                    ListTool.AddListVerticalDiff2D(coord, prm, ref list);
                }
                // 改行
                ListTool.AddList(string.Empty, string.Empty, ref list);
                return true;
            }
            return false;
        }
        private static void AddList_Other(RoadPosition roadPosition, ref List<BaseViewObject> list)
        {
            if (roadPosition != null)
            {
                // The tangent angle of the plan position, as a single row with no spacer after it.
                ListTool.AddList(Resources.RoadManagerRoad_TangentAngle, roadPosition.TangentLineAngle, ref list);
            }
        }
        #endregion

        #region フォーム制御 編集用メソッド
        /// <summary>
        /// AsBuilt施工管理 標高差 文字列の編集
        /// SurveyAsBuiltResultViewで使用
        /// </summary>
        /// <param name="heightPlan">標高(計画)</param>
        /// <param name="heightMeasure"> 標高(観測)</param>
        /// <param name="heightDiff">標高差</param>
        /// <param name="heightDiffStr">標高差文字列</param>
        /// <param name="listView">標高差情報リスト</param>
        private static void AddList_DiffHeight(Distance heightPlan, Distance heightMeasure, Distance heightDiff,
            string heightDiffStr, ref List<BaseViewObject> listView)
        {
            // Each group has four rows: a bracketed heading, plan, measured and difference. An
            // empty BaseViewObject follows as a spacer.
            ViewDetail detail;

            // 標高差
            detail = new ViewDetail();
            detail.TextMain = FormCtrlView.AddBrakets(Resources.CommonDetail_Elevation);
            detail.TextData = string.Empty;
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 計画
            detail = new ViewDetail();
            detail.TextMain = Resources.DataEditFormCtrlList_Plan;
            detail.TextData = AppResources.ToString(heightPlan);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 観測
            detail = new ViewDetail();
            detail.TextMain = Resources.DataEditFormCtrlList_Measure;
            detail.TextData = AppResources.ToString(heightMeasure);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 高低差
            detail = new ViewDetail();
            detail.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
            // Plan and measured values keep their sign. Only the difference goes through ToString
            // and is shown as a magnitude with its text.
            detail.TextData = ToString(heightDiff, heightDiffStr);
            listView.Add(detail);

            // 空白行
            listView.Add(new BaseViewObject());
        }
        /// <summary>
        /// AsBuilt施工管理 幅出し 文字列の編集
        /// </summary>
        /// <param name="clLengthPlan">センターからの横幅(計画)</param>
        /// <param name="clLengthMeasure"> センターからの横幅(観測)</param>
        /// <param name="clLengthDiff">センターからの横幅(差)</param>
        /// <param name="clLengthDiffStr">幅出し文字列</param>
        /// <param name="listView">幅出し情報リスト</param>
        private static void AddList_CLLength(Distance clLengthPlan, Distance clLengthMeasure, Distance clLengthDiff,
            string clLengthDiffStr, ref List<BaseViewObject> listView)
        {
            ViewDetail detail;

            // 幅
            detail = new ViewDetail();
            detail.TextMain = FormCtrlView.AddBrakets(Resources.CommonRoad_Width_FromCenterPoint);
            // Unlike the elevation heading, this heading carries a resource text in its value
            // column.
            detail.TextData = Resources.DataEditFormCtrl_DiffCLLength;
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 計画
            detail = new ViewDetail();
            detail.TextMain = Resources.DataEditFormCtrlList_Plan;
            detail.TextData = AppResources.ToString(clLengthPlan);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 観測
            detail = new ViewDetail();
            detail.TextMain = Resources.DataEditFormCtrlList_Measure;
            detail.TextData = AppResources.ToString(clLengthMeasure);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 幅出し文字列
            detail = new ViewDetail();
            detail.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
            detail.TextData = ToString(clLengthDiff, clLengthDiffStr);
            listView.Add(detail);

            // 空白行
            listView.Add(new BaseViewObject());
        }
        /// <summary>
        /// AsBuilt施工管理 通り出し 文字列の編集
        /// </summary>
        /// <param name="cumulativeDistPlan">AsBuilt施工管理用測点(計画)</param>
        /// <param name="cumulativeDistMeasure">AsBuilt施工管理用測点(観測)</param>
        /// <param name="cumulativeDistDiff">AsBuilt施工管理用測点(AsBuilt施工管理用測点の差)</param>
        /// <param name="cumulativeDistDiffStr">通り出し文字列</param>
        /// <param name="listView">通り情報リスト</param>
        private static void AddList_CumulativeDist(Distance cumulativeDistPlan, Distance cumulativeDistMeasure,
            Distance cumulativeDistDiff, string cumulativeDistDiffStr, ref List<BaseViewObject> listView)
        {
            // Same four-row group as the elevation and width blocks, for the cumulative distance
            // along the road.
            ViewDetail detail;

            // 測点
            detail = new ViewDetail();
            detail.TextMain = FormCtrlView.AddBrakets(Resources.CommonRoad_Cumulative);
            detail.TextData = Resources.DataEditFormCtrl_DiffXSection;
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 計画
            detail = new ViewDetail();
            detail.TextMain = Resources.DataEditFormCtrlList_Plan;
            detail.TextData = AppResources.ToString(cumulativeDistPlan);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 観測
            detail = new ViewDetail();
            detail.TextMain = Resources.DataEditFormCtrlList_Measure;
            detail.TextData = AppResources.ToString(cumulativeDistMeasure);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 通り出し文字列
            detail = new ViewDetail();
            detail.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
            detail.TextData = ToString(cumulativeDistDiff, cumulativeDistDiffStr);
            listView.Add(detail);

            // 空白行
            listView.Add(new BaseViewObject());
        }

        /// <summary>
        /// Formats the magnitude from ToStringAbs, a space, then the caller's text. A difference of
        /// -0.015 and one of +0.015 print the same number, so only the text can set them apart.
        /// </summary>
        private static string ToString(Distance input, string subPrefix)
        {
            return string.Format("{0} {1}", AppResources.ToStringAbs(input), subPrefix);
        }
        #endregion

        /// <summary>
        /// True only for River and PaviorRiver structure types. A missing data center or job info
        /// counts as not a river.
        /// </summary>
        internal static bool IsStructureTypeRiver(DataCenter dataCenter)
        {
            if ((dataCenter != null) && (dataCenter.JobInfo != null))
            {
                if ((dataCenter.JobInfo.StructureType == StructureType.River) || (dataCenter.JobInfo.StructureType == StructureType.PaviorRiver))
                {
                    return true;
                }
                return false;
            }

            return false;
        }
    }
}
