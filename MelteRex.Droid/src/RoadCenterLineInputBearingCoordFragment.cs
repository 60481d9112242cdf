/*
 * Second step of bearing input. It opens on the coordinate and cumulative distance that the
 * bearing screen stores in GlobalData.SelectData before opening this one. On OK, if the view's
 * DoWork for the stored Index succeeds, it writes the view's end element coordinate back into
 * GlobalData.SelectData.CoordInst and finishes with the received parcel.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線平面線形入力(方位角と座標取得)
    /// </summary>
    public class RoadCenterLineInputBearingCoordFragment : BaseFragment
    {
        //========================================================================
        // メンバー変数
        //========================================================================
        private int Index { get; set; }

        //========================================================================
        // 継承メソッド
        //========================================================================
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The view is built on GlobalData.DataCenter rather than on the dataCenter argument.
            return new RoadCenterLineInputBearingCoordView(GlobalData.DataCenter);
        }

        protected override void OnGetParcelableData()
        {
            try
            {
                base.OnGetParcelableData();

                ParcelableData = GetParcelableExtra();

                int id = ParcelableData != null ? ParcelableData.ID : 0;
                Index = ParcelableData != null ? ParcelableData.Index : -1;

                RoadCenterLineInputBearingCoordView content = Instance as RoadCenterLineInputBearingCoordView;
                if (content != null)
                {
                    // id defaults to 0 when no parcel arrived.
                    content.InitialzeView(id, Index, GlobalData.SelectData.CoordInst, GlobalData.SelectData.CumulativeDist);
                }

            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                // The view is taken before the base handler runs. A null view or a failed DoWork
                // keeps the screen open.
                RoadCenterLineInputBearingCoordView content = Instance as RoadCenterLineInputBearingCoordView;

                base.OnButtonOKClick(sender, e);

                // 出力処理
                if ((content != null) && (content.DoWork(Index)))
                {
                    // The bearing screen's OnActivityResult passes this value to its view's DoWork
                    // when this screen returns.
                    GlobalData.SelectData.CoordInst = content.EndElemCoord;
                    Finish(ParcelableData);
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

}
