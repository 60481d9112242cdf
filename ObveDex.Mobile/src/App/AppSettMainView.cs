/*
 * Builds the app-settings submenu. It clears the view list and adds menu entries, each tagged with
 * a MenuItem value. Which entries appear depends on whether a GNSS instrument style is connected
 * and on which app packages are present. OnInitialzeView rebuilds the list each time it is called.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class AppSettMainView : BaseView
    {
        /// <summary>
        /// メニュー
        /// </summary>
        public enum MenuItem
        {
            /// <summary>
            /// 杭打ち
            /// </summary>
            Stakeout,

            /// <summary>
            /// 帳票管理
            /// </summary>
            FormCtrl,

            /// <summary>
            /// 法面計測
            /// </summary>
            Slope,

            /// <summary>
            /// 横断図
            /// </summary>
            XSection,

            /// <summary>
            /// 器械設置
            /// </summary>
            Install,

            /// <summary>
            /// 自動追尾
            /// </summary>
            LockAndGo,

            /// <summary>
            /// 基本観測
            /// </summary>
            BasicMeasure,
            /// <summary>
            /// No entry for Measurement is added in AddMenuItem.
            /// </summary>
            Measurement,
            /// <summary>
            /// Each alias shares the numeric value of the member it names, so for example Station
            /// equals Install. A switch cannot list both members of a pair as separate cases.
            /// </summary>
            BasicMeasuring = BasicMeasure,
            Crosssection = XSection,
            Forecontrol = FormCtrl,
            LockAndGoStakeout = LockAndGo,
            Station = Install,
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AppSettMainView()
        {
            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            this.ViewList = new List<BaseViewObject>();

            this.ViewTitle = ObveDex.Mobile.App.Properties.Resources.MainMenu_Utility_AppSett;
            this.LayoutType = LayoutType.SubMenu;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // menuList refers to the same list object as ViewList, so Clear inside AddMenuItem
            // acts on the view's own list.
            List<BaseViewObject> menuList = this.ViewList;
            AddMenuItem(ref menuList);
        }

        /// <summary>
        /// 各データ画面へ遷移するためのメニューの作成
        /// </summary>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            // With a null list, nothing is built.
            if (list != null)
            {
                // Clearing first means each call rebuilds the menu instead of adding to the
                // earlier entries.
                list.Clear();

                // 基本観測情報機能有効モード
                if (ConnectInstrumnetStylePrmIO.IsGNSS == false)
                {
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyBasicMeasure, ObveDex.Mobile.App.Properties.Resources.AppSettTitle_BasicMeasure, MenuItem.BasicMeasure, ref list);
                }
                else if (AppPackageTool.CheckPackage(AppPackage.Output))
                {
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyBasicMeasureGNSS, ObveDex.Mobile.App.Properties.Resources.AppSettTitle_BasicMeasure, MenuItem.BasicMeasure, ref list);
                }

                // 杭打ち機能有効モード
                ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_StakeoutSettings, ObveDex.Mobile.App.Properties.Resources.AppSettTitle_Stakeout, MenuItem.Stakeout, ref list);

                // Form control needs both the FormControl package and a non-GNSS connection.
                if (AppPackageTool.CheckPackage(AppPackage.FormControl) && ConnectInstrumnetStylePrmIO.IsGNSS == false)
                {
                    // 帳票管理機能有効モード
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_FormCtrlSettings, ObveDex.Mobile.App.Properties.Resources.AppSettTitle_FormCtrl, MenuItem.FormCtrl, ref list);
                }

                // 横断図（常に表示）
                ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_XSectionRadialSettings, ObveDex.Mobile.App.Properties.Resources.AppSettTitle_XSectionRadial, MenuItem.XSection, ref list);

                // Example: with GNSS and the Output package present, the menu is basic
                // measurement, stakeout and cross section, in that order.
                if (ConnectInstrumnetStylePrmIO.IsGNSS == false)
                {
                    // 器械設置機能有効モード
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_StationSetupSettings, ObveDex.Mobile.App.Properties.Resources.AppSettTitle_Station, MenuItem.Install, ref list);

                    // LockAndGo機機能有効モード
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_LockAndGo, ObveDex.Mobile.App.Properties.Resources.AppSettTitle_LockAndGO, MenuItem.LockAndGo, ref list);
                }
            }
        }
    }
}
