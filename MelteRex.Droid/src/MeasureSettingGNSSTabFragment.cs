/*
 * Builds the GNSS measure settings tab host from three tabs: antenna, limit and satellite. Each
 * tab pairs its fragment type with a caption.
 */
using Android.Widget;
using Android.OS;
using System;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class MeasureSettingGNSSTabFragment : BaseTabFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

				TabContent tabContent100 = new TabContent(typeof(MeasureSettingGNSSAntennaFragment), "観測");
                TabContent tabContent101 = new TabContent(typeof(MeasureSettingGNSSLimitFragment), "制限");
                TabContent tabContent103 = new TabContent(typeof(MeasureSettingGNSSSatelliteFragment), "衛星");

                // The order of the Add calls sets the tab order.
                TabContentList.Add(tabContent100);
                TabContentList.Add(tabContent101);
                TabContentList.Add(tabContent103);
            }
            catch(Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
