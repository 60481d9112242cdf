/*
 * Tab host for the free cross-section record step. It reuses SurveyFormCtrlRecordDetailFragment as
 * its detail tab, so both record paths show the same detail view.
 */
using System;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlUserRecordTabFragment : BaseTabFragment
    {
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                TabContent tabContent = new TabContent(typeof(SurveyFormCtrlUserRecordFragment), ObveDex.Mobile.App.AppResources.CommonItem_Input);
                TabContent tabContent2 = new TabContent(typeof(SurveyFormCtrlRecordDetailFragment), ObveDex.Mobile.App.AppResources.CommonItem_Detail);
                // The input tab is added first, so it comes before the detail tab.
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
