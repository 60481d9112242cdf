/*
 * An activity with a fixed title that only hosts the tilt sensor calibration fragment.
 */
using System;
using Android.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	[Activity]
	public class UtilityCalibrationActivity : BaseActivity
	{
		public override string ApplicationTitle {
			get { return "気泡管センサ調整"; }
		}
		
		protected override void OnCreate(Android.OS.Bundle bundle) {
			try {
				base.OnCreate(bundle);
                // The saved bundle is passed on, so StartFragment receives any saved state.
                this.StartFragment(bundle, typeof(UtilityTiltSensorCalibrationFragment));
			} catch (Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}
	}
}
