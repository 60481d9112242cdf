/*
 * Circle–circle intersection screen built on the reference-position base. Its view is built from
 * the shared CogoIntersectionLogic, and OK hands the computed results to CogoLogic and opens the
 * result tabs.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class CogoIntersection2CFragment : BaseReferencePositionFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CogoIntersection2CView(GlobalData.CogoIntersectionLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // The OK button is made visible every time the fragment starts.
                this.VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                var instance = this.Instance as CogoIntersection2CView;
                // Results are handed on only when DoWork returns true; otherwise the screen stays
                // as it is.
                if (instance != null && instance.DoWork())
                {
                    GlobalData.CogoLogic.SetCoordCalc(instance.CoordCalcs, CogoLogic.CogoType.IntersectionCircleCircle);
                    // BackPageType is set to this fragment's type before the result fragment is
                    // started.
                    GlobalData.CogoLogic.BackPageType = typeof(CogoIntersection2CFragment);
                    this.StartFragment(typeof(CogoResultTabFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
