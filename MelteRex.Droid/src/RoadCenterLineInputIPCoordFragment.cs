/*
 * Creates the IP-and-end-coordinate view. All other behaviour, from parcel handling to the OK
 * button, is inherited from the common base.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線平面線形入力(IP点と端部座標)
    /// </summary>
    public class RoadCenterLineInputIPCoordFragment : BaseRoadCenterLineInputFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new RoadCenterLineInputIPCoordView(dataCenter);
        }
    }
}
