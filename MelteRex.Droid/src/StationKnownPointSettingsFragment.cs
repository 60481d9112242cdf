/*
 * Provides the known-point settings screen opened from the known-point setup menu. Its view takes
 * no shared data, and OnDoWork calls the view's DoWork and shows any exception.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationKnownPointSettingsFragment : BaseInitSettFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new AppSettKnownInstallView();
        }

        public override void OnDoWork()
        {
            try 
            {
                AppSettKnownInstallView instance = Instance as AppSettKnownInstallView;
                if (instance != null)
                {
                    instance.DoWork();
                }
            }
            catch(Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
