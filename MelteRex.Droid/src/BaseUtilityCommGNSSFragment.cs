/*
 * Connects the app to a GNSS receiver over Bluetooth, either from the saved connection history or
 * from a device handed in by a derived screen. DoHistroyConnect reads the stored GNSS address and
 * asks the user to confirm. It then passes the resolved device to StartConnect, which keeps it in
 * m_dev and runs DoWork under a progress dialog. DoWork detaches and disconnects any GNSS control
 * held in GlobalData, builds a new one for the stored receiver type and connects it. On success
 * the new control is wired to the application's connection handler and stored in GlobalData, its
 * model name and serial are saved, and the screen closes; on failure GlobalData.GNSSControl is
 * cleared.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Bluetooth;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>
    /// 通信管理を表示する Fragment の基底クラスを表します。
    /// </summary>
    public abstract class BaseUtilityCommGNSSFragment : BaseFragment
    {
        #region 内部変数

        /// <summary>
        /// 接続するデバイス (Bluetooth 接続履歴を使用して接続する場合に使用されます。
        /// </summary>
        private BluetoothDevice m_dev = null;

        #endregion

        #region [メソッド]

        /// <summary>
        /// Bluetooth 接続履歴から接続
        /// </summary>
        protected async Task<bool> DoHistroyConnect()
        {
            // Every path returns false, including a confirmed connection, because the connection
            // itself is made later in DoWork under the progress dialog; the result does not tell a
            // caller whether anything was connected.
            string message = string.Empty;
            BluetoothDevice dev = null;
            // GetBluetoothInfo fills dev and the confirmation text only when the stored GNSS
            // address resolves to a device; otherwise the user is told there is no connection
            // history.
            if (GetBluetoothInfo(ref dev, ref message))
            {
                bool select = await MesBox.ShowQuestionAsync(message);

                // Declining the question ends here, with nothing connected or disconnected.
                if (select)
                {
                    //	接続
                    StartConnect(dev);
                }
            }
            else
            {
                await MesBox.ShowOKAsync(UtilityCommSubMenuTSView.Message_NoConnectionHistory);
            }
            return false;
        }

        /// <summary>
        /// GNSS 機器に接続する場合は、Gnss 用の設定内容から Bluetooth の情報を読み取り、
        /// Bluetooth デバイスが使用可能であれば、デバイス情報を返します。
        /// </summary>
        /// <param name="dev">Bluetooth デバイス</param>
        /// <param name="message">接続する情報の文言</param>
        /// <returns>Bluetooth デバイスが使用可能か</returns>
        private static bool GetBluetoothInfo(ref BluetoothDevice dev, ref string message)
        {
            //	接続先情報 Read
            var prm = new BluetoothDevicePrmIO();
            prm.Read();
            // Only the GNSS entries of the stored Bluetooth settings are used: the address picks
            // the device and the name goes into the question text. On failure message is left as
            // passed in, and false tells the caller not to use dev.
            if (Utility.GetBluetoothInfo(prm.BTAddressGNSS, ref dev))
            {
                //	メッセージを表示
                message = string.Format(UtilityCommSubMenuTSView.Message_ConnectDeviceGNSS, prm.BTNameGNSS);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 接続を開始します。
        /// </summary>
        /// <param name="dev">接続する Bluetooth デバイス</param>
        protected void StartConnect(BluetoothDevice dev)
        {
            // DoWork takes no arguments because it is handed to Progress.Show as a callback, so
            // the device travels through m_dev, which must be set before Show is called.
            m_dev = dev;
            // 進捗を表示
            Progress = new CustomProgressDialog(this.Activity);
            Progress.Message = AppResources.CommonMessage_ProgressConnecting;
            Progress.Show(DoWork);
        }

        /// <summary>
        /// GNSS 機器に接続します。
        /// </summary>
        private async void DoWork()
        {
            try
            {
                //-----------------------------
                // GNSS 機器側のイベントを解除後
                // 切断する
                //-----------------------------
                GNSSControl oldGnssControl = GlobalData.GNSSControl;
                // The application object owns the connection handler that is moved from the old
                // control to the new one.
                BaseApplication baseApp = this.Activity.Application as BaseApplication;
                if (oldGnssControl != null)
                {
                    // The handler is removed before Disconnect so that any ConnectionChanged
                    // raised while disconnecting does not reach the application handler. The old
                    // control stays in GlobalData until it is replaced on success or cleared on
                    // failure.
                    oldGnssControl.ConnectionChanged -= baseApp.OnConnectionChanged;
                    oldGnssControl.Disconnect(GNSSControl.DisconnectMode.FinishComm);
                }

                // GNSS の機種を取得する
                UtilityCommGNSSBluetoothView.GNSSTypePrmIO prmGNSSTypePrmIO = new UtilityCommGNSSBluetoothView.GNSSTypePrmIO();
                // The stored receiver type decides which device-specific GNSSControl is built.
                prmGNSSTypePrmIO.Read();
                
                // GNSS 機種を取得し物理デバイスに対応したコントロールのインスタンスを作成する
                var gnssControl = new GNSSControl(prmGNSSTypePrmIO.GNSSType);
                gnssControl.Activity = this.Activity;

                // GNSS の接続を開始する
                bool ret = await UtilityCommSubMenuGNSSView.AutoConnect(gnssControl, m_dev);

                // プログレスを終了する
                Progress.Dismiss();

                // The progress dialog is already closed here for both outcomes. The application
                // handler is attached only to a control that connected, so a failed control never
                // reports to the application.
                if (ret)
                {
                    //-----------------------------
                    // 正常に接続された場合
                    //-----------------------------
                    gnssControl.ConnectionChanged += new ConnectionEventHandler(baseApp.OnConnectionChanged);

                    // GNSS クラスをインスタンス変数に格納する
                    GlobalData.GNSSControl = gnssControl;

                    // 成功音を再生する
                    Sound.Play(Sound.CommonSound.Decision);

                    // 機器名とシリアルNOを記憶し最後の設定入力欄に反映させる
                    InstrumentPrmIO prmInstrumentPrmIO = new InstrumentPrmIO();
                    prmInstrumentPrmIO.Read();
                    // Name and serial overwrite the stored values only when the receiver reported
                    // them; a null or empty value keeps what was saved before, and Write persists
                    // the merged result.
                    if (!string.IsNullOrEmpty(gnssControl.InstInformation.Name))
                    {
                        prmInstrumentPrmIO.ModelName = gnssControl.InstInformation.Name;
                    }

                    if (!string.IsNullOrEmpty(gnssControl.InstInformation.Serial))
                    {
                        prmInstrumentPrmIO.SerialNo = gnssControl.InstInformation.Serial;
                    }
                    prmInstrumentPrmIO.Write();

                    // 前の画面に戻る
                    FinishModule();
                }
                else
                {
                    //-----------------------------
                    // 次に進めない場合
                    // インスタンス変数をクリアします。
                    //-----------------------------
                    MesBox.ShowToast(AppResources.CommunicationsMsg_ConnectFail);
                    // Clearing the global reference after a failure leaves no control registered,
                    // since the old one was already disconnected above.
                    GlobalData.GNSSControl = null;
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from AutoConnect, closes the progress dialog and
                // shows the error; GlobalData is left as it was at the point of failure.
                Progress.Dismiss();
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// GNSS 機器の状態が更新されたときの処理を行います。
        /// </summary>
        /// <param name="sender">このメソッドを呼び出したオブジェクト。</param>
        /// <param name="e">イベントの情報。</param>
        private void gnssControl_ConnectionChanged(object sender, ConnectionEventArgs e)
        {
            // Only the Connected event is handled; every other event type falls through the switch
            // and is ignored.
            try
            {
                GNSSControl gnssControl = sender as GNSSControl;
                switch (e.EventType)
                {
                    case ConnectionEventType.Connected: // 切断から接続された
                        //-----------------------------
                        // 接続されたときの処理を行います
                        //-----------------------------
                        // 成功音を再生する
                        Sound.Play(Sound.CommonSound.Decision);

                        if (gnssControl != null)
                        {
                            // The handler detaches itself, so later reconnections of the same
                            // control do not play the sound or finish the screen again.
                            gnssControl.ConnectionChanged -= gnssControl_ConnectionChanged;
                        }

                        // 前の画面に戻る
                        this.FinishModule();
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
