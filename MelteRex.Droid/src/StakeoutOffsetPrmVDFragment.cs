/*
 * Collects the vertical offset settings for a three-dimensional offset through a view bound to the
 * shared StakeoutOffsetLogic, then publishes the resulting stakeout info to StakeoutLogic and
 * opens the measurement screen. StakeoutOffsetPrmFragment opens it when the offset dimension is
 * Three, so both screens work on the same offset logic object.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// Vertical parameter step for 3D offsets. It finishes the setup and starts measurement with
	/// the last argument true.
	/// </summary>
	public class StakeoutOffsetPrmVDFragment : BaseReferencePositionFragment
	{
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutOffsetPrmVDView(GlobalData.StakeoutOffsetLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // Set after base.OnStart so the OK button is shown each time the screen starts.
                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                var instance = Instance as StakeoutOffsetPrmVDView;
                // If the view is not this type or DoWork rejects the input, nothing is published
                // and the screen stays open.
                if ((instance != null) && (instance.DoWork(true)))
                {
                    GlobalData.StakeoutLogic.StakeoutInfo = instance.StakeoutInfo;
                    // The back page stays at StakeoutOffsetPrmFragment, not this VD screen.
                    GlobalData.StakeoutLogic.BackPageType = typeof(StakeoutOffsetPrmFragment);

                    // True when the reference came from stored coordinates (SelectFromDB), false
                    // for the GNSS survey mode.
                    var isGridType = GlobalData.StakeoutOffsetLogic.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
					await this.StartFragmentMeaasureEx(typeof(StakeoutMeasureFragment),
					                                   typeof(StakeoutMeasureGNSSFragment),
					                                   isGridType, true);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
	}
}
