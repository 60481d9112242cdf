/*
 * A tab host for the first cross-section width point, with the settings page and the cross-section
 * map as its two tabs. It always opens on the settings tab.
 */
using Android.OS;
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    public class SurveyXSectionWidthFirstPrmTabFragment : BaseTabFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                TabContent Tab1 = new TabContent(typeof(SurveyXSectionWidthFirstPrmFragment), AppResources.CommonCaption_Settings);
                TabContent Tab2 = new TabContent(typeof(SurveyXSectionWidthFirstXSecMapFragment), AppResources.CommonItem_XSectionMsrMap);

                TabContentList.Add(Tab1);
                TabContentList.Add(Tab2);
                CurrentTab = 0;
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }
        /// <summary>
        /// This empty override replaces the base restore step, so together with CurrentTab = 0 the
        /// page starts on the settings tab.
        /// </summary>
        protected override void OnTabIndexRestore()
        {
        }
    }
}
