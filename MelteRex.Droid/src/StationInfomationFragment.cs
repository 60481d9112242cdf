/*
 * Shows the details of the data center's current station; no button or lifecycle handling is added
 * here.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationInfomationFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationCurrentDetailView(GlobalData.DataCenter.CurrentStation);
        }
    }
}
