/*
 * A tab host that shows the coordinate transformation points as a list tab followed by a map tab.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class CoordTransTabFragment : BaseTabFragment
    {
        /// <summary>
        /// Tabs appear in the order they are added, so the list tab comes before the map tab.
        /// </summary>
        public override void OnCreate(Android.OS.Bundle savedInstanceState) {
            try {
                base.OnCreate(savedInstanceState);

                TabContent tabContent1 = new TabContent(typeof(CoordTransListFragment), AppResources.CommonItem_List);
                TabContent tabContent2 = new TabContent(typeof(CoordTransMapFragment), AppResources.CommonItem_Map);

                TabContentList.Add(tabContent1);
                TabContentList.Add(tabContent2);
            }
            catch (Exception e) {
                MesBox.ShowUnexpected(e);
            }
        }
    }
}
