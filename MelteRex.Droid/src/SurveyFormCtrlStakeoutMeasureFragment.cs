/*
 * Stakes out the form-control target with a total station (TS) or with GNSS. Each fragment builds
 * a stakeout view and sets its target through
 * SurveyFormCtrlControlMeasureTSView.GetStakeoutCoordinate on the shared FormCtrlData. On OK it
 * stores the measured raw data on FormCtrlData.RawData and opens the same record tab used by the
 * control measurement.
 */
using System;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlStakeoutMeasureTSFragment : BaseStakeoutMeasureTSFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            SurveyFormCtrlLogic data = GlobalData.SurveyFormCtrlLogic;

            // If the shared logic is null, no view is built and null is returned.
            if (data != null)
            {
                ObveDex.Mobile.App.StakeoutMeasureView view = new ObveDex.Mobile.App.StakeoutMeasureView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
                // The stakeout target is computed from the current FormCtrlData, as filled in by
                // the input screen's check.
                view.SetCoordinate(SurveyFormCtrlControlMeasureTSView.GetStakeoutCoordinate(data.FormCtrlData));
                return view;
            }
            return null;
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                // The base handler runs before the raw data is stored and the record tab opens.
                base.OnButtonOKClicked(sender, e);
                if (this.Instance is ObveDex.Mobile.App.StakeoutMeasureView view)
                {
                    // 測定器で測ったRawDataをFormCtrlDataに持たせる
                    GlobalData.SurveyFormCtrlLogic.FormCtrlData.RawData = new TSRawData(view.TSRawDataMeasured);
                    this.StartFragment(typeof(SurveyFormCtrlRecordTabFragment));
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }
    }

    public class SurveyFormCtrlStakeoutMeasureGNSSFragment : BaseStakeoutMeasureGNSSFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            // Same null guard as the TS fragment.
            SurveyFormCtrlLogic data = GlobalData.SurveyFormCtrlLogic;

            if (data != null)
            {
                StakeoutMeasureGNSSView view = new StakeoutMeasureGNSSView(dataCenter, GlobalData.GNSSControl);
                // The GNSS path uses the same static helper on the TS view class, so both
                // instruments stake out the same coordinate.
                view.SetCoordinate(SurveyFormCtrlControlMeasureTSView.GetStakeoutCoordinate(data.FormCtrlData));
                return view;
            }
            return null;
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);
                if (this.Instance is StakeoutMeasureGNSSView view)
                {
                    // 測定器で測ったRawDataをFormCtrlDataに持たせる
                    GlobalData.SurveyFormCtrlLogic.FormCtrlData.RawData = new GNSSRawData(view.GNSSRawDataMeasured);
                    this.StartFragment(typeof(SurveyFormCtrlRecordTabFragment));
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }
    }
}
