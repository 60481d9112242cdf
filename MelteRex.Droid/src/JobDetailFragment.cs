/*
 * Shows job details using the view supplied by the shared job logic, adding no behaviour of its
 * own.
 */
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    public class JobDetailFragment : BaseFragment
    {
        #region Overrideメソッド
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.JobLogic.GetJobDetailView();
        }
        #endregion
    }
}
