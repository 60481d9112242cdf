/*
 * Creates the IP-and-angle view. The shared base fills its ID and Index from the parcel and closes
 * the screen once OnDoWork succeeds.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線平面線形入力(IP点と偏角)
    /// </summary>
    public class RoadCenterLineInputIPAngleFragment : BaseRoadCenterLineInputFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new RoadCenterLineInputIPAngleView(dataCenter);
        }
    }
}
