/*
 * TS measurement settings screen built on the shared target set and TS control. On OK, the view's
 * DoWork runs and its target set is copied into the global one. The fragment then finishes,
 * handing back the parcelable data it received at start.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionMeasureSettingTSFragment : BaseFragment
    {

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyXSectionMeasureSettingTSView(GlobalData.TargetSetData, GlobalData.TSControl);
        }

        protected override void OnGetParcelableData()
        {
            try
            {
                ParcelableData = GetParcelableExtra();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                SurveyXSectionMeasureSettingTSView view = Instance as SurveyXSectionMeasureSettingTSView;
                if (view != null)
                {
                    view.DoWork();
                    // Copy is called on the existing global object instead of assigning a new one.
                    // Views already built with GlobalData.TargetSetData therefore keep referring
                    // to the same object.
                    GlobalData.TargetSetData.Copy(view.TargetSetData);
                    Finish(ParcelableData);

                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

    }
}
