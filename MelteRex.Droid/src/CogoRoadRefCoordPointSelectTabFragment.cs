/*
 * Tab host for selecting the road reference point, with the same choice offered as a list and as a
 * map. Both tabs store the picked coordinate in GlobalData.CogoLogic as RoadRefWidthStake and open
 * the road reference result tabs. When the host is destroyed, it ends the road reference log for
 * the shared StakeoutRoadPointLogic.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Android.Support.V4.App;
using System;
using Android.Widget;
using Android.Content;
using Android.Views;

namespace MelteRex.Droid
{
    public class CogoRoadRefCoordPointSelectTabFragment : BaseTabFragment
    {
        #region Android.App.Fragment Life Cycle
        public override void OnCreate( Bundle savedInstanceState )
        {
            try
            {
                base.OnCreate( savedInstanceState );

                // タブを作成する
                var fragment1 = new TabContent( typeof( CogoRoadRefCoordPointSelectListFragment ), AppResources.CommonItem_List );
                // The list tab is added before the map tab.
                var fragment2 = new TabContent( typeof( CogoRoadRefCoordPointSelectMapFragment ), AppResources.CommonItem_Map );
                TabContentList.Add( fragment1 );
                TabContentList.Add( fragment2 );

            }
            catch ( System.Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }

        public override  void OnDestroy()
        {
            try
            {
                // LogEnd runs before base.OnDestroy, inside the same try. If LogEnd throws, the
                // exception is shown and base.OnDestroy is not reached.
                CogoRoadRefLogRecordTool.LogEnd(GlobalData.StakeoutRoadPointLogic);

                base.OnDestroy();

            }
            catch ( Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }
        #endregion
    }

    /// <summary>
    /// List tab of the selection. A row click works the same way as a click on the map tab.
    /// </summary>
    public class CogoRoadRefCoordPointSelectListFragment : BaseCoordSelectListFragment
    {
        #region BaseFragments抽象メソッド
        /// <summary>
        /// 該当Fragment呼出し時に表示するView(Instance)を取得する
        /// </summary>
        /// <returns>　生成したView</returns>
        protected override BaseReferencePositionView OnCreateInstance( DataCenter dataCenter )
        {
            return new CogoRoadRefCoordPointSelectListView(dataCenter);
        }
        #endregion

        #region BaseListFragment仮想メソッド
        protected override void OnListView_ItemClick( object sender, ListView.ItemClickEventArgs e)
        {
            try
            {
                // The view is cast to the more general CoordSelectListAllView, which provides
                // IsCalcOK. If the cast fails or the row yields no coordinate, the click does
                // nothing.
                var view = Instance as CoordSelectListAllView;
                var item = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;
                var coordinate = GetSurveyCoordinate(item);
                if (view != null && coordinate != null)
                {
                    // A coordinate rejected by IsCalcOK leaves the user on the list.
                    if (view.IsCalcOK(coordinate))
                    {
                        // This is the same hand-off as the map tab: the coordinate is stored as
                        // RoadRefWidthStake before the result tabs open.
                        GlobalData.CogoLogic.SetCoordCalc(coordinate, CogoLogic.CogoType.RoadRefWidthStake);
                        StartFragmentEx(typeof(CogoRoadRefResultTabFragment));
                    }
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
        #region Droid.BaseCoordSelectListFragment仮想メソッド
        protected override void OnOptionsItemSelected( object sender, System.EventArgs e )
        {
            try
            {
                var view = Instance as CogoRoadRefCoordPointSelectListView;
                // The base options handling runs first. Items other than Span are left to it.
                base.OnOptionsItemSelected( sender, e );

                var item = CogoRoadRefCoordPointSelectListView.OptionMenuItem.NULL;
                if (sender.GetMenuItem(out item))
                {
                    switch (item)
                    {
                        case CogoRoadRefCoordPointSelectListView.OptionMenuItem.Span:
                            StartFragmentEx(typeof(XSectionSpanSelectFragment));
                            break;
                    }
                }

            }
            catch ( Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }
        #endregion
    }
}
