/*
 * Backs the record tab of the TS InitSett screen by building an InitSettRecordView and forwarding
 * OnDoWork to its DoWork.
 */
using System;
using Android.App;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Android.Views;
using static Java.Util.Jar.Attributes;
using static Android.Graphics.Drawables.Drawable;
using static Android.Net.Http.SslCertificate;

#pragma warning disable 1591
namespace MelteRex.Droid
{
	public class InitSettRecordTSFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{

			// The view receives true, the same value the TS model and ranging fragments pass to
			// their views.
			return new InitSettRecordView(true);
		}

		public override void OnDoWork()
		{
			try
			{
				(this.Instance as InitSettRecordView)?.DoWork();
			}
			catch (System.Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
