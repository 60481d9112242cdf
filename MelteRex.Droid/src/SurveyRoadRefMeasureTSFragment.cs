/*
 * Drives the total station measuring screen for road reference surveying. Its view gets the global
 * station control, the target settings and the road-point logic. OK runs the base handling and
 * then DoWork. On success it copies the measured stakeout info and this screen's type into
 * GlobalData.StakeoutLogic before starting the road reference result tab. The save tab reads those
 * values to seed its view and to come back here. The options menu offers the cross-section span
 * selection.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MelteRex.Droid
{
    public class SurveyRoadRefMeasureTSFragment : BaseMeasureTSFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyRoadRefMeasureTSView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData, GlobalData.StakeoutRoadPointLogic);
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

                SurveyRoadRefMeasureTSView view = Instance as SurveyRoadRefMeasureTSView;

                // Nothing is stored and no tab opens unless the view is the expected type and
                // DoWork returns true.
                if (view != null && view.DoWork())
                {
                    // The stakeout info is taken from this view's data, so the save tab starts
                    // from this measurement rather than from an earlier selection.
                    GlobalData.StakeoutLogic.StakeoutInfo = view.Data.StakeoutInfo;
                    // This type is the page the save tab returns to after recording.
                    GlobalData.StakeoutLogic.BackPageType = typeof(SurveyRoadRefMeasureTSFragment);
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

                var optionMenuItem = SurveyRoadRefMeasureTSView.OptionMenuItem.Setting;
                // The Setting default only makes the variable definitely assigned; GetMenuItem
                // fills it, and a false return ends the handler.
                if (!sender.GetMenuItem(out optionMenuItem))
                {
                    return;
                }

                switch (optionMenuItem)
                {
                    case SurveyRoadRefMeasureTSView.OptionMenuItem.XsecitonSpanConfigutation:
                        StartFragmentEx(typeof(XSectionSpanSelectFragment));
                        break;

                    case SurveyRoadRefMeasureTSView.OptionMenuItem.Setting:
                        // Selecting Setting triggers nothing past base.OnOptionsItemSelected.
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
