/*
 * Result step of the road reference width stake. One tab shows and records the result, and the
 * other reuses CogoResultMapFragment to draw it. The record tab builds its view from the shared
 * StakeoutRoadPointLogic and the coordinate that Find(0) returns from
 * GlobalData.CogoLogic.CoordCalcList. A successful record returns to the point selection tab host.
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
    public class CogoRoadRefResultTabFragment : BaseTabFragment
    {
        #region Android.App.Fragment Life Cycle
        public override void OnCreate( Bundle savedInstanceState )
        {
            try
            {
                base.OnCreate( savedInstanceState );

                // タブを作成する
                var fragment1 = new TabContent( typeof( CogoRoadRefResultFragment ), AppResources.CommonCaption_Record );
                // The map tab is the same fragment type used by the general COGO result tabs.
                var fragment2 = new TabContent( typeof( CogoResultMapFragment ), AppResources.CommonItem_Map );
                TabContentList.Add( fragment1 );
                TabContentList.Add( fragment2 );


            }
            catch ( System.Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }
        #endregion
    }

    public class CogoRoadRefResultFragment : BaseFragment
    {

        #region BaseFragments抽象メソッド
        /// <summary>
        /// 該当Fragment呼出し時に表示するView(Instance)を取得する
        /// </summary>
        /// <returns>　生成したView</returns>
        protected override BaseView OnCreateInstance( DataCenter dataCenter )
        {
            // If there is no CogoLogic, or no coordinate from Find(0), null is returned and no
            // view is created. The selection tabs place that coordinate with SetCoordCalc before
            // opening this screen.
            if (GlobalData.CogoLogic != null)
            {
                var coord = GlobalData.CogoLogic.CoordCalcList.Find(0);
                if (coord != null)
                {
                    return new CogoRoadRefResultView(GlobalData.StakeoutRoadPointLogic, coord);
                }
            }
            return null;
        }
        #endregion
        #region Android.App.Fragment Life Cycle
        // Fragment起動時の接続イベント
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // ボタンを表示する
                VisibleButtonOK = true;
                // The OK button is relabelled with the record caption, because pressing it records
                // the result.
                ButtonOKCaption = AppResources.CommonCaption_Record;
            }
            catch ( Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }
        #endregion

        #region BaseCoordInputFragment仮想メソッド
        protected override void OnButtonOKClick( object sender, EventArgs e )
        {
            try
            {
                var view = Instance as CogoRoadRefResultView;
                if (view != null)
                {
                    // When DoWork returns false, the user stays on the result.
                    if (view.DoWork())
                    {
                        // Navigation goes back to the selection tab host, not just to the previous
                        // screen.
                        BackToFragmentEx(typeof(CogoRoadRefCoordPointSelectTabFragment));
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
