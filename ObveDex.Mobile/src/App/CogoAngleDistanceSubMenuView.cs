/*
 * Defines the angle-distance submenu, whose two entries are identified by MenuItem values. The
 * constructor sets the submenu layout and title, and OnInitialzeView rebuilds the entry list each
 * time it runs.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 角度距离子菜单管理功能界面
    /// </summary>
    public class CogoAngleDistanceSubMenuView : BaseView
    {
        /// <summary>
        /// 角度距离计算的菜单数据列表
        /// </summary>
        public enum MenuItem
        {
            /// <summary> 角度距离计算坐标 </summary>
            AngleDistance_Angle,
            /// <summary> 角度距离计算偏移量  </summary>
            AngleDistance_Coord,
            /// <summary>
            /// These aliases share the values of the two entries above, so Angle equals
            /// AngleDistance_Angle and Coordinate equals AngleDistance_Coord.
            /// </summary>
            Angle = AngleDistance_Angle,
            Coordinate = AngleDistance_Coord,
        }

        /// <summary>
        /// 初始化处理
        /// </summary>
        public CogoAngleDistanceSubMenuView()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = ObveDex.Mobile.Common.LayoutType.SubMenu;
            ViewTitle = Properties.Resources.MainMenu_Cogo_AngDist;
        }

        /// <summary>
        /// 初始化视图显示值 
        /// </summary>
        public override void OnInitialzeView()
        {
            // The local refers to the same List object as ViewList, so entries added through it
            // appear in the view.
            List<BaseViewObject> list = ViewList;
            AddMenuItem(ref list);
        }

        /// <summary>
        /// 设置菜单名称和图标
        /// </summary>
        /// <param name="list"> </param>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                // Clearing first keeps repeated initialisation from adding the two entries twice;
                // a null list adds nothing.
                list.Clear();
                // Each entry pairs an icon and a label with the MenuItem value it stands for.
                ListTool.AddMenuItem(
                    Resource.Drawable.MainMenu_CogoCoord2Raw,
                    Properties.Resources.CogoSubMenu_AngDist_Angle,
                    MenuItem.AngleDistance_Angle, ref list);
                ListTool.AddMenuItem(
                    Resource.Drawable.MainMenu_CogoRaw2Coord,
                    Properties.Resources.CogoSubMenu_AngDist_Coord,
                    MenuItem.AngleDistance_Coord, ref list);
            }
        }
    }
}
