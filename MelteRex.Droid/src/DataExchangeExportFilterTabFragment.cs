/*
 * Hosts the export filter dialog as three tabs (date-time, station and attribute) over one shared
 * GlobalData.ExportFilter. OnCreate creates the filter, registers the tabs in display order and
 * then has each tab's view class initialise its part of the filter.
 */
using System;

using Android.OS;
using Android.Runtime;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;

namespace MelteRex.Droid
{
    /// <summary>
    /// エクスポートフィルター機能のダイアログ（タブ）を表す Fragment クラスを表します。
    /// </summary>
    public class DataExchangeExportFilterTabFragment : BaseTabFragment
    {
        /// <summary>
        /// OS からのライフサイクルを通知します。
        /// </summary>
        /// <param name="savedInstanceState">以前に保存された Fragment の状態を格納している Bundle オブジェクト。OnCreate(Bundle) によって初期化されます。</param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                // ExportFilter 取得はイベントで行う
                GlobalData.ExportFilter = new DataExchangeParam.Export_Filter();

                // The filter is created before the base setup and the tab registration, so the tab
                // views, which read GlobalData.ExportFilter in OnCreateInstance, all receive this
                // new object.
                base.OnCreate(savedInstanceState);

                // Tab に表示する Fragment を追加する
                var tabContainer1 = new TabContent(typeof(DataExchangeExportFilterDateTimeFragment), DataExchangeExportFilterDateTimeView.TabName);
                var tabContainer2 = new TabContent(typeof(DataExchangeExportFilterStationFragment), DataExchangeExportFilterStationView.TabName);
                var tabContainer3 = new TabContent(typeof(DataExchangeExportFilterAttributeFragment), DataExchangeExportFilterAttributeView.TabName);
                // Tabs are added in display order: date-time, station, attribute.
                TabContentList.Add(tabContainer1);
                TabContentList.Add(tabContainer2);
                TabContentList.Add(tabContainer3);

                //--------------------
                // フィルター初期化
                //--------------------
                var filter = GlobalData.ExportFilter;
                var center = GlobalData.DataCenter;
                // Each view class fills its own part of the same filter; the date-time and station
                // parts use the data center, the attribute part does not.
                DataExchangeExportFilterDateTimeView.InitializeFilter(center, ref filter);
                DataExchangeExportFilterStationView.InitializeFilter(center, ref filter);
                DataExchangeExportFilterAttributeView.InitializeFilter(ref filter);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

    }
}
