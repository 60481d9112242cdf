/*
 * Reference position step for dividing a line. The view gets the shared StakeoutDivisionLogic as a
 * StakeoutDivisionLineLogic. OK runs DoWork(false) and, on success, opens the tabbed division
 * point selection that the circle flow also uses.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class CogoDivisionLineReferencePositionFragment : BaseReferencePositionFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The as cast passes null to the view when the shared logic is of another kind, for
            // example a circle logic.
            return new CogoDivisionLineReferencePositionView(
                GlobalData.StakeoutDivisionLogic as StakeoutDivisionLineLogic);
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

                var view = Instance as CogoDivisionLineReferencePositionView;
                // Only a true DoWork result moves on; false leaves this page open so the input can
                // be corrected.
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
