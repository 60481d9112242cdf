/*
 * Measures a control point with a total station (TS) or with GNSS. Each fragment gets its view
 * from the shared SurveyFormCtrlLogic and sets the logic's ComposedPoint coordinate as the guide
 * target. On OK, the measured raw data is wrapped in a new TSRawData or GNSSRawData and stored on
 * FormCtrlData.RawData, and the record tab opens. The record screens then read that raw data.
 */
using System;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlControlMeasureTSFragment : BaseMeasureTSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            SurveyFormCtrlLogic data = GlobalData.SurveyFormCtrlLogic;
            // The TS view also receives the global TS control and target settings, which the GNSS
            // counterpart does not take.
            SurveyFormCtrlControlMeasureTSView view = data.GetSurveyFormCtrlControlMeasureTSView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
            view.TargetCoodForDebug = data.ComposedPoint.Coordinate;    // 座標ガイド用目標座標
            return view;
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                // The base handler runs first; the raw data is stored only if Instance is the
                // expected view type.
                base.OnButtonOKClicked(sender, e);
                if (this.Instance is SurveyFormCtrlControlMeasureTSView view)
                {
                    // 測定器で測ったRawDataをFormCtrlDataに持たせる

                    GlobalData.SurveyFormCtrlLogic.FormCtrlData.RawData = new TSRawData(view.TSRawDataMeasured);
                    // The record tab is opened only after RawData is set, because the record
                    // screens read it from the shared FormCtrlData.
                    this.StartFragment(typeof(SurveyFormCtrlRecordTabFragment));
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }
    }

    public class SurveyFormCtrlControlMeasureGNSSFragment : BaseMeasureGNSSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            SurveyFormCtrlLogic data = GlobalData.SurveyFormCtrlLogic;
            SurveyFormCtrlControlMeasureGNSSView view = 
                data.GetSurveyFormCtrlControlMeasureGNSSView(dataCenter, GlobalData.GNSSControl);
            view.TargetCoodForDebug = data.ComposedPoint.Coordinate;    // 座標ガイド用目標座標
            return view;
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);
                if (this.Instance is SurveyFormCtrlControlMeasureGNSSView view)
                {
                    // Same as the TS path, but the GNSS measurement is wrapped in GNSSRawData.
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
