/*
 * Parameter step of the division curve stakeout, built on the shared
 * GlobalData.StakeoutDivisionLogic cast to StakeoutDivisionCurveLogic. OK runs the view's DoWork
 * and opens StakeoutDivisionCurveReferencePositionFragment only when it returns true.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	public class StakeoutDivisionCurvePrmFragment : BaseFragment
	{
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(
            ObveDex.Mobile.App.DataCenter dataCenter)
        {
            // The as cast hands the view null when the shared division logic is of another type.
            return new StakeoutDivisionCurvePrmView(GlobalData.StakeoutDivisionLogic as StakeoutDivisionCurveLogic);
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
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // Base OK handling runs before the view does its work; on a false result the page
                // stays open.
                base.OnButtonOKClick(sender, e);

                var instance = Instance as StakeoutDivisionCurvePrmView;
                if ((instance != null) && (await instance.DoWork()))
                {
                    this.StartFragment(typeof(StakeoutDivisionCurveReferencePositionFragment));
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }
	}
}
