/*
 * Shows the reference-position submenu of the line offset survey and chooses how the reference
 * position is obtained. The tapped row is mapped to a menu value. The chosen coordinate source is
 * written to GlobalData.StakeoutOffsetLogic.SelectWayCoord, which the offset submenu sets to a
 * line offset logic before opening this screen. Then the reference position screen starts.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MelteRex.Droid
{
    public class SurveyLineOffsetSubMenuFragment : BaseFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyOffsetReferencePositionSubMenuView();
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
                // A tap with no ViewDetail, or a row without a menu value, does nothing.
                if (item != null)
                {
                    SurveyOffsetReferencePositionSubMenuView.MenuItem menuItem;
                    if (item.GetMenuItem(out menuItem))
                    {
                        ParcelableData parcelableData = new ParcelableData();
                        // Every entry except FromInputting means measuring the reference points.
                        if (menuItem != SurveyOffsetReferencePositionSubMenuView.MenuItem.FromInputting)
                        {
                            // Both branches open the same reference position screen; only the
                            // stored SelectWayCoord differs, Survey here and SelectFromDB for
                            // FromInputting.
                            GlobalData.StakeoutOffsetLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.Survey;
                            // SelectWayCoord is set before the screen starts, so the next screen
                            // sees the chosen source.
                            StartFragment(typeof(SurveyLineOffsetReferencePositionFragment));
                        }
                        else
                        {
                            GlobalData.StakeoutOffsetLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
                            StartFragment(typeof(SurveyLineOffsetReferencePositionFragment));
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
