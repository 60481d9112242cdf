/*
 * Hosts UtilityTiltSensorCalibrationFragment. OnCreate sets up the base activity, then starts that
 * fragment with the saved bundle and reports any exception through MesBox. The screen title is
 * read from the tilt-sensor calibration resource.
 */
namespace MelteRex.Droid {
    using Android.App;
    using Android.OS;
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.App;
    using System;

    [Activity]
    public class UtilityTiltSensorCalibrationActivity : BaseActivity {
        /// <summary> 画面名        </summary>
        public override string ApplicationTitle {
            get {
                return AppResources.UtilityTiltSensorCalibration_Title;
            }
        }

        protected override void OnCreate(Bundle bundle) {
            try {
                base.OnCreate(bundle);
                // 新しいフラグメントを表示
                StartFragment(bundle, typeof(UtilityTiltSensorCalibrationFragment));
            }
            catch (System.Exception ex) {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
