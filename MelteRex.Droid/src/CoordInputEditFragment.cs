/*
 * Edit screen for an existing survey coordinate, whose view is built around an entry in the global
 * selection. On start the OK button is shown. Pressing it closes the fragment only when the view's
 * DoWork reports success.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class CoordInputEditFragment : BaseCoordInputFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The edit view is bound to whatever Find(0) returns from the globally selected survey
            // coordinates.
            SurveyCoordinate surveyCoordinate = GlobalData.SelectData.SurveyCoordinates.Find(0);
            return new CoordInputEditView(dataCenter, surveyCoordinate);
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

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                CoordInputEditView view = Instance as CoordInputEditView;
                if (view != null)
                {
                    // If DoWork returns false the screen stays open with its current input.
                    if (view.DoWork())
                    {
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
