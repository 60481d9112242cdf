/*
 * Observation tab of the GNSS measurement settings, built on the shared GNSS control. It keeps the
 * parcelable extra it was opened with. It runs the view's asynchronous DoWork when the settings
 * base calls OnDoWork. On destroy it notifies the view through TabCountUp before the base
 * teardown.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionMeasureSettingGNSSFragment : BaseInitSettFragment
    {

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyXSectionMeasureSettingGNSSView(GlobalData.GNSSControl);
        }

        protected override void OnGetParcelableData()
        {
            try
            {
                ParcelableData = GetParcelableExtra();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// The method is async void as an override hook. The await is inside the try, so a failure
        /// in DoWork is still shown by the catch.
        /// </summary>
        public override async void OnDoWork()
        {
            try
            {
                SurveyXSectionMeasureSettingGNSSView view = Instance as SurveyXSectionMeasureSettingGNSSView;
                if (view != null)
                {
                    await view.DoWork();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnDestroy()
        {
            try
            {
                SurveyXSectionMeasureSettingGNSSView view = Instance as SurveyXSectionMeasureSettingGNSSView;
                if (view != null)
                {
                    // The view is notified ahead of base.OnDestroy, while this fragment still
                    // holds it through Instance.
                    view.TabCountUp();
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
