/*
 * Hosts the cross-section selection screen as two tabs, a list and a map, added in that order so
 * the list is the first tab.
 */
using Android.OS;
using Android.App;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class DataEditFormCtrlXSectionSelectTabFragment : BaseTabFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                var tc1 = new TabContent(typeof(DataEditFormCtrlXSectionSelectListFragment), AppResources.CommonItem_List);
                var tc2 = new TabContent(typeof(DataEditFormCtrlXSectionSelectMapFragment), AppResources.CommonItem_Map);

                TabContentList.Add(tc1);
                TabContentList.Add(tc2);

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
