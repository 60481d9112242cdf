/*
 * Division submenu that starts a new line, circle or curve division. On each tap it sets up fresh
 * shared state and then opens the first input screen for that kind. It replaces
 * GlobalData.StakeoutDivisionLogic with the matching division logic and sets its coordinate source
 * to SelectFromDB. It also resets GlobalData.CogoLogic to a new CogoLogic.
 */
using System;
using Android.App;

using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class CogoDivisionSubMenuFragment : BaseFragment
    {
        override protected BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new CogoDivisionSubMenuView();
        }

        override protected void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var viewDetail = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                // Line is only a starting value; it is used only when GetMenuItem returns true and
                // sets the actual item.
                CogoDivisionSubMenuView.MenuItem menuItem = CogoDivisionSubMenuView.MenuItem.Line;

                // An unrecognised row makes GetMenuItem return false, and nothing changes.
                if (SelectItemData.GetMenuItem(viewDetail, ref menuItem))
                {
                    switch (menuItem)
                    {
                        case CogoDivisionSubMenuView.MenuItem.Line:
                            GlobalData.StakeoutDivisionLogic = new StakeoutDivisionLineLogic(GlobalData.DataCenter);
                            GlobalData.StakeoutDivisionLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
                            GlobalData.CogoLogic = new CogoLogic(); 
                            StartFragmentEx(typeof(CogoDivisionLineReferencePositionFragment));
                            break;

                        case CogoDivisionSubMenuView.MenuItem.Circle:
                            GlobalData.StakeoutDivisionLogic = new StakeoutDivisionCircleLogic(GlobalData.DataCenter);
                            GlobalData.StakeoutDivisionLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
                            GlobalData.CogoLogic = new CogoLogic(); 
                            StartFragmentEx(typeof(CogoDivisionCircleReferencePositionFragment));
                            break;

                        case CogoDivisionSubMenuView.MenuItem.Curve:
                            // Curve division goes first to a parameter screen, not straight to its
                            // reference position as line and circle do. Its coordinate source is
                            // set through a cast to the curve logic type.
                            GlobalData.StakeoutDivisionLogic = new StakeoutDivisionCurveLogic(GlobalData.DataCenter);
                            (GlobalData.StakeoutDivisionLogic as StakeoutDivisionCurveLogic).SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
                            GlobalData.CogoLogic = new CogoLogic(); 
                            StartFragmentEx(typeof(CogoDivisionCurvePrmFragment));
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
