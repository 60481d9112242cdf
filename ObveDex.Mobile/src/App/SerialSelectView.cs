/*
 * Lists USB serial devices as selectable rows and drives discovery and connection through one
 * BaseUsbSerial instance. The constructor fills SerialDeviceList from the allowed devices, then
 * CreateView copies the title row and device rows into ViewList. Starting, restarting and stopping
 * discovery switch the title row's progress indicator on or off. Devices found during discovery
 * that match no allowed device are appended to SerialDeviceList, and DeviceFound is raised.
 * ViewList shows these only after CreateView runs again, because AddRange copies the rows instead
 * of linking the two lists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Hardware.Usb;


using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    // 11-05 Add Start
    public class SerialSelectView : BaseView
    {
        #region Field

        /// <summary>
        /// Handles discovery and the connection. Connect hands out this same instance on success.
        /// </summary>
        private BaseUsbSerial _baseUsbSerial;

        /// <summary>
        /// Rows reuse the Bluetooth selection row type, filled with a device name and a product ID.
        /// </summary>
        private List<BaseBluetoothSelectView.View_BTDevice> m_SerialDeviceList = new List<BaseBluetoothSelectView.View_BTDevice>();

        #endregion Field

        #region Constructor

        /// <summary>
        /// コンストラクター
        /// </summary>
        public SerialSelectView(Context context)
        {
            ViewTitle = Properties.Resources.Communications_BTSelectTitle;
            LayoutType = LayoutType.Normal;

            ViewList = new List<BaseViewObject>();

            _baseUsbSerial = new BaseUsbSerial(context);
            if (_baseUsbSerial != null)
            {
                // Discovery results arrive through OnDeviceFound.
                _baseUsbSerial.DeviceFound += OnDeviceFound;
            }

            // Initialize creates ViewTitle1, so it must run before CreateView; otherwise a null
            // title row would be added.
            Initialize();
            CreateView();
        }

        /// <summary>
        /// Viewの作成
        /// </summary>
        public void CreateView()
        {
            // Cleared first so that repeated calls rebuild the list instead of appending
            // duplicates.
            ViewList.Clear();
            ViewList.Add(ViewTitle1);
            ViewList.AddRange(SerialDeviceList);
        }

        #endregion Constructor

        #region Private Method

        private void Initialize()
        {
            //画面部品作成
            this.ViewTitle1 = new ViewObject();
			this.ViewTitle1.TextMain = "シリアルデバイス";
            // The progress control starts off; the discovery methods turn it on and off.
            this.ViewTitle1.ViewControlType = ViewControlType.Progress;
            this.ViewTitle1.ProgressEnabled = false;

            // Clearing here drops any rows added by OnDeviceFound, so a rerun starts again from
            // the allowed devices only.
            SerialDeviceList.Clear();
            foreach (UsbSerialDevice usbSerialDevice in _baseUsbSerial._allowDevices)
            {
                var viewBTDevice = new BaseBluetoothSelectView.View_BTDevice(
                    usbSerialDevice.DeviceName, usbSerialDevice.ProductId.ToString(), 1);

                SerialDeviceList.Add(viewBTDevice);
            }
        }

        #endregion Private Method

        #region Public Property

        /// <summary>
        /// 選択したBluetooth名を取得
        /// </summary>
        public string BTName { get; set; }

        /// <summary>
        /// 選択したBluetoothアドレス
        /// </summary>
        public string BTAddress { get; set; }

        public ViewObject ViewTitle1 { get; private set; }

        public List<BaseBluetoothSelectView.View_BTDevice> SerialDeviceList
		{
			get{ return m_SerialDeviceList; }
		}

        public EventHandler DeviceFound
        {
            get;
            set;
        }

        #endregion Public Property

        #region Public Method

        /// <summary>
        /// シリアルデバイス検索
        /// </summary>
        public bool StartDiscovery()
        {
            // Without a serial object, no discovery starts and the progress indicator stays off.
            if (_baseUsbSerial == null)
            {
                return false;
            }

            ViewTitle1.ProgressEnabled = true;

            _baseUsbSerial.StartDiscoverUsbSerialDevice();
            return true;
        }

        public async Task<bool> ReStartDiscovery()
        {
            if (_baseUsbSerial == null)
            {
                return false;
            }

            //View初期化
            Initialize();

            // Initialize has rebuilt SerialDeviceList at this point, but ViewList still holds the
            // old rows until CreateView is called.
            ViewTitle1.ProgressEnabled = true;

            await _baseUsbSerial.RestartDiscoverUsbSerialDevice();
            return true;
        }

        public async Task<bool> StopDiscovery()
        {
            if (_baseUsbSerial == null)
            {
                return false;
            }

            // The indicator is switched off before the stop is awaited.
            ViewTitle1.ProgressEnabled = false;

            await _baseUsbSerial.StopDiscoverUsbSerialDevice();
            return true;
        }

        /// <summary>
        /// シリアル接続
        /// </summary>
        public BaseUsbSerial Connect()
        {
            // Returns the shared instance when the connection succeeds and null otherwise, so
            // callers have to check for null.
            if (_baseUsbSerial.Connect())
            {
                return _baseUsbSerial;
            }

            return null;
        }

        /// <summary>
        /// メッセージ追加
        /// </summary>
        /// <param name="message">メッセージ</param>
        public void PushMessage(byte[] message)
        {
            // The bytes are passed straight to the serial object.
            _baseUsbSerial.PushMessage(message);
        }

        #endregion Public Method

        #region Event

        private void OnDeviceFound(UsbSerialDevice obj)
        {
            if (obj == null)
            {
                return;
            }

            // Set to true when the found device matches an allowed device by both name and product
            // ID. Such devices were already listed by Initialize, so they are skipped.
            var register = false;

            //リストに未登録（重複しているときは登録しない）
            foreach (UsbSerialDevice usbSerialDevice in _baseUsbSerial._allowDevices)
            {
                if (usbSerialDevice.DeviceName == obj.DeviceName && usbSerialDevice.ProductId == obj.ProductId)
                {
                    register = true;
                }
            }

            if (register == false)
            {
                var viewBTDevice = new BaseBluetoothSelectView.View_BTDevice(
                    obj.DeviceName, obj.ProductId.ToString(), 1);

                SerialDeviceList.Add(viewBTDevice);

                // Reading the delegate into a local means the null check and the call use the same
                // value.
                var handler = DeviceFound;
                if (handler != null)
                {
                    // Subscribers get a null sender and empty event arguments, so they must read
                    // SerialDeviceList to see the new row.
                    handler(null, new EventArgs());
                }
            }
        }

        #endregion Event

        public override void OnInitialzeView()
        {
        }

	}
    // 11-05 Add End
}
