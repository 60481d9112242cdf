/*
 * Runs a multi-step bias calibration of the GNSS receiver from one screen. OK starts the
 * calibration on a connected receiver and subscribes to its state changes. A Start state shows the
 * text and image for the current step and confirms it. Succeeded advances the step until it equals
 * the receiver's step count, Processing moves the progress bar, and End or a failure resets the
 * display. The shared fields m_BiasCalibrationNowStep and m_IsWaitForConfirm tie the OK handler,
 * the state handler and InitDisplay together. Failure events are subscribed only between resume
 * and pause, and pausing while a step waits for confirmation sends a cancel.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Environment = System.Environment;

namespace MelteRex.Droid
{
    /// <summary>
    /// アプリケーションフラグメントクラス
    /// </summary>
    public class UtilityBiasCalibrationFragment : BaseDependOnOSFragment
    {
        /// <summary>
        /// オプションメニュー
        /// </summary>
        public enum OptionMenuItem
        {
            Settings
        }
        /// <summary>View 座標保存用</summary>
        private Rect m_PointXY = new Rect();
        /// <summary>
        /// The layout inflated in OnCreateView. OnStart looks up every child view from it, so it
        /// must be set before start.
        /// </summary>
        private View m_View;
        private ImageView m_Image;
        private TextView m_TextX;
        private TextView m_TextY;
        private TextView m_TextStep;
        private TextView m_TextInfo;
        private Switch m_SwitchCorrection;
        private Button m_ButtonOK;
        private Button m_ButtonCancel;
        private ProgressBar m_ProgressBar;
        /// <summary>
        /// Set when the receiver reports Start and cleared by InitDisplay. OnButtonOK polls it
        /// before enabling Cancel, and OnPause sends a cancel while it is true.
        /// </summary>
        private bool m_IsWaitForConfirm;
        /// <summary>
        /// The step shown to the user, counting from 1. Values 1 to 9 pick the texts in
        /// SetTextInfo. InitDisplay resets it to 1, and each Succeeded before the last step
        /// increments it.
        /// </summary>
        private int m_BiasCalibrationNowStep = 1;
        /// <summary>
        /// Taken from GlobalData.GNSSControl when the view is created, and given the hosting
        /// activity at that point.
        /// </summary>
        private GNSSControl GNSSControl { get; set; }
        private List<SelectItemData> Option => new List<SelectItemData>
        {
        };

        /// <summary>
        /// フラグメントビュー作成をリクエストするときのコールバック
        /// </summary>
        /// <param name="inflater">LayoutInflater</param>
        /// <param name="container">ViewGroup</param>
        /// <param name="savedInstanceState">フラグメントの以前保存状態</param>
        /// <returns>フラグメント用に作成したView</returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // When no receiver control is present, GNSSControl stays null; the Cancel path
                // dereferences it without a check.
                if (GlobalData.GNSSControl != null)
                {
                    this.GNSSControl = GlobalData.GNSSControl;
                    this.GNSSControl.Activity = this.Activity;
                }
                // Inflated without attaching to the container. If inflation gives null, the base
                // view is used instead.
                this.m_View = inflater.Inflate(Resource.Layout.UtilityBiasCalibration, container, false);
                if (this.m_View == null)
                {
                    this.m_View = base.OnCreateView(inflater, container, savedInstanceState);
                }
                ((AppCompatActivity)this.Activity).SupportActionBar.Title = AppResources.UtilityBiasCalibration_Title;
                // The menu data is rebuilt from Option, and the activity is asked to redraw its
                // menu so that the menu matches this screen.
                var menuDatas = GetOptionMenuDatas(this.Option);
                this.OptionMenuDatas = menuDatas;
                if (this.Activity != null)
                {
                    this.Activity.InvalidateOptionsMenu();
                }
                return this.m_View;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
            // Reached only after an exception, in which case the fragment gets no view.
            return null;
        }

        /// <summary>
        /// フラグメントが開始されたことをアクティビティに通知したときのコールバック
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // Views are looked up and handlers attached on every start; each handler is
                // removed first so a stop and restart leaves a single Click handler.
                this.m_Image = this.m_View.FindViewById<ImageView>(Resource.Id.imageView1);
                this.m_TextX = this.m_View.FindViewById<TextView>(Resource.Id.textViewItemValue1);
                this.m_TextY = this.m_View.FindViewById<TextView>(Resource.Id.textViewItemValue2);
                this.m_ButtonOK = this.m_View.FindViewById<Button>(Resource.Id.buttonOK);
                this.m_ButtonOK.Click -= OnButtonOK;
                this.m_ButtonOK.Click += OnButtonOK;
                this.m_ButtonCancel = this.m_View.FindViewById<Button>(Resource.Id.buttonCancel);
                this.m_ButtonCancel.Enabled = false;
                this.m_ButtonCancel.Click -= OnButtonCancel;
                this.m_ButtonCancel.Click += OnButtonCancel;
                this.m_ProgressBar = this.m_View.FindViewById<ProgressBar>(Resource.Id.progressBar1);
                // Progress values from Processing events are shown against a fixed maximum of 100.
                this.m_ProgressBar.Max = 100;
                this.m_TextInfo = this.m_View.FindViewById<TextView>(Resource.Id.textViewItemInfo);
                this.m_TextStep = this.m_View.FindViewById<TextView>(Resource.Id.textViewStep);
                // InitDisplay writes to every view looked up above, so it must run after all the
                // FindViewById calls. It resets the step, texts, buttons and progress.
                InitDisplay();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// アクティビティが実行モードに入った時の処理
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                if (this.GNSSControl != null)
                {
                    // Subscribed on resume and removed on pause, so a paused screen gets no
                    // failure callbacks and repeated resumes do not stack handlers.
                    this.GNSSControl.OnCalibrationFailed += OnCalibrationFailed;
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// アクティビティが実行モードから終了した時の処理
        /// </summary>
        public override void OnPause()
        {
            try
            {
                base.OnPause();
                // Leaving the screen while a step waits for confirmation sends a cancel to the
                // receiver.
                if (this.m_IsWaitForConfirm)
                {
                    OnButtonCancel(null, new EventArgs());
                }
                if (this.GNSSControl != null)
                {
                    this.GNSSControl.OnCalibrationFailed -= OnCalibrationFailed;
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// フラグメント破棄
        /// </summary>
        public override void OnDestroy()
        {
            if (this.m_Image != null)
            {
                this.m_Image.Dispose();
                this.m_Image = null;
            }
            if (this.m_TextX != null)
            {
                this.m_TextX.Dispose();
                this.m_TextX = null;
            }
            if (this.m_TextY != null)
            {
                this.m_TextY.Dispose();
                this.m_TextY = null;
            }
            if (this.m_TextStep != null)
            {
                this.m_TextStep.Dispose();
                this.m_TextStep = null;
            }
            if (this.m_SwitchCorrection != null)
            {
                this.m_SwitchCorrection.Dispose();
                this.m_SwitchCorrection = null;
            }
            if (this.m_ButtonOK != null)
            {
                this.m_ButtonOK.Dispose();
                this.m_ButtonOK = null;
            }
            if (this.m_ButtonCancel != null)
            {
                this.m_ButtonCancel.Dispose();
                this.m_ButtonCancel = null;
            }
            if (this.m_ProgressBar != null)
            {
                this.m_ProgressBar.Dispose();
                this.m_ProgressBar = null;
            }
            base.OnDestroy();
        }

        /// <summary>
        /// オプション選択時の処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントデータを格納するクラス</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);
                // Settings is only a starting value. GetMenuItem overwrites it through ref when
                // the sender maps to a menu item.
                OptionMenuItem menuItem = OptionMenuItem.Settings;
                if (SelectItemData.GetMenuItem<OptionMenuItem>(sender, ref menuItem))
                {
                    switch (menuItem)
                    {
                        // ハードウェアコントロール測定設定
                        case OptionMenuItem.Settings:
                            {
                                StartFragmentEx(typeof(HardwareControlCalibSettingFragment));
                                break;
                            }
                    }
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        /// <summary>
        /// OKボタン押下イベント
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private async void OnButtonOK(object sender, EventArgs e)
        {
            // With no receiver control, the tap does nothing and OK stays enabled.
            if (this.GNSSControl == null)
            {
                return;
            }
            // OK is disabled first so that repeated taps cannot start a second run. InitDisplay
            // enables it again.
            this.m_ButtonOK.Enabled = false;
            if (this.GNSSControl.ConnectionState == TSControl.TConnectionState.Connect)
            {
                this.GNSSControl.StartBiasCalibration();
                // InitDisplay detaches this handler when the run ends, completes or fails, so each
                // OK press adds one subscription.
                this.GNSSControl.BiasCalibrationStateChanged += CalibrationStateChanged;
            }
            else
            {
                // When the receiver is not connected, no calibration starts and the screen resets,
                // which enables OK again.
                InitDisplay();
                return;
            }
            // The Back key is blocked while the calibration runs. InitDisplay restores it.
            this.BackKeyMode = BackKeyType.None;
            // Polls every 200 ms, waiting off the UI thread, until a Start state sets
            // m_IsWaitForConfirm. Only then is Cancel enabled.
            while (!this.m_IsWaitForConfirm)
            {
                await Task.Run(() => { Thread.Sleep(200); });
            }
            this.m_ButtonCancel.Enabled = true;
        }

        /// <summary>
        /// 確定
        /// </summary>
        private void DoConfirm()
        {
            // Confirmation is sent only to a connected receiver. Otherwise the step is left
            // unconfirmed.
            if (this.GNSSControl.ConnectionState == TSControl.TConnectionState.Connect)
            {
                this.GNSSControl.ConfirmBiasCalibration();
            }
        }

        /// <summary>
        /// キャリブレーションステータス変更イベント
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void CalibrationStateChanged(object sender, CalibrationEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            switch (e.State)
            {
                // On Start, the step text and image are set for the current step before the wait
                // flag is raised and the step is confirmed.
                case GNSSControl.CalibrationState.Start:
                    {
                        this.m_TextInfo.Text = SetTextInfo();
                        this.m_IsWaitForConfirm = true;
                        DoConfirm();
                        break;
                    }
                // 完了
                case GNSSControl.CalibrationState.End:
                    {
                        InitDisplay();
                        break;
                    }
                // キャリブレーション進行中
                case GNSSControl.CalibrationState.Succeeded:
                    {
                        // A success on the final step completes the run. For example, with a step
                        // count of 3, successes at steps 1 and 2 move the counter to 2 and then 3
                        // and clear the bar, and the success at step 3 resets the display and
                        // shows the completion toast.
                        if (this.m_BiasCalibrationNowStep == this.GNSSControl.BiasCalibrationStepCount)
                        {
                            InitDisplay();
                            MesBox.ShowToast(AppResources.UtilityCalibration_Complete, Sound.CommonSound.Tap);
                        }
                        else
                        {
                            this.m_BiasCalibrationNowStep++;
                            this.m_ProgressBar.Progress = 0;
                        }
                        break;
                    }
                // プログレスバー進捗状況更新
                case GNSSControl.CalibrationState.Processing:
                    {
                        // The receiver's progress value goes straight to the bar.
                        this.m_ProgressBar.Progress = e.Progress;
                        break;
                    }
            }
        }

        /// <summary>
        /// 表示リセット
        /// </summary>
        private void InitDisplay()
        {
            // Called on start, on End, after the last success and after a failure. It changes
            // views, which is why OnCalibrationFailed posts it to the UI thread.
            this.m_BiasCalibrationNowStep = 1;
            this.m_Image.SetImageDrawable(AppResources.GetImage(Resource.Drawable.calibrationstep1));
            this.m_TextStep.Text = string.Empty;
            this.m_TextInfo.Text = AppResources.UtilityCalibration_Start;
            this.m_IsWaitForConfirm = false;
            this.m_ButtonOK.Enabled = true;
            this.m_ButtonCancel.Enabled = false;
            this.m_ProgressBar.Progress = 0;
            if (this.GNSSControl != null)
            {
                // Removing a handler that is not attached has no effect, so this also holds when
                // no run was started.
                this.GNSSControl.BiasCalibrationStateChanged -= CalibrationStateChanged;
            }
            this.BackKeyMode = BackKeyType.Back;
        }

        /// <summary>
        /// Cancelボタン押下イベント
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void OnButtonCancel(object sender, EventArgs e)
        {
            try
            {
                // A cancel is sent only while connected. This method does not reset the display
                // itself.
                if (this.GNSSControl.ConnectionState == TSControl.TConnectionState.Connect)
                {
                    this.GNSSControl.CancelBiasCalibration();
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        /// <summary>
        /// 表示テキストセット
        /// </summary>
        private string SetTextInfo()
        {
            // The step label is filled with the current counter, so step 3 puts "3" into the
            // format.
            this.m_TextStep.Text = string.Format(AppResources.UtilityCalibration_Step, this.m_BiasCalibrationNowStep.ToString());
            // Steps 1, 2 and 9 keep the current image, while steps 3 to 8 set their own picture.
            // Any value outside 1 to 9 gives empty text.
            switch (this.m_BiasCalibrationNowStep)
            {
                // 初期化
                case 1:
                {
                    return AppResources.UtilityCalibration_Init;
                }
                // Horizontal1回目
                case 2:
                {
                    return AppResources.UtilityBiasCalibration_1;
                }
                // Horizontal2回目
                case 3:
                {
                    this.m_Image.SetImageDrawable(AppResources.GetImage(Resource.Drawable.calibrationstep3));
                    return AppResources.UtilityBiasCalibration_2 + Environment.NewLine + AppResources.UtilityBiasCalibration_Progress;
                }
                // Horizontal3回目
                case 4:
                {
                    this.m_Image.SetImageDrawable(AppResources.GetImage(Resource.Drawable.calibrationstep2));
                    return AppResources.UtilityBiasCalibration_3 + Environment.NewLine + AppResources.UtilityBiasCalibration_Progress;
                }
                // Horizontal4回目
                case 5:
                {
                    this.m_Image.SetImageDrawable(AppResources.GetImage(Resource.Drawable.calibrationstep8));
                    return AppResources.UtilityBiasCalibration_4 + Environment.NewLine + AppResources.UtilityBiasCalibration_Progress;
                }
                // Horizontal5回目
                case 6:
                {
                    this.m_Image.SetImageDrawable(AppResources.GetImage(Resource.Drawable.calibrationstep9));
                    return AppResources.UtilityBiasCalibration_5 + Environment.NewLine + AppResources.UtilityBiasCalibration_Progress;
                }
                // Vertical
                case 7:
                {
                    this.m_Image.SetImageDrawable(AppResources.GetImage(Resource.Drawable.calibrationstep5));
                    return AppResources.UtilityBiasCalibration_6;
                }
                // Confirm
                case 8:
                {
                    this.m_Image.SetImageDrawable(AppResources.GetImage(Resource.Drawable.calibrationstep1));
                    return AppResources.UtilityBiasCalibration_7;
                }
                // 終了
                case 9:
                {
                    return AppResources.UtilityCalibration_End;
                }
                default:
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// キャリブレーション失敗イベント
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        private void OnCalibrationFailed(object sender, EventArgs e)
        {
            MesBox.ShowToast(AppResources.UtilityCalibration_Failed);
            // The toast is shown first. The display reset is posted with RunOnUiThread because it
            // changes views.
            this.Activity.RunOnUiThread(() =>
            {
                InitDisplay();
            });
        }
    }
}
