/*
 * Hosts the application-settings menu and three of the settings screens it opens. The activity
 * loads the menu fragment at once. Tapping a menu entry pushes the matching settings fragment. The
 * slope, stakeout and cross-section fragments each build their own view and pass OnDoWork on to
 * that view's DoWork. Every lifecycle and click handler catches its exceptions and reports them
 * through MesBox.ShowUnexpected, so a failure shows a message instead of ending the activity.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    [Activity()]
    public class AppSettMainActivity : BaseActivity
    {
        public override string ApplicationTitle
        {
            get { return AppResources.MainMenu_Utility_AppSett; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                // The base setup runs first, and the same bundle is then handed to StartFragment
                // along with the menu fragment type.
                base.OnCreate(bundle);

                //ファイルパスコントロールモジュールが無いので、ここで直接StartFragment
                StartFragment(bundle, typeof(AppSettMainFragment));
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }

    public class AppSettMainFragment : BaseFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new AppSettMainView();
        }

        protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The as-cast turns an item that is not a ViewDetail into null, and that value
                // goes to GetMenuItem unchanged.
                ViewDetail item = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                // BasicMeasure is only the required starting value for the ref argument. The
                // switch runs only when GetMenuItem returns true, so an unrecognised item opens
                // nothing.
                AppSettMainView.MenuItem type = AppSettMainView.MenuItem.BasicMeasure;
                if (SelectItemData.GetMenuItem<AppSettMainView.MenuItem>(item, ref type))
                {
                    switch (type)
                    {
                        case AppSettMainView.MenuItem.Stakeout:
                            StartFragment(typeof(AppSettStakeoutFragment));
                            break;
                        case AppSettMainView.MenuItem.FormCtrl:
                            StartFragment(typeof(AppSettFormCtrlFragment));
                            break;
                        case AppSettMainView.MenuItem.Slope:
                            StartFragment(typeof(AppSettSlopeFragment));
                            break;
                        case AppSettMainView.MenuItem.XSection:
                            StartFragment(typeof(AppSettXSectionFragment));
                            break;
                        case AppSettMainView.MenuItem.Install:
                            StartFragment(typeof(AppSettStationFragment));
                            break;
                        case AppSettMainView.MenuItem.LockAndGo:
                            StartFragment(typeof(AppsettLockAndGoFragment));
                            break;
                        case AppSettMainView.MenuItem.BasicMeasure:
                            StartFragment(typeof(AppSettBasicMeasureSubMenuFragment));
                            break;
                        // Measurement has no target screen, so selecting it does nothing. Enum
                        // values not listed in the switch also pass through with no action.
                        case AppSettMainView.MenuItem.Measurement:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    public class AppSettSlopeFragment : BaseInitSettFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new AppSettSlopeView();
        }

        public override void OnDoWork()
        {
            try
            {
                // Instance is the view made by OnCreateInstance. Because of the as-cast and the
                // null check, DoWork is skipped when there is no instance or it is of another
                // type.
                AppSettSlopeView view = Instance as AppSettSlopeView;
                if (view != null)
                {
                    view.DoWork();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }
    public class AppSettStakeoutFragment : BaseInitSettFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new AppSettStakeoutView();
        }

        public override void OnDoWork()
        {
            try
            {
                // Same guard as the slope fragment: DoWork runs only on an AppSettStakeoutView
                // instance.
                AppSettStakeoutView view = Instance as AppSettStakeoutView;
                if (view != null)
                {
                    view.DoWork();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }
    public class AppSettXSectionFragment : BaseInitSettFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new AppSettXSectionView();
        }

        public override void OnDoWork()
        {
            try
            {
                // Same guard again: DoWork runs only when Instance is an AppSettXSectionView.
                AppSettXSectionView view = Instance as AppSettXSectionView;
                if (view != null)
                {
                    view.DoWork();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }
}
