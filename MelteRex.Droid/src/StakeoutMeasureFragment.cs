/*
 * Runs the total-station stakeout observation screen. It builds the measure view from the shared
 * GlobalData objects and points it at the current stakeout target. When OK is pressed, it awaits
 * the view's work and moves on to the result tabs only if that work reports success.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// 観測画面Fragmentクラス
    /// </summary>
    public class StakeoutMeasureFragment : BaseStakeoutMeasureTSFragment
    {
        #region Common
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            var view = new StakeoutMeasureView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData, GlobalData.StakeoutLogic);
            // The target coordinate is read from StakeoutLogic.StakeoutInfo, so that info must
            // already be filled in before this fragment builds its view.
            view.SetCoordinate(GlobalData.StakeoutLogic.StakeoutInfo.TargetCoordinate);
            return view;
        }
        #endregion
 
        #region GUI Event
        protected override async void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                var view = Instance as StakeoutMeasureView;
                if (view != null)
                {
                    // A false result leaves the user on this observation screen.
                    if(await view.DoWork())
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
        #endregion
    }
}
