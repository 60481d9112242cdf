/*
 * Holds the screen for shifting the centre point of a cross-section. A header row shows the
 * section name, and two fields hold the horizontal distance from the centre line and the height.
 * The height is measured relative to the section's centre elevation. OnInitialzeView fills both
 * fields from the composed centre point of XSection, which the caller must assign first. OnDoWork
 * turns the edited values into differences from the current ones and applies them through
 * XSectionEditTool.OffsetComposedPoint. Input history is written only when that offset succeeds.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using static ObveDex.Mobile.App.RoadPlanXSectionInputOffsetView;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路設計 断面図入力 オフセット入力
    /// </summary>
    public class RoadPlanXSectionInputOffsetView : BaseRoadCenterLineInputView
    {
        #region Constructor

        /// <summary>
        /// Being private, this constructor keeps the view from being created without a DataCenter.
        /// </summary>
        private RoadPlanXSectionInputOffsetView()
        {
        }

        /// <summary>
        /// 道路設計 断面図入力 オフセット入力
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        public RoadPlanXSectionInputOffsetView(DataCenter dataCenter) : base(dataCenter)
        {
            Initialize();
        }

        /// <summary>
        /// ビューの初期化
        /// </summary>
        private void Initialize()
        {
            // A fresh list replaces whatever the base class set up, so this view lists only the
            // two distance fields below.
            ViewList = new List<BaseViewObject>();

            ViewTitle = Properties.Resources.RoadPlanXSection_TitleOffset;

            ViewListTop = new List<BaseViewObject>();

            #region ヘッダ
            {
                // Header row with a 2:3 weight between label and value. OnInitialzeView writes the
                // section name into ViewListTop[0], so this row must stay first.
                var view = new ViewDetail();
                view.TextMain = Properties.Resources.CommonRoad_XSectionName;
                view.TextMainWeight = 2.0f;
                view.TextDataWeight = 3.0f;
                ViewListTop.Add(view);
            }

            #endregion ヘッダ

            ViewCLLength = new ViewDistance();
            ViewCLLength.TextMain = Properties.Resources.CommonRoad_CLWidth;
            // Both fields accept -999999.99 to 999999.99, so shifts to either side or up and down
            // are allowed.
            ViewCLLength.Min = -999999.99;
            ViewCLLength.Max = 999999.99;
            ViewCLLength.StackPath = StackTool.GetStackPath(null, "RoadPlanXSection\\CLLength");
            ViewList.Add(ViewCLLength);

            ViewCLdHeight = new ViewDistance();
            ViewCLdHeight.TextMain = Properties.Resources.CommonRoad_CLVD;
            ViewCLdHeight.Min = -999999.99;
            ViewCLdHeight.Max = 999999.99;
            ViewCLdHeight.StackPath = StackTool.GetStackPath(null, "RoadPlanXSection\\CLdHeight");
            ViewList.Add(ViewCLdHeight);
        }

        #endregion Constructor

        #region Element Public Method

        /// <summary>
        /// CL左右幅
        /// </summary>
        public ViewDistance ViewCLLength { get; private set; }

        /// <summary>
        /// CL標高差
        /// </summary>
        public ViewDistance ViewCLdHeight { get; private set; }

        /// <summary>
        /// Assigned by the caller before initializing or saving. OnInitialzeView leaves the fields
        /// untouched while it is null.
        /// </summary>
        public XSection XSection { get; set; }

        /// <summary>
        /// ビューの初期化
        /// </summary>
        /// <remarks>
        /// 親クラスの初期化が終わったときの処理
        /// </remarks>
        public override void OnInitialzeView()
        {
            var xsection = XSection;
            if (xsection != null)
            {
                ViewListTop[0].TextData = xsection.Name;
                // Zeros are set first so the fields read 0 when no composed centre point is found.
                ViewCLLength.Item = 0;
                ViewCLdHeight.Item = 0;
                var cmpCL = XSectionEditTool.GetComposedPointCenter(xsection);     //座標計算
                if (cmpCL != null)
                {
                    ViewCLLength.Item = cmpCL.CLLength;
                    // The height shown is relative to the section's centre elevation, computed the
                    // same way OnDoWork computes it.
                    ViewCLdHeight.Item = GetHeightOffset(cmpCL, xsection.CenterCoordinate);
                }
            }
        }


        /// <summary>
        /// Gives the point height relative to the centre coordinate, or the raw height when the
        /// centre Z is DataEmpty. For example, a height of 105.30 with Z 100.00 gives 5.30.
        /// </summary>
        private static Distance GetHeightOffset(ComposedPoint cmpCL, Coordinate centerCoordinate)
        {
            var cmpHeight = cmpCL.Height;
            if (centerCoordinate.Z != Distance.DataEmpty)
            {
                cmpHeight = cmpHeight - centerCoordinate.Z;
            }

            return cmpHeight;
        }

        /// <summary>
        /// 保存ボタンなどを押して、登録を行うとき
        /// </summary>
        public override Task<bool> OnDoWork()
        {
            var xSection = XSection;
            var pnt = XSectionEditTool.GetComposedPointCenter(xSection);
            var result = false;
            if (pnt != null)
            {
                // The tool receives offsets, not absolute values. For example, a current CL length
                // of 2.50 and an entry of 3.00 give a shift of 0.50, and unchanged fields give 0.
                var dff = ViewCLLength.Item - pnt.CLLength;
                var dffHeight = ViewCLdHeight.Item - GetHeightOffset(pnt, xSection.CenterCoordinate);
                // The section is passed by ref so the tool can change it in place. The return
                // value decides whether history is written.
                result = XSectionEditTool.OffsetComposedPoint(ref xSection, dff, dffHeight);
            }

            if (result)
            {
                ViewCLLength.WriteStack();
                ViewCLdHeight.WriteStack();
            }

            // The work is synchronous, so the result is handed back as an already completed task.
            var tcs = new TaskCompletionSource<bool>();
            tcs.SetResult(result);
            return tcs.Task;
        }

        /// <summary>
        /// ビューの更新（データの取得）
        /// </summary>
        public override void OnGetViewData()
        {
        }

        #endregion Element Public Method
    }
}
