/*
 * Presents the as-built results as two tabs, which OnCreate builds once and OnResume titles. The
 * results tab shows the measured values, and the record tab saves them as a coordinate. Both are
 * reached from the as-built measuring screens after a successful measurement.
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
    public class SurveyAsBuiltTabFragment : BaseTabFragment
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

                // The tabs are added in this order, so results appear first and record second.
                TabContent result = new TabContent(typeof(SurveyAsBuiltResultFragment), AppResources.CommonCaption_Results);
                TabContent record = new TabContent(typeof(SurveyAsBuiltSaveCoordFragment), AppResources.CommonCaption_Record);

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
                // The title is set on every resume, so it is restored whenever the user comes back
                // to this tab screen.
                SetTitle(AppResources.CommonTitle_MeasureResult);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
