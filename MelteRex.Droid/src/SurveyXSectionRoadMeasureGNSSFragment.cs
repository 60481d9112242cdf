/*
 * GNSS measurement of road cross-section points. The view is built from the data center, the
 * shared GNSS control and GlobalData.XSecRoadData; unlike the total-station version, it takes no
 * target set. Its MeasureAndRecord event feeds the OK handler, after which OK enablement, pager
 * pages and title are synced from the view. The options menu offers offset setup, which goes back
 * to the section list, and restart point, which opens the pole manager. Measurement settings open
 * the GNSS settings tabs.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// 道路横断の測定画面フラグメントクラス
    /// </summary>
    public class SurveyXSectionRoadMeasureGNSSFragment : BaseMeasureGNSSFragment
    {
        /// <summary>
        /// インスタンスを作る処理
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            SurveyXSectionRoadMeasureGNSSView view = new SurveyXSectionRoadMeasureGNSSView(dataCenter, GlobalData.GNSSControl
                                                                                         , GlobalData.XSecRoadData);

            // The event is attached to OnButtonOKClick from the base, so a record request from the
            // view follows the OK button's path.
            view.MeasureAndRecord += OnButtonOKClick;
            return view;
        }

        /// <summary>
        /// OKボタンを押したときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                SurveyXSectionRoadMeasureGNSSView view = Instance as SurveyXSectionRoadMeasureGNSSView;
                if (view != null)
                {
                    // OK is enabled when the last measurement succeeded or the view started with
                    // it enabled. With MeasureOK false and InitialButtonOKEnabled false, it is
                    // disabled.
                    view.ButtonOK.Enabled = view.MeasureOK || view.InitialButtonOKEnabled;
                    EnabledButtonOK = view.MeasureOK || view.InitialButtonOKEnabled;
                    // The pager is rebuilt from the view's page list after each OK.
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
        /// オプションメニューを押したときの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                var view = Instance as SurveyXSectionRoadMeasureGNSSView;

                // A starting value is needed for the ref argument, and the switch runs only when
                // GetMenuItem returns true. This screen has no station setup case.
                SurveyXSectionRoadMeasureGNSSView.OptionMenuItem item = SurveyXSectionRoadMeasureGNSSView.OptionMenuItem.RestartPoint;
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    switch (item)
                    {
                        case SurveyXSectionRoadMeasureGNSSView.OptionMenuItem.OffsetSetup:
                            // Goes back to the section list, where choosing a section builds a new
                            // GlobalData.XSecRoadData.
                            BackToFragmentEx(typeof(SurveyXSecRoadXSecManagerListFragment));
                            break;
                        case SurveyXSectionRoadMeasureGNSSView.OptionMenuItem.RestartPoint:
                            StartFragmentEx(typeof(SurveyXSectionRoadPoleManagerFragment));
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 測定設定を出す処理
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
