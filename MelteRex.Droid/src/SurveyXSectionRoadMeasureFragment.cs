/*
 * Total-station measurement of road cross-section points. The view is built from the data center,
 * TS control, target set and the GlobalData.XSecRoadData set when a section is chosen in the
 * section list. Its MeasureAndRecord event feeds the OK handler, after which OK enablement, pager
 * pages and title are synced from the view. The options menu can go back to the section list,
 * launch station setup as an activity or open the pole manager. Measurement settings open the TS
 * settings screen.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionRoadMeasureFragment : BaseMeasureTSFragment
    {

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            var instance = new SurveyXSectionRoadMeasureView(dataCenter, GlobalData.TSControl, 
                                                             GlobalData.TargetSetData, GlobalData.XSecRoadData);
            // The event is attached to OnButtonOKClick from the base, so a record request from the
            // view follows the OK button's path.
            instance.MeasureAndRecord += OnButtonOKClick;
            return instance;
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                SurveyXSectionRoadMeasureView view = Instance as SurveyXSectionRoadMeasureView;
                if (view != null)
                {
                    // The enablement rule is the same as on the other measure screens: OK is
                    // enabled when the last measurement succeeded or the view started with OK
                    // enabled.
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

        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                var view = Instance as SurveyXSectionRoadMeasureView;

                // RestartPoint is only the starting value needed for the ref argument. The switch
                // runs only when GetMenuItem returns true.
                SurveyXSectionRoadMeasureView.OptionMenuItem item = SurveyXSectionRoadMeasureView.OptionMenuItem.RestartPoint;
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    switch (item)
                    {
                        case SurveyXSectionRoadMeasureView.OptionMenuItem.OffsetSetup:
                            // Goes back to the section list, where selecting a section replaces
                            // GlobalData.XSecRoadData with a new object.
                            BackToFragmentEx(typeof(SurveyXSecRoadXSecManagerListFragment));
                            break;
                        case SurveyXSectionRoadMeasureView.OptionMenuItem.StationSetup:
                            ActivityParents.StartActivityModule(typeof(StationSetupActivity));
                            break;
                        case SurveyXSectionRoadMeasureView.OptionMenuItem.RestartPoint:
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
        /// 測定設定
        /// </summary>
        /// <param name="parcelableData"></param>
        protected override void OnMeasureSettingClick(ParcelableData parcelableData)
        {
            try
            {
                StartFragment(typeof(SurveyXSectionMeasureSettingTSFragment), parcelableData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

    }

}
