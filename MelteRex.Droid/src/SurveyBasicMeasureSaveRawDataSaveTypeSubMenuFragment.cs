/*
 * Menu that chooses how a raw reading gets a station before saving: create one from the last
 * station or a dummy, or leave and set up a station.
 */
using System;
using Android.Graphics;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	public class SurveyBasicMeasureSaveRawDataSaveTypeSubMenuFragment : BaseFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new SurveyBasicMeasureSaveRawDataSaveTypeSubMenuView(GlobalData.DataCenter);
		}

		protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				SurveyBasicMeasureSaveRawDataSaveTypeSubMenuView currentView = Instance as SurveyBasicMeasureSaveRawDataSaveTypeSubMenuView;
				ViewDetail currentItem = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
				// The default is only a placeholder; the switch runs only when GetMenuItem
				// succeeds.
				SurveyBasicMeasureSaveRawDataSaveTypeSubMenuView.MenuItem menuID = SurveyBasicMeasureSaveRawDataSaveTypeSubMenuView.MenuItem.CreateLastStation;        
				if (currentItem != null && currentItem.GetMenuItem<SurveyBasicMeasureSaveRawDataSaveTypeSubMenuView.MenuItem>(out menuID) == true)
				{
					switch (menuID)
					{
						case SurveyBasicMeasureSaveRawDataSaveTypeSubMenuView.MenuItem.CreateLastStation:
							// With an existing last station the user chooses between last and
							// dummy station on the next menu; without one, the dummy station page
							// opens directly.
							if (currentView.IsExsitLastStation == true)
							{
								StartFragment(typeof(SurveyBasicMeasureSaveRawDataStationTypeSubMenuFragment));
							}
							else
							{
								StartFragment(typeof(SurveyBasicSaveRawDumyStationFragment));
							}
							break;
						case SurveyBasicMeasureSaveRawDataSaveTypeSubMenuView.MenuItem.SetUpStation:
							// The back stack is first returned to the TS measure page, then the
							// station setup activity is started on top of it.
							BackToFragment(typeof(SurveyBasicMeasureTSFragment));
                            ActivityParents.StartActivityModule(typeof(StationSetupActivity));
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
