/*
 * Activity that is titled with AppResources.MainMenu_Utility_InitSett and hosts
 * InitSettTSTabFragment as its content.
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
	public class InitSettTSActivity : BaseActivity
	{
		public override string ApplicationTitle
		{
			get
			{
				return AppResources.MainMenu_Utility_InitSett;
			}
		}

		protected override void OnCreate(Bundle bundle)
		{
			try
			{
				// Android requires base.OnCreate before any other setup; after it runs, the saved
				// bundle is handed to StartFragment together with the tab fragment type.
				base.OnCreate(bundle);

				this.StartFragment(bundle, typeof(InitSettTSTabFragment));
			}
			catch (System.Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
