/*
 * Defines the view for measuring the reference point of an angle offset, reusing the base
 * total-station measurement view with its own title and a fixed 3D dimension.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class BasicMeasureAngleOffsetMeasureRefView : BaseMeasureTSView
    {
        public BasicMeasureAngleOffsetMeasureRefView(DataCenter dataCenter, Communications.TSControl tsControl, TargetSetData targetSet)
            : base(dataCenter, tsControl, targetSet)
        {
            ViewTitle = Resources.CommonTitle_MeasureRef;
        }

        public override Dimention Dimention
        {
            get { return Dimention.Dimention_3D; }
        }
    }
}
