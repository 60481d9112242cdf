/*
 * Creates the BP-and-end-coordinate view. The BP base shows OK and finishes the screen after this
 * view's OnDoWork succeeds.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線平面線形入力(BP点と端部座標)
    /// </summary>
    public class RoadCenterLineInputBPCoordFragment : BaseRoadCenterLineInputBPFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new RoadCenterLineInputBPCoordView(dataCenter);
        }
    }
}
