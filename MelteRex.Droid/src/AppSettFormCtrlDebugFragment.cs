/*
 * A debug settings page fragment. It creates an AppSettFormCtrlDebugView as its instance and
 * forwards OnDoWork to that view's DoWork only when Instance has that type. Any exception is shown
 * through MesBox.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;

namespace MelteRex.Droid
{
	public class AppSettFormCtrlDebugFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new AppSettFormCtrlDebugView();
		}

        public override void OnDoWork()
        {
            try
            {
                if (Instance is AppSettFormCtrlDebugView View)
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
