/*
 * Runs a screen that lets the user calibrate a GNSS receiver's IMU tilt sensor, using a bubble
 * display and one OK/Cancel pair. OnCreateView takes the shared GNSSControl from GlobalData and
 * inflates the layout. OnStart binds the views, resets the screen through InitDisplay and measures
 * the bubble image once after layout. OnResume reads the measure settings, starts roving
 * positioning and subscribes to position, tilt, bubble-state and calibration-failure events;
 * OnPause stops positioning and removes those handlers. Tilt updates move the cursor and compare
 * the pole slope with the bubble limit, and position updates report the IMU alignment status;
 * together they enable OK only at Fine alignment within the limit. OK starts the calibration, and
 * CalibrationStateChanged then confirms it, tracks progress and resets the screen when the
 * calibration is cancelled or finished.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using ObveDex.Mobile.App;
using static ObveDex.Mobile.App.GNSSRawData;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    public class UtilityIMUTiltSensorCalibrationFragment : BaseDependOnOSFragment
    {
        /// <summary>
        /// Identifiers stored with each menu entry by the Option getter and read back in
        /// OnOptionsItemSelected to pick the screen to open.
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>設定</summary>
            Settings,
            /// <summary>アンテナ</summary>
            Antenna,
        }

        /// <summary>
        /// Root view set in OnCreateView; OnStart finds every child control through it, so OnStart
        /// depends on a view having been created first.
        /// </summary>
        private Android.Views.View m_View;

        /// <summary>
        /// GNSSコントロール
        /// </summary>
        private GNSSControl GNSSControl { get; set; }

        /// <summary>気泡</summary>
        private ImageView m_ImageBubble;
        /// <summary>気泡カーソル</summary>
        private ImageView m_ImageBubbleXY;
        /// <summary>X方向傾斜</summary>
        private TextView m_TextX;
        /// <summary>Y方向傾斜</summary>
        private TextView m_TextY;
        /// <summary>状態</summary>
        private TextView m_TextState;
        /// <summary>ステップ</summary>
        private TextView m_TextStep;
        /// <summary>情報</summary>
        private TextView m_TextInfo;
        /// <summary>気泡許容値</summary>
        private TextView m_TextBubbleLimit;
        /// <summary>傾斜補正</summary>
        private Switch m_SwitchCorrection;
        /// <summary>OKボタン</summary>
        private Button m_ButtonOK;
        /// <summary>キャンセルボタン</summary>
        private Button m_ButtonCancel;
        /// <summary>プログレスバー</summary>
        private ProgressBar m_ProgressBar;
        /// <summary>
        /// Global visible rectangle of the bubble cursor, captured once on the first layout pass;
        /// TiltValuesChanged uses its left and top as the cursor's reference position.
        /// </summary>
        Rect m_PointXY = new Rect();
        /// <summary>
        /// Current calibration step, starting at 1; when a step ends it is compared with
        /// GNSSControl.TiltSensorCalibrationStepCount to decide whether calibration is complete.
        /// </summary>
        private int m_TiltSensorCalibrationStepsNowStep = 1;

        /// <summary>
        /// Alignment status from the latest position update that carried raw data; until one
        /// arrives it holds the enum's default value, and TiltValuesChanged enables OK only when it
        /// is Fine.
        /// </summary>
        private IMUAlignmentStatus m_AlignmentStatus;
        /// <summary>
        /// Whether the last tilt update had the pole within the bubble limit; a position update
        /// at Fine alignment enables OK only while this is set.
        /// </summary>
        private bool m_IsInBubbleLimit;
        /// <summary>
        /// 気泡許容値[mm]
        /// </summary>
        private double m_BubbleLimit;
        /// <summary>
        /// アンテナ全高[m]
        /// </summary>
        private double m_AntennaTotalHeight;

        #region 傾斜位置
        /// <summary>傾斜位置(X最小値)</summary>
        private int MinTiltX = 0;
        /// <summary>傾斜位置(X最大値)</summary>
        private int MaxTiltX = 0;
        /// <summary>傾斜位置(X中央値)</summary>
        private int CenterTiltX = 0;
        /// <summary>傾斜位置(Y最小値)</summary>
        private int MinTiltY = 0;
        /// <summary>傾斜位置(Y最大値)</summary>
        private int MaxTiltY = 0;
        /// <summary>傾斜位置(Y中央値)</summary>
        private int CenterTiltY = 0;

        /// <summary>
        /// Vertical offset between screen coordinates and the layout, set on first layout to the
        /// visible frame's top plus 105 pixels.
        /// </summary>
        private int m_YOffset = 0;
        #endregion
        /// <summary>
        /// Ensures the layout measurement runs once, because the GlobalLayout event fires on every
        /// layout pass.
        /// </summary>
        private bool isCalc = false;
        /// <summary>
        /// Set when the receiver requests confirmation. While it is set, tilt and position updates
        /// leave the OK button alone, and OnPause cancels the running calibration.
        /// </summary>
        private bool m_IsWaitForConfirm = false;

        /// <summary>
        /// オプションメニュー
        /// </summary>
        private List<SelectItemData> Option
        {
            get
            {
                // A new list is built on every read, with Settings added before Antenna.
                var selectOptions = new List<SelectItemData>();

                // [設定]メニュー追加
                SelectItemData.AddMenuItem(AppResources.CommonCaption_Settings, OptionMenuItem.Settings, ref selectOptions);

                // [アンテナ]メニュー追加
                SelectItemData.AddMenuItem(AppResources.UtilitySetting_Antenna, OptionMenuItem.Antenna, ref selectOptions);

                return selectOptions;
            }
        }

        #region 画面処理

        /// <summary>
        /// 画面生成
        /// </summary>
        /// <param name="inflater"></param>
        /// <param name="container"></param>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // メインアクティビティで保持してるコントロールの参照を取得
                if (GlobalData.GNSSControl != null)
                {
                    // When GlobalData holds no control, GNSSControl stays null and OnResume skips
                    // all receiver setup and event hookups.
                    GNSSControl = GlobalData.GNSSControl;
                    // Points the shared control at this fragment's activity.
                    GNSSControl.Activity = Activity;
                }
                // GNSS IMU傾斜センサキャリブレーション画面
                m_View = inflater.Inflate(Resource.Layout.UtilityIMUTiltSensorCalibrationMainLayout, container, false);
                if (m_View == null)
                {
                    // Falls back to the base fragment's view when inflation gives nothing.
                    m_View = base.OnCreateView(inflater, container, savedInstanceState);
                }

                (Activity as AppCompatActivity).SupportActionBar.Title = AppResources.UtilityIMUTiltSensorCalibration_Title;

                // メニュー設定
                var selectOptions = GetOptionMenuDatas(Option);
                // Hands the menu entries to the base fragment; InvalidateOptionsMenu below makes
                // the activity rebuild its menu from them.
                OptionMenuDatas = selectOptions;

                //メニュー項目を無効にするため
                if (Activity != null) Activity.InvalidateOptionsMenu();

                return m_View;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }

            // Reached only after an exception has been shown, leaving the fragment without a view.
            return null;
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // 画面項目の設定
                m_ImageBubble = m_View.FindViewById<ImageView>(Resource.Id.surveyImageTiltSensorCalibrationBubble);
                m_ImageBubbleXY = m_View.FindViewById<ImageView>(Resource.Id.imageUtilityTiltCalibrationBubbleXY);
                m_TextX = m_View.FindViewById<TextView>(Resource.Id.txtUtilityGeneralCurrentValue_X);
                m_TextY = m_View.FindViewById<TextView>(Resource.Id.txtUtilityGeneralCurrentValue_Y);
                m_TextState = m_View.FindViewById<TextView>(Resource.Id.labelUtilityTiltCalibrationState);
                // Clears any state text left from an earlier run until a bubble-state event
                // arrives.
                m_TextState.Text = string.Empty;
                m_ButtonOK = m_View.FindViewById<Button>(Resource.Id.btnUtilityMiddle);
                m_ButtonOK.Enabled = false;
                // Removing the handler before adding it keeps exactly one subscription, since
                // OnStart runs again each time the fragment becomes visible.
                m_ButtonOK.Click -= OnButtonOK;
                m_ButtonOK.Click += OnButtonOK;
                m_ButtonCancel = m_View.FindViewById<Button>(Resource.Id.btnUtilityRange);
                m_ButtonCancel.Enabled = false;
                m_ButtonCancel.Click -= OnButtonCancel;
                m_ButtonCancel.Click += OnButtonCancel;
                m_ProgressBar = m_View.FindViewById<ProgressBar>(Resource.Id.pbMeasureTitle);

                // CalibrationStateChanged assigns e.Progress directly, so calibration progress is
                // read on a 0 to 100 scale.
                m_ProgressBar.Max = 100;

                m_TextInfo = m_View.FindViewById<TextView>(Resource.Id.textUtilityTiltCalibrationStepInfo);

                m_TextStep = m_View.FindViewById<TextView>(Resource.Id.txtUtilityGeneralCurrentValue_Alignment);
                m_TextBubbleLimit = m_View.FindViewById<TextView>(Resource.Id.txtUtilityGeneralCurrentValue_BubbleLimit);

                // InitDisplay uses the info text, both buttons and the progress bar, so it must
                // come after those lookups. It also enables OK until the next position or tilt
                // update recomputes it.
                InitDisplay();

                // View bounds are zero until layout, so measurement is deferred to the first
                // layout pass. Each OnStart adds another handler, but isCalc stops the later ones
                // from measuring again.
                m_ImageBubble.ViewTreeObserver.GlobalLayout += (sender, e) =>
                {
                    // レイアウト計算前は計算しない
                    if (!isCalc)
                    {
                        Rect Rectangle = new Rect();
                        Activity.Window.DecorView.GetWindowVisibleDisplayFrame(Rectangle);    //●　画面の大きさを取得
                        // Example: a visible frame top of 63 gives an offset of 63 + 40 + 24 + 41
                        // = 168.
                        m_YOffset = Rectangle.Top + 40 + 24 + 41;   //ステータスバー + ActionBar + タイトル

                        MinTiltX = m_ImageBubble.Left;
                        MaxTiltX = m_ImageBubble.Right;
                        // This is half the image width: Left 100 and Right 500 give 200.
                        CenterTiltX = (MaxTiltX - MinTiltX) / 2;

                        // The Y range runs from a fixed -150 to the image bottom. A Bottom of 450
                        // gives CenterTiltY = (450 + 150) / 2 = 300.
                        MinTiltY = -150;
                        MaxTiltY = m_ImageBubble.Bottom;
                        CenterTiltY = (MaxTiltY - MinTiltY) / 2;
                        // Captures the cursor's starting rectangle in screen coordinates for all
                        // later moves.
                        m_ImageBubbleXY.GetGlobalVisibleRect(m_PointXY);
                        isCalc = true;
                    }
                };
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        private void BubbleStateChanged(object sender, EventArgs e)
        {
            // The text view is updated on the UI thread; if the fragment has no activity, the
            // update is dropped.
            Activity?.RunOnUiThread(() =>
            {
                try
                {
                    m_TextState.Text = BubbleUtility.GetStrGNSSCailbState(GNSSControl.LastTiltStat);
                }
                catch (Exception ex)
                {
                    MesBox.ShowUnexpected(ex);
                }
            });
        }

        private void TiltValuesChanged(object sender, EventArgs e)
        {
            // Tilt events are ignored when there is no receiver, no activity, or no connection.
            if (GNSSControl == null || Activity == null)
            {
                return;
            }
            if (GNSSControl.ConnectionState != TSControl.TConnectionState.Connected)
            {
                return;
            }

            // Converts the raw tilt into X/Y angles and then into whole seconds, which MoveXY maps
            // onto the bubble area measured at layout.
            GNSSControl.TiltData tData = BubbleUtility.CalcTiltData(GNSSControl.LastTiltData);
            int Xsec = BubbleUtility.AngleToSec(tData.X);
            int Ysec = BubbleUtility.AngleToSec(tData.Y);

            Point newRet = BubbleUtility.MoveXY(Xsec, Ysec, CenterTiltX, MaxTiltX, MinTiltX, MaxTiltY, MinTiltY, m_YOffset, m_PointXY);
            // A null point means MoveXY found no position, and the whole update is skipped,
            // including the text and the OK state.
            if (newRet == null)
            {
                return;
            }

            // Retries until CheckMovePostion accepts the point. Each retry moves the point 10
            // pixels on each axis toward the cursor's reference position.
            while (true)
            {
                if (BubbleUtility.CheckMovePostion(newRet, m_PointXY, m_YOffset, CenterTiltX))
                {
                    m_TextX.Text = BubbleUtility.TiltStringGNSS(tData.X);
                    m_TextY.Text = BubbleUtility.TiltStringGNSS(tData.Y);

                    // The limit is in millimetres and the slope is in metres, so the limit is
                    // divided by 1000: a 20 mm limit becomes 0.02.
                    double bubbleLimit = m_BubbleLimit / 1000.0;
                    var slope = BubbleUtility.CalcBubbleSlope(tData.X, tData.Y, m_AntennaTotalHeight);
                    string strvalue = "---";
                    // Slopes of 0.999 m or more show "---". Smaller ones show in whole
                    // millimetres, right-aligned to 3 characters: 0.0154 gives " 15".
                    if (slope < 0.999)
                    {
                        strvalue = $"{slope * 1000.0,3:F0}";
                    }
                    m_TextBubbleLimit.Text = strvalue;
                    // Kept so that a position update at Fine alignment can enable OK without
                    // waiting for the next tilt update.
                    m_IsInBubbleLimit = (slope <= bubbleLimit);

                    // Picks the cursor image by whether the slope is outside the limit (NG1) or
                    // within it (NG).
                    int res = ((slope > bubbleLimit)
                            ? Resource.Drawable.bubblecircle_TiltAdjust_NG1
                            : Resource.Drawable.bubblecircle_TiltAdjust_NG);
                    m_ImageBubbleXY.SetImageDrawable(AppResources.GetImage(res));

                    if (!m_IsWaitForConfirm)
                    {
                        // OK needs both a slope within the limit and Fine alignment from the
                        // latest position update.
                        m_ButtonOK.Enabled = ((slope <= bubbleLimit) && (m_AlignmentStatus == IMUAlignmentStatus.Fine));
                    }

                    // Animates the cursor to the accepted point instead of jumping there.
                    m_ImageBubbleXY.Animate()
                        .X(newRet.X)
                        .Y(newRet.Y);

                    System.Threading.Tasks.Task.Delay(10);
                    break;
                }
                else
                {
                    // Reference point is the cursor's original left edge and its top shifted by
                    // the layout offset. Example: a reference X of 200 and a proposed X of 260
                    // make the next try 250.
                    Point cp = new Point()
                    {
                        X = m_PointXY.Left,
                        Y = (m_PointXY.Top - m_YOffset),
                    };
                    if (cp.X > newRet.X) newRet.X += 10;
                    else newRet.X -= 10;
                    if (cp.Y > newRet.Y) newRet.Y += 10;
                    else newRet.Y -= 10;
                }
            }
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();
                // 機能選択画面から他の画面に切り替わった場合、GNSSコントロールに通信手段を再通知
                if (GNSSControl != null)
                {
                    // Used only to report a connection error if roving cannot start.
                    var app = Activity.Application as BaseApplication;

                    // GNSS観測条件（パラメータ)読み込み
                    var io = new MeasureSettingGNSSPrmIO();
                    // Settings are read on each resume, so changes made in the Settings screen
                    // reached from the menu take effect on return.
                    io.Read();

                    m_BubbleLimit = io.BubbleLimit;
                    m_AntennaTotalHeight = io.AntennaTotalHeight;

                    // If roving does not start, a connection error is raised and the method
                    // returns before subscribing. OnPause's later removals then remove nothing,
                    // since removing an unsubscribed C# delegate has no effect.
                    if (!GNSSControl.StartPositioningRoving())
                    {
                        app.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.ConnectionError));
                        return;
                    }
                    // 位置情報変更時のイベントをセット
                    GNSSControl.PositionChanged += gnssControl_PositionChanged;

                    // 傾斜依存型受信機Tilt情報変更時にイベントをセット
                    GNSSControl.TiltValuesChanged += TiltValuesChanged;

                    // 傾斜依存型受信機Bubble状態変更時にイベントをセット
                    GNSSControl.BubbleStateChanged += BubbleStateChanged;

                    // Passes the bubble sensitivity setting to BubbleUtility.
                    BubbleUtility.DataSet(io.BubbleSence);

                    // Inertial navigation and IMU streaming are switched on only when the mode is
                    // Disable; any other mode is left as it is.
                    if (GNSSControl.GetInertialNavigationMode() == GNSSControl.InertialNavigationMode.Disable)
                    {
                        GNSSControl.SetInertialNavigationMode(GNSSControl.InertialNavigationMode.LunchStandardError);
                        GNSSControl.SetStreamingImuData(true);
                    }

                    GNSSControl.OnCalibrationFailed += OnCalibrationFailed;

                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        public override void OnPause()
        {
            try
            {
                base.OnPause();
                if (GNSSControl != null)
                {
                    // Positioning is stopped and the four handlers added in OnResume are removed,
                    // so a paused screen gets no receiver events.
                    GNSSControl.BeginStopPositioning();

                    GNSSControl.PositionChanged -= gnssControl_PositionChanged;
                    GNSSControl.TiltValuesChanged -= TiltValuesChanged;
                    GNSSControl.BubbleStateChanged -= BubbleStateChanged;
                    GNSSControl.OnCalibrationFailed -= OnCalibrationFailed;
                }
                // A calibration waiting at the confirmation stage is cancelled on the receiver
                // whenever the screen leaves the foreground.
                if (m_IsWaitForConfirm) { OnButtonCancel(null, new EventArgs()); }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        public override void OnDestroy()
        {

            // Disposes each bound view wrapper and clears its field; views never bound stay null
            // and are skipped.
            if (m_ImageBubble != null)
            {
                m_ImageBubble.Dispose();
                m_ImageBubble = null;
            }
            if (m_ImageBubbleXY != null)
            {
                m_ImageBubbleXY.Dispose();
                m_ImageBubbleXY = null;
            }
            if (m_TextX != null)
            {
                m_TextX.Dispose();
                m_TextX = null;
            }
            if (m_TextY != null)
            {
                m_TextY.Dispose();
                m_TextY = null;
            }
            if (m_TextBubbleLimit != null)
            {
                m_TextBubbleLimit.Dispose();
                m_TextBubbleLimit = null;
            }
            if (m_TextState != null)
            {
                m_TextState.Dispose();
                m_TextState = null;
            }
            if (m_TextStep != null)
            {
                m_TextStep.Dispose();
                m_TextStep = null;
            }
            if (m_SwitchCorrection != null)
            {
                m_SwitchCorrection.Dispose();
                m_SwitchCorrection = null;
            }
            if (m_ButtonOK != null)
            {
                m_ButtonOK.Dispose();
                m_ButtonOK = null;
            }
            if (m_ButtonCancel != null)
            {
                m_ButtonCancel.Dispose();
                m_ButtonCancel = null;
            }
            if (m_ProgressBar != null)
            {
                m_ProgressBar.Dispose();
                m_ProgressBar = null;
            }

            base.OnDestroy();
        }
        #endregion 画面処理

        #region メニュー関連
        /// <summary>
        /// メニュー毎のＩＤをキーとした処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                // メニュー識別
                var selectMenuItem = OptionMenuItem.Settings;
                // When the sender does not map to a menu item, nothing happens; the Settings value
                // only initialises the ref argument.
                if (!SelectItemData.GetMenuItem(sender, ref selectMenuItem)) return;

                switch (selectMenuItem)
                {
                    case OptionMenuItem.Settings:
                        // アンテナ設定＆キャリブレーションへ遷移
                        StartFragmentEx(typeof(HardwareControlCalibSettingFragment));
                        break;
                    case OptionMenuItem.Antenna:
                        // アンテナ情報画面へ遷移
                        StartFragmentEx(typeof(HardwareControlAntennaGNSSFragment));
                        break;
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }
        #endregion メニュー関連

        #region イベント処理
        private async void OnButtonOK(object sender, EventArgs e)
        {
            // Disabled at once so a second tap cannot start a second calibration.
            m_ButtonOK.Enabled = false;
            // When there is no receiver or it is not connected, the screen is reset instead of
            // starting the calibration.
            if (GNSSControl?.ConnectionState != TSControl.TConnectionState.Connected)
            {
                // InitDisplay re-enables OK, so the user can try again once connected.
                InitDisplay();
                return;
            }

            GNSSControl.StartTiltSensorCalibration();
            // InitDisplay removes this subscription when calibration is cancelled, finishes or
            // fails.
            GNSSControl.TiltSensorCalibrationStateChanged += CalibrationStateChanged;
            // Back is blocked while calibrating; InitDisplay restores it.
            BackKeyMode = BackKeyType.None;

            // Checks every 200 ms for the confirmation request, sleeping on a pool thread so the
            // UI thread is not blocked while it waits.
            while (!m_IsWaitForConfirm)
            {
                await System.Threading.Tasks.Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(200);       //待つ
                });
            }
            // Cancel becomes available only once the receiver has asked for confirmation.
            m_ButtonCancel.Enabled = true;
        }

        private void DoConfirm()
        {
            // The confirmation is sent only while connected; otherwise the request is left
            // unanswered.
            if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connected)
            {
                GNSSControl.ConfirmTiltSensorCalibration();
            }
        }

        private void CalibrationStateChanged(object sender, CalibrationEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            switch (e.State)
            {
                // The confirmation flag is set before DoConfirm, which confirms right away without
                // asking the user. The flag also ends the wait loop in OnButtonOK.
                case GNSSControl.CalibrationState.ConfirmRequired:
                    m_TextInfo.Text = SetTextInfo();
                    m_IsWaitForConfirm = true;
                    DoConfirm();
                    break;
                case GNSSControl.CalibrationState.Canceled:
                    InitDisplay();
                    break;
                case GNSSControl.CalibrationState.End:
                    // When the last step ends, the screen resets and a completion toast is shown.
                    // Otherwise the step count goes up and the bar restarts at zero. With a step
                    // count of 1, the first End completes the calibration.
                    if (m_TiltSensorCalibrationStepsNowStep == GNSSControl.TiltSensorCalibrationStepCount)
                    {
                        // 終了
                        InitDisplay();
                        MesBox.ShowToast(AppResources.UtilityCalibration_Complete, Sound.CommonSound.Acceptation);
                    }
                    else
                    {
                        m_TiltSensorCalibrationStepsNowStep++;
                        m_ProgressBar.Progress = 0;
                    }
                    break;
                case GNSSControl.CalibrationState.Calibrating:
                    // Progress is copied as reported, with no scaling.
                    m_ProgressBar.Progress = e.Progress;
                    break;
            }
        }

        /// <summary>
        /// 初期設定
        /// </summary>
        private void InitDisplay()
        {
            // Resets everything one calibration run changes. It is called from OnStart, from OK
            // without a connection, and on cancel, completion and failure.
            m_TiltSensorCalibrationStepsNowStep = 1;

            m_TextInfo.Text = AppResources.UtilityIMUTiltSensorCalibration_1;

            m_IsWaitForConfirm = false;
            m_ButtonOK.Enabled = true;
            m_ButtonCancel.Enabled = false;
            m_ProgressBar.Progress = 0;

            if (GNSSControl != null)
            {
                // Detaching here means a reset screen gets no more calibration-state events until
                // OK subscribes again.
                GNSSControl.TiltSensorCalibrationStateChanged -= CalibrationStateChanged;
            }
            BackKeyMode = BackKeyType.Back;
        }

        private void OnButtonCancel(object sender, EventArgs e)
        {
            try
            {
                // Only the cancel request is sent here. The screen resets when the receiver
                // answers with the Canceled state.
                if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connected)
                {
                    GNSSControl.CancelTiltSensorCalibration();
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        private string SetTextInfo()
        {
            //マウントタイプが一体型になった為、STEP1のみしかキャリブレーションは実施しなくなった為、条件を修正
            //STEP1
            if (m_TiltSensorCalibrationStepsNowStep == 1)
            {
                // Shown in the info text when the receiver asks for confirmation.
                return AppResources.UtilityIMUTiltSensorCalibration_Doing;
            }
            // Any step other than 1 gets no info text.
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// 測量条件に合わせて衛星マスクを生成
        /// </summary>
        /// <returns></returns>
        internal GNSSSatelliteMask GetSatelliteMask()
        {
            // Builds the mask from a fresh read of the measure settings, taking the minimum
            // elevation from the vertical mask and each band or constellation flag from its
            // setting.
            var satelliteMask = new GNSSSatelliteMask();
            var io = new MeasureSettingGNSSPrmIO();
            io.Read();

            satelliteMask.MinimumAngle = io.LimitVerticalMask;

            satelliteMask.L2C = true;   // 常にON
            satelliteMask.L5 = io.SatelliteGPSL5;
            satelliteMask.Glonass = io.SatelliteGLONASS;
            satelliteMask.Qzss = io.SatelliteQZSS;
            satelliteMask.Galileo = io.SatelliteGALILEO;

            return satelliteMask;
        }

        #region 通信イベント

        /// <summary>
        /// 位置情報変更時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gnssControl_PositionChanged(object sender, EventArgs e)
        {
            // Enables OK only at Fine alignment with the pole within the limit and no calibration
            // running; without raw data the last known status is kept.
            if (GNSSControl.GNSSRawData != null)
            {
                // Stored in the field so tilt updates can use the latest status when they set the
                // OK button.
                m_AlignmentStatus = GNSSControl.GNSSRawData.AlignmentStatus;
                switch (m_AlignmentStatus)
                {
                    case IMUAlignmentStatus.NotAvailable:
                        m_ButtonOK.Enabled = false;
                        m_TextStep.Text = "---";
                        break;
                    case IMUAlignmentStatus.Unaligned:
                        m_ButtonOK.Enabled = false;
                        m_TextStep.Text = AppResources.UtilityIMUCalibration_Unaligned;
                        break;
                    case IMUAlignmentStatus.Coarse:
                        m_ButtonOK.Enabled = false;
                        m_TextStep.Text = AppResources.UtilityIMUTiltSensorCalibration_Coarse;
                        break;
                    case IMUAlignmentStatus.Fine:
                        // At Fine alignment, OK is enabled only when no confirmation is pending
                        // and the last tilt update was within the bubble limit.
                        m_ButtonOK.Enabled = (!m_IsWaitForConfirm && m_IsInBubbleLimit);
                        m_TextStep.Text = AppResources.UtilityIMUTiltSensorCalibration_Fine;
                        break;
                    // Any other status leaves the button and the text unchanged.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        ///キャリブレーション失敗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCalibrationFailed(object sender, EventArgs e)
        {
            // Shows the failure message, then resets the screen on the UI thread.
            MesBox.ShowToast(AppResources.UtilityCalibration_Failed);
            Activity.RunOnUiThread(() =>
            {
                InitDisplay();
            });
        }
        #endregion
    }
}
