/*
 * Reference position step of the curve offset stakeout, built on the shared
 * GlobalData.StakeoutOffsetLogic. OK runs the view's DoWork and, when it succeeds, moves on to
 * StakeoutOffsetPrmFragment. The left button, captioned for map confirmation, validates input
 * through CheckInputData and then opens the Detail and Map tab page. The options menu can open the
 * station setup activity.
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
	public class StakeoutCurveOffsetReferencePositionFragment : BaseReferencePositionFragment
	{
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutCurveOffsetReferencePositionView(GlobalData.StakeoutOffsetLogic as StakeoutCurveOffsetLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
                VisibleButtonLeft = true;
                ButtonLeftCaption = AppResources.CommonCaption_ConfirmationMap;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// async void handler: base handling runs first, and the next page opens only when the
        /// awaited DoWork returns true, so a false result leaves the user on this page.
        /// </summary>
        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                var instance = Instance as StakeoutCurveOffsetReferencePositionView;
                if ((instance != null) && (await instance.DoWork()))
                {
                    this.StartFragment(typeof(StakeoutOffsetPrmFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// The tab page opens only when the awaited CheckInputData returns true; DoWork is not run
        /// on this path, so the flow does not move to the next step.
        /// </summary>
        protected async override void OnButtonLeftClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonLeftClick(sender, e);

                var instance = Instance as StakeoutCurveOffsetReferencePositionView;
                if (instance != null)
                {
                    if (await instance.CheckInputData())
                    {
                        this.StartFragmentEx(typeof(StakeoutCurveOffsetDetailTabFragment));
                    }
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
                var instance = Instance;
                base.OnOptionsItemSelected(sender, e);

                // StationSetting is only the initial ref value; the activity starts only when
                // GetMenuItem returns true and yields StationSetting.
                var menu = StakeoutCurveOffsetReferencePositionView.OptionMenuItem.StationSetting;
                if (SelectItemData.GetMenuItem(sender, ref menu))
                {
                    switch (menu)
                    {
                        case StakeoutCurveOffsetReferencePositionView.OptionMenuItem.StationSetting:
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
	}
}
