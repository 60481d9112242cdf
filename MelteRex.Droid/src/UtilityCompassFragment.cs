/*
 * Shows a compass. OnCreateView inflates the layout, sets the title and menu, finds the image,
 * label and OK button, then initialises CompassService and subscribes to CompassChanged. Each
 * change is moved to the UI thread, where the heading is brought into 0–360, shown rounded to
 * whole degrees and used to rotate the image about its centre. OnDestroy disposes the views, then
 * unsubscribes and uninitialises the service.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Communications;
using static Android.Content.ClipData;
using Matrix = Android.Graphics.Matrix;

#pragma warning disable 1591
namespace MelteRex.Droid
{
	public class UtilityCompassFragment : BaseDependOnOSFragment
	{
		private View m_View = null;
		private ImageView m_ImageCompass = null;
		private TextView m_TextNorthAngle = null;
		private Button m_ButtonOK = null;
		private CompassService m_Compass = new CompassService();

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{

			try
			{
				this.m_View = inflater.Inflate(Resource.Layout.activity_utility_compass, container, false);
				
				// If inflation gives no view, the base class view is used instead.
				if (this.m_View == null)
				{
					this.m_View = base.OnCreateView(inflater, container, savedInstanceState);
				}
				// タイトル変更
				(Activity as AppCompatActivity).SupportActionBar.Title = "コンパス";

				// メニュー取得
				this.OptionMenuDatas = this.GetOptionMenuDatas();

				// Asks the activity to rebuild its options menu so that the new OptionMenuDatas
				// take effect.
				this.Activity?.InvalidateOptionsMenu();

				// 各ラベル取得
				this.m_ImageCompass = this.m_View.FindViewById<ImageView>(Resource.Id.Utility_Compass_Field);
				// Starts the image at 0 degrees about the centre of its drawable bounds.
				Matrix matrix = new Matrix();
				matrix.PostRotate(0, m_ImageCompass.Drawable.Bounds.Width() / 2, m_ImageCompass.Drawable.Bounds.Height() / 2);
				m_ImageCompass.ImageMatrix = matrix;

				this.m_TextNorthAngle = this.m_View.FindViewById<TextView>(Resource.Id.Utility_Compass_NorthAngle);
				this.m_ButtonOK = this.m_View.FindViewById<Button>(Resource.Id.Base_ButtonOk);
				// イベントハンドル
				this.m_ButtonOK.Click += this.OnClickButtonOK;
				// The service is initialised before the handler is attached, and OnDestroy undoes
				// the two steps in reverse order.
				m_Compass.InitializeCompass();
				this.m_Compass.CompassChanged += this.compassChanged;
			
				return this.m_View;
			}
			catch (System.Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}

			// Reached only after an exception, so the fragment then has no view.
			return null;
		}


		public override void OnStart()
		{
			base.OnStart();
		}

		/// <summary>OK</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClickButtonOK(object sender, System.EventArgs e)
		{
			this.FinishFragment();
		}

		/// <summary>コンパス方向変更時のイベント</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void compassChanged(object sender, System.EventArgs e)
		{
			// CompassChanged may be raised off the UI thread, so view updates are posted with
			// RunOnUiThread; once the fragment is detached Activity is null and the update is
			// dropped.
			if(this.Activity != null)
				this.Activity.RunOnUiThread(
					() =>
					{
						try
						{
							// Negative headings are shifted up by 360, so -30 becomes 330.
							// Math.Round uses banker's rounding, so 44.5 shows as 44° and 359.6
							// shows as 360°.
							double orientation = m_Compass.Orientation < 0 ? m_Compass.Orientation + 360 : m_Compass.Orientation;
							// ラベル更新
							this.m_TextNorthAngle.Text = $"{Math.Round(orientation, 0).ToString()}°";
							Matrix matrix = new Matrix();
							// The image turns by the negative heading, so a heading of 330 rotates
							// it by -330 degrees about the drawable centre.
							matrix.PostRotate((float)(-(orientation)), m_ImageCompass.Drawable.Bounds.Width() / 2, m_ImageCompass.Drawable.Bounds.Height() / 2);
							m_ImageCompass.ImageMatrix = matrix;
						}
						catch (System.Exception)
						{ }
					});

		}

		public override void OnDestroy()
		{
			if (this.m_ImageCompass != null)
			{
				// The drawable is detached from the view before the view wrapper is disposed.
				this.m_ImageCompass.SetImageDrawable(null);
				this.m_ImageCompass.Dispose();
				this.m_ImageCompass = null;
				
			}

			if (this.m_TextNorthAngle != null)
			{
				this.m_TextNorthAngle.Dispose();
				this.m_TextNorthAngle = null;
			}

			if (this.m_ButtonOK != null)
			{
				this.m_ButtonOK.Dispose();
				this.m_ButtonOK = null;
			}
			if (this.m_Compass != null)
			{
				// Unsubscribing first stops any further handler calls before the service is
				// uninitialised.
				m_Compass.CompassChanged -= this.compassChanged;
				m_Compass.UninitializeCompass();
			}

			base.OnDestroy();
		}

	}
}
