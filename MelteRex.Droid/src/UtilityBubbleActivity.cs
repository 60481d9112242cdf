/*
 * Shows an electronic bubble level driven by the TiltChanged events of the shared controller.
 * OnCreateView inflates a portrait-locked layout. OnStart binds the widgets, loads the stored
 * tilt-correction setting into the switch, and on the first layout records the on-screen origins
 * of the bubble and the two axis markers. Each tilt event converts X and Y tilt to rounded seconds
 * and maps them to pixel positions. These positions are clamped to fixed bounds, and for the
 * bubble also to a circle of radius CenterTiltX around the recorded centre, before the images are
 * animated. The OK button checks tilt against dfTiltMax, saves the correction choice, and closes
 * the fragment or module; OnDestroy unsubscribes, disposes the widgets and releases the
 * orientation lock.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using Environment = System.Environment;

namespace MelteRex.Droid
{
    [Activity()]
    public class UtilityBubbleActivity : BaseActivity
    {
        public override string ApplicationTitle
        {
            get { return "気泡管"; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                //ファイルパスコントロールモジュールが無いので、ここで直接StartFragment
                StartFragment(bundle, typeof(UtilityBubbleFragment));
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }

    public class UtilityBubbleFragment : BaseDependOnOSFragment
    {
        #region メンバ変数

        /// <summary>
        /// This is the inflated root. OnStart looks up every child widget through it, so it must be
        /// set by OnCreateView before OnStart runs.
        /// </summary>
        private View m_View;
        private ImageView m_ImageBubble = null;           //背景
        private ImageView m_ImageBubbleXY = null;         //水泡
        private ImageView m_ImageBubbleX = null;          //X軸上のマーカー
        private ImageView m_ImageBubbleY = null;          //Y軸上のマーカー
        private TextView m_TextX = null;                  //X軸傾き角
        private TextView m_TextY = null;                  //Y軸傾き軸
        private Switch m_SwitchCorrection = null;          //補正ON/OFF

        private Button m_ButtonOK = null;                 //OKボタン(Fragment終了)

        /// <summary>
        /// Filled from the bubble's global visible rectangle on the first layout. Only Left and Top
        /// are used, as the bubble origin in MoveXY and CheckMovePostion.
        /// </summary>
        private Rect m_PointXY = new Rect();              //中心座標
        /// <summary>
        /// Top-left corner of the X marker in global coordinates. MoveX adds its X value to the
        /// scaled tilt.
        /// </summary>
        private Point m_PointX = new Point();             //X軸上のマーカー
        /// <summary>
        /// Top-left corner of the Y marker. MoveY adds its Y value, minus m_YOffset.
        /// </summary>
        private Point m_PointY = new Point();             //Y軸上のマーカー

        /// <summary>
        /// Suffix appended to both tilt texts: empty when the correction switch is on, "(OFF)" when
        /// it is off. It is reset in OnStart, in OnCheckedChange and on every tilt event.
        /// </summary>
        private string m_Option = string.Empty;

        /// <summary>
        /// Created and read in OnStart, then written back by CheckTilt. CheckTilt therefore depends
        /// on OnStart having run.
        /// </summary>
        private CorrectionPrmIO m_prm;

        /// <summary>
        /// GlobalLayout fires on every layout pass. This flag makes only the first pass capture
        /// coordinates and the offset.
        /// </summary>
        private bool isCalc = false;                      //座標算出済みフラグ

        //TSController
        private TSControl TSControl { get; set; }

        /// <summary>
        /// Text shown instead of a value whenever the absolute tilt reaches dfTiltMax.
        /// </summary>
        protected string TiltCorrOver
        {
            get { return m_TiltCorrOver; }
            set { m_TiltCorrOver = value; }
        }
        private string m_TiltCorrOver = "Over";

        #endregion

        #region 定数

        /// <summary>
        /// Tilt in seconds that maps to the full bubble radius. Scale = 215 / 1140 ≈ 0.1886 px per
        /// second, so 1140 s moves the bubble about 215 px.
        /// </summary>
        const int dfScaleMaxXY = 1140;  //実際のX/Y値[秒]
        /// <summary>
        /// Used in two places: TiltString shows TiltCorrOver at 360 s or more, and CheckTiltRange
        /// rejects more than 360 s. At exactly 360 s the text reads over, yet the OK check still
        /// passes.
        /// </summary>
        const int dfTiltMax = 360;      //360秒未満?
        /// <summary>
        /// Full scale for the axis markers; their tilt is clamped to ±180 s. It is also the limit
        /// in MoveXY beyond which the bubble gets an extra 25 px shift.
        /// </summary>
        const int dfScaleMax = 180;     //180秒以下はますの半分に表示

        /// <summary>
        /// Pixel bounds for horizontal positions. CenterTiltX (215) also serves as the radius limit
        /// in CheckMovePostion.
        /// </summary>
        const int MinTiltX = 50;
        const int MaxTiltX = 480;
        const int CenterTiltX = 215;

        /// <summary>
        /// Pixel bounds for vertical positions of the Y marker and the bubble.
        /// </summary>
        const int MinTiltY = 10;
        const int MaxTiltY = 450;
        const int CenterTiltY = 220;

        /// <summary>
        /// Set on the first layout to the top of the visible window frame plus 115. It is
        /// subtracted from every Y value taken from global rectangles.
        /// </summary>
        int m_YOffset;					// Y補正値(スタートバー対策)

        /// <summary>
        /// AngleToSec returns this when an angle has no value. Because 1000 exceeds dfTiltMax,
        /// missing data displays as over and fails the OK check when correction is on.
        /// </summary>
        const int dfNoneData = 1000;    // NONEデータ
        #endregion

        #region プロパティ
        private UtilityBubbleView Instance { get; set; }
        #endregion

        #region override method
        /// <summary>
        /// 画面レイアウトを作成します
        /// </summary>
        /// <returns>The created view.</returns>
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // Locking portrait keeps the fixed pixel bounds meaningful. OnDestroy sets the
                // orientation back to Unspecified.
                base.Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

                this.BackKeyMode = BaseDependOnOSFragment.BackKeyType.None;

                //ViewをInflaterして、メンバーに格納する
                //Viewを表示後はスワイプできないため、ToolBarを表示する方法を取る
                m_View = inflater.Inflate(Resource.Layout.UtilitBubbleLayout, container, false);
                if (m_View == null)
                {
                    // Fallback used when inflation yields null; OnStart still looks up the
                    // bubble-layout ids in whatever view is stored.
                    m_View = base.OnCreateView(inflater, container, savedInstanceState);
                }

                //ToolBarのタイトルを設定する
                ((AppCompatActivity)base.Activity).SupportActionBar.Title = "気泡管";

                //OptionMenuDatasを初期化する（O項目[終了]は残す。）
                List<SelectItemData> list = GetOptionMenuDatas(null);//ミドルクラスで作成したListを取得
                // Only the last entry is removed, and only when there are at least two. A
                // single-entry list is kept as it is.
                if (list.Count > 1)
                {
                    list.RemoveAt(list.Count - 1);
                }

                OptionMenuDatas = list;//各アクティビティごとに継承先で作成する。

                if (base.Activity != null)
                {
                    // Invalidating the options menu makes Android rebuild it, so the trimmed
                    // OptionMenuDatas takes effect.
                    base.Activity.InvalidateOptionsMenu();
                }
                return m_View;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
            // Reached only after an exception has been reported.
            return null;
        }

        public override void OnStart()
        {
            base.OnStart();

            //ハードウェアコントローラの取得
            if (GlobalData.TSControl != null && Activity != null)
            {
                TSControl = GlobalData.TSControl;
                TSControl.Activity = Activity;
            }
            else
            {
                FinishFragment();
            }

            //メンバーの取得
            m_ImageBubble = m_View.FindViewById<ImageView>(Resource.Id.imageBubble);
            m_ImageBubbleXY = m_View.FindViewById<ImageView>(Resource.Id.ImageBubbleXY);
            m_ImageBubbleX = m_View.FindViewById<ImageView>(Resource.Id.ImageBubbleX);
            m_ImageBubbleY = m_View.FindViewById<ImageView>(Resource.Id.ImageBubbleY);
            m_TextX = m_View.FindViewById<TextView>(Resource.Id.textBubbleX);
            m_TextY = m_View.FindViewById<TextView>(Resource.Id.textBubbleY);
            m_SwitchCorrection = m_View.FindViewById<Switch>(Resource.Id.switchTilt);
            // Removing the handler before adding it keeps a single subscription when OnStart runs
            // again after the fragment is stopped and restarted.
            m_SwitchCorrection.CheckedChange -= OnCheckedChange;
            m_SwitchCorrection.CheckedChange += OnCheckedChange;

            //補正大正の取得
            m_prm = new CorrectionPrmIO();
            m_prm.Read();
            // A stored Auto setting shows the tilt texts in bold with the switch on. Any other
            // stored value shows normal text with the switch off.
            if (m_prm.CorrectionTilt == CorrectionPrmIO.TypeTiltCorrection.Auto)
            {
                m_TextX.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                m_TextY.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                m_SwitchCorrection.Checked = true;
            }
            else
            {
                m_TextX.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                m_TextY.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                m_SwitchCorrection.Checked = false;
            }
            m_Option = m_SwitchCorrection.Checked ? String.Empty : "(OFF)";

            //OKボタンの取得
            m_ButtonOK = m_View.FindViewById<Button>(Resource.Id.buttonOk);
            m_ButtonOK.Click -= OnButtonOK;
            m_ButtonOK.Click += OnButtonOK;

            //レイアウト確定後に、Global座標を計算する
            m_ImageBubble.ViewTreeObserver.GlobalLayout +=  (sender, e) =>
            {
                if (!isCalc)
                {
                    //オフセット値をもとめる
                    Rect rect = new Rect();
                    Activity.Window.DecorView.GetWindowVisibleDisplayFrame(rect);
                    // Measured once, before the marker rectangles are read. MoveY, MoveXY and
                    // CheckMovePostion all subtract this value.
                    m_YOffset = rect.Top + 115;

                    //座標を算出する
                    m_ImageBubbleXY.GetGlobalVisibleRect(m_PointXY);
                    // The same Rect is reused: after the offset is computed, it is overwritten
                    // with the X marker's rectangle and then the Y marker's. Only their top-left
                    // corners are kept.
                    m_ImageBubbleX.GetGlobalVisibleRect(rect);
                    m_PointX = CalcPoint(rect);
                    m_ImageBubbleY.GetGlobalVisibleRect(rect);
                    m_PointY = CalcPoint(rect);

                    isCalc = true;
                }

            };

            if (TSControl != null)
            {
                // Same remove-then-add pattern, so the controller calls sensorData_TiltChanged
                // once per event.
                TSControl.TiltChanged -= sensorData_TiltChanged;
                TSControl.TiltChanged += sensorData_TiltChanged;

                //現場復元からの場合チェック
                if (GlobalData.IsJobRetrun)
                {
                    JobReturnPrmIO prm = new JobReturnPrmIO();
                    prm.Read();
                    if (prm.HAOffset != ObveDex.Mobile.Common.Angle.DataEmpty) 
                    {
                        TSControl.SetHAngleOffset(prm.HAOffset);
                    }
                    GlobalData.IsJobRetrun = false;

                    if (GlobalData.DataCenter.CurrentStation != null)
                    {
                        m_IsReturn = GlobalData.DataCenter.CurrentStation.SetupDone;
                    }
                }
            }
        }

        /// <summary>
        /// ユーザがマーカスイッチを操作したときの処理を行います
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // A null argument is ignored and changes neither the fonts nor the suffix.
            if (e == null)
            {
                return;
            }

            if (e.IsChecked)
            {
                if (Activity != null)
                {
                    // Font changes are posted to the UI thread, while m_Option is updated directly
                    // at the end.
                    Activity.RunOnUiThread(() =>
                    {
                        m_TextX.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                        m_TextY.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                    });
                }
            }
            else
            {
                if (Activity != null) 
                {
                    Activity.RunOnUiThread(() =>
                    {
                        m_TextX.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                        m_TextY.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                    });
                }
            }
            m_Option = e.IsChecked ? String.Empty : "(OFF)";
        }

        /// <summary>
        /// ユーザが傾き角度を更新した時の処理を行います
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void sensorData_TiltChanged(object sender, EventArgs e)
        {
            //接続中以外は表示しない
            if (TSControl == null || Activity == null)
            {
                return;
            }
            // Tilt is drawn only while ConnectionState is Connected; any other state leaves the
            // display unchanged.
            if (TSControl.ConnectionState == TSControl.TConnectionState.Connected)
            {
                // The suffix is recomputed from the switch on every event, not only when the
                // switch changes.
                m_Option = m_SwitchCorrection.Checked ? String.Empty : "(OFF)";

                // Converts to seconds. For example, 0.05° × 3600 = 180 s, which is exactly the
                // marker full scale.
                int tiltX = AngleToSec(TSControl.MeasureTiltData.X);
                int tiltY = AngleToSec(TSControl.MeasureTiltData.Y);

                // The bubble uses CenterTiltX (215) as its radius on both axes, with 1140 s as
                // full scale.
                Point point = MoveXY(tiltX, tiltY, CenterTiltX, dfScaleMaxXY);

                //画面表示
                while(true)
                {
                    if (CheckMovePostion(point))
                    {
                        //画面表示
                        m_TextX.Text = TiltString(tiltX) + m_Option;
                        m_TextY.Text = TiltString(tiltY) + m_Option;

                        // The markers use the smaller 180 s full scale through MoveX and MoveY,
                        // independently of the bubble's circle clamp.
                        m_ImageBubbleX.Animate().X(MoveX(tiltX, dfScaleMax));
                        m_ImageBubbleY.Animate().Y(MoveY(tiltY, dfScaleMax));
                        m_ImageBubbleXY.Animate().X(point.X).Y(point.Y);

                        System.Threading.Tasks.Task.Delay(10);
                        break;
                    }
                    else
                    {
                        // If the point lies outside the circle, each axis is moved 10 px toward
                        // the centre and checked again. Example: 300 px right of centre and level
                        // vertically, X goes to 290, 280, … while Y alternates −10/0. The point is
                        // accepted at X offset 210, Y offset −10, because the distance is about
                        // 210.2, which is within 215.
                        Point CenterCalc= new Point() { X = m_PointXY.Left, Y = m_PointXY.Top - m_YOffset };
                        if (CenterCalc.X > point.X)
                        {
                            point.X += 10;
                        }
                        else
                        {
                            point.X -= 10;
                        }
                        if (CenterCalc.Y > point.Y)
                        {
                            point.Y += 10;
                        }
                        else
                        {
                            point.Y -= 10;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set in OnStart after a job restore. OK shows the warning once and then clears it.
        /// </summary>
        private bool m_IsReturn = false;	// 現場復元フラグ

        /// <summary>
        /// OKボタンを押したときの処理
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private async void OnButtonOK(object sender, EventArgs e)
        {
            // CheckTilt both validates and saves. On failure an error is shown and the fragment
            // stays open.
            if (!CheckTilt())
            {
                MesBox.ShowError("器械が傾いています。整準してください。");
                return;
            }
            if (m_IsReturn)
            {
                await MesBox.ShowWarningAsync("現場復元が行われました。" + Environment.NewLine + "BSチェックを行い、後視点方向角を確認して下さい。");
                m_IsReturn = false;
            }
            //Fragment終了
             if(Activity.GetType().Equals(typeof(UtilityCommunicationTSActivity)))
            {
                FinishModule();
            }
            else
            {
                FinishFragment();
            }
            //Module終了
            //現場選択・復元からの遷移はMenuでチェックするので、
            //どうやっても通さない限りは、このタイプではない。

        }

        /// <summary>
        /// Fragmentが終了するときの処理を行います
        /// </summary>
        public override void OnDestroy()
        {
            if (TSControl != null)
            {
                // Unsubscribing stops the controller from calling into widgets that are disposed
                // just below.
                TSControl.TiltChanged -= sensorData_TiltChanged;
            }

            //それぞれのフィールド設定
            if (m_ImageBubble != null)
            {
                m_ImageBubble.Dispose();
                m_ImageBubble = null;
            }
            if (m_ImageBubbleX != null)
            {
                m_ImageBubbleX.Dispose();
                m_ImageBubbleX = null;
            }
            if (m_ImageBubbleY != null)
            {
                m_ImageBubbleY.Dispose();
                m_ImageBubbleY = null;
            }
            if (m_ImageBubbleXY != null)
            {
                m_ImageBubbleXY.Dispose();
                m_ImageBubbleXY = null;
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

            // Releases the portrait lock set in OnCreateView.
            base.Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Unspecified;

            base.OnDestroy();		// 親クラスにイベントを発生させる
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// 傾斜計算を行います
        /// </summary>
        /// <returns><c>true</c>, if tilt was checked, <c>false</c> otherwise.</returns>
        protected bool CheckTilt()
        {
            //傾斜チェック
            if (!CheckTiltRange())
            {
                return false;
            }

            if (TSControl != null)
            {
                // On success, the laser plummet is switched off before the switch state is saved.
                TSControl.LaserPlummet = TSControl.LaserPlummetSwitch.OFF;
            }

            if (m_SwitchCorrection.Checked)
            {
                m_prm.CorrectionTilt = CorrectionPrmIO.TypeTiltCorrection.Auto;
            }
            else
            {
                m_prm.CorrectionTilt = CorrectionPrmIO.TypeTiltCorrection.None;
            }
            m_prm.Write();
            return true;
        }

        /// <summary>
        /// スイッチ状態による傾斜角の計算チェックを行います
        /// </summary>
        /// <returns><c>true</c>, if tilt range was checked, <c>false</c> otherwise.</returns>
        private bool CheckTiltRange()
        {
            // This method also sets the controller's CorrectionTilt to Auto or OFF to match the
            // switch. With correction on, a null controller fails, and so does either axis above
            // 360 s (for example, X = 361). With correction off, it always returns true.
            if (m_SwitchCorrection.Checked)
            {
                if (TSControl == null)
                {
                    return false;
                }
                else
                {
                    TSControl.CorrectionTilt = TSControl.CorrectionTiltValue.Auto;
                    if (Math.Abs(AngleToSec(TSControl.MeasureTiltData.X)) > dfTiltMax ||
                        Math.Abs(AngleToSec(TSControl.MeasureTiltData.Y)) > dfTiltMax)
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (TSControl != null)
                {
                    TSControl.CorrectionTilt = TSControl.CorrectionTiltValue.OFF;
                }
            }
            return true;
        }

        /// <summary>
        /// 角度入力をintの秒数に変換する処理を行います
        /// </summary>
        /// <returns>The range.</returns>
        /// <param name="input">Input.</param>
        private int AngleToSec(Angle input)
        {
            // An angle with no value maps to dfNoneData, which is beyond every display and check
            // limit.
            if (!input.HasValue)
            {
                return dfNoneData;
            }
            double rtn = input.ToDegree();
            // 秒に変換
            rtn *= 3600;
            // Rounds half away from zero, since the int cast truncates toward zero. For example,
            // 0.5 s becomes 1.0 and then 1, and −1.4 s becomes −1.9 and then −1.
            if (rtn >= 0.0)
            {
                rtn += 0.5;
            }
            else
            {
                rtn -= 0.5;
            }
            return (int)rtn;
        }

        /// <summary>
        /// 表示用の角度文字列を生成します
        /// </summary>
        /// <returns>The string.</returns>
        /// <param name="tilt">Tilt.</param>
        private string TiltString(int tilt)
        {
            // Uses >=, so exactly ±360 s already shows TiltCorrOver.
            if (Math.Abs(tilt) >= dfTiltMax)
            {
                return TiltCorrOver;
            }
            return RoundEx.ToStringMSView(tilt);
        }

        /// <summary>
        /// RectをPointに変換して返します
        /// </summary>
        /// <returns>The point.</returns>
        /// <param name="rect">Rect.</param>
        private Point CalcPoint(Rect rect)
        {
            // Returns the rectangle's top-left corner; a null rectangle yields null.
            if (rect == null)
            {
                return null;
            }
            int x = rect.Left;
            int y = rect.Top;

            return new Point(x, y);
        }

        /// <summary>
        /// X座標を取得します
        /// </summary>
        /// <returns>The x.</returns>
        /// <param name="tilt">Tilt.</param>
        private int MoveX(int tilt, int max)
        {
            // Scale = 215 / 180 ≈ 1.194 px per second, with the tilt clamped to ±180. The sign is
            // flipped, so positive tilt moves the marker left. Example: tilt 90 with origin 215
            // gives −107 + 215 = 108, which lies inside [50, 480].
            double scale = (double)CenterTiltX / max;

            int tiltT = Max(tilt, max);

            int rtn = (int)(scale * tiltT) * -1;
            
            rtn += m_PointX.X;

            if (rtn > MaxTiltX)
            {
                return MaxTiltX;
            }
            else if (rtn < MinTiltX)
            {
                return MinTiltX;
            }
            return rtn;
        }

        /// <summary>
        /// Y座標を取得します
        /// </summary>
        /// <returns>The y.</returns>
        /// <param name="tilt">Tilt.</param>
        private int MoveY(int tilt, int max)
        {
            double scale = (double)CenterTiltY / max;

            int tiltT = Max(tilt, max);

            int rtn = (int)(scale * tiltT) * -1;

            // The Y offset is subtracted as well, and the result is clamped to [10, 450].
            rtn = rtn + m_PointY.Y - m_YOffset;


            if (rtn > MaxTiltY)
            {
                return MaxTiltY;
            }
            else if (rtn < MinTiltY)
            {
                return MinTiltY;
            }
            return rtn;
        }

        /// <summary>
        /// 水泡を重心に揺れ表示させるための座標を返します
        /// </summary>
        /// <returns>The x y.</returns>
        /// <param name="tiltX">Tilt x.</param>
        /// <param name="tiltY">Tilt y.</param>
        /// <param name="radius">Radius.</param>
        /// <param name="max">Max.</param>
        private Point MoveXY(int tiltX, int tiltY, int radius, int max)
        {
            // Example with scale ≈ 0.1886: a tilt X of 100 s gives (int)18.86 = 18, so rtnX = Left
            // − 18. The flags are true when the clamped tilt is within 180 s. Within that range,
            // no bounds clamp is applied.
            double scale = (double)radius / max;

            int tiltXT = Max(tiltX, max);
            int tiltYT = Max(tiltY, max);
            bool isOverX = false;
            bool isOverY = false;

            if (Math.Abs(tiltXT) <= dfScaleMax)
            {
                isOverX = true;
            }
            if (Math.Abs(tiltYT) <= dfScaleMax)
            {
                isOverY = true;
            }

            //Ｘは左右に水泡移動
            int rtnX = (int)(scale * tiltXT) * -1;
            rtnX = rtnX + m_PointXY.Left;

            //Ｙは上下に水泡移動
            int rtnY = (int)(scale * tiltYT) * -1;
            rtnY = (rtnY + m_PointXY.Top) - m_YOffset;



            // Beyond 180 s, the bubble is shifted a further 25 px in the same direction as the
            // scaled term and then clamped. Example: a tilt of 500 s gives Left − 94 − 25.
            if (!isOverX)
            {
                // The sign comes from the unclamped tilt, which always matches the sign of the
                // clamped value.
                int move = tiltX > 0 ? -1 : 1;
                rtnX += 25 * move;
                if(rtnX > MaxTiltX) { rtnX = MaxTiltX; }
                if (rtnX < MinTiltX) { rtnX = MinTiltX; }
            }
            if (!isOverY)
            {
                int move = tiltY > 0 ? -1 : 1;
                rtnY += 25 * move;
                if (rtnY > MaxTiltY) { rtnY = MaxTiltY; }
                if (rtnY < MinTiltY) { rtnY = MinTiltY; }
            }

            return new Point(rtnX, rtnY);
        }

        /// <summary>
        /// 計算が当たっているか
        /// </summary>
        /// <returns>The movement.</returns>
        /// <param name="point">Point.</param>
        private bool CheckMovePostion(Point point)
        {
            if (point == null)
            {
                return false;
            }
            Point center = new Point();
            center.X = m_PointXY.Left;
            center.Y = m_PointXY.Top - m_YOffset;

            // Euclidean distance from the bubble origin, with the Y offset applied, to the
            // candidate point. It is accepted when that distance is within CenterTiltX pixels.
            double dist = Math.Sqrt(Math.Pow(point.X - center.X, 2f) + Math.Pow(point.Y - center.Y, 2f));
            return dist <= CenterTiltX;
        }

        /// <summary>
        /// 最大値を超えていた場合最大値を返します
        /// </summary>
        /// <returns>The set max.</returns>
        /// <param name="tilt">Tilt.</param>
        /// <param name="max">Max.</param>
        int Max(int tilt, int max)
        {
            // Clamps to ±max while keeping the sign. For example, −1300 with max 1140 gives −1140.
            // A tilt of 0 takes mod −1 but is returned unchanged.
            int mod = tilt > 0 ? 1 : -1;            //負数は-1を掛けます

            if (Math.Abs(tilt) > max)
            {
                return mod * max;
            }
            return tilt;
        }
        #endregion
    }
}
