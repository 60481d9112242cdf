/*
 * Second-level menu that opens the last-station or dummy-station page, both of which lead on to
 * the raw save page.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	public class SurveyBasicMeasureSaveRawDataStationTypeSubMenuFragment : BaseFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new SurveyBasicMeasureSaveRawDataStationTypeSubMenuView();
		}

		protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				ViewDetail currentItem = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
				// The placeholder value is replaced through out; the switch runs only when
				// GetMenuItem returns true.
				SurveyBasicMeasureSaveRawDataStationTypeSubMenuView.MenuItem menuID = SurveyBasicMeasureSaveRawDataStationTypeSubMenuView.MenuItem.DummyStation;            
				if (currentItem != null && currentItem.GetMenuItem<SurveyBasicMeasureSaveRawDataStationTypeSubMenuView.MenuItem>(out menuID) == true)
				{
					switch (menuID)
					{
						// Any other menu value matches no case and does nothing.
						case SurveyBasicMeasureSaveRawDataStationTypeSubMenuView.MenuItem.LastStation:
							StartFragment(typeof(SurveyBasicSaveRawLastStationFragment));
							break;
						case SurveyBasicMeasureSaveRawDataStationTypeSubMenuView.MenuItem.DummyStation:
							StartFragment(typeof(SurveyBasicSaveRawDumyStationFragment));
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
}
