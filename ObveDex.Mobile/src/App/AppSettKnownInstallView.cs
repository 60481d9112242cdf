/*
 * Drives the known-point station setup settings screen. It has a 2D/3D toggle, a setup-way select
 * (coordinate or angle), an instrument-height-calculation toggle, and horizontal and vertical
 * tolerance fields limited to 0–50. OnInitialzeView loads every field from StationSetupPrmIO and
 * remembers the loaded dimension in Dimention. DoWork writes the fields back, but writes the
 * dimension only when it differs from that remembered value. Changing the toggle or the setup way
 * runs OnEnableCalcHeightInstrument, which sets whether height calculation is allowed and stores
 * the dimension at once.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 移動点標定画面情報クラス
    /// </summary>
    public class AppSettKnownInstallView : BaseView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AppSettKnownInstallView()
        {
            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();

            ViewTitle = ObveDex.Mobile.App.Properties.Resources.AppSettStation_Title;
            LayoutType = LayoutType.Setting;

            View3D = new ViewBool();
            View3D.TextMain = ObveDex.Mobile.App.Properties.Resources.Common_Dimention;
            View3D.IsGoneIcon = true;
            // The same handler is attached to ViewSetupWay below, so the enable rule is checked
            // again whichever of the two changes.
            View3D.SelectedChanged += this.OnEnableCalcHeightInstrument;
            ViewList.Add(View3D);

            ViewSetupWay = new ViewObject();
            ViewSetupWay.ViewControlType = ViewControlType.Select;
            ViewSetupWay.TextMain = ObveDex.Mobile.App.Properties.Resources.StationKnowPointWay_Type;
            ViewSetupWay.IsGoneIcon = true;
            ViewSetupWay.StackList.Add(new SelectItemData(StationSetupPrmIO.Station_SetupWay.Coordinate, ObveDex.Mobile.App.Properties.Resources.StationKnowPointWay_Coordinate));
            ViewSetupWay.StackList.Add(new SelectItemData(StationSetupPrmIO.Station_SetupWay.Angle, ObveDex.Mobile.App.Properties.Resources.StationKnowPointWay_Horizontal));
            ViewSetupWay.SelectedChanged += this.OnEnableCalcHeightInstrument;
            ViewList.Add(ViewSetupWay);

            ViewCalcHeight = new ViewBool();
            ViewCalcHeight.TextMain = ObveDex.Mobile.App.Properties.Resources.StationKnowPointCalc_Type;
            ViewCalcHeight.IsGoneIcon = true;
            ViewList.Add(ViewCalcHeight);

            // ■基準点設置の公差
            ViewToralence = new ViewTitle();
            ViewToralence.TextMain = ObveDex.Mobile.App.Properties.Resources.AppSettStation_KnownToralence;
            ViewToralence.IsGoneIcon = true;
            ViewList.Add(ViewToralence);

            // 水平位置
            ViewHorizontal = new ViewDistance();
            ViewHorizontal.TextMain = ObveDex.Mobile.App.Properties.Resources.StationDetail_DiffHD;
            ViewHorizontal.IsGoneIcon = true;
            ViewHorizontal.IsDspMilli = true;
            ViewHorizontal.Min = 0.0;
            ViewHorizontal.Max = 50.0;
            ViewHorizontal.Round = 1.0;
            ViewList.Add(ViewHorizontal);

            // 高さ
            ViewVertical = new ViewDistance();
            ViewVertical.TextMain = ObveDex.Mobile.App.Properties.Resources.StationDetail_DiffVD;
            ViewVertical.IsGoneIcon = true;
            ViewVertical.IsDspMilli = true;
            ViewVertical.Min = 0.0;
            ViewVertical.Max = 50.0;
            ViewVertical.Round = 1.0;
            ViewList.Add(ViewVertical);
        }

        private void OnEnableCalcHeightInstrument(object sender, EventArgs e)
        {
            // The cast expects SelectItemData.Data to hold a Station_SetupWay value, as the two
            // items added in Initialize do.
            if (View3D.Item
                && (StationSetupPrmIO.Station_SetupWay)ViewSetupWay.SelectItemData.Data == StationSetupPrmIO.Station_SetupWay.Coordinate)
            {
                // 3D観測かつ "既知点設置方法"が"座標指定設置"場合のみ有効
                ViewCalcHeight.Enabled = true;
            }
            else
            {
                // The value is cleared before the box is disabled, so a disabled
                // height-calculation box ends this handler false.
                ViewCalcHeight.Item = false;
                ViewCalcHeight.Enabled = false;
            }

            // IO
            Dimention dimention = new Dimention();
            // The handler reads the stored parameters and writes the new dimension straight away,
            // separately from DoWork. Because Read runs first, the other stored fields are written
            // back unchanged.
            StationSetupPrmIO stationSetupPrmIO = new StationSetupPrmIO();
            stationSetupPrmIO.Read();
            // Dimention
            bool is3D = Convert.ToBoolean(View3D.SelectItemData.Data);
            dimention = is3D ? Dimention.Dimention_3D : Dimention.Dimention_2D;

            stationSetupPrmIO.Dimention = dimention;
            stationSetupPrmIO.Write();

        }

        #region ビュー要素
        /// <summary>
        /// 2D/3D観測
        /// </summary>
        public ViewBool View3D { get; private set; }
        /// <summary>
        /// ■基準点設置の公差
        /// </summary>
        public ViewTitle ViewToralence { get; private set; }
        /// <summary>
        /// 水平位置
        /// </summary>
        public ViewDistance ViewHorizontal { get; private set; }
        /// <summary>
        /// 高さ誤差
        /// </summary>
        public ViewDistance ViewVertical { get; private set; }
        /// <summary>
        /// 既知点設置方法
        /// </summary>
        public ViewObject ViewSetupWay { get; private set; }
        /// <summary>
        /// 器械高計算
        /// </summary>
        public ViewBool ViewCalcHeight { get; private set; }
        #endregion

        /// <summary>
        /// A static label for the tab that hosts this view, taken from resources.
        /// </summary>
        public static string TabName { get { return ObveDex.Mobile.App.Properties.Resources.StationSubMenu_KnowPoint; } }

        /// <summary>
        /// Holds the dimension loaded in OnInitialzeView; DoWork compares against it to decide
        /// whether to write the dimension.
        /// </summary>
        public Dimention Dimention { get; set; }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public override void OnInitialzeView()
        {
            // IO
            StationSetupPrmIO stationSetupPrmIO = new StationSetupPrmIO();
            stationSetupPrmIO.Read();

            // ファイルのデータを画面項目へ
            ViewCalcHeight.Item = stationSetupPrmIO.CalcHeightInstrument;
            // The setup way is set through Data, so the stored value must be one of the
            // Station_SetupWay items in the select.
            ViewSetupWay.SelectItemData.Data = stationSetupPrmIO.StationSetupWay;
            ViewHorizontal.Item = stationSetupPrmIO.DiffHD;
            ViewVertical.Item = stationSetupPrmIO.DiffVD;

            // The toggle is on only when the stored dimension is 3D; any other stored value shows
            // as 2D.
            this.View3D.Item = stationSetupPrmIO.Dimention == Dimention.Dimention_3D;
            this.Dimention = stationSetupPrmIO.Dimention;
        }

        /// <summary>
        /// パラメータ再読込
        /// </summary>
        public void ReloadParam()
        {
            // IO
            StationSetupPrmIO stationSetupPrmIO = new StationSetupPrmIO();
            // Refreshes only the 2D/3D toggle. The other fields and the remembered Dimention keep
            // their current values.
            stationSetupPrmIO.Read();
            this.View3D.Item = stationSetupPrmIO.Dimention == Dimention.Dimention_3D;
        }

        /// <summary>
        /// ファイルへの保存処理
        /// </summary>
        /// <returns></returns>
        public void DoWork()
        {
            StationSetupPrmIO stationSetupPrmIO = new StationSetupPrmIO();

            // Reading first keeps the stored values of any fields this screen does not edit when
            // Write runs.
            stationSetupPrmIO.Read();

            // 画面項目のデータをファイルへ
            Dimention dimention = new Dimention();

            dimention = View3D.Item ? Dimention.Dimention_3D : Dimention.Dimention_2D;

            // Example: if 2D was loaded and the toggle now shows 3D, then 3D is assigned. If the
            // two match, the dimension read at the start of DoWork stays as it is.
            if (this.Dimention != dimention)
            {
                stationSetupPrmIO.Dimention = dimention;
            }

            // The cast requires the selected data to be a Station_SetupWay.
            stationSetupPrmIO.StationSetupWay = (StationSetupPrmIO.Station_SetupWay)ViewSetupWay.SelectItemData.Data;
            stationSetupPrmIO.CalcHeightInstrument = this.ViewCalcHeight.Item;
            stationSetupPrmIO.DiffHD = this.ViewHorizontal.Item;
            stationSetupPrmIO.DiffVD = this.ViewVertical.Item;
            
            // ファイルに保存
            stationSetupPrmIO.Write();
        }
    }
}
