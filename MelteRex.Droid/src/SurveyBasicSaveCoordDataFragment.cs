/*
 * Saves the selected reading as coordinate data. The Bool in the incoming parcelable chooses GNSS
 * or total-station data and, after a successful save, which measure page to return to.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	public class SurveyBasicSaveCoordDataFragment : BaseCoordInputFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new SurveyBasicSaveCoordDataView(GlobalData.DataCenter);
		}

        /// <summary>
        /// Stays false when no parcelable arrives, which sends the user back to the TS measure
        /// page.
        /// </summary>
        private bool IsGNSS { get; set; }

		protected override void OnGetParcelableData()
		{
			try
			{
				ParcelableData parcelable = GetParcelableExtraEx();
				SurveyBasicSaveCoordDataView currentView = Instance as SurveyBasicSaveCoordDataView;
				if (currentView != null && parcelable != null)
				{
                    // The flag is stored before the view is initialized, so OnButtonOKClick later
                    // returns to the page that matches the data that was loaded.
                    IsGNSS = parcelable.Bool;
                    // True loads GlobalData.SelectData.GNSSRawData and false loads TSRawData, for
                    // example false from the cylinder offset flow.
                    if (parcelable.Bool == true)
                    {
                        currentView.Initialize(GlobalData.SelectData.GNSSRawData);
                    }
                    else
                    {
                        currentView.Initialize(GlobalData.SelectData.TSRawData);
                    }
				}
			}
			catch(Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		public override void OnStart()
		{
			try
			{
				base.OnStart();
				VisibleButtonOK = true;
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		protected async override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				SurveyBasicSaveCoordDataView currentView = Instance as SurveyBasicSaveCoordDataView;
                // On success the application's PointNameUpdate flag is set and the user returns to
                // the GNSS or TS measure page; on false the user stays here.
                if (currentView != null && await currentView.DoWork() == true)
                {
                    (Activity.Application as BaseApplication).PointNameUpdate = true;
                    if (IsGNSS == true)
                    {
                        BackToFragment(typeof(SurveyBasicMeasureGNSSFragment));
                    }
                    else
                    {
                        BackToFragment(typeof(SurveyBasicMeasureTSFragment));
                    }
                }
            }
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
