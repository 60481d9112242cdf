/*
 * Runs a screen that shows a GNSS receiver's live tilt as a moving bubble marker and drives its
 * multi-step tilt-sensor calibration. OnCreateView takes the shared GNSSControl from GlobalData
 * and inflates the layout. OnStart binds the views and measures the marker's bounds once, after
 * the first layout pass. OnResume and OnPause attach and detach the receiver's tilt, bubble-state
 * and failure handlers. OK starts a run, and receiver state events then drive the progress bar and
 * a step counter. InitDisplay returns every flag, button and handler to the idle state after
 * completion, failure or disconnection.
 */
namespace MelteRex.Droid {
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using Android.Graphics;
    using Android.Support.V7.App;
    using Java.IO;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ObveDex.Mobile.App;
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.Communications;
    using static ObveDex.Mobile.Communications.GNSSControl;
    using static System.String;
    using static ObveDex.Mobile.App.BubbleUtility;
    using Android.Support.V4.App;
    using Android.Hardware;
    using Android.Content;
    using global::Android.Views.Animations;
    using Java.Lang;
    using static ObveDex.Mobile.App.Sound;

    /// <summary>
    /// Stepwise IMU tilt calibration screen: OK starts it, each Confirm is confirmed at once, and
    /// Completed advances a step counter until the receiver's step count is reached.
    /// </summary>
    public class UtilityTiltSensorCalibrationFragment : BaseDependOnOSFragment {
        /// <summary>
        /// Set only when GlobalData holds a control; otherwise it stays null, and most handlers
        /// return early on null.
        /// </summary>
        private GNSSControl GNSSControl { get; set; }

        private View m_View = null;     // 画面データ
        private ImageView m_ImageBubble = null;
        private ImageView m_ImageBubbleXY = null;
        private TextView m_TextX = null;
        private TextView m_TextY = null;
        private TextView m_TextState = null;
        private TextView m_TextStep = null;
        private TextView m_TextInfo = null;
        private Switch m_SwitchCorrection = null;
        private Button m_ButtonOK = null;
        private Button m_ButtonCancel = null;
        private ProgressBar m_ProgressBar = null;

        /// <summary>
        /// Pixel bounds for the marker, filled by the one-time GlobalLayout measurement in OnStart;
        /// all are 0 until then.
        /// </summary>
        private int MinTiltX = 0;
        private int MaxTiltX = 0;
        /// <summary>
        /// Computed as half the image width, not as the midpoint. For example, Left 40 and Right
        /// 440 give (440 - 40) / 2 = 200.
        /// </summary>
        private int CenterTiltX = 0;

        private int MinTiltY = 0;
        private int MaxTiltY = 0;
        private int CenterTiltY = 0;

        /// <summary>
        /// The top of the visible window frame plus 105. It is subtracted from the marker's global
        /// Top so the stored position can be compared with layout coordinates.
        /// </summary>
        private int m_YOffset = 0;
        /// <summary>
        /// Set after the first layout pass; the GlobalLayout listener stays attached but does
        /// nothing on later passes.
        /// </summary>
        private bool isCalc = false;

        /// <summary>
        /// The marker's global visible rect, captured once during measurement. TiltValuesChanged
        /// treats it as the previous position when nudging a rejected target.
        /// </summary>
        private Rect m_PointXY = new Rect();
        /// <summary>
        /// Step counter starting at 1; when it equals TiltSensorCalibrationStepCount, the next
        /// Completed ends the whole calibration.
        /// </summary>
        private int m_TiltSensorCalibrationStepsNowStep = 1;    // 調整が行われたステップ回数

        /// <summary>
        /// Set by the Confirm state and cleared by InitDisplay. OnButtonOK polls it, and OnPause
        /// checks it to decide whether to cancel.
        /// </summary>
        private bool m_IsWaitForConfirm = false;    // オペレーターの確認ボタン押し待ち

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            try {

                if (GlobalData.GNSSControl != null) {
                    this.GNSSControl = GlobalData.GNSSControl;
                    // Hands the shared control the hosting activity each time the view is created.
                    this.GNSSControl.Activity = this.Activity;
                }
                this.m_View = inflater.Inflate(Resource.Layout.fragment_utility_calibration_imu, container, false);
                // If inflation yields no view, the base fragment's view is used instead.
                if (this.m_View == null) {
                    this.m_View = base.OnCreateView(inflater, container, savedInstanceState);
                }

                (Activity as AppCompatActivity).SupportActionBar.Title = AppResources.UtilityTiltSensorCalibration_Title;
                // The options menu holds a single Settings entry. InvalidateOptionsMenu makes the
                // activity rebuild the menu from OptionMenuDatas.
                var selects = GetOptionMenuDatas(Option);
                this.OptionMenuDatas = selects;
                Activity?.InvalidateOptionsMenu();

                return this.m_View;
            }
            catch (System.Exception ex) {
                MesBox.ShowUnexpected(ex);
            }

            // Reached only after an exception has been reported, so the fragment then has no view.
            return null;
        }

        public override void OnStart() {
            try {

                base.OnStart();

                // Views are looked up in OnStart, so m_View from OnCreateView must already exist.
                this.m_ImageBubble = this.m_View.FindViewById<ImageView>(Resource.Id.imageBubble);
                this.m_ImageBubbleXY = this.m_View.FindViewById<ImageView>(Resource.Id.imageBubbleXY);
                this.m_TextX = this.m_View.FindViewById<TextView>(Resource.Id.textX);
                this.m_TextY = this.m_View.FindViewById<TextView>(Resource.Id.textY);
                this.m_TextState = this.m_View.FindViewById<TextView>(Resource.Id.textState);
                m_TextState.Text = Empty;

                this.m_ButtonOK = this.m_View.FindViewById<Button>(Resource.Id.buttonOK);
                m_ButtonOK.Enabled = false;
                // Removing the handler before adding it keeps a single subscription when OnStart
                // runs again after a stop.
                this.m_ButtonOK.Click -= OnButtonOK;
                this.m_ButtonOK.Click += OnButtonOK;

                this.m_ButtonCancel = this.m_View.FindViewById<Button>(Resource.Id.buttonCancel);
                m_ButtonCancel.Enabled = false;
                this.m_ButtonCancel.Click -= OnButtonCancel;
                this.m_ButtonCancel.Click += OnButtonCancel;

                this.m_ProgressBar = this.m_View.FindViewById<ProgressBar>(Resource.Id.progressBar);
                // Progress values from the receiver and the completion value 100 are both read
                // against this maximum.
                this.m_ProgressBar.Max = 100;

                m_TextInfo = m_View.FindViewById<TextView>(Resource.Id.textInfo);
                this.m_TextStep = m_View.FindViewById<TextView>(Resource.Id.textStep);
                // Puts buttons, progress and text into the idle state, which enables OK before any
                // tilt data arrives.
                InitDisplay();

                // redraw後に実行
                this.m_ImageBubble.ViewTreeObserver.GlobalLayout += (sender, e) => {
                    if (!isCalc) {
                        //Android Q10 ノッチ回避
                        Rect visibleFrame = new Rect();
                        // The visible display frame excludes system bars and cutouts, so its Top
                        // is where the usable area begins.
                        Activity.Window.DecorView.GetWindowVisibleDisplayFrame(visibleFrame);
                        m_YOffset = visibleFrame.Top + 105; //最上部ずれ回避

                        MinTiltX = m_ImageBubble.Left;
                        MaxTiltX = m_ImageBubble.Right;
                        CenterTiltX = (MaxTiltX - MinTiltX) / 2;

                        // The upper Y bound is fixed at -150, not taken from the view, so the
                        // marker can move above the image.
                        MinTiltY = -150;
                        MaxTiltY = m_ImageBubble.Bottom;
                        // E.g. a bottom of 450 gives (450 - (-150)) / 2 = 300.
                        CenterTiltY = (MaxTiltY - MinTiltY) / 2;

                        // Taken after the bounds are set, in the same pass, so the marker's
                        // starting position matches the measured layout.
                        this.m_ImageBubbleXY.GetGlobalVisibleRect(this.m_PointXY);
                        isCalc = true;
                    }
                };
            }
            catch (System.Exception ex) {
                MesBox.ShowUnexpected(ex);
            }
        }

        #region Event

        /// <summary>
        /// 気泡管表示（変化時）
        /// </summary>
        private void BubbleStateChanged(object sender, System.EventArgs e) {
            // Activity is copied once, so the null check and the RunOnUiThread call see the same
            // instance.
            var currentActivity = Activity;
            if (currentActivity != null) {
                currentActivity.RunOnUiThread(() => {
                    try {
                        // LastTiltStat is read inside the UI-thread action, so the label shows the
                        // state current when the action runs.
                        m_TextState.Text = GetStrGNSSCailbState(this.GNSSControl.LastTiltStat);
                    }
                    catch (System.Exception ex) {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// チルト値（変化時）
        /// </summary>
        private void TiltValuesChanged(object sender, System.EventArgs e) {
            // Events that arrive after the fragment is detached, or with no control, are ignored.
            if (GNSSControl == null || Activity == null) return;

            if (this.GNSSControl.ConnectionState == TSControl.TConnectionState.Connect) {

                // The raw tilt is passed through CalcTiltData, and each axis is turned into an
                // integer by AngleToSec before MoveXY maps it onto the measured pixel bounds.
                var data = CalcTiltData(this.GNSSControl.LastTiltData);

                int x = AngleToSec(data.X);
                int y = AngleToSec(data.Y);

                Point p = MoveXY(x, y, CenterTiltX, MaxTiltX, MinTiltX, MaxTiltY, MinTiltY, m_YOffset, m_PointXY);
                // A null point from MoveXY means no position this time, so neither the labels nor
                // the marker are updated.
                if (p == null) {
                    return;
                }
                // While CheckMovePostion rejects the target, each axis moves 10 px per pass. It
                // moves toward the previous position when that is greater, and down otherwise,
                // including when equal. Example: previous X 100 with p.X 130 gives 120, 110, and
                // so on. The loop ends only when CheckMovePostion accepts p.
                while (!CheckMovePostion(p, m_PointXY, m_YOffset, CenterTiltX)) {
                    var previousPosition = new Point();
                    previousPosition.X = this.m_PointXY.Left;
                    previousPosition.Y = this.m_PointXY.Top - m_YOffset;

                    if (previousPosition.X > p.X) {
                        p.X += 10;
                    }
                    else {
                        p.X -= 10;
                    }
                    if (previousPosition.Y > p.Y) {
                        p.Y += 10;
                    }
                    else {
                        p.Y -= 10;
                    }
                }

                m_TextX.Text = TiltStringGNSS(data.X);
                m_TextY.Text = TiltStringGNSS(data.Y);

                // Animates the marker to absolute X and Y view coordinates rather than by an
                // offset.
                this.m_ImageBubbleXY.Animate().X(p.X).Y(p.Y);

                Task.Delay(10);
            }
        }

        #endregion

        public override void OnResume() {
            try {
                base.OnResume();
                if (GNSSControl != null) {
                    // Attached on every resume and removed in OnPause, so each handler stays
                    // subscribed exactly once while the screen is visible.
                    this.GNSSControl.TiltValuesChanged += TiltValuesChanged;
                    this.GNSSControl.BubbleStateChanged += BubbleStateChanged;

                    // The bubble sensitivity setting is reread on every resume and handed to
                    // BubbleUtility.DataSet.
                    var settings = new MeasureSettingGNSSPrmIO();
                    settings.Read();
                    BubbleUtility.DataSet(settings.BubbleSence);
                    this.GNSSControl.OnCalibrationFailed += OnCalibrationFailed;
                }
            }
            catch (System.Exception ex) {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnPause() {
            try {
                base.OnPause();
                if (GNSSControl != null) {
                    this.GNSSControl.TiltValuesChanged -= TiltValuesChanged;
                    this.GNSSControl.BubbleStateChanged -= BubbleStateChanged;
                    this.GNSSControl.OnCalibrationFailed -= OnCalibrationFailed;
                }
                // Leaving the screen cancels a calibration that has reached the confirm stage.
                if (m_IsWaitForConfirm) {
                    // Called with a null sender; OnButtonCancel ignores its arguments.
                    OnButtonCancel(null, new EventArgs());
                }
            }
            catch (System.Exception ex) {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnDestroy() {

            // Each wrapper is disposed and its field nulled before base.OnDestroy runs.
            if (m_ImageBubble != null) {
                m_ImageBubble.Dispose();
                m_ImageBubble = null;
            }
            if (m_ImageBubbleXY != null) {
                m_ImageBubbleXY.Dispose();
                m_ImageBubbleXY = null;
            }
            if (m_TextX != null) {
                m_TextX.Dispose();
                m_TextX = null;
            }
            if (m_TextY != null) {
                m_TextY.Dispose();
                m_TextY = null;
            }
            if (m_TextState != null) {
                m_TextState.Dispose();
                m_TextState = null;
            }
            if (m_TextStep != null) {
                m_TextStep.Dispose();
                m_TextStep = null;
            }

            if (m_SwitchCorrection != null) {
                m_SwitchCorrection.Dispose();
                m_SwitchCorrection = null;
            }
            if (m_ButtonOK != null) {
                m_ButtonOK.Dispose();
                m_ButtonOK = null;
            }
            if (m_ButtonCancel != null) {
                m_ButtonCancel.Dispose();
                m_ButtonCancel = null;
            }
            if (m_ProgressBar != null) {
                m_ProgressBar.Dispose();
                m_ProgressBar = null;
            }
            base.OnDestroy();
        }

        #region 一覧メニュー
        /// <summary>
        /// 一覧メニュー
        /// </summary>
        private List<SelectItemData> Option {
            get {
                // A new list is built on every access.
                var selects = new List<SelectItemData>();
                SelectItemData.AddMenuItem(AppResources.CommonCaption_Settings, OptionMenuItem.Settings, ref selects);
                return selects;
            }
        }
        /// <summary>
        /// オプションメニュー
        /// </summary>
        public enum OptionMenuItem {
            /// <summary>  変更  </summary>
            Settings
        }

        protected override void OnOptionsItemSelected(object sender, EventArgs e) {
            try {
                base.OnOptionsItemSelected(sender, e);

                // The initial value is overwritten when GetMenuItem recognises the sender; a false
                // return skips the switch.
                OptionMenuItem mode = OptionMenuItem.Settings;
                if (SelectItemData.GetMenuItem(sender, ref mode)) {
                    switch (mode) {
                        case OptionMenuItem.Settings:
                            // Opens HardwareControlCalibSettingFragment in place of this screen.
                            StartFragmentEx(typeof(HardwareControlCalibSettingFragment));
                            break;
                    }
                }
            }
            catch (System.Exception ex) {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion


        /// <summary>   「OK」ボタン   </summary>
        private async void OnButtonOK(object sender, EventArgs e) {
            if (GNSSControl == null) return;
            // OK is disabled first so a second tap cannot start another run while this one is
            // pending.
            m_ButtonOK.Enabled = false;

            if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connect) {
                GNSSControl.StartTiltSensorCalibration();
                GNSSControl.TiltSensorCalibrationStateChanged += CalibrationStateChanged;
            }
            else {
                // When the receiver is disconnected, nothing is sent and InitDisplay re-enables
                // OK.
                InitDisplay();
                return;
            }

            // The back key is disabled from start until InitDisplay restores it.
            BackKeyMode = BackKeyType.None;

            // Cancel is only enabled once the receiver has reported Confirm.
            while (!m_IsWaitForConfirm) {
                // Polls every 200 ms on a pool thread. Awaiting keeps the UI thread free, and the
                // code after the loop resumes in the fragment's context.
                await Task.Run(() => {
                    System.Threading.Thread.Sleep(200);
                });
            }
            m_ButtonCancel.Enabled = true;
        }

        /** キャリブレーションを続ける処理 */
        private void DoConfirm() {
            // When the receiver is not connected, nothing is sent.
            if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connect) {
                GNSSControl.ConfirmTiltSensorCalibration();
            }
        }

        /// <summary>
        /// Declared async void only so the final-step delay can be awaited.
        /// </summary>
        private async void CalibrationStateChanged(object sender, CalibrationEventArgs e) {
            // Null event arguments are ignored.
            if (e == null) return;

            switch (e.State) {
                // Confirm is answered at once with no operator input; the flag only releases
                // OnButtonOK's wait and enables cancel on pause.
                case CalibrationState.Confirm: {
                    // The label is chosen from the current step number, so only the first step
                    // gets a text.
                    m_TextInfo.Text = SetTextInfo();
                    m_IsWaitForConfirm = true;
                    DoConfirm();
                    break;
                }
                case CalibrationState.Failed: {
                    // A failure discards the step count and returns the screen to idle, ready for
                    // OK again.
                    InitDisplay();
                    break;
                }
                case CalibrationState.Completed: {
                    // Completed closes a single step; only the last step fills the bar, resets the
                    // screen and shows success.
                    if (m_TiltSensorCalibrationStepsNowStep == GNSSControl.TiltSensorCalibrationStepCount) {
                        this.m_ProgressBar.Progress = 100;
                        // The short delay lets the full bar show before InitDisplay sets it back
                        // to 0.
                        await Task.Delay(100);
                        InitDisplay();
                        MesBox.ShowToast(AppResources.UtilityCalibration_Complete,
                            CommonSound.Acceptation);
                    }
                    else {
                        // An intermediate step: the receiver is expected to continue with the next
                        // step's Doing and Confirm states.
                        m_TiltSensorCalibrationStepsNowStep++;
                        // The bar is emptied so the next step's Doing progress starts from zero.
                        this.m_ProgressBar.Progress = 0;
                    }
                    break;
                }
                case CalibrationState.Doing: {
                    // e.Progress feeds a bar whose Max is 100, so it is read as a percentage.
                    this.m_ProgressBar.Progress = e.Progress;
                    break;
                }
            }
        }

        /// <summary>
        /// 表示部分の初期化
        /// </summary>
        private void InitDisplay() {
            // Clears all run state and detaches the state handler; it is used for idle, failure,
            // disconnect and completion.
            m_TiltSensorCalibrationStepsNowStep = 1;
            // The step counter is reset before any new run so SetTextInfo and the final-step check
            // start from step 1.
            m_TextInfo.Text = AppResources.UtilityBiasCalibration_1;
            m_IsWaitForConfirm = false;

            // ボタン制御
            m_ButtonOK.Enabled = true;
            // Cancel stays disabled until the next run reaches Confirm.
            m_ButtonCancel.Enabled = false;

            // プログレスバー
            this.m_ProgressBar.Progress = 0;

            // Removing a handler that is not attached does nothing, so this is safe to call while
            // idle.
            if (GNSSControl != null) {
                GNSSControl.TiltSensorCalibrationStateChanged -= CalibrationStateChanged;
            }

            // Re-enables the back key that OnButtonOK switched off.
            BackKeyMode = BackKeyType.Back;
        }

        private void OnButtonCancel(object sender, EventArgs e) {
            try {
                // Sends a cancel only while connected. The screen is not reset here; it returns to
                // idle only through a later Failed state, a failure event or another InitDisplay
                // call.
                if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connect) {
                    GNSSControl.CancelTiltSensorCalibration();
                }
            }
            catch (System.Exception ex) {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 表示：ラベル１
        /// </summary>
        private string SetTextInfo() {
            // Only step 1 has a text; any other step shows an empty label.
            switch (m_TiltSensorCalibrationStepsNowStep) {
                // m_TiltSensorCalibrationStepsNowStep starts at 1 and only grows, so this case
                // applies only before the first step completes.
                case 1: {
                    return AppResources.UtilityIMUTiltSensorCalibration_Doing;
                }
            }
            return Empty;
        }

        /// <summary>
        /// キャリブレーション失敗
        /// </summary>
        private void OnCalibrationFailed(object sender, System.EventArgs e) {
            // May be raised off the UI thread, so the reset goes through RunOnUiThread; Activity
            // is not null-checked here.
            MesBox.ShowToast(AppResources.UtilityCalibration_Failed);

            //画面の初期化
            this.Activity.RunOnUiThread(() => {
                // Resetting on the UI thread also detaches CalibrationStateChanged, so no later
                // state event reaches this run.
                InitDisplay();
            });
        }
    }
}
