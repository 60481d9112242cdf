/*
 * An Android LinearLayout that inflates a row of six status icons and keeps them in step with
 * either a TSControl instrument controller or a GNSSControl receiver controller. Assigning the
 * TSControl or GNSSControl property subscribes handlers to that controller's events. Each handler
 * calls an On...Changed method that picks a drawable id, using -1 for "hide", and posts the icon
 * change to the activity's UI thread. A one-second timer plays a lock or unlock sound after
 * prism-lock changes, and battery warnings share a flag on the application object so only one
 * dialog shows at a time. Becoming visible, or receiving a new TSControl, replays the current
 * connection state. Detaching unsubscribes the handlers and disposes the views, the animation and
 * the timer.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using Environment = System.Environment;

namespace MelteRex.Droid
{
    /// <summary>
    /// ステータスバーウィジェットクラス
    /// </summary>
    public class StatusBarWidget : LinearLayout
    {

        /// <summary>
        /// デリゲート
        /// </summary>
        delegate void funcDelegete(ConnectionEventArgs e);

        /// <summary>
        /// レーザポインタ表示イメージビュー
        /// </summary>
        ImageView LaserPointer;

        /// <summary>
        /// AutoLock表示イメージビュー
        /// </summary>
        ImageView SearchLock;

        /// <summary>
        /// 自動追尾光表示イメージビュー
        /// </summary>
        ImageView TrackLight;

        /// <summary>
        /// 傾斜表示イメージビュー
        /// </summary>
        ImageView Tilt;

        /// <summary>
        /// バッテリ表示イメージビュー
        /// </summary>
        ImageView Battery;

        /// <summary>
        /// 接続表示イメージビュー
        /// </summary>
        ImageView Connection;

        /// <summary>
        /// ターゲットロックタイマー
        /// </summary>
        System.Timers.Timer timer_TargetLock;


        /// <summary>
        /// Backing field for TSControl. Every event subscription in this class is made on the
        /// object held here, so it must only be replaced through the property setter, which moves
        /// the subscriptions along with it.
        /// </summary>
        TSControl m_TSControl = null;
        /// <summary>
        /// Backing field for GNSSControl. Like m_TSControl, it is changed only through its setter
        /// so the three GNSS event subscriptions follow the current receiver.
        /// </summary>
        GNSSControl m_GNSSControl = null;
        /// <summary>
        /// Set when the searching icon is shown, from SearchLock's current drawable. It is kept so
        /// a later non-animated update can stop that same animation. DeinitView disposes it.
        /// </summary>
        AnimationDrawable m_AutoLockAnimation = null;

        #region コンストラクタ

        /// <summary>
        /// Both shorter constructors chain down to the three-argument one, so every creation path
        /// runs InitView and creates the target-lock timer.
        /// </summary>
        public StatusBarWidget(Context context) : this(context, null)
        {
        }

        /// <summary>
        /// Passes defStyleAttr 0, so no theme style attribute is applied beyond what attrs
        /// supplies.
        /// </summary>
        public StatusBarWidget(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        /// <summary>
        /// Instance field initializers run before the constructor body and before the base
        /// constructor, so the inflater is ready when InitView runs. It comes from the application
        /// context, not from the context passed in.
        /// </summary>
        LayoutInflater inflater = Android.App.Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;

        /// <summary>
        /// InitView runs before the timer exists. Code reached from InitView therefore must not
        /// touch timer_TargetLock, and the later handlers check it for null anyway.
        /// </summary>
        public StatusBarWidget(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InitView(context);
            // A System.Timers.Timer starts disabled. Its Elapsed handler is attached only in
            // OnWindowFocusChanged, and OnPrismLockedStateChanged switches it on, so a sound plays
            // roughly 1000 ms after a lock change.
            timer_TargetLock = new System.Timers.Timer(1000);
        }

        #endregion

        #region View

        /// <summary>
        /// Requires the application context to be a BaseApplication, because its Activity is read
        /// through an "as" cast with no null check. That Activity is later used for every
        /// RunOnUiThread call.
        /// </summary>
        void InitView(Context context)
        {
            Activity = (context.ApplicationContext as BaseApplication).Activity;

            // Inflated with a null root, so the layout is built detached and then becomes this
            // widget's only child through AddView below.
            View view = inflater.Inflate(Resource.Layout.control_layout_statusbar, null);
            LaserPointer = view.FindViewById<ImageView>(Resource.Id.layout_statusbar_laserpointerIv);
            // All six icons start Gone. Each one appears only after an update method picks a
            // drawable id other than -1.
            LaserPointer.Visibility = ViewStates.Gone;
            SearchLock = view.FindViewById<ImageView>(Resource.Id.layout_statusbar_targetIv);
            SearchLock.Visibility = ViewStates.Gone;
            TrackLight = view.FindViewById<ImageView>(Resource.Id.layout_statusbar_trackLightIv);
            TrackLight.Visibility = ViewStates.Gone;
            Tilt = view.FindViewById<ImageView>(Resource.Id.layout_statusbar_tiltIv);
            Tilt.Visibility = ViewStates.Gone;
            Battery = view.FindViewById<ImageView>(Resource.Id.layout_statusbar_batteryIv);
            Battery.Visibility = ViewStates.Gone;
            Connection = view.FindViewById<ImageView>(Resource.Id.layout_statusbar_deviceconnectIv);
            Connection.Visibility = ViewStates.Gone;

            AddView(view);
        }

        /// <summary>
        /// Only forwards to the base class. Event subscriptions are made in the TSControl and
        /// GNSSControl setters, not on attach.
        /// </summary>
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
        }

        /// <summary>
        /// Whenever the widget turns Visible, it replays the connection state so the icons match
        /// the current controller without waiting for its next event. The static IsGNSS flag picks
        /// the GNSS path. Otherwise, data-recorder mode maps ConnectionState to a Connected or
        /// Disconnected Bluetooth event, and any other mode goes through the normal connection
        /// handler.
        /// </summary>
        protected override void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility)
        {
            base.OnVisibilityChanged(changedView, visibility);

            if (visibility == ViewStates.Visible)
            {
                // The path depends on the static ConnectInstrumnetStylePrmIO.IsGNSS flag, not on
                // which controller property is set. A widget holding only a GNSSControl still
                // takes the TSControl branch while that flag is false.
                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    if (TSControl != null)
                    {
                        if (TSControl.IsDataRecorderMode)
                        {
                            if (m_TSControl.ConnectionState == TSControl.TConnectionState.Connected)
                                tsControl_BTConnectionChanged(this, new ConnectionEventArgs(ConnectionEventType.Connected));
                            else
                                tsControl_BTConnectionChanged(this, new ConnectionEventArgs(ConnectionEventType.Disconnected));
                        }
                        else
                        {
                            // OnConnectionChanged ignores its argument and reads
                            // TSControl.ConnectionState itself. Passing Connected here still
                            // produces the disconnected icon when the controller is actually
                            // disconnected.
                            tsControl_ConnectionChanged(this, new ConnectionEventArgs(ConnectionEventType.Connected));
                        }
                    }
                    else
                        ClearIcon();
                }
                else
                {
                    // GNSSControl_ConnectionChanged also reads GNSSControl.ConnectionState rather
                    // than the event argument, so Connected here only triggers a refresh.
                    GNSSControl_ConnectionChanged(this, new ConnectionEventArgs(ConnectionEventType.Connected));
                }
            }
        }

        /// <summary>
        /// ウインドウフォーカスの変更をビューツリーに通知する
        /// </summary>
        /// <beginOfUIAction />
        /// <param name="hasWindowFocus"></param>
        public override void OnWindowFocusChanged(bool hasWindowFocus)
        {
            // Gaining focus attaches the timer tick and the prism-lock handler. Losing focus
            // detaches both, so lock sounds and the lock-state icon refreshes from
            // PrismLockedStateChanged happen only while the window has focus. The TSControl setter
            // never subscribes PrismLockedStateChanged, so this is the only place it is attached.
            base.OnWindowFocusChanged(hasWindowFocus);

            // DeinitView sets the timer to null after detach, and focus callbacks can still arrive
            // after that.
            if (timer_TargetLock == null)
                return;

            if (hasWindowFocus)
            {
                // Disabling the timer first cancels a tick that was pending from before the focus
                // change.
                timer_TargetLock.Enabled = false;

                timer_TargetLock.Elapsed += timer_TargetLock_Tick;
                //表示終了時にUnregisterしてはだめ！
                if (m_TSControl != null)
                    m_TSControl.PrismLockedStateChanged += tsControl_PrismLockedStateChanged;
            }
            else
            {
                timer_TargetLock.Elapsed -= timer_TargetLock_Tick;

                if (m_TSControl != null)
                    m_TSControl.PrismLockedStateChanged -= tsControl_PrismLockedStateChanged;
            }
        }

        /// <summary>
        /// Mirrors the unsubscriptions in the TSControl setter. The Bluetooth/Lumiguide pair or the
        /// Connection/Tracklight pair is chosen by the same IsDataRecorderMode test used when
        /// subscribing. PrismLockedStateChanged is removed in OnWindowFocusChanged instead.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            if (TSControl != null)
            {
                TSControl.BatteryChanged -= tsControl_BatteryChanged;
                TSControl.AutolockStateChanged -= tsControl_AutolockStateChanged;
                TSControl.BatteryLevelWaning -= tsControl_BatteryLevelWaning;
                if (TSControl.IsDataRecorderMode)
                {
                    TSControl.BluetoothConnectionChanged -= tsControl_BTConnectionChanged;
                    TSControl.LumiguideChanged -= tsControl_LumiguideChanged;
                }
                else
                {
                    TSControl.ConnectionChanged -= tsControl_ConnectionChanged;
                    TSControl.TracklightChanged -= tsControl_TrackLightChanged;
                }
                TSControl.CorrConditionChanged -= tsControl_CorrConditionChanged;
                TSControl.LaserPointerChanged -= tsControl_LaserPointerChanged;
                TSControl.TiltMoving -= tsControl_TiltMoving;
                TSControl.TiltStabled -= tsControl_TiltStabled;
            }

            if (m_GNSSControl != null)
            {
                m_GNSSControl.BatteryChanged -= GNSSControl_BatteryChanged;
                m_GNSSControl.BatteryLevelWaning -= GNSSControl_BatteryLevelWaning;
                m_GNSSControl.ConnectionChanged -= GNSSControl_ConnectionChanged;
            }

            // Runs after the handlers are removed. Lambdas already queued on the UI thread can
            // still run, which is why most of them check their view field for null before using
            // it.
            DeinitView();
        }

        /// <summary>
        /// Clears each drawable before disposing the view, then nulls the field that the UI lambdas
        /// test. Nothing in this class inflates the views again, so after this the icons cannot be
        /// shown.
        /// </summary>
        void DeinitView()
        {
            if (LaserPointer != null)
            {
                LaserPointer.SetImageDrawable(null);
                LaserPointer.Dispose();
                LaserPointer = null;
            }
            if (SearchLock != null)
            {
                SearchLock.SetImageDrawable(null);
                SearchLock.Dispose();
                SearchLock = null;
            }
            if (TrackLight != null)
            {
                TrackLight.SetImageDrawable(null);
                TrackLight.Dispose();
                TrackLight = null;
            }
            if (Tilt != null)
            {
                Tilt.SetImageDrawable(null);
                Tilt.Dispose();
                Tilt = null;
            }
            if (Battery != null)
            {
                Battery.SetImageDrawable(null);
                Battery.Dispose();
                Battery = null;
            }
            if (Connection != null)
            {
                Connection.SetImageDrawable(null);
                Connection.Dispose();
                Connection = null;
            }

            // Disposes the AnimationDrawable that was last taken from SearchLock, if a searching
            // animation was ever started.
            if (m_AutoLockAnimation != null)
            {
                m_AutoLockAnimation.Dispose();
                m_AutoLockAnimation = null;
            }

            // Disposes the timer and nulls it. OnWindowFocusChanged, OnPrismLockedStateChanged and
            // the tick lambda all return early on null.
            if (timer_TargetLock != null)
            {
                timer_TargetLock.Dispose();
                timer_TargetLock = null;
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// Set once in InitView. Every update method posts through it and does nothing when it is
        /// null.
        /// </summary>
        private Activity Activity { get; set; }

        /// <summary>
        /// Assigning the same controller again does nothing. A different value unsubscribes the old
        /// controller, subscribes the new one, then replays its connection state. Assigning null
        /// only unsubscribes; it leaves the icons as they were.
        /// </summary>
        public TSControl TSControl
        {
            get
            {
                return m_TSControl;
            }
            set
            {
                if (m_TSControl != value)
                {
                    if (m_TSControl != null)
                    {
                        m_TSControl.BatteryChanged -= tsControl_BatteryChanged;
                        m_TSControl.AutolockStateChanged -= tsControl_AutolockStateChanged;
                        m_TSControl.BatteryLevelWaning -= tsControl_BatteryLevelWaning;
                        // Here TSControl still returns the old controller, because m_TSControl is
                        // not yet replaced. The pair removed therefore matches the old
                        // controller's own mode.
                        if (TSControl.IsDataRecorderMode)
                        {
                            TSControl.BluetoothConnectionChanged -= tsControl_BTConnectionChanged;
                            TSControl.LumiguideChanged -= tsControl_LumiguideChanged;
                        }
                        else
                        {
                            TSControl.ConnectionChanged -= tsControl_ConnectionChanged;
                            TSControl.TracklightChanged -= tsControl_TrackLightChanged;
                        }
                        m_TSControl.CorrConditionChanged -= tsControl_CorrConditionChanged;
                        m_TSControl.LaserPointerChanged -= tsControl_LaserPointerChanged;
                        // This handler is attached only in OnWindowFocusChanged. It is removed
                        // here so the old controller does not keep calling this widget.
                        m_TSControl.PrismLockedStateChanged -= tsControl_PrismLockedStateChanged;
                        m_TSControl.TiltMoving -= tsControl_TiltMoving;
                        m_TSControl.TiltStabled -= tsControl_TiltStabled;
                    }

                    m_TSControl = value;

                    if (m_TSControl != null)
                    {
                        m_TSControl.BatteryChanged += tsControl_BatteryChanged;
                        m_TSControl.AutolockStateChanged += tsControl_AutolockStateChanged;
                        m_TSControl.BatteryLevelWaning += tsControl_BatteryLevelWaning;
                        // After the assignment, TSControl returns the new controller, so the pair
                        // attached matches the new controller's mode.
                        if (TSControl.IsDataRecorderMode)
                        {
                            TSControl.BluetoothConnectionChanged += tsControl_BTConnectionChanged;
                            TSControl.LumiguideChanged += tsControl_LumiguideChanged;
                        }
                        else
                        {
                            TSControl.ConnectionChanged += tsControl_ConnectionChanged;
                            TSControl.TracklightChanged += tsControl_TrackLightChanged;
                        }
                        m_TSControl.CorrConditionChanged += tsControl_CorrConditionChanged;
                        m_TSControl.LaserPointerChanged += tsControl_LaserPointerChanged;
                        m_TSControl.TiltMoving += tsControl_TiltMoving;
                        m_TSControl.TiltStabled += tsControl_TiltStabled;
                    }

                    // Replays the state at once. For example, a data-recorder controller that is
                    // not Connected sends a Disconnected Bluetooth event, which hides the whole
                    // widget.
                    if (m_TSControl != null)
                    {
                        if (TSControl.IsDataRecorderMode)
                        {
                            if (m_TSControl.ConnectionState == TSControl.TConnectionState.Connected)
                                tsControl_BTConnectionChanged(this, new ConnectionEventArgs(ConnectionEventType.Connected));
                            else
                                tsControl_BTConnectionChanged(this, new ConnectionEventArgs(ConnectionEventType.Disconnected));
                        }
                        else
                        {
                            tsControl_ConnectionChanged(this, new ConnectionEventArgs(ConnectionEventType.Connected));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same swap-and-resubscribe pattern as TSControl, but with no replay. The GNSS icons
        /// change only on the receiver's next event or when OnVisibilityChanged runs.
        /// </summary>
        public GNSSControl GNSSControl
        {
            get
            {
                return m_GNSSControl;
            }
            set
            {
                if (m_GNSSControl != value)
                {
                    if (m_GNSSControl != null)
                    {
                        m_GNSSControl.BatteryChanged -= GNSSControl_BatteryChanged;
                        m_GNSSControl.BatteryLevelWaning -= GNSSControl_BatteryLevelWaning;
                        m_GNSSControl.ConnectionChanged -= GNSSControl_ConnectionChanged;
                    }

                    m_GNSSControl = value;

                    if (m_GNSSControl != null)
                    {
                        m_GNSSControl.BatteryChanged += GNSSControl_BatteryChanged;
                        m_GNSSControl.BatteryLevelWaning += GNSSControl_BatteryLevelWaning;
                        m_GNSSControl.ConnectionChanged += GNSSControl_ConnectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// 機械の傾斜状態
        /// </summary>
        private TSControl.AngleStatus TiltStatus { get; set; }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// 機械のバッテリ残量が変更された時に呼ばれます。
        /// </summary>
        void tsControl_BatteryChanged(object sender, EventArgs e)
        {
            // Every handler below wraps its work in try/catch and reports through
            // MesBox.ShowUnexpected, so exceptions do not propagate back into the controller
            // raising the event. This only covers code that runs before RunOnUiThread returns.
            // Most posted lambdas have their own try/catch; the battery, Bluetooth, GNSS
            // connection, Lumiguide and auto-lock lambdas do not.
            try
            {
                OnBatteryIconChanged();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        void GNSSControl_BatteryChanged(object sender, EventArgs e)
        {
            try
            {
                // The GNSS battery icon follows its own rules in GNSSOnBatteryIconChanged,
                // separate from the instrument's battery logic.
                GNSSOnBatteryIconChanged();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// レーザポインタが On/Off したときに呼ばれます。
        /// </summary>
        void tsControl_LaserPointerChanged(object sender, EventArgs e)
        {
            try
            {
                OnLaserPointerIconChanged();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 機械の傾斜状態が変更された時に呼ばれます。
        /// </summary>
        void tsControl_CorrConditionChanged(object sender, CorrConditionEventArgs e)
        {
            try
            {
                // Only the TiltCorrSwitch event type redraws the tilt icon. Every other
                // correction-condition event is ignored here.
                if (e.EventType == CorrConditionEventType.TiltCorrSwitch)
                {
                    OnTiltStatusIconChanged();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 機械の左右傾斜値が±0.1゜程度以上の大きさで変化した場合に通知されます。
        /// </summary>
        void tsControl_TiltMoving(object sender, EventArgs e)
        {
            try
            {
                // TiltStatus is stored before the redraw, because OnTiltStatusIconChanged reads it
                // to choose the moving icon.
                TiltStatus = TSControl.AngleStatus.Moving;
                OnTiltStatusIconChanged();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 機械の左右傾斜値の変化が±0.1゜程度に安定した場合に通知されます。
        /// </summary>
        void tsControl_TiltStabled(object sender, EventArgs e)
        {
            try
            {
                // Stabled lets the redraw fall through to the on or mix icon, according to the
                // current correction setting.
                TiltStatus = TSControl.AngleStatus.Stabled;
                OnTiltStatusIconChanged();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 機械の追尾光が On/Off したときに呼ばれます。
        /// </summary>
        void tsControl_TrackLightChanged(object sender, EventArgs e)
        {
            try
            {
                OnTrackLightIconChanged();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 機械のルミガイドが On/Off したときに呼ばれます。
        /// </summary>
        void tsControl_LumiguideChanged(object sender, EventArgs e)
        {
            try
            {
                OnLumiguideIconChanged();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 機械のオートロック状態が On/Off したときに呼ばれます。
        /// </summary>
        void tsControl_AutolockStateChanged(object sender, EventArgs e)
        {
            try
            {
                OnAutoLockStateChanged();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// プリズム捕捉状態が変更された時に呼ばれます。
        /// </summary>
        void tsControl_PrismLockedStateChanged(object sender, EventArgs e)
        {
            try
            {
                OnPrismLockedStateChanged();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 機械のバッテリ残量が警告値まで低下したときに呼ばれます。
        /// </summary>
        void tsControl_BatteryLevelWaning(object sender, BatteryWaningEventArgs e)
        {
            try
            {
                // The warning runs in an async lambda on the UI thread. The application-wide
                // ShowBatteryLevelWaning flag is set before the dialog is awaited and cleared
                // after it closes. Any other warning that arrives while a dialog is open is
                // dropped, not queued.
                if (Activity != null)
                {
                    Activity.RunOnUiThread(async () =>
                    {
                        //  ShowBatteryLevelWaningで始まる処理が終わるまでは、非同期の警告処理では新たに実行しないように制御
                        var thisApp = (Activity.Application as BaseApplication);
                        if (thisApp.ShowBatteryLevelWaning)
                            return;
                        thisApp.ShowBatteryLevelWaning = true;

                        // The level is read again when the dialog is about to show, not taken from
                        // the event. The threshold tests then make sure it still fits the reported
                        // condition. For example, a Low event whose level has already fallen to or
                        // below BatteryEmptyThreshold shows nothing.
                        int level = GetBatteryLevel();
                        switch (e.EventType)
                        {
                            case BatteryConditionType.Low: //  残量わずか
                                // Low covers the half-open range above the empty threshold, up to
                                // and including the low threshold.
                                if (TSControl.BatteryEmptyThreshold < level && level <= TSControl.BatteryLowThreshold)
                                    await MesBox.ShowWarningAsync(AppResources.CommonMessage_BatteryLow);
                                break;
                            case BatteryConditionType.Empty: //  残量なし
                                // Empty covers 0 up to and including the empty threshold. A
                                // negative level shows no warning.
                                if (0 <= level && level <= TSControl.BatteryEmptyThreshold)
                                    await MesBox.ShowWarningAsync(AppResources.CommonMessage_BatteryEmpty);
                                break;
                        }

                        thisApp.ShowBatteryLevelWaning = false;
                    });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// GNSS counterpart of the instrument battery warning. It shares the same application flag,
        /// so an instrument warning and a GNSS warning never show at the same time.
        /// </summary>
        void GNSSControl_BatteryLevelWaning(object sender, BatteryWaningEventArgs e)
        {
            try
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(async () =>
                    {
                        Int32 level;

                        //  ShowBatteryLevelWaningで始まる処理が終わるまでは、非同期の警告処理では新たに実行しないように制御
                        var thisApp = (Activity.Application as BaseApplication);
                        if (thisApp.ShowBatteryLevelWaning)
                            return;
                        thisApp.ShowBatteryLevelWaning = true;

                        // GetGNSSBatteryLevel returns 0 when no GNSSControl is set and when the
                        // power source is neither Internal nor External.
                        level = GetGNSSBatteryLevel();

                        switch (e.EventType)
                        {
                            case BatteryConditionType.Low: //  残量わずか
                                if (GNSSControl.BatteryEmptyThreshold < level && level <= GNSSControl.BatteryLowThreshold)
                                    await MesBox.ShowWarningAsync("GNSS受信機のバッテリ残量が少なくなりました。バッテリを交換してください。");
                                break;
                            case BatteryConditionType.Empty: //  残量なし
                                if (0 <= level && level <= GNSSControl.BatteryEmptyThreshold)
                                    await MesBox.ShowWarningAsync("GNSS受信機のバッテリが残りあとわずかです。直ちにバッテリを交換してください。");
                                break;
                            // Any event type other than Low or Empty is treated like Empty, using
                            // the same range test and the same message.
                            default:
                                if (0 <= level && level <= GNSSControl.BatteryEmptyThreshold)
                                    await MesBox.ShowWarningAsync("GNSS受信機のバッテリが残りあとわずかです。直ちにバッテリを交換してください。");
                                break;
                        }

                        thisApp.ShowBatteryLevelWaning = false;
                    });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 機械との接続状態が変更された時に呼ばれます。
        /// </summary>
        void tsControl_ConnectionChanged(object sender, ConnectionEventArgs e)
        {
            try
            {
                OnConnectionChanged(e);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Bluetoothの接続状態が変更された時に呼ばれます。
        /// </summary>
        void tsControl_BTConnectionChanged(object sender, ConnectionEventArgs e)
        {
            // Used only in data-recorder mode. Searching and Connected both show the Bluetooth
            // icon. Disconnected and Cancelled hide the whole widget, not just the icon. A null
            // TSControl also hides the widget.
            try
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        if (TSControl == null)
                        {
                            Visibility = ViewStates.Gone;
                            return;
                        }
                        Visibility = ViewStates.Visible;
                        switch (e.EventType)
                        {
                            case ConnectionEventType.Searching:
                            case ConnectionEventType.Connected:
                                Connection.Visibility = Android.Views.ViewStates.Visible;
                                Connection.SetImageDrawable(AppResources.GetImage(Resource.Drawable.icon_status_bluetooth));
                                break;
                            case ConnectionEventType.Disconnected:
                            case ConnectionEventType.Cancelled:
                                // Hiding the widget hides every icon at once. The other icon views
                                // keep their own visibility, so they reappear unchanged when the
                                // widget is shown again.
                                Visibility = Android.Views.ViewStates.Gone;
                                Connection.Visibility = Android.Views.ViewStates.Gone;
                                break;
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// GNSS受信機との接続状態が変更された時に呼ばれます。
        /// </summary>
        void GNSSControl_ConnectionChanged(object sender, ConnectionEventArgs e)
        {
            // iconID is a local captured by the posted lambda and changed only inside it. Only a
            // Connected receiver shows the icon; Connecting and Disconnected leave -1 and hide it.
            // The receiver's state is compared against TSControl.TConnectionState, so both
            // controllers report connection through that enum.
            try
            {
                int iconID = -1;
                if (GNSSControl != null)
                {
                    if (Activity != null)
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            Visibility = ViewStates.Visible;
                            switch (GNSSControl.ConnectionState)
                            {
                                case TSControl.TConnectionState.Connected:
                                    iconID = Resource.Drawable.icon_bluetooth;
                                    break;
                                case TSControl.TConnectionState.Disconnected:
                                    break;
                                case TSControl.TConnectionState.Connecting:
                                    break;
                            }

                            if (Connection == null)
                                return;
                            if (iconID != -1)
                            {
                                Connection.Visibility = Android.Views.ViewStates.Visible;
                                Connection.SetImageDrawable(AppResources.GetImage(iconID));
                            }
                            else
                            {
                                Connection.Visibility = Android.Views.ViewStates.Gone;
                            }
                        });
                    }
                }
                else
                {
                    // With no receiver, every icon is hidden. The battery refresh below then also
                    // finds no receiver and hides the battery icon.
                    ClearIcon();
                }

                // The battery icon is refreshed on every connection change, because it is shown
                // only while the receiver is Connected.
                GNSSOnBatteryIconChanged();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// バッテリの表示を更新します。
        /// </summary>
        void OnBatteryIconChanged()
        {
            // Shows a battery icon only for a connected controller outside data-recorder mode
            // whose power source is Internal or External. A USB source hides the icon, even though
            // GetBatteryLevel handles USB. For example, Internal with BatteryLeft 55 gives
            // icon_status_power_3.
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    int iconId = -1;
                    if (TSControl != null &&
                        TSControl.ConnectionState == TSControl.TConnectionState.Connected
                        && TSControl.IsDataRecorderMode == false)
                    {
                        TSControl.CurrentUsed Type = TSControl.BatteryInfo.Type;
                        if (Type == TSControl.CurrentUsed.Internal || Type == TSControl.CurrentUsed.External)
                        {
                            // For External, the level comes from BatteryEx. The AC icon appears
                            // only if BatteryEx reports 1000; other values fall into the
                            // percentage buckets.
                            int battery = GetBatteryLevel();
                            iconId = GetBatteryIconID(battery);
                        }
                    }

                    if (Battery == null)
                        return;
                    if (iconId != -1)
                    {
                        Battery.Visibility = Android.Views.ViewStates.Visible;
                        Battery.SetImageDrawable(AppResources.GetImage(iconId));
                    }
                    else
                    {
                        Battery.Visibility = Android.Views.ViewStates.Gone;
                    }
                });
            }
        }

        /// <summary>
        /// Maps the power source to one reading: Internal to BatteryLeft, USB to BatteryRight,
        /// External to BatteryEx. Any other source gives 0. TSControl must be non-null before
        /// calling.
        /// </summary>
        private int GetBatteryLevel()
        {
            int batteryLevel = 0;
            switch (TSControl.BatteryInfo.Type)
            {
                // 内蔵バッテリ使用
                case TSControl.CurrentUsed.Internal:
                    batteryLevel = TSControl.BatteryInfo.BatteryLeft;
                    break;

                // USB給電使用
                case TSControl.CurrentUsed.USB:
                    batteryLevel = TSControl.BatteryInfo.BatteryRight;
                    break;

                // 外部電源
                case TSControl.CurrentUsed.External:
                    batteryLevel = TSControl.BatteryInfo.BatteryEx;
                    break;
            }

            return batteryLevel;
        }

        /// <summary>
        /// 1000 selects the AC icon and 0 the empty icon. Other values fall into five 20-wide
        /// buckets whose upper bounds are inclusive: 20 gives power_1, 21 gives power_2, 100 gives
        /// power_5. Negative values, 101 to 999, and values above 1000 return -1, which hides the
        /// icon.
        /// </summary>
        private int GetBatteryIconID(int battery)
        {
            if (battery == 1000)
                return Resource.Drawable.icon_status_power_ac;
            if (battery == 0)
                return Resource.Drawable.icon_status_power_0;
            else if (0 < battery && battery <= 20)
                return Resource.Drawable.icon_status_power_1;
            else if (20 < battery && battery <= 40)
                return Resource.Drawable.icon_status_power_2;
            else if (40 < battery && battery <= 60)
                return Resource.Drawable.icon_status_power_3;
            else if (60 < battery && battery <= 80)
                return Resource.Drawable.icon_status_power_4;
            else if (80 < battery && battery <= 100)
                return Resource.Drawable.icon_status_power_5;

            return -1;
        }

        /// <summary>
        /// GNSS battery icon. An External source always shows the AC icon without reading a level.
        /// Internal is bucketed from BatteryLeft through GetBatteryIconID. Any other source, or a
        /// receiver that is not Connected, hides the icon. GetBatteryInfo is called on each
        /// refresh.
        /// </summary>
        void GNSSOnBatteryIconChanged()
        {
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    int iconId = -1;
                    if (GNSSControl != null &&
                        GNSSControl.ConnectionState == TSControl.TConnectionState.Connected)
                    {
                        TSControl.TBatteryInfo BatteryInfo;

                        BatteryInfo = GNSSControl.GetBatteryInfo();

                        switch (BatteryInfo.Type)
                        {
                            //  残量値
                            case TSControl.CurrentUsed.Internal:
                                iconId = GetBatteryIconID(BatteryInfo.BatteryLeft);
                                break;

                            //  外部電源
                            case TSControl.CurrentUsed.External:
                                iconId = Resource.Drawable.icon_status_power_ac;
                                break;
                        }
                    }

                    if (Battery == null)
                        return;
                    if (iconId != -1)
                    {
                        Battery.Visibility = Android.Views.ViewStates.Visible;
                        Battery.SetImageDrawable(AppResources.GetImage(iconId));
                    }
                    else
                    {
                        Battery.Visibility = Android.Views.ViewStates.Gone;
                    }
                });
            }
        }


        /// <summary>
        /// GNSS counterpart of GetBatteryLevel, used only by the warning handler. It returns 0 for
        /// a missing receiver or for a source other than Internal or External.
        /// </summary>
        private int GetGNSSBatteryLevel()
        {
            if (GNSSControl == null)
            {
                return 0;
            }

            Int32 level;
            TSControl.TBatteryInfo BatteryInfo;

            level = 0;

            BatteryInfo = GNSSControl.GetBatteryInfo();

            switch (BatteryInfo.Type)
            {
                //  残量値
                case TSControl.CurrentUsed.Internal:
                    level = BatteryInfo.BatteryLeft;
                    break;

                //  外部電源
                case TSControl.CurrentUsed.External:
                    level = BatteryInfo.BatteryEx;
                    break;
            }
            return level;
        }

        /// <summary>
        /// レーザーポインタの表示を更新します。
        /// </summary>
        void OnLaserPointerIconChanged()
        {
            // OFF shows the off icon only when InstInformation reports that the instrument has a
            // laser pointer, so instruments without one show nothing. ON always shows the on icon.
            // Any other switch value, or a controller that is disconnected or in data-recorder
            // mode, hides the icon.
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        int iconId = -1;

                        if (TSControl != null
                            && TSControl.ConnectionState == TSControl.TConnectionState.Connected
                            && TSControl.IsDataRecorderMode == false)
                        {
                            switch (TSControl.LaserPointer)
                            {
                                case TSControl.HardwareSwitch.OFF:
                                    if (TSControl.InstInformation.LaserPointer == true)
                                    {
                                        iconId = Resource.Drawable.icon_status_laser_off;
                                    }
                                    break;

                                case TSControl.HardwareSwitch.ON:
                                    iconId = Resource.Drawable.icon_status_laser_on;
                                    break;
                            }
                        }

                        if (LaserPointer == null)
                            return;
                        if (iconId != -1)
                        {
                            LaserPointer.Visibility = Android.Views.ViewStates.Visible;
                            LaserPointer.SetImageDrawable(AppResources.GetImage(iconId));
                        }
                        else
                        {
                            LaserPointer.Visibility = Android.Views.ViewStates.Gone;
                        }
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// 自動傾斜補正(ATS)の表示を更新します。
        /// </summary>
        void OnTiltStatusIconChanged()
        {
            // OFF shows the off icon. ON and Mix both show the moving icon while TiltStatus is
            // Moving. Once stable, Mix shows the mix icon and ON shows the on icon. For example,
            // Mix plus Moving gives icon_status_tilt_movestop, and Mix plus Stabled gives
            // icon_status_tilt_mix.
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        int iconId = -1;

                        if (TSControl != null
                            && TSControl.ConnectionState == TSControl.TConnectionState.Connected
                            && TSControl.IsDataRecorderMode == false)
                        {
                            switch (TSControl.CorrectionTilt)
                            {
                                case TSControl.CorrectionTiltValue.OFF:
                                    iconId = Resource.Drawable.icon_status_tilt_off;
                                    break;

                                case TSControl.CorrectionTiltValue.ON:
                                case TSControl.CorrectionTiltValue.Mix:
                                    if (TiltStatus == TSControl.AngleStatus.Moving)
                                    {
                                        iconId = Resource.Drawable.icon_status_tilt_movestop;
                                    }
                                    else
                                    {
                                        if (TSControl.CorrectionTilt == TSControl.CorrectionTiltValue.Mix)
                                        {
                                            iconId = Resource.Drawable.icon_status_tilt_mix;
                                        }
                                        else if (TSControl.CorrectionTilt == TSControl.CorrectionTiltValue.ON)
                                        {
                                            iconId = Resource.Drawable.icon_status_tilt_on;
                                        }
                                    }
                                    break;
                            }
                        }

                        if (Tilt == null)
                            return;
                        if (iconId != -1)
                        {
                            Tilt.Visibility = Android.Views.ViewStates.Visible;
                            Tilt.SetImageDrawable(AppResources.GetImage(iconId));
                        }
                        else
                        {
                            Tilt.Visibility = Android.Views.ViewStates.Gone;
                        }
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// 自動追尾光の表示を更新します。
        /// </summary>
        void OnTrackLightIconChanged()
        {
            // OFF shows the off icon only if the instrument reports a track light. ON shows the on
            // icon blinking with a 500 ms interval; Anti shows the same icon blinking with a 100
            // ms interval. Because the blink reverses, a full fade-out-and-back cycle lasts twice
            // the interval: 1000 ms for ON and 200 ms for Anti.
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        int iconId = -1;
                        int interval = 0;
                        if (TSControl != null
                                && TSControl.ConnectionState == TSControl.TConnectionState.Connected
                                && TSControl.IsDataRecorderMode == false)
                        {
                            switch (TSControl.Tracklight)
                            {
                                case TSControl.TracklightSwitch.OFF:
                                    if (TSControl.InstInformation.Tracklight == true)
                                    {
                                        iconId = Resource.Drawable.icon_status_trackLight_off;
                                    }
                                    break;

                                case TSControl.TracklightSwitch.ON:
                                    iconId = Resource.Drawable.icon_status_trackLight_on;
                                    interval = 500;
                                    break;

                                case TSControl.TracklightSwitch.Anti:
                                    iconId = Resource.Drawable.icon_status_trackLight_on;
                                    interval = 100;
                                    break;
                            }
                        }

                        if (TrackLight == null)
                            return;
                        if (iconId != -1)
                        {
                            TrackLight.Visibility = Android.Views.ViewStates.Visible;
                            TrackLight.SetImageDrawable(AppResources.GetImage(iconId));
                        }
                        else
                        {
                            TrackLight.Visibility = Android.Views.ViewStates.Gone;
                        }

                        // The blink restarts on every refresh, even when the state has not
                        // changed. A zero interval clears any running blink, including when the
                        // icon is hidden.
                        if (interval != 0)
                        {
                            StartBlinkAnimation(TrackLight, interval);
                        }
                        else
                        {
                            TrackLight.ClearAnimation();
                        }
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// 追尾リード光の表示を更新します。
        /// </summary>
        void OnLumiguideIconChanged()
        {
            // Data-recorder counterpart of the track-light update, drawing into the same
            // TrackLight view. OFF shows the off icon. Any other Lumiguide value shows the on icon
            // with a 500 ms blink. A controller that is disconnected, or not in data-recorder
            // mode, hides the icon.
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    int iconId = -1;
                    int interval = 0;
                    if (TSControl != null
                            && TSControl.ConnectionState == TSControl.TConnectionState.Connected
                            && TSControl.IsDataRecorderMode == true)
                    {
                        if (TSControl.Lumiguide == TSControl.LumiguideSwitch.OFF)
                        {
                            iconId = Resource.Drawable.icon_status_trackLight_off;
                        }
                        else
                        {
                            iconId = Resource.Drawable.icon_status_trackLight_on;
                            interval = 500;
                        }
                    }

                    if (iconId != -1)
                    {
                        TrackLight.Visibility = Android.Views.ViewStates.Visible;
                        TrackLight.SetImageDrawable(AppResources.GetImage(iconId));
                    }
                    else
                    {
                        TrackLight.Visibility = Android.Views.ViewStates.Gone;
                    }

                    if (interval != 0)
                    {
                        StartBlinkAnimation(TrackLight, interval);
                    }
                    else
                    {
                        TrackLight.ClearAnimation();
                    }
                });
            }
        }

        /// <summary>
        /// アクティブサーチ(AS)の表示を更新します。
        /// </summary>
        void OnAutoLockStateChanged()
        {
            // With auto-lock on, a locked prism shows the lock icon and an unlocked one shows the
            // animated searching icon. With auto-lock off, the off icon is shown. The animation is
            // taken from SearchLock.Drawable after the new image is set, so
            // icon_status_activeSarch_move must load as an AnimationDrawable.
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    int iconId = -1;
                    bool animated = false;
                    if (TSControl != null
                            && TSControl.IsDataRecorderMode == false
                            && TSControl.ConnectionState == TSControl.TConnectionState.Connected)
                    {
                        if (TSControl.IsAutoLockMode())
                        {
                            if (TSControl.IsLockedOnPrismTarget())
                            {
                                iconId = Resource.Drawable.icon_status_activeSarch_lock;
                            }
                            else
                            {
                                iconId = Resource.Drawable.icon_status_activeSarch_move;
                                animated = true;
                            }
                        }
                        else
                        {
                            iconId = Resource.Drawable.icon_status_activeSarch_off;
                        }
                    }

                    if (SearchLock == null)
                        return;
                    if (iconId != -1)
                    {
                        SearchLock.Visibility = Android.Views.ViewStates.Visible;
                        SearchLock.SetImageDrawable(AppResources.GetImage(iconId));
                    }
                    else
                    {
                        SearchLock.Visibility = Android.Views.ViewStates.Gone;
                    }

                    if (animated)
                    {
                        m_AutoLockAnimation = SearchLock.Drawable as AnimationDrawable;
                        m_AutoLockAnimation.Start();
                    }
                    else
                    {
                        // Stops the last searching animation, which is remembered in
                        // m_AutoLockAnimation, when the new icon is not animated.
                        if (m_AutoLockAnimation != null)
                            m_AutoLockAnimation.Stop();
                    }
                });
            }
        }

        /// <summary>
        /// プリズム捕捉時のイベントハンドル
        /// プリズムを捕捉しているか否かでアニメーションの処理をします。
        /// </summary>
        void OnPrismLockedStateChanged()
        {
            // Uses the same icon rules as OnAutoLockStateChanged, with three differences. With
            // auto-lock off, the icon is hidden instead of showing the off icon. A new lock may
            // start auto-focus. Every change inside auto-lock mode toggles the sound timer.
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        int iconId = -1;
                        bool animated = false;
                        if (TSControl != null
                                && TSControl.ConnectionState == TSControl.TConnectionState.Connected
                                && TSControl.IsDataRecorderMode == false)
                        {
                            if (TSControl.IsAutoLockMode())
                            {
                                if (TSControl.IsLockedOnPrismTarget())
                                {
                                    iconId = Resource.Drawable.icon_status_activeSarch_lock;
                                    // Auto-focus runs only when
                                    // AppPackageTool.CheckPackageAutoFocus() passes and the
                                    // controller has AutoFocusEnable set. It is called from inside
                                    // the UI-thread lambda.
                                    if (AppPackageTool.CheckPackageAutoFocus() && TSControl.AutoFocusEnable)
                                        TSControl.FocusAutoAdjustmentNoThread();
                                }
                                else
                                {
                                    iconId = Resource.Drawable.icon_status_activeSarch_move;
                                    animated = true;
                                }

                                // Returning here leaves the whole lambda, so the SearchLock update
                                // below is skipped too.
                                if (timer_TargetLock == null)
                                    return;

                                // If the timer was idle, it is started; if it was running, it is
                                // stopped. For example, a lock followed by an unlock within one
                                // second cancels the sound, and a third change starts the timer
                                // again.
                                bool timerEnable = timer_TargetLock.Enabled;
                                timer_TargetLock.Enabled = false;
                                if (timerEnable == false)
                                    timer_TargetLock.Enabled = true;
                            }
                        }

                        if (SearchLock == null)
                            return;

                        if (iconId != -1)
                        {
                            SearchLock.Visibility = Android.Views.ViewStates.Visible;
                            SearchLock.SetImageDrawable(AppResources.GetImage(iconId));
                        }
                        else
                        {
                            SearchLock.Visibility = Android.Views.ViewStates.Gone;
                        }

                        if (animated)
                        {
                            // Same drawable-to-animation step as in OnAutoLockStateChanged. The
                            // image set just above must be an AnimationDrawable.
                            m_AutoLockAnimation = SearchLock.Drawable as AnimationDrawable;
                            m_AutoLockAnimation.Start();
                        }
                        else if (m_AutoLockAnimation != null)
                            m_AutoLockAnimation.Stop();
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// タイマー、サウンドイベントの実行
        /// </summary>
        void timer_TargetLock_Tick(object sender, EventArgs e)
        {
            // Elapsed fires on a thread-pool thread, so the work is posted to the UI thread.
            // Disabling the timer makes it fire once per start. The sound is chosen from the lock
            // state at tick time, not the state when the timer started.
            try
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        if (timer_TargetLock == null)
                            return;
                        timer_TargetLock.Enabled = false;
                        if (TSControl == null)
                            return;
                        if (TSControl.IsLockedOnPrismTarget())
                            Sound.Play(Sound.CommonSound.TSC2_AutoLockON);
                        else
                            Sound.Play(Sound.CommonSound.TSC2_AutoLockOFF);
                    });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 接続状態を更新します。
        /// </summary>
        /// <param name="e">コントロールイベントの情報</param>
        void OnConnectionChanged(ConnectionEventArgs e)
        {
            // Its argument is not read; the icon comes from TSControl.ConnectionState. Connected
            // shows the online icon and Disconnected shows the blank drawable; both apply the
            // target settings. Connecting hides the connection icon. All five other icons are then
            // refreshed, each through its own posted update.
            int iconID = -1;
            int interval = 0;

            if (TSControl != null)
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        Visibility = ViewStates.Visible;
                        switch (TSControl.ConnectionState)
                        {
                            case TSControl.TConnectionState.Connected:
                                iconID = Resource.Drawable.icon_status_connectOnline;
                                SetTargetSetData();
                                break;

                            case TSControl.TConnectionState.Disconnected:
                                iconID = Resource.Drawable.icon_blank;
                                //  ターゲットは、ターゲット設定データからセットする
                                SetTargetSetData();
                                break;

                            case TSControl.TConnectionState.Connecting:
                                break;
                        }

                        if (Connection == null)
                            return;
                        if (iconID != -1)
                        {
                            Connection.Visibility = Android.Views.ViewStates.Visible;
                            Connection.SetImageDrawable(AppResources.GetImage(iconID));
                        }
                        else
                        {
                            Connection.Visibility = Android.Views.ViewStates.Gone;
                        }

                        if (interval != 0)
                        {
                            StartBlinkAnimation(Connection, interval);
                        }
                        else
                        {
                            Connection.ClearAnimation();
                        }
                    });
                }

                // These refreshes are posted after the connection lambda. The per-icon tests on
                // ConnectionState therefore decide their visibility on their own, without waiting
                // for the connection icon.
                OnTrackLightIconChanged();
                OnAutoLockStateChanged();
                OnLaserPointerIconChanged();
                OnTiltStatusIconChanged();
                OnBatteryIconChanged();
            }
            else
                Visibility = ViewStates.Gone;
        }

        /// <summary>
        ///  システムの現在のターゲットタイプ設定情報をターゲットセットデータにセットし
        ///  さらにそれを全体アプリのターゲットセットデータにセットする
        /// </summary>
        private void SetTargetSetData()
        {
            // Acts only in data-recorder mode, and only when the application holds both
            // TargetSetData and a TSControl. It copies the average count, prism constant and
            // converted target type onto the application's TSControl. That object can differ from
            // this widget's controller.
            if (TSControl.IsDataRecorderMode == true)
            {
                var thisApp = (this.Activity.Application as BaseApplication);

                if (thisApp.TargetSetData != null && thisApp.TSControl != null)
                {
                    TargetSetData TargetSetData = thisApp.TargetSetData;

                    thisApp.TSControl.AverageCount = TargetSetData.AverageCount;
                    thisApp.TSControl.PrismConst = TargetSetData.PrismConst;
                    thisApp.TSControl.TargetType = TargetSetTool.TargetTypeToMsrTarget(TargetSetData.TargetType);
                    
                    // Called after all three properties are assigned, so the controller picks them
                    // up together in a single SynchronizeSettings call.
                    thisApp.TSControl.SynchronizeSettings(false, true);
                }
            }
        }

        /// <summary>
        /// オートロックモードを表す値
        /// </summary>
        bool IsAutoLockMode
        {
            // Reads the "AutoLock" boolean under Settings\Target through RegistryMgr, returning
            // true when the value is absent. The icon methods use TSControl.IsAutoLockMode()
            // instead.
            get
            {
                return RegistryMgr.GetValue<Boolean>(@"Settings\Target", "AutoLock", true);
            }

            set
            {
                RegistryMgr.SetValue<Boolean>(@"Settings\Target", "AutoLock", value);
            }
        }

        #endregion

        /// <summary>
        /// Hides each icon that still exists, through the UI thread. It leaves the widget's own
        /// visibility, any blink on the track-light view and the searching animation as they are.
        /// </summary>
        public void ClearIcon()
        {
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    if (LaserPointer != null)
                    {
                        LaserPointer.Visibility = Android.Views.ViewStates.Gone;
                    }

                    if (SearchLock != null)
                    {
                        SearchLock.Visibility = Android.Views.ViewStates.Gone;
                    }

                    if (TrackLight != null)
                    {
                        TrackLight.Visibility = Android.Views.ViewStates.Gone;
                    }

                    if (Tilt != null)
                    {
                        Tilt.Visibility = Android.Views.ViewStates.Gone;
                    }

                    if (Battery != null)
                    {
                        Battery.Visibility = Android.Views.ViewStates.Gone;
                    }

                    if (Connection != null)
                    {
                        Connection.Visibility = Android.Views.ViewStates.Gone;
                    }
                });
            }
        }

        /// <summary>
        /// Fades the view from full opacity to 10% over interval milliseconds, then back, without
        /// end. With 500, each fade-out and each fade-in takes 500 ms. Starting a new animation
        /// replaces any animation already running on the view.
        /// </summary>
        private void StartBlinkAnimation(View targetView, int interval)
        {
            AlphaAnimation anime = new AlphaAnimation(1f, 0.1f);
            anime.Duration = interval;
            anime.RepeatCount = Animation.Infinite;
            anime.RepeatMode = RepeatMode.Reverse;
            targetView.StartAnimation(anime);
        }

    }




}
