/*
 * Supplies the GNSS antenna screen. The fragment builds a HardwareControlAntennaGNSSView over the
 * app-wide GNSSControl and forwards each OnDoWork call to that view. The hosting activity decides
 * whether the view is created in setting mode.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// GNSSアンテナ画面Fragment
    /// </summary>
    public class HardwareControlAntennaGNSSFragment : BaseInitSettFragment
    {
        #region "override"

        /// <summary>
        /// インスタンス作成
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>基準点インスタンス</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // isSetting is true only when the fragment is hosted by
            // UtilityCalibrationSubMenuActivity. From any other activity, or when Activity is
            // still null, the view is built with false.
            bool isSetting = this.Activity != null && this.Activity is UtilityCalibrationSubMenuActivity;
            return new HardwareControlAntennaGNSSView(base.GlobalData.GNSSControl, isSetting);
        }

        /// <summary>
        /// Android OnDoWork
        /// </summary>
        /// <remarks></remarks>
        public override void OnDoWork()
        {
            try
            {
                // Instance is the view returned by OnCreateInstance. If it is not this view type,
                // the work request is skipped.
                var view = Instance as HardwareControlAntennaGNSSView;
                if (view != null)
                {
                    view.DoWork();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        #endregion
    }
}
