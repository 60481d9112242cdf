/*
 * Limit tab of the GNSS measure settings. It creates a parameterless MeasureSettingGNSSLimitView
 * and sets its RTK base flag from the incoming parcel. It runs the view's DoWork on request and
 * calls TabCountUp on teardown.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class MeasureSettingGNSSLimitFragment : BaseInitSettFragment
    {
        //-------------------------------------------------------
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new MeasureSettingGNSSLimitView();
        }
        //-------------------------------------------------------
        protected override void OnGetParcelableData()
        {
            try
            {
                // The parcel is stored for later use; when it is missing, the view's RTK flag is
                // left unchanged.
                ParcelableData = GetParcelableExtraEx();
                MeasureSettingGNSSLimitView instance = Instance as MeasureSettingGNSSLimitView;
                if (instance != null && ParcelableData != null)
                {
                    // Example: an Int of 100 sets IsRTKBase to true, and any other value sets it
                    // to false.
                    instance.IsRTKBase = (ParcelableData.Int == 100);               //100 : RTK基準局メニューキー.
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        //-------------------------------------------------------
        public override async void OnDoWork()
        {
            try
            {
                MeasureSettingGNSSLimitView instance = Instance as MeasureSettingGNSSLimitView;
                if (instance != null)
                {
                    // The await sits inside the try because exceptions from an async void method
                    // cannot reach the caller; this way DoWork's failures are shown here.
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
                MeasureSettingGNSSLimitView instance = Instance as MeasureSettingGNSSLimitView;
                if (instance != null)
                {
                    // The tab count goes up before base.OnDestroy runs, while Instance is still
                    // readable.
                    instance.TabCountUp();
                }
                base.OnDestroy();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
