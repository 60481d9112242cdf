/*
 * Runs the angle-distance-angle input screen on top of the logic object in
 * GlobalData.CogoAngleDistanceLogic. The view's events are hooked in OnResume and unhooked in
 * OnStop, so they are attached only while the screen is in front. On OK the view runs its own
 * calculation. Only when that calculation succeeds is the calculation type written to
 * GlobalData.CogoLogic and the result tabs opened. Every lifecycle and click handler catches any
 * exception and shows it through MesBox, so the exception does not escape.
 */
using Android.OS;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using static ObveDex.Mobile.App.CogoLogic;

namespace MelteRex.Droid
{
    /// <summary>
    /// Input screen for the angle variant; events follow the same resume and stop pairing as the
    /// coordinate screen.
    /// </summary>
    public class CogoAngleDistanceAngleFragment : BaseReferencePositionFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The view works on whichever logic object the sub menu last stored in GlobalData, and
            // the dataCenter argument is not used here.
            return new CogoAngleDistanceAngleView(GlobalData.CogoAngleDistanceLogic);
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

        public override void OnResume()
        {
            // 表示時処理
            try
            {
                base.OnResume();

                var view = Instance as CogoAngleDistanceAngleView;
                // The cast gives null when Instance holds some other view type, and then nothing
                // is hooked or refreshed.
                if (view != null)
                {
                    view.SetEvent();
                    // The controls are refreshed after the events are hooked, so they show the
                    // logic's current values each time the screen returns.
                    ReinitializeControls(view);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStop()
        {
            // 終了時処理
            try
            {
                base.OnStop();
                var view = Instance as CogoAngleDistanceAngleView;
                if (view != null)
                {
                    // This pairs with SetEvent in OnResume, so each resume and stop cycle adds and
                    // removes the handlers once.
                    view.UnSetEvent();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            // [OK]ボタンをクリックした時
            try
            {
                base.OnButtonOKClick(sender, e);

                var view = Instance as CogoAngleDistanceAngleView;
                // When DoWork returns false, nothing is stored and the user stays on this screen.
                if (view != null && view.DoWork())
                {
                    // Marks the calculation as Setout before the result tabs read it.
                    GlobalData.CogoLogic.CogoLogicType = CogoType.AngleDistanceAngle;
                    StartFragmentEx(typeof(CogoAngleDistanceAngleResultTabFragment));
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
