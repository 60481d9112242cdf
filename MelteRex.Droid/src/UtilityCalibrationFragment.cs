/*
 * Shows a live bubble-level view of the tilt sensor on the shared GNSS receiver and drives that
 * sensor's calibration sequence. OnStart looks up the views and, after the first layout pass,
 * records the bubble image's bounds and the marker's screen rectangle. OnResume subscribes to tilt
 * and bubble-state events so that TiltValuesChanged can move the marker and show the angles, and
 * OnPause removes those subscriptions. Pressing OK starts calibration on the receiver and polls
 * until it reports Confirm; a progress dialog then runs DoCalibration, and a Failed or Completed
 * state closes the dialog and unsubscribes.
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

    public class UtilityCalibrationFragment : BaseDependOnOSFragment {
        private GNSSControl GNSSControl { get; set; }

        /// <summary>
        /// Inflated in OnCreateView; OnStart looks up every child view from it, so OnCreateView
        /// must have produced a view first.
        /// </summary>
        private View m_View = null;     // 画面データ
        private ImageView m_ImageBubble = null;
        private ImageView m_ImageBubbleXY = null;
        private TextView m_TextX = null;
        private TextView m_TextY = null;
        private TextView m_TextState = null;
        private Switch m_SwitchCorrection = null;
        private Button m_ButtonOK = null;
        private Button m_ButtonSetting = null;

        /// <summary>
        /// Left, Right and half the width of m_ImageBubble, measured once after layout and passed
        /// to MoveXY as the horizontal range.
        /// </summary>
        private int MinTiltX = 0;
        private int MaxTiltX = 0;
        private int CenterTiltX = 0;

        /// <summary>
        /// Vertical counterparts taken from the image's Top and Bottom.
        /// </summary>
        private int MinTiltY = 0;
        private int MaxTiltY = 0;
        private int CenterTiltY = 0;

        /// <summary>
        /// The top of the window's visible frame plus a fixed 105, subtracted from the marker's
        /// global Y when positions are compared in TiltValuesChanged.
        /// </summary>
        private int m_YOffset = 0;
        /// <summary>
        /// Guards the GlobalLayout handler so measurements are taken only once; later layout passes
        /// still fire the handler, but it does nothing.
        /// </summary>
        private bool isCalc = false;

        /// <summary>
        /// The marker's global visible rectangle from the first layout pass. It is passed to MoveXY
        /// and CheckMovePostion and is the target that the step loop in TiltValuesChanged moves
        /// toward; it is set only in the GlobalLayout handler.
        /// </summary>
        private Rect m_PointXY = new Rect();

        /// <summary>
        /// Set by CalibrationStateChanged on Confirm, polled by OnButtonOK and reset at each OK
        /// press.
        /// </summary>
        private bool m_IsWaitForConfirm = false;    // オペレーターの確認ボタン押し待ち

        /// <summary>
        /// Set by the Failed state or on destroy; OnButtonOK stops waiting for Confirm once it is set.
        /// </summary>
        private bool m_IsCalibrationEnded = false;

        /// <summary>
        /// Takes the receiver from GlobalData and hands it this fragment's activity. If GlobalData
        /// has none, the property stays null and the handlers that check it do nothing. On an
        /// exception the error is shown and null is returned.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            try {

                if (GlobalData.GNSSControl != null) {
                    this.GNSSControl = GlobalData.GNSSControl;
                    this.GNSSControl.Activity = this.Activity;
                }
                this.m_View = inflater.Inflate(Resource.Layout.fragment_utility_calibration_v23, container, false);
                if (this.m_View == null) {
                    this.m_View = base.OnCreateView(inflater, container, savedInstanceState);
                }
                
                (Activity as AppCompatActivity).SupportActionBar.Title = "気泡管センサ調整";

                // Option builds a new list on each read; InvalidateOptionsMenu makes the activity
                // rebuild its menu from OptionMenuDatas.
                var selects = GetOptionMenuDatas(Option);
                this.OptionMenuDatas = selects;
                Activity?.InvalidateOptionsMenu();

                return this.m_View;
            }
            catch (System.Exception ex) {
                MesBox.ShowUnexpected(ex);
            }

            return null;
        }

        public override void OnStart() {
            try {

                base.OnStart();

                // Views are looked up again on every start, so the fields always refer to the
                // current m_View.
                this.m_ImageBubble = this.m_View.FindViewById<ImageView>(Resource.Id.imageBubble);
                this.m_ImageBubbleXY = this.m_View.FindViewById<ImageView>(Resource.Id.imageBubbleXY);
                this.m_TextX = this.m_View.FindViewById<TextView>(Resource.Id.textX);
                this.m_TextY = this.m_View.FindViewById<TextView>(Resource.Id.textY);
                this.m_TextState = this.m_View.FindViewById<TextView>(Resource.Id.textState);
                m_TextState.Text = Empty;

                this.m_ButtonOK = this.m_View.FindViewById<Button>(Resource.Id.buttonOK);
                // OK stays disabled until TiltValuesChanged places the marker for the first time.
                m_ButtonOK.Enabled = false;
                // Removing the handler before adding it keeps a single subscription when OnStart
                // runs again.
                this.m_ButtonOK.Click -= OnButtonOK;
                this.m_ButtonOK.Click += OnButtonOK;

                this.m_ButtonSetting = this.m_View.FindViewById<Button>(Resource.Id.buttonSetting);
                m_ButtonSetting.Visibility = ViewStates.Invisible;

                // redraw後に実行
                this.m_ImageBubble.ViewTreeObserver.GlobalLayout += (sender, e) => {
                    if (!isCalc) {
                        //Android Q10 ノッチ回避
                        Rect visibleFrame = new Rect();
                        Activity.Window.DecorView.GetWindowVisibleDisplayFrame(visibleFrame);
                        m_YOffset = visibleFrame.Top + 105; //最上部ずれ回避

                        MinTiltX = m_ImageBubble.Left;
                        MaxTiltX = m_ImageBubble.Right;
                        // This is half the width, not the midpoint: with Left 40 and Right 440 it
                        // gives 200.
                        CenterTiltX = (MaxTiltX - MinTiltX) / 2;

                        MinTiltY = m_ImageBubble.Top;
                        MaxTiltY = m_ImageBubble.Bottom;
                        CenterTiltY = (MaxTiltY - MinTiltY) / 2;

                        // This rectangle is in screen coordinates, which is why m_YOffset is taken
                        // off its Top before comparisons.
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
            // Views may only be touched on the UI thread, so the text update is posted through
            // RunOnUiThread, and it is skipped once the fragment has no activity.
            var currentActivity = Activity;
            if (currentActivity != null) {
                currentActivity.RunOnUiThread(() => {
                    try {
                        m_TextState.Text = GetStrGNSSCailbState(this.GNSSControl.LastTiltStat);
                    }
                    catch (System.Exception ex) {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// 気泡管表示（変化時）
        /// </summary>
        private void TiltValuesChanged(object sender, System.EventArgs e) {
            // Samples are ignored when there is no receiver or the fragment is detached.
            if (GNSSControl == null || Activity == null) return;

            if (this.GNSSControl.ConnectionState == TSControl.TConnectionState.Connect) {
                // The X and Y angles are turned into integers by AngleToSec before MoveXY maps
                // them to a point on screen.
                var data = CalcTiltData(this.GNSSControl.LastTiltData);
                int x = AngleToSec(data.X);
                int y = AngleToSec(data.Y);

                Point p = MoveXY(x, y, CenterTiltX, MaxTiltX, MinTiltX, MaxTiltY, MinTiltY, m_YOffset, m_PointXY);
                // A null point drops the sample, and the X and Y labels keep their previous text.
                if (p == null) {
                    return;
                }

                // Moves the point 10 px per axis toward the recorded marker position until
                // CheckMovePostion accepts it; for example, with p.X 500 and a recorded X of 300,
                // one pass gives 490, and with p.Y 100 and a recorded Y of 120 it gives 110. When
                // the two values are equal, the else branch subtracts 10.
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

                // The labels change only for samples that produced an accepted position.
                m_TextX.Text = TiltStringGNSS(data.X);
                m_TextY.Text = TiltStringGNSS(data.Y);

                // Animates the marker to absolute X and Y view coordinates.
                this.m_ImageBubbleXY.Animate().X(p.X).Y(p.Y);

                Task.Delay(10);

                // The first placed sample makes calibration available.
                if (! m_ButtonOK.Enabled) m_ButtonOK.Enabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Subscribes both tilt handlers and re-reads the bubble sensitivity setting into
        /// BubbleUtility on every resume, so a value changed while the fragment was paused is
        /// picked up.
        /// </summary>
        public override void OnResume() {
            try {
                base.OnResume();
                if (GNSSControl != null) {
                    this.GNSSControl.TiltValuesChanged += TiltValuesChanged;
                    this.GNSSControl.BubbleStateChanged += BubbleStateChanged;

                    var settings = new MeasureSettingGNSSPrmIO();
                    settings.Read();
                    BubbleUtility.DataSet(settings.BubbleSence);

                }
            }
            catch (System.Exception ex) {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Mirrors OnResume, so the handlers never stay attached while the fragment is paused and
        /// do not pile up across resumes.
        /// </summary>
        public override void OnPause() {
            try {
                base.OnPause();
                if (GNSSControl != null) {
                    this.GNSSControl.TiltValuesChanged -= TiltValuesChanged;
                    this.GNSSControl.BubbleStateChanged -= BubbleStateChanged;
                }
            }
            catch (System.Exception ex) {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Removes the calibration handler and sets m_IsCalibrationEnded so that a pending wait in
        /// OnButtonOK exits. It then disposes the views and clears their references.
        /// </summary>
        public override void OnDestroy() {
            if (GNSSControl != null) {
                GNSSControl.TiltSensorCalibrationStateChanged -= CalibrationStateChanged;
            }
            m_IsCalibrationEnded = true;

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

            if (m_SwitchCorrection != null) {
                m_SwitchCorrection.Dispose();
                m_SwitchCorrection = null;
            }
            if (m_ButtonOK != null) {
                m_ButtonOK.Dispose();
                m_ButtonOK = null;
            }
            if (m_ButtonSetting != null) {
                m_ButtonSetting.Dispose();
                m_ButtonSetting = null;
            }
            base.OnDestroy();
        }

        #region 一覧メニュー
        /// <summary>
        /// 一覧メニュー
        /// </summary>
        private List<SelectItemData> Option {
            // Holds a single Settings entry.
            get {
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

        /// <summary>
        /// The Settings choice opens HardwareControlCalibSettingFragment; mode starts as Settings,
        /// but nothing opens unless GetMenuItem returns true.
        /// </summary>
        protected override void OnOptionsItemSelected(object sender, EventArgs e) {
            try {
                base.OnOptionsItemSelected(sender, e);

                OptionMenuItem mode = OptionMenuItem.Settings;
                if (SelectItemData.GetMenuItem(sender, ref mode)) {
                    switch (mode) {
                        case OptionMenuItem.Settings:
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
            // Both buttons are disabled while the sequence runs; the Failed state turns them back
            // on.
            m_ButtonOK.Enabled = false;
            m_ButtonSetting.Enabled = false;

            // Both flags are cleared so that the outcome of an earlier run cannot end this wait at
            // once.
            m_IsWaitForConfirm = false;
            m_IsCalibrationEnded = false;

            // Calibration is started only while connected; otherwise the method returns at once.
            if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connect) {
                GNSSControl.StartTiltSensorCalibration();
                GNSSControl.TiltSensorCalibrationStateChanged += CalibrationStateChanged;
            }
            else return;

            // Waits in 200 ms steps for the Confirm state; it stops early on Failed, on destroy,
            // or when the connection drops.
            while (!m_IsWaitForConfirm && !m_IsCalibrationEnded && GNSSControl.ConnectionState == TSControl.TConnectionState.Connect) {
                // The sleep runs on a pool thread, so the UI thread stays responsive between the
                // 200 ms checks.
                await Task.Run(() => {
                    System.Threading.Thread.Sleep(200);
                });
            }
            // Any exit other than Confirm removes the handler; removing one that Failed has
            // already removed has no effect.
            if (!m_IsWaitForConfirm) {
                GNSSControl.TiltSensorCalibrationStateChanged -= CalibrationStateChanged;
                return;
            }

            // The dialog is created once and reused; its cancel action calls cancelEvent.
            if (Progress == null) {
                Progress = new CustomProgressDialog(Activity, Empty, cancelEvent);
            }
            if (!Progress.IsShowing) {
                Progress.Message = AppResources.CommonMessage_ProgressDoing;
                // DoCalibration is passed to the dialog's Show; CalibrationStateChanged dismisses
                // the dialog on Failed or Completed.
                Progress.Show(DoCalibration);
            }
        }

        /** 実際のキャリブレーションを行う処理 */
        private void DoCalibration() {
            // Sends the confirm request only while the receiver is connected.
            if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connect) {
                GNSSControl.ConfirmTiltSensorCalibration();
            }
        }

        /// <summary>
        /// Subscribed by OnButtonOK. Confirm only sets the flag that the polling loop reads. Failed
        /// ends the wait, closes the dialog if one is showing, re-enables both buttons and
        /// unsubscribes. Completed closes the dialog, unsubscribes and shows a toast with the
        /// acceptance sound. Other states are ignored.
        /// </summary>
        private void CalibrationStateChanged(object sender, CalibrationEventArgs e) {
            if (e == null) return;

            switch (e.State) {
                case CalibrationState.Confirm: {
                    m_IsWaitForConfirm = true;
                    break;
                }
                case CalibrationState.Failed: {
                    // Failed can arrive before the dialog is built, so Progress may still be null.
                    m_IsCalibrationEnded = true;
                    if (Progress != null && Progress.IsShowing) {
                        Progress.Dismiss();
                    }
                    m_ButtonOK.Enabled = true;
                    m_ButtonSetting.Enabled = true;
                    GNSSControl.TiltSensorCalibrationStateChanged -= CalibrationStateChanged;
                    break;
                }
                case CalibrationState.Completed: {
                    if (Progress.IsShowing) {
                        Progress.Dismiss();
                    }
                    GNSSControl.TiltSensorCalibrationStateChanged -= CalibrationStateChanged;
                    MesBox.ShowToast("調整が完了しました。",
                        CommonSound.Acceptation);
                    break;
                }
            }
        }

        /// <summary>
        /// Runs from the progress dialog's cancel action and sends the cancel request only while
        /// the receiver is connected.
        /// </summary>
        private void cancelEvent(object sender, DialogClickEventArgs e) {
            try {
                if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connect) {
                    GNSSControl.CancelTiltSensorCalibration();
                }
            }
            catch (System.Exception ex) {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
