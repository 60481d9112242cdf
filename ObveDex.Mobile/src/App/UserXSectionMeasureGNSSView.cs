/*
 * Shows the GNSS road reference measurement screen for user cross-section points, changing only
 * its title; all measuring behavior comes from SurveyRoadRefMeasureGNSSView.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
namespace ObveDex.Mobile.App
{
    public class UserXSectionMeasureGNSSView : SurveyRoadRefMeasureGNSSView
    {
        public UserXSectionMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl, StakeoutRoadPointLogic data)
            : base(dataCenter, gnssControl, data)
        {
            ViewTitle = Properties.Resources.UserXSectionMeasureTitle;
        }

    }
}
