/*
 * Drives the GNSS stakeout measurement screen. It builds a view on the shared GNSS control and
 * stakeout logic and gives it the stakeout target. On OK, it moves to the stakeout result tabs
 * once the view's asynchronous work reports success.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StakeoutMeasureGNSSFragment : BaseStakeoutMeasureGNSSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            StakeoutMeasureGNSSView view = new StakeoutMeasureGNSSView(dataCenter, GlobalData.GNSSControl, GlobalData.StakeoutLogic);
            // The target coordinate comes from the shared stakeout info at the moment the view is
            // created.
            view.SetCoordinate(GlobalData.StakeoutLogic.StakeoutInfo.TargetCoordinate);
            return view;
        }

        protected override async void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                StakeoutMeasureGNSSView instance = Instance as StakeoutMeasureGNSSView;
                if (instance != null)
                {
                    // A false result leaves the user on this screen, and any exception is shown
                    // through the unexpected-error box.
                    if (await instance.DoWork())
                    {
                        StartFragment(typeof(StakeoutResultTabFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
