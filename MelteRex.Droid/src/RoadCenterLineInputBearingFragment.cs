/*
 * Bearing and distance input runs in two steps. OK computes the end coordinate at the view's
 * Index, saves it with the cumulative distance in GlobalData.SelectData, and opens the coordinate
 * fragment. When that fragment returns, OnActivityResult completes the work with the returned ID
 * and the saved coordinate, then finishes.
 */
using System;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線平面線形入力(方位角と距離)
    /// </summary>
    public class RoadCenterLineInputBearingFragment : BaseRoadCenterLineInputFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new RoadCenterLineInputBearingView(dataCenter);
        }

        protected override void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                RoadCenterLineInputBearingView content = Instance as RoadCenterLineInputBearingView;
                // Nothing happens when the end coordinate cannot be computed or the view has no
                // road position.
                if ((content.CalcEndCoord(content.Index)) && (content.RoadPosition != null))
                {
                    // 入力した情報を保持
                    GlobalData.SelectData.CoordInst = new SurveyCoordinate(content.RoadPosition.CenterCoord);
                    GlobalData.SelectData.CumulativeDist = content.RoadPosition.CumulativeDist;

                    ParcelableData parcel = ParcelableData != null ? ParcelableData : new ParcelableData();
                    // 1024 is the marker that OnActivityResult checks in the returned data. The
                    // fragment's own ParcelableData is reused when present.
                    parcel.Int = 1024;
                    content.ReturnCoordView = true;
                    StartFragmentEx(typeof(RoadCenterLineInputBearingCoordFragment), parcel);
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnActivityResult(ResultData data)
        {
            try
            {
                RoadCenterLineInputBearingView content = Instance as RoadCenterLineInputBearingView;

                ParcelableData result = GetResultExtra(data);
                // A result without the marker, or a failed DoWork, leaves this screen open.
                if ((result.Int == 1024) && (content.DoWork(result.ID, content.Index, GlobalData.SelectData.CoordInst)))
                {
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
