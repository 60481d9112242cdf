/*
 * Gathers circle-line intersection input in a view over GlobalData.CogoIntersectionLogic and turns
 * a successful calculation into a result screen. The base class creates the view once through
 * OnCreateInstance and drives the list and menus. When DoWork returns true, the CoordCalcs list is
 * stored in GlobalData.CogoLogic with this fragment's type as the back page, then
 * CogoResultTabFragment opens.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// Circle-line intersection input, built on the shared intersection logic.
    /// </summary>
    public class CogoIntersectionCLFragment : BaseReferencePositionFragment
    {
        /// <summary>
        /// The dataCenter argument is unused; the view works on the logic that the submenu put into
        /// GlobalData.
        /// </summary>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CogoIntersectionCLView(GlobalData.CogoIntersectionLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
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

                var instance = this.Instance as CogoIntersectionCLView;
                // When DoWork returns false, nothing is stored and the screen stays open.
                if (instance != null && instance.DoWork())
                {
                    // Results are stored with the IntersectionCL type before navigating, so the
                    // result screen knows which calculation produced them.
                    GlobalData.CogoLogic.SetCoordCalc(instance.CoordCalcs, CogoLogic.CogoType.IntersectionLineCircle);
                    GlobalData.CogoLogic.BackPageType = typeof(CogoIntersectionCLFragment);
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
