/*
 * Tab host for the control record step, with an input tab for recording and a detail tab for the
 * shared FormCtrlData.
 */
using System;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlRecordTabFragment : BaseTabFragment
    {
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                TabContent tabContent = new TabContent(typeof(SurveyFormCtrlRecordFragment), ObveDex.Mobile.App.AppResources.CommonItem_Input);
                TabContent tabContent2 = new TabContent(typeof(SurveyFormCtrlRecordDetailFragment), ObveDex.Mobile.App.AppResources.CommonItem_Detail);
                // The order of the Add calls sets the tab order: input first, detail second.
                TabContentList.Add(tabContent);
                TabContentList.Add(tabContent2);
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }
    }
}
