/*
 * Satellite tab of the GNSS measure settings. It reads no parcel: it creates a parameterless
 * MeasureSettingGNSSSatelliteView, runs its DoWork on request and calls TabCountUp on teardown.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class MeasureSettingGNSSSatelliteFragment : BaseInitSettFragment
    {
        //-------------------------------------------------------
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new MeasureSettingGNSSSatelliteView();
        }
        //-------------------------------------------------------
        public override async void OnDoWork()
        {
            try
            {
                MeasureSettingGNSSSatelliteView instance = Instance as MeasureSettingGNSSSatelliteView;
                if (instance != null)
                {
                    // The await sits inside the try, so a failure in DoWork is shown rather than
                    // lost in the async void method.
                    await instance.DoWork();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        //-------------------------------------------------------
        public override void OnDestroy()
        {
            try
            {
                MeasureSettingGNSSSatelliteView instance = Instance as MeasureSettingGNSSSatelliteView;
                if (instance != null)
                {
                    // Counted before base.OnDestroy, as in the other two settings tabs.
                    instance.TabCountUp();
                }
                base.OnDestroy();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        //-------------------------------------------------------
    }
}
