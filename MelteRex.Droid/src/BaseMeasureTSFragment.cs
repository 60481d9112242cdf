/*
 * Binds a BaseMeasureTSView to the MeasureTsLayout screen and passes events between its controls,
 * that view and the shared GlobalData.TSControl connection. OnResume attaches five TSControl event
 * handlers, resets measurement state under NORMAL communication and sets the tracking and
 * angle-update modes. OnPause detaches those handlers, turns angle updates off and stops distance
 * measurement. Distance events switch the controls between the idle and measuring states on the UI
 * thread, and a MeasuredParam event copies the measured data into GlobalData.SelectData.TSRawData.
 * The measure button under debug communication, and the OK button when CheckAngleDataWhenDebug
 * fails, open ManualMeasureFragment, whose result comes back through OnActivityResult under
 * ManualMeasureID.
 */
using Android.Graphics.Drawables;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Threading.Tasks;
using static ObveDex.Mobile.App.BaseMeasureTSView;

namespace MelteRex.Droid
{
    /// <summary>
    /// TS測量 画面基本フラグメント
    /// </summary>
    public abstract class BaseMeasureTSFragment : BaseMeasureFragment
    {
        /// <summary>
        /// 「決定」ボタン 確定押下チェック(Debug向け)
        /// </summary>
        /// <returns>通信状態</returns>
        protected override async Task<bool> OnCheckConnect()
        {
            // Returns false when Instance is not a BaseMeasureTSView. Under any debug way other
            // than NORMAL it returns true without asking the instrument, and only under NORMAL
            // does it await GlobalData.CheckConnectedTS.
            var instanceTS = Instance as BaseMeasureTSView;
            return instanceTS != null && (instanceTS.DebugPrmIO.CommWay != DebugWay.NORMAL ||
                                          await GlobalData.CheckConnectedTS());
        }

        /// <summary>
        /// 画面コントロール初期化
        /// </summary>
        /// <param name="inflater">View生成</param>
        /// <param name="container">Viewコンテナ</param>
        /// <param name="input">Viewデータ</param>
        /// <returns>View</returns>
        protected override Android.Views.View InitializeControls(LayoutInflater inflater, ViewGroup container, BaseView input)
        {
            // The cast throws InvalidCastException for any other BaseView type. A null input
            // passes through the cast and yields the inflated layout with nothing bound.
            return InitializeControlsMain(inflater, container, (BaseMeasureTSView)input);
        }

        /// <summary>
        /// 画面コントロール初期化
        /// </summary>
        /// <param name="inflater">View生成</param>
        /// <param name="container">Viewコンテナ</param>
        /// <param name="input">Viewデータ</param>
        /// <returns>View</returns>
        private Android.Views.View InitializeControlsMain(LayoutInflater inflater, ViewGroup container, BaseMeasureTSView input)
        {
            Android.Views.View view = null;

            // Any exception during inflation or binding is shown through MesBox, and the method
            // still returns view. That view is null if Inflate failed, or only partly bound if a
            // later step failed.
            try
            {
                view = inflater.Inflate(Resource.Layout.MeasureTsLayout, container, false);

                if (input != null)
                {
                    // 画面タイトルを設定します
                    SetTitle(input.ViewTitle);

                    // タイトルメッセージ
                    TextView textTitle = view.FindViewById<TextView>(Resource.Id.textTitleMessage);
                    // Each control is looked up and null-checked on its own, so a layout that
                    // lacks one of these IDs skips that control instead of failing.
                    if (textTitle != null)
                    {
                        if (input.TitleMessage.Visible)
                        {
                            textTitle.Visibility = ViewStates.Visible;
                            textTitle.Text = input.TitleMessage.TextMain;
                        }
                        else
                        {
                            // Gone removes the hidden title from the layout, so it takes up no
                            // space.
                            textTitle.Visibility = ViewStates.Gone;
                        }

                        // The reference is stored even when the title is hidden, so
                        // TitleMessageView is set whenever the layout has the control.
                        TitleMessageView = textTitle;
                    }

                    // 点名
                    TextView textPointName = view.FindViewById<TextView>(Resource.Id.textPointName);
                    // The label shows PointName.TextMain and the edit box below shows
                    // PointName.TextData, and both follow the same PointName.Visible flag.
                    if (textPointName != null)
                    {
                        if (input.PointName.Visible)
                        {
                            textPointName.Visibility = ViewStates.Visible;
                            textPointName.Text = input.PointName.TextMain;
                        }
                        else
                        {
                            textPointName.Visibility = ViewStates.Gone;
                        }
                    }

                    // 点名(編集)
                    EditText editPointName = view.FindViewById<EditText>(Resource.Id.editPointName);
                    if (editPointName != null)
                    {
                        if (input.PointName.Visible)
                        {
                            editPointName.Visibility = ViewStates.Visible;
                            editPointName.Text = input.PointName.TextData;
                            // The click handler is attached only when the field is visible. Each
                            // call wires the new view that this call inflated.
                            editPointName.Click += PointName_Click;
                        }
                        else
                        {
                            editPointName.Visibility = ViewStates.Gone;
                        }

                        // Stored regardless of visibility, in the same way as TitleMessageView.
                        PointNameView = editPointName;
                    }

                    // 決定ボタン
                    var buttonY = view.FindViewById<Button>(Resource.Id.buttonY);
                    if (buttonY != null)
                    {
                        buttonY.Click += OnButtonOKClick;
                        buttonY.Text = input.ButtonOK.TextMain;
                        // Invisible, unlike Gone, keeps the button's space in the layout when
                        // ButtonOK is hidden.
                        buttonY.Visibility = input.ButtonOK.Visible ? ViewStates.Visible : ViewStates.Invisible;
                        // The button is enabled if either flag is set; for example,
                        // InitialButtonOKEnabled false with MeasureOK true still enables it.
                        // OnResume, reset and measurement events change this state later.
                        buttonY.Enabled = input.InitialButtonOKEnabled || input.MeasureOK;
                    }

                    // 測量ボタン
                    var buttonX = view.FindViewById<Button>(Resource.Id.buttonX);
                    if (buttonX != null)
                    {
                        buttonX.Click += OnButtonMsrClick;
                        buttonX.Text = input.ButtonMSR.TextMain;
                        buttonX.Visibility = input.ButtonMSR.Visible ? ViewStates.Visible : ViewStates.Invisible;
                        buttonX.Enabled = input.ButtonMSR.Enabled;
                        // The idle icon is chosen by target type, and SetCompoundDrawables puts it
                        // in the top slot, above the button text.
                        var drawable = GetMsrButtonDrawable(GlobalData.TargetSetData.TargetType, false);
                        buttonX.SetCompoundDrawables(null, drawable, null, null);
                    }

                    // アイコンH.T.
                    var imageIconHT = view.FindViewById<ImageView>(Resource.Id.imageIconHT);
                    if (imageIconHT != null)
                    {
                        imageIconHT.SetImageDrawable(input.HeightTarget.Image);
                    }

                    // アイコンPrism
                    var imageIconPrism = view.FindViewById<ImageView>(Resource.Id.imageIconPrism);
                    if (imageIconPrism != null)
                    {
                        imageIconPrism.SetImageDrawable(input.PrismConst.Image);
                    }

                    // H.T.
                    var editHT = view.FindViewById<TextView>(Resource.Id.editHT);
                    if (editHT != null)
                    {
                        // The value comes from GlobalData.TargetSetData and not from input, while
                        // the icons above come from input's HeightTarget and PrismConst.
                        editHT.Text = AppResources.ToString(GlobalData.TargetSetData.HeightTarget);
                    }

                    // Prism
                    var editPrism = view.FindViewById<TextView>(Resource.Id.editPrism);
                    if (editPrism != null)
                    {
                        editPrism.Text = AppResources.ToString_PrismConst(GlobalData.TargetSetData.PrismConst, 1.0, true);
                    }

                    // 測定設定
                    var layoutMeasureSetting = view.FindViewById<GridLayout>(Resource.Id.layoutMeasureSetting);
                    if (layoutMeasureSetting != null)
                    {
                        layoutMeasureSetting.Click += MeasureSetting_Click;
                    }

                    // View-Pager
                    var viewPager = view.FindViewById<ViewPager>(Resource.Id.viewPager);
                    // The pager gets an adapter only when the view has at least one page. If the
                    // list is null or empty, ViewPager is not assigned here.
                    if (viewPager != null && input.MeasurePageList != null && input.MeasurePageList.Count > 0)
                    {
                        var measurePageList = ConvertListType<BaseMeasurePage>(input.MeasurePageList);
                        viewPager.Adapter = new MeasurePagerAdapter(Activity, measurePageList);
                        ViewPager = viewPager;

                        // 測定値
                        int index = input.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.MEASURE);
                        // GetPageIndexFromPageType returns -1 when there is no MEASURE page, and
                        // the pager then stays on its first page. Otherwise it jumps straight to
                        // that page with smooth scrolling off.
                        if (index != -1)
                        {
                            ViewPager.SetCurrentItem(index, false);
                        }
                    }

                    // オプションメニューを設定します
                    OptionMenuDatas = GetOptionMenuDatas(input.OptionMenuDatas);
                    // InvalidateOptionsMenu makes Android rebuild the menu from the new
                    // OptionMenuDatas. The null-conditional skips this when the fragment has no
                    // Activity.
                    Activity?.InvalidateOptionsMenu();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }

            return view;
        }

        /// <summary>
        /// 開始時
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // Both flags are turned on at every start, after base.OnStart has run.
                VisibleButtonOK = true;
                VisibleButtonCenter = true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// Everything attached here is detached again in OnPause, so the handlers stay on TSControl
        /// only between resume and pause. This pairing matters because attaching the same handler
        /// twice would make it run twice per event.
        /// </summary>
        public override  void OnResume()
        {
            try
            {
                base.OnResume();

                // 画面インスタンスを生成している場合
                var instance = Instance as BaseMeasureTSView;
                if (instance != null)
                {
                    // 点名を読み込みます（「表示調整」画面で修正されている可能性があるので）
                    instance.PointName.ReadStack();

                    if (GlobalData.TSControl != null)
                    {
                        // Edmデータ受信イベント
                        GlobalData.TSControl.MsrDistChanged += OnEdmDataReceived;

                        // 角度更新のイベントにハンドラを追加
                        GlobalData.TSControl.AngleChanged += OnAngleChanged;

                        // 測量中のチルト計表示エラーイベントにハンドラを追加
                        GlobalData.TSControl.TiltOverRange += OnTiltOverRange;

                        // 図根リダクション
                        GlobalData.TSControl.RemoteCommandReceived += OnRemoteCommandReceived;

                        // エラーイベント
                        GlobalData.TSControl.InvalidOperation += OnInvalidOperation;

                        // The view adopts the global connection only if it holds none, so a
                        // TSControl it already has is kept.
                        if (instance.TSControl == null)
                        {
                            instance.TSControl = GlobalData.TSControl;
                        }
                    }

                    // 計測モードの場合
                    if (TSControl.IsDataRecorderMode)
                    {
                        // TS観測モードを「自動観測」に変更
                        instance.TrackingMode = TrackingType.AUTOMATIC;
                    }
                    // 計測モードではない場合
                    else
                    {
                        // TS観測モードを「トラッキング」に変更
                        instance.TrackingMode = TrackingType.TRACKING;
                    }

                    // 通常通信の場合
                    if (instance.DebugPrmIO.CommWay == DebugWay.NORMAL)
                    {
                        // Only under NORMAL communication are the old measurement cleared and the
                        // OK button returned to its initial state, on both the widget and the view
                        // model, before PreMeasureSetup runs. Under debug ways the earlier data
                        // stays.
                        instance.ClearMsrData(true);
                        SetViewEnabled(Resource.Id.buttonY, instance.InitialButtonOKEnabled);
                        instance.ButtonOK.Enabled = instance.InitialButtonOKEnabled;

                        // 測定開始処理(基準面補正/マニュアル測量向け)
                        instance.PreMeasureSetup();
                    }

                    // Turns angle updates back on after OnPause turned them off. In data recorder
                    // mode the view's AngleUpdateEnabled decides; otherwise updates are always on.
                    // After this the menu is rebuilt and the view refreshes its angles once.
                    if(GlobalData.TSControl != null)
                    {
                        if (TSControl.IsDataRecorderMode)
                        {
                            // 計測モードの場合はデフォルトが false になる為、計測画面なら true にする
                            GlobalData.TSControl.AngleUpdateEnabled = instance.AngleUpdateEnabled;
                        }
                        else
                        {
                            GlobalData.TSControl.AngleUpdateEnabled = true;
                        }
                    }

                    // オプションメニュー作り直し
                    InvalidateOptionsMenu();

                    // 角度更新
                    instance.OnAngleChanged();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// 一時停止時
        /// </summary>
        public override void OnPause()
        {
            try
            {
                base.OnPause();

                // 画面インスタンスを生成している場合は解放します
                var instance = Instance as BaseMeasureTSView;
                // Handlers are removed only when both a view and a connection exist. Angle updates
                // stop first. MsrDistChanged is removed last, after PreMeasureEnd and the distance
                // stop, so OnEdmDataReceived stays attached while the stop runs.
                if (instance != null && GlobalData.TSControl != null)
                {
                    // 角度更新を停止
                    GlobalData.TSControl.AngleUpdateEnabled = false;

                    // 角度更新のイベントからハンドラを削除
                    GlobalData.TSControl.AngleChanged -= OnAngleChanged;

                    // 測量中のチルト計表示エラーイベントからハンドラを削除
                    GlobalData.TSControl.TiltOverRange -= OnTiltOverRange;

                    // 図根リダクション
                    GlobalData.TSControl.RemoteCommandReceived -= OnRemoteCommandReceived;

                    // エラーイベント
                    GlobalData.TSControl.InvalidOperation -= OnInvalidOperation;

                    // 測量終了処理(基準面補正/マニュアル測量向け)
                    instance.PreMeasureEnd();

                    // 測定停止
                    TSControl.MeasureStopDist();

                    // Edmデータ受信イベント
                    GlobalData.TSControl.MsrDistChanged -= OnEdmDataReceived;
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// 画面結果受信
        /// </summary>
        /// <param name="data">受信データ</param>
        public override void OnActivityResult(ResultData data)
        {
            try
            {
                base.OnActivityResult(data);

                // 画面インスタンスを生成している場合
                var instanceTS = Instance as BaseMeasureTSView;
                if (instanceTS != null)
                {
                    // 送信元を分析する為、リクエストデータを取得します
                    ParcelableData requestData = GetResultExtraEx(data);

                    // マニュアル測量からの場合
                    if (requestData != null && requestData.ID == ManualMeasureID)
                    {
                        // 測量終了時の処理
                        OnManualMeasureCompleted(GlobalData.SelectData.TSRawData);

                        // After manual measurement, OK is enabled if a valid measurement exists or
                        // if the screen allows OK from the start. The same value goes to the view
                        // model and to EnabledButtonOK, and with both flags false OK stays
                        // disabled.
                        instanceTS.ButtonOK.Enabled = instanceTS.MeasureOK || instanceTS.InitialButtonOKEnabled;
                        EnabledButtonOK = instanceTS.MeasureOK || instanceTS.InitialButtonOKEnabled;
                    }
                    // 測定設定からの場合
                    else if (requestData != null && requestData.ID == MeasureSettingID)
                    {
                        // 測量設定変更時の処理
                        instanceTS.OnMsrSettingsChanged(GlobalData.TargetSetData);
                    }

                    // The pager is rebuilt after any returned result, not only after the two IDs
                    // handled above.
                    ReinitializeViewPager(instanceTS.MeasurePageList);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// オプションメニュー押下時
        /// </summary>
        /// <param name="sender">送信元情報</param>
        /// <param name="e">送信データ</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                // MEASURE_ITEM_SET is only a starting value. GetMenuItem fills menuItem through
                // ref, and the switch runs only when it returns true.
                OptionMenuItem menuItem = OptionMenuItem.MEASURE_ITEM_SET;
                if (SelectItemData.GetMenuItem<OptionMenuItem>(sender, ref menuItem))
                {
                    switch (menuItem)
                    {
                        // 測量項目設定(テンプレート設定)
                        case OptionMenuItem.MEASURE_ITEM_SET:
                            // Each MeasureItemSetFragmentTab class passes
                            // GlobalData.IsMeasureEditable to BaseMeasureItemSetView, so this path
                            // opens the tabs editable. OnStartMeasureSetItem sets the flag false
                            // instead.
                            GlobalData.IsMeasureEditable = true;
                            StartFragment(typeof(MeasureItemSetTabFragment));
                            break;

                        // リセット
                        case OptionMenuItem.RESET:
                            var instanceReset = Instance as BaseMeasureTSView;
                            if (instanceReset != null)
                            {
                                // 測定開始処理(基準面補正/マニュアル測量向け)
                                instanceReset.PreMeasureSetup();

                                // リセット時は OK ボタンを無効にします
                                if (!instanceReset.MeasureOK)
                                {
                                    // OK takes InitialButtonOKEnabled, so it is disabled only when
                                    // that flag is false. When MeasureOK is true the current OK
                                    // state is kept.
                                    SetViewEnabled(Resource.Id.buttonY, instanceReset.InitialButtonOKEnabled);
                                    instanceReset.ButtonOK.Enabled = instanceReset.InitialButtonOKEnabled;
                                }
                            }
                            break;

                        // 角度更新
                        case OptionMenuItem.RESET_ANGLE_2:
                            var instance = Instance as BaseMeasureTSView;
                            if (instance != null)
                            {
                                // 角度更新
                                instance.AngleUpdate();
                                InvalidateOptionsMenu();
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 「決定」ボタン 確定押下時
        /// </summary>
        /// <param name="sender">送信元情報</param>
        /// <param name="e">送信データ</param>
        protected sealed override async void OnButtonOKClick(object sender, EventArgs e)
        {
            // The method is sealed, so subclasses react through OnButtonOKClicked, which runs
            // after the view's own handler. Because this is async void, exceptions raised after
            // the await are caught here, since no caller could observe them.
            try
            {
                // 接続確認
                if (!await OnCheckConnect())
                {
                    // Without a connection the click does nothing further.
                    return;
                }

                var instance = Instance as BaseMeasureTSView;
                if (instance != null)
                {
                    // 角度データが無い場合はマニュアル測量画面へ遷移します
                    if (!instance.CheckAngleDataWhenDebug())
                    {
                        // A missing angle reading diverts the user to manual measurement. The
                        // ManualMeasureID tag lets OnActivityResult route the result to
                        // OnManualMeasureCompleted.
                        ParcelableData pData = new ParcelableData();
                        pData.ID = ManualMeasureID;
                        StartFragment(typeof(ManualMeasureFragment), pData);
                        return;
                    }

                    instance.OnButtonOKClick(sender, e);
                    OnButtonOKClicked(sender, e);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 「測量」ボタン 確定押下時
        /// </summary>
        /// <param name="sender">送信元情報</param>
        /// <param name="e">送信データ</param>
        protected override async void OnButtonMsrClick(object sender, EventArgs e)
        {
            try
            {
                var instance = Instance as BaseMeasureTSView;
                if (instance != null)
                {
                    // 通信状態により処理を分岐
                    if (instance.DebugPrmIO.CommWay == DebugWay.NORMAL)
                    {
                        // 通信状態確認
                        if (!await GlobalData.CheckConnectedTS())
                        {
                            // With no connection the button is left as it was and nothing starts.
                            return;
                        }

                        // 測量中は更に測量ボタンが押下できないように Disable にする
                        EnabledButtonMsr = false;

                        // 押下時処理
                        if (!instance.OnButtonMsrClick(sender, e))
                        {
                            // A false result means measuring did not start, so the button is
                            // enabled again. On true it stays disabled until OnEdmDataReceived
                            // re-enables buttonX after a start or MeasuredAngle event.
                            EnabledButtonMsr = true;
                        }
                    }
                    else
                    {
                        // 測量終了処理
                        instance.PreMeasureEnd();

                        // 測量値
                        GlobalData.SelectData.TSRawData.Copy(instance.CalcRawDataForDebug());

                        // 目標物の高さ
                        GlobalData.SelectData.TSRawData.SetTargetHeight(instance.HeightTarget.Item);

                        // プリズム定数
                        GlobalData.SelectData.TSRawData.SetPrismConst(instance.PrismConst.Item);

                        // 点名
                        GlobalData.SelectData.TSRawData.PointName = instance.PointName.Item;

                        // Under debug ways no instrument is used. TSRawData is built from
                        // CalcRawDataForDebug, and then target height, prism constant and point
                        // name are set over the copied data from the view's current items. The
                        // manual measurement screen then opens, tagged with ManualMeasureID.
                        ParcelableData pData = new ParcelableData();
                        pData.ID = ManualMeasureID;
                        StartFragment(typeof(ManualMeasureFragment), pData);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Measure Setting 押下時
        /// </summary>
        /// <param name="parcelableData">オブジェクト</param>
        protected override void OnMeasureSettingClick(ParcelableData parcelableData)
        {
            try
            {
                // The caller's parcelableData goes with the new screen. OnActivityResult treats a
                // result with MeasureSettingID as a settings change and passes
                // GlobalData.TargetSetData to OnMsrSettingsChanged.
                StartFragment(typeof(MeasureSettingFragment), parcelableData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 測量項目設定於画面割り当て方向
        /// </summary>
        protected override void OnStartMeasureSetItem()
        {
            try
            {
                // Clears the flag before opening, so the tabs are built with editing off; the
                // options-menu path sets it true.
                GlobalData.IsMeasureEditable = false;
                StartFragmentEx(typeof(MeasureItemSetTabFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 手動測量終了時の処理
        /// </summary>
        /// <param name="tsRawData">TS生データ</param>
        protected virtual void OnManualMeasureCompleted(TSRawData tsRawData)
        {
            try
            {
                var instance = Instance as BaseMeasureTSView;
                if (instance != null)
                {
                    // This is a virtual hook reached from OnActivityResult after manual
                    // measurement, and the base version passes the raw data on to the view.
                    instance.OnManualMeasureCompleted(tsRawData);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 受距データ受信時の処理
        /// </summary>
        /// <param name="sender">送信元情報</param>
        /// <param name="e">送信データ</param>
        protected virtual void OnEdmDataReceived(object sender, MsrDistEventArgs e)
        {
            try
            {
                var instance = Instance as BaseMeasureTSView;
                // Events that arrive when there is no view or no Activity are ignored. UI changes
                // are posted with RunOnUiThread, so the handler works whichever thread raises the
                // event.
                if (instance != null && Activity != null)
                {
                    // 状態が変化した場合
                    switch (e.EventType)
                    {
                        // 測量中
                        case MsrDistEventType.Started:
                        // On a start event the controls are disabled and the pager blinks. After a
                        // 50 ms sleep on a worker thread, buttonX alone is re-enabled;
                        // OnMsrControlsStateChange(false) has already relabelled it to Abort. The
                        // two posts run in order, so the disable always comes before the
                        // re-enable, and the sleep never blocks the UI thread.
                        case MsrDistEventType.StartInitialLevelCompensation:

                            // UIスレッドで処理を行います
                            Activity?.RunOnUiThread(() =>
                            {
                                // 全てのコントロールを非活性にします
                                OnMsrControlsStateChange(false);
                            });

                            // 測定ボタンを点滅表示する
                            (ViewPager.Adapter as MeasurePagerAdapter).StartBlink();

                            // UIスレッドで処理を行います
                            Activity?.RunOnUiThread(async () =>
                            {
                                // 画面描写が安定しない治具への対応
                                await Task.Run(() => { System.Threading.Thread.Sleep(50); });

                                // 測量ボタンだけ活性にして「測量 測量を中止」を表示させます
                                SetViewEnabled(Resource.Id.buttonX, true);
                            });

                            break;

                        // REMOTE測量開始
                        case MsrDistEventType.StartedForRemote:
                            // A remote start changes the controls only in data recorder mode.
                            // Otherwise the screen is left alone, though the menu is still rebuilt
                            // below.
                            if (TSControl.IsDataRecorderMode)
                            {
                                // UIスレッドで処理を行います
                                Activity?.RunOnUiThread(() =>
                                {
                                    // 全てのコントロールを非活性にします
                                    OnMsrControlsStateChange(false);
                                });

                                // 測定ボタンを点滅表示する
                                (ViewPager.Adapter as MeasurePagerAdapter).StartBlink();

                                // UIスレッドで処理を行います
                                Activity?.RunOnUiThread(async () =>
                                {
                                    // 画面描写が安定しない治具への対応
                                    await Task.Run(() => { System.Threading.Thread.Sleep(50); });

                                    // 測量ボタンだけ活性にして「測量 測量を中止」を表示させます
                                    SetViewEnabled(Resource.Id.buttonX, true);
                                });
                            }
                            break;

                        // 測量終了(距離の有無問わず、EDM停止)
                        case MsrDistEventType.MeasuredAngle:

                            // UIスレッドで処理を行います
                            Activity?.RunOnUiThread(() =>
                            {
                                // 全てのコントロールを活性にします
                                OnMsrControlsStateChange(true);
                            });

                            // 測定ボタンを点滅を停止する
                            (ViewPager.Adapter as MeasurePagerAdapter).StopBlink();

                            // UIスレッドで処理を行います
                            Activity?.RunOnUiThread(async () =>
                            {
                                // 画面描写が安定しない治具への対応
                                await Task.Run(() => { System.Threading.Thread.Sleep(50); });

                                // 測量ボタンを活性にします
                                SetViewEnabled(Resource.Id.buttonX, true);
                            });
                            // On MeasuredAngle all controls, buttonX included, are enabled again
                            // and blinking stops. OK returns only if MeasureOK or
                            // InitialButtonOKEnabled is set.
                            break;
                    }

                    // The view's handler runs for every event type, including those the switch
                    // ignores.
                    instance.OnEdmDataReceived(sender, e);

                    // 測量完了時は「決定」ボタンを有効にします
                    if (e.EventType == MsrDistEventType.MeasuredParam)
                    {
                        // The copy happens on every MeasuredParam event, even when the OK button
                        // is left alone below.
                        GlobalData.SelectData.TSRawData.Copy(instance.TSRawDataMeasured);

                        // 複数回平均モードの場合、又は、プリ測量中はここで決定ボタンを有効にしない
                        if (GlobalData.TSControl != null && GlobalData.TSControl.AverageCount == 0 && !instance.IsPreMeasureing)
                        {
                            // UIスレッドで処理を行います
                            Activity?.RunOnUiThread(() =>
                            {
                                SetViewEnabled(Resource.Id.buttonY, instance.MeasureOK);
                            });

                            // The model flag is set on this thread while the widget is updated on
                            // the UI thread. Both take MeasureOK, so this step can also turn OK
                            // off.
                            instance.ButtonOK.Enabled = instance.MeasureOK;
                        }
                    }
                    // The pager is rebuilt after every distance event, whatever its type.
                    ReinitializeViewPager(instance.MeasurePageList);

                    // オプションメニュー作り直し
                    if (e.EventType == MsrDistEventType.Started ||
                        e.EventType == MsrDistEventType.StartInitialLevelCompensation ||
                        e.EventType == MsrDistEventType.StartedForRemote ||
                        e.EventType == MsrDistEventType.MeasuredAngle)
                    {
                        // Only the four state-change event types rebuild the menu; MeasuredParam
                        // and other events do not.
                        InvalidateOptionsMenu();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// RemoteCommand受信時の処理
        /// </summary>
        /// <param name="sender">送信元情報</param>
        /// <param name="e">送信データ</param>
        protected virtual void OnRemoteCommandReceived(object sender, EventArgs e)
        {
            try
            {
                // Instrument settings are read anew on each command, so the current
                // IsUseRemoteCatcher value applies.
                var instancePrm = new InstrumentPrmIO();
                instancePrm.Read();

                // The cast makes a non-string sender throw, which is then reported through MesBox.
                // Only a sender equal to "*RCA", with the remote catcher on, starts a measurement.
                if (instancePrm.IsUseRemoteCatcher && (string)sender == "*RCA")
                {
                    Activity.RunOnUiThread(() =>
                    {
                        // This takes the same path as a tap on the measure button, run on the UI
                        // thread. Activity is not null-checked here, so a null Activity throws
                        // into the catch.
                        OnButtonMsrClick(sender, e);
                    });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 角度値更新時の処理
        /// </summary>
        /// <param name="sender">送信元情報</param>
        /// <param name="e">送信データ</param>
        protected virtual void OnAngleChanged(object sender, EventArgs e)
        {
            try
            {
                var instance = Instance as BaseMeasureTSView;
                if (instance != null)
                {
                    // The view updates its angles first, and the pager is then rebuilt from its
                    // updated page list.
                    instance.OnAngleChanged();
                    ReinitializeViewPager(instance.MeasurePageList);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 測量中のチルト計表示エラーの処理
        /// </summary>
        /// <param name="sender">送信元情報</param>
        /// <param name="e">送信データ</param>
        protected virtual void OnTiltOverRange(object sender, EventArgs e)
        {
            // Tilt errors are acted on only while ConnectionState is TS_CONNECT: a sound plays and
            // UtilityBubbleActivity starts. Otherwise the event is ignored.
            try
            {
                // 通信中の場合
                if (GlobalData.TSControl != null && GlobalData.TSControl.ConnectionState == TSControl.TConnectionState.TS_CONNECT)
                {
                    // エラーを通知します
                    Sound.Play(Sound.CommonSound.TiltError);

                    // 傾斜表示画面に遷移させます
                    ActivityParents.StartActivityModule(typeof(UtilityBubbleActivity));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 測量終了（測量中断を失敗を含む）時・測量開始時に呼び出す処理
        /// </summary>
        /// <param name="enabled">活性する場合はtrue、非活性にする場合は、false</param>
        private void OnMsrControlsStateChange(bool enabled)
        {
            // Called with false when a run starts and with true when it ends. Exceptions here are
            // dropped without any message.
            try
            {
                var instance = Instance as BaseMeasureTSView;
                if (instance != null)
                {
                    // 決定ボタンは MeasureOK 又は InitialButtonOKEnabled で判別します
                    bool okEnabled = (instance.MeasureOK || instance.InitialButtonOKEnabled) && enabled;

                    // 決定ボタン
                    SetViewEnabled(Resource.Id.buttonY, okEnabled);
                    // With enabled false, OK is always off. With enabled true and only
                    // InitialButtonOKEnabled set, OK is on.
                    instance.ButtonOK.Enabled = okEnabled;

                    // 測定設定
                    SetViewEnabled(Resource.Id.layoutMeasureSetting, enabled);

                    // HT
                    SetViewEnabled(Resource.Id.editHT, enabled);

                    // Prism
                    SetViewEnabled(Resource.Id.editPrism, enabled);

                    // H.T.アイコン
                    SetViewEnabled(Resource.Id.imageIconHT, enabled);

                    // Prismアイコン
                    SetViewEnabled(Resource.Id.imageIconPrism, enabled);

                    // 点名
                    SetViewEnabled(Resource.Id.editPointName, enabled);

                    // 測量ボタン
                    if (View != null)
                    {
                        // Without a root View the other controls are still set through
                        // SetViewEnabled, but the button's label and icon stay unchanged.
                        var buttonX = View.FindViewById<Button>(Resource.Id.buttonX);
                        if (buttonX != null)
                        {
                            // When idle the button shows the Measure caption with the target icon;
                            // while measuring it shows Abort with the stop icon, matching the
                            // button that stays active during a run.
                            buttonX.Text = enabled ? 
                                            AppResources.CommonCaption_Measure : AppResources.CommonCaption_Abort;
                            var drawable = GetMsrButtonDrawable(GlobalData.TargetSetData.TargetType, ! enabled);
                            buttonX.SetCompoundDrawables(null, drawable, null, null);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// ボタンアイコン取得
        /// </summary>
        /// <param name="targetType">ターゲットタイプ</param>
        /// <param name="isMesuring">測量中フラグ　※true:ストップアイコン、false:ターゲットタイプごとのアイコン</param>
        private Drawable GetMsrButtonDrawable(TargetSetData.TargetTypeDefinition targetType, bool isMesuring)
        {
            Drawable drawable = null;
            if (isMesuring)
            {
                drawable = AppResources.GetImage(Resource.Drawable.ic_menu_stop);
            }
            else
            {
                // WIDE_PRISM and ONE_PRISM get the prism tracking icon, and every other target
                // type falls through to the reflectorless icon.
                switch (GlobalData.TargetSetData.TargetType)
                {
                    case ObveDex.Mobile.App.TargetSetData.TargetTypeDefinition.WIDE_PRISM:
                    case ObveDex.Mobile.App.TargetSetData.TargetTypeDefinition.ONE_PRISM:
                        drawable = AppResources.GetImage(Resource.Drawable.ic_msr_traking_prism_white);
                        break;

                    default:
                        drawable = AppResources.GetImage(Resource.Drawable.ic_msr_traking_reflectorless_white);
                        break;
                }
            }
            if (drawable != null)
            {
                // SetCompoundDrawables draws a drawable using the bounds already set on it, so
                // each icon is given a 26 dp square here. The null check covers GetImage returning
                // no image.
                int size = Util.DPtoPIXEL(26);
                drawable.SetBounds(0, 0, size, size);
            }
            return drawable;
        }

        /// <summary>
        /// 通信エラー発生時の処理
        /// </summary>
        /// <param name="sender">送信元情報</param>
        /// <param name="e">送信データ</param>
        private void OnInvalidOperation(object sender, EventArgs e)
        {
            try
            {
                // On a communication error the connection is closed and both the global and MesBox
                // references are cleared on the UI thread. After that, code that checks
                // GlobalData.TSControl for null, such as OnPause and OnTiltOverRange, skips its
                // instrument calls.
                Activity?.RunOnUiThread(() =>
                {
                    // UI Thread
                    GlobalData.TSControl?.Disconnect();
                    GlobalData.TSControl = null;
                    MesBox.TSControl = null;
                });
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
