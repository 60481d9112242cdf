/*
 * Shows the data edit sub menu and opens a screen for the row the user taps. Three menu items lead
 * to a screen: the cross-section survey selection, the user-record cross-section selection and the
 * region map. The view is built from the global data center, not taken from the edit logic.
 */
using Android.OS;
using Android.Widget;
using Android.App;
using Android.Content;

using Android.Views;
using ObveDex.Mobile.App;

using System;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class DataEditFormCtrlSubMenuFragment : BaseFragment
    {
        protected override  BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // This menu view is created new each time from the global data center, not fetched
            // from the edit logic like the map and list views.
            return new DataEditFormCtrlSubMenuView(GlobalData.DataCenter);
        }

        protected override void OnListView_ItemClick(object sender,  AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var view = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                // This value is only a placeholder for the out parameter; GetMenuItem overwrites
                // it.
                var itemMenu = DataEditFormCtrlSubMenuView.MenuItem.UserRecord;

                // If GetMenuItem returns false, no menu item is matched and nothing opens.
                if (view.GetMenuItem(out itemMenu))
                {
                    // Only the three items below open a screen; any other menu item, including
                    // user record, does nothing here.
                    switch (itemMenu)
                    {
                        case DataEditFormCtrlSubMenuView.MenuItem.XSectionSurvey:
                            this.StartFragment(typeof(DataEditFormCtrlXSectionSelectTabFragment));
                            break;

                        case DataEditFormCtrlSubMenuView.MenuItem.XSectionUserRecord:
                            this.StartFragment(typeof(DataEditFormCtrlXSectionUserSelectFragment));
                            break;

                        case DataEditFormCtrlSubMenuView.MenuItem.RegioMap:
                            this.StartFragment(typeof(DataEditFormCtrlRegioMapFragment));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from reading the row or starting a screen is shown as a message
                // instead of being passed on.
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
