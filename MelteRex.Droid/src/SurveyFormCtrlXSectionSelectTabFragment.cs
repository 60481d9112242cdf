/*
 * Tab host for choosing a cross section, with a list tab first and a map tab second.
 */
using System;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlXSectionSelectTabFragment : BaseTabFragment
    {
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                TabContent tabContent = new TabContent(typeof(SurveyFormCtrlXSectionSelectListFragment), ObveDex.Mobile.App.AppResources.CommonItem_List);
                TabContent tabContent2 = new TabContent(typeof(SurveyFormCtrlXSectionSelectMapFragment), ObveDex.Mobile.App.AppResources.CommonItem_Map);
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
