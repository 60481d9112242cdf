/*
 * Builds a satellite-receiver remote measurement screen from the shared data center, receiver
 * control and remote data. Each resume refreshes the point name and then the top view, and each
 * position update refreshes the top view after the base handler runs. OK runs the base handler and
 * then opens the result and record tabs. Every handler reports exceptions through
 * MesBox.ShowUnexpected.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
	/// <summary>
	/// Remote measurement by satellite receiver; the flow after OK is the same as with the total
	/// station.
	/// </summary>
	public class SurveyRemoteRDMMeasureGNSSFragment : BaseMeasureGNSSFragment
	{
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The view gets the shared GlobalData.RemoteData, which the result and record tabs
            // also read, so values measured here reach them.
            return new SurveyRemoteRDMMeasureGNSSView(dataCenter, GlobalData.GNSSControl, GlobalData.RemoteData);
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();
                SurveyRemoteRDMMeasureGNSSView view = Instance as SurveyRemoteRDMMeasureGNSSView;
                if (view != null)
                {
                    // The point name is updated before the top view is redrawn, so the redraw
                    // shows the current name.
                    view.UpdatePointName();
                    ReinitializeTopView(view);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        protected override void OnPositionChanged(GNSSRawData gnssRawData)
        {
            try
            {
                base.OnPositionChanged(gnssRawData);
                // The instance is created as SurveyRemoteRDMMeasureGNSSView, so the top view is
                // refreshed here with the new position.
                SurveyRemoteRDMMeasureGNSSView view = Instance as SurveyRemoteRDMMeasureGNSSView;
                if (view != null)
                {
                    ReinitializeTopView(view);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                // If the base handler throws, the catch shows the error and the result tabs are
                // not opened.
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
