/*
 * A detail fragment for cross-section width editing that gets its view from the shared data-edit
 * logic. On start it runs the base start and shows its buttons, and any exception is shown through
 * MesBox.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class DataEditXSecWidthDataEditDetailFragment : BaseDetailFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.DataEditLogic.GetDataEditXSecWidthDataEditDetailView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                OnVisibleButton();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }
}
