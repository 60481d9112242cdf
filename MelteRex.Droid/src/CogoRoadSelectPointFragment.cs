/*
 * Screen for picking a point on a road for a width stake, built on the shared
 * StakeoutRoadPointLogic. When the OK button's work succeeds, the view's target coordinate is
 * stored in GlobalData.CogoLogic as RoadWidthStake. This screen is then registered as the page to
 * return to, and the general COGO result tabs open.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Android.Support.V4.App;
using System;
using Android.Widget;
using Android.Content;
using ObveDex.Mobile.Cad;
using Android.Runtime;
using Android.Views;

namespace MelteRex.Droid
{
    public class CogoRoadSelectPointFragment : BaseStakeoutRoadSelectPointFragment
    {
        #region BaseFragments抽象メソッド
        /// <summary>
        /// 該当Fragment呼出し時に表示するView(Instance)を取得する
        /// </summary>
        /// <returns>　生成したView</returns>
        protected override BaseReferencePositionView OnCreateInstance( DataCenter dataCenter )
        {
            // GlobalData.DataCenter is used, not the dataCenter parameter.
            return new CogoRoadSelectPointView(GlobalData.DataCenter, GlobalData.StakeoutRoadPointLogic);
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
                var view = Instance as CogoRoadSelectPointView;
                if (view != null)
                {
                    // The coordinate is stored and the screen changes only when DoWork returns
                    // true.
                    if (view.DoWork())
                    {
                        GlobalData.CogoLogic.SetCoordCalc(view.StakeoutRoadData.StakeoutInfo.TargetCoordinate, CogoLogic.CogoType.RoadWidthStake);
                        // BackPageType must be set before navigating, because
                        // CogoSaveCoordFragment returns to it after a successful save.
                        GlobalData.CogoLogic.BackPageType = typeof(CogoRoadSelectPointFragment);

                        StartFragmentEx(typeof(CogoResultTabFragment));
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
