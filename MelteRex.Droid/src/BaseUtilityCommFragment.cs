/*
 * Connects this app to a TS instrument and lets the user run a one-shot test distance measurement,
 * as an abstract base for connection-setting fragments. StartConnect (or the left button in test
 * mode) tears down any existing TSControl, shows a progress dialog, and runs DoConnect. DoConnect
 * calls the subclass's OnDoWork, then Connect, then routes the result to either the normal finish
 * path (EndModule) or the test-measure path (TestMeasureModule). The active TSControl lives on the
 * BaseApplication, so every step reads it fresh through the TSControl property rather than holding
 * a reference. Test measurement is a small state machine in TestStatus driven by
 * OnButtonLeftClick, SetButtonStatus and the MsrDistChanged callback.
 */
using System.Threading.Tasks;
using Android.App;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    /// <summary>
    /// ユーティリティー通信設定(Bluetooth)フラグメント基本クラス
    /// </summary>
    public abstract class BaseUtilityCommFragment : BaseFragment
    {
        /// <summary>
        /// Connection parameters used by the non-data-recorder path and by error reporting;
        /// subclasses fill it before starting a connection and return it from OnGetOrionInfo.
        /// </summary>
        protected TSControl.TInitializeOrionInfo OrionInfo;

        //'接続エラー種別(バッテリー異常)
        private const int ConnectErrorBattery = 2;

        //'テスト測定の状態を表す列挙型
        enum MsrTestStatus : int
        {
            /// <summary>
            /// Idle: the left button either starts a test connection or, if already connected, a
            /// measurement.
            /// </summary>
            None = 0,
            /// <summary>
            /// Connected and confirmed by the user; the next left-button press starts the
            /// measurement.
            /// </summary>
            MeasureStart = 1,
            /// <summary>
            /// A measurement is running; the next left-button press aborts it.
            /// </summary>
            Measureing = 2,
        }

        /// <summary>
        /// 通信設定接続情報を取得する
        /// </summary>
        /// <returns>通信設定接続情報</returns>
        protected abstract TSControl.TInitializeOrionInfo OnGetOrionInfo();

        /// <summary>
        /// 接続を試みる前に呼ばれるイベント
        /// </summary>
        protected abstract void OnDoWork();

        /// <summary>
        /// 画面が表示されてくるとき
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                // Each time the screen is shown, the test state is reset so the left button starts
                // from idle and a later connect is treated as a normal one.
                TestStatus = MsrTestStatus.None;
                IsMsrTest = false;
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnPause()
        {
            try
            {
                base.OnPause();

                if (this.TSControl != null)
                {
                    // Detaches the test-measure result handler added in TestMeasureStart, so
                    // results are not delivered while the fragment is paused.
                    GlobalData.TSControl.MsrDistChanged -= OnEdmDataReceived;
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// TsControlを取得・設定する
        /// </summary>
        protected TSControl TSControl
        {
            get
            {
                // Returns null while the fragment is detached from its activity or the application
                // is not a BaseApplication; callers must null-check.
                if (this.Activity != null && this.Activity.Application != null)
                {
                    BaseApplication app = this.Activity.Application as BaseApplication;
                    if (app != null)
                        return app.TSControl;
                }
                return null;
            }
            set
            {
                // Under the same conditions the setter silently does nothing, so assigning null
                // here only clears the application's instance when attached.
                if (this.Activity != null && this.Activity.Application != null)
                {
                    BaseApplication app = this.Activity.Application as BaseApplication;
                    if (app != null)
                        app.TSControl = value;
                }
            }
        }

        /// <summary>
        /// 接続処理を開始する
        /// </summary>
        protected void StartConnect()
        {
            StartConnectMain(false);
        }

        /// <summary>
        /// 接続処理を開始する
        /// </summary>
        /// <param name="isMsrTest">テスト接続か否か(true:テスト接続、false:テスト接続でない)</param>
        private void StartConnectMain(bool isMsrTest)
        {
            // Recorded before connecting because DoConnect reads it after the await to choose
            // between the normal finish and the test-measure path.
            IsMsrTest = isMsrTest;

            //' TSControl切断(残っていれば)
            BaseApplication app = this.Activity.Application as BaseApplication;
            TSControl control = TSControl;
            // Any previous instance is unsubscribed from the same event that EndModuleCommSuccess
            // subscribed to (Bluetooth event in data recorder mode, general event otherwise), then
            // disconnected, so the old control stops calling the application handler.
            if (control != null)
            {
                if (TSControl.IsDataRecorderMode)
                {
                    control.BluetoothConnectionChanged -= app.OnConnectionChanged;
                }
                else
                {
                    control.ConnectionChanged -= app.OnConnectionChanged;
                }

                control.Disconnect();
                control = null;
                // Clears the message box's reference too, so nothing keeps using the disconnected
                // control.
                MesBox.TSControl = null;
            }
            //' ダイアログ
            Progress = new CustomProgressDialog(this.Activity);
            Progress.Message = AppResources.Communications_Connecting;
            // DoConnect runs through the progress dialog, which stays visible until DoConnect
            // dismisses it after the connection attempt.
            Progress.Show(new System.Threading.ThreadStart(DoConnect));
        }

        /// <summary>
        /// 接続処理を開始する
        /// </summary>
        private async void DoConnect()
        {
            try
            {
                // Subclass hook runs first so it can prepare state before OnGetOrionInfo is read
                // inside Connect.
                OnDoWork();

                bool res = await Connect();
                // Dismissed before the follow-up steps because they may show dialogs or open other
                // fragments.
                Progress.Dismiss();

                if (!IsMsrTest)
                {
                    EndModule(res);
                }
                else
                {
                    TestMeasureModule(res);
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 接続処理を開始する
        /// </summary>
        private async Task<bool> Connect()
        {
            // Stays false if the activity's application is not a BaseApplication or no TSControl
            // is created, so those cases report as a failed connection.
            bool res = false;

            try
            {
                BaseApplication app = this.Activity.Application as BaseApplication;
                if (app != null)
                {
                    //' TSControlインスタンス生成
                    app.TSControl = Utility.CreateTSContorol();

                    if (TSControl != null)
                    {
                        //'データコレクタモードの場合
                        if (TSControl.IsDataRecorderMode)
                        {
                            //'接続する
                            BluetoothDevicePrmIO io = new BluetoothDevicePrmIO();

                            //'パラメータ読込み
                            io.Read();
                            // In data recorder mode the saved TS Bluetooth address is the only
                            // target; with no saved address the attempt fails without trying to
                            // connect.
                            if (!string.IsNullOrEmpty(io.BTAddressTS))
                            {
                                res = await app.TSControl.ConnectBT(io.BTAddressTS, true, false);
                            }
                            else 
                            {
                                res = false;
                            }
                        }
                        else
                        {
                            // Otherwise the subclass supplies the connection parameters and the
                            // control chooses how to connect from them.
                            TSControl.TInitializeOrionInfo orionInfo = OnGetOrionInfo();
                            res = await app.TSControl.AutoConnect(orionInfo);

                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are shown to the user and reported as failure, so DoConnect still
                // dismisses the dialog and runs the error path.
                MesBox.ShowUnexpected(ex);
                res = false;
            }

            return res;
        }

        /// <summary>
        /// 接続処理を終了する
        /// </summary>
        /// <param name="res">接続処理の結果</param>
        private void EndModule(bool res)
        {
            //' 接続処理の成否を確認する。
            if (res)
            {
                // On success the application is subscribed to connection changes and the next
                // screen is chosen; on failure the TSControl is discarded.
                EndModuleCommSuccess();
            
            }
            else
            {
                // true makes the error path close this module after the message.
                EndModuleCommError(true);
            }
        }

        /// <summary>
        /// 接続の終了処理 -
        /// </summary>
        private void EndModuleCommSuccess()
        {
            TSControl control = TSControl;
            BaseApplication app = this.Activity.Application as BaseApplication;

            // Does nothing if the fragment lost its activity during the connection.
            if (control != null && app != null)
            {
                //'データコレクタモードの場合
                if (TSControl.IsDataRecorderMode)
                {
                    //'接続状態更新
                    control.BluetoothConnectionChanged += app.OnConnectionChanged;
                    //'成功ブザー
                    Sound.Play(Sound.CommonSound.TSC2_ConnectionCompleted);
                    //'データ同期が一致している場合
                    if (Utility.IsSameSyncData(control.SyncData))
                    {
                        //'画面を閉じる
                        FinishModule();
                    }
                    else
                    {
                        // If the instrument's sync data differs from the local data, the sync
                        // detail screen is shown instead of closing, so the user sees the
                        // difference first.
                        StartFragmentEx(typeof(UtilityCommSyncDataDetailFragment));
                    }
                }
                else
                {
                    //'接続状態更新
                    control.ConnectionChanged += app.OnConnectionChanged;
                    //'成功ブザー
                    Sound.Play(Sound.CommonSound.TSC2_ConnectionCompleted);
                    // Non-recorder mode pushes the app's measurement parameters to the instrument
                    // before opening the bubble screen.
                    Utility.SetParameter(control);

                    StartFragmentEx(typeof(UtilityBubbleFragment));
                }
            }
        }

        /// <summary>
        /// 接続の終了処理(Error) -
        /// </summary>
        /// <param name="mode">既存画面を削除するか否か(true:既存画面を削除しない,false:既存画面を削除する)</param>
        private void EndModuleCommError(bool mode)
        {
            if (this.Activity != null)
            {
                // Runs on the UI thread because it is reached from DoConnect and shows dialogs.
                this.Activity.RunOnUiThread(async () =>
                {
                    TSControl control = TSControl;
                    BaseApplication app = this.Activity.Application as BaseApplication;

                    if (control != null && app != null)
                    {
                        //'エラー理由確認
                        if (control.ConnectError != ConnectErrorBattery)
                        {
                            //'一般のエラー
                            if (TSControl.IsDataRecorderMode)
                            {
                                // Data recorder mode and Bluetooth connections get the plain
                                // failure message; other connections get a message asking the user
                                // to check the channel ID.
                                await MesBox.ShowErrorAsync(AppResources.CommunicationsMsg_ConnectFail);
                            }
                            else if (OrionInfo.bEnableBT)
                            {
                                await MesBox.ShowErrorAsync(AppResources.CommunicationsMsg_ConnectFail);
                            }
                            else
                            {
                                await MesBox.ShowErrorAsync(AppResources.CommunicationsMsg_ConnectFailCheckChannelID);
                            }

                        }
                        else
                        {
                            //'バッテリー異常の場合
                            await MesBox.ShowErrorAsync(AppResources.CommunicationsMsg_ConnectFailCheckBattery);
                        }

                        //' 切断
                        control.Disconnect();
                        //' TSControl削除
                        TSControl = null;
                        // The failed control is disconnected and cleared from both the application
                        // and the message box, so the next attempt starts from nothing.
                        MesBox.TSControl = null;

                        // The normal connect passes true and closes the module; the test path
                        // passes false and stays on this screen so the user can retry.
                        if (mode)
                        {
                            //' 終了処理
                            FinishModule();

                        }

                    }
                });
            }
        }


        /// <summary>
        /// TS測定機能テストモジュール -
        /// </summary>
        /// <param name="res">接続処理の結果(true:成功、false:失敗)</param>
        private void TestMeasureModule(bool res)
        {
            // The current control is checked as well as the result, since a failed or cleared
            // connection leaves it null.
            TSControl control = TSControl;
            //' 接続処理の成否を確認する。
            if (res && control != null)
            {
                TestMeasureStart();
                return;
            }

            // Test connection failed: the error path runs without closing the screen.
            EndModuleCommError(false);
        }


        /// <summary>
        /// 測定テストの初期設定を行う
        /// </summary>
        private void TestMeasureStart()
        {
            if (this.Activity != null)
            {
                // UI-thread work because it registers handlers, changes the button and shows a
                // question dialog.
                Activity.RunOnUiThread(async () =>
                {
                    //'コンテキスト取得
                    TSControl.Activity = this.Activity;

                    //'測定イベント登録
                    TSControl.MsrDistChanged += OnEdmDataReceived;

                    //'測定パラメータショートカットの取得と設定
                    //'今の画面情報からでは，反映できないので直接設定する
                    TSControl.CorrectionTilt = TSControl.CorrectionTiltValue.OFF;
                    // Fixed test settings: tilt correction off, axis correction on, target type
                    // P_OFF, matching the target passed to MeasureStartDist in TestMeasure.
                    TSControl.CorrectionAxis = TSControl.CorrectionValue.ON;
                    TSControl.TargetType = TSControl.MsrTarget.P_OFF;

                    //'接続成功ブザー
                    Sound.Play(Sound.CommonSound.TSC2_ConnectionCompleted);

                    // If the user agrees, the state moves to MeasureStart and the left-button
                    // handler is invoked directly, which starts the measurement and moves to
                    // Measureing; declining leaves the connection open in the idle state.
                    if (await MesBox.ShowQuestionAsync(AppResources.CommuicationsMsg_CheckMeasure))
                    {
                        TestStatus = MsrTestStatus.MeasureStart;
                        SetButtonStatus(TestStatus);
                        OnButtonLeftClick(this, System.EventArgs.Empty);
                    }
                    else
                    {
                        TestStatus = MsrTestStatus.None;
                    }
                });
            }
        }

        /// <summary>
        /// 左ボタンをクリックしたときの呼ばれるイベント
        /// </summary>
        protected override void OnButtonLeftClick(object sender, System.EventArgs e)
        {
            try
            {
                switch (TestStatus)
                {
                    //測定開始ボタンを押下しても、先にTSの接続確認が必要
                    case MsrTestStatus.None:
                        {
                            // A test connection is only made when no control exists; with one
                            // already present, the measurement starts at once and the state ends
                            // as Measureing.
                            if (TSControl == null)
                            {
                                StartConnectMain(true);
                            }
                            else
                            {
                                TestStatus = MsrTestStatus.MeasureStart;
                                SetButtonStatus(TestStatus);
                                TestMeasure();
                                // SetButtonStatus is called only for MeasureStart here, so the
                                // button keeps the abort caption while measuring.
                                TestStatus = MsrTestStatus.Measureing;
                            }
                        }
                        break;
                    //測定開始ボタン
                    case MsrTestStatus.MeasureStart:
                        // Reached from the user's confirmation in TestMeasureStart, which already
                        // set the button to its abort state.
                        TestMeasure();
                        TestStatus = MsrTestStatus.Measureing;

                        break;
                    //測定中断ボタン
                    case MsrTestStatus.Measureing:
                        TestStatus = MsrTestStatus.None;
                        SetButtonStatus(TestStatus);
                        // Abort: the state and button return to idle before the instrument is told
                        // to stop.
                        TSControl.MeasureStopDist();
                        break;
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 測定処理
        /// </summary>
        private void TestMeasure()
        {
            TSControl control = TSControl;
            if (control != null)
            {
                //'測定中の場合，中止'
                if (control.MeasureDistStatus.Measuring == TSControl.MeasuringType.MEASURING)
                {
                    // Any running distance measurement is stopped first so the new standard
                    // measurement starts cleanly.
                    TSControl.MeasureStopDist();
                }

                //'[TS] 測定実行'
                TSControl.MeasureStartDist(TSControl.MsrMode.STANDORD, TSControl.MsrTarget.P_OFF, false);
            }
        }

        /// <summary>
        /// TS測定機能テスト測定結果取得処理
        /// </summary>
        /// <param name="sender">イベントが発生したオブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void OnEdmDataReceived(object sender, MsrDistEventArgs e)
        {
            try
            {
                if (this.Activity != null)
                {
                    // The event may arrive off the UI thread, so state and button updates are
                    // posted to it.
                    this.Activity.RunOnUiThread(() =>
                    {
                        //'測定モードの場合のみ処理する'
                        if (e.EventType == MsrDistEventType.MEASURE)
                        {
                            TSControl control = TSControl;
                            if (control != null)
                            {
                                //'状態変更'
                                TestStatus = MsrTestStatus.None;
                                // Returning to idle lets the next left-button press start a new
                                // measurement on the existing connection.
                                SetButtonStatus(TestStatus);

                                //'測定処理'
                                Sound.Play(Sound.CommonSound.Measure);

                                MesBox.ShowToast(AppResources.CommunicationsMsg_MeasureSuccess);

                                //'測定中の場合，中止'
                                if (control.MeasureDistStatus.Measuring == TSControl.MeasuringType.MEASURING)
                                {
                                    //'[TS] 測定中止'
                                    TSControl.MeasureStopDist();
                                }
                            }
                        }
                    });
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 測定テストの終了/測定開始状態に変更する
        /// </summary>
        /// <param name="status">ボタン状態</param>
        private void SetButtonStatus(MsrTestStatus status)
        {
            switch (status)
            {
                //'測定開始
                case MsrTestStatus.MeasureStart:
                    // While a measurement can be aborted, the left button reads as abort and the
                    // OK button is disabled.
                    ButtonLeftCaption = AppResources.CommonCaption_Abort;
                    EnabledButtonOK = false;
                    break;

                //'測定終了
                case MsrTestStatus.None:
                case MsrTestStatus.Measureing:
                    // Both idle and measuring show the measure-confirm caption with OK enabled.
                    ButtonLeftCaption = AppResources.Communications_MsrConfirm;
                    EnabledButtonOK = true;
                    break;
            }
        }

        //テスト接続か否か
        private bool IsMsrTest
        {
            // true only for connections started by the left button in the idle state.
            get;
            set;
        }

        //テスト処理有無
        private MsrTestStatus TestStatus
        {
            // Set back to None on every resume and after each received measurement.
            get;
            set;
        }
    }
}
