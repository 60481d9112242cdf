/*
 * Detail tab that lists the curve offset results through a view built on the shared
 * GlobalData.StakeoutOffsetLogic; the as cast passes null when that logic is not a
 * StakeoutCurveOffsetLogic.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MelteRex.Droid
{
	public class StakeoutCurveOffsetDetailListFragment : BaseFragment
	{
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(
            ObveDex.Mobile.App.DataCenter dataCenter)
        {
            return new ObveDex.Mobile.App.StakeoutCurveOffsetDetailListView(
                GlobalData.StakeoutOffsetLogic as ObveDex.Mobile.App.StakeoutCurveOffsetLogic);
        }
	}
}
