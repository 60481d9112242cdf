/*
 * Backs the correction tab of the TS InitSett screen, building its view and forwarding OnDoWork to
 * InitSettCorrectionTSView.DoWork.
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
	public class InitSettCorrectionTSFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{

			// Unlike the angle view, this view receives the shared dataCenter and the global
			// GlobalData.TSControl.
			return new InitSettCorrectionTSView(dataCenter, GlobalData.TSControl);
		}

		public override void OnDoWork()
		{
			try
			{
				(Instance as InitSettCorrectionTSView)?.DoWork();
			}
			catch (System.Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
