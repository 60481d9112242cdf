/*
 * Lets the user enter a survey coordinate by road. It creates a CoordInputRoadView and shows the
 * OK button on start. On OK, the view checks the input before the coordinate is stored in global
 * data and the fragment closes.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class CoordInputRoadFragment : BaseCoordInputFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordInputRoadView(dataCenter);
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
        /// The fragment closes only when DoWork succeeds, so rejected input stays on screen for
        /// correction.
        /// </summary>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // If the instance is not a CoordInputRoadView, the cast gives null and the click
                // does nothing.
                CoordInputRoadView view = Instance as CoordInputRoadView;
                if (view != null)
                {
                    if (view.DoWork())
                    {
                        // The coordinate is stored before FinishFragment, so it is already in
                        // global data when the fragment closes.
                        SetSurveyCoordinateToGlobalData(view.InputCoord);
                        FinishFragment();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
