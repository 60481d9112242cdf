/*
 * The result-list tab for cross-section width data, whose view comes from the data-edit logic.
 * Each resume rebuilds the list and re-initializes the controls, so returning to the tab shows the
 * current data. Errors are shown through MesBox.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class DataEditXSecWidthDataManagerResultFragment : BaseRoadPlanListFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.DataEditLogic.GetDataEditXSecWidthDataManagerResultView();
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();
                var view = Instance as DataEditXSecWidthDataManagerResultView;
                if (view != null)
                {
                    view.ReInitializeListView();
                    ReinitializeControls(view);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }
}
