/*
 * Creates the IP-and-element view. The parcel ID and Index reach it through the common base, which
 * also runs its OnDoWork on OK.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線平面線形入力（IP点と直線要素・曲線要素）
    /// </summary>
    public class RoadCenterLineInputElemFragment : BaseRoadCenterLineInputFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new RoadCenterLineInputElementView(dataCenter);
        }
    }
}
