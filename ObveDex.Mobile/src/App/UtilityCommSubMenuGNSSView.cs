/*
 * Builds the GNSS-side communications submenu. The constructor creates an empty list, sets the
 * submenu layout and sets the title; OnInitialzeView then fills that same list with the history
 * and Bluetooth entries. A blank row, the serial entry and a help message are added only when the
 * Output package check passes. The option menu offers a mock entry only when the debug parameters
 * say so. The static AutoConnect wraps a Bluetooth device in an initialization object and hands it
 * to GNSSControl.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// データ通信(GNSS側)
    /// </summary>
    public class UtilityCommSubMenuGNSSView : BaseView
    {
        /// <summary>
        /// メニュー(追加情報)
        /// </summary>
        public enum MenuItem
        {
            /// <summary>
            /// 過去情報
            /// </summary>
            History,

            /// <summary>
            /// Bluetooth
            /// </summary>
            Bluetooth,

            /// <summary>
            /// シリアル端子
            /// </summary>
            Serial,
            // Names the Android screens use.
            HistoryConnect = History,
            /// <summary>
            /// These aliases share the values of the short names, so either spelling selects the
            /// same menu entry.
            /// </summary>
            BluetoothSelect = Bluetooth,
            SerialCommunications = Serial,
        }

        /// <summary>
        /// メニュー(オプションメニュー情報)
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// モック情報
            /// </summary>
            Mock,
            // Names the Android screens use.
            MockConnect = Mock,
        }

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UtilityCommSubMenuGNSSView()
        {
            Initialize();
        }
        #endregion

        #region 初期化

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            // The list is created here so that OnInitialzeView has a non-null list to fill.
            this.ViewList = new List<BaseViewObject>();//一覧情報
            this.LayoutType = LayoutType.SubMenu;
            this.ViewTitle = Resources.CommunicationsSubMenu_Title;
        }
        #endregion

        #region OptionMenu情報作成
        /// <summary>
        /// OptionMenu情報作成
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                var items = new List<SelectItemData>();

                //デバッグ情報
                var prmIO = new DebugPrmIO();
                // The debug flag is read again on every get, so a change shows up the next time
                // the menu is built.
                prmIO.Read();
                if (prmIO.IsDebug)
                {
                    //モック接続
                    SelectItemData.AddMenuItem(Resources.CommunicationsSettings_Mock, OptionMenuItem.Mock, ref items);
                }

                // When debug is off, the returned list is empty.
                return items;
            }
        }
        #endregion

        #region Bluetooth自動接続
        /// <summary>
        /// Bluetooth自動接続
        /// </summary>
        /// <returns></returns>
        public static async Task<bool> AutoConnect(GNSSControl gnssControl, Android.Bluetooth.BluetoothDevice bluetoothDevice)
        {
            if (gnssControl != null && bluetoothDevice != null)
            {
                // Only the Bluetooth device is set on the initialization object; every other field
                // keeps its default.
                var ini = new TSControl.TInitializeOrionInfo();
                ini.cBluetoothDevice = bluetoothDevice;
                return await gnssControl.AutoConnect(ini);
            }
            // If the control or the device is null, no connection is tried and the method returns
            // false.
            return false;
        }
        #endregion

        #region ViewInit
        /// <summary>
        /// データ情報初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // The list is filled in place; it is the same instance as ViewList, so no reassignment
            // is needed.
            var list = this.ViewList;

            //メニュー作成
            AddMenuItem(ref list);
        }
        #endregion

        #region 一覧情報作成

        /// <summary>
        /// 一覧情報作成
        /// </summary>
        /// <returns></returns>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            // The list is cleared first so that running initialization again does not duplicate
            // the entries.
            if (list != null)
            {
                //データ情報クリア
                list.Clear();

                //過去情報
                ListTool.AddMenuItem(Resource.Drawable.icon_antenna, Resources.CommunicationsDevice_HistoryGNSS, MenuItem.History, ref list);

                //Bluetooth
                ListTool.AddMenuItem(Resource.Drawable.icon_bluetooth, Resources.CommunicationsDevice_Bluetooth, MenuItem.Bluetooth, ref list);
                //シリアル端子(N-STAR)
                if (AppPackageTool.CheckPackage(AppPackage.Output))
                {
                    // The blank row separates the serial entry from the entries above it.
                    ListTool.AddList(string.Empty, string.Empty, ref list);
                    ListTool.AddMenuItem(Resource.Drawable.icon_serial, Resources.CommunicationsDevice_Serial, MenuItem.Serial, ref list);
                    ListTool.AddHelpMessage(Resources.CummunicationsSub_Help, ref list);
                }
            }
        }
        #endregion
    }
}
