/*
 * A settings page fragment that creates an AppSettKnownInstallView and forwards OnDoWork to that
 * view's DoWork when Instance has that type. It serves as the first tab of AppSettStationFragment,
 * and any exception goes to MesBox.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;

namespace MelteRex.Droid
{
	public class AppSettStationKnownwnFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new AppSettKnownInstallView();
		}

        public override void OnDoWork()
        {
            try
            {
                if (Instance is AppSettKnownInstallView View)
                {
                    View.DoWork();
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }
    }
}
