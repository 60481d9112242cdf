/*
 * Parameter step using the same StakeoutCurveOffsetPrmView over the shared
 * GlobalData.StakeoutOffsetLogic as StakeoutCurvePrmFragment, but on success it continues to
 * SurveyCurveOffsetReferencePositionFragment.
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
	public class SurveyCurvePrmFragment : BaseFragment
	{
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The as cast yields null for the view when the shared offset logic is not a
            // StakeoutCurveOffsetLogic.
            return new StakeoutCurveOffsetPrmView(GlobalData.StakeoutOffsetLogic as StakeoutCurveOffsetLogic);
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

        /// <summary>
        /// async void handler: base OK handling runs first, and the next page opens only when the
        /// awaited DoWork returns true.
        /// </summary>
        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                var instance = Instance as StakeoutCurveOffsetPrmView;
                if ((instance != null) && (await instance.DoWork()))
                {
                    StartFragment(typeof(SurveyCurveOffsetReferencePositionFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
	}
}
