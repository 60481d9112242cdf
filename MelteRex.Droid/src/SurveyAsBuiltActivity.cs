/*
 * Screen for the as-built survey. On creation it puts a new StakeoutLogic and a
 * StakeoutRoadPointLogic of the AsBuilt type into GlobalData and opens its submenu. On destroy it
 * ends two log records that both use that road point logic.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	[Activity]
	public class SurveyAsBuiltActivity : BaseActivity 
	{
        public override string ApplicationTitle
        {
            get
            {
                return AppResources.MainMenu_Survey_AsBuilt;
            }
        }

		protected override void OnCreate(Bundle bundle)
		{
			try
			{
				base.OnCreate(bundle);
                // Both logic objects are created before StartFragment, so the submenu and the
                // pages after it find them in GlobalData.
                GlobalData.StakeoutLogic = new StakeoutLogic(GlobalData.DataCenter);
                GlobalData.StakeoutRoadPointLogic = new StakeoutRoadPointLogic(GlobalData.DataCenter, CoordinateControl.StakeoutType.AsBuilt);

				StartFragment(bundle, typeof(SurveyAsBuildSubMenuFragment));
			}
			catch (System.Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		protected override void OnDestroy()
		{
			try
			{
				// Both logs are ended before base.OnDestroy runs.
				SurveyAsBuiltLogRecordTool.LogEnd(GlobalData.StakeoutRoadPointLogic);
                SurveyRoadRoadRefLogRecordTool.LogEnd(GlobalData.StakeoutRoadPointLogic);
				base.OnDestroy();
			}
			catch (System.Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
