/*
 * Offset parameter step, built directly on GlobalData.StakeoutOffsetLogic without a cast. OK runs
 * the view's DoWork with true. On success, three-dimensional work continues to
 * StakeoutOffsetPrmVDFragment. Otherwise the stakeout info and back page are written to
 * GlobalData.StakeoutLogic, and then a measurement page opens.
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
	public class StakeoutOffsetPrmFragment : BaseReferencePositionFragment
	{
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutOffsetPrmView(GlobalData.StakeoutOffsetLogic);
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

        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                var instance = Instance as StakeoutOffsetPrmView;
                // DoWork(true) is called synchronously here, so the branch below runs right after
                // it returns true.
                if ((instance != null) && (instance.DoWork(true)))
                {
                    if (GlobalData.StakeoutOffsetLogic.Dimention == Dimention.Three)
                    {
                        this.StartFragment(typeof(StakeoutOffsetPrmVDFragment));
                        // The return skips the StakeoutLogic assignments, so StakeoutInfo and
                        // BackPageType are not set on the three-dimensional path.
                        return;
                    }

                    GlobalData.StakeoutLogic.StakeoutInfo = instance.StakeoutInfo;
                    // Both values are placed in the shared stakeout logic before the measurement
                    // page opens, so they are in place when it starts.
                    GlobalData.StakeoutLogic.BackPageType = typeof(StakeoutOffsetPrmFragment);

                    // Reference points picked from the coordinates (SelectFromDB) have the
                    // station setup checked before a total station measurement.
                    var isGridType = GlobalData.StakeoutOffsetLogic.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
					await this.StartFragmentMeaasureEx(typeof(StakeoutMeasureFragment),
					                                   typeof(StakeoutMeasureGNSSFragment),
					                                   isGridType, false);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
	}
}
