/*
 * Backs the angle tab of the TS InitSett screen: OnCreateInstance builds an InitSettAngleTSView,
 * and OnDoWork forwards the work request to that view and passes any exception to
 * MesBox.ShowUnexpected.
 */
using System;
using Android.OS;
using Android.App;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Android.Views;
using static Android.Media.Midi.MidiDeviceService;
using static Android.Content.ClipData;
using static Android.Resource;
using Java.Security;
using static Android.Icu.Text.ListFormatter;
using static Android.Opengl.GLSurfaceView;
using Android.Content;
using Android.Views.Accessibility;
using static Java.Util.Jar.Attributes;
using Java.Security.Cert;

#pragma warning disable 1591
namespace MelteRex.Droid
{
	public class InitSettAngleTSFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{

			return new InitSettAngleTSView();
		}

		public override void OnDoWork()
		{
			// Instance is cast with as, so when it is null or not an InitSettAngleTSView the
			// null-conditional call skips DoWork without error.
			try
			{
				(this.Instance as InitSettAngleTSView)?.DoWork();
			}
			catch (System.Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
