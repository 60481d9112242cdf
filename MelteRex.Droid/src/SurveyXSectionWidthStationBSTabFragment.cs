/*
 * A tab host for the station backsight step, with the backsight settings page first and a
 * cross-section map tab second. The map tab reuses SurveyXSectionWidthFirstXSecMapFragment, the
 * same map fragment the first point tab host uses.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionWidthStationBSTabFragment : BaseTabFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                TabContent Tab1 = new TabContent(typeof(SurveyXSectionWidthStationBSFragment), AppResources.CommonCaption_Settings);
                TabContent Tab2 = new TabContent(typeof(SurveyXSectionWidthFirstXSecMapFragment), AppResources.CommonItem_XSectionMsrMap);

                TabContentList.Add(Tab1);
                TabContentList.Add(Tab2);
            }
            catch (System.Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }
    }
}
