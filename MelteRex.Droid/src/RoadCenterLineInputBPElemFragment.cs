/*
 * Creates the BP-and-element view. It supplies the OnDoWork that the BP base awaits when OK is
 * pressed, before the screen closes.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線平面線形入力(BP点と直線要素・曲線要素)
    /// </summary>
    public class RoadCenterLineInputBPElemFragment : BaseRoadCenterLineInputBPFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new RoadCenterLineInputBPElemView(dataCenter);
        }
    }
}
