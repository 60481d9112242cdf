/*
 * Runs total-station observation for cross-section coordinates, using the shared TS control and
 * target set. The view's MeasureAndRecord event feeds the OK handler. After base OK handling, the
 * fragment syncs OK enablement, pager pages and title from the view. The options menu can launch
 * station setup as a separate activity, and measurement settings open the TS settings screen with
 * the received parcelable data.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionCoordMeasureTSFragment : BaseMeasureTSFragment
    {

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            var instance = new SurveyXSectionCoordMeasureTSView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
            // The event is attached to OnButtonOKClick from the base class, not to the
            // OnButtonOKClicked override below.
            instance.MeasureAndRecord += OnButtonOKClick;
            return instance;
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                SurveyXSectionCoordMeasureTSView view = Instance as SurveyXSectionCoordMeasureTSView;
                if (view != null)
                {
                    view.ButtonOK.Enabled = view.MeasureOK || view.InitialButtonOKEnabled;
                    EnabledButtonOK = view.MeasureOK || view.InitialButtonOKEnabled;
                    // Pages are rebuilt from the view after each OK, so the pager follows the
                    // view's current page list.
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

                // The item is passed by ref, so it needs a starting value. The switch runs only
                // when GetMenuItem returns true.
                SurveyXSectionCoordMeasureTSView.OptionMenuItem item = SurveyXSectionCoordMeasureTSView.OptionMenuItem.StationSetup;
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    switch (item)
                    {
                        case SurveyXSectionCoordMeasureTSView.OptionMenuItem.StationSetup:
                            // Station setup starts as its own activity module rather than as a
                            // fragment on this stack.
                            ActivityParents.StartActivityModule(typeof(StationSetupActivity));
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
