/*
 * Implements the shared Android screen logic for GNSS measuring and stakeout. It inflates the
 * MeasurementGNSS layout, caches its widgets, and keeps them in step with the BaseMeasureGNSSView
 * held in Instance. On resume it reads the correction source and the measurement settings into
 * that view model. In device mode it then drives GNSSControl through a fixed start-up sequence and
 * subscribes to position, satellite, tilt, bubble-state and, in some cases, IMU events. On pause
 * it stops streaming and removes those handlers again. Position events pass through
 * OnPositionChanged into the view model and come back out through UpdateRtkStatus and
 * ReinitializeViewPager. Tilt events move a bubble image whose pixel bounds are measured on the
 * first layout pass after OnStart, and the bubble widgets are shown only while the pager is on the
 * bubble page.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelteRex.Droid
{
    /// <summary>
    /// Derived fragments share all of this wiring and can extend the virtual handlers
    /// (OnPositionChanged, OnSatellitesUpdate, OnManualMeasureCompleted, OnMeasureCompleted,
    /// OnMsrButtonEnabledChanged). The fragment registers itself as the pager's page-change
    /// listener, so page switches and scroll-state changes toggle the bubble widgets.
    /// </summary>
    public abstract class BaseMeasureGNSSFragment : BaseMeasureFragment, ViewPager.IOnPageChangeListener
    {
        /// <summary>
        /// Global visible rectangle of the movable bubble image at its rest position, captured once
        /// by the layout callback in OnStart. TiltValuesChanged passes it to BubbleUtility and also
        /// uses its corner as the point it steps toward.
        /// </summary>
        Rect m_PointXY = new Rect();
        /// <summary>
        /// Holds the antenna label. After InitializeControlsMain it shows the plain antenna height;
        /// DoWorkStart replaces that with the total height. DoWorkStart writes to it without
        /// checking for null, so it relies on the layout containing txtAntennaHeight.
        /// </summary>
        private TextView TextAntennaHeightView { get; set; }
        /// <summary>
        /// These RTK, satellite, PDOP and precision widgets are cached by InitializeControlsMain
        /// and refreshed by UpdateRtkStatus. Each stays null if the layout lacks its id, and every
        /// writer checks for null first.
        /// </summary>
        private ImageView ImageRtkStatusView { get; set; }
        private TextView TextRtkStatusView { get; set; }
        private TextView TextRtkInfoView { get; set; }
        private ImageView ImageSVsView { get; set; }
        private TextView TextSVsView { get; set; }
        private TextView TextPDOPView { get; set; }
        private TextView TextPrecisionHorizontalView { get; set; }
        private TextView TextPrecisionVerticalView { get; set; }
        /// <summary>
        /// Background board of the bubble level. Its Visibility doubles as the flag for "bubble
        /// page shown": BubbleStateChanged, TiltValuesChanged and DispBubbleLimit read it, and
        /// ChangeVisibleMain compares against it. OnDestroy disposes it and sets it to null, which
        /// makes the tilt and bubble handlers return early.
        /// </summary>
        private ImageView ImageBubble { get; set; }
        /// <summary>
        /// Movable bubble. TiltValuesChanged animates it, and DispBubbleLimit swaps its drawable
        /// between BubbleID and BubbleRedID.
        /// </summary>
        private ImageView ImageBubbleXY { get; set; }
        private TextView TextViewBubbleX { get; set; }
        private TextView TextViewBubbleY { get; set; }
        /// <summary>
        /// Calibration-state text. It is cleared when the controls are built and filled by
        /// BubbleStateChanged from GNSSControl.LastTiltStat.
        /// </summary>
        private TextView TextViewCailbState { get; set; }
        /// <summary>
        /// Hint shown while the IMU is enabled but not yet aligned; gnssControl_PositionChanged
        /// sets its Visibility on every position event.
        /// </summary>
        private TextView TextViewIMUState { get; set; }
        private LinearLayout LinearLayoutBubble { get; set; }
        private LinearLayout LinearLayoutBubbleLimit { get; set; }
        private TextView TextViewBubbleLimit { get; set; }
        /// <summary>
        /// Container for the stakeout difference rows. It is looked up only when IsGnssStateout is
        /// true, so on measure screens it stays null and ChangeVisibleMain skips it.
        /// </summary>
        private LinearLayout LinearLayoutStakeoutDiff { get; set; }
        /// <summary>
        /// Dx, Dy and Dz are protected so that derived stakeout fragments can write the
        /// differences. They are bound only on stakeout screens and start out empty.
        /// </summary>
        protected TextView TextViewDx { get; set; }
        protected TextView TextViewDy { get; set; }
        protected TextView TextViewDz { get; set; }
        /// <summary>
        /// Largest allowed gap, compared with Math.Abs, between any buffered IMU tilt sample and
        /// the first slot for the instrument to count as static in ImuDataChanged.
        /// </summary>
        private readonly double m_StaticDiff = 0.4;

        /// <summary>
        /// Sample buffer and write counter for ImuDataChanged. Both are static, so every instance
        /// of every derived fragment shares them, and they keep their values across pause, resume
        /// and new fragments.
        /// </summary>
        private static double[] m_IMUPostion = new double[5];
        private static int m_RingCount = 0;

        /// <summary>
        /// OnResume resets this to false. The next UpdateRtkStatus call then applies the initial
        /// back-key and button states once and sets it to true.
        /// </summary>
        private bool IsInit { get; set; }

        /// <summary>
        /// Pixel bounds of the bubble area, taken from ImageBubble's Left, Right, Top and Bottom on
        /// the first layout pass. They are zero until then, and they are passed to
        /// BubbleUtility.MoveXY on every tilt event.
        /// </summary>
        private int MinTiltX;
        private int MaxTiltX;
        private int CenterTiltX;
        private int MinTiltY;
        private int MaxTiltY;
        private int CenterTiltY;
        /// <summary>
        /// Top of the window's visible display frame plus a fixed 210 pixels. It is passed to
        /// MoveXY and CheckMovePostion and subtracted from m_PointXY.Top to get the target point.
        /// </summary>
        private int m_YOffset;
        /// <summary>
        /// Set after the first layout measurement so that later layout passes do not overwrite the
        /// bounds.
        /// </summary>
        private bool isCalc;
        /// <summary>
        /// Drawable ids of the normal and red bubble boards. InitializeControlsMain picks the
        /// stakeout or measure pair based on IsGnssStateout.
        /// </summary>
        private int BubbleID;
        private int BubbleRedID;
        /// <summary>
        /// GNSSControl captured in OnPause so that DoWorkEnd and the IMU unsubscription work on the
        /// same instance.
        /// </summary>
        private GNSSControl GNSSControlTemp;
        /// <summary>
        /// Becomes true when an IMU error dialog is shown. After that, OnPositionChanged ignores
        /// every further position, so the dialog and FinishModule run only once.
        /// </summary>
        bool _isShowErrorMessage;

        /// <summary>
        /// Returns false when Instance is not a BaseMeasureGNSSView. When the debug communication
        /// way is not GNSS_Device, no device is required and the result is true. Because of the
        /// short-circuit, the async CheckConnectedGNSS call is awaited only in device mode.
        /// </summary>
        protected override async Task<bool> OnCheckConnect()
        {
            BaseMeasureGNSSView view = Instance as BaseMeasureGNSSView;
            bool isConnected = view != null
                && (view.DebugPrmIO.CommWay != DebugWay.GNSS_Device
                || await GlobalData.CheckConnectedGNSS());
            return isConnected;
        }

        /// <summary>
        /// Builds the controls first, then subscribes to the view model's completion and
        /// measure-button events. The direct casts require input to be a BaseMeasureGNSSView; a
        /// different type throws InvalidCastException here.
        /// </summary>
        protected override View InitializeControls(LayoutInflater inflater, ViewGroup container, BaseView input)
        {
            View ret = InitializeControlsMain(inflater, container, (BaseMeasureGNSSView)input);
            // ViewModel-Viewイベントハンドラ追加
            BaseMeasureGNSSView view = (BaseMeasureGNSSView)input;
            view.MeasureCompleted += new System.Action(OnMeasureCompleted);
            view.MeasureButtonEnableChanged += new System.EventHandler(OnMsrButtonEnabledChanged);

            return ret;
        }

        /// <summary>
        /// Inflates MeasurementGNSS and binds every widget whose id it finds, reading display data
        /// from input. With null input, the bare inflated layout is returned without values or
        /// handlers. Any exception is reported through MesBox, and rootView is returned as far as
        /// it got, which is null if inflation itself failed.
        /// </summary>
        private View InitializeControlsMain(LayoutInflater inflater, ViewGroup container, BaseMeasureGNSSView input)
        {
            View rootView = null;

            try
            {
                // レイアウト・リソースを組み込む
                rootView = inflater.Inflate(Resource.Layout.MeasurementGNSS, container, false);

                if (input != null)
                {
                    SetTitle(input.ViewTitle);
                    // タイトルメッセージ
                    TextView viewTitleMessage = rootView.FindViewById<TextView>(Resource.Id.TitleMessage);
                    if (viewTitleMessage != null)
                    {
                        // A hidden title uses Gone, so it takes no space in the layout. Hidden
                        // buttons further down use Invisible instead.
                        if (input.TitleMessage.Visible)
                        {
                            viewTitleMessage.Visibility = ViewStates.Visible;
                            viewTitleMessage.Text = input.TitleMessage.TextMain;
                        }
                        else
                        {
                            viewTitleMessage.Visibility = ViewStates.Gone;
                        }

                        // Stored even when hidden, so later updates through TitleMessageView can
                        // still reach it.
                        TitleMessageView = viewTitleMessage; //<NG>
                    }

                    // 点名のラベル
                    {
                        // The point name appears twice: a read-only label showing TextMain and an
                        // editable field showing TextData. Both follow the same PointName.Visible
                        // flag.
                        TextView viewPointName = rootView.FindViewById<TextView>(Resource.Id.txtPointName);
                        if (viewPointName != null)
                        {
                            if (input.PointName.Visible)
                            {
                                viewPointName.Visibility = ViewStates.Visible;
                                viewPointName.Text = input.PointName.TextMain;
                            }
                            else
                            {
                                viewPointName.Visibility = ViewStates.Gone;
                            }
                        }
                    }
                    // 点名の編集
                    {
                        EditText viewPointName = rootView.FindViewById<EditText>(Resource.Id.editPointName);
                        if (viewPointName != null)
                        {
                            if (input.PointName.Visible)
                            {
                                viewPointName.Visibility = ViewStates.Visible;
                                viewPointName.Text = input.PointName.TextData;
                                // The click handler is attached only when the field is visible.
                                viewPointName.Click += PointName_Click;
                            }
                            else
                            {
                                viewPointName.Visibility = ViewStates.Gone;
                            }
                            PointNameView = viewPointName; //<NG>
                        }
                    }
                    // RTK状態(画像)
                    ImageView viewRtkStatus = rootView.FindViewById<ImageView>(Resource.Id.ImageRtkStatus);
                    if (viewRtkStatus != null)
                    {
                        ImageRtkStatusView = viewRtkStatus; //<NG>
                    }
                    // RTK状態(テキスト)
                    TextView viewRtkStatusMessage = rootView.FindViewById<TextView>(Resource.Id.txtRtkStatus);
                    if (viewRtkStatusMessage != null)
                    {
                        TextRtkStatusView = viewRtkStatusMessage; //<NG>
                    }
                    // RTK状態(テキスト)
                    TextView viewRtkInfoMessage = rootView.FindViewById<TextView>(Resource.Id.txtRtkInfo);
                    if (viewRtkInfoMessage != null)
                    {
                        TextRtkInfoView = viewRtkInfoMessage; //<NG>
                    }
                    // 補足衛星数(画像)
                    ImageView viewSVs = rootView.FindViewById<ImageView>(Resource.Id.ImageSVs);
                    if (viewSVs != null)
                    {
                        ImageSVsView = viewSVs; //<NG>
                    }
                    // 補足衛星数(テキスト)
                    TextView viewSVsMessage = rootView.FindViewById<TextView>(Resource.Id.txtSVs);
                    if (viewSVsMessage != null)
                    {
                        TextSVsView = viewSVsMessage; //<NG>
                    }
                    // PDOP
                    TextView viewPDOP = rootView.FindViewById<TextView>(Resource.Id.txtPDOP);
                    if (viewPDOP != null)
                    {
                        TextPDOPView = viewPDOP; //<NG>
                    }
                    // 水平精度
                    TextView viewPrecisionHorizontal = rootView.FindViewById<TextView>(Resource.Id.txtPrecisionHorizontal);
                    if (viewPrecisionHorizontal != null)
                    {
                        TextPrecisionHorizontalView = viewPrecisionHorizontal; //<NG>
                    }
                    // 垂直精度
                    TextView viewPrecisionVertical = rootView.FindViewById<TextView>(Resource.Id.txtPrecisionVertical);
                    if (viewPrecisionVertical != null)
                    {
                        TextPrecisionVerticalView = viewPrecisionVertical; //<NG>
                    }
                    // IMU状態(テキスト)
                    TextView viewIMUState = rootView.FindViewById<TextView>(Resource.Id.txtIMUState);
                    if (viewIMUState != null)
                    {
                        // The IMU hint is two resource strings joined by a newline. Its visibility
                        // is managed later by gnssControl_PositionChanged.
                        viewIMUState.Text = AppResources.BaseMeasureMessage_IMU1 + System.Environment.NewLine + AppResources.BaseMeasureMessage_IMU2;
                        TextViewIMUState = viewIMUState; //<NG>
                    }
                    // 値の更新
                    UpdateRtkStatus(input);
                    // 気泡画像
                    int resId = input.IsGnssStateout ? Resource.Id.txtBubbleSolutionStakeoutTitle : Resource.Id.txtBubbleSolutionMeasureTitle;
                    ImageView viewBubbleImageView = rootView.FindViewById<ImageView>(resId);
                    if (viewBubbleImageView != null)
                    {
                        ImageBubble = viewBubbleImageView;
                    }
                    // 気泡XY
                    resId = input.IsGnssStateout ? Resource.Id.imgBubbleStatusXYStakeout : Resource.Id.imgBubbleStatusXYMeasure;
                    ImageView viewBubbleXYImageView = rootView.FindViewById<ImageView>(resId);
                    if (viewBubbleXYImageView != null)
                    {
                        ImageBubbleXY = viewBubbleXYImageView;
                    }
                    // キャリブ状態
                    resId = input.IsGnssStateout ? Resource.Id.lblCailbStateStakeout : Resource.Id.lblCailbStateMeasure;
                    TextView viewCailbState = rootView.FindViewById<TextView>(resId);
                    if (viewCailbState != null)
                    {
                        TextViewCailbState = viewCailbState;
                        TextViewCailbState.Text = string.Empty;
                    }
                    // The board drawables are chosen the same way as the widget ids.
                    // DispBubbleLimit switches between exactly these two.
                    BubbleID = input.IsGnssStateout ? Resource.Drawable.pic_gnss_bubble_stakeout_board : Resource.Drawable.pic_gnss_bubble_board;
                    BubbleRedID = input.IsGnssStateout ? Resource.Drawable.pic_gnss_bubble_stakeout_board_red : Resource.Drawable.pic_gnss_bubble_board_red;
                    // 傾斜値X/Y
                    TextView viewTiltX = rootView.FindViewById<TextView>(Resource.Id.lblBubbleStatusX);
                    if (viewTiltX != null)
                    {
                        TextViewBubbleX = viewTiltX;
                        TextViewBubbleX.Text = string.Empty;
                    }
                    TextView viewTiltY = rootView.FindViewById<TextView>(Resource.Id.lblBibbleStatusY);
                    if (viewTiltY != null)
                    {
                        TextViewBubbleY = viewTiltY;
                        TextViewBubbleY.Text = string.Empty;
                    }
                    // 気泡値
                    LinearLayout viewEventBorder = rootView.FindViewById<LinearLayout>(Resource.Id.linear_layout_eventborder);
                    if (viewEventBorder != null)
                    {
                        LinearLayoutBubble = viewEventBorder;
                    }
                    LinearLayout viewEventBorderLimit = rootView.FindViewById<LinearLayout>(Resource.Id.linear_layout_eventborder_limit);
                    if (viewEventBorderLimit != null)
                    {
                        LinearLayoutBubbleLimit = viewEventBorderLimit;
                    }
                    TextView viewDisLimit = rootView.FindViewById<TextView>(Resource.Id.textView_limit);
                    if (viewDisLimit != null)
                    {
                        TextViewBubbleLimit = viewDisLimit;
                    }
                    // ステークアウト中／ステーク完了中
                    if (input.IsGnssStateout)
                    {
                        // ステークアウト差xyz
                        LinearLayout viewLinearLayoutStakeoutDiff = rootView.FindViewById<LinearLayout>(Resource.Id.linear_layout_info_stakeout);
                        if (viewLinearLayoutStakeoutDiff != null)
                        {
                            LinearLayoutStakeoutDiff = viewLinearLayoutStakeoutDiff;
                        }

                        CoordinateResources coordinateResources = new CoordinateResources();
                        // 第1差分ラベル
                        TextView viewLabelDN = rootView.FindViewById<TextView>(Resource.Id.lblStagOutDx);
                        if (viewLabelDN != null)
                        {
                            viewLabelDN.Text = coordinateResources.GetLabelFirstDiff() + ":";
                        }
                        // 第1差分値
                        TextView viewDN = rootView.FindViewById<TextView>(Resource.Id.txtStagOutDx);
                        if (viewDN != null)
                        {
                            TextViewDx = viewDN;
                            TextViewDx.Text = string.Empty;
                        }
                        // 第2差分ラベル
                        TextView viewLabelDE = rootView.FindViewById<TextView>(Resource.Id.lblStagOutDy);
                        if (viewLabelDE != null)
                        {
                            viewLabelDE.Text = coordinateResources.GetLabelSecondDiff() + ":";
                        }
                        // 第2差分値
                        TextView viewDE = rootView.FindViewById<TextView>(Resource.Id.txtStagOutDy);
                        if (viewDE != null)
                        {
                            TextViewDy = viewDE;
                            TextViewDy.Text = string.Empty;
                        }
                        // 第3差分ラベル
                        TextView viewLabelDH = rootView.FindViewById<TextView>(Resource.Id.lblStagOutDz);
                        if (viewLabelDH != null)
                        {
                            viewLabelDH.Text = coordinateResources.GetLabelThirdDiff() + ":";
                        }
                        // 第3差分値
                        TextView viewDH = rootView.FindViewById<TextView>(Resource.Id.txtStagOutDz);
                        if (viewDH != null)
                        {
                            TextViewDz = viewDH;
                            TextViewDz.Text = string.Empty;
                        }
                    }
                    // Buttons --------------------------------------------------------------
                    // OKボタン
                    Button viewButtonOK = rootView.FindViewById<Button>(Resource.Id.btMainOK);
                    if (viewButtonOK != null)
                    {
                        viewButtonOK.Click += OnButtonOKClick;
                        viewButtonOK.Text = input.ButtonOK.TextMain;
                        // Hidden buttons use Invisible, so they keep their slot in the layout.
                        viewButtonOK.Visibility = input.ButtonOK.Visible ? ViewStates.Visible : ViewStates.Invisible;
                        // OK starts enabled if the view model allows it at the start or a
                        // measurement has already succeeded. For example, with both flags false
                        // the button stays disabled until OnMeasureCompleted or a manual result
                        // enables it.
                        viewButtonOK.Enabled = input.InitialButtonOKEnabled || input.MeasureOK;
                    }
                    // 測定ボタン
                    Button viewButtonMSR = rootView.FindViewById<Button>(Resource.Id.btMainMSR);
                    if (viewButtonMSR != null)
                    {
                        viewButtonMSR.Click += OnButtonMsrClick;
                        viewButtonMSR.Text = input.ButtonMSR.TextMain;
                        viewButtonMSR.Visibility = input.ButtonMSR.Visible ? ViewStates.Visible : ViewStates.Invisible;
                        viewButtonMSR.Enabled = input.ButtonMSR.Enabled;
                    }
                    // アンテナ高
                    var vh = rootView.FindViewById<ImageView>(Resource.Id.imgAntennaHeight);
                    if(vh!=null)
                    {
                        vh.SetImageDrawable(input.ViewAntennaHeight.Image);
                    }
                    //！アンテナ高ラベル
                    TextView viewTextAntennaHeight = rootView.FindViewById<TextView>(Resource.Id.txtAntennaHeight);
                    if (viewTextAntennaHeight != null)
                    {
                        // Shows the configured antenna height at first; DoWorkStart later
                        // overwrites this with the total height.
                        viewTextAntennaHeight.Text = AppResources.ToString(input.ViewAntennaHeight.Item);
                        TextAntennaHeightView = viewTextAntennaHeight; //<NG>
                    }
                    // 測定設定ボタン
                    var vg = rootView.FindViewById<GridLayout>(Resource.Id.gridLayout2);
                    if (vg != null)
                    {
                        // Tapping the settings grid goes to MeasureSetting_Click.
                        vg.Click += MeasureSetting_Click;
                    }
                    // ページング
                    ViewPager viewViewPager = rootView.FindViewById<ViewPager>(Resource.Id.viewpager_measurement);
                    // The pager is set up only when both the widget and a non-empty page list
                    // exist. Otherwise ViewPager keeps whatever value the base class holds, and
                    // ChangeVisible returns early if it is null.
                    if (viewViewPager != null && input.MeasurePageList != null && input.MeasurePageList.Count > 0)
                    {
                        // MeasurePagerAdapter takes a list of BaseMeasurePage, so the view model's
                        // pages are converted first.
                        List<BaseMeasurePage> measurePageList = ConvertListType<BaseMeasurePage>(input.MeasurePageList);
                        viewViewPager.Adapter = new MeasurePagerAdapter(Activity, measurePageList);
                        ViewPager = viewViewPager;
                        // The fragment itself is the listener, so OnPageSelected and
                        // OnPageScrollStateChanged control the bubble widgets.
                        ViewPager.SetOnPageChangeListener(this);
                        // Opens directly on the bubble page when the view model has one (-1 means
                        // it has none), without scroll animation.
                        int index = input.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.GNSSBubblePage);
                        if (index != -1)
                        {
                            ViewPager.SetCurrentItem(index, false);
                        }
                    }
                    // The option menu data is rebuilt from the view model, and
                    // InvalidateOptionsMenu asks Android to recreate the menu.
                    OptionMenuDatas = GetOptionMenuDatas(input.OptionMenuDatas);
                    // OptionMenu更新
                    Activity?.InvalidateOptionsMenu();
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }

            return rootView;
        }

        /// <summary>
        /// Copies the view model's current RTK, satellite, PDOP and precision display data into
        /// whichever cached widgets exist. It is called when the controls are built, on every
        /// position update and after a manual measurement. On the first call after IsInit was
        /// cleared, it also sets the back key to Back, disables the measure button, and enables OK
        /// only if MeasureOK or InitialButtonOKEnabled is true. That block reads Instance rather
        /// than the input argument.
        /// </summary>
        private void UpdateRtkStatus(BaseMeasureGNSSView input)
        {
            // RTK状態(画像)
            if (ImageRtkStatusView != null)
            {
                ImageRtkStatusView.SetImageDrawable(input.ViewRtkStatus.Image);
            }
            // RTK状態(テキスト)
            if (TextRtkStatusView != null)
            {
                TextRtkStatusView.Text = input.ViewRtkStatus.TextMain;
            }
            // RTK状態情報
            if (TextRtkInfoView != null)
            {
                TextRtkInfoView.Text = input.ViewRtkInfo.TextMain;
            }
            // 補足衛星数(画像)
            if (ImageSVsView != null)
            {
                ImageSVsView.SetImageDrawable(input.ViewSatellite.Image);
            }
            // 補足衛星数(テキスト)
            if (TextSVsView != null)
            {
                TextSVsView.Text = input.ViewSatellite.TextMain;
            }
            // PDOP
            if (TextPDOPView != null)
            {
                TextPDOPView.Text = input.ViewRtkStatusPDOP.TextMain;
            }
            // 水平精度
            if (TextPrecisionHorizontalView != null)
            {
                TextPrecisionHorizontalView.Text = input.ViewRtkStatusPrecisionHorizontal.TextMain;
            }
            // 垂直精度
            if (TextPrecisionVerticalView != null)
            {
                TextPrecisionVerticalView.Text = input.ViewRtkStatusPrecisionVertical.TextMain;
            }
            if (!IsInit)
            {
                IsInit = true;
                BackKeyMode = BackKeyType.Back;
                EnabledButtonMsr = false;
                var tmpInput = Instance as BaseMeasureGNSSView;
                bool msrEnableFlag = tmpInput.MeasureOK || tmpInput.InitialButtonOKEnabled;
                EnabledButtonOK = msrEnableFlag;
            }
        }

        /// <summary>
        /// onStart
        /// </summary>
        public override void OnStart()
        {
            // Declared outside the try so the layout delegate below can capture the value computed
            // here.
            bool isStakeout;

            // コントロールの初期化
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
                VisibleButtonCenter = true;
                isStakeout = false;
                BaseMeasureGNSSView gnssView = Instance as BaseMeasureGNSSView;
                if (gnssView != null)
                {
                    isStakeout = gnssView.IsGnssStateout;
                }

                // View sizes are known only after layout, so the bounds are measured in a
                // GlobalLayout callback. Each OnStart adds another callback, but once isCalc is
                // true they all return at once. ImageBubble must already be bound; if it is null,
                // the exception is caught and reported.
                ImageBubble.ViewTreeObserver.GlobalLayout += delegate
                {
                    if (isCalc)
                    {
                        return;
                    }

                    Rect rect = new Rect();
                    Activity.Window.DecorView.GetWindowVisibleDisplayFrame(rect);
                    m_YOffset = rect.Top + 210;
                    MinTiltX = ImageBubble.Left;
                    MaxTiltX = ImageBubble.Right;
                    // CenterTiltX is half the board width, not an absolute screen coordinate. For
                    // example, Left=100 and Right=500 give CenterTiltX=200.
                    CenterTiltX = (MaxTiltX - MinTiltX) / 2;
                    if (!isStakeout)
                    {
                        MinTiltY = ImageBubble.Top;
                    }
                    else
                    {
                        // Stakeout screens use a fixed -150 as the upper limit instead of the
                        // image top. For example, Bottom=350 gives CenterTiltY=(350-(-150))/2=250.
                        MinTiltY = -150;
                    }
                    MaxTiltY = ImageBubble.Bottom;
                    CenterTiltY = (MaxTiltY - MinTiltY) / 2;
                    // Records where the bubble image sits at rest. TiltValuesChanged measures its
                    // target and bounds against this rectangle.
                    ImageBubbleXY.GetGlobalVisibleRect(m_PointXY);
                    isCalc = true;
                };
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }
        /// <summary>
        /// Runs on every resume. It clears IsInit so the next UpdateRtkStatus reapplies the initial
        /// buttons. In device mode it disables both buttons until the view model reports otherwise,
        /// then restarts the receiver work in DoWorkStart and refreshes the menu. gnssView is used
        /// without a null check, so Instance must be a BaseMeasureGNSSView here.
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();

                IsInit = false;
                BaseMeasureGNSSView gnssView = Instance as BaseMeasureGNSSView;
                if (gnssView.DebugPrmIO.CommWay == DebugWay.GNSS_Device)
                {
                    EnabledButtonMsr = false;
                    EnabledButtonOK = false;
                }

                DoWorkStart();
                
                InvalidateOptionsMenu();
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        /// Loads the settings into the view model and, in device mode, drives the receiver in a
        /// fixed order: satellite mask, satellite streaming, antenna height, a one-time rover
        /// survey start, roving positioning, then event subscriptions. If any receiver call returns
        /// false, a CommunicatonError is reported through the application's OnConnectionChanged and
        /// the method returns, leaving the later steps undone and no handlers attached. In device
        /// mode without a GNSSControl, the fragment finishes instead.
        /// </summary>
        private void DoWorkStart()
        {
            try
            {
                // メンバを初期化
                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
                if (input != null)
                {
                    GNSSSurveySettings settings = null;
                    // VRS-RTK補正情報選択
                    var correctionRoverPrmIO = new CorrectionDataSourceRtkRoverPrmIO();
                    correctionRoverPrmIO.Read();
                    // An RTK source takes the RTK rover settings built from the parameters just
                    // read. Any other source type is handled as VRS.
                    if (correctionRoverPrmIO.CorrectionDataSourceType == GNSSSurveySettings.Type.RTK)
                    {
                        settings = GNSSSurveySettings.GetCurrentSettingsRTKRover(correctionRoverPrmIO);
                        settings.CorrectionDataSourceType = GNSSSurveySettings.Type.RTK;
                    }
                    else
                    {
                        settings = GNSSSurveySettings.GetCurrentSettingsVRSRover();
                        settings.CorrectionDataSourceType = GNSSSurveySettings.Type.VRS;
                    }
                    input.DataSourceType = correctionRoverPrmIO.CorrectionDataSourceType; 

                    input.GNSSSurveySettings = settings;

                    // 共通測定設定
                    var msrSettingGNSS = new MeasureSettingGNSSPrmIO();
                    msrSettingGNSS.Read();
                    input.MeasureSettingGNSSPrm = msrSettingGNSS;
                    // アンテナ
                    var antenna = new AntennaVM(msrSettingGNSS.AntennaID, input.GNSSControl);
                    input.ViewAntennaID.Item = (int)antenna.AntennaId;
                    // アンテナ高
                    input.ViewAntennaHeight.Item = msrSettingGNSS.AntennaHeight;
                    // アンテナ総高
                    Distance totalHeight = msrSettingGNSS.AntennaHeight + antenna.AntennaOffset;
                    input.ViewAntennaTotalHeight.Item = totalHeight;
                    // From here on the label shows the total height rather than the plain antenna
                    // height set when the controls were built.
                    TextAntennaHeightView.Text = AppResources.ToString(input.ViewAntennaTotalHeight.Item);
                    // 測定方式
                    input.ViewMeasureMode.Item = msrSettingGNSS.Measure;
                    // 気泡表示上限
                    input.ViewBubbleLimit.Item = msrSettingGNSS.BubbleLimit;
                    // 気泡表示誤差
                    input.ViewBubbleSence.Item = msrSettingGNSS.BubbleSence;

                    // From this point the view model uses the application-wide control, which is
                    // what the device-mode steps below operate on.
                    input.GNSSControl = GlobalData.GNSSControl;
                    
                    // app is used only to report communication errors.
                    var app = Activity.Application as BaseApplication;
                    if (input.DebugPrmIO.CommWay == DebugWay.GNSS_Device)
                    {
                        if (input.GNSSControl != null)
                        {
                            GNSSControl gnssControl = input.GNSSControl;
                            // 衛星マスクの設定
                            if (!gnssControl.SetSatelliteMask(GetSatelliteMask()))
                            {
                                app.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.CommunicatonError));

                                return;
                            }

                            // 衛星の収信開始
                            if (!gnssControl.StartSatelliteStreaming())
                            {
                                app.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.CommunicatonError));

                                return;
                            }

                            // 設定アンテナ高：アンテナ高＋アンテナ段高
                            if (!gnssControl.SetAntennaHeight((double)totalHeight))
                            {
                                app.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.CommunicatonError));

                                return;
                            }

                            // The rover survey start happens once per application run and is
                            // guarded by GlobalData.IsGNSSStartSurvey, so later resumes go
                            // straight to positioning. While starting, the RTK icon shows the
                            // correction image, the info text is cleared, the back key is disabled
                            // (None), and the status text shows an initializing message for VRS or
                            // RTK.
                            if (!GlobalData.IsGNSSStartSurvey)
                            {
                                // RTK状態(画像)
                                if (ImageRtkStatusView != null)
                                {
                                    ImageRtkStatusView.SetImageDrawable(AppResources.GetImage(Resource.Drawable.RTK_Correction));
                                }
                                if (TextRtkInfoView != null)
                                {
                                    TextRtkInfoView.Text = string.Empty;
                                }

                                BackKeyMode = BackKeyType.None;

                                // RTK状態(テキスト)
                                if (TextRtkStatusView != null)
                                {
                                    TextRtkStatusView.Text = string.Empty;
                                    switch (correctionRoverPrmIO.CorrectionDataSourceType)
                                    {
                                        case GNSSSurveySettings.Type.VRS:
                                            TextRtkStatusView.Text = "VRS=初期化中";
                                            break;
                                        case GNSSSurveySettings.Type.RTK:
                                            TextRtkStatusView.Text = "RTK=初期化中";
                                            break;
                                    }
                                }
                                // The flag is set only after BeginStartSurveyRover succeeds, so a
                                // failure here means the next resume tries again.
                                if (!gnssControl.BeginStartSurveyRover(settings))
                                {
                                    app.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.CommunicatonError));
                                    return;
                                }
                                GlobalData.IsGNSSStartSurvey = true;
                            }

                            // 受信開始(GPS、WGS84、測定)
                            if (!gnssControl.StartPositioningRoving())
                            {
                                app.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.CommunicatonError));

                                return;
                            }

                            // コントロールイベントの設定
                            gnssControl.PositionChanged += gnssControl_PositionChanged;
                            gnssControl.SatellitesUpdate += gnssControl_SatellitesUpdate;
                            // 気泡イベントの設定
                            gnssControl.TiltValuesChanged += TiltValuesChanged;
                            gnssControl.BubbleStateChanged += BubbleStateChanged;
                            // 気泡値の計算クラスにアンテナから基準までの長さを設定
                            BubbleUtility.DataSet(msrSettingGNSS.BubbleSence);
                            // IMUが使用できるか
                            input.IsEnableIMU = input.GNSSControl.GetInertialNavigationMode() == GNSSControl.InertialNavigationMode.Imu;
                            // The IMU handler is added only when the receiver reports IMU inertial
                            // navigation and the measure mode is Static. OnPause removes it under
                            // the same condition.
                            if (input.IsEnableIMU && input.ViewMeasureMode.Item == MeasureSettingGNSSPrmIO.MeasureMode.Static)
                            {
                                gnssControl.ImuDataChanged += ImuDataChanged;
                            }
                        }
                        else
                        {
                            FinishFragment();
                        }
                    }

                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        /// 衛星マスクの取得
        /// </summary>
        /// <returns></returns>
        internal static GNSSSatelliteMask GetSatelliteMask()
        {
            // 衛星マスクの取得
            var mask = new GNSSSatelliteMask();
            var prmIO = new MeasureSettingGNSSPrmIO();
            prmIO.Read();
            mask.MinimumAngle = (Angle)prmIO.LimitVerticalMask;
            mask.L2C = true;
            mask.L5 = prmIO.SatelliteGPSL5;
            mask.Glonass = prmIO.SatelliteGLONASS;
            mask.Qzss = prmIO.SatelliteQZSS;
            mask.Galileo = prmIO.SatelliteGALILEO;
            return mask;
        }
        /// <summary>
        /// Receiver callback. When the view model, control and raw data are all present, it shows
        /// the IMU hint only while the IMU is enabled and not yet Aligned, then hands the raw data
        /// to OnPositionChanged. It relies on TextViewIMUState having been bound.
        /// </summary>
        private void gnssControl_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
                if (input != null && input.GNSSControl != null && input.GNSSControl.GNSSRawData != null)
                {
                    if (input.IsEnableIMU)
                    {
                        TextViewIMUState.Visibility =
                            input.GNSSControl.GNSSRawData.AlignmentStatus == GNSSRawData.IMUAlignmentStatus.Aligned
                                ? ViewStates.Invisible : ViewStates.Visible;
                    }
                    else
                    {
                        TextViewIMUState.Visibility = ViewStates.Invisible;
                    }
                    // ビューの更新
                    OnPositionChanged(input.GNSSControl.GNSSRawData);
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        /// Receiver callback that forwards the satellite info to OnSatellitesUpdate, but only when
        /// the view model, control and satellite info are all present.
        /// </summary>
        private void gnssControl_SatellitesUpdate(object sender, EventArgs e)
        {
            try
            {
                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
                if (input != null && input.GNSSControl != null && input.GNSSControl.SatelliteInfo != null)
                {
                    // ビューの更新
                    OnSatellitesUpdate(input.GNSSControl.SatelliteInfo);
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        /// Clears the display first. When DebugPrmIO, the control and Activity are all present,
        /// device mode saves the control in GNSSControlTemp and calls DoWorkEnd. The IMU handler is
        /// removed under the same condition DoWorkStart used to add it.
        /// </summary>
        public override void OnPause()
        {
            try
            {
                base.OnPause();

                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
                if (input != null)
                {
                    // ディスプレイのクリア
                    input.ClearDisplay();
                    if (input.DebugPrmIO != null && input.GNSSControl != null && Activity != null)
                    {
                        if (input.DebugPrmIO.CommWay == DebugWay.GNSS_Device)
                        {
                            GNSSControlTemp = input.GNSSControl;
                            DoWorkEnd();
                        }
                        if (input.IsEnableIMU && input.ViewMeasureMode.Item == MeasureSettingGNSSPrmIO.MeasureMode.Static)
                        {
                            GNSSControlTemp.ImuDataChanged -= ImuDataChanged;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        /// Stops satellite streaming and removes the four handlers DoWorkStart attached. It does
        /// not touch positioning or GlobalData.IsGNSSStartSurvey, so the next DoWorkStart skips the
        /// survey start.
        /// </summary>
        private void DoWorkEnd()
        {
            try
            {
                GNSSControl gnssControl = GNSSControlTemp;
                if (gnssControl != null)
                {
                    // 秒受信を停止
                    gnssControl.StopSatelliteStreaming();

                    // コントロールイベントの解除
                    gnssControl.PositionChanged -= gnssControl_PositionChanged;
                    gnssControl.SatellitesUpdate -= gnssControl_SatellitesUpdate;
                    // 気泡イベントの解除
                    gnssControl.TiltValuesChanged -= TiltValuesChanged;
                    gnssControl.BubbleStateChanged -= BubbleStateChanged;
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        /// Releases both bubble images: it clears the bitmap, disposes the wrapper and sets the
        /// field to null. After that, BubbleStateChanged and TiltValuesChanged return at their null
        /// checks.
        /// </summary>
        public override void OnDestroy()
        {
            try
            {
                base.OnDestroy();

                if (ImageBubble != null)
                {
                    ImageBubble.SetImageBitmap(null);
                    ImageBubble.Dispose();
                    ImageBubble = null;
                }
                if (ImageBubbleXY != null)
                {
                    ImageBubbleXY.SetImageBitmap(null);
                    ImageBubbleXY.Dispose();
                    ImageBubbleXY = null;
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        /// Called when another fragment returns. The pager is always rebuilt from the view model's
        /// pages, whichever fragment returned.
        /// </summary>
        public override void OnActivityResult(ResultData data)
        {
            try
            {
                base.OnActivityResult(data);

                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
                if (input != null)
                {
                    // 戻ってきたデータの取得
                    ParcelableData resultExtra = GetResultExtraEx(data);
                    // ManualMeasureID marks a return from ManualMeasureGNSSFragment, which OnButtonMsrClick
                    // starts with the same ID. Only that return loads the manually measured data.
                    if (resultExtra != null && resultExtra.ID == ManualMeasureID)
                    {
                        OnManualMeasureCompleted(GlobalData.SelectData.GNSSRawData);
                        // Both the view model's ButtonOK.Enabled and the fragment's
                        // EnabledButtonOK get the same value, so the model and the widget agree
                        // after the manual result is loaded.
                        input.ButtonOK.Enabled = input.MeasureOK || input.InitialButtonOKEnabled;
                        EnabledButtonOK = input.MeasureOK || input.InitialButtonOKEnabled;
                    }
                    else if (resultExtra != null)
                    {
                        int ID = resultExtra.ID;
                    }
                    // ビューをリセット
                    ReinitializeViewPager(input.MeasurePageList);
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        #region 各種イベントハンドラ
        /// <summary>
        /// メニュー項目が処理された時に発生します。
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト</param>
        /// <param name="e">イベント データ</param>
        protected override async void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);
                BaseMeasureGNSSView view = Instance as BaseMeasureGNSSView;
                // Starts at 0 and is filled by reference when GetMenuItem recognises the sender.
                BaseMeasureGNSSView.OptionMenuItem itemId = 0;
                if (SelectItemData.GetMenuItem(sender, ref itemId))
                {
                    switch (itemId)
                    {
                        case BaseMeasureGNSSView.OptionMenuItem.PreMeasure:
                            view.PreMeasureSetup();
                            EnabledButtonOK = view.MeasureOK || view.InitialButtonOKEnabled;
                            InvalidateOptionsMenu();
                            break;
                        case BaseMeasureGNSSView.OptionMenuItem.Reset:
                            await view.RTKReset();
                            break;
                        case BaseMeasureGNSSView.OptionMenuItem.Serial:
                            // シリアルポート選択
                            StartFragment(typeof(SerialSelectFragment));
                            break;
                    }
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        protected sealed override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                BaseMeasureGNSSView view = Instance as BaseMeasureGNSSView;
                if (view != null)
                {
                    // ボタンOKをクリックした
                    view.OnButtonOKClick(sender, e);
                    OnButtonOKClicked(sender, e);
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        ///  ボタン測定クリック
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">The event data.</param>
        protected override async void OnButtonMsrClick(object sender, EventArgs e)
        {
            try
            {
                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
                if (input != null)
                {
                    if (input.DebugPrmIO.CommWay == DebugWay.GNSS_Device)
                    {
                        if (!await GlobalData.CheckConnectedGNSS())
                        {
                            return;
                        }
                        if (input.GNSSControl != null && input != null)
                        {
                            // OK is recalculated before the view model handles the click, so it
                            // reflects the state before this measurement.
                            EnabledButtonOK = input.MeasureOK || input.InitialButtonOKEnabled;
                            if (input.OnButtonMsrClick(sender, e))
                            {
                                switch (input.GNSSMeasureStatus)
                                {
                                    case BaseMeasureGNSSView.GNSSMsrStatus.PreMeasureing:
                                        input.GNSSMeasureStatus = BaseMeasureGNSSView.GNSSMsrStatus.Measureing;
                                        ButtonMsrCaption = AppResources.CommonCaption_Abort;
                                        break;
                                    case BaseMeasureGNSSView.GNSSMsrStatus.Measureing:
                                        input.GNSSMeasureStatus = BaseMeasureGNSSView.GNSSMsrStatus.PreMeasureing;
                                        ButtonMsrCaption = AppResources.CommonCaption_MeasureGNSS;
                                        break;
                                    case BaseMeasureGNSSView.GNSSMsrStatus.Compleated:
                                        input.GNSSMeasureStatus = BaseMeasureGNSSView.GNSSMsrStatus.Measureing;
                                        ButtonMsrCaption = AppResources.CommonCaption_Abort;
                                        break;
                                }
                            }

                        }
                    }
                    else
                    {
                        // 測定クリック

                        GlobalData.SelectData.GNSSRawData.Copy(input.CalcRawDataForDebug());
                        ParcelableData parcelableData = new ParcelableData();
                        parcelableData.ID = ManualMeasureID;

                        StartFragment(typeof(ManualMeasureGNSSFragment), parcelableData);
                    }

                    // Reached in both modes, except after the early return for a disconnected
                    // receiver.
                    InvalidateOptionsMenu();
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }
        /// <summary>
        /// メニュー項目が処理された時に発生します。
        /// </summary>
        /// <param name="parcelableData"></param>
        protected override void OnMeasureSettingClick(ParcelableData parcelableData)
        {
            try
            {
                StartFragmentEx(typeof(MeasureSettingGNSSTabFragment), parcelableData);
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }
        /// <summary>
        /// Deliberately left empty: this fragment adds nothing when a measure set item starts.
        /// </summary>
        protected override void OnStartMeasureSetItem()
        {
        }
        #endregion

        #region ViewModel-Viewのイベントハンドラ
        // 手動測定完了
        protected virtual void OnManualMeasureCompleted(GNSSRawData gnssRawData)
        {
            try
            {
                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
                if (input != null)
                {
                    // 測定完了をビューに通知
                    input.OnManualMeasureCompleted(gnssRawData);
                    // 値の更新
                    UpdateRtkStatus(input);
                    // ビューをリセット
                    ReinitializeViewPager(input.MeasurePageList);
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        // 気泡の状態変更
        private void BubbleStateChanged(object sender, EventArgs e)
        {
            if (ViewPager == null)
            {
                return;
            }
            // 気泡ページが表示中でない場合は
            if (ImageBubble == null || ImageBubble.Visibility == ViewStates.Invisible)
            {
                return;
            }

            try
            {
                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;

                if (input != null)
                {
                    GNSSControl gnssControl = input.GNSSControl;
                    if (gnssControl != null)
                    {
                        // 気泡キャリブ状態を表示する
                        var tilstate = gnssControl.LastTiltStat;
                        TextViewCailbState.Text = BubbleUtility.GetStrGNSSCailbState(tilstate);
                    }
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }
        /// <summary>
        /// Handles each position update. An IMU error or IMU bias status shows an error dialog and
        /// ends the module. Otherwise it passes the averaged display data from
        /// GetGNSSRawDataAverage to the view model, then refreshes the status widgets and the
        /// pager. Being async void, it runs to its first await before the receiver's event call
        /// returns.
        /// </summary>
        protected virtual async void OnPositionChanged(GNSSRawData gnssRawData)
        {
            try
            {
                if (_isShowErrorMessage)
                {
                    return;
                }

                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
                if (input != null)
                {
                    if (gnssRawData.RTKErrorStatus ==
                        Brimeto.Ssi.Interfaces.Gnss.Positioning.RTKErrorStatus.ImuError)
                    {
                        // The flag is set before the await, so position events that arrive while
                        // the dialog is open already return at the top.
                        _isShowErrorMessage = true;
                        await MesBox.ShowErrorAsync(AppResources.BaseMeasureMessage_IMUError);
                        FinishModule();
                        return;
                    }

                    if (gnssRawData.RTKErrorStatus ==
                        Brimeto.Ssi.Interfaces.Gnss.Positioning.RTKErrorStatus.ImuBias)
                    {
                        _isShowErrorMessage = true;
                        await MesBox.ShowErrorAsync(AppResources.BaseMeasureMessage_IMUBiasError);
                        FinishModule();
                        return;
                    }

                    // 表示用にデータに加工する
                    GNSSRawData gnssRawDataDisp = input.GetGNSSRawDataAverage(gnssRawData);
                    // データ受信をした
                    input.OnMeasureDataReceived(gnssRawDataDisp);

                    UpdateRtkStatus(input);
                    // ビューをリセット
                    ReinitializeViewPager(input.MeasurePageList);
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        /// 測定ボタンの有効状態が変更した時に発生します。
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト</param>
        /// <param name="e">イベント データ</param>
        protected virtual void OnMsrButtonEnabledChanged(object sender, EventArgs e)
        {
            try
            {
                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
                bool enabledButtonMsr = (bool)sender;

                if (input != null)
                {
                    EnabledButtonMsr = enabledButtonMsr;
                    if (!enabledButtonMsr)
                    {
                        ButtonMsrCaption = AppResources.CommonCaption_MeasureGNSS;
                    }
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        /// 測定完了イベントハンドラ
        /// </summary>
        protected virtual void OnMeasureCompleted()
        {
            try
            {
                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;

                if (input != null)
                {
                    ButtonMsrCaption = AppResources.CommonCaption_MeasureGNSS;

                    EnabledButtonOK = true;
                    InvalidateOptionsMenu();
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        // GNSS衛星データ更新
        protected virtual void OnSatellitesUpdate(SatelliteInfo satelliteInfo)
        {
            try
            {
                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
                if (input != null)
                {
                    // GNSS衛星データ更新
                    input.OnSatellitesUpdate(satelliteInfo);
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }
        #endregion

        #region 傾斜
        /// <summary>
        /// Runs only while the board exists and the receiver is Connected. It calibrates the last
        /// tilt data, converts X and Y to seconds, and maps them to a screen point with the bounds
        /// from OnStart; a null point means no update. The loop then moves the point 10 pixels per
        /// axis toward (m_PointXY.Left, m_PointXY.Top - m_YOffset) until CheckMovePostion accepts
        /// it. After that it updates the limit display, the X/Y texts and the animation. For
        /// example, point (300,50) with target (100,80) becomes (290,60).
        /// </summary>
        private void TiltValuesChanged(object sender, EventArgs e)
        {
            try
            {
                // 気泡表示ページが表示中でない場合は、処理しない
                if (ImageBubble == null)
                {
                    return;
                }
                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
                if (input != null)
                {
                    GNSSControl gnssControl = input.GNSSControl;
                    if (gnssControl == null)
                    {
                        return;
                    }
                   
                    if (gnssControl.ConnectionState == TSControl.TConnectionState.Connected)
                    {
                        // 気泡値
                        GNSSControl.TiltData tilt = BubbleUtility.CalcTiltData(gnssControl.LastTiltData);
                        // 気泡の表示位置計算
                        int x = BubbleUtility.AngleToSec(tilt.X);
                        int y = BubbleUtility.AngleToSec(tilt.Y);

                        Point point = BubbleUtility.MoveXY(x, y, CenterTiltX, MaxTiltX,
                            MinTiltX, MaxTiltY, MinTiltY, m_YOffset, m_PointXY);
                        if (point == null)
                        {
                            return;
                        }
                        while (true)
                        {
                            // 座標の判定
                            if (BubbleUtility.CheckMovePostion(point, m_PointXY, m_YOffset, CenterTiltX))
                            {
                                // 設定範囲の表示
                                DispBubbleLimit(tilt.X, tilt.Y);
                                // 気泡表示を更新
                                if (ImageBubble.Visibility == ViewStates.Visible)
                                {
                                    TextViewBubbleX.Text = BubbleUtility.TiltStringGNSS(tilt.X);
                                    TextViewBubbleY.Text = BubbleUtility.TiltStringGNSS(tilt.Y);
                                    ImageBubbleXY.Animate().X(point.X).Y(point.Y);
                                }
                                Task.Delay(10);
                                break;
                            }
                            else
                            {
                                // 10ずつ移動する。１円の座標　１００％表示の値
                                Point target = new Point() { X = m_PointXY.Left, Y = m_PointXY.Top - m_YOffset };
                                if (target.X > point.X)
                                {
                                    point.X += 10;
                                }
                                else
                                {
                                    point.X -= 10;
                                }
                                if (target.Y > point.Y)
                                {
                                    point.Y += 10;
                                }
                                else
                                {
                                    point.Y -= 10;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        /// 気泡上限のディスプレイ
        /// </summary>
        /// <param name="x">Angle x .</param>
        /// <param name="y">Angle y.</param>
        private void DispBubbleLimit(Angle x, Angle y)
        {
            try
            {
                string slopeStr = "---";

                // 気泡表示ページが表示中でない場合は、処理しない
                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
                if (input != null)
                {
                    Distance slope = input.CalcBubbleSlope(x, y);

                    if (ImageBubble.Visibility == ViewStates.Visible)
                    {
                        if (slope != Distance.DataEmpty)
                        {
                            if ((double)slope < 0.999)
                            {
                                slopeStr = string.Format("{0,3:F0}", slope * (Distance)1000d);
                            }
                            int imageID = input.CheckOverBubbleLimit() ? BubbleRedID : BubbleID;
                            if (imageID == BubbleRedID)
                            {
                                // An over-limit bubble turns red, except when the IMU is enabled
                                // and the mode is not Dynamic; in that case it keeps the normal
                                // board.
                                imageID = input.IsEnableIMU && input.ViewMeasureMode.Item != MeasureSettingGNSSPrmIO.MeasureMode.Dynamic ? BubbleID : BubbleRedID;
                            }
                            ImageBubbleXY.SetImageDrawable(AppResources.GetImage(imageID));
                        }
                        if (TextViewBubbleLimit != null)
                        {
                            TextViewBubbleLimit.Text = slopeStr;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        #endregion // 傾斜

        #region IMU
        /// <summary>
        /// Decides whether the instrument is static from IMU tilt. Each parsed sample goes into the
        /// shared five-slot buffer. When the last slot is not NaN, the result is static only if
        /// every slot lies within m_StaticDiff of slot 0. For example, 1.0, 1.2, 0.9, 1.3, 1.1
        /// differ from slot 0 by at most 0.3 and count as static, while a 1.5 would differ by 0.5
        /// and would not. A string that does not parse sets IsIMUStatic to false.
        /// </summary>
        private void ImuDataChanged(object sender, ImuDataChangedEventArgs e)
        {
            try
            {
                BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;

                string str = GNSSControl.IMUAnglesFormat(e.ImuData.Tilt);
                // Drops the final character of the formatted angle so that the rest can be parsed
                // as a double.
                str = str.Substring(0, str.Length - 1);
                double d;

                if (double.TryParse(str, out d))
                {
                    if (input != null)
                    {
                        m_IMUPostion[m_RingCount % m_IMUPostion.Length] = d;
                        // Advances the write counter and sets it back to 0 once it equals the
                        // buffer length.
                        m_RingCount = m_RingCount == m_IMUPostion.Length ? 0 : ++m_RingCount;
                        if (!double.IsNaN(m_IMUPostion[m_IMUPostion.Length - 1]))
                        {
                            double ring = m_IMUPostion[0];
                            for (int i = 1; i < m_IMUPostion.Length; i++)
                            {
                                if (Math.Abs(ring - m_IMUPostion[i]) > m_StaticDiff)
                                {
                                    input.IsIMUStatic = false;
                                    return;
                                }
                            }
                            input.IsIMUStatic = true;
                            return;
                        }
                    }
                }
                input.IsIMUStatic = false;
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }
        #endregion
        #region ViewPager.IOnPageChangeListener interface
        /// <summary>
        /// スクロール状態は変更するされています。
        /// </summary>
        /// <param name="state">0は何もしないスクロールを意味します。 1はスクロールは開始、ユーザードラッギングではありません。 2は、終了したユーザードラッギングでありません。 </param>
        public void OnPageScrollStateChanged(int state)
        {
            ChangeVisible();
        }
        /// <summary>
        /// 現在のページがスクロールしているときに呼び出されます。
        /// </summary>
        /// <param name="position">位置のビューが現在表示されています</param>
        /// <param name="positionOffset">0は1の範囲の値です。</param>
        /// <param name="positionOffsetPixels">ピクセルは位置およびpositionOffsetに基づいて、値を値です。</param>
        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }
        /// <summary>
        /// このメソッドは、ユーザーが新しいページを選択したときに一度だけ呼び出されます。
        /// <para>アニメーションはまだ進行中に。
        /// </para>
        /// </summary>
        /// <param name="position">新しい現在のページの位置。</param>
        public void OnPageSelected(int position)
        {
            BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
            if (input != null)
            {
                if (input.IsGNSSBubblePage(position))
                {
                    ChangeVisibleMain(ViewStates.Visible);
                }
                else
                {
                    ChangeVisibleMain(ViewStates.Invisible);
                }
            }    
        }

        public void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
        {
        }

        /// <summary>
        /// Makes the same visibility decision as OnPageSelected, but from ViewPager.CurrentItem. It
        /// does nothing without a pager or a view model.
        /// </summary>
        protected void ChangeVisible()
        {
            if (ViewPager == null)
            {
                return;
            }
            int position = ViewPager.CurrentItem;
            BaseMeasureGNSSView input = Instance as BaseMeasureGNSSView;
            if (input != null)
            {
                if (input.IsGNSSBubblePage(position))
                {
                    ChangeVisibleMain(ViewStates.Visible);
                }
                else
                {
                    ChangeVisibleMain(ViewStates.Invisible);
                }
            }
        }

        /// <summary>
        /// Returns at once if the board already has the requested state. The five bubble widgets
        /// switch together only when all of them are bound, while the stakeout row switches on its
        /// own. If ImageBubble is null, for example after OnDestroy, only the stakeout row changes.
        /// </summary>
        private void ChangeVisibleMain(ViewStates state)
        {
            if (ImageBubble != null && ImageBubble.Visibility == state)
            {
                return;
            }
            if (ImageBubble != null && ImageBubbleXY != null && TextViewCailbState != null && LinearLayoutBubble != null && LinearLayoutBubbleLimit != null)
            {
                ImageBubble.Visibility = state;
                ImageBubbleXY.Visibility = state;
                TextViewCailbState.Visibility = state;
                LinearLayoutBubble.Visibility = state;
                LinearLayoutBubbleLimit.Visibility = state;
            }

            if (LinearLayoutStakeoutDiff != null)
            {
                LinearLayoutStakeoutDiff.Visibility = state;
            }
        }
        #endregion
    }
}
