/*
 * Page for storing the reading under the last station. It mirrors the dummy station page, except
 * that DoWork here is not awaited.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	public class SurveyBasicSaveRawLastStationFragment : BaseFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new SurveyBasicSaveRawLastStationView(GlobalData.DataCenter, GlobalData.SelectData.TSRawData);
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

		protected override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				SurveyBasicSaveRawLastStationView currentView = Instance as SurveyBasicSaveRawLastStationView;
				// A false result from DoWork keeps the user here; true opens the raw save page,
				// which reads the same shared reading.
				if (currentView != null && 
					currentView.DoWork(GlobalData.SelectData.TSRawData, GlobalData.TSControl) == true)
				{
					StartFragment(typeof(SurveyBasicSaveRawDataFragment));
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
