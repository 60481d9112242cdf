/*
 * Builds the read-only stakeout result screen from the StakeoutInfo held by the shared
 * StakeoutLogic, and saves that result on request. The constructor creates the view list and row
 * objects first, then stores the logic, layout and title. OnInitialzeView later appends three
 * labelled blocks: the measured-minus-target difference, the planned coordinate and the measured
 * coordinate. DoWork writes the same StakeoutInfo to the log and then to the database.
 */
using System;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;


namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ステークアウトの結果を見る画面
    /// </summary>
    public class StakeoutResultView : BaseView
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StakeoutResultView(StakeoutLogic stakeoutData)
        {
            // Initialize runs first so that ViewList exists before anything can append to it.
            Initialize();

            StakeoutLogic = stakeoutData;
            LayoutType = LayoutType.Normal;
            ViewTitle = Resources.StakeoutResult_Title;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        void Initialize()
        {
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            ViewPointName = new ViewString();
            ViewCode = new ViewString();
            ViewNote = new ViewString();

            ViewCoordinateTitle = new ViewDetail();
            ViewCoordinateX = new ViewDetail();
            ViewCoordinateY = new ViewDetail();
            ViewCoordinateZ = new ViewDetail();
        }

        #endregion

        #region メンバ変数


        /// <summary>
        /// 放出ロジック
        /// </summary>
        protected StakeoutLogic StakeoutLogic { get; set; }

       
        /// <summary>
        /// 点名
        /// </summary>
        public ViewString ViewPointName { get; private set; }

        /// <summary>
        /// 座標タイトル
        /// </summary>
        public ViewDetail ViewCoordinateTitle { get; private set; }
        /// <summary>
        /// 座標X
        /// </summary>
        public ViewDetail ViewCoordinateX { get; private set; }

        /// <summary>
        /// 座標Y
        /// </summary>
        public ViewDetail ViewCoordinateY { get; private set; }

        /// <summary>
        /// 座標Z
        /// </summary>
        public ViewDetail ViewCoordinateZ { get; private set; }

        /// <summary>
        /// コード
        /// </summary>
        public ViewString ViewCode { get; private set; }

        /// <summary>
        /// 注記
        /// </summary>
        public ViewString ViewNote { get; private set; }


        #endregion


        /// <summary>
        /// 画面のリストを作成
        /// </summary>
        public override void OnInitialzeView()
        {
            var workViewList = ViewList;
            var res = new CoordinateResources();

            var sourceData = StakeoutLogic;

            // StakeoutLogic.StakeoutInfo must already be set here, because each block below
            // dereferences it.
            ListTool.AddList(Resources.StakeoutResult_DiffCoord, "", ref workViewList);
            // Before a raw observation exists, the difference comes back with every component set
            // to Distance.DataEmpty. These rows therefore show no usable values until the
            // measurement is finished.
            ListTool.AddListVerticalDiff3D(
                sourceData.StakeoutInfo.CalcDiffCoordinate(), res, ref workViewList);

            // An empty label and value row acts as a spacer between blocks.
            ListTool.AddList("", "", ref workViewList);
            ListTool.AddList(Util.AddBrackets(Resources.CommonDetail_PlanCoord), "", ref workViewList);
            ListTool.AddListVertical3D(
                sourceData.StakeoutInfo.TargetCoordinate, res, ref workViewList);

            ListTool.AddList("", "", ref workViewList);
            ListTool.AddList(Util.AddBrackets(Resources.CommonDetail_MeasureCoord), "", ref workViewList);
            ListTool.AddListVertical3D(
                sourceData.StakeoutInfo.MeasureCoordinate, res, ref workViewList);
        }

        /// <summary>
        /// ログとDBに保存する
        /// </summary>
        /// <param name="allData">ダイアログ共通データ</param>
        /// <returns></returns>
        public bool DoWork(StakeoutAllLogic allData)
        {
            try
            {
                // 点データのみ記録しないかの確認は別の場所にある
                StakeoutMsrRecordCoordTool.LogWrite(StakeoutLogic.DataCenter, StakeoutLogic.StakeoutInfo, allData, true);
                // This runs after the log write and receives the stakeout type, the target's
                // CoordID, the measured coordinate and the raw observation.
                StakeoutMsrRecordCoordTool.SOInfoAddToDB(StakeoutLogic.DataCenter, StakeoutLogic.StakeoutInfo.StakeoutType, StakeoutLogic.StakeoutInfo.TargetCoordinate.CoordID, StakeoutLogic.StakeoutInfo.MeasureCoordinate.Coordinate, StakeoutLogic.StakeoutInfo.RawData);
            }
            catch (Exception ex)
            {
                // A failure in either write is reported to the user here, and the method returns
                // true either way.
                MesBox.ShowUnexpected(ex);
            }


            return true;
        }
    }
}
