/*
 * Builds the communications submenu for a total station. It lists history, Bluetooth and Bluetooth
 * radio entries, and adds a spacer, a gray help header and a serial entry when the package check
 * passes. Each entry carries a MenuItem value that the screen acts on. The option menu is rebuilt
 * on every read: it always offers radio settings and adds the mock entry only when the stored
 * debug flag is set. OnInitialzeView clears and refills ViewList in place.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Hardware.Usb;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;


namespace ObveDex.Mobile.App
{
    // 11-05 Add Start
    #region UtilityCommSubMenuView

    public class UtilityCommSubMenuTSView : BaseView
    {
        /// <summary>
        /// The aliases share values with the first four names, so History and HistoryConnection are
        /// equal. A switch cannot list both as cases, and converting a shared value to text may
        /// give either name.
        /// </summary>
        public enum MenuItem
        {
            /// <summary>接続履歴</summary>
            History,
            /// <summary>Bluetooth</summary>
            Bluetooth,
            /// <summary>Bluetooth無線</summary>
            BluetoothRadio,
            /// <summary>Serial</summary>
            Serial,
            // Names the Android screens use.
            HistoryConnection = History,
            BlutoothConnection = Bluetooth,
            Set_Bluetooth_BTAddress = BluetoothRadio,
            USBConnection = Serial,
        }

        /// <summary>
        /// Same aliasing as MenuItem: Radio equals RadioConfig and Simulator equals Mock.
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>無線/Bluetooth設定</summary>
            RadioConfig,
            /// <summary>モック測定</summary>
            Mock,
            // Names the Android screens use.
            Radio = RadioConfig,
            Simulator = Mock,
        }

        #region Constructor

        /// <summary>
        /// コンストラクター
        /// </summary>
        public UtilityCommSubMenuTSView()
            : base()
        {
            Initialize();
        }

        #endregion Constructor

        #region Private Method

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            // Sets the SubMenu layout. The rows are added later by OnInitialzeView, not here.
            LayoutType = LayoutType.SubMenu;
            ViewTitle = Properties.Resources.CommunicationsSubMenu_Title;
        }

        #endregion Private Method

        #region Public Method

        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // A new list is built on every get, so each read reflects the current debug
                // setting.
                var optionMenuDatas = new List<SelectItemData>();

                SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.CommunicationsSettings_Radio, OptionMenuItem.RadioConfig, ref optionMenuDatas);

                DebugPrmIO debugPrmIO = new DebugPrmIO();
                // The debug flag is read from storage each time the menu is built.
                debugPrmIO.Read();

                if (debugPrmIO.IsDebug)
                {
                    SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.CommunicationsSettings_Mock, OptionMenuItem.Mock, ref optionMenuDatas);
                }

                return optionMenuDatas;
            }
        }

        #endregion Public Method

        #region Override Method

        /// <summary>
        /// Viewを初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            var viewList = ViewList;
            // A property cannot be passed by ref, so a local is used. It refers to the same list,
            // so the Clear and Add calls change ViewList itself.
            AddMenuItem(ref viewList);
        }

        #endregion Override Method

        #region Static Method

        /// <summary>
        /// Viewを初期化
        /// </summary>
        /// <param name="list">viewlist</param>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            // A null list is left alone and nothing is added.
            if (list != null)
            {
                // Clearing first lets repeated initialization rebuild the menu without duplicate
                // entries.
                list.Clear();
                ListTool.AddMenuItem(Resource.Drawable.MainMenu_Survey, Properties.Resources.CommunicationsDevice_HistoryTS, MenuItem.History, ref list);
                ListTool.AddMenuItem(Resource.Drawable.icon_bluetooth, Properties.Resources.CommunicationsDevice_Bluetooth, MenuItem.Bluetooth, ref list);
                ListTool.AddMenuItem(Resource.Drawable.BluetoothRadioBridge, Properties.Resources.CommunicationsDevice_BluetoothRadio, MenuItem.BluetoothRadio, ref list);

				// Mantis.1050
                if (AppPackageTool.CheckPackage(AppPackage.Output))
                {
                    //空行
                    ViewDetail view = new ViewDetail();
                    // An empty small row that acts as a gap before the help header.
                    view.TextMain = string.Empty;
                    view.ViewControlSize = ViewControlSize.Small;
                    list.Add(view);

                    // USBシリアルはヘルプ画面なし（11-05はとりあえずList<BaseViewObject>で対応）
                    ViewTitle viewTitle = new ViewTitle();
                    viewTitle.TextMain = Properties.Resources.CummunicationsSub_Help;
                    viewTitle.ViewControlSize = ViewControlSize.Small;
                    // Gray header placed above the serial entry.
                    viewTitle.BackColor = System.Drawing.Color.LightGray;
                    list.Add(viewTitle);
                
                    // Serial is offered only when the package check passes. Otherwise the menu
                    // ends after the Bluetooth radio entry.
                    ListTool.AddMenuItem(Resource.Drawable.icon_serial, Properties.Resources.CommunicationsDevice_Serial, MenuItem.Serial, ref list);
                }
            }
        }

        /// <summary>メッセージ：接続するデバイスのBluetoothを入力してください</summary>
        public static string Message_ConnectDeviceBluetooth { get { return Properties.Resources.CommunicationsMessage_ConnectDeviceBluetooth; } }
        /// <summary>メッセージ：チャネルとIDを入力してください</summary>
        public static string Message_ConnectDeviceChannelID { get { return Properties.Resources.CommunicationsMessage_ConnectDeviceChannelID; } }
        /// <summary>メッセージ：接続履歴がありません</summary>
        public static string Message_NoConnectionHistory { get { return Properties.Resources.CommunicationsMessage_NoConnectionHistory; } }
        /// <summary>メッセージ：接続するデバイスのGNSSを入力してください</summary>
        public static string Message_ConnectDeviceGNSS { get { return Properties.Resources.CommunicationsMessage_ConnectDeviceGNSS; } }

        #endregion Static Method
    }
    #endregion UtilityCommSubMenuView
    // 11-05 Add End
}
