/*
 * Builds a Bluetooth device picking screen whose ViewList holds, in order, a first header, the
 * ViewPreBTList devices, a second header and the ViewBTList devices. Each View_BTDevice row picks
 * a signal icon and label from the RSSI value it is built with. UtilityBluetoothSelectTSView loads
 * the stored TS device name and address when constructed, and Write saves a new pair through
 * BluetoothDevicePrmIO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Bluetooth設定画面
    /// </summary>
    public abstract class BaseBluetoothSelectView : BaseReferencePositionView
    {
        public BaseBluetoothSelectView()
        {
            Initialize();
        }

        /// <summary>
        /// 画面初期化
        /// </summary>
        private void Initialize()
        {
            // The order built here (header, pre-list, header, list) must match the order
            // ReinitializeListView rebuilds.
            ViewList = new List<Common.BaseViewObject>();
            ViewTitle = Properties.Resources.Communications_BTSelectTitle;
            LayoutType = LayoutType.Normal;

            ViewTitle1 = new Common.ViewObject();
            ViewTitle1.TextMain = Properties.Resources.Communications_PreBTSelect;
            ViewTitle1.ViewControlType = ViewControlType.Progress;
            ViewTitle1.ProgressEnabled = false;
            // The first header starts hidden and with its progress indicator off, while the second
            // header keeps its defaults.
            ViewTitle1.Visible = false;
            ViewList.Add(ViewTitle1);

            ViewPreBTList = new List<View_BTDevice>();
            // AddRange copies the list's current contents, which are empty here, so devices added
            // to ViewPreBTList later reach ViewList only through ReinitializeListView.
            ViewList.AddRange(ViewPreBTList);

            ViewTitle2 = new Common.ViewObject();
            ViewTitle2.TextMain = Properties.Resources.Communications_BTFound;
            ViewTitle2.ViewControlType = ViewControlType.Progress;
            ViewList.Add(ViewTitle2);

            ViewBTList = new List<View_BTDevice>();
            ViewList.AddRange(ViewBTList);
        }



        /// <summary>
        /// Title1
        /// </summary>
        public ViewObject ViewTitle1 { private set; get; }

        /// <summary>
        /// Title2
        /// </summary>
        public ViewObject ViewTitle2 { private set; get; }

        /// <summary>
        /// 既知のBlutoothList
        /// </summary>
        public List<View_BTDevice> ViewPreBTList { get; private set; }

        /// <summary>
        /// BlutoothList
        /// </summary>
        public List<View_BTDevice> ViewBTList { get; private set; }

        /// <summary>
        /// Bluetoothデバイス名
        /// </summary>
        public string BTName { set; get; }

        /// <summary>
        /// Bluetooth MACアドレス
        /// </summary>
        public string BTAddress { set; get; }

        /// <summary>
        /// Bluetooth絞込みフィルタ
        /// </summary>
        public List<string> BTFilter { set; get; }

        /// <summary>
        /// リストビューを再初期化
        /// </summary>
        public void ReinitializeListView()
        {
            // ViewList holds its own references rather than the device lists themselves, so call
            // this after adding or removing View_BTDevice entries to rebuild it from their current
            // contents.
            ViewList.Clear();
            ViewList.Add(ViewTitle1);
            ViewList.AddRange(ViewPreBTList);
            ViewList.Add(ViewTitle2);
            ViewList.AddRange(ViewBTList);
        }

        /// <summary>
        /// ビューインスタンスの設定
        /// </summary>
        public override void OnInitialzeView()
        {
        }

        public override void OnGetViewData() { }

        /// <summary>
        /// Bluetoothデバイス
        /// </summary>
        public class View_BTDevice : ViewDetail
        {
            /// <summary>
            /// RSSI thresholds in dBm: -60 or higher takes the excellent icon, -80 or higher the
            /// good icon, and anything lower the bad icon.
            /// </summary>
            private readonly int BluetoothExcellent = -60;
            private readonly int BluetoothGood = -80;
            /// <summary>
            /// rssi defaults to 1, and any value of 0 or more takes the plain Bluetooth icon and
            /// sets no sub text.
            /// </summary>
            public View_BTDevice(string item, string address,int rssi=1)
            {
                TextMain = item;
                Address = address;
                Min = 1;
                Max = 128;

                // Example: rssi -70 fails -60 <= -70 but passes -80 <= -70, so it gets the good
                // icon and a sub text ending in -70dBm.
                if(rssi < 0)
                {
                    if( BluetoothExcellent <= rssi)
                    {
                        Image = AppResources.GetImage(Resource.Drawable.BluetoothExcellent);
                    } else if (BluetoothGood <= rssi)
                    {
                        Image = AppResources.GetImage(Resource.Drawable.BluetoothGood);
                    } else
                    {
                        Image = AppResources.GetImage(Resource.Drawable.BluetoothBad);
                    }
                    TextSub = "電波強度:" + rssi + "dBm";
                } else
                {
                    Image = AppResources.GetImage(Resource.Drawable.icon_bluetooth);
                }

                ViewControlType = ViewControlType.ListView;
            }


            /// <summary>
            /// BTアドレス
            /// </summary>
            public string Address { set; get; }

        }
    }

    /// <summary>
    /// 参照点計算/Bluetooth選択(TS)画面
    /// </summary>
    public class UtilityBluetoothSelectTSView : BaseBluetoothSelectView
    {
        public UtilityBluetoothSelectTSView()
        {
            // Read runs before the properties are copied, so the screen starts with the stored TS
            // device name and address.
            var prm = new BluetoothDevicePrmIO();
            prm.Read();
            BTName = prm.BTNameTS;
            BTAddress = prm.BTAddressTS;

            BTFilter = new List<string>();
        }

        public bool IsRadio { set; get; }

        /// <summary>
        /// Returns true once the awaited message box call completes; no other result is possible.
        /// </summary>
        public async Task<bool> ShowOKAsync()
        {
            await MesBox.ShowOKAsync(Properties.Resources.UtilityBluetoothSearchMessage_PressRadioButton);
            return true;
        }

        /// <summary>
        /// データ保存
        /// </summary>
        public void Write(string name, string address)
        {
            // Nothing is stored unless both name and address are non-empty; Read loads the stored
            // values first, so Write saves them back with only the TS name and address replaced.
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(address))
            {
                var prm = new BluetoothDevicePrmIO();
                prm.Read();
                prm.BTNameTS = name;
                prm.BTAddressTS = address;
                prm.Write();
            }
        }
    }
}
