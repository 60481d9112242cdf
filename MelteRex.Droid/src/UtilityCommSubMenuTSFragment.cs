/*
 * Shows the TS communication-settings menu and starts the chosen kind of connection. History
 * connection rebuilds Bluetooth and radio parameters from saved settings, asks the user to
 * confirm, and then uses the base class connection flow, which reads those parameters back through
 * OnGetOrionInfo. The other menu items open device or parameter screens with a boolean flag that
 * tells them how to finish. An option menu entry connects to a simulated instrument instead, using
 * its own progress dialog and success path.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Bluetooth;
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    /// <summary>
    /// ユーティリティー通信設定フラグメント
    /// </summary>
    public class UtilityCommSubMenuTSFragment : BaseUtilityCommFragment
    {
        /// <summary>
        /// ビューの生成
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The view supplies the menu items whose data is read back in OnListView_ItemClick.
            return new UtilityCommSubMenuTSView();
        }

        /// <summary>
        /// リストビューのアイテムをクリックイベント時の処理
        /// </summary>
        /// <param name="sender">アイテムがクリックされたビュー</param>
        /// <param name="e">イベントデータ</param>
        protected async override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Items that are not a ViewDetail are ignored.
                ViewDetail detail = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                ParcelableData data = new ParcelableData();

                if (detail != null)
                {
                    UtilityCommSubMenuTSView.MenuItem item = (UtilityCommSubMenuTSView.MenuItem)detail.SelectItemData.Data;
                    switch (item)
                    {
                        case UtilityCommSubMenuTSView.MenuItem.HistoryConnection:
                            await DoHistroyConnect();
                            break;
                        case UtilityCommSubMenuTSView.MenuItem.BlutoothConnection:
                            // Both Bluetooth items open the same selection screen; the flag is
                            // false for a direct connection and true for setting the saved
                            // address.
                            data.Bool = false;
                            StartFragment(typeof(UtilityBluetoothSelectTSFragment), data);
                            break;
                        case UtilityCommSubMenuTSView.MenuItem.Set_Bluetooth_BTAddress:
                            data.Bool = true;
                            StartFragment(typeof(UtilityBluetoothSelectTSFragment), data);
                            break;
                        case UtilityCommSubMenuTSView.MenuItem.USBConnection:
                            data.Bool = true;
                            // true makes the serial screen close the whole module after a
                            // successful connect.
                            StartFragment(typeof(SerialSelectFragment), data);
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 履歴情報を利用して接続する
        /// </summary>
        /// <returns>処理結果(true:実施、false:中断)</returns>
        private async Task<bool> DoHistroyConnect()
        {

            string message = string.Empty;
            TSControl.TInitializeOrionInfo orionInfo = OrionInfo;
            // The current parameters are passed in by reference; on success they receive the saved
            // values and are written back to OrionInfo before connecting, because the base class
            // reads that field when it connects.
            if (GetBluetoothInfo(ref orionInfo, ref message))
            {
                OrionInfo = orionInfo;
                //接続履歴に接続しますか? メッセージ
                if (await MesBox.ShowQuestionAsync(message))
                {
                    //接続処理
                    //'通信設定(Bluetooth)
                    StartConnect();
                }
            }
            else
            {
                //接続の履歴がない場合
                await MesBox.ShowOKAsync(UtilityCommSubMenuTSView.Message_NoConnectionHistory);
            }

            // Always false, whatever the user chose or whether history existed.
            return false;
        }


        /// <summary>
        ///     Bluetoothの情報を取得
        /// </summary>
        private static bool GetBluetoothInfo(ref TSControl.TInitializeOrionInfo orionInfo, ref string message)
        {
            //'履歴情報より取得
            BluetoothDevice bluetoothDevice = null;
            string deviceName = string.Empty;
            BluetoothDevicePrmIO io = new BluetoothDevicePrmIO();
            // Loads the saved TS Bluetooth address and name.
            io.Read();

            //保存されているアドレスからデバイス情報を探す
            if (Utility.GetBluetoothInfo(io.BTAddressTS, ref bluetoothDevice))
            {
                deviceName = io.BTNameTS;

                //'接続パラメタ(ユーティリティー設定値)
                BTInfoPrmIO prmIO = new BTInfoPrmIO();
                // Bluetooth and radio settings come from the saved utility parameters, not from
                // the device.
                prmIO.Read();

                orionInfo.cBluetoothDevice = bluetoothDevice;
                orionInfo.bEnableBT = prmIO.IsEnableBT;
                orionInfo.bEnableBTRadio = prmIO.IsEnableRadioBT;
                orionInfo.iRadioChannel = prmIO.RadioChannel;
                orionInfo.iRadioAddress = prmIO.RadioAddress;

                if (orionInfo.bEnableBT)
                {
                    // Bluetooth connections name only the protocol and device; radio connections
                    // add the channel and address, for example channel 3 and address 10 appear as
                    // "3" and "10" in the message.
                    message = string.Format(UtilityCommSubMenuTSView.Message_ConnectDeviceBluetooth, Utility.GetProcolName(), deviceName);
                }
                else
                {
                    message = string.Format(UtilityCommSubMenuTSView.Message_ConnectDeviceChannelID, Utility.GetProcolName(), deviceName, orionInfo.iRadioChannel.ToString(), orionInfo.iRadioAddress.ToString());
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// オプションメニューを選択された時に呼び出される
        /// </summary>
        /// <param name="sender">オプションメニューアイテム</param>
        /// <param name="e">イベントデータ</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);
                UtilityCommSubMenuTSView.OptionMenuItem opMenu = new UtilityCommSubMenuTSView.OptionMenuItem();
                if (SelectItemData.GetMenuItem<UtilityCommSubMenuTSView.OptionMenuItem>(sender, ref opMenu))
                {
                    switch (opMenu)
                    {
                        case UtilityCommSubMenuTSView.OptionMenuItem.Radio:
                            ParcelableData data = new ParcelableData();
                            // The radio parameter screen is opened with its flag set to true.
                            data.Bool = true;
                            StartFragment(typeof(UtilityCommPrmRadioFragment), data);
                            break;
                        case UtilityCommSubMenuTSView.OptionMenuItem.Simulator:
                            //'ダイアログ
                            Progress = new CustomProgressDialog(Activity);
                            Progress.Message = AppResources.Communications_Connecting;
                            // The simulator connection runs through the progress dialog, the same
                            // way the base class runs its connection.
                            Progress.Show(MockConnect);
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// シミュレータ接続-
        /// </summary>
        async void MockConnect()
        {
            // Both the success path and the exception path dismiss the dialog.
            try
            {
            //' 切断→クリア
            GlobalData.CommDisconnect(GNSSControl.DisconnectMode.General);
            
            //' TSControlインスタンス生成
            BaseApplication app = Activity.Application as BaseApplication;

            app.TSControl = Utility.SetMockInstance();

            TSControl.TInitializeOrionInfo orionInfo = new TSControl.TInitializeOrionInfo();
            orionInfo.bEnableBT = false;
            orionInfo.bEnableBTRadio = false;
            // Only the internal unit is enabled; both Bluetooth flags are off.
            orionInfo.bEnableInternal = true;   // 本体部

            if (await app.TSControl.AutoConnect(orionInfo))
            {
                //'接続成功ブザー
                Sound.Play(Sound.CommonSound.TSC2_ConnectionCompleted);

                //通常接続でない場合
                if (!TSControl.IsDataRecorderMode)
                {
                    //'接続状態更新
                    app.TSControl.ConnectionChanged += app.OnConnectionChanged;
                    // Same follow-up as a real non-recorder connection: subscribe, push
                    // parameters, open the bubble screen.
                    Utility.SetParameter(app.TSControl);

                    StartFragment(typeof(UtilityBubbleFragment));
                }
            }
            else
            {
                // Failure is shown as a toast rather than a dialog.
                MesBox.ShowToast(AppResources.CommunicationsMsg_ConnectFail);
            }

            //' ダイアログ削除
            Progress.Dismiss();
            }
            catch (System.Exception ex)
            {
                //' ダイアログ削除
                Progress.Dismiss();
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 通信設定情報(Bluetooth)を取得する
        /// </summary>
        /// <returns>通信設定情報(Bluetooth)</returns>
        protected override TSControl.TInitializeOrionInfo OnGetOrionInfo()
        {
            // Returns the value DoHistroyConnect stored before it called StartConnect.
            return OrionInfo;
        }

        /// <summary>
        /// 接続を試みる前に呼ばれるイベント
        /// </summary>
        protected override void OnDoWork()
        {
        }
    }
}
