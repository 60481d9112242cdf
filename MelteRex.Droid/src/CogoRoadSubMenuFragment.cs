/*
 * Handles taps on the road sub-menu. Each entry replaces GlobalData.StakeoutRoadPointLogic and
 * GlobalData.CogoLogic with new instances, then opens the first screen of its flow.
 * OnCreateInstance supplies the menu view, and the click handler reads the tapped item back from
 * it through GetMenuItem. An exception in the handler is shown through MesBox and goes no further.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// Road sub-menu. Each entry creates new road-point logic with a different stakeout type,
    /// together with a new CogoLogic.
    /// </summary>
    public class CogoRoadSubMenuFragment : BaseFragment
    {
        #region BaseFragments抽象メソッド
        /// <summary>
        /// 該当Fragment呼出し時に表示するView(Instance)を取得する
        /// </summary>
        /// <returns>　生成したView</returns>
        protected override BaseView OnCreateInstance( DataCenter dataCenter )
        {
            return new CogoRoadSubMenuView();
        }
        #endregion

        #region BaseListFragment仮想メソッド
        protected override void OnListView_ItemClick( object sender, ListView.ItemClickEventArgs e)
        {
            try
            {
                var item = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                // This value only fills the out argument. The switch runs only when GetMenuItem
                // returns true, and a menu value matching neither case does nothing.
                var menu = CogoRoadSubMenuView.MenuItem.Cogo_WidthStake;
                if (item.GetMenuItem(out menu))
                {
                    switch (menu)
                    {
                        case CogoRoadSubMenuView.MenuItem.Cogo_WidthStake:
                            // The side-point entry uses EndStationMeasureOffset. The
                            // reference-coordinate entry below uses LineOffset.
                            GlobalData.StakeoutRoadPointLogic = new StakeoutRoadPointLogic(GlobalData.DataCenter, CoordinateControl.StakeoutType.EndStationMeasureOffset);
                            // A new CogoLogic drops any coordinate registered by an earlier
                            // calculation, so later screens see only this flow's data.
                            GlobalData.CogoLogic = new CogoLogic();
                            StartFragmentEx(typeof(StakeoutRoadXSectionSelectTabFragment));
                            break;
                        case CogoRoadSubMenuView.MenuItem.Cogo_RoadRef:
                            GlobalData.StakeoutRoadPointLogic = new StakeoutRoadPointLogic(GlobalData.DataCenter, CoordinateControl.StakeoutType.LineOffset);
                            GlobalData.CogoLogic = new CogoLogic();
                            // CogoRoadRefCoordPointSelectTabFragment ends this flow's log on
                            // destroy, and it reads the road logic set just above.
                            StartFragmentEx(typeof(CogoRoadRefCoordPointSelectTabFragment));
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
