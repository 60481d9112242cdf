/*
 * Input tab of the control record step. On OK it records the measured point through the shared
 * record view, using the entered point name and the TargetDataList built by the input screen. The
 * outcome decides whether to return to the input screen.
 */
using System;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlRecordFragment : BaseFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            return GlobalData.SurveyFormCtrlLogic.GetSurveyFormCtrlRecordView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.VisibleButtonOK = true;
                // The OK button is captioned as record.
                this.ButtonOKCaption = ObveDex.Mobile.App.AppResources.CommonCaption_Record;
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                if (this.Instance is ObveDex.Mobile.App.SurveyFormCtrlRecordView instance)
                {
                    // TargetDataList is read from the shared logic, so it holds the targets
                    // collected by the last successful input check.
                    var result = await instance.DoWork(
                        instance.ViewPointName.Item, GlobalData.SurveyFormCtrlLogic.TargetDataList);

                    if (result.Result)
                    {
                        // The screen goes back to the input fragment only when recording succeeded
                        // and no composed point came back; otherwise it stays here.
                        if (result.ComposedPoint == null)
                        {
                            this.BackToFragmentEx(typeof(SurveyFormCtrlInputFragment));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }
    }
}
