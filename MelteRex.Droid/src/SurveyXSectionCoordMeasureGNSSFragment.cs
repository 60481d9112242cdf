/*
 * Runs GNSS observation for cross-section coordinates. The view is built from the data center and
 * the shared GNSS control. Its MeasureAndRecord event is tied to the OK handler, so a record
 * request from the view goes through the same path as the OK button. After base OK handling, the
 * fragment syncs OK enablement, the pager pages and the title text from the view. Measurement
 * settings open the GNSS settings tabs with the received parcelable data.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// GNSS局所座標観測処理のフラグメント
    /// </summary>
    public class SurveyXSectionCoordMeasureGNSSFragment : BaseMeasureGNSSFragment
    {
        /// <summary>
        /// インスタンスを作る処理
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            var instance = new SurveyXSectionCoordMeasureGNSSView(dataCenter, GlobalData.GNSSControl);
            instance.MeasureAndRecord += OnButtonOKClick;
            return instance;
        }

        /// <summary>
        /// OKボタンが押された時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                SurveyXSectionCoordMeasureGNSSView view = Instance as SurveyXSectionCoordMeasureGNSSView;
                if (view != null)
                {
                    // OK stays enabled if the last measurement succeeded or the view started with
                    // it enabled. For example, MeasureOK false with InitialButtonOKEnabled true
                    // still enables it.
                    view.ButtonOK.Enabled = view.MeasureOK || view.InitialButtonOKEnabled;
                    EnabledButtonOK = view.MeasureOK || view.InitialButtonOKEnabled;
                    ReinitializeViewPager(view.MeasurePageList);
                    TitleMessageView.Text = view.TitleMessage.TextMain;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 測定設定
        /// </summary>
        /// <param name="parcelableData"></param>
        protected override void OnMeasureSettingClick(ParcelableData parcelableData)
        {
            try
            {
                StartFragment(typeof(SurveyXSectionMeasureSettingGNSSTabFragment), parcelableData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

}
