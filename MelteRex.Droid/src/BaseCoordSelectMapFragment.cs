/*
 * Routes options-menu choices on coordinate map-selection screens to the next screen: station
 * setup activity, manual coordinate input, sort settings tab or delete tab. The base handler runs
 * first. The chosen item is then read from the sender, and nothing further happens if it cannot be
 * resolved. Each branch also stops when the current view is not a BaseCoordSelectMapView.
 */
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public abstract class BaseCoordSelectMapFragment : BaseSelectMapFragment
    {
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                BaseCoordSelectMapView view = Instance as BaseCoordSelectMapView;
                // Settings is only the starting value for the ref argument; when GetMenuItem
                // returns false the method leaves before the value is used.
                BaseCoordSelectMapView.OptionMenuItem item = BaseCoordSelectMapView.OptionMenuItem.Settings;
                if (!SelectItemData.GetMenuItem(sender, ref item))
                {
                    return;
                }

                switch (item)
                {
                    case BaseCoordSelectMapView.OptionMenuItem.StationSetup:
                        if (view == null)
                        {
                            return;
                        }
                        ActivityParents.StartActivity(typeof(StationSetupActivity));
                        break;
                    case BaseCoordSelectMapView.OptionMenuItem.New:
                        if (view == null)
                        {
                            return;
                        }
                        StartFragmentEx(typeof(CoordInputManualFragment));
                        break;
                    case BaseCoordSelectMapView.OptionMenuItem.Settings:
                        if (view == null)
                        {
                            return;
                        }
                        ParcelableData data = new ParcelableData();
                        // The view's search point type is sent to the sort tab as an integer in
                        // ParcelableData.Int.
                        data.Int = (int)view.SearchPointType;
                        StartFragmentEx(typeof(CoordSelectSortMapTabFragment), data);
                        break;
                    case BaseCoordSelectMapView.OptionMenuItem.Delete:
                        if (view == null)
                        {
                            return;
                        }

                        // The delete tab opens only when CheckDeletableCoordinate returns true;
                        // otherwise choosing Delete does nothing here.
                        if (view.CheckDeletableCoordinate())
                        {
                            StartFragmentEx(typeof(CoordDeleteTabFragment));
                        }
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
