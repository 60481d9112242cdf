/*
 * Drives the GNSS measuring screen of the as-built survey. The view it builds works over the
 * global GNSS control and the shared road-point stakeout logic. Pressing OK runs the base handling
 * first and then the view's DoWork. Only a true result opens the as-built result tab. The options
 * menu can open the cross-section span selection.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MelteRex.Droid
{
    public class SurveyAsBuiltMeasureGNSSFragment : BaseMeasureGNSSFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The as-built result and save views opened later from the tab are built over the same
            // GlobalData.StakeoutRoadPointLogic property.
            return new SurveyAsBuiltMeasureGNSSView(dataCenter, GlobalData.GNSSControl,GlobalData.StakeoutRoadPointLogic);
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

                SurveyAsBuiltMeasureGNSSView view = Instance as SurveyAsBuiltMeasureGNSSView;

                // If the instance is another view type, or DoWork returns false, the user stays on
                // this measuring screen.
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

                var optionMenuItem = SurveyAsBuiltMeasureGNSSView.OptionMenuItem.Setting;
                // The initial Setting value is only there so the variable is assigned; the out
                // call always assigns it. A sender with no menu value ends the handler.
                if (!sender.GetMenuItem(out optionMenuItem))
                {
                    return;
                }

                switch (optionMenuItem)
                {
                    case SurveyAsBuiltMeasureGNSSView.OptionMenuItem.XsecitonSpanConfigutation:
                        StartFragmentEx(typeof(XSectionSpanSelectFragment));
                        break;

                    // Setting leaves the base options handling as the only effect of the
                    // selection.
                    case SurveyAsBuiltMeasureGNSSView.OptionMenuItem.Setting:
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
