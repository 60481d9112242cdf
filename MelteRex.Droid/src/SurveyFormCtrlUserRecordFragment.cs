/*
 * Input tab of the free cross-section record step. On OK it records through the shared view, using
 * the entered point name and the shared TargetDataList. On success it finishes the fragment.
 */
using System;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlUserRecordFragment : BaseFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            return GlobalData.SurveyFormCtrlLogic.GetSurveyFormCtrlUserRecordView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.VisibleButtonOK = true;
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
                if (this.Instance is ObveDex.Mobile.App.SurveyFormCtrlUserRecordView instance)
                {
                    ObveDex.Mobile.App.FormCtrlRecord.AsyncData result =
                        await instance.DoWork(instance.ViewPointName.Item, GlobalData.SurveyFormCtrlLogic.TargetDataList);
                    // Only a successful result finishes the fragment; on failure the user stays on
                    // this tab.
                    if (result.Result)
                        this.FinishFragmentEx();
                }
                
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

    }
}
