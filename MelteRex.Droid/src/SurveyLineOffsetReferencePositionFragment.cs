/*
 * Reference position screen for a line offset, driven by the shared StakeoutOffsetLogic. On OK the
 * view's DoWork must succeed before the offset TS or GNSS measure fragment starts. The option menu
 * can open station setup.
 */
using System;

namespace MelteRex.Droid
{
    public class SurveyLineOffsetReferencePositionFragment : BaseReferencePositionFragment
    {
        protected override ObveDex.Mobile.App.BaseReferencePositionView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            return new ObveDex.Mobile.App.StakeoutLineOffsetReferencePositionView(GlobalData.StakeoutOffsetLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // Unlike the form-control screens, the base OK handler runs before this one's own
                // checks.
                base.OnButtonOKClick(sender, e);
                if (this.Instance is ObveDex.Mobile.App.StakeoutLineOffsetReferencePositionView data)
                {
                    if (data.DoWork())
                    {
                        // The flag is true only when the reference coordinate was selected from
                        // the database; it is passed as the third argument of
                        // StartFragmentMeaasureEx, where the form-control screens pass false.
                        bool flag = GlobalData.StakeoutOffsetLogic.SelectWayCoord == ObveDex.Mobile.App.BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;

                        await this.StartFragmentMeaasureEx(typeof(SurveyOffsetMeasureTSFragment),
                                                 typeof(SurveyOffsetMeasureGNSSFragment), flag, false);
                    }
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                var instance= this.Instance;
                base.OnOptionsItemSelected(sender, e);
                ObveDex.Mobile.App.StakeoutLineOffsetReferencePositionView.OptionMenuItem item = 0;
                if (ObveDex.Mobile.Common.SelectItemData.GetMenuItem(sender, ref item))
                {
                    if (item == ObveDex.Mobile.App.StakeoutLineOffsetReferencePositionView.OptionMenuItem.StationSetup)
                        base.ActivityParents.StartActivityModule(typeof(StationSetupActivity));
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }
    }
}
