/*
 * Shows the remote-survey submenu and starts the chosen measurement. The activity hosts one
 * fragment. Its list click maps the entry to a menu value through SelectItemData.GetMenuItem. The
 * two RDM entries create a new GlobalData.RemoteData that the RDM measure and result fragments
 * later read. The REM entry opens its measure fragment without touching RemoteData.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V4.App;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    [Activity]
    public class SurveyRemoteActivity : BaseActivity
    {
        public override string ApplicationTitle
        {
            get
            {
                return AppResources.MainMenu_Survey_Remote;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                // Base setup runs before the fragment starts, and the bundle is passed on so
                // restored state reaches StartFragment.
                base.OnCreate(bundle);
                StartFragment(bundle, typeof(SurveyRemoteSubMenuFragment));
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }

    public class SurveyRemoteSubMenuFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyRemoteSubMenuView();
        }

        /// <summary>
        /// This is an async void handler; the try encloses the await, so a failure while starting
        /// the measure fragment is still shown to the user.
        /// </summary>
        protected override async void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                ViewDetail viewDetail = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                // The switch runs only when GetMenuItem reports success, so the initial
                // RemotePhotoGram value matters only if that call leaves the ref argument
                // unchanged.
                SurveyRemoteSubMenuView.MenuItem menuItem = SurveyRemoteSubMenuView.MenuItem.RemotePhotoGram;
                if (SelectItemData.GetMenuItem<SurveyRemoteSubMenuView.MenuItem>(viewDetail, ref menuItem))
                {
                    switch (menuItem)
                    {
                        case SurveyRemoteSubMenuView.MenuItem.RemoteRDM:
                        case SurveyRemoteSubMenuView.MenuItem.RemotePhotoGram:
                            // Each RDM start replaces RemoteData. Both entries record
                            // RemoteSurvey.RDM and differ only in RemoteWay: RemoteRDM gives
                            // Remote, RemotePhotoGram gives PhotoGram.
                            GlobalData.RemoteData = new RemoteData(GlobalData.DataCenter);
                            GlobalData.RemoteData.RemoteSurvey = RemoteSurvey.RDM;
                            GlobalData.RemoteData.RemoteWay = menuItem == SurveyRemoteSubMenuView.MenuItem.RemoteRDM ? RemoteWay.Remote : RemoteWay.PhotoGram;
                            // Both a TS and a GNSS fragment type are passed, and the call is
                            // awaited before the handler returns.
                            await StartFragmentMeaasureEx(typeof(SurveyRemoteRDMMeasureTSFragment), typeof(SurveyRemoteRDMMeasureGNSSFragment));
                            break;
                        case SurveyRemoteSubMenuView.MenuItem.RemoteREM:
                            StartFragment(typeof(SurveyRemoteREMMeasureFragment));
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }
    }
}
