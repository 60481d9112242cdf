/*
 * Four-point intersection screen built on the reference-position base. Its view is built from the
 * shared CogoIntersectionLogic, and OK passes the single computed CoordCalc to CogoLogic and opens
 * the result tabs.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class CogoIntersection4PFragment : BaseReferencePositionFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CogoIntersection4PView(GlobalData.CogoIntersectionLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // The OK button is made visible on every start.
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

                var instance = this.Instance as CogoIntersection4PView;
                // Nothing is handed on when the cast fails or DoWork returns false.
                if (instance != null && instance.DoWork())
                {
                    GlobalData.CogoLogic.SetCoordCalc(instance.CoordCalc, CogoLogic.CogoType.Intersection4Point);
                    // BackPageType is set to this fragment's type before the result tabs open.
                    GlobalData.CogoLogic.BackPageType = typeof(CogoIntersection4PFragment);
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
