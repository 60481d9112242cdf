/*
 * Drives the total station measuring screen of the as-built survey. Its view is built over the
 * global total station control, the target settings and the shared road-point stakeout logic. OK
 * runs the base handling before the view's DoWork. Only a true result moves on to the as-built
 * result tab. The options menu can open the cross-section span selection.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MelteRex.Droid
{
    public class SurveyAsBuiltMeasureTSFragment : BaseMeasureTSFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The target settings are passed in together with the station control, so the view
            // measures with the currently configured target.
            return new SurveyAsBuiltMeasureTSView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData,GlobalData.StakeoutRoadPointLogic);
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

                SurveyAsBuiltMeasureTSView view = Instance as SurveyAsBuiltMeasureTSView;

                // A failed DoWork, or an instance of another type, keeps this screen open and
                // starts nothing.
                if (view != null && view.DoWork())
                {
                    StartFragmentEx(typeof(SurveyAsBuiltTabFragment));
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

                var optionMenuItem = SurveyAsBuiltMeasureTSView.OptionMenuItem.Setting;
                // The out call always assigns the value, so the Setting default only satisfies
                // definite assignment. Senders that carry no menu value stop here.
                if (!sender.GetMenuItem(out optionMenuItem))
                {
                    return;
                }

                switch (optionMenuItem)
                {
                    case SurveyAsBuiltMeasureTSView.OptionMenuItem.XsecitonSpanConfigutation:
                        StartFragmentEx(typeof(XSectionSpanSelectFragment));
                        break;

                    // Choosing Setting does nothing beyond what base.OnOptionsItemSelected already
                    // did.
                    case SurveyAsBuiltMeasureTSView.OptionMenuItem.Setting:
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
