/*
 * A tab host for the normal cross-section width point page. It pairs the settings tab with the
 * cross-section map tab.
 */
using Android.OS;
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    public class SurveyXSectionWidthNormalPrmTabFragment : BaseTabFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                TabContent Tab1 = new TabContent(typeof(SurveyXSectionWidthNormalPrmFragment), AppResources.CommonCaption_Settings);
                TabContent Tab2 = new TabContent(typeof(SurveyXSectionWidthNormalXSecMapFragment), AppResources.CommonItem_XSectionMsrMap);

                TabContentList.Add(Tab1);
                TabContentList.Add(Tab2);
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }
        /// <summary>
        /// This empty override replaces the base tab index restore. Unlike the first point tab
        /// host, OnCreate here sets no CurrentTab.
        /// </summary>
        protected override void OnTabIndexRestore()
        {
        }
    }
}
