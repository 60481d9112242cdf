/*
 * Saves the selected total-station reading as raw data. The view is loaded from
 * GlobalData.SelectData.TSRawData, a code picked on another page is accepted as a result, and
 * after a successful save the user returns to the TS measure page.
 */
using System;
using Android.Content;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	public class SurveyBasicSaveRawDataFragment : BaseFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new SurveyBasicSaveRawDataView(GlobalData.DataCenter);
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

		protected override void OnGetParcelableData()
		{
			try
			{
				// The base handling runs first, then the view is given the shared selected
				// reading.
				base.OnGetParcelableData();
				SurveyBasicSaveRawDataView currentView = Instance as SurveyBasicSaveRawDataView;
				if (currentView != null)
				{
					currentView.SetTSRawData(GlobalData.SelectData.TSRawData);
				}
			}
			catch(Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		protected async override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				SurveyBasicSaveRawDataView currentView = Instance as SurveyBasicSaveRawDataView;
				// PointNameUpdate is set only after DoWork returns true; otherwise the user stays
				// here.
				if (currentView != null && await currentView.DoWork() == true)
				{
					(Activity.Application as BaseApplication).PointNameUpdate = true;
					BackToFragment(typeof(SurveyBasicMeasureTSFragment));
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
		{
			try
			{
				base.OnListView_ItemMenuClick(sender, e);
				// The item menu opens the code register page, whose result comes back through
				// OnActivityResult.
				StartFragment(typeof(UtilityRegCodeFragment));
			}
			catch(Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		public override void OnActivityResult(ResultData data)
		{
			try
			{
				base.OnActivityResult(data);
				SurveyBasicSaveRawDataView currentView = Instance as SurveyBasicSaveRawDataView;
				if (currentView != null)
				{
					ParcelableData parcelable = GetResultExtra(data);
					// A null or empty returned string leaves the current code unchanged.
					if (parcelable != null && string.IsNullOrEmpty(parcelable.String) == false)
					{
						currentView.ViewCode.Item = parcelable.String;
					}
				}
			}
			catch(Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
