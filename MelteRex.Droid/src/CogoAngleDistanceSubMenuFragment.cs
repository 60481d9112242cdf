/*
 * Shows the angle-distance sub menu and sends a tapped item to either the angle input screen or
 * the coordinate input screen. Before it navigates, each item swaps
 * GlobalData.CogoAngleDistanceLogic (built from the shared DataCenter) and GlobalData.CogoLogic
 * for new instances. The next screen then reads those instances. Any error during selection is
 * caught and shown through MesBox.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using static ObveDex.Mobile.App.CogoAngleDistanceSubMenuView;

namespace MelteRex.Droid
{
    /// <summary>
    /// Sub menu that chooses between the angle and coordinate variants.
    /// </summary>
    public class CogoAngleDistanceSubMenuFragment : BaseFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The menu view is built without a logic object, and the dataCenter argument is not
            // passed to it.
            return new CogoAngleDistanceSubMenuView();
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                //リストビュー選択時処理
                var item = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                CogoAngleDistanceSubMenuView.MenuItem subMenu;
                // When GetMenuItem returns false, the row carries no menu item and the click does
                // nothing.
                if (item.GetMenuItem(out subMenu))
                {
                    // A menu value other than the two handled cases passes through the switch
                    // without navigating or resetting anything.
                    switch (subMenu)
                    {
                        case MenuItem.AngleDistance_Angle:
                            {
                                // Each choice creates fresh logic objects so values from an
                                // earlier calculation never carry into the new one; both branches
                                // must reset both objects.
                                GlobalData.CogoAngleDistanceLogic = new CogoAngleDistanceLogic(GlobalData.DataCenter);
                                // The result object is replaced here as well, so the calculation
                                // type the input screen sets on OK lands on a blank object.
                                GlobalData.CogoLogic = new CogoLogic();
                                StartFragmentEx(typeof(CogoAngleDistanceAngleFragment));
                                break;
                            }
                        case MenuItem.AngleDistance_Coord:
                            {
                                GlobalData.CogoAngleDistanceLogic = new CogoAngleDistanceLogic(GlobalData.DataCenter);
                                GlobalData.CogoLogic = new CogoLogic();
                                StartFragmentEx(typeof(CogoAngleDistanceCoordFragment));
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
        #endregion
    }
}
