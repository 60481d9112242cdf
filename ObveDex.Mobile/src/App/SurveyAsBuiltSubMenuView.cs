/*
 * Shows the as-built submenu with two entries, width stake and road reference point, each tagged
 * with a MenuItem value. OnInitialzeView rebuilds ViewList from scratch every time it runs, so the
 * entries and their order come only from AddMenuItem.
 */
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;
using System.Collections.Generic;
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// AsBuilt施工管理サブメニュー表示用クラス
    /// </summary>
    public class SurveyAsBuiltSubMenuView : BaseView
    {
        #region  メンバ変数・列挙型
        /// <summary>
        /// メニュー項目定義
        /// </summary>
        public enum MenuItem
        {
            /// <summary>
            /// 幅杭
            /// </summary>
            WidthStake,
            /// <summary>
            /// 基準点
            /// </summary>
            RoadRef,
            // Names the Android screens use.
            StakeoutRoadPoint = WidthStake,
            /// <summary>
            /// Equals RoadRef (1), just as StakeoutRoadPoint above equals WidthStake (0). Both
            /// names of a pair match the same item, so a switch cannot list them as separate cases.
            /// </summary>
            SurveyRoadReference = RoadRef,
        };
        #endregion

        #region コンストラクタ
        public SurveyAsBuiltSubMenuView()
        {
            // メンバ変数の初期化
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.SubMenu;
            ViewTitle = Resources.MainMenu_Survey_AsBuilt;
        }
        #endregion

        #region 公開メソッド
        public override void OnInitialzeView()
        {
            // リストにデータを追加
            var list = ViewList;
            AddMenuItem(ref list);
        }
        #endregion

        #region メニュー追加用メソッド
        /// <summary>
        /// リストにメニュー項目を追加
        /// </summary>
        /// <param name="list">表示用データリスト</param>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            // A null list adds nothing. Otherwise it is cleared first, so repeated initialization
            // does not duplicate the two entries.
            if (list != null)
            {
                // リストの初期化
                list.Clear();

                // The order of these calls is the on-screen order: width stake first, road
                // reference second.
                ListTool.AddMenuItem(Resource.Drawable.MainMenu_CogoWidthStake, Resources.SurveyAsBuiltSubMenu_WidthStake, SurveyAsBuiltSubMenuView.MenuItem.WidthStake, ref list);
                ListTool.AddMenuItem(Resource.Drawable.MainMenu_CogoRoadRefPoint, Resources.SurveyAsBuiltSubMenu_RoadRef, SurveyAsBuiltSubMenuView.MenuItem.RoadRef, ref list);
            }
        }
        #endregion
    }
}
