/*
 * Reference position step for dividing a circle. The view gets the shared StakeoutDivisionLogic as
 * a StakeoutDivisionCircleLogic. OK runs DoWork(false) and, on success, opens the tabbed division
 * point selection.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class CogoDivisionCircleReferencePositionFragment : BaseReferencePositionFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The as cast passes null to the view when the shared logic is of another kind, such
            // as a line logic.
            return new CogoDivisionCircleReferencePositionView(
                 GlobalData.StakeoutDivisionLogic as StakeoutDivisionCircleLogic);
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

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            // [OK]ボタンをクリックした時
            try
            {
                base.OnButtonOKClick(sender, e);

                var view = Instance as CogoDivisionCircleReferencePositionView;
                // A false DoWork result keeps the user on this page to correct the input; only
                // true opens the point selection.
                if (view != null && view.DoWork(false))
                {
                    StartFragmentEx(typeof(CogoDivisionPointsSelectTabFragment));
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
