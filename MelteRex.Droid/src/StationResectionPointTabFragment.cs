/*
 * Builds the resection point screen as two tabs, a list fragment and a map fragment, each
 * captioned by the TabName of its matching view class.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationResectionPointTabFragment : BaseTabFragment  
    {
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // The entries are added after base.OnCreate has run, list before map.
                TabContent list = new TabContent(typeof(StationResectionPointSelectListFragment), StationResectionPointSelectListView.TabName);
                TabContent map = new TabContent(typeof(StationResectionPointSelectMapFragment), StationResectionPointSelectMapView.TabName);

                TabContentList.Add(list);
                TabContentList.Add(map);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
