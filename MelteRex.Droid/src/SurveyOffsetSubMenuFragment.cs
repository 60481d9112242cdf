/*
 * Shows the offset survey submenu and starts either the line offset flow or the curve offset flow.
 * Choosing an entry replaces GlobalData.StakeoutOffsetLogic with a new logic of the matching kind
 * over GlobalData.DataCenter, and only then starts the next screen. The later reference, result
 * and record screens therefore receive that new object.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MelteRex.Droid
{
    public class SurveyOffsetSubMenuFragment : BaseFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyOffsetSubMenuView();
        }

        /// <summary>
        /// 画面項目選択時の処理を行います。
        /// </summary>
        /// <param name="sender">イベント発生場所</param>
        /// <param name="e">イベント</param>
        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var item = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                if (item != null)
                {
                    SurveyOffsetSubMenuView.MenuItem menuItem;
                    if (item.GetMenuItem(out menuItem))
                    {
                        // Menu values other than these two, and rows without a menu value, do
                        // nothing.
                        switch (menuItem)
                        {
                            case SurveyOffsetSubMenuView.MenuItem.LineOffset:
                                // A new logic object is created on every choice, replacing the one
                                // left in GlobalData by any earlier offset run.
                                GlobalData.StakeoutOffsetLogic = new StakeoutLineOffsetLogic(GlobalData.DataCenter);
                                StartFragment(typeof(SurveyLineOffsetSubMenuFragment));
                                break;
                            case SurveyOffsetSubMenuView.MenuItem.CurveOffset:
                                GlobalData.StakeoutOffsetLogic = new StakeoutCurveOffsetLogic(GlobalData.DataCenter);
                                StartFragment(typeof(SurveyCurveOffsetSubMenuFragment));
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
