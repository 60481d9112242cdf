/*
 * Defines the view that measures the reference point for a cylinder offset. Its prompt names the
 * cylinder center for the normal method and the cylinder surface for the detail method.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class BasicMeasureCylinderOffsetMeasureRefView : BaseMeasureTSView
    {
        public BasicMeasureCylinderOffsetMeasureRefView(DataCenter dataCenter, Communications.TSControl tsControl, TargetSetData targetSet, BasicMeasureOffsetLogic.OffsetType type)
            : base(dataCenter, tsControl, targetSet)
        {
            ViewTitle = Resources.CommonTitle_MeasureRef;

            var message = string.Empty;
            // Any other offset type leaves the message empty, so the prompt is built from an empty
            // string.
            switch (type)
            {
                case BasicMeasureOffsetLogic.OffsetType.CylinderNormal:
                    message = Properties.Resources.BasicMeasureOffsetTargetPointMessage_CylinderCenter;
                    break;

                case BasicMeasureOffsetLogic.OffsetType.CylinderDetail:
                    message = Properties.Resources.BasicMeasureOffsetTargetPointMessage_CylinderSurface;
                    break;

            }

            TitleMessage.TextMain = BaseMeasure.MeasureMessage(message);
        }

        public override Dimention Dimention
        {
            get { return Dimention.Dimention_3D; }
        }
    }
}
