/*
 * Serves as the process-wide application object that screens reach to share state: the current
 * Activity, the TS or GNSS control, the selection and many logic objects handed from one screen to
 * the next. The constructor builds JobLogic, opens the registry database and reads the current
 * TargetSetData. A lost instrument connection arrives at OnConnectionChanged, which detaches
 * itself, asks the user and, under a progress dialog, runs DoReconnect. Success reattaches the
 * handler and closes or replaces control screens, while a decline or failure goes through
 * DoReconnect_Failed. ConnectInstrumnetStylePrmIO.IsGNSS picks the TS or GNSS branch in each step,
 * and m_IsShowMsg keeps these prompts from overlapping.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DataExchange;
using ObveDex.Mobile.DBManager;
using System.Xml.Serialization;
using Android.Locations;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Widget;
using AlertDialog = Android.App.AlertDialog;

namespace MelteRex.Droid
{
    /// <summary>
    /// Marks the class as the Android application; the runtime creates it through the IntPtr and
    /// JniHandleOwnership constructor below, so all setup lives there.
    /// </summary>
    [Application]
    public class BaseApplication : Application
    {
        #region ==================== 列挙型 ====================
        /// <summary>
        /// Records which cross-section width screen is active, through XSectionDisplayType; None is
        /// the first member, so an unset property reads as None.
        /// </summary>
        public enum SurveyXSectionDisplayType
        {
            None,   // なし
            DataEditXSecWidthXSecManagerEditTabFragment,    // 断面情報編集の幅の編集タブ
            SurveyXSectionWidthStationBSTabFragment,        // 現場観察の断面情報編集画面のIS,BSタブ
            DataEditXSecWidthXSecManagerFragment,   // 断面情報編集の幅の編集タブ
            SurveyXSectionWidthNormalPrmTabFragment,        // 現場観察の断面情報編集画面の中心線編集タブ
            SurveyXSectionWidthFirstPrmTabFragment,         // 現場観察の断面情報編集画面の中心線編集初回タブ
        }
        #endregion

        #region ==================== プロパティ ====================
        /// <summary>
        /// Progress dialog shown while DoReconnect runs; it is created in the UI callback of
        /// OnConnectionChanged, and DoReconnect dismisses it, so DoReconnect expects it to be set.
        /// </summary>
        private CustomProgressDialog m_Progress;
        /// <summary>
        /// True while a disconnect prompt or reconnect is under way. While it is set, IsReconnect
        /// drops connection events and CheckConnectedTS and CheckConnectedGNSS skip their error
        /// dialog. CommDisconnect, DoReconnect, the declined prompt and non-disconnect events reset
        /// it.
        /// </summary>
        private bool m_IsShowMsg;
        /// <summary>
        /// 
        /// </summary>
        public bool PointNameUpdate { get; set; } = true;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="javaReference"></param>
        /// <param name="transfer"></param>
        public BaseApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            // Created first because the registry path below comes from JobLogic.GetFolderPath and
            // DataCenter reads through JobLogic.
            JobLogic = new JobLogic();

            DBConnectionForRegistry = new DBConnection();
            string basePath = JobLogic.GetFolderPath(ConstantData.AppPath);
            string path = String.Empty;
            // When ConstantData.CopyRegistryFile returns true, the registry file is opened under
            // ConstantData.AppRegistryPath; otherwise it is taken from the application folder
            // returned by GetFolderPath.
            if (ConstantData.CopyRegistryFile())
            {
                path = System.IO.Path.Combine(ConstantData.AppRegistryPath, ConstantData.RegistryFile);
            }
            else
            {
                path = System.IO.Path.Combine(basePath, ConstantData.RegistryFile);
            }
            // Registry access goes through DBConnectionForRegistry, and this runs before
            // TargetSetReg.ReadCurrent at the end of the constructor.
            RegistryMgr.Initialize(DBConnectionForRegistry, path);

            // Starts with no instrument control and no current Activity, both set later through
            // their public setters; DisplayID starts at 1.
            TSControl = null;
            GNSSControl = null;
            DisplayID = 1;
            SelectData = new SelectData();
            Activity = null;
            TargetSetData = TargetSetReg.ReadCurrent();
            IOErrorInfo = new ErrorInfo();
        }

        /// <summary>
        /// 登録データ参照用
        /// </summary>
        private DBConnection DBConnectionForRegistry { get; set; }

        /// <summary>
        /// データセンターを取得する。
        /// </summary>
        public DataCenter DataCenter { get { return JobLogic.DataCenter; } }

        /// <summary>
        /// ジョブロジック
        /// </summary>
        public JobLogic JobLogic { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public DataEditLogic DataEditLogic { get; set; }
        /// <summary>
        /// 
        /// </summary>
        public SurveyFormCtrlLogic SurveyFormCtrlLogic { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public BatterRailLogic BatterRailLogic { get; set; }

        /// <summary>
        /// 座標系放送ロジック
        /// </summary>
        public StakeoutLogic StakeoutLogic { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public RemoteData RemoteData { get; set; }

        /// <summary>
        /// TS制御
        /// </summary>
        public TSControl TSControl { get; set; }

        /// <summary>
        /// GNSS制御
        /// </summary>
        public GNSSControl GNSSControl { get; set; }

        /// <summary>
        /// 測定開始しているかのフラグ（GNSS）
        /// </summary>
        public bool IsGNSSStartSurvey { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public bool ShowBatteryLevelWaning { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public bool IsShowHardWare { get; set; }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mode"></param>
        public void CommDisconnect(GNSSControl.DisconnectMode mode = GNSSControl.DisconnectMode.NoDisconnect)
        {
            // Handlers are removed through the application object reached from Activity; its
            // OnConnectionChanged must be the same delegate that was attached for the removal to
            // take effect.
            var application = Activity.Application as BaseApplication;
            if (!ConnectInstrumnetStylePrmIO.IsGNSS)
            {
                // TS
                var comm = this.TSControl;
                if (comm != null)
                {
                    // In data recorder mode the handler hangs on BluetoothConnectionChanged,
                    // otherwise on ConnectionChanged, so removal must use the same event that
                    // DoReconnect attaches to.
                    if (TSControl.IsDataRecorderMode)
                    {
                        comm.BluetoothConnectionChanged -= application.OnConnectionChanged;
                    }
                    else
                    {
                        comm.ConnectionChanged -= application.OnConnectionChanged;
                    }
                    comm.Disconnect();
                    comm = null;
                    // MesBox also holds the TS control and is cleared here, as in
                    // TSNotifyDisconnect and DoReconnect_Failed.
                    MesBox.TSControl = null;
                }
            }
            else
            {
                // GNSS
                var comm = this.GNSSControl;
                if (comm != null)
                {
                    comm.ConnectionChanged -= application.OnConnectionChanged;
                    // mode is passed through to the GNSS control and defaults to NoDisconnect, the
                    // same mode DoReconnect_Failed uses.
                    comm.Disconnect(mode);
                    comm = null;
                }
            }
            // Resets the prompt guard and the battery warning and GNSS measurement flags, so a
            // later connection can prompt again and starts with no measurement running.
            m_IsShowMsg = false;
            ShowBatteryLevelWaning = false;
            IsGNSSStartSurvey = false;
        }

        /// <summary>
        /// USBシリアル
        /// </summary>
        public BaseUsbSerial UsbSerial { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public SelectData SelectData { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public int DisplayID { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public Activity Activity { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public SurveyXSectionDisplayType XSectionDisplayType { get; set; }

        /// <summary>
        /// 通信切断時イベントハンドラ
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">通信イベント</param>
        public void OnConnectionChanged(object sender, ConnectionEventArgs e)
        {
            // Any exception raised while handling the event is swallowed here, so the
            // communication code that raised the event does not receive it.
            try
            {
                //GNSS初期化後に発生するイベントが判定できないためシーケンス番号で判定
                if (!IsReconnect(e))
                {
                    // Null events, events with no control for the current mode, and events that
                    // arrive while a prompt is already active stop here.
                    return;
                }

                // Set before the switch so that events arriving while the prompt is open are
                // dropped by IsReconnect.
                m_IsShowMsg = true;
                switch (e.EventType)
                {
                    // Unexpected and Result are both handled as a lost connection. The handler is
                    // detached so the broken control raises no more prompts, and DoReconnect
                    // attaches it again only after a successful reconnect; in GNSS mode
                    // measurement is also marked stopped.
                    case ConnectionEventType.Unexpected:
                    case ConnectionEventType.Result:
                        if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                        {
                            if (TSControl.IsDataRecorderMode)
                            {
                                this.TSControl.BluetoothConnectionChanged -= this.OnConnectionChanged;
                            }
                            else
                            {
                                this.TSControl.ConnectionChanged -= this.OnConnectionChanged;
                            }
                        }
                        else
                        {
                            IsGNSSStartSurvey = false;
                            this.GNSSControl.ConnectionChanged -= this.OnConnectionChanged;
                        }

                        //アプリ起動中に通信が切断された時の処理
                        if (Activity != null)
                        {
                            // Pauses the current fragment before the question appears;
                            // DoReconnect_SuccessDR may later finish that fragment.
                            if(Activity is BaseActivity)
                            {
                                (Activity as BaseActivity).CurrentFragment?.OnPause();
                            }
                            
                            // Dialogs are shown from a RunOnUiThread callback; exceptions inside
                            // it go to MesBox.ShowUnexpected because the outer catch does not
                            // reach code that runs later.
                            Activity.RunOnUiThread(async () =>
                            {
                                try
                                {
                                    // On yes, the progress dialog is handed DoReconnect, which
                                    // dismisses it and clears m_IsShowMsg. On no,
                                    // DoReconnect_Failed disconnects, drops the control and closes
                                    // the control screen, and then the guard is cleared here.
                                    if (await MesBox.ShowQuestionAsync(AppResources.CommunicationsMsg_ReConnecting))
                                    {
                                        m_Progress = new CustomProgressDialog(Activity);
                                        m_Progress.Message = AppResources.Communications_ReConnecting;
                                        m_Progress.Show(DoReconnect);
                                    }
                                    else
                                    {
                                        DoReconnect_Failed(Activity);
                                        m_IsShowMsg = false;
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    MesBox.ShowUnexpected(ex);
                                }
                            });
                        }
                        break;

                    // An emergency stop is acted on only in GNSS mode: the mapped GNSS error is
                    // shown, measurement is marked stopped, and the control screen or current
                    // fragment is closed; the connection handler stays attached.
                    case ConnectionEventType.Om30EmergencyStop:
                        if (ConnectInstrumnetStylePrmIO.IsGNSS)
                        {
                            if (Activity != null)
                            {
                                Activity.RunOnUiThread(async () =>
                                {
                                    await MesBox.ShowErrorAsync(GetGNSSErrorMessage());
                                    IsGNSSStartSurvey = false;
                                    DoReconnect_SuccessDR(Activity);
                                });
                            }
                        }
                        // Cleared at once, before the posted error dialog is closed, so later
                        // events are handled again.
                        m_IsShowMsg = false;
                        break;

                    // Other event types only reset the guard set above.
                    default:
                        m_IsShowMsg = false;
                        break;
                }
            }
            catch
            {
                // スルー
            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool IsReconnect(ConnectionEventArgs e)
        {
            // Returns true only when the event exists, the control for the current mode exists and
            // no prompt is active. Example: a second Unexpected event that arrives while the
            // reconnect question is showing finds m_IsShowMsg true and is ignored.
            if (e == null)
            {
                return false;
            }
            if (!ConnectInstrumnetStylePrmIO.IsGNSS)
            {
                if (this.TSControl == null)
                {
                    return false;
                }
            }
            else
            {
                if (this.GNSSControl == null)
                {
                    return false;
                }
            }

            return !m_IsShowMsg;
        }
        /// <summary>
        /// Called through the progress dialog after the user agrees to reconnect; as async void,
        /// its caller cannot await it or observe its exceptions.
        /// </summary>
        private async void DoReconnect()
        {
            // 再接続する
            bool res = false;
            // Picks the reconnect call by mode: ReConnectBT in data recorder mode, Reconnect for
            // other TS use and for GNSS. With no TS control, res stays false and the failure path
            // runs.
            if (!ConnectInstrumnetStylePrmIO.IsGNSS)
            {
                if (this.TSControl != null)
                {
                    if (TSControl.IsDataRecorderMode)
                    {
                        res = await this.TSControl.ReConnectBT();
                    }
                    else
                    {
                        res = await this.TSControl.Reconnect();
                    }
                }
            }
            else
            {
                res = await this.GNSSControl.Reconnect();
            }


            if (Activity != null)
            {
                Activity.RunOnUiThread(async () =>
                {
                    try
                    {
                        // The dialog is dismissed first whatever the result. Success then plays a
                        // sound, shows a toast and reattaches OnConnectionChanged to the event
                        // that matches the mode.
                        m_Progress.Dismiss();
                        if (res)
                        {
                            // 再接続成功した場合
                            Sound.Play(Sound.CommonSound.TSC2_ConnectionCompleted);//接続しました音発砲

                            MesBox.ShowToast(AppResources.CommunicationsMsg_ReConnectSuccess);
                            if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                            {
                                //TS
                                if (TSControl.IsDataRecorderMode)
                                {
                                    //DR
                                    this.TSControl.BluetoothConnectionChanged += this.OnConnectionChanged;
                                    // Data recorder mode goes to DoReconnect_SuccessDR, which
                                    // closes the control screen or the current fragment.
                                    DoReconnect_SuccessDR(Activity);
                                }
                                else
                                {
                                    //TPSDK
                                    this.TSControl.ConnectionChanged += this.OnConnectionChanged;
                                    // Only the non-data-recorder TS path sends parameters with
                                    // Utility.SetParameter and then opens the bubble screen
                                    // through DoReconnect_SuccessTPSDK.
                                    Utility.SetParameter(TSControl);
                                    DoReconnect_SuccessTPSDK(Activity);
                                }
                            }
                            else
                            {
                                //GNSS
                                this.GNSSControl.ConnectionChanged += this.OnConnectionChanged;

                                //再接続できたらコントロール画面はクローズする
                                //コントロール作業未回収対応
                                DoReconnect_SuccessTPSDK(Activity);
                            }
                        }
                        else
                        {
                            // On failure the user sees the error before DoReconnect_Failed
                            // disconnects and clears the control.
                            await MesBox.ShowErrorAsync(AppResources.CommunicationsMsg_ConnectFail);
                            DoReconnect_Failed(Activity);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }

            // Reset as soon as the UI work is posted, not after it finishes, so a new connection
            // event can be handled while the result toast or error is still showing.
            m_IsShowMsg = false;
        }

        /// <summary>
        /// データレコーダーモードの再接続成功時
        /// </summary>
        /// <param name="activity"></param>
        private void DoReconnect_SuccessDR(Activity activity)
        {
            // 再接続できたらコントロール画面はクローズする
            if (activity != null)
            {
                // StartActivity is left untouched. For a BaseActivity, the hardware control screen
                // of the current mode is finished; otherwise the current fragment's FinishFragment
                // is called. Other activities, and a BaseActivity with no fragment, stay as they
                // are. The GNSS success path and DoReconnect_Failed also use this method.
                if (activity.GetType() == typeof(StartActivity))
                {
                    return;
                }

                if (activity is BaseActivity)
                {
                    if (ConnectInstrumnetStylePrmIO.IsGNSS)
                    {
                        if (activity.GetType() == typeof(HardwareControlGNSSActivity))
                        {
                            activity.Finish();
                            return;
                        }
                    }
                    else
                    {
                        if (activity.GetType() == typeof(HardwareControlActivity))
                        {
                            activity.Finish();
                            return;
                        }
                    }
                    var baseDependFragment = (activity as BaseActivity).CurrentFragment;
                    if (baseDependFragment != null)
                    {
                        baseDependFragment.FinishFragment();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// TPSDKモードの再接続成功時
        /// </summary>
        /// <param name="activity"></param>
        private void DoReconnect_SuccessTPSDK(Activity activity)
        {
            if (activity != null)
            {
                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    // Opens UtilityBubbleActivity first, then finishes the current screen when it
                    // is the TS communication, bubble or hardware control screen, so an existing
                    // bubble screen is replaced by the new one.
                    var intent_bubble = new Intent(activity, typeof(UtilityBubbleActivity));
                    activity.StartActivity(intent_bubble);

                    var actType = activity.GetType();
                    if (actType == typeof(UtilityCommunicationTSActivity)
                        || actType == typeof(UtilityBubbleActivity)
                        || actType == typeof(HardwareControlActivity))
                    {
                        activity.Finish();
                    }
                }
                else
                {
                    // GNSS mode shares the closing logic of DoReconnect_SuccessDR.
                    DoReconnect_SuccessDR(activity);
                }
            }
        }

        /// <summary>
        /// 再接続失敗時
        /// 切断処理を行い,DRの場合はコントロールが閉じる。
        /// </summary>
        /// <param name="activity"></param>
        private void DoReconnect_Failed(Activity activity)
        {
            // Disconnects the control of the current mode when there is one and sets the property
            // to null, so IsReconnect and CheckConnectedTSMain treat the instrument as absent
            // until a new control is assigned.
            if (!ConnectInstrumnetStylePrmIO.IsGNSS)
            {
                if (this.TSControl != null)
                {
                    this.TSControl.Disconnect();
                }
                this.TSControl = null;
                MesBox.TSControl = null;
            }
            else
            {
                if (this.GNSSControl != null)
                {
                    this.GNSSControl.Disconnect(GNSSControl.DisconnectMode.NoDisconnect);
                }
                this.GNSSControl = null;
            }

            // Even after a failed or declined reconnect, the control screen or current fragment is
            // closed.
            DoReconnect_SuccessDR(activity); //コントロール作業未回収対応
        }

        /// <summary>
        /// TSに接続されているかどうかをチェックする。
        /// </summary>
        /// <returns>接続/未接続状態（true/false）</returns>
        public async Task<bool> CheckConnectedTS()
        {
            // Returns true when the TS is online; otherwise returns false. If no other prompt is
            // active, it also shows an error, waits for it to close and opens
            // UtilityCommunicationTSActivity, holding m_IsShowMsg meanwhile so parallel calls show
            // only one error.
            if (CheckConnectedTSMain(this.TSControl))
            {
                return true;
            }

            if (!m_IsShowMsg)
            {
                m_IsShowMsg = true;
                await MesBox.ShowErrorAsync(AppResources.CommunicationsMsg_ConnectDevice);
                Activity.StartActivity(typeof(UtilityCommunicationTSActivity));
                m_IsShowMsg = false;
            }
            return false;
        }

        /// <summary>
        /// TSに接続されているかどうかをチェックする。
        /// メインロジック
        /// </summary>
        /// <returns></returns>
        private static bool CheckConnectedTSMain(ObveDex.Mobile.Communications.TSControl tsControl)
        {
            // Connected means a non-null control whose ConnectionState is STAT_ONLINE; any other
            // state counts as not connected.
            if (tsControl == null)
            {
                return false;
            }

            if (tsControl.ConnectionState != TSControl.TConnectionState.STAT_ONLINE)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same flow as CheckConnectedTS, but with CheckConnectedGNSSMain and the GNSS
        /// communication screen.
        /// </summary>
        public async Task<bool> CheckConnectedGNSS()
        {
            if (CheckConnectedGNSSMain(this.GNSSControl))
            {
                return true;
            }

            if (!m_IsShowMsg)
            {
                m_IsShowMsg = true;
                await MesBox.ShowErrorAsync(AppResources.CommunicationsMsg_ConnectDevice);
                Activity.StartActivity(typeof(UtilityCommunicationGNSSActivity));
                m_IsShowMsg = false;
            }
            return false;
        }

        private static bool CheckConnectedGNSSMain(GNSSControl gnssControl)
        {
            // DebugPrmIO is read on every call. The GNSS control is checked against the TSControl
            // STAT_ONLINE value only when CommWay is Enable; with any other setting the method
            // returns true, even when gnssControl is null.
            DebugPrmIO debugPrmIO = new DebugPrmIO();
            debugPrmIO.Read();
            if (debugPrmIO.CommWay == DebugWay.Enable)
            {

                if (gnssControl != null)
                {
                    if (gnssControl.ConnectionState != TSControl.TConnectionState.STAT_ONLINE)
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="doDisconnect"></param>
        /// <returns></returns>
        public async Task<bool> TSNotifyDisconnect(bool doDisconnect)
        {
            // When the TS is not connected, it returns true without asking. Otherwise it returns
            // the user's answer and disconnects only when doDisconnect is also true. For example,
            // doDisconnect false with a yes answer returns true and keeps the connection.
            if (CheckConnectedTSMain(this.TSControl))
            {
                var res = await MesBox.ShowQuestionAsync(AppResources.CommunicationsMsg_IsDisconnect);
                if (doDisconnect & res)
                {
                    // The handler is detached first, from the event that matches the mode, so this
                    // requested disconnect does not reach OnConnectionChanged as a lost
                    // connection.
                    if (TSControl.IsDataRecorderMode)
                    {
                        this.TSControl.BluetoothConnectionChanged -= this.OnConnectionChanged;
                    }
                    else
                    {
                        this.TSControl.ConnectionChanged -= this.OnConnectionChanged;
                    }
                    this.TSControl.Disconnect();

                    // ステータス表示を通信未接続に切り替える。
                    MesBox.TSControl = null;
                }
                return res;
            }
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public async Task<bool> CheckMotorDriveMode()
        {
            // Returns true only for a connected TS that is not in data recorder mode. A connected
            // TS in data recorder mode gives an error and false. No connection gives the
            // connect-device error and opens the TS communication screen, without the m_IsShowMsg
            // guard that CheckConnectedTS uses.
            if (CheckConnectedTSMain(this.TSControl))
            {
                if (TSControl.IsDataRecorderMode)
                {
                    await MesBox.ShowErrorAsync(AppResources.CommunicationsMsg_CannnotControl);
                    return false;
                }
                return true;
            }

            await MesBox.ShowErrorAsync(AppResources.CommunicationsMsg_ConnectDevice);
            Activity.StartActivity(typeof(UtilityCommunicationTSActivity));
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private string GetGNSSErrorMessage()
        {
            // Returns an empty string when there is no GNSS control. Otherwise MeasureErrorMessage
            // is compared by exact, case-sensitive equality with known texts, each mapped to a
            // Japanese hint. Any other text, including a slight wording change, falls through to
            // the generic error message at the end.
            string strMsg = string.Empty;
            if (GNSSControl == null)
            {
                return strMsg;
            }

            if (GNSSControl.MeasureErrorMessage == "Failed to connect to the internet")
            {
                strMsg = "インターネットに接続してください。";
            }
            else if (GNSSControl.MeasureErrorMessage == "Failed to start NTRIP - Faulty Authorization")
            {
                strMsg = "VRS接続に失敗しました。GNSS設定-移動局設定(VRS/RTK)からユーザーID、パスワード等を確認して下さい。";
            }
            else if (GNSSControl.MeasureErrorMessage == "Controller NTRIP Connection failed.-EN_TIMEOUT: Timeout occurred")
            {
                strMsg = "補正情報の取得がタイムアウトしました。インターネットの通信状況を確認し、もう一度お試しください。";
            }
            else if (GNSSControl.MeasureErrorMessage == "Not supported CorrectionDataFormat\nParameter name: value" || GNSSControl.MeasureErrorMessage == "Failed to start NTRIP - Wrong Mountpoint")
            {
                strMsg = "VRS接続に失敗しました。GNSS設定-移動局設定(VRS/RTK)からデータフォーマット等を確認して下さい。";
            }
            else {
                strMsg = "VRS接続エラーが発生しました。";
            }

            return strMsg;
        }
		#endregion

        #region ==================== USBシリアル固有 ====================
        /// <summary>
        /// USBシリアル切断時イベントハンドラ
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">通信イベント</param>
        public void OnSerialConnectionChanged(object sender, ConnectionEventArgs e)
        {
            // Follows the pattern of OnConnectionChanged for the USB serial link but has no
            // m_IsShowMsg guard: it detaches itself, asks the user, and reattaches only when
            // UsbSerial.ReConnect succeeds. A declined prompt or a failed reconnect leaves the
            // handler detached, so later serial events are not handled here.
            try
            {
                if (e == null)
                {
                    return;
                }
                if (UsbSerial == null)
                {
                    return;
                }

                // Only Unexpected and Result act; other event types pass through the switch with
                // nothing done.
                switch (e.EventType)
                {
                    case ConnectionEventType.Unexpected:
                    case ConnectionEventType.Result:
                        {
                            this.UsbSerial.ConnectionChanged -= this.OnSerialConnectionChanged;

                            // アプリ起動中に通信が切断された時の処理
                            if (Activity != null)
                            {
                                Activity.RunOnUiThread(async () =>
                                {
                                    if (await MesBox.ShowQuestionAsync("RS232C通信が切断されました。再接続しますか？"))
                                    {
                                        if (await UsbSerial.ReConnect())
                                        {
                                            MesBox.ShowToast("RS232Cに再接続しました。");
                                            this.UsbSerial.ConnectionChanged += this.OnSerialConnectionChanged;
                                        }
                                        else
                                        {
                                            MesBox.ShowToast("RS232Cに再接続できませんでした。");
                                        }
                                    }
                                });
                            }
                        }
                        break;
                }
            }
            catch
            {
                // スルー
            }
        }
        #endregion

        #region ==================== 処理中 プログレスダイアログ ====================
        /// <summary>
        /// 
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="message"></param>
        /// <param name="isVisible"></param>
        public void DoProgress(Activity activity, string message, bool isVisible)
        {
            // Shows or hides one shared, non-cancellable ProgressDialog. The dialog is built with
            // the first activity passed and reused, with only its message updated, until a hide
            // call dismisses it and sets it to null; the next show then builds it for the new
            // activity. A show call with a null activity or message does nothing, and exceptions
            // are swallowed.
            try
            {
                if (isVisible)
                {
                    if (activity == null || message == null)
                    {
                        return;
                    }
                    if (_progressDialog == null)
                    {
                        _progressDialog = new ProgressDialog(activity);
                    }
                    _progressDialog.SetMessage(message);
                    _progressDialog.SetCanceledOnTouchOutside(false);
                    _progressDialog.SetCancelable(false);
                    _progressDialog.Show();
                }
                else
                {
                    if (_progressDialog != null)
                    {
                        _progressDialog.Dismiss();
                        _progressDialog = null;
                    }
                }
            }
            catch
            {
                // スルー
            }
        }

        /// <summary>
        /// Holds the dialog between DoProgress show and hide calls; it is null before the first
        /// show and after each hide.
        /// </summary>
        ProgressDialog _progressDialog { get; set; }
        #endregion

        /// <summary>
        /// 測定設定データ
        /// </summary>
        public TargetSetData TargetSetData { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public ErrorInfo IOErrorInfo { get; set; }

        /// <summary>
        /// Packageを取得する。
        /// </summary>
        public uint Package { get { return AppPackageTool.Package; } }

        /// <summary>
        /// 
        /// </summary>
        public Coordinate[] ZoomRange { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public Coordinate[] ZoomRangeXSection { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public Coordinate[] ZoomRangeLocal { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public StationKnownPointLogicData StationKnownPointLogicData { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public StationResectionPointLogicData StationResectionPointLogicData { get; set; }

        /// <summary>
        ///  基準点路線編集に渡すデータ
        /// </summary>
        public StationBenchmarkLogicData StationBenchmarkLogicData { get; set; }

        /// <summary>
        /// Like the logic and data properties around it, this is only stored here. Nothing in this
        /// class sets or reads it, so it holds whatever value was last assigned from outside.
        /// </summary>
        public LockAndGoInfo LockAndGo { get; set; }

        public XSecRoadData XSecRoadData { get; set; }

        /// <summary>
        /// オフセット放送鉛直に渡すデータ
        /// </summary>
        public BasicMeasureOffsetLogic BasicMeasureOffsetLogic { get; set; }

        /// <summary>
        /// オフセット放送gnss鉛直に渡すデータ
        /// </summary>
        public BaseStakeoutOffsetLogic StakeoutOffsetLogic { get; set; }

        /// <summary>
        /// 角度距離放送に渡すデータ
        /// </summary>
        public StakeoutAngleDistanceLogic StakeoutAngleDistanceLogic { get; set; }

        /// <summary>
        /// 杭間リボン展開に渡すデータ
        /// </summary>
        public StakeoutCornerLogic StakeoutCornerLogic { get; set; }

        /// <summary>
        /// 杭間等分割計に渡すデータ
        /// </summary>
        public BaseStakeoutDivisionLogic StakeoutDivisionLogic { get; set; }

        /// <summary>
        /// 放送ロジック
        /// </summary>
        public StakeoutRoadPointLogic StakeoutRoadPointLogic { get; set; }


        /// <summary>
        /// COGO
        /// </summary>
        public CogoLogic CogoLogic { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CogoIntersectionLogic CogoIntersectionLogic { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public CogoAngleDistanceLogic CogoAngleDistanceLogic { get; set; }

        public CogoAreaLogic CalcAreaLogic { get; set; }

        public bool IsMeasureEditable { get; set; }

        public SurveyXSectionEditLogic SurveyXSectionEditLogic { get; set; }

        public DataExchangeParam.Export_Filter ExportFilter { get; set; }

        public DataExchangeParam.Export_FilterGNSSLedger ExportFilterGNSSLedger { get; set; }

        public DataEditCoordDetailLogic DataEditCoordDetailLogic { get; set; }

        /// <summary>
        /// ジョブ回収画面から戻ってきたか IsJobRetrunの利用箇所を参照のこと。
        /// </summary>
        public bool IsJobRetrun { get; set; }
    }
}
