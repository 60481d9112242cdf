/*
 * Runs a Bluetooth device picker on top of the reference-position screen. OnStart first calls the
 * subclass's OnCommDisconnect, then StartSearchBluetoothDevice registers a broadcast receiver,
 * asks the user to enable Bluetooth if it is off, and starts discovery. OnReceive collects each
 * found device into BluetoothDeviceList, with no duplicates by name and address, and mirrors it
 * into the view's lists. The OK button clears everything and rediscovers. Tapping a row cancels
 * discovery and passes the matching BluetoothDevice to the subclass's OnBluetoothDeviceSelected.
 * OnActivityResult raises a flag that the start routine polls while the enable dialog is open, and
 * OnStop undoes the receiver registration.
 */
#region "Using"
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Bluetooth;
using Android.Widget;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
#endregion

namespace MelteRex.Droid
{
	/// <summary>
	/// [統合]Bluetoothを使用する共通設定のベースフラグメント
	/// </summary>
	public abstract class BaseBluetoothSelectFragment : BaseReferencePositionFragment
    {
        #region "定数"
        /// <summary>
        /// Request code for the enable-Bluetooth dialog; OnActivityResult compares against it to
        /// know that dialog has closed.
        /// </summary>
        private const int RequestEnableBt = 1;
        #endregion

        #region "プロパティ"
        BluetoothAdapter BluetoothAdapter { get; set; }
        Bluetooth_Receiver BluetoothReceiver { get; set; }
        /// <summary>
        /// Set by OnActivityResult and polled, then reset to false, by StartSearchBluetoothDevice,
        /// so each enable request waits for its own result.
        /// </summary>
        bool IsEnableBT_Finished { get; set; }
        /// <summary>
        /// Holds every found device that has both a name and an address, including ones the view
        /// filter hides; OnListView_ItemClick maps a tapped row back to its BluetoothDevice through
        /// this list.
        /// </summary>
        List<BluetoothDevice> BluetoothDeviceList = new List<BluetoothDevice>();
        #endregion

        /// <summary>
        /// Called at the very start of OnStart, before base.OnStart, so the subclass can drop the
        /// current instrument connection before searching.
        /// </summary>
        public abstract void OnCommDisconnect();

        public override async void OnStart()
        {
            try
            {
                OnCommDisconnect();

                base.OnStart();
                VisibleButtonOK = true;
                ButtonOKCaption = AppResources.CommonCaption_Search;

                // Because this method is async void, it returns to the Android lifecycle at the
                // first real await inside the search (the enable-dialog polling loop); exceptions
                // from the rest still land in the catch below.
                await StartSearchBluetoothDevice();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Always returns true; when Bluetooth is still disabled after the dialog it shows a toast
        /// and finishes the module instead of searching.
        /// </summary>
        async Task<bool> StartSearchBluetoothDevice()
        {
            //受信するインテントを登録
            IntentFilter intentFilter = new IntentFilter();
            intentFilter.AddAction(BluetoothDevice.ActionFound);                //デバイス検出
            intentFilter.AddAction(BluetoothAdapter.ActionDiscoveryFinished);   //検索完了
            intentFilter.AddAction(BluetoothAdapter.ActionDiscoveryStarted);    //検索開始
            BluetoothReceiver = new Bluetooth_Receiver(OnReceive);
            // Registered here on every start and unregistered in OnStop, so the two calls stay
            // paired even when the module finishes early.
            Activity.RegisterReceiver(BluetoothReceiver, intentFilter);

            BluetoothAdapter = BluetoothAdapter.DefaultAdapter;
            if (!BluetoothAdapter.IsEnabled)
            {
                var intent = new Intent(BluetoothAdapter.ActionRequestEnable);
                StartActivityForResult(intent, RequestEnableBt);

                // Polls every 200 ms until OnActivityResult reports the dialog closed; the sleep
                // runs on a pool thread via Task.Run, so the UI thread stays free to deliver that
                // result.
                while (true)
                {
                    if (IsEnableBT_Finished)
                    {
                        IsEnableBT_Finished = false;
                        break;
                    }
                    await Task.Run(() => System.Threading.Thread.Sleep(200));
                }
            }
            // Checked again after the dialog because the user may have refused; the dialog's
            // result code itself is never read.
            if (BluetoothAdapter.IsEnabled)
            {
                //検索中なら停止
                if (BluetoothAdapter.IsDiscovering) BluetoothAdapter.CancelDiscovery();

                //検索開始
                BluetoothAdapter.StartDiscovery();
            }
            else
            {
                MesBox.ShowToast(AppResources.CommunicationsMsg_BTNone);
                FinishModule();
            }

            return true;
        }

        /// <summary>
        /// Receiver callback; it acts only when the intent and its action are non-null and Instance
        /// is a BaseBluetoothSelectView, otherwise it does nothing.
        /// </summary>
        void OnReceive(Bluetooth_Receiver bluetoothReceiver, Context context, Intent intent)
        {
            try
            {
                if ((intent != null) && (intent.Action != null) && (Instance is BaseBluetoothSelectView view))
                {
                    var action = intent.Action;

                    //処理が複雑なため、BluetoothDeviceの取得条件は全て独立で行う
                    if (action == BluetoothDevice.ActionFound)              //デバイス検出
                    {
                        var device = (BluetoothDevice)intent.GetParcelableExtra(BluetoothDevice.ExtraDevice);
                        // RSSI falls back to 0 when the broadcast carries no signal-strength
                        // extra.
                        var rssi = intent.GetShortExtra(BluetoothDevice.ExtraRssi, 0);
                        if (device != null)
                        {
                            //Nameまたは、Addressが取得できない場合は、リストに入れない
                            if (device.Name == null || device.Address == null)
                                return;

                            // A device already listed with the same address and name returns
                            // early, so repeated ActionFound broadcasts for one device neither add
                            // rows nor refresh the view.
                            foreach (var item in this.BluetoothDeviceList)
                            {
                                if ((item.Address == device.Address) && (item.Name == device.Name))
                                    return;
                            }
                            // Added before filtering, so a hidden device still counts for the
                            // duplicate check. An empty BTFilter shows all devices; otherwise the
                            // name must start with one of its prefixes (filter {"AB"}: "AB-7" is
                            // shown, "XY-1" returns here).
                            this.BluetoothDeviceList.Add(device);

                            //絞込み
                            if (view.BTFilter.Any() && !view.BTFilter.Any(x => device.Name.StartsWith(x)))
                                return;

                            //前回接続がある場合は、リストの上に追加する。ただし1台ある場合はそれ以上追加しない
                            if (view.BTAddress == device.Address && view.BTName == device.Name)
                            {
                                // The top list for the device matching view.BTAddress and
                                // view.BTName is capped at one entry; once it holds one, further
                                // matches are dropped rather than moved to the main list.
                                if (view.ViewPreBTList.Count != 1)
                                {
                                    view.ViewTitle1.Visible = true;
                                    view.ViewPreBTList.Add(new BaseBluetoothSelectView.View_BTDevice(
                                                            device.Name,
                                                            device.Address,
                                                            rssi));
                                }
                            }
                            else
                            {
                                view.ViewBTList.Add(new BaseBluetoothSelectView.View_BTDevice(
                                                        device.Name, 
                                                        device.Address,
                                                        rssi));
                            }
                        }
                    }
                    else if (BluetoothAdapter.ActionDiscoveryFinished == action) //デバイス検索完了
                    {
                        // Clears the search progress indicator when discovery ends; the view is
                        // still refreshed below.
                        view.ViewTitle2.ProgressEnabled = false;
                    }
                    else if (BluetoothAdapter.ActionDiscoveryStarted == action)  //デバイス検索開始
                    {
                        view.ViewTitle2.ProgressEnabled = true;
                    }
                    else
                    {
                        // Actions other than the three registered ones leave without refreshing
                        // the view.
                        return;
                    }
                    // Reached after every handled action, including progress toggles and
                    // filtered-out devices, so the list and controls are redrawn each time.
                    view.ReinitializeListView();
                    ReinitializeControls(view);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// The OK button is captioned as search; it hides itself, empties the device list and both
        /// view lists, redraws, then restarts discovery and shows the button again.
        /// </summary>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                if (Instance is BaseBluetoothSelectView view)
                {
                    VisibleButtonOK = false;

                    //再検索のためリストをクリア
                    BluetoothDeviceList.Clear();
                    view.ViewTitle1.Visible = false;
                    view.ViewPreBTList.Clear();
                    view.ViewBTList.Clear();
                    view.ReinitializeListView();
                    ReinitializeControls(Instance);

                    // 接続検索中なら終了
                    if (BluetoothAdapter.IsDiscovering) BluetoothAdapter.CancelDiscovery();
                    // Restarting discovery triggers ActionDiscoveryStarted, which turns the
                    // progress indicator back on in OnReceive.
                    BluetoothAdapter.StartDiscovery();

                    VisibleButtonOK = true;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Discovery is cancelled first. Then the row's TextMain and Address are matched against
        /// the name and address of each collected device. Since the list holds no name and address
        /// duplicates, at most one device is passed to OnBluetoothDeviceSelected.
        /// </summary>
        override protected void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                if (BluetoothAdapter.IsDiscovering)
                {
                    BluetoothAdapter.CancelDiscovery();         // 接続検索中なら終了
                }

                var viewDevice = CustomFragmentAdapter.GetItem(sender, e) as BaseBluetoothSelectView.View_BTDevice;
                if ((viewDevice != null) && (!string.IsNullOrEmpty(viewDevice.TextMain)) && (BluetoothDeviceList != null))
                {
                    for(int i=0;i<BluetoothDeviceList.Count;i++)
                    {
                        // Null results from Util.Find are skipped rather than stopping the scan.
                        var device = Util.Find(this.BluetoothDeviceList, i);
                        if (device != null)
                        {
                            if (device.Name == viewDevice.TextMain && device.Address == viewDevice.Address)
                            {
                                OnBluetoothDeviceSelected(device);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Only the enable-Bluetooth request is handled here; it just raises the flag, leaving the
        /// success check to StartSearchBluetoothDevice.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);

                //Bluetoothを有効にするINTENTの処理
                if (requestCode == RequestEnableBt)
                {
                    IsEnableBT_Finished = true;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Unregisters the receiver added in StartSearchBluetoothDevice, then cancels any running
        /// discovery when an adapter was obtained.
        /// </summary>
        public override void OnStop()
        {
            try
            {
                Activity.UnregisterReceiver(BluetoothReceiver);
                base.OnStop();
                if ((BluetoothAdapter != null) && BluetoothAdapter.IsDiscovering)
                    BluetoothAdapter.CancelDiscovery();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Subclass hook that receives the device chosen in the list, after discovery has been
        /// cancelled.
        /// </summary>
        abstract protected void OnBluetoothDeviceSelected(BluetoothDevice bluetoothDevice);

        #region "Bluetoothの処理"

        //Bluetooth Receiver型クラス
        class Bluetooth_Receiver : BroadcastReceiver
        {
            /// <summary>
            /// Callback supplied by the owning fragment; the receiver holds no logic of its own.
            /// </summary>
            readonly Action<Bluetooth_Receiver, Context, Intent> _receive;

            protected internal Bluetooth_Receiver(Action<Bluetooth_Receiver, Context, Intent> receive)
            {
                _receive = receive;
            }

            /// <summary>
            /// Forwards every broadcast to the callback together with this receiver instance.
            /// </summary>
            public override void OnReceive(Context context, Intent intent)
            {
                _receive(this, context, intent);
            }
        }
        #endregion
    }
}
