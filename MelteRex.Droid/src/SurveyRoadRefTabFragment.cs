/*
 * Shows the road reference results as two tabs, which OnCreate builds once and OnResume titles.
 * The result tab displays the measurement, and the record tab saves it as a coordinate. Both are
 * reached from the road reference measuring screens after a successful measurement.
 */
using System;
using Android.OS;
using Android.Content.PM;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Views;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    public class SurveyRoadRefTabFragment : BaseTabFragment
    {
        /// <summary>
        /// フラグメントがアクティビティに関連付けられるときに呼び出され、リソースを初期化します。
        /// </summary>
        /// <param name="savedInstanceState">Bundle</param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // The tabs are added results first and record second, which sets their order on
                // screen.
                TabContent result = new TabContent(typeof(SurveyRoadRefResultFragment), AppResources.CommonCaption_Results);
                TabContent record = new TabContent(typeof(SurveyRoadRefSaveCoordFragment), AppResources.CommonCaption_Record);

                TabContentList.Add(result);
                TabContentList.Add(record);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// フラグメントが再開するときに呼び出されます。
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                // The title is set again on each resume, so it is back in place after returning
                // from another screen.
                SetTitle(AppResources.CommonTitle_MeasureResult);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
