/*
 * Abstract GNSS stakeout measurement screen that extends the GNSS measurement view. It guides the
 * user toward a target coordinate by showing the target-minus-measured difference and the bearing
 * and distance to the target. The constructor loads the stakeout settings and starts the compass.
 * Assigning CoordStakeout creates a fresh CalcStakeout, and each CreateViewString call then runs
 * View_CoordDiff: it fills the difference page, writes the angle and distance into the next
 * measurement page and the rounded difference strings into the page after it, and raises
 * StakeoutDiffEvent. The sound overrides play an approach sound while the target is within the
 * configured horizontal range, and OnDestroy releases the compass.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// GNSSStakeoutの基本画面
    /// </summary>
    public abstract class BaseStakeoutMeasureGNSSView : BaseMeasureGNSSView
    {
        /// <summary>
        /// オプションメニューの項目
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// Menu identifier passed to SelectItemData.AddMenuItem when OptionMenuDatas appends
            /// the settings entry.
            /// </summary>
            Setting = 20,
            /// <summary>
            /// Alias with the same numeric value as Setting, so either name selects the same menu
            /// entry.
            /// </summary>
            AppSett = Setting,
        }

        #region イベント

        /// <summary>
        /// Handler signature for the difference update raised at the end of every CreateViewString
        /// call.
        /// </summary>
        public delegate void StakeoutDiffEventHandler(object sender, StakeoutDiffEventArgs e);
        /// <summary>
        /// Raised with a null sender; the arguments hold three empty strings whenever no difference
        /// could be computed.
        /// </summary>
        public event StakeoutDiffEventHandler StakeoutDiffEvent;
        #endregion


        #region フィールド
        /// <summary>
        /// 方位を表示するかどうか
        /// </summary>
        private bool m_StakeoutNaviDirection;

        /// <summary>
        /// 設定画面度座標値
        /// </summary>
        private SurveyCoordinate m_CoordStakeout = new SurveyCoordinate();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データ管理</param>
        /// <param name="gnssControl">GNSS制御</param>
        public BaseStakeoutMeasureGNSSView(DataCenter dataCenter, ObveDex.Mobile.Communications.GNSSControl gnssControl)
            : base(dataCenter, gnssControl)
        {
            // The stakeout title replaces whatever title the base constructor set.
            ViewTitle = Properties.Resources.CommonTitle_StakeoutMeasure;
            this.StakeoutPrmIO = new StakeoutPrmIO();
            // Settings are loaded here so that checkStakeoutLimit can read UseNearSound and
            // NearRange before any other reload.
            this.StakeoutPrmIO.Read();
            // Reset to false here; no code in this class reads it.
            PageChanged = false;
            CompassService = new ObveDex.Mobile.Communications.CompassService();
            // The compass started here is shared with the wide and detail pages in OnInitViewItems
            // and released in OnDestroy.
            CompassService.InitializeCompass();
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 設定画面度座標値
        /// </summary>
        /// <remarks>
        /// 目標値計算処理を入れ込んでいるため、
        /// 通常のIOとは異なり、プロパティ経由でアクセス
        /// </remarks>
        public SurveyCoordinate CoordStakeout
        {
            // Starts as an empty SurveyCoordinate, but StakeoutCalc stays null until a target is
            // assigned, so View_CoordDiff computes nothing before that.
            get { return m_CoordStakeout; }
            set
            {
                // A null assignment is ignored and keeps both the previous target and its
                // calculator.
                if (value != null)
                {
                    // 目標値設定時に宅地計算
                    // 誘導計算クラスを再定義
                    StakeoutCalc = new CalcStakeout(DataCenter);

                    // The calculator is recreated just before this assignment, so difference state
                    // from an earlier target is never carried over to the new one.
                    m_CoordStakeout = value;

                    // デバッグ用の仮想局座標
                    TargetCoodForDebug = value.Coordinate;
                }
            }
        }

        /// <summary>
        /// Stakeoutの差分を表示するかどうか
        /// </summary>
        internal bool StakeoutDiffViewMode { get; set; }

        /// <summary>
        /// 方位を表示するかどうか
        /// </summary>
        public bool StakeoutNaviDirection
        {
            // Backing value for the direction flag; the setter below also redraws the screen.
            get { return m_StakeoutNaviDirection; }
            set
            {
                // The flag is stored first so that the redraw below sees the new value.
                m_StakeoutNaviDirection = value;
                // Rebuilds the display from the last received GNSSRawData without coordinate
                // conversion, then pushes the strings to the controls.
                CreateViewString(GNSSRawData, false);
                SetDataString();
            }
        }

        /// <summary>
        /// 誘導設定管理
        /// </summary>
        protected StakeoutPrmIO StakeoutPrmIO { get; private set; }

        /// <summary>
        ///  誘導計算
        /// </summary>
        protected CalcStakeout StakeoutCalc { get; private set; }

        /// <summary>
        /// Created in the constructor and handed to the wide and detail pages; SetNaviDirection and
        /// WriteNaviDirection identify those pages by this reference.
        /// </summary>
        private ObveDex.Mobile.Communications.CompassService CompassService { get; set; }

        /// <summary>
        /// Holds the 2D distance to the target from the latest CreateViewString, or
        /// Distance.DataEmpty when there was no position or the bearing calculation failed.
        /// </summary>
        public ObveDex.Mobile.Common.Distance HorizontalDistance { get; private set; }

        /// <summary>
        /// Set to false in the constructor and otherwise only read or written from outside this
        /// class.
        /// </summary>
        public bool PageChanged { get; set; }

        #endregion

        #region メソッド

        /// <summary>
        /// GNSS初期表示設定情報
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // Starts from the base menu, or from a new list when the base returns null, so the
                // settings entry is always present.
                List<SelectItemData> menuItems = base.OptionMenuDatas;
                if (menuItems == null)
                {
                    menuItems = new List<SelectItemData>();
                }

                // 設定
                SelectItemData.AddMenuItem(Properties.Resources.CommonCaption_Settings, OptionMenuItem.Setting, ref menuItems);

                // The settings entry is always the last item added by this override.
                return menuItems;
            }
        }

        /// <summary>
        /// 測定データ編集コントロールに表示する文字列情報構築
        /// </summary>
        /// <param name="gnssRaw">GNSS取得データ</param>
        /// <param name="isUseCoordConvert">座標変換の使用有無</param>
        protected override void CreateViewString(GNSSRawData gnssRaw, bool isUseCoordConvert = false)
        {
            // 継承元の処理
            base.CreateViewString(gnssRaw, isUseCoordConvert);

            // Locates the difference page (PageAdd0) that OnInitViewItems appended; View_CoordDiff
            // treats the next two measurement pages as the wide and detail pages.
            int offsetIndex = GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);

            // A property cannot be passed by ref, so the calculator is copied to a local and
            // written back after the call.
            CalcStakeout instanceCalc = this.StakeoutCalc;
            Distance horizontalDistance;
            StakeoutDiffEventArgs stakeoutDiffEventArgs;
            // The method returns the instance's own ListDspData, so this assignment keeps the same
            // list. StakeoutDiffEvent is raised afterwards even when only the empty defaults were
            // produced.
            ListDspData = View_CoordDiff(this, DataCenter, gnssRaw, CoordStakeout, offsetIndex, ref instanceCalc, out horizontalDistance, out stakeoutDiffEventArgs);
            this.StakeoutCalc = instanceCalc;
            // Exposes the distance from this pass; it is Distance.DataEmpty when nothing was
            // calculated.
            HorizontalDistance = horizontalDistance;

            // 誘導画面のバーの表示を更新
            StakeoutDiffEvent?.Invoke(null, stakeoutDiffEventArgs);
        }

        /// <summary>
        /// 測定結果の差分計算
        /// </summary>
        /// <param name="instance">測定画面</param>
        /// <param name="dataCenter">データ管理</param>
        /// <param name="gnssRawData">GNSS取得データ</param>
        /// <param name="coordStakeout">目標座標</param>
        /// <param name="index">差分を設定するページ</param>
        /// <param name="stakeoutCalc">誘導計算</param>
        /// <param name="horizontalDistance">水平距離</param>
        /// <param name="stakeoutDiffEventArgs">差分表示用のイベント引数</param>
        private static List<MeasureDataTool> View_CoordDiff(
            BaseMeasureView instance,
            DataCenter dataCenter,
            GNSSRawData gnssRawData,
            SurveyCoordinate coordStakeout,
            int index,
            ref CalcStakeout stakeoutCalc,
            out Distance horizontalDistance,
            out StakeoutDiffEventArgs stakeoutDiffEventArgs)
        {
            // Empty defaults are set first so that every early exit still returns usable out
            // values.
            horizontalDistance = Distance.DataEmpty;
            // Blank strings let subscribers clear their difference bars when no data is available.
            stakeoutDiffEventArgs = new StakeoutDiffEventArgs(string.Empty, string.Empty, string.Empty);

            // Nothing is computed while StakeoutCalc is null, which is the case until a target has
            // been assigned through CoordStakeout.
            if (instance != null && dataCenter != null && gnssRawData != null && stakeoutCalc != null && coordStakeout != null)
            {
                // データを取得していないなら表示をクリアして終了
                var titleIndex = 0;
                // An empty WGS height marks an epoch with no position. The difference labels are
                // restored with empty values, the bearing is cleared and the detail strings are
                // blanked.
                if (gnssRawData.PositionWgsHgt == Distance.DataEmpty)
                {
                    instance.ListDspData[index].ListTitleF1[titleIndex] = instance.CoordRes.GetLabelFirstDiff();
                    instance.ListDspData[index].ListTitleF2[titleIndex] = MeasureDataTool.Title.dX;
                    instance.ListDspData[index].ListViewType[titleIndex] = MeasureDataTool.MeasureViewType.Distance;

                    instance.ListDspData[index].ListTitleF1[titleIndex + 1] = instance.CoordRes.GetLabelSecondDiff();
                    instance.ListDspData[index].ListTitleF2[titleIndex + 1] = MeasureDataTool.Title.dY;
                    instance.ListDspData[index].ListViewType[titleIndex + 1] = MeasureDataTool.MeasureViewType.Distance;

                    instance.ListDspData[index].ListTitleF1[titleIndex + 2] = instance.CoordRes.GetLabelThirdDiff();
                    instance.ListDspData[index].ListTitleF2[titleIndex + 2] = MeasureDataTool.Title.dZ;
                    instance.ListDspData[index].ListViewType[titleIndex + 2] = MeasureDataTool.MeasureViewType.Distance;

                    instance.ListDspData[index].SetMsrData(titleIndex, Distance.DataEmpty);
                    instance.ListDspData[index].SetMsrData(titleIndex + 1, Distance.DataEmpty);
                    instance.ListDspData[index].SetMsrData(titleIndex + 2, Distance.DataEmpty);

                    // Clearing the angle on the following page stops the wide view from pointing
                    // in a stale direction.
                    instance.MeasurePageList[index + 1].DataList[0].StakeoutGNSS.StakeoutAngle = Angle.DataEmpty;
                    // Detail-page labels are the difference-page labels followed by a colon, so
                    // the two pages always show matching axis names.
                    instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordNTitle = instance.ListDspData[index].ListTitleF1[titleIndex] + ":";
                    instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordETitle = instance.ListDspData[index].ListTitleF1[titleIndex + 1] + ":";
                    instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordZTitle = instance.ListDspData[index].ListTitleF1[titleIndex + 2] + ":";
                    instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordNStr = string.Empty;
                    instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordEStr = string.Empty;
                    instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordZStr = string.Empty;
                    // horizontalDistance stays Distance.DataEmpty on this path.
                    return instance.ListDspData;
                }

                // 1ページ目に設定
                if (0 <= index && index < instance.ListDspData.Count)
                {
                    // 目標値（xyz）-測定値（xyz）
                    stakeoutCalc.CalcDiffCoord(coordStakeout.Coordinate, gnssRawData);

                    // The first and second rows always use the coordinate system's difference
                    // labels.
                    instance.ListDspData[index].ListTitleF1[titleIndex] = instance.CoordRes.GetLabelFirstDiff();
                    instance.ListDspData[index].ListTitleF2[titleIndex] = MeasureDataTool.Title.dX;
                    instance.ListDspData[index].ListViewType[titleIndex] = MeasureDataTool.MeasureViewType.Distance;
                    // Magnitude only: a first-axis difference of -0.123 is shown as 0.123, so the
                    // direction has to come from the guidance pages.
                    instance.ListDspData[index].SetMsrData(titleIndex, (Distance)Math.Abs((double)instance.CoordRes.GetCoordinateFirst(stakeoutCalc.CoordDiff)));

                    instance.ListDspData[index].ListTitleF1[titleIndex + 1] = instance.CoordRes.GetLabelSecondDiff();
                    instance.ListDspData[index].ListTitleF2[titleIndex + 1] = MeasureDataTool.Title.dY;
                    instance.ListDspData[index].ListViewType[titleIndex + 1] = MeasureDataTool.MeasureViewType.Distance;
                    instance.ListDspData[index].SetMsrData(titleIndex + 1, (Distance)Math.Abs((double)instance.CoordRes.GetCoordinateSecond(stakeoutCalc.CoordDiff)));

                    // Z欄
                    if (!stakeoutCalc.CoordDiff.Z.HasValue)
                    {
                        // 表示上、座標値なしにしていたが、誘導座標値はあるので表示,
                        instance.ListDspData[index].ListTitleF1[titleIndex + 2] = string.Empty;
                        // Without a height difference, the third row is hidden by clearing its
                        // label and view type.
                        instance.ListDspData[index].ListTitleF2[titleIndex + 2] = MeasureDataTool.Title.None;
                        instance.ListDspData[index].ListViewType[titleIndex + 2] = MeasureDataTool.MeasureViewType.None;
                    }
                    else
                    {
                        instance.ListDspData[index].ListTitleF1[titleIndex + 2] = instance.CoordRes.GetLabelThirdDiff();
                        instance.ListDspData[index].ListTitleF2[titleIndex + 2] = MeasureDataTool.Title.dZ;
                        instance.ListDspData[index].ListViewType[titleIndex + 2] = MeasureDataTool.MeasureViewType.Distance;
                    }
                    // Unlike the first two rows, the height difference is stored signed and
                    // without Math.Abs.
                    instance.ListDspData[index].SetMsrData(titleIndex + 2, instance.CoordRes.GetCoordinateThird(stakeoutCalc.CoordDiff));

                    RdmResult rdmResult = new RdmResult();
                    // Bearing and distance run from the measured coordinate that CalcDiffCoord
                    // just stored in CoordMsr to the target. Only Status.General results are used.
                    if (BasicCalc2D.CalcRdmMain(stakeoutCalc.CoordMsr, coordStakeout.Coordinate, out rdmResult) == BasicCalc2D.Status.General)
                    {
                        // 角度だけ優回り角型に変換する
                        rdmResult.rHa = BasicCalc2D.TurnHAngle(rdmResult.rHa);

                        // The angle converted by TurnHAngle drives the direction display on the
                        // page after the difference page.
                        instance.MeasurePageList[index + 1].DataList[0].StakeoutGNSS.StakeoutAngle = rdmResult.rHa;
                        // The formatted distance is shown only when the calculation succeeded;
                        // otherwise the previous string is kept.
                        instance.MeasurePageList[index + 1].DataList[0].StakeoutGNSS.HorizontalDistanceStr = AppResources.ToString(rdmResult.rHd);
                        horizontalDistance = rdmResult.rHd;
                    }
                    else
                    {
                        // Repeats the default so that a failed bearing calculation clearly yields
                        // no distance.
                        horizontalDistance = Distance.DataEmpty;
                    }

                    // 精度ページのタイトル
                    instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordNTitle = instance.ListDspData[index].ListTitleF1[titleIndex] + ":";
                    // Labels are rewritten on every pass because the third label may have been
                    // emptied when no height difference existed.
                    instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordETitle = instance.ListDspData[index].ListTitleF1[titleIndex + 1] + ":";
                    instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordZTitle = instance.ListDspData[index].ListTitleF1[titleIndex + 2] + ":";

                    // 精度ページの文字列
                    var diffN = GetDiffString((Distance)Math.Abs((double)instance.CoordRes.GetCoordinateFirst(stakeoutCalc.CoordDiff)));
                    // The first-axis magnitude is rounded by GetDiffString and kept so that it can
                    // be sent with the event below.
                    instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordNStr = diffN;

                    var diffE = GetDiffString((Distance)Math.Abs((double)instance.CoordRes.GetCoordinateSecond(stakeoutCalc.CoordDiff)));
                    // The second-axis string is built the same way, also from the absolute value.
                    instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordEStr = diffE;

                    var diffZ = GetDiffString(instance.CoordRes.GetCoordinateThird(stakeoutCalc.CoordDiff));
                    // The height string keeps its sign because no Math.Abs is applied before
                    // formatting.
                    instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordZStr = diffZ;

                    // 中心に表示
                    stakeoutDiffEventArgs = new StakeoutDiffEventArgs(diffN, diffE, diffZ);

                    // 本採用用
                    if (gnssRawData.SolutionType == Brimeto.Ssi.Interfaces.Gnss.Positioning.SolutionType.IntegerFixed ||
                                gnssRawData.SolutionType == Brimeto.Ssi.Interfaces.Gnss.Positioning.SolutionType.FloatFixed)
                    {
                        // Only IntegerFixed and FloatFixed solutions store the numeric distance
                        // and the signed first and second differences on the detail page.
                        instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.HorizontalDistance = rdmResult.rHd;
                        instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordN = instance.CoordRes.GetCoordinateFirst(stakeoutCalc.CoordDiff);
                        instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.DiffCoordE = instance.CoordRes.GetCoordinateSecond(stakeoutCalc.CoordDiff);
                    }
                    else
                    {
                        // Other solution types clear only the distance; DiffCoordN and DiffCoordE
                        // keep their earlier values.
                        instance.MeasurePageList[index + 2].DataList[0].StakeoutGNSS.HorizontalDistance = Distance.DataEmpty;
                    }
                }
            }

            // The same list instance is returned on every path.
            return instance.ListDspData;
        }

        /// <summary>
        /// 差分の大きさに応じた桁で丸めて文字列に変換
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static string GetDiffString(Distance input)
        {
            // The rounding step depends on the absolute size, and the sign of the input is still
            // passed on to the formatter.
            var nInputAbsMil = Math.Abs((double)input);
            // Initial value equal to the finest step chosen below.
            double dblRounded = 0.001; // 丸めの桁


            // Under 10 rounds to 0.001, so 3.45678 becomes 3.457; from 10 to under 100 rounds to
            // 0.01, so 45.678 becomes 45.68; 100 and above, or NaN (which fails both tests),
            // rounds to 0.1.
            if (0 <= nInputAbsMil && nInputAbsMil < 10)
            {
                dblRounded = 0.001;
            }
            else if (10 <= nInputAbsMil && nInputAbsMil < 100)
            {
                dblRounded = 0.01;
            }
            else
            {
                dblRounded = 0.1;
            }



            // The selected step is passed to AppResources.ToString as its rounding unit.
            return AppResources.ToString(input, dblRounded);
        }

        /// <summary>
        /// 測定ページでのタイトルを設定
        /// </summary>
        protected override void OnInitMsrTitles()
        {
            // The base titles are set first, and the stakeout direction titles are then cleared
            // and added again so that repeated initialisation does not duplicate them.
            base.OnInitMsrTitles();

            MeasureTitleTool.ClearStakeout();
            // Each title constant is paired with its resource text for the six guidance
            // directions: front, back, left, right, up and down.
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_Front, Properties.Resources.Stakeout_Front);
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_Back, Properties.Resources.Stakeout_Back);
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_Left, Properties.Resources.Stakeout_Left);
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_Right, Properties.Resources.Stakeout_Right);
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_Up, Properties.Resources.Stakeout_Up);
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_Down, Properties.Resources.Stakeout_Down);
        }

        /// <summary>
        /// 測定データ編集ページ情報を初期化 ※このクラスで作成
        /// </summary>
        internal override void OnInitViewItems()
        {
            // GNSSであることを明示
            IsGnssStateout = true;

            // 継承元の情報を作成し直す
            base.OnInitViewItems();

            // stakeoutPage2
            MeasureDataTool instanceStakeoutPage2 = new MeasureDataTool(AnglePrmIO, CoordRes); // 測定データ編集コントロールに表示する情報を定義
            // The fourth row is left empty, so the difference page shows three coordinate rows.
            instanceStakeoutPage2.ListTitleF1[0] = CoordRes.GetLabelFirstDiff();
            instanceStakeoutPage2.ListTitleF1[1] = CoordRes.GetLabelSecondDiff();
            instanceStakeoutPage2.ListTitleF1[2] = CoordRes.GetLabelThirdDiff();
            instanceStakeoutPage2.ListTitleF1[3] = string.Empty;

            instanceStakeoutPage2.ListTitleF2[0] = MeasureDataTool.Title.None;
            instanceStakeoutPage2.ListTitleF2[1] = MeasureDataTool.Title.None;
            instanceStakeoutPage2.ListTitleF2[2] = MeasureDataTool.Title.None;
            instanceStakeoutPage2.ListTitleF2[3] = MeasureDataTool.Title.None;

            instanceStakeoutPage2.ListViewType[0] = MeasureDataTool.MeasureViewType.Coordinate;
            instanceStakeoutPage2.ListViewType[1] = MeasureDataTool.MeasureViewType.Coordinate;
            instanceStakeoutPage2.ListViewType[2] = MeasureDataTool.MeasureViewType.Coordinate;
            instanceStakeoutPage2.ListViewType[3] = MeasureDataTool.MeasureViewType.None;
            // CreateViewString finds this page through PageAdd0, so this tag must stay on the
            // difference page.
            instanceStakeoutPage2.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd0;
            instanceStakeoutPage2.PageTitle = Properties.Resources.MsrPageTitle_DiffCoord;

            // This page is appended after the pages created by the base, followed by the wide and
            // detail pages in that order.
            ListDspData.Add(instanceStakeoutPage2);




            // stakeoutPage1 広域ページ
            MeasureDataTool stakeoutPage1 = new MeasureDataTool(AnglePrmIO, CoordRes); // 測定データ編集コントロールに表示する情報を定義

            // The wide guidance page gets the shared compass; SetNaviDirection treats the first
            // compass page it finds as the wide page.
            stakeoutPage1.ListViewType[0] = MeasureDataTool.MeasureViewType.Coordinate;
            stakeoutPage1.MeasureViewItem[0] = MeasureDataTool.MeasureViewItemsType.GNSSStakeoutWide;
            stakeoutPage1.CompassService = this.CompassService;
            stakeoutPage1.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd1;
            stakeoutPage1.PageTitle = Properties.Resources.MsrPageTitle_GNSSWide;
            ListDspData.Add(stakeoutPage1);


            // stakeoutPage1 詳細ページ
            MeasureDataTool stakeoutPage2 = new MeasureDataTool(AnglePrmIO, CoordRes); // 測定データ編集コントロールに表示する情報を定義
            // The detail guidance page also gets the shared compass and is matched as the second
            // compass page.
            stakeoutPage2.ListViewType[0] = MeasureDataTool.MeasureViewType.Coordinate;
            stakeoutPage2.MeasureViewItem[0] = MeasureDataTool.MeasureViewItemsType.GNSSStakeoutDetail;
            stakeoutPage2.CompassService = this.CompassService;
            stakeoutPage2.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd2;
            stakeoutPage2.PageTitle = Properties.Resources.MsrPageTitle_GNSSDetail;
            ListDspData.Add(stakeoutPage2);

            // The bubble page is optional and is added last, so it never shifts the three stakeout
            // pages.
            MeasureDataTool gnssBubblePage = CreateGNSSBubblePage();

            if (gnssBubblePage != null)
            {
                ListDspData.Add(gnssBubblePage);
            }
        }

        /// <summary>
        /// 測定データ編集コントロールに表示を識する情報取得
        /// </summary>
        /// <param name="index">測定ページ番号</param>
        /// <param name="typeVisible">測定データ編集コントロールに表示する型</param>
        /// <param name="output">出力先</param>
        protected override void OnReadViewItems(int index, BaseMeasureItemPrmIO.ModeType typeVisible, ref MeasureDataTool output)
        {
            // ModeTypeを上書きで誘導のページタイプを入れたデータを取得
            base.OnReadViewItems(index, BaseMeasureItemPrmIO.ModeType.Stakeout, ref output);
        }

        /// <summary>
        /// GNSSマニュアル測定完了時の処理
        /// </summary>
        /// <param name="gnssRawData"></param>
        /// <remarks>
        /// GNSSは測定完了時にスレッドを止めずに、測定回数の保存などを行うよう変更
        /// </remarks>
        public override void OnManualMeasureCompleted(GNSSRawData gnssRawData)
        {
            // Errors are shown through MesBox instead of being passed to the caller.
            try
            {
                base.OnManualMeasureCompleted(gnssRawData);
                // The difference-page title is refreshed after the base has stored the
                // measurement.
                SetTitleStakeout(); // 1ページタイトル更新
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Wifi出力データ受信時の処理
        /// </summary>
        protected override void OnSoundDataReceive()
        {
            // 接近音の設定が有りで、接近範囲内なら接近音を再生。それ以外は通常の音を再生する。
            if (checkStakeoutLimit())
            {
                // The approach sound replaces the base sound; it does not play in addition to it.
                Sound.Play(Sound.CommonSound.Stakeout);
            }
            else
            {
                base.OnSoundDataReceive();
            }
        }

        /// <summary>
        /// 測定中のサウンド処理
        /// </summary>
        protected override void OnSoundMeasuring()
        {
            // 接近音の設定が有りで、接近範囲内なら接近音を再生。それ以外は通常の音を再生する。
            if (checkStakeoutLimit())
            {
                // The same range rule applies while measuring.
                Sound.Play(Sound.CommonSound.Stakeout);
            }
            else
            {
                base.OnSoundMeasuring();
            }
        }

        /// <summary>
        /// 解放
        /// </summary>
        public virtual void OnDestroy()
        {
            // Releases the compass that the constructor started; it must not be used after this
            // call.
            if (this.CompassService != null)
            {
                this.CompassService.UninitializeCompass();
            }
        }

        /// <summary>
        /// 測定完了時に、誘導計算結果をタイトルに出す為に、タイトルを設定する
        /// </summary>
        private void SetTitleStakeout()
        {
            // The title of the difference page is refreshed so that it reflects the latest
            // stakeout result.
            var index = GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0); // 誘導距離
            SetTitle(index);
        }

        /// <summary>
        /// 方位設定
        /// </summary>
        public void SetNaviDirection()
        {
            // Settings are reloaded first so that values written since construction are applied.
            ReadConfig();

            // The first page with StakeoutGNSS data and a compass gets IsNorthWide, the second
            // gets IsNorthDetail, and the loop then stops. Pages without either are skipped.
            bool setted = false;
            foreach (BaseMeasurePage page in this.MeasurePageList)
            {
                // Each page must have at least one DataList entry, because index 0 is read without
                // a check.
                BaseStakeoutDataObjectGNSS stakeoutData = page.DataList[0].StakeoutGNSS;
                if (stakeoutData == null)
                {
                    continue;
                }

                if (stakeoutData.CompassService == null)
                {
                    continue;
                }

                if (!setted)
                {
                    stakeoutData.IsNorth = StakeoutPrmIO.IsNorthWide;
                    setted = true;
                }
                else
                {
                    stakeoutData.IsNorth = StakeoutPrmIO.IsNorthDetail;
                    break;
                }
            }
        }

        /// <summary>
        /// 方位設定
        /// </summary>
        public void WriteNaviDirection()
        {
            // The mirror of SetNaviDirection: the first compass page is saved as the wide value
            // and the second as the detail value.
            bool setted = false;
            foreach (BaseMeasurePage page in this.MeasurePageList)
            {
                BaseStakeoutDataObjectGNSS stakeoutData = page.DataList[0].StakeoutGNSS;
                if (stakeoutData == null)
                {
                    continue;
                }

                if (stakeoutData.CompassService == null)
                {
                    continue;
                }

                if (!setted)
                {
                    // Only the in-memory setting object receives the wide value here.
                    StakeoutPrmIO.IsNorthWide = stakeoutData.IsNorth;
                    setted = true;
                }
                else
                {
                    StakeoutPrmIO.IsNorthDetail = stakeoutData.IsNorth;
                    // Only the detail flag is written out, and only after a second compass page
                    // has been found.
                    StakeoutPrmIO.WriteIsNorthDetail();
                    break;
                }
            }
        }

        /// <summary>
        /// マスター設定の再読み込み
        /// </summary>
        private void ReadConfig()
        {
            // Recreates the settings object if it is missing so that Read always has an instance.
            if (StakeoutPrmIO == null)
            {
                this.StakeoutPrmIO = new StakeoutPrmIO();
            }

            this.StakeoutPrmIO.Read();
        }

        /// <summary>
        /// 接近範囲内なら接近音を再生するかどうか
        /// </summary>
        /// <returns></returns>
        private bool checkStakeoutLimit()
        {
            // True only when the approach sound is enabled, a calculator exists and both
            // horizontal differences have values.
            var isSoundable = false;
            if (StakeoutPrmIO.UseNearSound)
            {
                if (StakeoutCalc != null)
                {
                    if (StakeoutCalc.CoordDiff.N.HasValue && StakeoutCalc.CoordDiff.E.HasValue)
                    {
                        // Compares horizontal distance only, with the boundary included: N=0.3 and
                        // E=0.4 give 0.5, which sounds when NearRange is 0.5. The height
                        // difference is ignored.
                        if ((double)StakeoutPrmIO.NearRange >= Math.Sqrt((double)(StakeoutCalc.CoordDiff.N * StakeoutCalc.CoordDiff.N
                                                                 + StakeoutCalc.CoordDiff.E * StakeoutCalc.CoordDiff.E)))
                        {
                            isSoundable = true;
                        }
                    }
                }
            }

            return isSoundable;
        }

        #endregion

    }

    /// <summary>
    /// Carries the three formatted difference strings (two magnitudes and a signed height) produced
    /// by View_CoordDiff.
    /// </summary>
    public class StakeoutDiffEventArgs : EventArgs
    {
        /// <summary>
        /// The strings are stored as given; empty strings mean there is no difference to show.
        /// </summary>
        public StakeoutDiffEventArgs(string diffx, string diffy, string diffz)
        {
            Diffx = diffx;
            Diffy = diffy;
            Diffz = diffz;
        }

        /// <summary>
        /// First-axis difference text, already rounded by GetDiffString.
        /// </summary>
        public string Diffx { get; private set; }
        /// <summary>
        /// Second-axis difference text, also rounded by GetDiffString.
        /// </summary>
        public string Diffy { get; private set; }
        /// <summary>
        /// Height difference text, which keeps its sign.
        /// </summary>
        public string Diffz { get; private set; }
    }
}
