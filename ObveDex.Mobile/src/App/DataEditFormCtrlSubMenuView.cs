/*
 * Defines the sub-menu screen for editing form-control data. The constructor sets the sub-menu
 * layout and the title. OnInitialzeView then fills the inherited ViewList with three entries, each
 * pairing an icon, a caption and a MenuItem value.
 */
using ObveDex.Mobile.Common;
using R = ObveDex.Mobile.App.Properties.Resources;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 出来形管理サブメニュービューデータ
    /// </summary>
    public class DataEditFormCtrlSubMenuView : BaseView
    {
        /// <summary>
        /// メニュー項目
        /// </summary>
        public enum MenuItem
        {
            /// <summary>
            /// 管理値データ設定
            /// </summary>
            ControlData = 0,

            /// <summary>
            /// ユーザー指定データ設定
            /// </summary>
            UserData,

            /// <summary>
            /// 区間延長設定
            /// </summary>
            RegionData,
            /// <summary>
            /// UserRecord takes the value 3, one past RegionData. The three aliases below reuse the
            /// values 0, 1 and 2, so they compare equal to ControlData, UserData and RegionData,
            /// and a switch cannot tell an alias from its partner.
            /// </summary>
            UserRecord,
            XSectionSurvey = ControlData,
            XSectionUserRecord = UserData,
            RegioMap = RegionData,

        }

        
        public DataEditFormCtrlSubMenuView(DataCenter dataCenter)
        {
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            LayoutType = LayoutType.SubMenu;
            ViewTitle = R.DataEditSubMenu_FormControl;
        }


        private void Initialize()
        {
        }

        /// <summary>
        /// 画面起動時にメニュー項目に内容を入れる
        /// </summary>
        public override void OnInitialzeView()
        {
            // view refers to the same list object as ViewList. AddMenuItem only clears and
            // appends, so the entries land in ViewList itself. If ViewList is null, nothing is
            // added.
            System.Collections.Generic.List<BaseViewObject> view = ViewList;

            AddMenuItem(ref view);
        }

        /// <summary>
        /// メニュー項目リストビューにデータを入力する
        /// </summary>
        private static void AddMenuItem(ref System.Collections.Generic.List<BaseViewObject> list)
        {
            if (list != null)
            {
                // Clearing first means a repeated call rebuilds the three entries instead of
                // appending duplicates. The order of the adds below is the order on screen.
                list.Clear();

                ListTool.AddMenuItem(Resource.Drawable.ObservationFormCtrl_ControlData,
                    R.DataEditSubMenuFormControl_ControlData,
                    MenuItem.ControlData,
                    ref list);

                ListTool.AddMenuItem(Resource.Drawable.ObservationFormCtrl_UserData,
                    R.DataEditSubMenuFormControl_UserData,
                    MenuItem.UserData,
                    ref list);

                ListTool.AddMenuItem(Resource.Drawable.ObservationFormCtrl_RegioData,
                    R.DataEditSubMenuFormControl_RegionData,
                    MenuItem.RegionData,
                    ref list);
            }
        }
    }
}
