/*
 * Creates the view for a straight element between curves. The common base passes ID and Index to
 * it and closes the screen after its OnDoWork succeeds.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線平面線形入力(曲線間に直線要素を入力する処理)
    /// </summary>
    public class RoadCenterLineInputBrakeFragment : BaseRoadCenterLineInputFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new RoadCenterLineInputBrakeView(dataCenter);
        }
    }
}
