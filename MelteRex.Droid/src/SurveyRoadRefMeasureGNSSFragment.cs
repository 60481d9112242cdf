/*
 * Drives the GNSS measuring screen for road reference surveying. The view works over the global
 * GNSS control and the road-point logic. OK runs the base handling and then DoWork. On success it
 * stores the view's stakeout info and this screen's type in GlobalData.StakeoutLogic before
 * opening the road reference result tab. The record tab uses those values to initialise its view
 * and to return here after saving. The options menu can open the cross-section span selection.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MelteRex.Droid
{
    public class SurveyRoadRefMeasureGNSSFragment : BaseMeasureGNSSFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyRoadRefMeasureGNSSView(dataCenter, GlobalData.GNSSControl, GlobalData.StakeoutRoadPointLogic);
        }

        /// <summary>
        /// OKボタン押下時の処理を行います。
        /// </summary>
        /// <param name="sender">イベント発生場所</param>
        /// <param name="e">イベント</param>
        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                SurveyRoadRefMeasureGNSSView view = Instance as SurveyRoadRefMeasureGNSSView;

                if (view != null && view.DoWork())
                {
                    // Both values must be set before the tab starts: the save screen reads
                    // StakeoutInfo when it initialises and BackPageType after a successful save.
                    GlobalData.StakeoutLogic.StakeoutInfo = view.Data.StakeoutInfo;
                    GlobalData.StakeoutLogic.BackPageType = typeof(SurveyRoadRefMeasureGNSSFragment);
                    StartFragmentEx(typeof(SurveyRoadRefTabFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// オプションメニュー選択時の処理を行います。
        /// </summary>
        /// <param name="sender">イベント発生場所</param>
        /// <param name="e">イベント</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                var view = Instance;
                base.OnOptionsItemSelected(sender, e);

                var optionMenuItem = SurveyRoadRefMeasureGNSSView.OptionMenuItem.Setting;
                // The out call always assigns the value. A sender without a menu value stops the
                // handler before the switch.
                if (!sender.GetMenuItem(out optionMenuItem))
                {
                    return;
                }

                switch (optionMenuItem)
                {
                    case SurveyRoadRefMeasureGNSSView.OptionMenuItem.XsecitonSpanConfigutation:
                        StartFragmentEx(typeof(XSectionSpanSelectFragment));
                        break;

                    case SurveyRoadRefMeasureGNSSView.OptionMenuItem.Setting:
                        // Setting has no extra action here; only the base options handling runs.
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
