/*
 * Screen that sets up an RTK base station on the GNSS receiver. On creation it builds a measure
 * layout: it hides the point-name controls, keeps references to the status fields, shows only the
 * start button and drops the first GNSS-bubble page from the pager. Each resume disables the start
 * button, sends the satellite mask to the receiver, starts roving positioning and subscribes to
 * position updates. Each update refreshes the satellite count and rebuilds the pager, and the
 * first update after a resume enables the start button. Start asks for confirmation and runs
 * DoSurvey under a progress dialog. DoSurvey turns INS off, starts the base survey and, on
 * success, stops positioning, logs, saves to the database, disconnects and ends the module; on
 * failure it re-enables start. OnPause stops positioning and unsubscribes. In any debug
 * communication mode, none of these receiver calls are made.
 */
using System;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MelteRex.Droid
{
    /// <summary>RTK基準局時の観測画面のFragmentクラス</summary>
    public class RTKBaseGNSSFragment : BaseMeasureFragment
    {
        /// <summary>Instance生成処理</summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>生成されたInstance</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The view is bound to the global GNSS control; DoWorkStart reassigns it from
            // GlobalData on every resume.
            return new RTKBaseGNSSView(dataCenter, GlobalData.GNSSControl);
        }

        /// <summary>接続確認処理</summary>
        /// <returns>接続しているか</returns>
        protected override async Task<bool> OnCheckConnect()
        {
            // A view of another type counts as not connected. In any debug communication mode the
            // check passes without querying the receiver, and in Normal mode the result comes from
            // GlobalData.CheckConnectedGNSS.
            RTKBaseGNSSView v = Instance as RTKBaseGNSSView;
            if (v == null)
            {
                return false;
            }
            return v.DebugPrmIO.CommWay != DebugWay.Normal || await GlobalData.CheckConnectedGNSS();
        }

        /// <summary>データをViewに設定する</summary>
        /// <param name="inflater">LayoutInflater</param>
        /// <param name="container">Viewグループ</param>
        /// <param name="input">View</param>
        /// <returns>生成されたView</returns>
        protected override View InitializeControls(LayoutInflater inflater, ViewGroup container, BaseView input)
        {
            // A null input passes the cast, and InitializeControlsMain then returns the inflated
            // layout without setting up any controls.
            return InitializeControlsMain(inflater, container, (RTKBaseGNSSView)input);
        }

        /// <summary>
        /// Inflates the RTK base layout and wires each control it finds. Every lookup is
        /// null-checked, so a layout lacking an id simply skips that control. The references kept
        /// in properties are written later by UpdateRtkStatus and DoWorkStart. Any exception is
        /// shown, and whatever was inflated (null if inflating itself failed) is returned.
        /// </summary>
        private View InitializeControlsMain(LayoutInflater inflater, ViewGroup container, RTKBaseGNSSView input)
        {
            View ret = null;
            try
            {
                ret = inflater.Inflate(Resource.Layout.Measure_RTKBaseGNSSView, container, false);
                if (input != null)
                {
                    // タイトル
                    SetTitle("基準局設定(RTK)");

                    // 旧端末用タイトル表示ビュー
                    TextView titleView = ret.FindViewById<TextView>(Resource.Id.Title_Measure_TextView_OldTerminalTitle);
                    if (titleView != null)
                    {
                        titleView.Visibility = ViewStates.Visible;
                        titleView.Text = "開始ボタンを押して下さい。";
                        TitleMessageView = titleView;
                    }

                    // 観測点名ラベル表示ビュー
                    TextView pointNameLabelView = ret.FindViewById<TextView>(Resource.Id.Title_Measure_TextView_Label_PointName);
                    if (pointNameLabelView != null)
                    {
                        // No point name is entered on this screen, so the label is hidden; the
                        // name field below is also hidden but still kept as PointNameView.
                        pointNameLabelView.Visibility = ViewStates.Gone;
                    }

                    // 観測点名表示ビュー
                    EditText pointNameView = ret.FindViewById<EditText>(Resource.Id.Measure_EditText_PointName);
                    if (pointNameView != null)
                    {
                        pointNameView.Visibility = ViewStates.Gone;
                        PointNameView = pointNameView;
                    }

                    // RTKの状態
                    ImageView gnssStatusView = ret.FindViewById<ImageView>(Resource.Id.Measure_ImageView_GNSS);
                    if (gnssStatusView != null)
                    {
                        ImageRtkStatusView = gnssStatusView;
                        ImageRtkStatusView.SetImageDrawable(input.ViewRtkStatus.Image);
                    }
                    TextView gnssRtkStatus = ret.FindViewById<TextView>(Resource.Id.Measure_TextView_GNSS_RTKStatus);
                    if (gnssRtkStatus != null)
                    {
                        TextRtkStatusView = gnssRtkStatus;
                        // The status text starts as a waiting message and the sub-info field
                        // starts empty; nothing in this class writes either one again.
                        TextRtkStatusView.Text = "観測待機中";
                    }
                    TextView gnssRtkInfo = ret.FindViewById<TextView>(Resource.Id.Measure_TextView_GNSS_Info);
                    if (gnssRtkInfo != null)
                    {
                        TextRtkInfoView = gnssRtkInfo;
                        TextRtkInfoView.Text = string.Empty;
                    }

                    // 衛星の状態
                    ImageView gnssSVsView = ret.FindViewById<ImageView>(Resource.Id.Measure_ImageView_SVs);
                    if (gnssSVsView != null)
                    {
                        ImageSVsView = gnssSVsView;
                        ImageSVsView.SetImageDrawable(input.ViewSatellite.Image);
                    }
                    TextView gnssSVsCount = ret.FindViewById<TextView>(Resource.Id.Measure_TextView_SVs);
                    if (gnssSVsCount != null)
                    {
                        TextSVsView = gnssSVsCount;
                    }

                    // PDOP
                    TextView pdop = ret.FindViewById<TextView>(Resource.Id.Measure_TextView_PDOP);
                    if (pdop != null)
                    {
                        TextPDOPView = pdop;
                        // These dashes are placeholders. Of the status fields, this class later
                        // writes only the satellite count, in UpdateRtkStatus.
                        TextPDOPView.Text = " ----";
                    }

                    // 標準偏差
                    TextView precisionHorizontal = ret.FindViewById<TextView>(Resource.Id.Measure_TextView_PrecisionHorizontal);
                    if (precisionHorizontal != null)
                    {
                        TextPrecisionHorizontalView = precisionHorizontal;
                        TextPrecisionHorizontalView.Text = "----";
                    }
                    TextView precisionVertical = ret.FindViewById<TextView>(Resource.Id.Measure_TextView_PrecisionVertical);
                    if (precisionVertical != null)
                    {
                        TextPrecisionVerticalView = precisionVertical;
                        TextPrecisionVerticalView.Text = "----";
                    }

                    // 開始ボタン
                    Button buttonOk = ret.FindViewById<Button>(Resource.Id.Measure_Button_OK);
                    if (buttonOk != null)
                    {
                        // Start button: visibility follows the view's ButtonOK flag and it is
                        // enabled here, but OnResume disables it again until the first position
                        // update.
                        buttonOk.Click += OnButtonOKClick;
                        buttonOk.Text = "開始";
                        buttonOk.Visibility = input.ButtonOK.Visible ? ViewStates.Visible : ViewStates.Invisible;
                        buttonOk.Enabled = true;
                    }

                    // 計測ボタン
                    Button buttonMRS = ret.FindViewById<Button>(Resource.Id.Measure_Button_MSR);
                    if (buttonMRS != null)
                    {
                        buttonMRS.Click += OnButtonMsrClick;
                        buttonMRS.Text = input.ButtonMSR.TextMain;
                        // The measure button is wired but hidden and disabled; only the start
                        // button drives this screen.
                        buttonMRS.Visibility = ViewStates.Invisible;
                        buttonMRS.Enabled = false;
                    }

                    // アンテナ高表示
                    ImageView antennaImageView = ret.FindViewById<ImageView>(Resource.Id.Measure_ImageView_Antenna);
                    if (antennaImageView != null)
                    {
                        antennaImageView.SetImageDrawable(input.ViewAntennaHeight.Image);
                    }
                    TextView antennaLabel = ret.FindViewById<TextView>(Resource.Id.Measure_TextView_AntennaHeight);
                    if (antennaLabel != null)
                    {
                        // This initial antenna height comes from the view; DoWorkStart overwrites
                        // it with the stored height plus the antenna offset.
                        antennaLabel.Text = AppResources.ToString(input.ViewAntennaHeight.Item);
                        TextAntennaHeightView = antennaLabel;
                    }

                    // 観測設定表示欄のクリックイベント(登録)
                    GridLayout measureSettingView = ret.FindViewById<GridLayout>(Resource.Id.Measure_GridLayout_MeasureSetting);
                    if (measureSettingView != null)
                    {
                        measureSettingView.Click += MeasureSetting_Click;
                    }

                    // ページャー
                    ViewPager pager = ret.FindViewById<ViewPager>(Resource.Id.Measure_ViewPager_Notch);
                    if (pager != null)
                    {
                        if (input.MeasurePageList != null && input.MeasurePageList.Count > 0)
                        {
                            int removeTargetIndex = -1;
                            // Only the first page with any bubble entry is removed; for example
                            // pages [A, B(bubble), C(bubble)] become [A, C]. The removal changes
                            // the view's own MeasurePageList, which later ReinitializeViewPager
                            // calls also receive.
                            for (int i = 0; i < input.MeasurePageList.Count; i++)
                            {
                                // GNSS球表示ありのページを探す
                                if (input.MeasurePageList[i].DataList.Any(x => x.IsDisplayGNSSBubble))
                                {
                                    removeTargetIndex = i;
                                    break;
                                }
                            }

                            // GNSS球表示ありのページを削除
                            if (removeTargetIndex != -1)
                            {
                                input.MeasurePageList.RemoveAt(removeTargetIndex);
                            }

                            List<BaseMeasurePage> pages = ConvertListType<BaseMeasurePage>(input.MeasurePageList);
                            MeasurePagerAdapter pagerAdapter = new MeasurePagerAdapter(Activity, pages);
                            pager.Adapter = pagerAdapter;
                            ViewPager = pager;

                            // 整飾選択欄
                            MeasureDataTool.MeasurePageIndexType pageType = GlobalData.SelectData.RTKBaseCoordinate.InputType == CoordInputType.Plane ? MeasureDataTool.MeasurePageIndexType.Local3 : MeasureDataTool.MeasurePageIndexType.Measure1;
                            int index = input.GetPageIndexFromPageType(pageType);
                            ViewPager.SetCurrentItem(index, false);
                        }
                    }

                    // オプションメニューの生成
                    OptionMenuDatas = GetOptionMenuDatas(input.OptionMenuDatas);
                    if (Activity != null)
                    {
                        Activity.InvalidateOptionsMenu();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            return ret;
        }

        /// <summary>
        /// Called on each position update. It writes the satellite count only when raw data exists
        /// and the field was found. On the first call after a resume it enables the start button,
        /// because OnResume clears IsInit and disables the button.
        /// </summary>
        private void UpdateRtkStatus(RTKBaseGNSSView input)
        {
            GNSSRawData gnssRawData = GlobalData.GNSSControl.GNSSRawData;
            if (gnssRawData != null && TextSVsView != null)
            {
                TextSVsView.Text = gnssRawData.NumberOfSatellites.ToString();
            }
            if (!IsInit)
            {
                EnabledButtonOK = true;
                IsInit = true;
            }
        }

        /// <summary>アンテナ高表示欄</summary>
        private TextView TextAntennaHeightView { get; set; }

        /// <summary>RTKの状態表示欄</summary>
        private ImageView ImageRtkStatusView { get; set; }

        /// <summary>RTKの状態表示欄</summary>
        private TextView TextRtkStatusView { get; set; }

        /// <summary>サブ情報表示欄</summary>
        private TextView TextRtkInfoView { get; set; }

        /// <summary>衛星の状態表示欄</summary>
        private ImageView ImageSVsView { get; set; }

        /// <summary>捕捉衛星数表示欄</summary>
        private TextView TextSVsView { get; set; }

        /// <summary>PDOP表示欄</summary>
        private TextView TextPDOPView { get; set; }

        /// <summary>水平方向の算定精度表示欄</summary>
        private TextView TextPrecisionHorizontalView { get; set; }

        /// <summary>高さ方向の算定精度表示欄</summary>
        private TextView TextPrecisionVerticalView { get; set; }

        /// <summary>観測画面表示後の初期化処理が完了したか</summary>
        private bool IsInit { get; set; }

        /// <summary>レジューム時処理</summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();

                // Every resume restarts the flow: start button visible but disabled, centre button
                // hidden, and IsInit cleared so that the next position update enables start again.
                VisibleButtonOK = true;
                EnabledButtonOK = false;
                VisibleButtonCenter = false;
                IsInit = false;

                // 開始処理
                DoWorkStart();

                // オプションメニューの更新
                InvalidateOptionsMenu();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>画面表示時の開始処理</summary>
        private void DoWorkStart()
        {
            try
            {
                RTKBaseGNSSView input = Instance as RTKBaseGNSSView;
                if(input != null)
                {
                    // アンテナ高の表示
                    MeasureSettingGNSSPrmIO gnssPrm = new MeasureSettingGNSSPrmIO();
                    // The displayed height is the stored antenna height plus the offset for the
                    // stored antenna ID; for example a height of 1.5 and an offset of 0.07 display
                    // 1.57, formatted by AppResources.ToString.
                    gnssPrm.Read();
                    AntennaVM antennaVM = new AntennaVM(gnssPrm.AntennaID, input.GNSSControl);
                    TextAntennaHeightView.Text = AppResources.ToString(gnssPrm.AntennaHeight + antennaVM.AntennaOffset);

                    input.GNSSControl = GlobalData.GNSSControl;
                    BaseApplication application = Activity.Application as BaseApplication;
                    // In debug communication modes nothing is sent to the receiver and no position
                    // handler is subscribed.
                    if (input.DebugPrmIO.CommWay == DebugWay.Normal)
                    {
                        if (input.GNSSControl != null)
                        {
                            GNSSControl gnss = input.GNSSControl;
                            // The mask is set first and roving positioning second. A false result
                            // from either step raises an ErrorOccurred connection event through
                            // the application and returns before the handler is subscribed.
                            if (!gnss.SetSatelliteMask(GetSatelliteMask()))
                            {
                                application.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.ErrorOccurred));
                                return;
                            }
                            if (!gnss.StartPositioningRoving())
                            {
                                application.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.ErrorOccurred));
                                return;
                            }

                            // イベント登録
                            gnss.PositionChanged += gnssControl_PositionChanged;

                            input.SetData(GlobalData.SelectData.RTKBaseCoordinate);

                            // GNSSの受信を開始したのでViewPagerを再初期化させる
                            ReinitializeViewPager(input.MeasurePageList);
                        }
                        else
                        {
                            // In Normal mode with no GNSS control, the fragment is closed.
                            FinishFragment();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>衛星のマスク情報を取得</summary>
        /// <returns>マスク情報</returns>
        internal GNSSSatelliteMask GetSatelliteMask()
        {
            // Builds a fresh mask from the stored settings on every call. The minimum angle is
            // LimitVerticalMask cast to Angle, L2C is always on, and L5, GLONASS, QZSS and Galileo
            // each follow their own setting.
            GNSSSatelliteMask mask = new GNSSSatelliteMask();
            MeasureSettingGNSSPrmIO gnssPrm = new MeasureSettingGNSSPrmIO();
            gnssPrm.Read();
            mask.MinimumAngle = (Angle)gnssPrm.LimitVerticalMask;
            mask.L2C = true;
            mask.L5 = gnssPrm.SatelliteGPSL5;
            mask.Glonass = gnssPrm.SatelliteGLONASS;
            mask.Qzss = gnssPrm.SatelliteQZSS;
            mask.Galileo = gnssPrm.SatelliteGALILEO;
            return mask;
        }

        private void gnssControl_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from the update are shown here rather than thrown back into the GNSS
                // control's event raiser.
                OnPositionChanged();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>画面を閉じる時の処理</summary>
        public override void OnPause()
        {
            try
            {
                base.OnPause();

                RTKBaseGNSSView input = Instance as RTKBaseGNSSView;
                if (input != null)
                {
                    // The display is cleared in every communication mode, while stopping
                    // positioning and removing the handler happen only in Normal mode, matching
                    // what DoWorkStart set up.
                    input.ClearDisplay();
                    GNSSControl gnss = GlobalData.GNSSControl;
                    if (input.DebugPrmIO != null && gnss != null && Activity != null)
                    {
                        if (input.DebugPrmIO.CommWay == DebugWay.Normal)
                        {
                            gnss.StopPositioning();

                            // イベント解除
                            gnss.PositionChanged -= gnssControl_PositionChanged;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>OKボタンのクリック処理</summary>
        /// <param name="sender">送信元View</param>
        /// <param name="e">イベント</param>
        protected override async sealed void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                RTKBaseGNSSView input = Instance as RTKBaseGNSSView;
                if (input != null)
                {
                    // Only after confirmation: start is disabled to block a second launch, and
                    // DoSurvey is handed to the progress dialog as a ThreadStart.
                    if (await MesBox.ShowQuestionAsync("基準点設置を開始します。よろしいですか？"))
                    {
                        EnabledButtonOK = false;
                        Progress = new CustomProgressDialog(Activity);
                        Progress.Message = "基準点設置中...";
                        Progress.Show(new ThreadStart(DoSurvey));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>測量開始処理</summary>
        private async void DoSurvey()
        {
            try
            {
                // The survey settings combine the current RTK base settings, the selected base
                // coordinate and the stored total antenna height.
                GNSSSurveySettings prm = GNSSSurveySettings.GetCurrentSettingsRTKBase();
                prm.RTKBase.Coordinate = GlobalData.SelectData.RTKBaseCoordinate;
                MeasureSettingGNSSPrmIO gnssPrm = new MeasureSettingGNSSPrmIO();
                gnssPrm.Read();
                prm.RTKBase.AntennaHeight = gnssPrm.AntennaTotalHeight;
                GNSSControl gnssControl = GlobalData.GNSSControl;

                //StartSurveyBaseを呼ぶ前にINSをOFFにしておく
                if(gnssControl.GetInertialNavigationMode() == GNSSControl.InertialNavigationMode.Mode1)
                {
                    // Only Mode1 is switched to Idle before StartSurveyBase; any other inertial
                    // mode is left as it is.
                    await gnssControl.SetInertialNavigationMode(GNSSControl.InertialNavigationMode.Idle);
                }

                // GNSS基準局設置開始
                bool ret = await gnssControl.StartSurveyBase(prm);
                // The progress dialog is closed whatever the outcome, before any message box is
                // shown.
                if (Progress != null && Progress.IsShowing)
                {
                    Progress.Dismiss();
                    Progress = null;
                }
                if (ret)
                {
                    // On success, positioning stops and the handler is removed here, because the
                    // screen is about to be left.
                    gnssControl.StopPositioning();
                    gnssControl.PositionChanged -= gnssControl_PositionChanged;
                    DataCenter data = GlobalData.DataCenter;
                    // The log entry is written through the data center's log writer for the
                    // current station.
                    LogRecord logRecord = new LogRecord(data.LogWriter, data.CurrentStation);
                    if(logRecord != null)
                    {
                        logRecord.LogGnssBaseSetting(prm, gnssPrm);
                    }
                    RTKBaseGNSSView input = Instance as RTKBaseGNSSView;
                    if (input != null)
                    {
                        // The setup is stored with the data center's connection and job info, the
                        // selected base coordinate and the GNSS settings read above.
                        input.AddtoDB(data.DBConnection, data.JobInfo, GlobalData.SelectData.RTKBaseCoordinate, gnssPrm);
                    }

                    await MesBox.ShowOKAsync("基準局設置が完了しました。受信機を切断してメインメニューに戻ります。");
                    var application = Activity.Application as BaseApplication;
                    // The receiver is disconnected before FinishModule ends the module.
                    application.CommDisconnect(GNSSControl.DisconnectMode.Normal);
                    FinishModule();
                }
                else
                {
                    await MesBox.ShowErrorAsync($"基準局設置エラーが発生しました。{System.Environment.NewLine}基準局座標等、設定を確認して下さい。");
                    if (Activity != null)
                    {
                        // Start is re-enabled through RunOnUiThread so the setup can be retried
                        // after the settings are changed.
                        Activity.RunOnUiThread(new Action(() =>
                            {
                                EnabledButtonOK = true;
                            }
                        ));
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                // On an exception, the dialog is closed first, then the error is shown and start
                // is re-enabled on the UI thread, as in the failure branch.
                if (Progress != null && Progress.IsShowing)
                {
                    Progress.Dismiss();
                    Progress = null;
                }
                MesBox.ShowUnexpected(ex);
                if (Activity != null)
                {
                    Activity.RunOnUiThread(new Action(() =>
                        {
                            EnabledButtonOK = true;
                        }
                    ));
                }
            }
        }

        /// <summary>観測設定クリック処理</summary>
        /// <param name="parcelableData">表示するData</param>
        protected override void OnMeasureSettingClick(ParcelableData parcelableData)
        {
            try
            {
                // Int is set to 100 on the passed data before the GNSS settings tab screen is
                // opened with it.
                parcelableData.Int = 100;
                StartFragmentEx(typeof(MeasureSettingGNSSTabFragment), parcelableData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>観測項目を押した時の処理</summary>
        protected override void OnStartMeasureSetItem()
        {
            // 何もしない
        }

        /// <summary>GNSSの位置情報更新時の処理</summary>
        protected virtual void OnPositionChanged()
        {
            try
            {
                // Refreshes the satellite count and start state, then rebuilds the pager from the
                // view's current page list; derived classes can override this hook.
                RTKBaseGNSSView input = Instance as RTKBaseGNSSView;
                if (input != null)
                {
                    UpdateRtkStatus(input);

                    // ページャーの再生成
                    ReinitializeViewPager(input.MeasurePageList);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>衛星数情報受信時の処理</summary>
        /// <param name="satelliteInfo">衛星数情報</param>
        protected void OnSatellitesUpdate(SatelliteInfo satelliteInfo)
        {
            try
            {
                // Only rebuilds the pager; unlike OnPositionChanged, it leaves the satellite count
                // and the start button alone.
                RTKBaseGNSSView input = Instance as RTKBaseGNSSView;
                if (input != null)
                {
                    // ページャーの再生成
                    ReinitializeViewPager(input.MeasurePageList);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
