/*
 * A submenu fragment that shows an AppSettBasicMeasureSubMenuView list and turns a tapped item
 * into navigation. One entry opens the measure item tab page with editing enabled, and another
 * opens the basic measure settings page.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;

namespace MelteRex.Droid
{
    public class AppSettBasicMeasureSubMenuFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new AppSettBasicMeasureSubMenuView();
        }
        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                ViewDetail ViewDetail = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                AppSettBasicMeasureSubMenuView.MenuItem MenuID;
                // Items whose menu ID cannot be read are ignored, and unknown IDs fall to the
                // default case and do nothing.
                if (ViewDetail.GetMenuItem(out MenuID))
                {
                    switch (MenuID)
                    {
                        case AppSettBasicMeasureSubMenuView.MenuItem.MeasureItemSet:
                            // The editable flag is set in shared GlobalData before StartFragment,
                            // so the value is already in place when the next fragment runs.
                            GlobalData.IsMeasureEditable = true;
                            StartFragment(typeof(MeasureItemSetTabFragment));
                            break;
                        case AppSettBasicMeasureSubMenuView.MenuItem.MeasureOperation:
                            StartFragment(typeof(AppSettBasicMeasureFragment));
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }

    }
}
