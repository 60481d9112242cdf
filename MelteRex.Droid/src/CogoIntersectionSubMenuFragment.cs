/*
 * Lists the intersection calculation types and, on a tap, replaces the intersection and cogo logic
 * in GlobalData before opening the matching input fragment. Each input fragment builds its view on
 * GlobalData.CogoIntersectionLogic and its OK handler writes into GlobalData.CogoLogic. In every
 * case the assignments come before the start call, so the new screen is meant to build on the
 * fresh objects. A tapped row whose menu item can't be read, or a value with no case, changes
 * nothing.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// 交点計算Listフラグメント
    /// </summary>
    public class CogoIntersectionSubMenuFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new CogoIntersectionSubMenuView();
        }

        /// <summary>
        /// Each entry creates fresh intersection and cogo logic, so no input or result from an
        /// earlier calculation carries over into the new screen.
        /// </summary>
        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var list_item = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                CogoIntersectionSubMenuView.MenuItem menuItem = default(CogoIntersectionSubMenuView.MenuItem);
                // GetMenuItem fills menuItem from the tapped row and returns whether it succeeded;
                // on false, no logic is replaced and no screen opens.
                if (SelectItemData.GetMenuItem(list_item, ref menuItem))
                {
                    // A menu value that has no case here leaves both global objects as they were.
                    switch (menuItem)
                    {
                        case CogoIntersectionSubMenuView.MenuItem.INT_4P:
                            // The intersection logic gets GlobalData.DataCenter here, because the
                            // input fragments ignore the dataCenter argument of their
                            // OnCreateInstance.
                            GlobalData.CogoIntersectionLogic = new CogoIntersectionLogic(GlobalData.DataCenter);
                            // A new CogoLogic drops the CoordCalc and BackPageType that an earlier
                            // OK handler may have stored.
                            GlobalData.CogoLogic = new CogoLogic();
                            // Only the four-point entry uses StartFragmentEx; the other entries
                            // call StartFragment.
                            StartFragmentEx(typeof(CogoIntersection4PFragment));
                            break;

                        case CogoIntersectionSubMenuView.MenuItem.INT_CL:
                            GlobalData.CogoIntersectionLogic = new CogoIntersectionLogic(GlobalData.DataCenter);
                            GlobalData.CogoLogic = new CogoLogic();
                            StartFragment(typeof(CogoIntersectionCLFragment));
                            break;

                        case CogoIntersectionSubMenuView.MenuItem.INT_2C:
                            GlobalData.CogoIntersectionLogic = new CogoIntersectionLogic(GlobalData.DataCenter);
                            GlobalData.CogoLogic = new CogoLogic();
                            StartFragment(typeof(CogoIntersection2CFragment));
                            break;

                        case CogoIntersectionSubMenuView.MenuItem.INT_LP:
                            GlobalData.CogoIntersectionLogic = new CogoIntersectionLogic(GlobalData.DataCenter);
                            GlobalData.CogoLogic = new CogoLogic();
                            StartFragment(typeof(CogoIntersectionLPFragment));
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
