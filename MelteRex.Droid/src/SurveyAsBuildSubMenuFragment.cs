/*
 * Shows the as-built survey submenu and sends the tapped entry to the next screen.
 * OnCreateInstance supplies the menu view, and OnListView_ItemClick maps the tapped row to a menu
 * value. The road-point stakeout entry opens the cross-section selection tab. The road-reference
 * survey entry passes StartFragmentMeaasureEx a pair of measuring screens, one for a total station
 * and one for GNSS.
 */
using System;
using Android.OS;
using Android.Content.PM;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Support.V7.App;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class SurveyAsBuildSubMenuFragment : BaseFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyAsBuiltSubMenuView();
        }
        /// <summary>
        /// 画面項目選択時の処理を行います。
        /// </summary>
        /// <param name="sender">イベント発生場所</param>
        /// <param name="e">イベント</param>
        protected async override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var item = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                // A tap that yields no ViewDetail ends the handler without navigating.
                if (item == null) return;

                SurveyAsBuiltSubMenuView.MenuItem menuItem;
                // A row without a menu value is ignored, and so is any value the switch below does
                // not list.
                if (!item.GetMenuItem(out menuItem)) return;
                switch (menuItem)
                {                 
                    case SurveyAsBuiltSubMenuView.MenuItem.StakeoutRoadPoint:
                        StartFragmentEx(typeof(StakeoutRoadXSectionSelectTabFragment));
                        break;

                    case SurveyAsBuiltSubMenuView.MenuItem.SurveyRoadReference:
                        // The handler is async void, so awaiting here keeps a failure in the
                        // screen start inside this try block, where MesBox shows it.
                        await StartFragmentMeaasureEx(typeof(SurveyRoadRefMeasureTSFragment), typeof(SurveyRoadRefMeasureGNSSFragment));
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
