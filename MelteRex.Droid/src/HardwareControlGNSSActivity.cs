/*
 * Activity that hosts the GNSS settings menu. Its title comes from the GNSS hardware settings
 * resource, and on creation it starts HardwareControlGNSSFragment inside itself.
 */
using System;
using Android.App;
using Android.OS;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>
    /// GNSS設定画面Activity
    /// </summary>
    [Activity(WindowSoftInputMode = Android.Views.SoftInput.StateAlwaysHidden | Android.Views.SoftInput.AdjustPan, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
	public class HardwareControlGNSSActivity : BaseActivity
	{
		/// <summary>
		/// Acquires the application title.
		/// </summary>
		/// <value>The application title.</value>
		public override string ApplicationTitle
		{
			get { return AppResources.MainMenu_Utility_HardSettGNSS; }
		}

		/// <summary>
		/// Android Activity Oncreate
		/// </summary>
		/// <remarks></remarks>
		protected override void OnCreate(Bundle bundle)
		{
			try
			{
				base.OnCreate(bundle);

				// The saved bundle is forwarded along with the fragment type. An exception during
				// start-up is shown as an unexpected-error message instead of propagating.
				StartFragment(bundle, typeof(HardwareControlGNSSFragment));
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
	}
}
