/*
 * Parameter step for dividing a curve. The view uses the shared StakeoutDivisionLogic as a
 * StakeoutDivisionCurveLogic. OK awaits DoWork and, on success, starts
 * CogoDivisionCurveReferencePositionFragment.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using static ObveDex.Mobile.App.CogoLogic;

namespace MelteRex.Droid
{
    public class CogoDivisionCurvePrmFragment : BaseFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The as cast passes null to the view when the shared logic is not a curve logic.
            return new StakeoutDivisionCurvePrmView(
                GlobalData.StakeoutDivisionLogic as StakeoutDivisionCurveLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;                        // 表示ボタン[OK]
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// The handler is async void because DoWork is awaited inside a UI event handler. The await
        /// sits inside the try, so an exception from DoWork is still caught and shown.
        /// </summary>
        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            // [OK]ボタンをクリックした時
            try
            {
                base.OnButtonOKClick(sender, e);

                var view = Instance as StakeoutDivisionCurvePrmView;
                if (view != null && await view.DoWork())
                {
                    StartFragment(typeof(CogoDivisionCurveReferencePositionFragment));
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
