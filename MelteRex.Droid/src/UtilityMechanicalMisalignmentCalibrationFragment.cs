/*
 * Runs a multi-step mechanical misalignment calibration of a GNSS receiver with an IMU, guiding
 * the user through a bubble-level screen and then a rotation screen. OnResume configures the
 * receiver as a roving survey and subscribes to its position, tilt, bubble-state, IMU and failure
 * events, and OnPause stops the survey and detaches them. Tilt events move a bubble marker and,
 * with the IMU alignment status from position events, decide whether OK may start a calibration.
 * OK starts the receiver's calibration, whose state events advance a step counter and confirm each
 * step at once, except step 3, which is confirmed from IMU yaw once the user has turned the
 * device. A Reset menu entry runs a separate reset sequence behind a progress dialog, and both
 * sequences share the m_IsWaitForConfirm flag.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using static ObveDex.Mobile.App.GNSSRawData;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static ObveDex.Mobile.Common.SelectItemData;
using static ObveDex.Mobile.Communications.GNSSControl;
using Matrix = Android.Graphics.Matrix;


namespace MelteRex.Droid
{
	public class UtilityMechanicalMisalignmentCalibrationFragment : BaseDependOnOSFragment
	{
		private View m_View;

		/// <summary>
		/// Shared receiver controller taken from GlobalData in OnCreateView; while it is null,
		/// OnResume and OnPause leave the receiver alone.
		/// </summary>
		private GNSSControl GNSSControl { get; set; }

		private ImageView m_ImageBubble;
		private ImageView m_ImageBubbleXY;
		private ImageView m_ImageSight;
		private ImageView m_ImageLine;
		private TextView m_TextX;
		private TextView m_TextY;
		private TextView m_TextState;
		private TextView m_TextStep;
		private Switch m_SwitchCorrection;
		private TextView m_TextInfo;
		private TextView m_TextIMU;
		private TextView m_TextBubbleLimit;

		private Button m_ButtonOK;
		private Button m_ButtonChange;
		private Button m_ButtonCancel;

		private ProgressBar m_ProgressBar;

		/// <summary>
		/// Screen rectangle of the bubble marker, filled once by the layout listener in OnStart and
		/// then used by TiltValuesChanged as the marker's reference position.
		/// </summary>
		private Rect m_PointXY = new Rect();
		/// <summary>
		/// Last IMU alignment status seen by gnssControl_PositionChanged; TiltValuesChanged only
		/// enables OK while it is Fine.
		/// </summary>
		private IMUAlignmentStatus m_AlignmentStatus;
		/// <summary>
		/// Sight rotation in degrees shown at rest; ImageRotate applies it in OnStart and
		/// InitDisplay.
		/// </summary>
		private readonly double _baseRotate = 180;
		/// <summary>
		/// NaN means no reference yaw yet; the first IMU sample of a rotation step stores its yaw
		/// here, and InitDisplay and a finished rotation set it back to NaN.
		/// </summary>
		private double m_baseYaw = Double.NaN;
		/// <summary>
		/// Offset added to each yaw so the sight starts at 180 degrees: a first yaw of 30 makes it
		/// 150, and a later yaw of 120 then turns the sight to 270.
		/// </summary>
		private double _diffRotate;
		/// <summary>
		/// One-based calibration step, advanced by each Exit state until it equals the receiver's
		/// step count.
		/// </summary>
		private int m_MechanicalMisalignmentCalibrationNowStep = 1;
		/// <summary>
		/// True only during step 3, while IMU yaw drives the rotation guide.
		/// </summary>
		private bool m_IsRotate = false;

		/// <summary>
		/// 円形気泡管の円の半径を取得します。[mm]
		/// </summary>
		private double m_BubbleLimit;

		/// <summary>
		/// アンテナの総合高さを取得します。
		/// </summary>
		private double m_AntennaTotalHeight;

		/// <summary>
		/// 円形気泡管のX座標最小値
		/// </summary>
		private int MinTiltX;

		/// <summary>
		/// 円形気泡管のX座標最大値
		/// </summary>
		private int MaxTiltX;

		/// <summary>
		/// 円形気泡管のX座標中央値
		/// </summary>
		private int CenterTiltX;

		/// <summary>
		/// 円形気泡管のY座標最小値
		/// </summary>
		private int MinTiltY;

		/// <summary>
		/// 円形気泡管のY座標最大値
		/// </summary>
		private int MaxTiltY;

		/// <summary>
		/// 円形気泡管のY座標中央値
		/// </summary>
		private int CenterTiltY;

		/// <summary>
		/// 差分値
		/// </summary>
		private int m_YOffset;

		/// <summary>
		/// 計算フラグ
		/// </summary>
		private bool isCalc;

		/// <summary>
		/// Set when a calibration or reset step reaches Executing; it gates OK updates, the wait
		/// loops in OnButtonOK and DoCalibrationReset, and the cancel in OnPause.
		/// </summary>
		private bool m_IsWaitForConfirm = false;
		/// <summary>
		/// Marks that m_Width and m_Height already hold half the sight bitmap's size, the pivot
		/// ImageRotate turns around.
		/// </summary>
		private bool m_isSet = false;
		private int m_Width;
		private int m_Height;

		#region option menu
		/// <summary>
		/// Entries of the option menu, in the order the Option list adds them.
		/// </summary>
		public enum OptionMenuItem
		{
			Antenna,
			Reset
		}

		/// <summary>
		/// Builds a new list on each read, with Antenna then Reset; OnOptionsItemSelected maps the
		/// tapped entry back to OptionMenuItem.
		/// </summary>
		private List<SelectItemData> Option
		{
			get
			{
				List<SelectItemData> data = new List<SelectItemData>();

				AddMenuItem(AppResources.UtilitySetting_Antenna, OptionMenuItem.Antenna, ref data);
				AddMenuItem(AppResources.UtilityMechanicalMisalignmentCalibration_Reset, OptionMenuItem.Reset, ref data);

				return data;
			}
		}
		#endregion

		/// <summary>
		/// Binds the shared GNSS controller to this activity, inflates the layout and publishes the
		/// option menu; on an exception it shows it and returns null.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			try
			{
				if (GlobalData.GNSSControl != null)
				{
					GNSSControl = GlobalData.GNSSControl;
					GNSSControl.Activity = Activity;
				}

				m_View = inflater.Inflate(Resource.Layout.mechanicalmisalignmentcalibration, container, false);

				// Falls back to the base view if inflation gave nothing, so OnStart has a view to
				// search.
				if (m_View == null)
				{
					m_View = base.OnCreateView(inflater, container, savedInstanceState);
				}

				(Activity as AppCompatActivity).SupportActionBar.Title = AppResources.UtilityMechanicalMisalignmentCalibration_Title;

				List<SelectItemData> data = GetOptionMenuDatas(Option);
				OptionMenuDatas = data;
				// Asks the activity to rebuild its menu so the new OptionMenuDatas appear.
				Activity?.InvalidateOptionsMenu();

				return m_View;
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
			return null;
		}

		/// <summary>
		/// All widget lookups must come before InitDisplay, which writes to each of them.
		/// </summary>
		public override void OnStart()
		{
			try
			{
				base.OnStart();

				m_ImageBubble = m_View.FindViewById<ImageView>(Resource.Id.ImageViewBubble);
				m_ImageBubbleXY = m_View.FindViewById<ImageView>(Resource.Id.ImageViewBubbleXY);
				m_ImageSight = m_View.FindViewById<ImageView>(Resource.Id.ImageViewMechanicalMisalignmentCalibration);

				ImageRotate((float)_baseRotate);

				m_ImageSight.Visibility = ViewStates.Invisible;
				m_ImageLine = m_View.FindViewById<ImageView>(Resource.Id.ImageViewMechanicalMisalignmentArrow);
				m_ImageLine.Visibility = ViewStates.Invisible;

				m_TextX = m_View.FindViewById<TextView>(Resource.Id.TextViewX);
				m_TextY = m_View.FindViewById<TextView>(Resource.Id.TextViewY);
				m_TextState = m_View.FindViewById<TextView>(Resource.Id.TextViewState);
				m_TextState.Text = string.Empty;

				m_ButtonOK = m_View.FindViewById<Button>(Resource.Id.ButtonOK);
				m_ButtonOK.Enabled = false;
				// Removing each handler before adding it keeps a single subscription when OnStart
				// runs again after a stop.
				m_ButtonOK.Click -= OnButtonOK;
				m_ButtonOK.Click += OnButtonOK;
				m_ButtonChange = m_View.FindViewById<Button>(Resource.Id.ButtonChange);
				m_ButtonChange.Enabled = false;
				m_ButtonChange.Click -= OnButtonChange;
				m_ButtonChange.Click += OnButtonChange;
				m_ButtonCancel = m_View.FindViewById<Button>(Resource.Id.ButtonCancel);
				m_ButtonCancel.Enabled = false;
				m_ButtonCancel.Click -= OnButtonCancel;
				m_ButtonCancel.Click += OnButtonCancel;

				m_ProgressBar = m_View.FindViewById<ProgressBar>(Resource.Id.ProgressBar);
				// CalibrationState.Progress values are written straight into this bar, so it is
				// scaled 0 to 100.
				m_ProgressBar.Max = 100;

				m_TextInfo = m_View.FindViewById<TextView>(Resource.Id.TextViewInfo);
				m_TextStep = m_View.FindViewById<TextView>(Resource.Id.TextViewStep);

				m_TextIMU = m_View.FindViewById<TextView>(Resource.Id.TextViewIMU);

				m_TextBubbleLimit = m_View.FindViewById<TextView>(Resource.Id.TextViewBubbleLimit);

				InitDisplay();

				// 円形気泡管情報の座標を初期化する。
				m_ImageBubble.ViewTreeObserver.GlobalLayout += (sender, e) =>
				{
					// isCalc limits the bounds calculation to the first layout pass; later passes
					// leave the fields as they are.
					if (!isCalc)
					{
						Rect rect = new Rect();
						Activity.Window.DecorView.GetWindowVisibleDisplayFrame(rect);
					
						// The vertical offset is the top of the visible window frame plus a fixed
						// margin; TiltValuesChanged subtracts it from the marker's screen top.
						m_YOffset = rect.Top + 105;

						// X 座標の最小値／中央値／最大値を求める。
						MinTiltX = m_ImageBubble.Left;
						MaxTiltX = m_ImageBubble.Right;
						// This is half the image width, not its screen midpoint: Left 40 and Right
						// 440 give 200.
						CenterTiltX = (MaxTiltX - MinTiltX) / 2;

						// Y 座標の最小値／中央値／最大値を求める。
						MinTiltY = -150;
						MaxTiltY = m_ImageBubble.Bottom;
						// With the fixed minimum of -150, a Bottom of 450 gives (450 + 150) / 2 =
						// 300.
						CenterTiltY = (MaxTiltY - MinTiltY) / 2;

						// Captures the marker's on-screen rectangle once, as the reference point
						// for tilt positioning.
						m_ImageBubbleXY.GetGlobalVisibleRect(m_PointXY);

						isCalc = true;
					}
				};
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Posts to the UI thread before touching the state text, and does nothing once the
		/// fragment is detached.
		/// </summary>
		private void BubbleStateChanged(object sender, EventArgs e)
		{
			if (Activity == null)
			{
				return;
			}

			Activity.RunOnUiThread(() =>
			{
				try
				{
					m_TextState.Text = BubbleUtility.GetStrGNSSCailbState(GNSSControl.LastTiltStat);
				}
				catch (Exception ex)
				{
					MesBox.ShowUnexpected(ex);
				}
			});
		}


		/// <summary>
		/// Converts the latest tilt with AngleToSec, maps it to a screen point for the marker, then
		/// updates the X and Y text, slope readout and line colour, enables OK when allowed and
		/// animates the marker there; it only acts while connected.
		/// </summary>
		private void TiltValuesChanged(object sender, EventArgs e)
		{
			if (GNSSControl == null || Activity == null)
			{
				return;
			}

			if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connected)
			{
				GNSSControl.TiltData tiltdata = BubbleUtility.CalcTiltData(GNSSControl.LastTiltData);
				int x = BubbleUtility.AngleToSec(tiltdata.X);
				int y = BubbleUtility.AngleToSec(tiltdata.Y);
				Point tiltpoint = BubbleUtility.MoveXY(x, y, CenterTiltX, MaxTiltX, MinTiltX, MaxTiltY, MinTiltY, m_YOffset, m_PointXY);

				// A null point from MoveXY leaves the display unchanged.
				if (tiltpoint == null)
				{
					return;
				}

				// Each rejected pass moves the point 10 pixels per axis toward the marker's
				// captured position (m_PointXY left, and top minus m_YOffset) and asks
				// CheckMovePostion again; the loop only ends when the check accepts.
				while (true)
				{
					if (BubbleUtility.CheckMovePostion(tiltpoint, m_PointXY, m_YOffset, CenterTiltX))
					{
						m_TextX.Text = BubbleUtility.TiltStringGNSS(tiltdata.X);
						m_TextY.Text = BubbleUtility.TiltStringGNSS(tiltdata.Y);

						// The stored limit is divided by 1000, the same factor by which the slope
						// is multiplied for display, so both compare on one scale: a limit of 10
						// becomes 0.01.
						double bubbleLimit = m_BubbleLimit / 1000D;

						//	気泡のスロープ長さを計算
						Distance bslope = BubbleUtility.CalcBubbleSlope(tiltdata.X, tiltdata.Y, m_AntennaTotalHeight);
						string ret = "---";
						// Slopes of 0.999 or more show as "---"; below that, a slope of 0.012
						// shows as " 12".
						if (bslope < 0.999d)
						{
							ret = string.Format("{0,3:F0}", bslope * 1000);
						}
						m_TextBubbleLimit.Text = ret;

						// A slope past the limit draws the red line, otherwise the green one.
						int res = (bslope > bubbleLimit) ? Resource.Drawable.warning_red_line : Resource.Drawable.normal_green_line;
						m_ImageBubbleXY.SetImageDrawable(AppResources.GetImage(res));

						// While a step awaits confirmation OK is left alone; otherwise it needs
						// the slope within the limit and Fine alignment. Position events also
						// write OK from alignment alone, so the latest event of either kind
						// decides.
						if (!m_IsWaitForConfirm)
						{
							m_ButtonOK.Enabled = ((bslope <= bubbleLimit) && (m_AlignmentStatus == IMUAlignmentStatus.Fine) ? true : false);
						}

						m_ImageBubbleXY.Animate().X(tiltpoint.X).Y(tiltpoint.Y);
						Task.Delay(10);

						break;
					}
					else
					{
						Point p = new Point()
						{
							X = m_PointXY.Left,
							Y = (m_PointXY.Top - m_YOffset),
						};
						// Moves the point toward p: a point left of p gains 10, one at or right of
						// it loses 10, and the same holds vertically.
						if (p.X > tiltpoint.X)
						{
							tiltpoint.X += 10;
						}
						else
						{
							tiltpoint.X -= 10;
						}
						if (p.Y > tiltpoint.Y)
						{
							tiltpoint.Y += 10;
						}
						else
						{
							tiltpoint.Y -= 10;
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the stored correction source and measurement settings, then configures and starts
		/// the receiver as a rover; any failed command reports ConnFailed_NoReason to the
		/// application and returns before any event is subscribed.
		/// </summary>
		public override void OnResume()
		{
			try
			{
				base.OnResume();

				if (GNSSControl != null)
				{
					BaseApplication app = Activity.Application as BaseApplication;

					GNSSSurveySettings settings = null;

					CorrectionDataSourceRtkRoverPrmIO correctionDataSourceRtkPrmIO = new CorrectionDataSourceRtkRoverPrmIO();
					correctionDataSourceRtkPrmIO.Read();

					// Any source other than RoverRTK, including RoverVRS, uses the VRS rover
					// settings.
					switch (correctionDataSourceRtkPrmIO.CorrectionDataSourceType)
					{
						case GNSSSurveySettings.Type.RoverVRS:
						default:
							settings = GNSSSurveySettings.GetCurrentSettingsVRSRover();
							settings.CorrectionDataSourceType = GNSSSurveySettings.Type.RoverVRS;
							break;

						case GNSSSurveySettings.Type.RoverRTK:
							settings = GNSSSurveySettings.GetCurrentSettingsRTKRover(correctionDataSourceRtkPrmIO);
							settings.CorrectionDataSourceType = GNSSSurveySettings.Type.RoverRTK;
							break;
					}

					MeasureSettingGNSSPrmIO mio = new MeasureSettingGNSSPrmIO();
					mio.Read();
					// Kept for TiltValuesChanged, which compares the bubble slope against this
					// limit and computes the slope from the antenna height.
					m_BubbleLimit = mio.BubbleLimit;
					m_AntennaTotalHeight = mio.AntennaTotalHeight;

					// マスク角設定
					if (!GNSSControl.SetSatelliteMask(GetSatelliteMask()))
					{
						app.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.ConnFailed_NoReason));
						return;
					}

					// 受信アンテナ高さ設定
					if (!GNSSControl.SetAntennaHeight(mio.AntennaTotalHeight))
					{
						app.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.ConnFailed_NoReason));
						return;
					}

					// 移動点ローバ設定
					if (!GNSSControl.BeginStartSurveyRover(settings))
					{
						app.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.ConnFailed_NoReason));
						return;
					}

					// 移動点開始
					if (!GNSSControl.StartPositioningRoving())
					{
						app.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.ConnFailed_NoReason));
						return;
					}


					// Subscribed only after all four receiver commands succeeded; OnPause detaches
					// each of these.
					GNSSControl.PositionChanged += gnssControl_PositionChanged;
					GNSSControl.TiltValuesChanged += TiltValuesChanged;
					GNSSControl.BubbleStateChanged += BubbleStateChanged;
					BubbleUtility.DataSet(mio.BubbleSence);

					// IMU streaming is only switched on here when inertial navigation was Off,
					// after the mode is set to Recommended.
					if (GNSSControl.GetInertialNavigationMode() == InertialNavigationMode.Off)
					{
						GNSSControl.SetInertialNavigationMode(InertialNavigationMode.Recommended);

						Task.Delay(2000);

						GNSSControl.SetStreamingImuData(true);
					}
					// The IMU and failure handlers are attached whatever the navigation mode was.
					GNSSControl.ImuDataChanged += gnssControl_ImuDataChanged;
					GNSSControl.OnCalibrationFailed += OnCalibrationFailed;
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Stops the survey and positioning, detaches every receiver handler added in OnResume, and
		/// cancels a calibration that is waiting for confirmation.
		/// </summary>
		public override void OnPause()
		{
			try
			{
				base.OnPause();

				if (GNSSControl != null)
				{
					GNSSControl.EndSurvey();
					GNSSControl.BeginStopPositioning();

					GNSSControl.PositionChanged -= gnssControl_PositionChanged;
					GNSSControl.TiltValuesChanged -= TiltValuesChanged;
					GNSSControl.BubbleStateChanged -= BubbleStateChanged;
					GNSSControl.ImuDataChanged -= gnssControl_ImuDataChanged;
					GNSSControl.OnCalibrationFailed -= OnCalibrationFailed;
				}
				if (m_IsWaitForConfirm)
				{
					OnButtonCancel(null, new EventArgs());
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Disposes the widget wrappers it holds and nulls them before the base teardown.
		/// </summary>
		public override void OnDestroy()
		{
			if (m_ImageBubble != null)
			{
				m_ImageBubble.Dispose();
				m_ImageBubble = null;
			}
			if (m_ImageBubbleXY != null)
			{
				m_ImageBubbleXY.Dispose();
				m_ImageBubbleXY = null;
			}
			if (m_ImageSight != null)
			{
				m_ImageSight.Dispose();
				m_ImageSight = null;
			}
			if (m_ImageLine != null)
			{
				m_ImageLine.Dispose();
				m_ImageLine = null;
			}
			if (m_TextX != null)
			{
				m_TextX.Dispose();
				m_TextX = null;
			}
			if (m_TextY != null)
			{
				m_TextY.Dispose();
				m_TextY = null;
			}
			if (m_TextState != null)
			{
				m_TextState.Dispose();
				m_TextState = null;
			}
			if (m_TextStep != null)
			{
				m_TextStep.Dispose();
				m_TextStep = null;
			}
			if (m_SwitchCorrection != null)
			{
				m_SwitchCorrection.Dispose();
				m_SwitchCorrection = null;
			}
			if (m_ButtonOK != null)
			{
				m_ButtonOK.Dispose();
				m_ButtonOK = null;
			}
			if (m_ButtonCancel != null)
			{
				m_ButtonCancel.Dispose();
				m_ButtonCancel = null;
			}
			if (m_ProgressBar != null)
			{
				m_ProgressBar.Dispose();
				m_ProgressBar = null;
			}

			base.OnDestroy();
		}

		/// <summary>
		/// GetMenuItem fills item from the tapped entry; Antenna is only the starting value, and
		/// nothing runs if it reports no match.
		/// </summary>
		protected override void OnOptionsItemSelected(object sender, EventArgs e)
		{
			try
			{
				base.OnOptionsItemSelected(sender, e);

				OptionMenuItem item = OptionMenuItem.Antenna;

				if (GetMenuItem(sender, ref item))
				{
					switch (item)
					{
						case OptionMenuItem.Antenna:
							StartFragmentEx(typeof(HardwareControlAntennaGNSSFragment));
							break;
						case OptionMenuItem.Reset:
							DoReset();
							break;
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Starts a calibration when connected, then polls every 200 ms on a worker thread until
		/// CalibrationStateChanged reports Executing, and only then enables Cancel; when
		/// disconnected it resets the screen instead.
		/// </summary>
		private async void OnButtonOK(object sender, EventArgs e)
		{
			m_ButtonOK.Enabled = false;
			if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connected)
			{
				GNSSControl.StartMechanicalMisalignmentCalibration();
				// InitDisplay removes this subscription, and it runs on success, completion,
				// failure or a disconnected OK.
				GNSSControl.MechanicalMisalignmentCalibrationStateChanged += CalibrationStateChanged;
			}
			else
			{
				InitDisplay();
				return;
			}

			// Back-key handling is set to None for the calibration; InitDisplay sets it back to
			// Back.
			BackKeyMode = BackKeyType.None;
			while (!m_IsWaitForConfirm)
			{
				await Task.Run(() =>
				{
					Thread.Sleep(200);
				});
			}

			m_ButtonCancel.Enabled = true;
		}

		/// <summary>
		/// Sends the confirm for the current step, only while connected.
		/// </summary>
		private void DoConfirm()
		{
			if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connected)
			{
				GNSSControl.ConfirmMechanicalMisalignmentCalibration();
			}
		}

		/// <summary>
		/// Drives the step sequence: Executing shows the step text and confirms at once, except at
		/// step 3, which gnssControl_ImuDataChanged confirms after the rotation; Exit finishes or
		/// advances the step; Progress feeds the bar.
		/// </summary>
		private void CalibrationStateChanged(object sender, CalibrationEventArgs e)
		{
			if (e == null)
			{
				return;
			}

			switch (e.State)
			{
				case CalibrationState.Executing:
					m_TextInfo.Text = SetTextInfo();
					m_IsWaitForConfirm = true;

					// At step 3 SetTextInfo has just set m_IsRotate, so the confirm waits for the
					// user to turn the device.
					if (m_MechanicalMisalignmentCalibrationNowStep != 3)
					{
						DoConfirm();
					}
					break;

				case CalibrationState.Succeeded:
					InitDisplay();
					break;

				case CalibrationState.Exit:
					// With a step count of 6, for example, Exit at steps 1 to 5 moves to the next
					// step and clears the bar, while Exit at step 6 resets the screen and shows
					// the completion toast.
					if (m_MechanicalMisalignmentCalibrationNowStep == GNSSControl.MechanicalMisalignmentCalibrationStepCount)
					{
						InitDisplay();
						MesBox.ShowToast(AppResources.UtilityCalibration_Complete, Sound.CommonSound.Acceptation);
					}
					else
					{
						m_MechanicalMisalignmentCalibrationNowStep++;
						m_ProgressBar.Progress = 0;
					}
					break;

				case CalibrationState.Progress:
					m_ProgressBar.Progress = e.Progress;
					break;
			}
		}

		/// <summary>
		/// Returns the screen to its start: step 1, bubble shown and sight hidden at its rest
		/// angle, rotation and confirm flags cleared, all three buttons disabled, bar at 0,
		/// calibration events detached and back key restored.
		/// </summary>
		private void InitDisplay()
		{
			// ステップ1を画面表示文に設定する。
			m_MechanicalMisalignmentCalibrationNowStep = 1;
			m_TextStep.Text = String.Empty;
			m_TextInfo.Text = AppResources.UtilityMechanicalMisalignmentCalibration_Start;
			m_IsWaitForConfirm = false;

			m_ImageBubble.Visibility = ViewStates.Visible;
			m_ImageBubbleXY.Visibility = ViewStates.Visible;

			ImageRotate((float)_baseRotate);

			m_ImageSight.Visibility = ViewStates.Invisible;
			m_ImageLine.Visibility = ViewStates.Invisible;
			m_IsRotate = false;
			m_baseYaw = Double.NaN;

			// ボタンを押せないようにする。 
			m_ButtonOK.Enabled = false;
			m_ButtonChange.Enabled = false;
			m_ButtonCancel.Enabled = false;

			// プログレスバーを0にする。
			m_ProgressBar.Progress = 0;
			if (GNSSControl != null)
			{
				GNSSControl.MechanicalMisalignmentCalibrationStateChanged -= CalibrationStateChanged;
			}

			BackKeyMode = BackKeyType.Back;
		}

		/// <summary>
		/// [表示 / 非表示の変更] ボタンタップ時の処理です。
		/// </summary>
		private void OnButtonChange(object sender, EventArgs e)
		{
			try
			{
				m_ImageBubble.Visibility = m_ImageBubble.Visibility == ViewStates.Visible ? ViewStates.Invisible : ViewStates.Visible;
				m_ImageBubbleXY.Visibility = m_ImageBubbleXY.Visibility == ViewStates.Visible ? ViewStates.Invisible : ViewStates.Visible;

				m_ImageSight.Visibility = m_ImageSight.Visibility == ViewStates.Visible ? ViewStates.Invisible : ViewStates.Visible;
				m_ImageLine.Visibility = m_ImageLine.Visibility == ViewStates.Visible ? ViewStates.Invisible : ViewStates.Visible;
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex); 
			}
		}

		/// <summary>
		///  [キャンセル] ボタンタップ時の処理です。
		/// </summary>
		private void OnButtonCancel(object sender, EventArgs e)
		{
			try
			{
				if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connected)
				{
					GNSSControl.CancelMechanicalMisalignmentCalibration();
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Builds a fresh matrix each call, so val is an absolute angle rather than an increment:
		/// ImageRotate(270) after ImageRotate(180) shows 270, not 450. A 300 by 200 bitmap gives a
		/// pivot of (150, 100).
		/// </summary>
		private void ImageRotate(float val)
		{
			if (m_ImageSight != null)
			{
				Matrix matrix;

				if (m_isSet == false)
				{
					// The bitmap is decoded only once, to read its size, and released right away.
					using (Bitmap bmp = BitmapFactory.DecodeResource(Resources, Resource.Drawable.verticalcalibrationsight))
					{
						m_Width = bmp.Width / 2;
						m_Height = bmp.Height / 2;
					}

					m_isSet = true;
				}

				matrix = new Matrix();
				matrix.PostRotate(val, m_Width, m_Height);
				m_ImageSight.ImageMatrix = matrix;
			}
		}

		/// <summary>
		/// Sets the step label and returns the info text for the current step; step 3 also swaps in
		/// the sight view and starts the rotation guide, step 4 stops it, and any step above 6
		/// gives an empty text.
		/// </summary>
		private string SetTextInfo()
		{
			m_TextStep.Text = string.Format(AppResources.UtilityCalibration_Step, m_MechanicalMisalignmentCalibrationNowStep.ToString());
			switch (m_MechanicalMisalignmentCalibrationNowStep)
			{
				case 1:
					return AppResources.UtilityCalibration_Init;

				case 2:
					return AppResources.UtilityMechanicalMisalignmentCalibration_1;

				// The empty text is replaced by the rotation guide once the first IMU sample
				// arrives.
				case 3:
					m_ImageBubble.Visibility = ViewStates.Invisible;
					m_ImageBubbleXY.Visibility = ViewStates.Invisible;

					m_ImageSight.Visibility = ViewStates.Visible;
					m_ImageLine.Visibility = ViewStates.Visible;

					m_IsRotate = true;

					m_ButtonChange.Enabled = true;

					return String.Empty;

				case 4:
					m_IsRotate = false;

					return AppResources.UtilityMechanicalMisalignmentCalibration_1;

				case 5:
					return AppResources.UtilityMechanicalMisalignmentCalibration_2;

				case 6:
					return AppResources.UtilityCalibration_End;

				default:
					return String.Empty;
			}
		}

		#region GNSS update setting

		/// <summary>
		/// Builds the satellite mask from the stored measurement settings; L2C is always on, while
		/// L5 and the GLONASS, QZSS and Galileo choices follow the settings.
		/// </summary>
		internal GNSSSatelliteMask GetSatelliteMask()
		{
			GNSSSatelliteMask maskData = new GNSSSatelliteMask();

			MeasureSettingGNSSPrmIO setting = new MeasureSettingGNSSPrmIO();
			setting.Read();

			maskData.MinimumAngle = (Angle)setting.LimitVerticalMask;

			maskData.L2C = true;
			maskData.L5 = setting.SatelliteGPSL5;

			maskData.Glonass = setting.SatelliteGLONASS;
			maskData.Qzss = setting.SatelliteQZSS;
			maskData.Galileo = setting.SatelliteGALILEO;

			return maskData;
		}

		/// <summary>
		/// Ignored while a step awaits confirmation; otherwise records the IMU alignment status,
		/// shows its text and enables OK only at Fine.
		/// </summary>
		private void gnssControl_PositionChanged(object sender, EventArgs e)
		{
			if (m_IsWaitForConfirm)
			{
				return;
			}

			if (GNSSControl.GNSSRawData != null)
			{
				m_AlignmentStatus = GNSSControl.GNSSRawData.AlignmentStatus;
				string imustatus = string.Empty;
				switch (m_AlignmentStatus)
				{
					case IMUAlignmentStatus.Disabled:
						m_ButtonOK.Enabled = false;
						imustatus = "---";
						break;

					case IMUAlignmentStatus.Unaligned:
						m_ButtonOK.Enabled = false;
						imustatus = AppResources.UtilityIMUCalibration_Unaligned;
						break;

					case IMUAlignmentStatus.Coarse:
						m_ButtonOK.Enabled = false;
						imustatus = AppResources.UtilityIMUTiltSensorCalibration_Coarse;
						break;

					case IMUAlignmentStatus.Fine:
						m_ButtonOK.Enabled = true;
						imustatus = AppResources.UtilityIMUTiltSensorCalibration_Fine;
						break;
				}

				m_TextIMU.Text = imustatus;
			}
		}

		/// <summary>
		/// Active only during step 3. It compares each yaw magnitude in whole degrees with the
		/// first one: a difference below 180 shows 180 minus it as a clockwise turn, otherwise the
		/// difference minus 180 as counterclockwise. Base 30 and yaw 120 give 90 clockwise; base 10
		/// and yaw 200 give 10 counterclockwise.
		/// </summary>
		private void gnssControl_ImuDataChanged(object sender, ImuDataChangedEventArgs e)
		{
			if (!m_IsRotate)
			{
				return;
			}

			double yaw = Angle.RadianToDegree(e.ImuData.Yaw);
			yaw = Math.Abs(yaw);

			if (Double.IsNaN(m_baseYaw))
			{
				m_baseYaw = yaw;
				_diffRotate = 180 - yaw;
			}

			int diff = Math.Abs((int)yaw - (int)m_baseYaw);
			int rotate;
			string rot = string.Empty;
			if (diff < 180)
			{
				rotate = 180 - diff;
				rot = AppResources.UtilityMechanicalMisalignmentCalibration_Clockwise;
			}
			else
			{
				rotate = diff - 180;
				rot = AppResources.UtilityMechanicalMisalignmentCalibration_Counterclockwise;
			}
			rotate = (rotate > 360) ? rotate -= 360 : rotate;

			m_TextInfo.Text = string.Format(AppResources.UtilityMechanicalMisalignmentCalibration_Guide, rotate.ToString(), rot);

			// Within 3 degrees the guide stops, the reference is cleared for a later step 3, and
			// the step is confirmed; otherwise the sight turns to yaw plus the offset.
			if (rotate <= 3)
			{
				m_IsRotate = false;
				m_baseYaw = Double.NaN;
				DoConfirm();
			}
			else
			{
				yaw += _diffRotate;
				Activity.RunOnUiThread(() =>
				{
					ImageRotate((float)yaw);
				});
			}
		}
		
		/// <summary>
		/// 校正リセを確認後の処理です。
		/// </summary>
		private void DoReset()
		{
			// プログレスを生成していない場合、生成する
			if (Progress == null)
			{
				// The dialog is created once and reused, with cancelEvent as its cancel callback.
				Progress = new CustomProgressDialog(Activity, string.Empty, cancelEvent);
			}

			// A reset whose dialog is already showing is not started again; Show receives
			// DoCalibrationReset as the work to run.
			if (!Progress.IsShowing)
			{
				//表示する文字を指定
				Progress.Message = AppResources.CommonMessage_ProgressDoing;
				//プログレスバーを表示
				Progress.Show(new ThreadStart(DoCalibrationReset));
			}
		}

		/// <summary>
		/// 校正リセットの所定の処理を行います。
		/// </summary>
		private async void DoCalibrationReset()
		{
			// A calibration step still waiting for confirmation is cancelled first, since the
			// reset reuses the same flag.
			if (m_IsWaitForConfirm)
			{
				OnButtonCancel(null, new EventArgs());
			}

			m_IsWaitForConfirm = false;
			if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connected)
			{
 				// The reset handler stays attached until CalibrationResetStateChanged sees
 				// Succeeded or Exit.
 				GNSSControl.StartMechanicalMisalignmentCalibrationReset();
				GNSSControl.MechanicalMisalignmentCalibrationResetStateChanged += CalibrationResetStateChanged;
			}
			else
			{
				// When disconnected no reset starts, so the dialog is closed here.
				if (Progress.IsShowing)
				{
					Progress.Dismiss();
				}
				return;
			}
 
			// Confirm is only sent after CalibrationResetStateChanged sets m_IsWaitForConfirm on
			// Executing; the flag is cleared just above so a value left over from a calibration
			// does not let the confirm go out early. The wait ends, with no confirm, once the
			// progress dialog is closed (cancelled, or the reset ended before Executing), so a
			// later calibration that sets the flag cannot confirm a reset that is over.
			while (!m_IsWaitForConfirm && Progress?.IsShowing == true)
			{
				await Task.Run(() =>
				{
					Thread.Sleep(200);
				});
			}

			// Confirms only when the wait ended through Executing with the dialog still up and the
			// link still connected.
			if (Progress?.IsShowing == true && GNSSControl.ConnectionState == TSControl.TConnectionState.Connected)
			{
				GNSSControl.ConfirmMechanicalMisalignmentCalibrationReset();
			}
		}

		/// <summary>
		/// 校正状態変化通知
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CalibrationResetStateChanged(object sender, CalibrationEventArgs e)
		{
			if (e == null)
			{
				return;
			}

			switch(e.State)
			{
				// Executing only sets the flag; the confirm itself comes from the wait loop in
				// DoCalibrationReset.
				case CalibrationState.Executing:
					m_IsWaitForConfirm = true;
					break;

				case CalibrationState.Succeeded:
					// Both Succeeded and Exit end the wait that Executing began, close the progress
					// dialog and stop listening, so a second reset can subscribe afresh.
					m_IsWaitForConfirm = false;
					if (Progress.IsShowing)
					{
						Progress.Dismiss();
					}
					GNSSControl.MechanicalMisalignmentCalibrationResetStateChanged -= CalibrationResetStateChanged;
					break;

				case CalibrationState.Exit:
					m_IsWaitForConfirm = false;
					if (Progress.IsShowing)
					{
						Progress.Dismiss();
					}
					GNSSControl.MechanicalMisalignmentCalibrationResetStateChanged -= CalibrationResetStateChanged;
					// Only Exit shows the reset toast; Succeeded closes without one.
					MesBox.ShowToast(AppResources.UtilityMechanicalMisalignmentCalibrationMessage_Reset, Sound.CommonSound.Acceptation);
					break;

				// Reset progress is not shown; the dialog keeps only its fixed message.
				case CalibrationState.Progress:
				default:
					break;
			}
		}

		/// <summary>
		/// Cancel callback of the reset progress dialog; it asks the receiver to cancel the reset,
		/// only while connected.
		/// </summary>
		private void cancelEvent(object sender, DialogClickEventArgs e)
		{
			try
			{
				if (GNSSControl.ConnectionState == TSControl.TConnectionState.Connected)
				{
					GNSSControl.CancelMechanicalMisalignmentCalibrationReset();
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 校正失敗で呼ばれる
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCalibrationFailed(object sender, EventArgs e)
		{
			// The toast comes first, then InitDisplay is posted to the UI thread, since it writes
			// to widgets.
			MesBox.ShowToast(AppResources.UtilityCalibration_Failed);

			// ■ 初期表示にもどす
			Activity.RunOnUiThread(() => 
			{
				InitDisplay();
			});
		}

		#endregion
	}
}
