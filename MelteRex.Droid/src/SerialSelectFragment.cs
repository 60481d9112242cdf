/*
 * Lets the user pick a USB serial device and connect to it, then store the connection globally for
 * the app. The view object is created once and scans for devices while the fragment is resumed,
 * rebuilding the list on each DeviceFound event or when the search button restarts discovery.
 * Tapping a list item disconnects the app's handler from any previous serial connection, connects
 * through the view, and on success subscribes the application to connection changes before leaving
 * the screen. A boolean passed in by the caller decides whether success closes the whole module or
 * only this fragment.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Runtime;
using Android.Bluetooth;
using Android.OS;

namespace MelteRex.Droid
{
    /// <summary>
    /// 通信設定（USBSerial）-USBSerialデバイス選択フラグメント
    /// </summary>
    public class SerialSelectFragment : BaseDependOnOSFragment
    {
        /// <summary>
        /// このフラグメントが終了したかかどうかのフラグ
        /// </summary>
        Boolean _isFinsh;

        /// <summary>
        /// Viewクラス
        /// </summary>
        private SerialSelectView Instance { get; set; }

        /// <summary>
        /// Viewを作成する
        /// </summary>
        /// <param name="inflater">inflater</param>
        /// <param name="container">ビューグループ</param>
        /// <param name="savedInstanceState">saveInstanceState</param>
        /// <returns>Viewのインスタンス</returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = null;

            try
            {
                // The caller's boolean chooses how success leaves the screen: true closes the
                // module, false returns to the previous fragment; with no data it is false.
                ParcelableData = GetParcelableExtra();
                //'終了フラグ
                _isFinsh = ParcelableData != null ? ParcelableData.Bool : false;

                if (Instance == null)
                {
                    var bluetoothServiceProvider = (this.Activity.Application as BaseApplication);

                    // Created only once per fragment instance, with the application context rather
                    // than the activity.
                    Instance = new SerialSelectView(bluetoothServiceProvider.ApplicationContext);
                }

                if (Instance != null)
                {
                    //' 画面初期化処理
                    view = InitializeControls(inflater, container, Instance);
                }
                else
                {
                    // Fallback layout only when the view was not created.
                    view = base.OnCreateView(inflater, container, savedInstanceState);
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

            return view;
        }

        /// <summary>
        /// 開始
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            VisibleButtonOK = true;
            // The OK button is repurposed as a search button on this screen.
            ButtonOKCaption = AppResources.CommonCaption_Search;
            //' DEVICEポーリングタイマ起動
            Instance.StartDiscovery();
            // Discovery runs only between resume and pause, matching the unsubscribe and stop in
            // OnPause.
            Instance.DeviceFound += OnDeviceFound;
        }

        /// <summary>
        /// 一時停止
        /// </summary>
        public override async void OnPause()
        {
            base.OnPause();

            // Unsubscribed before stopping so no list rebuild is triggered while the fragment is
            // paused.
            Instance.DeviceFound -= OnDeviceFound;
            //' DEVICEポーリングタイマ停止
            await Instance.StopDiscovery();

        }

        #region [検索ボタンの処理]
        /// <summary>
        /// 検索ボタンをクリックしたときの処理
        /// </summary>
        /// <param name="sender">ボタンをクリックされたビュー</param>
        /// <param name="e">イベント</param>
        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            // Hidden while discovery restarts and the list is rebuilt, so the search cannot be
            // started twice at once.
            VisibleButtonOK = false;

            //' DEVICEポーリングタイマ再起動
            await Instance.ReStartDiscovery();

            Instance.CreateView();
            // Rebuilds the list from the view's current device data.
            ReinitializeControls(Instance);

            VisibleButtonOK = true;
        }
        #endregion

        protected async override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                BaseApplication app = this.Activity.Application as BaseApplication;

                if (GlobalData.UsbSerial != null)
                {
                    // The application handler is detached from the old connection before it is
                    // replaced, so it stops receiving the old object's events.
                    GlobalData.UsbSerial.ConnectionChanged -= app.OnSerialConnectionChanged;
                }

                // 接続する
                BaseUsbSerial usbserial = Instance.Connect();
                // Stored even when null, so a failed connect leaves the app with no serial
                // connection.
                GlobalData.UsbSerial = usbserial;


                if (usbserial != null)
                {
                    await MesBox.ShowOKAsync("接続に成功しました。");

                    //正常終了時にコネクションチェンジイベント登録
                    usbserial.ConnectionChanged += app.OnSerialConnectionChanged;

                    // 接続に成功したら、前の画面に戻る
                    if (_isFinsh)
                    {
                        this.FinishModule();
                    }
                    else
                    {
                        FinishFragment();
                    }
                }
                else
                {
                    await MesBox.ShowErrorAsync("接続に失敗しました。");
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// デバイスが見つかったときのイベント
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント</param>
        private void OnDeviceFound(object sender, EventArgs e)
        {
            // Each found device rebuilds the whole list.
            Instance.CreateView();
            ReinitializeControls(Instance);
        }
    }
}
