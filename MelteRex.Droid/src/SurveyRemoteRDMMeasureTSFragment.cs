/*
 * Runs the total-station measurement step of the remote RDM survey. The view is built from the TS
 * control, target settings and the GlobalData.RemoteData set up by the remote submenu. On resume
 * and on each distance result the top view is refreshed. OK hands over to the result tab fragment
 * after the base class has handled the button.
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
    public class SurveyRemoteRDMMeasureTSFragment : BaseMeasureTSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyRemoteRDMMeasureView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData, GlobalData.RemoteData);
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();
                SurveyRemoteRDMMeasureView view = Instance as SurveyRemoteRDMMeasureView;
                if (view != null)
                {
                    // The point name is refreshed before the top view is rebuilt, so the top view
                    // shows the current name on return.
                    view.UpdatePointName();
                    ReinitializeTopView(view);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        protected override void OnEdmDataReceived(object sender, MsrDistEventArgs e)
        {
            try
            {
                // The base handler processes the distance first; ReinitializeTopView then redraws
                // the top view.
                base.OnEdmDataReceived(sender, e);
                SurveyRemoteRDMMeasureView view = Instance as SurveyRemoteRDMMeasureView;
                if (view != null)
                {
                    ReinitializeTopView(view);
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                // The base OK handling runs before navigation. If it throws, the result screen is
                // not opened and the error is shown.
                base.OnButtonOKClicked(sender, e);
                StartFragmentEx(typeof(SurveyRemoteRDMResultTabFragment));
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }
    }
}
