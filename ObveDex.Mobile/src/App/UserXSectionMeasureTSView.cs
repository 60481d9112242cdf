/*
 * Shows the total station road reference measurement screen for user cross-section points, passing
 * the control, target set and logic through unchanged and replacing only the title.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// X断面点観測TSビュー
    /// </summary>
    public class UserXSectionMeasureTSView : SurveyRoadRefMeasureTSView
    {
        public UserXSectionMeasureTSView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, StakeoutRoadPointLogic data)
            : base(dataCenter, tsControl, targetSet, data)
        {
            this.ViewTitle = Properties.Resources.UserXSectionMeasureTitle;
        }
    }
}
