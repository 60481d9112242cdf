/*
 * Worker type selection at the start of the form-control survey. On OK the chosen WorkInfo is
 * stored on the shared FormCtrlData. The flow then branches on the shared logic's XSectionType.
 */
using System;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlWorkerTypeFragment : BaseFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            // The view is built with GlobalData.DataCenter and the shared cross-section type, not
            // with the dataCenter argument.
            return new ObveDex.Mobile.App.SurveyFormCtrlWorkerTypeView(
                GlobalData.DataCenter, GlobalData.SurveyFormCtrlLogic.XSectionType);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.VisibleButtonOK = true;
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
                if (this.Instance is ObveDex.Mobile.App.SurveyFormCtrlWorkerTypeView instance)
                {
                    await instance.DoWork();
                    // WorkInfo is read only after DoWork has completed, so it holds the selection
                    // that DoWork produced.
                    GlobalData.SurveyFormCtrlLogic.FormCtrlData.WorkInfo = instance.WorkInfo;
                    // A Free cross-section type goes to user input; every other type goes to
                    // cross-section selection.
                    if (GlobalData.SurveyFormCtrlLogic.XSectionType ==
                            ObveDex.Mobile.App.FormCtrlSetup.FormCtrlXSectionType.Free) // 自由断面
                    {
                        this.StartFragment(typeof(SurveyFormCtrlUserInputFragment));
                    }
                    else
                    {
                        this.StartFragment(typeof(SurveyFormCtrlXSectionSelectTabFragment));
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
