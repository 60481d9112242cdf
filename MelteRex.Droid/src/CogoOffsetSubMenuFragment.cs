/*
 * Offset sub menu. Picking an entry chooses a line offset or a curve offset, puts fresh logic
 * objects for that choice into GlobalData, and opens the first screen of that flow. Each choice
 * replaces both GlobalData.CogoLogic and GlobalData.StakeoutOffsetLogic, so any earlier state held
 * there is dropped.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class CogoOffsetSubMenuFragment : BaseFragment
    {
        #region BaseFragments抽象メソッド
        /// <summary>
        /// 該当Fragment呼出し時に表示するView(Instance)を取得する
        /// </summary>
        /// <returns>　生成したView</returns>
        protected override BaseView OnCreateInstance( DataCenter dataCenter )
        {
            return new CogoOffsetSubMenuView();
        }
        #endregion

        #region BaseListFragment仮想メソッド
        protected override void OnListView_ItemClick( object sender, ListView.ItemClickEventArgs e)
        {
            try
            {
                var item = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                // The starting value only gives the variable its enum type. GetMenuItem writes the
                // real value through its out parameter.
                var menu = CogoOffsetSubMenuView.MenuItem.LineOffset;
                // If the clicked row yields no menu value, nothing happens.
                if (item.GetMenuItem(out menu))
                {
                    var data = new ParcelableData();
                    switch (menu)
                    {
                        case CogoOffsetSubMenuView.MenuItem.LineOffset:
                            GlobalData.CogoLogic = new ObveDex.Mobile.App.CogoLogic();
                            GlobalData.StakeoutOffsetLogic = new StakeoutLineOffsetLogic(GlobalData.DataCenter);
                            // The reference coordinate is set to be selected from the database by
                            // default.
                            GlobalData.StakeoutOffsetLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
                            // The line flow goes first to the reference-position screen.
                            StartFragmentEx(typeof(CogoLineOffsetReferencePositionFragment));
                            break;
                        case CogoOffsetSubMenuView.MenuItem.CurveOffset:
                            GlobalData.CogoLogic = new ObveDex.Mobile.App.CogoLogic();
                            GlobalData.StakeoutOffsetLogic = new StakeoutCurveOffsetLogic(GlobalData.DataCenter);
                            GlobalData.StakeoutOffsetLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
                            // The curve flow skips the reference-position screen and opens the
                            // curve parameter screen directly.
                            StartFragmentEx(typeof(CogoCurvePrmFragment));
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
