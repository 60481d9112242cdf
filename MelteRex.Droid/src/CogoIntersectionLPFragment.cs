/*
 * Gathers line-point intersection input in a view over GlobalData.CogoIntersectionLogic and lets
 * the shared result screen show the outcome. Besides supplying the view, it shows the OK button on
 * each start and handles OK: when DoWork succeeds, the single CoordCalc is stored in
 * GlobalData.CogoLogic as IntersectionLinePerpendicurars and CogoResultTabFragment opens.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// Line-point intersection input, opened by the submenu entry named Intersection.
    /// </summary>
    public class CogoIntersectionLPFragment : BaseReferencePositionFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CogoIntersectionLPView(GlobalData.CogoIntersectionLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // This is set after base.OnStart on every start, so the button is shown each time
                // the screen becomes visible again.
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

                var instance = this.Instance as CogoIntersectionLPView;
                // A failed calculation leaves GlobalData.CogoLogic unchanged.
                if (instance != null && instance.DoWork())
                {
                    // The back page is this fragment type, so leaving the result screen returns to
                    // this input screen.
                    GlobalData.CogoLogic.SetCoordCalc(instance.CoordCalc, CogoLogic.CogoType.IntersectionLinePerpendicurars);
                    GlobalData.CogoLogic.BackPageType = typeof(CogoIntersectionLPFragment);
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
