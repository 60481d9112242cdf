/*
 * Activity for the bias calibration screen. Its Activity label and ApplicationTitle both come from
 * the UtilityBiasCalibration_Title resource. On creation it starts UtilityBiasCalibrationFragment,
 * and any exception during start-up is shown as an unexpected-error message.
 */
using System;
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// バイアスキャリブレーション画面Activity
	/// </summary>
	[Activity(Label = "@string/UtilityBiasCalibration_Title", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
	public class UtilityBiasCalibrationActivity : BaseActivity
	{
		#region "プロパティ"

		/// <summary>
		/// Acquires the application title.
		/// </summary>
		/// <value>The application title.</value>
		public override string ApplicationTitle
		{
			get { return AppResources.UtilityBiasCalibration_Title; }
		}

		#endregion
		#region "イベント"

		/// <summary>
		/// Creates the view.
		/// </summary>
		/// <param name="bundle">Bundle.</param>
		protected override void OnCreate(Bundle bundle)
		{
			try
			{
				base.OnCreate(bundle);

				// The saved bundle is passed to StartFragment together with the fragment type.
				StartFragment(bundle, typeof(UtilityBiasCalibrationFragment));
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		#endregion
	}
}
