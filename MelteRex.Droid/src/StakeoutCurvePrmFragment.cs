/*
 * Parameter step of the curve offset flow: the view edits the shared curve offset logic, and OK
 * moves on to StakeoutCurveOffsetReferencePositionFragment only when the view's DoWork returns
 * true.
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
	public class StakeoutCurvePrmFragment : BaseFragment
	{
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The as cast yields null for the view when GlobalData.StakeoutOffsetLogic is not a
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
        /// async void handler: base OK handling runs first, and a false DoWork result keeps the
        /// user on this page.
        /// </summary>
        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                var instance = Instance as StakeoutCurveOffsetPrmView;
                if ((instance != null) && (await instance.DoWork()))
                {
                    StartFragment(typeof(StakeoutCurveOffsetReferencePositionFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
	}
}
