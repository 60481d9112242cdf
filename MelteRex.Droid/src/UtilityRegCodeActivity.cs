/*
 * Activity that is titled with AppResources.MainMenu_Utility_RegCode and hosts
 * UtilityRegCodeFragment as its content.
 */
using System;
using Android.OS;
using Android.App;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

#pragma warning disable CS0618, 1591
namespace MelteRex.Droid
{
	[Activity]
	public class UtilityRegCodeActivity : BaseActivity
	{
		public override string ApplicationTitle
		{
			get
			{
				return AppResources.MainMenu_Utility_RegCode;
			}
		}

		protected override void OnCreate(Bundle bundle)
		{
			try
			{
				// Android requires base.OnCreate to run first; after it, the saved bundle is
				// passed on to StartFragment.
				base.OnCreate(bundle);

				this.StartFragment(bundle, typeof(UtilityRegCodeFragment));
			}
			catch (System.Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
