/*
 * Detail tab that shows the shared FormCtrlData in a view built anew each time the instance is
 * created.
 */
namespace MelteRex.Droid
{
    public class SurveyFormCtrlRecordDetailFragment : BaseFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            return new ObveDex.Mobile.App.SurveyFormCtrlRecordDetailView(GlobalData.SurveyFormCtrlLogic.FormCtrlData);
        }
    }
}
