/*
 * List of cross-sections to choose from for form inspection. GetData rebuilds the given view list
 * from RoadPlanXSectionData, passing in the UnMeasured and Measured flags held in
 * FormCtrlXSectionPrmIO. The option menu shows those two flags plus a road-select entry, and
 * SetupMeasured flips one flag and saves it. Each of these reads the parameters fresh, so a toggle
 * affects the next menu build and the next GetData run.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断図面一覧
    /// </summary>
    public class SurveyFormCtrlXSectionSelectListView : BaseRoadPlanListView
    {

        #region コンストラクタ

        /// <summary>
        /// [BaseRoadPlanListView.コンストラクタ] - 固有処理
        /// 画面タイトルを設定
        /// </summary>
        public SurveyFormCtrlXSectionSelectListView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            ViewTitle = Properties.Resources.SurveyFormCtrl_CtrlXsectionSelect;

        }
        #endregion

        // 1.自己取得
        /// <summary>
        /// [BaseRoadPlanListView.GetData] - オーバーライド
        /// [別《SelectListViewBaseクラスは、同名abstract関数》継承]
        /// [RoadPlanXSectionData.GetInstance]
        /// [変数.設定]
        /// </summary>
        /// <returns></returns>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            // If GetInstance returns null for the data, the method returns false and leaves the
            // list alone.
            RoadPlanXSectionData DATA = RoadPlanXSectionData.GetInstance(data);
            if (DATA != null)
            {
                if (viewList != null)
                {
                    viewList.Clear();

                    FormCtrlXSectionPrmIO prm = new FormCtrlXSectionPrmIO();
                    prm.Read();

                    DATA.SetViewXSectionListFromControl(prm.UnMeasured, prm.Measured, ref viewList);
                }
                // Returns true once the instance exists, even when viewList was null and nothing
                // was filled.
                return true;
            }
            return false;
        }

        public void SetupMeasured(OptionMenuItem menuItem)
        {
            FormCtrlXSectionPrmIO prm = new FormCtrlXSectionPrmIO();
            prm.Read();
            // Only Measured flips the Measured flag. Every other item, including RoadSelect and
            // All, flips UnMeasured. Example: with both flags true, choosing Measured leaves
            // UnMeasured true and Measured false.
            switch (menuItem)
            {
                case OptionMenuItem.Measured:
                    prm.Measured = !prm.Measured;
                    break;
                default:
                    prm.UnMeasured = !prm.UnMeasured;
                    break;
            }
            // The write is needed because OptionMenuDatas and GetData read new parameter objects,
            // not this one.
            prm.Write();
        }

        // 1.自己取得
        /// <summary>
        /// オプションメニュー表示項目
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// The values run RoadSelect 0, UnMeasured 1, Measured 2, All 3. RoadSelectMenu and
            /// XSectionSelect share 0, MeasurementForword shares 1 and MeasurementBackward shares
            /// 2, so a handler cannot tell an alias from its target.
            /// </summary>
            RoadSelect,
            /// <summary>
            /// 未検測
            /// </summary>
            UnMeasured,
            /// <summary>
            /// 検測済み
            /// </summary>
            Measured,
            // Names the Android screens use.
            All,
            RoadSelectMenu = RoadSelect,
            XSectionSelect = RoadSelect,
            MeasurementForword = UnMeasured,
            MeasurementBackward = Measured,
        }

        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> items = new List<SelectItemData>();

                FormCtrlXSectionPrmIO prm = new FormCtrlXSectionPrmIO();
                prm.Read();

                // Each label combines the text with the flag's current state through ToStringBool,
                // so the menu shows the state the next toggle will flip.
                SelectItemData.AddMenuItem(AppResources.ToStringBool(Properties.Resources.SurveyFormCtrlXSection_UnMeasured, prm.UnMeasured), OptionMenuItem.UnMeasured, ref items);
                SelectItemData.AddMenuItem(AppResources.ToStringBool(Properties.Resources.SurveyFormCtrlXSection_Measured, prm.Measured), OptionMenuItem.Measured, ref items);

                SelectItemData.AddMenuItem(Properties.Resources.MainMenu_Job_RoadSelect, OptionMenuItem.RoadSelect, ref items);

                return items;
            }
        }
        /// <summary>
        /// ポップアップメニュー表示項目
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary>
            /// 詳細
            /// </summary>
            Detail,
            /// <summary>
            /// 地図
            /// </summary>
            Map,
            // Names the Android screens use.
            DetailMenu = Detail,
            MapMenu = Map,
        }
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> items = new List<SelectItemData>();

                // The order is Detail, then Map. The tags are PopupMenuItem values, not indices.
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref items);
                SelectItemData.AddMenuItem(Properties.Resources.RoadManagerMap_XSection, PopupMenuItem.Map, ref items);

                return items;
            }
        }
    }
}
