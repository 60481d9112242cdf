/*
 * Drives the instrument's rotation from a touch pad. A two-tab host holds the search and joystick
 * screens and opens the joystick tab on its first start. The joystick fragment turns each
 * touch-down on its image into a signed horizontal-or-vertical speed and sends it through
 * TSControl.JoystickTurn. A touch-up or cancel stops the running TsOperation. Live HA/VA text is
 * refreshed from TSControl.AngleChanged. The first start records the angle and auto-focus state;
 * the auto-focus state is put back on destroy, and the angle is the target of the "turn to initial
 * position" menu item. A settings fragment edits the speeds and reverse flag that the joystick
 * reads on every resume.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

using Point = System.Drawing.Point;

namespace MelteRex.Droid
{
	// 第３階層

    public class UtilityJoystickTabFragment : BaseTabFragment
    {
        /// <summary>
        /// Keeps the forced tab switch below to the first OnStart only, so the tab the user later
        /// picks survives a restart.
        /// </summary>
        private bool _isFirst = true;
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // タブコンテンツのロード
                var search = new TabContent(typeof(UtilitySearchFragment), "サーチ");
                var joystick = new TabContent(typeof(UtilityJoystickFragment), "ジョイスティック");
                this.TabContentList.Add(search);
                this.TabContentList.Add(joystick);

                // スワイプによるタブ送りは、不許可とする
                this.Swipeable = false;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                if (_isFirst)
                {
                    // Index 1 is the joystick tab, because it is the second entry added to
                    // TabContentList in OnCreate.
                    this.CurrentTab = 1;
                    _isFirst = false;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }


    }




    //ジョイスティック画像
    /// <summary>
    /// ジョイスティック機能クラス
    /// </summary>
    public class UtilityJoystickFragment : BaseDependOnOSFragment
    {
        private View m_View;
        private ImageView m_ImageJoystick;
        private TextView m_TextHA;
        private TextView m_TextVA;
        private Button m_Buttonback;
        /// <summary>
        /// Filled from the image's real size in OnLayout; JoystickTurn does nothing while either
        /// value is still 0.
        /// </summary>
        private int m_imgHight = 0;
        private int m_imgWidth = 0;
        /// <summary>
        /// The fast and slow speeds are overwritten from JoystickSettingPrmIO in every OnResume.
        /// </summary>
        private int _MoveSppedFast = 10;//移動速度（高） 単位度
        private int _MoveSppedSlow = 5;//移動速度（低） 単位度
        /// <summary>
        /// Compared against the touch offset, which is expressed as a percentage of the half-size
        /// of the image, not in pixels.
        /// </summary>
        private readonly int _Threshold = 50;//移動方法の切換 単位度
        /// <summary>
        /// When false, a touch right of centre sends a negative horizontal speed; when true, the
        /// sign follows the touch side.
        /// </summary>
        private bool _IsReverse = false;//水平の回転方向設定<false:初期値/true:逆回転
        /// <summary>ジョイスティック移動命令</summary>
        private TsOperation m_Operation;
        /// <summary>
        /// Taken from GlobalData in OnCreateView; every instrument call and event subscription in
        /// this fragment goes through it.
        /// </summary>
        private TSControl TSControl { get; set; }
        /// <summary>Joystick画面　初期表示の鉛直角値（休止時の角度数値）</summary>
        private TSControl.TMeasureAngleData InitAngleData { get; set; }
        /// <summary>ロック機能のON/OFFステータスを退避する（機能終了時に　退避した値を参照にタスク機無効を戻す)</summary>
        private bool m_enableAutoFocus = false;
        /// <summary>
        /// Makes sure the auto-focus state is saved only on the first OnStart, before this fragment
        /// turns auto-focus off. Without it, a later start would save the forced false.
        /// </summary>
        private bool m_IsAutoFocusSaved = false;

        /// <summary>
        /// Set once the initial angle has been captured. TrunInitPosition refuses to turn while it
        /// is false, which is the case when no station existed at start.
        /// </summary>
        private bool m_IsGetMeasureData = false;
        private UtilityJoystickView Instance { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // Locks the screen to portrait for this screen; OnDestroy releases the lock.
                Activity.RequestedOrientation = ScreenOrientation.Portrait;

                TSControl = GlobalData.TSControl;

                m_View = inflater.Inflate(Resource.Layout.fragment_joystick, container, false);

                // Falls back to the base view when inflation gives nothing, so the method still
                // returns a view.
                if (m_View == null)
                {
                    m_View = base.OnCreateView(inflater, container, savedInstanceState);
                }

                // オプションメニューの設定. (Xamarinの作法に則ること)
                this.OptionMenuDatas = GetOptionMenuDatas(OptionMenu());
                // Asks the activity to rebuild its menu so the items just set in OptionMenuDatas
                // appear.
                this.Activity?.InvalidateOptionsMenu();

                return m_View;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            return null;
        }

        public override void OnStart()
        {
            //control set
            base.OnStart();

            m_ImageJoystick = m_View.FindViewById<ImageView>(Resource.Id.joystickTouch);
            m_ImageJoystick.ViewTreeObserver.GlobalLayout += OnLayout;

            m_Buttonback = m_View.FindViewById<Button>(Resource.Id.quitButton);
            // Removing before adding keeps exactly one handler attached across repeated OnStart
            // calls.
            m_Buttonback.Click -= OnBackClick;
            m_Buttonback.Click += OnBackClick;

            m_TextHA = m_View.FindViewById<TextView>(Resource.Id.poseHA);
            m_TextVA = m_View.FindViewById<TextView>(Resource.Id.poseVA);
            if (TSControl != null)
            {
                // Angle updates are switched on and the handler is attached without duplicates;
                // OnDestroy undoes both.
                TSControl.AngleUpdateEnabled = true;
                TSControl.AngleChanged -= tsControl_AngleChanged;
                TSControl.AngleChanged += tsControl_AngleChanged;

                var station = GlobalData.DataCenter.CurrentStation;

                if (station != null)
                {
                    // HA is shown relative to the station's back-sight angle, in the same form the
                    // AngleChanged handler uses.
                    m_TextHA.Text = AppResources.ToStringHA(TSControl.MeasureAngleData.HA, station.BackSightAngle);
                    m_TextVA.Text = AppResources.ToStringVA(TSControl.MeasureAngleData.VA);

                    if (!m_IsGetMeasureData)
                    {
                        // Joystick画面　初期表示時の水平角値
                        var angleData = new TSControl.TMeasureAngleData();
                        // The stored HA is converted against the back-sight angle, so
                        // TrunInitPosition receives it in the converted form.
                        angleData.HA = AppResources.ConvertHA(TSControl.MeasureAngleData.HA, station.BackSightAngle);
                        angleData.VA = TSControl.MeasureAngleData.VA;
                        InitAngleData = angleData;

                        m_IsGetMeasureData = true;
                    }
                }

                if (!m_IsAutoFocusSaved)
                {
                    m_enableAutoFocus = TSControl.AutoFocusEnable;
                    m_IsAutoFocusSaved = true;
                }
                // Auto-focus is kept off while the joystick is in use, regardless of its saved
                // value.
                TSControl.AutoFocusEnable = false;
            }
        }

        private void OnBackClick(object sender, EventArgs e)
        {
            FinishFragment();
        }

        private void OnLayout(object sender, EventArgs e)
        {
            if (m_ImageJoystick != null)
            {
                // Runs on every global layout pass, so the centre used by JoystickTurn follows the
                // image's current size.
                m_imgHight = m_ImageJoystick.Height;
                m_imgWidth = m_ImageJoystick.Width;
            }
        }

        public override void OnResume()
        {
            try
            {
                // Re-read on each resume so values changed in JoystickSettingFragment take effect
                // on return.
                var jsSetting = new JoystickSettingPrmIO();
                jsSetting.Read();

                this._MoveSppedSlow = jsSetting.SmallAcceleration;
                this._MoveSppedFast = jsSetting.LargeAcceleration;
                this._IsReverse = jsSetting.IsReverse;

                base.OnResume();
                // Paired with the removal in OnPause, so touches only reach the instrument while
                // this screen is resumed.
                m_ImageJoystick.Touch += OnJoystickTurn;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ジョイスティックタッチ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void OnJoystickTurn(object sender, View.TouchEventArgs e)
        {
            if (e == null)
                return;

            try
            {
                // Touches are ignored until the instrument's search has finished.
                if (!TSControl.IsSearchFinshed)
                    return;

                // Only Down starts a turn and only Up or Cancel stops it. Move and other actions
                // do nothing, so one press gives one command at a fixed speed until release.
                if (e.Event.Action == MotionEventActions.Down)
                {
                    // TSが回転中は「back」キーを操作しない！
                    m_Buttonback.Enabled = false;
                    this.BackKeyMode = BackKeyType.None;

                    //試行処理
                    await JoystickTurn(e.Event);
                }
                else if (e.Event.Action == MotionEventActions.Up || e.Event.Action == MotionEventActions.Cancel)
                {
                    // 回転中でもない場合は 「back」キーを操作できるようにする。
                    m_Buttonback.Enabled = true;
                    this.BackKeyMode = BackKeyType.Back;

                    //ボタン押下解除
                    await ClearOperation();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// ジョイスティック処理
        /// </summary>
        /// <param name="e"></param>
        private async Task JoystickTurn(MotionEvent e)
        {
            if (e == null)
                return;

            if (m_imgHight == 0 || m_imgWidth == 0 || TSControl == null)
                return;

            //画像の中心
            Point pointCenter = new Point((int)(m_imgWidth / 2d), (int)(m_imgHight / 2d));
            //オフセット
            Point pointOffset = new Point((int)e.GetX() - pointCenter.X, (int)e.GetY() - pointCenter.Y);
            //移動程度
            Point pointMove = new Point((int)(pointOffset.X * 100d / pointCenter.X), (int)(pointOffset.Y * 100d / pointCenter.Y));

            // Only the dominant axis moves; equal magnitudes fall to the vertical branch. In the
            // example, 75 beats 6, so the turn is horizontal.
            if (Math.Abs(pointMove.X) > Math.Abs(pointMove.Y))
            {
                // A magnitude below the threshold picks the slow speed. In the example, 75 ≥ 50
                // selects the fast speed (default 10).
                int iSpeed = Math.Abs(pointMove.X) < _Threshold ? _MoveSppedSlow : _MoveSppedFast;

                if (this._IsReverse)
                {
                    pointMove.X = pointMove.X < 0 ? -1 * iSpeed : iSpeed;
                }
                else
                {
                    // Normal direction inverts the sign: the example's X of 75 becomes -10 and Y
                    // is forced to 0, so the command is (-10, 0).
                    pointMove.X = pointMove.X > 0 ? -1 * iSpeed : iSpeed;
                }

                pointMove.Y = 0;
            }
            else
            {
                pointMove.X = 0;
                int iSpeed = Math.Abs(pointMove.Y) < _Threshold ? _MoveSppedSlow : _MoveSppedFast;

                // Vertical keeps the touch's sign, so a touch above the centre (negative Y) sends
                // negative speed.
                pointMove.Y = pointMove.Y < 0 ? -1 * iSpeed : iSpeed;
            }

            //横・縦周回
            if (TSControl != null)
            {
                // The touch handler is detached while the command is being issued. If the command
                // fails, it stays detached because the fragment is finishing.
                m_ImageJoystick.Touch -= OnJoystickTurn;
                // The operation is kept so that ClearOperation can cancel it on release.
                m_Operation = await TSControl.JoystickTurn(pointMove.X, pointMove.Y, 0);

                if (m_Operation == null)
                {
                    await MesBox.ShowErrorAsync("回転に失敗しました");
                    FinishFragment();
                    return;
                }

                m_ImageJoystick.Touch += OnJoystickTurn;
            }
        }

        /// <summary>
        /// ジョイスティック画像移動による水平方向回転
        /// </summary>
        /// <param name="posMove">ジョイスティック画像移動パラメータ</param>
        private int GetRotateX(Point posMove)
        {
            // Computes |X| signed through GetRotateFlag with routeway true: X = 7 returns -7,
            // while X = -7 or 0 returns the positive magnitude.
            int iMove = posMove.X;

            bool bFlag = false;

            if (iMove > 0)
            {
                bFlag = true;
            }
            else
            {
                bFlag = false;
            }

            return Math.Abs(iMove) * GetRotateFlag(true, bFlag);
        }
        /// <summary>
        /// 回転面表裏切り替え
        /// </summary>
        /// <param name="routeway">回転路線（true: 経斜R2(入) / false 経斜R2(出)）</param>
        /// <param name="mode">回転方向（true: 上向き / false 下向き または 右向き）</param>
        private int GetRotateFlag(bool routeway, bool mode)
        {
            // ラジオボタン「経斜R2（入）」選択時は -1 
            if (!routeway)
            {
                if (mode)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }

            if (mode)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// ボタン押下解除
        /// </summary>
        private async Task ClearOperation()
        {
            // Touches are blocked while the cancel is attempted. If the cancel fails, the handler
            // is left detached and the fragment closes after the error message.
            m_ImageJoystick.Touch -= OnJoystickTurn;

            //ドラッグ停止処理とセンサータッチ開始
            if (m_Operation != null && !m_Operation.IsFinished())
            {
                // An operation that is already finished is not cancelled, so releasing after a
                // short turn skips this branch.
                if (!m_Operation.Cancel())
                {
                    await MesBox.ShowErrorAsync("回転に失敗しました");
                    FinishFragment();
                    return;
                }
            }

            m_ImageJoystick.Touch += OnJoystickTurn;
        }

        /// <summary>
        /// 角度が変化したときに
        /// 表示を変化させる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsControl_AngleChanged(object sender, EventArgs e)
        {
            try
            {
                // Text is written on the UI thread through RunOnUiThread, so the handler works
                // whichever thread raises AngleChanged. If Activity is null, the update is
                // skipped.
                this.Activity?.RunOnUiThread(() =>
                {
                    if (TSControl != null)
                    {
                        var station = GlobalData.DataCenter.CurrentStation;

                        // HA,VA表示
                        if (station != null)
                        {
                            m_TextHA.Text = AppResources.ToStringHA(TSControl.MeasureAngleData.HA, station.BackSightAngle);
                            m_TextVA.Text = AppResources.ToStringVA(TSControl.MeasureAngleData.VA);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// The values are passed to AddMenuItem in OptionMenu and read back in
        /// OnOptionsItemSelected.
        /// </summary>
        private enum OptionMenuItem
        {
            InitPosition,//初期位置に回転
            Setting,//ジョイスティック設定
        }

        /// <summary>
        /// オプションメニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override async void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);
                OptionMenuItem menu;
                // When the sender does not map to an OptionMenuItem, nothing happens.
                if (sender.GetMenuItem<OptionMenuItem>(out menu))
                {
                    switch (menu)
                    {
                        case OptionMenuItem.InitPosition://初期位置に回転
                            await TrunInitPosition();
                            break;
                        case OptionMenuItem.Setting://Joystick設定パラメータ
                            // Inside the tab host, the settings screen is started through the
                            // parent fragment rather than this child fragment.
                            if (ParentFragment != null)
                            {
                                ParentFragment.StartFragment(typeof(JoystickSettingFragment));
                            }
                            else
                            {
                                this.StartFragment(typeof(JoystickSettingFragment));
                            }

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
        /// オプションメニュー配列起こし
        /// </summary>
        public List<SelectItemData> OptionMenu()
        {
            var iniData = new List<SelectItemData>();
            SelectItemData.AddMenuItem(string.Format("初期位置に回転"), OptionMenuItem.InitPosition, ref iniData);
            SelectItemData.AddMenuItem(AppResources.CommonCaption_Settings, OptionMenuItem.Setting, ref iniData);

            return iniData;
        }

        public override void OnPause()
        {
            try
            {
                if (m_ImageJoystick != null)
                {
                    // Detached on pause so touches cannot turn the instrument while the screen is
                    // not in front; OnResume attaches it again.
                    m_ImageJoystick.Touch -= OnJoystickTurn;
                }
                base.OnPause();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Reverses OnStart: it stops angle updates, detaches the handler, and restores the
        /// auto-focus state saved on the first start.
        /// </summary>
        public override void OnDestroy()
        {
            if (TSControl != null)
            {
                TSControl.AngleUpdateEnabled = false;
                TSControl.AngleChanged -= tsControl_AngleChanged;

                TSControl.AutoFocusEnable = m_enableAutoFocus;
            }

            // メモリリーク対策：各フィールドの開放を追加
            if (m_ImageJoystick != null)
            {
                // Detaches the layout listener and drops the bitmap before disposing, so the image
                // view holds no handler or image after destruction.
                m_ImageJoystick.ViewTreeObserver.GlobalLayout -= OnLayout;
                m_ImageJoystick.SetImageBitmap(null);
                m_ImageJoystick.Dispose();
                m_ImageJoystick = null;
            }
            if (m_TextHA != null)
            {
                m_TextHA.Dispose();
                m_TextHA = null;
            }
            if (m_TextVA != null)
            {
                m_TextVA.Dispose();
                m_TextVA = null;
            }
            if (m_Buttonback != null)
            {
                m_Buttonback.Dispose();
                m_Buttonback = null;
            }

            // Releases the portrait lock set in OnCreateView.
            Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Unspecified;

            base.OnDestroy();
        }

        /// <summary>
        /// 初期固定位置に回転
        /// </summary>
        public async Task TrunInitPosition()
        {
            try
            {
                if (m_ImageJoystick != null)
                {
                    // Touches are blocked, and the back button and back key are disabled, while
                    // the turn runs; the finally block restores them on every path.
                    m_ImageJoystick.Touch -= OnJoystickTurn;
                }

                // TSが回転中は「back」キーを操作しない！
                m_Buttonback.Enabled = false;
                this.BackKeyMode = BackKeyType.None;

                if (m_IsGetMeasureData && TSControl != null)
                {
                    // Turns to the HA/VA stored at the first OnStart.
                    TSControl.TurnTo(InitAngleData.HA, InitAngleData.VA);

                    //自動視準時
                    if (TSControl.IsAutoLockMode())
                    {
                        // In auto-lock mode, the code polls IsTargetIdLocked every 100 ms for at
                        // most 10 rounds (about 1 second). It then continues whether or not the
                        // target locked.
                        int count = 0;
                        //タイムアウトは1秒
                        while (!TSControl.IsTargetIdLocked)
                        {
                            if (count == 10)
                                break;

                            //待機
                            var wait = Task.Run(() =>
                            {
                                // The sleep runs on a pool thread and is awaited, so the UI thread
                                // stays free during the wait.
                                System.Threading.Thread.Sleep(100);
                            });
                            await wait;

                            count++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            finally
            {
                if (m_ImageJoystick != null)
                {
                    m_ImageJoystick.Touch += OnJoystickTurn;
                }

                // TSが回転中でない時は「back」キーを操作できるように
                m_Buttonback.Enabled = true;
                this.BackKeyMode = BackKeyType.Back;
            }
        }
    }

    /// <summary>
    /// ジョイスティック設定用Fragment
    /// </summary>
    public class JoystickSettingFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // Supplies the view this base fragment hosts; later lifecycle methods reach it through
            // Instance.
            return new JoystickSettingView();
        }

        public override void OnStart()
        {
            try
            {
                if (this.Instance is JoystickSettingView view)
                {
                    // Subscribed in OnStart and removed in OnStop, so the handler is attached only
                    // while the fragment is visible.
                    view.OnItemChaged += OnItemChaged;
                }

                base.OnStart();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void OnItemChaged(object sender, EventArgs e)
        {
            // Each item change redraws the fragment so the edited setting is shown.
            this.Invalidate();
        }

        public override void OnStop()
        {
            try
            {
                if (this.Instance is JoystickSettingView view)
                {
                    view.OnItemChaged -= OnItemChaged;
                }
                base.OnStop();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnDestroy()
        {
            try
            {
                if (this.Instance is JoystickSettingView view)
                {
                    view.DoWork();
                }

                base.OnDestroy();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
