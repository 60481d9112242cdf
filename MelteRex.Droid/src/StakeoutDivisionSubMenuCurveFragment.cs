/*
 * Shows a two-item sub-menu for curve division stakeout. A tap resets the curve division logic
 * held in GlobalData, sets how its coordinates will be chosen, and opens the curve parameter
 * fragment. The logic is not created here: it is read from GlobalData.StakeoutDivisionLogic and
 * cast to StakeoutDivisionCurveLogic, so it must be set before this menu is used.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// 分割サブメニューFragment
    /// </summary>
    public class StakeoutDivisionSubMenuCurveFragment : BaseFragment
    {
        #region 公開メソッド

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The menu list comes from StakeoutDivisionSubMenuLineView, so the MenuItem values
            // switched on below are that view's enum.
            return new StakeoutDivisionSubMenuLineView();
        }

        #endregion

        #region Private Method
        /// <summary>
        /// リストビュー上でタップされたイベントメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                ViewDetail viewDetail = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                StakeoutDivisionCurveLogic logic = GlobalData.StakeoutDivisionLogic as StakeoutDivisionCurveLogic;

                StakeoutDivisionSubMenuLineView.MenuItem menuItem;
                if (viewDetail.GetMenuItem(out menuItem))
                {
                    switch (menuItem)
                    {
                        case StakeoutDivisionSubMenuLineView.MenuItem.InitialPoint:
                            {
                                //現在の自局を使用するトグルが無条件でオンになっていた
                                //共通化の制約、やむを得ないので画面に表示する前にクリアする
                                logic.Clear();
                                // SelectWayCoord is assigned after Clear, so the reset does not
                                // touch it. The initial-point item selects the Survey way of
                                // getting coordinates before the parameter fragment opens.
                                logic.SelectWayCoord = StakeoutDivisionCurveLogic.DefSelectWayCoord.Survey;

                                StartFragmentEx(typeof(StakeoutDivisionCurvePrmFragment));
                            }
                            break;
                        case StakeoutDivisionSubMenuLineView.MenuItem.FinalPoint:
                            {
                                logic.Clear();
                                // The final-point item uses the same reset-then-set order but
                                // selects coordinates from the database. Both items open the same
                                // parameter fragment and differ only by this setting on the shared
                                // logic.
                                logic.SelectWayCoord = StakeoutDivisionCurveLogic.DefSelectWayCoord.SelectFromDB;

                                StartFragmentEx(typeof(StakeoutDivisionCurvePrmFragment));
                            }

                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception raised while handling the tap is shown through
                // MesBox.ShowUnexpected instead of leaving the Android event handler.
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
