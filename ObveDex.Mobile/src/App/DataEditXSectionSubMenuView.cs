/*
 * Builds the cross-section submenu: OnInitialzeView clears the view list and refills it with
 * entries chosen by the connected instrument type. A GNSS connection gets the coordinate data
 * entry and the linked road entry, each with a GNSS icon. Any other connection gets those two
 * entries with total station icons, plus a cross-section drawing entry. MenuItem values identify
 * the entry that was picked.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    ///     [データ編集]-[横断道路]-[横断道路管理]のサブメニュービューです。
    /// </summary>
    public class DataEditXSectionSubMenuView : BaseView
    {
        /// <summary>
        ///     コンストラクタです。
        /// </summary>
        /// <remarks></remarks>
        public DataEditXSectionSubMenuView()
        {
            Initialize();
        }

        /// <summary>
        ///     初期化を行います。
        /// </summary>
        /// <remarks></remarks>
        private void Initialize()
        {
            // The list is created empty here and filled only in OnInitialzeView.
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.SubMenu;
            ViewTitle = Properties.Resources.DataEditSubMenu_XSection;
        }

        /// <summary>
        /// <para>ビューの初期処理を行います。</para>
        /// </summary>
        public override void OnInitialzeView()
        {
            List<BaseViewObject> viewList = ViewList;
            // AddMenuItem clears and fills this same list object in place, so the view shows the
            // new entries without any reassignment.
            AddMenuItem(ref viewList);
        }

        /// <summary>
        ///     選択できるメニューリストの追加処理です。
        /// </summary>
        /// <param name="list"></param>
        /// <remarks></remarks>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                // Clearing first means that repeated initialisation replaces the entries instead
                // of adding duplicates.
                list.Clear();

                // The instrument type is read each time the list is built, so the entries follow
                // the connection current at that moment.
                if (ConnectInstrumnetStylePrmIO.IsGNSS == true)
                {
                    // Gnss
                    // 座標データ
                    ListTool.AddMenuItem(Resource.Drawable.MainMenu_XSectionRadialCoordGNSS,
                        Properties.Resources.DataEditSubMenuXSection_CoordData, MenuItem.XSEC_CoordData, ref list);

                    // 紐づく道路
                    ListTool.AddMenuItem(Resource.Drawable.MainMenu_XSectionRadialRoadGNSS,
                        Properties.Resources.DataEditSubMenuXSection_RoadData, MenuItem.XSEC_RoadData, ref list);
                }
                else
                {
                    // Total Station
                    // 座標データ
                    ListTool.AddMenuItem(Resource.Drawable.MainMenu_XSectionRadialCoord,
                        Properties.Resources.DataEditSubMenuXSection_CoordData, MenuItem.XSEC_CoordData, ref list);

                    // 紐づく道路
                    ListTool.AddMenuItem(Resource.Drawable.MainMenu_XSectionRadialRoad,
                        Properties.Resources.DataEditSubMenuXSection_RoadData, MenuItem.XSEC_RoadData, ref list);

                    // 横断面図
                    ListTool.AddMenuItem(Resource.Drawable.MainMenu_XSectionRadialHight,
                        Properties.Resources.DataEditSubMenuXSection_WLData, MenuItem.XSEC_WLData, ref list);
                }
            }
        }

        /// <summary>
        ///     サブメニュー 項目の列挙型です。
        /// </summary>
        /// <remarks></remarks>
        public enum MenuItem
        {
            /// <summary>
            /// 座標データ
            /// </summary>
            XSEC_CoordData,

            /// <summary>
            /// 紐づく道路
            /// </summary>
            XSEC_RoadData,

            /// <summary>
            /// 横断面図
            /// </summary>
            XSEC_WLData,
            /// <summary>
            /// These names are aliases: CrossSectionCoordinateList is 0, WidthDataList is 1 and
            /// CrossSectionEdit is 2, the same values as the three entries above.
            /// </summary>
            CrossSectionCoordinateList = XSEC_CoordData,
            WidthDataList = XSEC_RoadData,
            CrossSectionEdit = XSEC_WLData,
        }
    }
}
