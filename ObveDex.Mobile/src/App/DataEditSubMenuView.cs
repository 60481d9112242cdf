/*
 * Builds the measured-data editing submenu. Its rows depend on whether a GNSS instrument style is
 * active and whether the form control package is available. The constructor only sets up an empty
 * list, the layout and the title; the rows are added when OnInitialzeView runs.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 計測データ編集サブメニュー画面
    /// </summary>
    public class DataEditSubMenuView : BaseView
    {
        #region Constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataEditSubMenuView()
        {
            this.Initialize();
        }
        private void Initialize()
        {
            this.ViewList = new List<BaseViewObject>();

            this.LayoutType = LayoutType.SubMenu;

            this.ViewTitle = Properties.Resources.MainMenu_Job_ObservationData;
        }
        public override void OnInitialzeView()
        {
            // The existing list is cleared and refilled, so repeated calls do not duplicate rows.
            List<BaseViewObject> list = this.ViewList;
            AddMenuItem(ref list);
        }
        #endregion

        #region Method
        /// <summary>
        /// 計測データ編集のメニューを追加する
        /// </summary>
        /// <param name="list">リストビュー</param>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                list.Clear();
                // The total station style shows basic measurement, then form control (only when
                // its package is present), then cross-section. The GNSS style shows only basic
                // measurement and cross-section, with GNSS icons.
                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    ListTool.AddMenuItem(Resource.Drawable.SurveyBasicMeasure, Properties.Resources.DataEditSubMenu_BasicMeasure, MenuItem.BasicMeasure, ref list);
                    if (AppPackageTool.CheckPackage(AppPackage.FormControl))
                    {
                        ListTool.AddMenuItem(Resource.Drawable.ObservationFormControl, Properties.Resources.DataEditSubMenu_FormControl, MenuItem.FormControl, ref list);
                    }
                    ListTool.AddMenuItem(Resource.Drawable.SurveyXSection, Properties.Resources.DataEditSubMenu_XSection, MenuItem.XSection, ref list);
                }
                else
                {
                    ListTool.AddMenuItem(Resource.Drawable.SurveyBasicMeasureGNSS, Properties.Resources.DataEditSubMenu_BasicMeasure, MenuItem.BasicMeasure, ref list);
                    ListTool.AddMenuItem(Resource.Drawable.SurveyXSectionGNSS, Properties.Resources.DataEditSubMenu_XSection, MenuItem.XSection, ref list);
                }
            }
        }
        #endregion

        #region メニュー項目
        /// <summary>
        /// FormCtrl is declared equal to FormControl, so the two names compare equal.
        /// </summary>
        public enum MenuItem
        {
            BasicMeasure, // 基本測量
            XSection, //横断測量
            FormControl, //トータルステーションのみ, 出来形管理
            Tsuikai, //トータルステーションのみ, 追加盛土調査
            CogoPoint,
            FormCtrl = FormControl,
        }
        #endregion
    }
}
