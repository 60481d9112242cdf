/*
 * Antenna tab of the GNSS measure settings. It creates a MeasureSettingGNSSAntennaView bound to
 * the shared GNSS control and configures it from the incoming parcel. It runs the view's DoWork
 * when asked and calls TabCountUp on teardown.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class MeasureSettingGNSSAntennaFragment : BaseInitSettFragment 
    {
        //-------------------------------------------------------
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // Unlike the limit and satellite tabs, this view is constructed with
            // GlobalData.GNSSControl.
            return new MeasureSettingGNSSAntennaView(GlobalData.GNSSControl);
        }
        //-------------------------------------------------------
        protected override void OnGetParcelableData()
        {
            try
            {
                // The parcel is kept in ParcelableData. Its Bool controls the record-type
                // visibility, and its Int selects the RTK base mode.
                ParcelableData = GetParcelableExtraEx();
                MeasureSettingGNSSAntennaView instance = Instance as MeasureSettingGNSSAntennaView;
                if (instance != null && ParcelableData != null)
                {
                    instance.VisibleRecordType = ParcelableData.Bool;
                    // Example: an Int of 100 gives true; any other value, including 0, gives
                    // false.
                    instance.IsRTKBase = (ParcelableData.Int == 100);               //100 : RTK基準局メニューキー．          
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
                MeasureSettingGNSSAntennaView instance = Instance as MeasureSettingGNSSAntennaView;
                if (instance != null)
                {
                    // The method is async void, so the caller cannot observe exceptions; awaiting
                    // inside the try lets DoWork's failures be caught and shown here.
                    await instance.DoWork();
                }
            }
            catch(Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        //-------------------------------------------------------
        public override void OnDestroy()
        {
            try
            {
                MeasureSettingGNSSAntennaView instance = Instance as MeasureSettingGNSSAntennaView;
                if (instance != null)
                {
                    // TabCountUp runs before base.OnDestroy, while the view model is still in
                    // place.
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
