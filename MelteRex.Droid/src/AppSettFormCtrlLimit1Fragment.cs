/*
 * A settings page fragment that creates an AppSettFormCtrlLimit1View. It forwards OnDoWork to that
 * view's DoWork when Instance has that type, and shows any exception through MesBox.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;

namespace MelteRex.Droid
{
	public class AppSettFormCtrlLimit1Fragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new AppSettFormCtrlLimit1View();
		}
        public override void OnDoWork()
        {
            try
            {
                if (Instance is AppSettFormCtrlLimit1View View)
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
