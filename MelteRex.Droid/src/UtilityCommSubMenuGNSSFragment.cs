/*
 * GNSS connection menu under communication management. A row tap either connects from Bluetooth
 * history through the base class, opens the Bluetooth device picker, or opens serial port
 * selection. The options menu can connect a mock receiver instead. MockConnect disconnects
 * whatever is connected and connects a mock GNSSControl with no Bluetooth device. On success it
 * attaches the application connection handler and stores the control on the application, and
 * unlike the base DoWork it leaves this screen open.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>
    /// 通信管理 > GNSS接続メニュー の Fragment を表します。
    /// </summary>
    public class UtilityCommSubMenuGNSSFragment : BaseUtilityCommGNSSFragment
    {
        #region [メソッド]

        /// <summary>
        /// インスタンスを作成します。
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>作成されたインスタンス</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new UtilityCommSubMenuGNSSView();
        }

        /// <summary>
        /// リスト項目のクリック時に発生します。
        /// </summary>
        /// <param name="sender">このメソッドを呼び出したオブジェクト</param>
        /// <param name="e">イベント発生時の状態を格納しているクラス</param>
        protected override async void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The row's SelectItemData.Data is cast to MenuItem to choose the action; a null
                // item or an unlisted value does nothing.
                ViewDetail vd = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                ParcelableData data = new ParcelableData();

                if (vd != null)
                {
                    switch ((UtilityCommSubMenuGNSSView.MenuItem)vd.SelectItemData.Data)
                    {
                        // The history connection's result is not used; if the user confirms, the
                        // connection completes in the base class's DoWork, which closes this
                        // screen on success.
                        case UtilityCommSubMenuGNSSView.MenuItem.HistoryConnect:
                            // 接続履歴に接続
                            await DoHistroyConnect();
                            break;

                        case UtilityCommSubMenuGNSSView.MenuItem.BluetoothSelect:
                            // Bluetooth機器を選択し接続
                            this.StartFragment(typeof(UtilityBluetoothSelectGNSSFragment));
                            break;

                        // Serial selection receives a parcel with Bool set to true. The parcel is
                        // created on every tap, but only this case sends it.
                        case UtilityCommSubMenuGNSSView.MenuItem.SerialCommunications:
                            // シリアル通信回線接続
                            data.Bool = true;
                            this.StartFragment(typeof(SerialSelectFragment), data);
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
        /// オプションメニューの項目選択時に発生します。
        /// </summary>
        /// <param name="sender">このメソッドを呼び出したオブジェクト</param>
        /// <param name="e">イベント発生時の状態を格納しているクラス</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                //-----------------------------
                // モックへ接続
                //-----------------------------
                UtilityCommSubMenuGNSSView.OptionMenuItem mi = 0;
                // mi starts at 0 and is filled by GetMenuItem. Only the MockConnect entry starts a
                // connection; the base handler has already seen the selection.
                if (SelectItemData.GetMenuItem<UtilityCommSubMenuGNSSView.OptionMenuItem>(sender, ref mi) && mi == UtilityCommSubMenuGNSSView.OptionMenuItem.MockConnect)
                {
                    // 進捗を表示
                    Progress = new CustomProgressDialog(this.Activity);
                    Progress.Message = AppResources.Communications_Connecting;
                    Progress.Show(MockConnect);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// モックに接続します。
        /// </summary>
        private async void MockConnect()
        {
            // Any current connection is ended through GlobalData.CommDisconnect before the mock is
            // connected.
            try
            {
            //------------------
            // 切断
            //------------------
            GlobalData.CommDisconnect(GNSSControl.DisconnectMode.FinishComm);

            //------------------
            // 接続
            //------------------
            BaseApplication app = this.Activity.Application as BaseApplication;
            GNSSControl gnssControl = new GNSSControl(GNSSControl.GNSSType.MockGNSS);
            gnssControl.Activity = this.Activity;
            // The mock goes through the same AutoConnect entry point as real devices, with no
            // Bluetooth device in the init info.
            TSControl.TInitializeOrionInfo info = new TSControl.TInitializeOrionInfo();
            info.cBluetoothDevice = null;

            bool ret = await gnssControl.AutoConnect(info);

            // プログレスを終了する
            Progress.Dismiss();

            // The progress dialog is already closed at this point, on success and failure alike.
            if (ret)
            {
                // 成功音を再生する
                Sound.Play(Sound.CommonSound.Decision);

                //-----------------------------
                // コントロール情報を設定
                //-----------------------------
                gnssControl.ConnectionChanged += new ConnectionEventHandler(app.OnConnectionChanged);
                // The control is stored on the application object, which also owns the handler
                // just attached. The screen is not finished, so the user stays on this menu.
                app.GNSSControl = gnssControl;
            }
            else
            {
                MesBox.ShowToast(AppResources.CommunicationsMsg_ConnectFail);
            }
            }
            catch (Exception ex)
            {
                // プログレスを終了する
                Progress.Dismiss();
                // An exception closes the progress dialog and shows the error; nothing is stored
                // on the application.
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
