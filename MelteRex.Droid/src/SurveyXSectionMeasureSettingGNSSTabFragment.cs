/*
 * Tab container for GNSS measurement settings, with observation, limit and satellite tabs added in
 * that order after base creation. Unlike the coordinate settings tabs, no current tab is set here.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionMeasureSettingGNSSTabFragment : BaseTabFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // Tab captions here are literal strings, not resource lookups.
                TabContent tab1 = new TabContent(typeof(SurveyXSectionMeasureSettingGNSSFragment), "観測");
                TabContent tab2 = new TabContent(typeof(MeasureSettingGNSSLimitFragment), "制限");
                TabContent tab3 = new TabContent(typeof(MeasureSettingGNSSSatelliteFragment), "衛星");

                TabContentList.Add(tab1);
                TabContentList.Add(tab2);
                TabContentList.Add(tab3);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
