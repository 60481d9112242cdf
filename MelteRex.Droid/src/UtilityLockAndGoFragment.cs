/*
 * Implements lock-and-go. In init mode it stores the compass heading and the instrument's current
 * angles. In run mode it uses that stored record to turn the instrument back toward its target and
 * then search. m_IsInit is read from the passed parcel and defaults to true when there is none; it
 * selects the button caption, the option menu and the click path. Init requires auto-lock mode and
 * a locked prism, waits for a compass reading, checks that the reading is stable, and then stores
 * the heading in radians together with the angle data in GlobalData.LockAndGo. Work compares the
 * current heading with the stored one, turns the instrument by the difference and starts a search
 * under a progress dialog. The OK button and back key stay locked until SetOKButton runs. The
 * compass is started in OnCreateView and released in OnDestroy.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelteRex.Droid
{
    // ロックアンドGO
    public class UtilityLockAndGoFragment : BaseDependOnOSFragment
    {
        #region 定数

        //方位角が安定していないと判定する安定幅
        private const int MAXORENTATIONDIFF = 3;
        // 方位角が安定しているか判定するサンプル数
        private const int ORENTATIONCOUNT = 10;
        // 方位角を取得する間隔
        private const int ORENTATIONSPAN = 100;
        // サーチ
        private const int SEARCHHA = 30;
        /// <summary>
        /// Search window sizes in degrees. Work converts both to radians before setting them on the
        /// search view, so 30° becomes about 0.5236 rad.
        /// </summary>
        private const int SEARCHVA = 30;
        #endregion

        #region メニュー定義

        // オプションボタンメニュー
        private enum OptionMenuItem
        {
            /// <summary>
            /// Init reopens this fragment in init mode. Compass and JoyStick open other utility
            /// fragments. Init and JoyStick are only offered when not in init mode.
            /// </summary>
            Init,
            Compass,
            JoyStick,
        }
        #endregion

        #region ビュー/フィールド/プロパティ

        // View
        private View m_View = null;
        private Button m_ButtonOK = null;
        private ImageView m_Image = null;

        // 初期化
        private bool m_IsInit = true;

        // サーチ
        private UtilitySearchView m_SearchInstance;

        // コンパス    
        private CompassService m_Compass = new CompassService();

        #endregion

        #region 始端と終端
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // Layoutをセット
                m_View = inflater.Inflate(Resource.Layout.activity_utility_lock_and_go, container, false);
                // If inflating the layout yields null, the base view is used instead.
                if (m_View == null)
                {
                    m_View = base.OnCreateView(inflater, container, savedInstanceState);
                }

                ParcelableData = GetParcelableExtra();
                // The parcel's Bool chooses the mode. No parcel means init mode.
                m_IsInit = ParcelableData != null ? ParcelableData.Bool : true;

                // アプリケーションタイトルの更新
                ((AppCompatActivity)Activity).SupportActionBar.Title = "ロックアンドGO";

                // The menu must be built after m_IsInit is set, because OptionMenu depends on it.
                // InvalidateOptionsMenu makes the activity rebuild the displayed menu.
                OptionMenuDatas = GetOptionMenuDatas(OptionMenu());
                if (Activity != null) { Activity.InvalidateOptionsMenu(); }

                // ボタン
                m_ButtonOK = m_View.FindViewById<Button>(Resource.Id.button_Ok);
                m_ButtonOK.Click += OnClickButtonOK;

                // コンテンツ
                m_Image = m_View.FindViewById<ImageView>(Resource.Id.layout_LockAndGo_Image);

                // 初期化
                if (m_IsInit)
                {
                    m_ButtonOK.Text = "初期化";
                    // Only in init mode, and only when hosted by StationSetupActivity, is the back
                    // key disabled from the start.
                    if (Activity.GetType() == typeof(StationSetupActivity))
                    {
                        BackKeyMode = BackKeyType.None;
                    }
                }

                // コンパス初期化
                m_Compass.InitializeCompass();

                return m_View;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
            // Reached only after an exception, in which case no view is returned.
            return null;
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                if (GlobalData.TSControl != null)
                {
                    // Angle updates are switched on here and switched off again in OnDestroy.
                    GlobalData.TSControl.AngleUpdateEnabled = true;
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();
                if (GlobalData.TSControl != null)
                {
                    // Any search still running on the instrument is cancelled on each resume.
                    GlobalData.TSControl.CancelSearch();
                }

            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion

        #region ボタンイベント

        // OKボタンクリック
        private async void OnClickButtonOK(object sender, EventArgs e)
        {
            // Both the button and the back key are locked before any await, so a second tap cannot
            // start a parallel run.
            m_ButtonOK.Enabled = false;
            BackKeyMode = BackKeyType.None;

            // On the init path, success shows a confirmation and finishes the module. SetOKButton
            // runs afterward whatever the result. On the run path, Work, its error callbacks or
            // DoSearch restore the button instead.
            if (m_IsInit)
            {
                // 初期化
                if (await Init())
                {
                    await MesBox.ShowOKAsync("初期化しました。");
                    FinishModule();
                }
                SetOKButton();
            }
            else
            {
                // ロックアンドGO
                await Work();
            }
        }

        private void SetOKButton()
        {
            if (m_ButtonOK != null) { m_ButtonOK.Enabled = true; }
            BackKeyMode = BackKeyType.Back;
        }
        #endregion

        #region 動作

        //初期化
        private async System.Threading.Tasks.Task<bool> Init()
        {

            // Returns false with no message when the compass or instrument control is missing.
            if (m_Compass == null || GlobalData.TSControl == null) { return false; }

            // オートロックが有効か
            if (!GlobalData.TSControl.IsAutoLockMode())
            {
                if (Activity != null)
                {
                    // The error dialog is posted to the UI thread. The method returns false
                    // without waiting for the user to close it.
                    Activity.RunOnUiThread(async () =>
                    {
                        await MesBox.ShowErrorAsync("オートロックを有効にし、プリズムをロックして下さい。");
                        return;
                    });
                }
                return false;
            }

            // プリズムがロック中か取得
            if (!GlobalData.TSControl.IsLockedOnPrismTarget())
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(async () =>
                    {
                        await MesBox.ShowErrorAsync("プリズムをロックして下さい。");
                        return;
                    });
                }
                return false;
            }

            // Polls every ORENTATIONSPAN (100 ms) on the thread pool until the compass reports a
            // value. There is no upper bound on the number of polls.
            while (!m_Compass.IsGetValue)
            {
                // 向きの値が取得できるまで待機
                await System.Threading.Tasks.Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(ORENTATIONSPAN);
                });
            }

            // 向きの値が安定しているか確認
            if (!await CheckOrientation())
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(async () =>
                    {
                        await MesBox.ShowErrorAsync("方位角が安定していません。再度、実行して下さい。");
                        return;
                    });
                }
                return false;
            }

            // 値の取得
            if (!double.IsNaN(m_Compass.Orientation))
            {
                // 目標方位角（rad）
                double orientation = 0d;
                // Converts the heading from degrees to radians before normalizing, so 90° becomes
                // about 1.5708. The value is then rounded to 4 decimals, for example 1.570796 to
                // 1.5708.
                orientation = m_Compass.Orientation * (Math.PI / 180); // 正規化で道を求めているので念のためradに変換
                orientation = Angle.Normalization(orientation);

                // 秒単位に丸める
                orientation = Math.Round(orientation, 4);

                // 角度情報
                TSControl.TMeasureAngleData measureAngleData = GlobalData.TSControl.MeasureAngleData;

                // 角度情報に数値情報が含まれていない場合は処理終了
                if (measureAngleData.HA == Angle.DataEmpty || measureAngleData.VA == Angle.DataEmpty)
                {
                    if (Activity != null)
                    {
                        Activity.RunOnUiThread(async () =>
                        {
                            await MesBox.ShowErrorAsync("角度データが取得できませんでした。");
                            return;
                        });
                    }
                    return false;
                }

                // The record is created on first use. Both fields are overwritten, so a later init
                // replaces the earlier values.
                if (GlobalData.LockAndGo == null)
                {
                    GlobalData.LockAndGo = new LockAndGoInfo();
                }
                GlobalData.LockAndGo.Orientation = orientation;
                GlobalData.LockAndGo.OffsetAngle = measureAngleData;
            }
            else
            {
                // A NaN heading fails the init without showing a message.
                return false;
            }
            return true;
        }

        // 向きが安定しているか確認
        private async System.Threading.Tasks.Task<bool> CheckOrientation()
        {
            // Takes ORENTATIONCOUNT samples (10) spaced ORENTATIONSPAN apart, about one second in
            // total, and reports whether their spread is below MAXORENTATIONDIFF.
            if (m_Compass == null) { return false; }

            // 向きの値を保持するリスト
            List<double> sampleList = new List<double>();
            // 定数分データ取得を行う
            for (int count = 0; count < ORENTATIONCOUNT; count++)
            {
                // 向きの取得
                double orientationValue = m_Compass.Orientation;
                sampleList.Add(orientationValue);
                // 0.1秒待機
                await System.Threading.Tasks.Task.Run(() =>
                {
                    System.Threading.Thread.Sleep(ORENTATIONSPAN);
                });
            }

            // 取得したデータの最大値と最小値の差が３未満であれば
            // The heading wraps at ±180 (south); samples on both sides are moved onto one side first.
            double min = sampleList.Min();
            // Example: samples 179 and -179 give a spread of 358, which exceeds 180. Values below
            // min+180 = 1 get 360 added, so -179 becomes 181. The spread is then 2, which counts
            // as stable.
            if (sampleList.Max() - min > 180) { sampleList = sampleList.Select(v => v < min + 180 ? v + 360 : v).ToList(); }
            // The comparison is strict, so a spread of exactly 3 degrees counts as unstable.
            return Math.Abs(sampleList.Max() - sampleList.Min()) < MAXORENTATIONDIFF;
        }

        // ロックアンドGO
        private async System.Threading.Tasks.Task<bool> Work()
        {
            // 初期化情報を問い合わせ
            LockAndGoInfo info = GlobalData.LockAndGo;
            // With no init record, the user is told to initialize first. The button is restored
            // inside the UI callback.
            if (info == null)
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(async () =>
                    {
                        await MesBox.ShowErrorAsync("初期化が行われていません。オプションメニューの初期化から行ってください。");
                        SetOKButton();
                        return;
                    });
                }
                return false;
            }

            // A record that exists but lacks a heading or either angle is treated the same as a
            // missing one.
            if (double.IsNaN(info.Orientation)
                    || info.OffsetAngle.HA == Angle.DataEmpty
                    || info.OffsetAngle.VA == Angle.DataEmpty)
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(async () =>
                    {
                        await MesBox.ShowErrorAsync("初期化が行われていません。オプションメニューの初期化から行ってください。");
                        SetOKButton();
                        return;
                    });
                }
                return false;
            }

            // 向きの値が安定しているか確認
            if (!await CheckOrientation())
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(async () =>
                    {

                        await MesBox.ShowErrorAsync("方位角が安定していません。再度、実行して下さい。");
                        SetOKButton();
                        return;
                    });
                }
                return false;
            }

            // The current heading is converted the same way as in Init, so both values are on the
            // same scale.
            double nowOrientation = m_Compass.Orientation * (Math.PI / 180);

            if (double.IsNaN(nowOrientation) == false)
            {
                // After normalizing and rounding, the difference info.Orientation − nowOrientation
                // is subtracted from the stored HA. For example, stored 1.0000 and current 0.8000
                // give a target of HA − 0.2000, with the stored VA unchanged. TurnTo runs on the
                // thread pool.
                nowOrientation = Angle.Normalization(nowOrientation);
                // 秒単位に丸める
                nowOrientation = Math.Round(nowOrientation, 4);
                // 初期化データとの差分
                double diffOrientation = info.Orientation - nowOrientation;

                // モータを回して機械NLに持ってくる
                // 機械(NL)基準なので前面差分を足す
                if (await System.Threading.Tasks.Task.Run<bool>(() => GlobalData.TSControl.TurnTo(info.OffsetAngle.HA - diffOrientation, info.OffsetAngle.VA)) == true)
                {

                    // サーチ
                    if (m_SearchInstance == null)
                    {
                        // The search view is created once and reused on later runs. Its window is
                        // reset on every run.
                        m_SearchInstance = new UtilitySearchView(GlobalData.TSControl);

                    }
                    m_SearchInstance.ViewHA.Item = SEARCHHA * (Math.PI / 180);
                    m_SearchInstance.ViewVA.Item = SEARCHVA * (Math.PI / 180);

                    // The dialog runs DoSearch, and its cancel button goes to cancelEvent. The
                    // button stays locked until DoSearch finishes.
                    Progress = new CustomProgressDialog(Activity, string.Empty, cancelEvent);
                    Progress.Message = AppResources.CommonMessage_ProgressSearching;
                    Progress.Show(DoSearch);
                    return true;
                }

            }
            // Reached when the heading is NaN or TurnTo does not report success. The button is
            // restored here.
            SetOKButton();
            return true;
        }

        // 検索
        private async void DoSearch()
        {
            try
            {
                // Search returns whether it was cancelled. A cancelled search finishes the module;
                // otherwise the button is restored on the UI thread.
                bool _canceled = await m_SearchInstance.Search(true);
                // The dialog is dismissed only if it is still showing, and the reference is
                // cleared.
                if (Progress != null && Progress.IsShowing)
                {
                    Progress.Dismiss();
                    Progress = null;
                }
                if (_canceled)
                {
                    FinishModule();
                }
                else if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        SetOKButton();
                        return;
                    });
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        // キャンセル時
        private async void cancelEvent(object sender, DialogClickEventArgs e)
        {
            try
            {
                // Asks the shared search view to stop the search that DoSearch is awaiting.
                await m_SearchInstance.SearchCancel();
            }
            catch (Exception e1)
            {
                MesBox.ShowUnexpected(e1);
            }
        }

        #endregion

        #region 終了時の処理

        // ビュー破棄
        public override void OnDestroy()
        {
            // Releases the button, image and compass, turns off angle updates, and calls the base
            // method last.
            try
            {
                // ボタン
                if (m_ButtonOK != null)
                {
                    m_ButtonOK.Dispose();
                    m_ButtonOK = null; ;
                }
                // コンテンツ
                if (m_Image != null)
                {
                    // The drawable is detached before the ImageView is disposed.
                    m_Image.SetImageDrawable(null);
                    m_Image.Dispose();
                    m_Image = null;
                }

                // コンパスサービスの解放
                if (m_Compass != null)
                {
                    m_Compass.UninitializeCompass();
                }

                if (GlobalData.TSControl != null)
                {
                    GlobalData.TSControl.AngleUpdateEnabled = false;
                }

                base.OnDestroy();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        #endregion
        public override void OnPause()
        {
            try
            {
                base.OnPause();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        #region オプションボタン

        // アイテム選択時
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                // メニューアイテム
                OptionMenuItem item = OptionMenuItem.Init;
                // GetMenuItem overwrites item with the chosen entry. Init starts a new instance of
                // this fragment with Bool set to true, which is init mode.
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    switch (item)
                    {
                        case OptionMenuItem.Init:
                            ParcelableData prm = new ParcelableData();
                            prm.Bool = true;
                            StartFragment(typeof(UtilityLockAndGoFragment), prm);
                            break;

                        case OptionMenuItem.Compass:
                            StartFragment(typeof(UtilityCompassFragment));
                            break;

                        case OptionMenuItem.JoyStick:
                            StartFragment(typeof(UtilityJoystickTabFragment));
                            break;
                    }
                }
            }
            catch (Exception e1)
            {
                MesBox.ShowUnexpected(e1);
            }
        }

        // オプションメニュー
        public List<SelectItemData> OptionMenu()
        {
            List<SelectItemData> menuItems = new List<SelectItemData>();

            // In init mode the menu holds only Compass.
            if (!m_IsInit)
            {
                // 初期化
                SelectItemData.AddMenuItem(AppResources.MainMenu_Utility_Initialization, OptionMenuItem.Init, ref menuItems);
                // ジョイステック
                SelectItemData.AddMenuItem(AppResources.MainMenu_Utility_Joystick, OptionMenuItem.JoyStick, ref menuItems);
            }
            // コンパス
            SelectItemData.AddMenuItem(AppResources.MainMenu_Utility_Compass, OptionMenuItem.Compass, ref menuItems);
            return menuItems;
        }

        #endregion


    }
}
