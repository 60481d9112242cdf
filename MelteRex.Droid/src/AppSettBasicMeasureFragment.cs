/*
 * A settings page fragment. It creates an AppSettBasicMeasureView as its instance, and when
 * OnDoWork is called it forwards the work to that view's DoWork. Any exception is shown through
 * MesBox instead of propagating.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;

namespace MelteRex.Droid
{
	public class AppSettBasicMeasureFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new AppSettBasicMeasureView();
		}

        public override void OnDoWork()
        {
            try
            {
                if (Instance is AppSettBasicMeasureView View)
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
