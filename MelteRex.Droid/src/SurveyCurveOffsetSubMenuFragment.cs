/*
 * Records in the shared StakeoutOffsetLogic.SelectWayCoord whether the survey curve reference
 * comes from stored coordinates or from GNSS, then opens SurveyCurvePrmFragment. Both menu items
 * open that same screen, so the stored mode is the only thing the choice changes.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;


namespace MelteRex.Droid
{
	/// <summary>
	/// Reference mode menu on the survey side. It shares StakeoutOffsetLogic with stakeout.
	/// </summary>
	public class SurveyCurveOffsetSubMenuFragment : BaseFragment
	{
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyOffsetReferencePositionSubMenuView();
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The as cast gives null for an item that is not a ViewDetail.
                var data = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                if (data != null)
                {
                    // A null item is skipped. Any item that is not PointToSetting falls to the
                    // default and sets GNSS mode.
                    var menu = SurveyOffsetReferencePositionSubMenuView.MenuItem.GNSSRefPoint;
                    // When GetMenuItem returns false, the item maps to no menu value, so the mode
                    // is left unchanged and no screen opens.
                    if (SelectItemData.GetMenuItem<SurveyOffsetReferencePositionSubMenuView.MenuItem>
                            (data, ref menu))
                    {
                        switch (menu)
                        {
                            case SurveyOffsetReferencePositionSubMenuView.MenuItem.PointToSetting:
                                // The mode is written before StartFragment so the next screen
                                // already sees the choice.
                                GlobalData.StakeoutOffsetLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
                                // Uses StartFragment, while the stakeout submenu uses
                                // StartFragmentEx for the same step.
                                StartFragment(typeof(SurveyCurvePrmFragment));
                                break;
                            case SurveyOffsetReferencePositionSubMenuView.MenuItem.GNSSRefPoint:
                            default:
                                GlobalData.StakeoutOffsetLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.Survey;
                                StartFragment(typeof(SurveyCurvePrmFragment));
                                break;
                        }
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
