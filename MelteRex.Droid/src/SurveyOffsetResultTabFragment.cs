/*
 * Puts the offset survey result and record screens into two tabs, results first. Both tab screens
 * build their views over GlobalData.StakeoutOffsetLogic.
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
    public class SurveyOffsetResultTabFragment : BaseTabFragment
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
                // タブ情報生成
                TabContent result = new TabContent(typeof(SurveyOffsetResultFragment), AppResources.CommonCaption_Results);
                TabContent record = new TabContent(typeof(SurveyOffsetRecordFragment), AppResources.CommonCaption_Record);

                // The order of adding sets the tab order, so results come before record.
                TabContentList.Add(result);
                TabContentList.Add(record);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
