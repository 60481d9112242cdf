/*
 * Backs the ranging tab of the TS InitSett screen, building an InitSettRangingView and forwarding
 * OnDoWork to it.
 */
using System;
using Android.OS;
using Android.App;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Android.Views;

#pragma warning disable 1591
namespace MelteRex.Droid
{
	public class InitSettRangingTSFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{

			// Passing true here is what separates this fragment from the GNSS variant, which
			// passes false.
			return new InitSettRangingView(true);
		}

		public override void OnDoWork()
		{
			try
			{
				(this.Instance as InitSettRangingView)?.DoWork();
			}
			catch (System.Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
