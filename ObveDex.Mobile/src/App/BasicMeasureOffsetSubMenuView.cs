/*
 * Builds a submenu that lists three offset measurement methods, each as an icon, a caption and a
 * MenuItem value. The constructor creates the empty item list and selects the submenu layout.
 * OnInitialzeView then fills that list through AddMenuItem, so the view shows no items until
 * initialisation has run.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class BasicMeasureOffsetSubMenuView : BaseView
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        public BasicMeasureOffsetSubMenuView()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.BasicMeasureOffsetSubMenuTitle;
            LayoutType = LayoutType.SubMenu;
        }

        //--------------------------------------------------------
        /// <summary>
        /// １件選択用サブメニューの設定
        /// </summary>
        //--------------------------------------------------------
        public override void OnInitialzeView()
        {
            // The property is copied to a local only because a property cannot be passed by ref.
            // The list object is shared, so filling the local also fills ViewList.
            var list = ViewList;
            AddMenuItem(ref list);
        }

        #region サブメニューアイテム
        //--------------------------------------------------------
        /// <summary>
        /// サブメニューアイテム
        /// </summary>
        /// <param name="list">リストオブジェクト</param>
        //--------------------------------------------------------
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list == null)
                return;

            // Clearing first means a repeated initialisation does not add the three items a second
            // time.
            list.Clear();

            // Items are added in the same order as the MenuItem values 0 to 2.
            ListTool.AddMenuItem(Resource.Drawable.OfsAngle, Resources.BasicMeasureOffsetSubMenu_Angle, MenuItem.Angle, ref list);
            ListTool.AddMenuItem(Resource.Drawable.OfsColumnCenterCalc, Resources.BasicMeasureOffsetSubMenu_CylinderNormal, MenuItem.CylinderNormal, ref list);
            ListTool.AddMenuItem(Resource.Drawable.OfsColumnCenterSight2, Resources.BasicMeasureOffsetSubMenu_CylinderDetail, MenuItem.CylinderDetail, ref list);
        }
        #endregion

        //--------------------------------------------------------
        /// <summary>
        /// 選択サブメニュー
        /// </summary>
        //--------------------------------------------------------
        public enum MenuItem
        {
            /// <summary>角度オフセット</summary>
            Angle = 0,
            /// <summary>円柱法：円柱求心</summary>
            CylinderNormal = 1,
            /// <summary>円柱法：詳細設置</summary>
            CylinderDetail = 2,
            /// <summary>
            /// These aliases share the values 1 and 2 with the cylinder items, so they compare
            /// equal to them. A switch cannot list an alias and its target as separate cases.
            /// </summary>
            VerticalTrans = CylinderNormal,
            RadialTrans = CylinderDetail,
        }
    }
}
