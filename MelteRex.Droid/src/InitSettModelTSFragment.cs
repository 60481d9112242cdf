/*
 * Backs the model tab of the TS InitSett screen by building an InitSettModelView and forwarding
 * OnDoWork to its DoWork.
 */
using System;
using Android.App;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Android.Views;
using static Android.Graphics.Drawables.Drawable;
using static Java.Util.Jar.Attributes;

#pragma warning disable 1591
namespace MelteRex.Droid
{
	public class InitSettModelTSFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{

			// The second argument is true here, and its effect is decided inside
			// InitSettModelView.
			return new InitSettModelView(dataCenter, true);
		}

		public override void OnDoWork()
		{
			try
			{
				(this.Instance as InitSettModelView)?.DoWork();
			}
			catch (System.Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
