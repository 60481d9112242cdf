/*
 * Measures a point on the free cross-section path with a total station (TS) or with GNSS, using
 * views from the shared SurveyFormCtrlLogic. On OK, view.DoWork checks the input first; a false
 * result leaves the user on the measure screen. Otherwise the raw data is copied into
 * FormCtrlData.RawData through RawDataTool.GetNewInstance, and the user record tab opens.
 */
using System;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlUserMeasureTSFragment : BaseMeasureTSFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            // Unlike the control measurement, no guide target coordinate is set on this view.
            return GlobalData.SurveyFormCtrlLogic.GetSurveyFormCtrlUserMeasureTSView(
                dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);
                if (this.Instance is ObveDex.Mobile.App.SurveyFormCtrlUserMeasureTSView view)
                {
                    // 入力値チェック
                    if(!view.DoWork())
                        return;
                    // 測定器で測ったRawDataをFormCtrlDataに持たせる
                    GlobalData.SurveyFormCtrlLogic.FormCtrlData.RawData = ObveDex.Mobile.Common.RawDataTool.GetNewInstance(view.TSRawDataMeasured);
                    // This opens the user record tab, not the control record tab.
                    this.StartFragment(typeof(SurveyFormCtrlUserRecordTabFragment));
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }
    }

    public class SurveyFormCtrlUserMeasureGNSSFragment : BaseMeasureGNSSFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            return GlobalData.SurveyFormCtrlLogic.GetSurveyFormCtrlUserMeasureGNSSView(
                dataCenter, GlobalData.GNSSControl);
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);
                if (this.Instance is ObveDex.Mobile.App.SurveyFormCtrlUserMeasureGNSSView view)
                {
                    // 入力値チェック
                    if(!view.DoWork())
                        return;
                    // 測定器で測ったRawDataをFormCtrlDataに持たせる
                    GlobalData.SurveyFormCtrlLogic.FormCtrlData.RawData = ObveDex.Mobile.Common.RawDataTool.GetNewInstance(view.GNSSRawDataMeasured);
                    this.StartFragment(typeof(SurveyFormCtrlUserRecordTabFragment));
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }
    }
}
