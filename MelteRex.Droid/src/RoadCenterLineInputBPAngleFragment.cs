/*
 * Creates the BP-and-angle view. OK handling comes from the BP base, which finishes the screen
 * when this view's OnDoWork succeeds.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線平面線形入力（BP点と偏角）
    /// </summary>
    public class RoadCenterLineInputBPAngleFragment : BaseRoadCenterLineInputBPFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new RoadCenterLineInputBPAngleView(dataCenter);
        }
    }
}
