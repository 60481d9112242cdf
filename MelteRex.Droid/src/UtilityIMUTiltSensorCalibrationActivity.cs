/*
 * Hosts UtilityIMUTiltSensorCalibrationFragment. On creation the base activity is set up and the
 * fragment is started with the saved bundle, with any exception reported through MesBox. The
 * screen title comes from the IMU tilt-sensor calibration resource.
 */
#region Using Directives
using Android.App;
using Android.OS;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;
#endregion

namespace MelteRex.Droid {
    [Activity]
    public class UtilityIMUTiltSensorCalibrationActivity : BaseActivity {
        /// <summary> 画面名        </summary>
        public override string ApplicationTitle {
            get {
                return AppResources.UtilityIMUTiltSensorCalibration_Title;
            }
        }

        protected override void OnCreate(Bundle bundle) {
            try {
                base.OnCreate(bundle);

                // 新しいフラグメントを表示
                StartFragment(bundle, typeof(UtilityIMUTiltSensorCalibrationFragment));
            }
            catch (System.Exception ex) {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
