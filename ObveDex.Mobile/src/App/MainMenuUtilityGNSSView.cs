/*
 * Builds the utility tab's menu for GNSS use. OnInitialzeView clears the view list and adds eight
 * entries in order: instrument change, communication settings, initial settings, app settings,
 * hardware settings, coordinate transformation, GNSS calibration and authorization code. Each
 * entry pairs an icon, a text resource and the MenuItem value that identifies the choice. Clearing
 * first means a repeated call rebuilds the same menu instead of doubling it.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class MainMenuUtilityGNSSView : BaseMainMenuView
    {
        #region Construction
        public MainMenuUtilityGNSSView()
        {
        }
        #endregion

        #region MenuItem
        public enum MenuItem
        {
            /// <summary>ユーティリティ 別機種切替</summary>
            Utility_ChangeInstrument,
            /// <summary>ユーティリティ 通信設定</summary>
            Utility_CommSettings,
            /// <summary>ユーティリティ 初期値設定</summary>
            Utility_InitialSettings,
            /// <summary>ユーティリティ 環境設定</summary>
            Utility_AppSettings,
            /// <summary>ユーティリティ 本体設定</summary>
            Utility_HardSettings,
            /// <summary>ユーティリティ 座標変換</summary>
            Utility_CoordTrans,
            /// <summary>ユーティリティ GNSS校正値設定</summary>
            Utility_Calibration,
            /// <summary>ユーティリティ 認証コード発行文字列</summary>
            Utility_RegString,
            /// <summary>ユーティリティ 認証コード</summary>
            Utility_RegCode
        }
        #endregion

        #region Public Method
        /// <summary>
        /// メインメニュー（ユーティリティ）初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // A property can't be passed by ref, so ListTool works on this local, which is
            // assigned back to ViewList at the end.
            var list = this.ViewList;
            list.Clear();
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_ModelConfig, Resources.MainMenu_Utility_ChangeInstrument, MenuItem.Utility_ChangeInstrument, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_CommSettings, Resources.MainMenu_Utility_CommSett, MenuItem.Utility_CommSettings, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_InitialSettings, Resources.MainMenu_Utility_InitSett, MenuItem.Utility_InitialSettings, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_AppSettings, Resources.MainMenu_Utility_AppSett, MenuItem.Utility_AppSettings, ref list);
            // Hardware settings uses the GNSS-specific text resource rather than a shared one.
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_HardSettings, Resources.MainMenu_Utility_HardSettGNSS, MenuItem.Utility_HardSettings, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_TransferCoord, Resources.MainMenu_TransferCoord, MenuItem.Utility_CoordTrans, ref list);
            // The calibration entry takes the GNSS calibration text and the MainMenu_Calibration2
            // icon.
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_Calibration2, Resources.MainMenu_GNSSCalibration, MenuItem.Utility_Calibration, ref list);
            ListTool.AddMenuItem(Resource.Drawable.MainMenu_RegCode, Resources.MainMenu_Utility_RegCode, MenuItem.Utility_RegCode, ref list);
            // The write-back keeps ViewList pointing at the built list even if a ref call replaced
            // it.
            this.ViewList = list;
        }
        #endregion
    }
}
