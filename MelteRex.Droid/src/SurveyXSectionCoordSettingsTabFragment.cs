/*
 * Tab container for cross-section coordinate work, with a settings tab and a measurement map tab
 * added in that order after base creation.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionCoordSettingsTabFragment: BaseTabFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // タブ追加
                TabContent tab1 = new TabContent(typeof(SurveyXSectionCoordSettingsFragment)
                                                , AppResources.CommonCaption_Settings);
                TabContent tab2 = new TabContent(typeof(DataEditXSecCoordMapFragment)
                                                , AppResources.CommonItem_XSectionMsrMap);

                TabContentList.Add(tab1);
                TabContentList.Add(tab2);

                // Index 0 is the settings tab, the first one added.
                CurrentTab = 0;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// The override has an empty body, so no tab index is restored by it.
        /// </summary>
        protected override void OnTabIndexRestore()
        {
            
        }

    }
}
