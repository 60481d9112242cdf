/*
 * Builds the tab set for coordinate selection when the fragment is created. It reads the search
 * point type from the previous screen's extra, then adds a list tab and a map tab to
 * TabContentList according to that type. CenterLine gets its own list screen, while XSection,
 * GridBaseCorners and Boundary add no tabs. Any exception during creation, including one from the
 * base call, is shown as an unexpected-error message.
 */
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    ///  TabFragment処理クラス。
    /// </summary>
    public class CoordSelectTabFragment : BaseTabFragment
    {
        /// <summary>
        /// ActivityのOnCreate処理
        /// </summary>
        /// <param name="savedInstanceState">Bundleオブジェクト</param>
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            try
            {
                // ベースのライフサイクルを通過させる
                base.OnCreate(savedInstanceState);
                // GetInputData
                CoordSelectModule.Type type = this.GetSearchPointType();

                // Because default shares the first group, any type value without a case of its
                // own, including an undefined cast value, gets the generic list and map tabs.
                switch (type)
                {
                    // These types share the generic list tab with a map tab.
                    case CoordSelectModule.Type.ControlPoint:
                    case CoordSelectModule.Type.SurveyPoint:
                    case CoordSelectModule.Type.SurveyPointHeight:
                    case CoordSelectModule.Type.CenterLine_Orientation:
                    case CoordSelectModule.Type.Pillar:
                    default:
                        TabContent content_item_all = new TabContent(typeof(CoordSelectListFragment), AppResources.CommonItem_List);
                        TabContent content_item_map = new TabContent(typeof(CoordSelectMapFragment), AppResources.CommonItem_Map);
                        this.TabContentList.Add(content_item_all);
                        this.TabContentList.Add(content_item_map);
                        break;
                    // CenterLine uses its own list screen but shares the same map screen.
                    case CoordSelectModule.Type.CenterLine:
                        TabContent content_item_center = new TabContent(typeof(CoordSelectCenterLineListFragment), AppResources.CommonItem_List);
                        TabContent content_item_map_center = new TabContent(typeof(CoordSelectMapFragment), AppResources.CommonItem_Map);
                        this.TabContentList.Add(content_item_center);
                        this.TabContentList.Add(content_item_map_center);
                        break;
                    // Unsupported types add no tabs, so the tab list stays empty.
                    case CoordSelectModule.Type.XSection:  //No supported
                        break;
                    case CoordSelectModule.Type.GridBaseCorners: //No supported
                        break;
                    case CoordSelectModule.Type.Boundary:  //No supported
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Sets ParcelableData as a side effect and falls back to ControlPoint when no extra was
        /// passed, so a missing extra also yields the generic tabs.
        /// </summary>
        private CoordSelectModule.Type GetSearchPointType()
        {
            this.ParcelableData = GetParcelableExtraEx();
            if (this.ParcelableData != null)
            {
                // The Int is cast to the enum without a range check; an unmatched value reaches
                // the switch's default branch.
                return (CoordSelectModule.Type)this.ParcelableData.Int;
            }
            return CoordSelectModule.Type.ControlPoint;
        }
    }
}
