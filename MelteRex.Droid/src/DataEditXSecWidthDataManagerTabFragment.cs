/*
 * A tab host for managing cross-section width data. After the base OnCreate it adds three tabs,
 * listed as measurement, result and measurement map, and each one pairs a fragment type with its
 * title from the resources. Any exception is shown through MesBox.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class DataEditXSecWidthDataManagerTabFragment : BaseTabFragment
    {
        /// <summary>
        /// フラグメント作成
        /// </summary>
        /// <param name="savedInstanceState">フラグメントの以前保存状態</param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                var tabSurvey = new TabContent(typeof(DataEditXSecWidthDataManagerSurveyFragment), AppResources.CommonItem_XSectionMeasure);
                var tabResult = new TabContent(typeof(DataEditXSecWidthDataManagerResultFragment), AppResources.CommonItem_XSectionResult);
                var tabMap = new TabContent(typeof(DataEditXSecWidthDataManagerMapFragment), AppResources.CommonItem_XSectionMsrMap);
                TabContentList.Add(tabSurvey);
                TabContentList.Add(tabResult);
                TabContentList.Add(tabMap);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }
}
