/*
 * Submenu at the start of the curve offset flow. The tapped row decides how reference coordinates
 * are obtained by storing SelectFromDB or Survey in GlobalData.StakeoutOffsetLogic.SelectWayCoord.
 * Both choices then open StakeoutCurvePrmFragment, and later steps read the stored value;
 * StakeoutOffsetPrmFragment, for example, uses it when opening the measurement page.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	public class StakeoutCurveOffsetSubMenuFragment : BaseFragment
	{
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutLineOffsetSubMenuView();
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var data = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                // GNSSRefPoint is only the initial ref value; nothing happens unless GetMenuItem
                // returns true for the tapped row.
                var menu = StakeoutLineOffsetSubMenuView.MenuItem.GNSSRefPoint;
				if (SelectItemData.GetMenuItem<StakeoutLineOffsetSubMenuView.MenuItem>
				        (data, ref menu))
                {
                    switch (menu)
                    {
                        case StakeoutLineOffsetSubMenuView.MenuItem.PointToSetting:
                            // The way of choosing coordinates is stored in the shared logic before
                            // navigating, so the pages that follow see it.
                            GlobalData.StakeoutOffsetLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
                            StartFragmentEx(typeof(StakeoutCurvePrmFragment));
                            break;
                        case StakeoutLineOffsetSubMenuView.MenuItem.GNSSRefPoint:
                            GlobalData.StakeoutOffsetLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.Survey;
                            StartFragmentEx(typeof(StakeoutCurvePrmFragment));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
	}
}
