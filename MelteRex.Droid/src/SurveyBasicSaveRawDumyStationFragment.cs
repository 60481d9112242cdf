/*
 * Page for storing the reading under a dummy station. The view and DoWork both use the shared
 * selected TS reading, and a successful DoWork opens the raw save page.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	public class SurveyBasicSaveRawDumyStationFragment : BaseFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new SurveyBasicSaveRawDumyStationView(GlobalData.DataCenter, GlobalData.SelectData.TSRawData);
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
				SurveyBasicSaveRawDumyStationView currentView = Instance as SurveyBasicSaveRawDumyStationView;
				// DoWork receives the shared selected reading and TSControl; only a true result
				// moves on to SurveyBasicSaveRawDataFragment, which loads the same
				// SelectData.TSRawData.
				if (currentView != null && 
					await currentView.DoWork(GlobalData.SelectData.TSRawData, GlobalData.TSControl) == true)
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
