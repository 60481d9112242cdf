/*
 * Map tab for choosing the point whose width stake is computed against a road reference. A click
 * on a CAD entity selects a coordinate. If the view accepts that coordinate for calculation, it is
 * stored in GlobalData.CogoLogic as RoadRefWidthStake and the road reference result tabs open. The
 * options menu also offers a span selection screen.
 */
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System.Collections.Generic;
using System;

namespace MelteRex.Droid
{
    public class CogoRoadRefCoordPointSelectMapFragment : CoordSelectMapFragment
    {
        #region BaseFragments抽象メソッド
        /// <summary>
        /// 該当Fragment呼出し時に表示するView(Instance)を取得する
        /// </summary>
        /// <returns>　生成したView</returns>
        protected override BaseReferencePositionView OnCreateInstance( DataCenter dataCenter )
        {
            return new CogoRoadRefCoordPointSelectMapView(dataCenter);
        }
        #endregion

        #region CoordSelectMapFragment仮想メソッド
        /// <summary>
        /// Cadをクリックしたときのイベント
        /// </summary>
        /// <param name="entList"></param>
        /// <param name="me"></param>
        protected override void OnCadControlEntityClicked(List<ObveDex.Mobile.Cad.CadEntity> entList, ObveDex.Mobile.Cad.MouseEventArgs me)
        {
            try
            {
                var view = Instance as CogoRoadRefCoordPointSelectMapView;
                if (view != null)
                {
                    // The flow only continues when the click actually selects an entity.
                    if (view.SetEntitySelected(entList, me, true))
                    {
                        // IsCalcOK decides whether to calculate. If the selected coordinate is
                        // rejected, the user stays on the map.
                        if (view.IsCalcOK(view.Coordinate))
                        {
                            // The coordinate is stored before navigating, because
                            // CogoRoadRefResultFragment builds its view from the CoordCalcList
                            // entry found by Find(0).
                            GlobalData.CogoLogic.SetCoordCalc(view.Coordinate, CogoLogic.CogoType.RoadRefWidthStake);

                            StartFragmentEx(typeof(CogoRoadRefResultTabFragment));
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region CoordSelectMapFragment仮想メソッド
        protected override void OnOptionsItemSelected( object sender, System.EventArgs e )
        {
            try
            {
                var view = Instance as CogoRoadRefCoordPointSelectMapView;
                // The base options handling runs before this screen's own items are checked.
                base.OnOptionsItemSelected( sender, e );

                // NULL is only the starting value. Just the Span item leads to another screen.
                var item = CogoRoadRefCoordPointSelectMapView.OptionMenuItem.NULL;
                if (sender.GetMenuItem(out item))
                {
                    switch (item)
                    {
                        case CogoRoadRefCoordPointSelectMapView.OptionMenuItem.Span:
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
