/*
 * Builds an InitSettRangingView with its flag set to false and forwards OnDoWork to that view's
 * DoWork, reporting any exception through MesBox.ShowUnexpected; InitSettRangingTSFragment builds
 * the same view type but passes true.
 */
using System;
using Android.OS;
using Android.App;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Android.Views;
using Orientation = Android.Content.Res.Orientation;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.App;
using Android.Database;
using Android.Provider;
using static Android.Graphics.ImageDecoder;
using System.Drawing.Drawing2D;
using Java.IO;
using Android.Util;
using Uri = Android.Net.Uri;
using Android.Support.V4.App;
using Java.Lang;
using Exception = System.Exception;
using AndroidAppIntent = Android.Content.Intent;

#pragma warning disable 1591
namespace MelteRex.Droid
{
	public class InitSettRangingGNSSFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{

			// Passing false is the only difference from InitSettRangingTSFragment, which passes
			// true to the same constructor.
			return new InitSettRangingView(false);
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
