/*
 * Backs the joystick settings screen: two ViewTime pickers for small- and large-arrow speed and a
 * switch for reverse rotation. OnInitialzeView fills them from JoystickSettingPrmIO and records
 * the shown speeds in _SmallAcc and _LargeAcc; DoWork writes the control values back. Each speed
 * change handler enforces small ≤ large. When a change breaks that rule it shows an error naming a
 * rounded limit, puts the changed control back to its last accepted value and raises OnItemChaged.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class JoystickSettingView : BaseView
    {
        #region define
        /// <summary>
        /// Passed to the ViewTime constructors and used to round the limit suggested in the error
        /// messages.
        /// </summary>
        private const int _SmallCoefficient = 5;
        private const int _LargeCoefficient = 10;
        #endregion
        #region public event
        /// <summary>
        /// Raised with a null sender after a speed is reverted, so a subscriber can refresh what it
        /// shows.
        /// </summary>
        public EventHandler OnItemChaged;
        #endregion
        #region private member
        /// <summary>
        /// Last accepted speeds; a rejected change restores these. OnInitialzeView replaces the
        /// starting 1s.
        /// </summary>
        private int _SmallAcc = 1;
        private int _LargeAcc = 1;
        #endregion
        #region constructor
        public JoystickSettingView()
        {
            Initialize();
        }
        /// <summary>
        /// 部品の初期化処理を行います。
        /// </summary>
        private void Initialize()
        {
            // リスト生成
            ViewList = new List<BaseViewObject>();

            LayoutType = LayoutType.Setting;

            // 小矢印加速度
            ViewSmallAcc = new ViewTime(1, _LargeCoefficient, _SmallCoefficient, string.Empty);
            ViewSmallAcc.SelectedChanged += OnSmallAcc_SelectedChanged;
            ViewSmallAcc.TextMain = "速度(小矢印)";
            ViewList.Add(ViewSmallAcc);
            // 大矢印加速度
            ViewLargeAcc = new ViewTime(1, _LargeCoefficient, _LargeCoefficient, string.Empty);
            ViewLargeAcc.SelectedChanged += OnLargeAcc_SelectedChanged;
            ViewLargeAcc.TextMain = "速度(大矢印)";
            ViewList.Add(ViewLargeAcc);

            // 逆回転
            ViewIsReverse = new ViewBool();
            ViewIsReverse.TextMain = "逆回転";
            ViewList.Add(ViewIsReverse);
        }
        #region 小矢印加速度チャンジ
        /// <summary>
        /// 小矢印加速度チャンジの処理を行います。
        /// </summary>
        private async void OnSmallAcc_SelectedChanged(object sender, EventArgs e)
        {
            // Ignore changes before both controls exist or while either speed is still 0.
            if (ViewSmallAcc == null || ViewLargeAcc == null) return;
            if (ViewSmallAcc.Item == 0 || ViewLargeAcc.Item == 0) return;

            int small = ViewSmallAcc.Item;
            int large = ViewLargeAcc.Item;

            // Example: small 35, large 30 gives 35/10 = 3.5, rounded away from zero to 4, times 10
            // = 40, so the message asks for a large speed of at least 40.
            if (small > large)
            {
                double tmpData = small / (double)_LargeCoefficient;
                tmpData = Math.Round(tmpData, MidpointRounding.AwayFromZero);
                tmpData = tmpData * _LargeCoefficient;
                await MesBox.ShowErrorAsync(string.Format("速度(大矢印)より速い速度が設定されています。\n速度(大矢印)を{0}以上に設定して下さい",
                    tmpData.ToString()));
                // Undoes the rejected change by restoring the last accepted small speed.
                ViewSmallAcc.Item = _SmallAcc;
                if (OnItemChaged != null) OnItemChaged(null, new EventArgs());
                return;
            }
            // Only a value that passes the check becomes the new fallback.
            _SmallAcc = ViewSmallAcc.Item;
        }
        #endregion
        #region 大矢印加速度チャンジ
        /// <summary>
        /// 大矢印加速度チャンジの処理を行います。
        /// </summary>
        private async void OnLargeAcc_SelectedChanged(object sender, EventArgs e)
        {
            if (ViewSmallAcc == null || ViewLargeAcc == null) return;
            if (ViewSmallAcc.Item == 0 || ViewLargeAcc.Item == 0) return;

            int small = ViewSmallAcc.Item;
            int large = ViewLargeAcc.Item;

            // Example: small 20, large 12 gives 12/5 = 2.4, rounded to 2, times 5 = 10, so the
            // message asks for a small speed of at most 10.
            if (small > large)
            {
                double tmpData = large / (double)_SmallCoefficient;
                tmpData = Math.Round(tmpData, MidpointRounding.AwayFromZero);
                tmpData = tmpData * _SmallCoefficient;
                await MesBox.ShowErrorAsync(string.Format("速度(小矢印)より遅い速度が設定されています。\n速度(小矢印)を{0}以下に設定して下さい",
                    tmpData.ToString()));
                // Undoes the rejected change by restoring the last accepted large speed.
                ViewLargeAcc.Item = _LargeAcc;
                if (OnItemChaged != null) OnItemChaged(null, new EventArgs());
                return;
            }
            // Records the accepted large speed as the new fallback.
            _LargeAcc = ViewLargeAcc.Item;
        }
        #endregion
        #endregion
        #region public member
        /// <summary>
        /// 小矢印加速度を取得または設定
        /// </summary>
        public ViewTime ViewSmallAcc { get; private set; }
        /// <summary>
        /// 大矢印加速度を取得または設定
        /// </summary>
        public ViewTime ViewLargeAcc { get; private set; }
        /// <summary>
        /// 逆回転を取得または設定
        /// </summary>
        public ViewBool ViewIsReverse { get; private set; }
        #endregion
        #region public method
        #region 画面初期化処理
        /// <summary>
        /// 画面初期化処理。
        /// </summary>
        public override void OnInitialzeView()
        {
            // パラメータ取得
            JoystickSettingPrmIO prm = new JoystickSettingPrmIO();
            prm.Read();
            // 表示
            this.ViewSmallAcc.Item = prm.SmallAcceleration;
            // Takes the value back from the control, so the fallback matches what is shown.
            _SmallAcc = this.ViewSmallAcc.Item;
            this.ViewLargeAcc.Item = prm.LargeAcceleration;
            _LargeAcc = this.ViewLargeAcc.Item;

            this.ViewIsReverse.Item = prm.IsReverse;
        }
        #endregion
        #region データ設定
        /// <summary>
        /// アプリケーション設定書き込みを行います。
        /// </summary>
        /// <returns>アプリケーション設定書き込み成功：true</returns>
        public bool DoWork()
        {
            // パラメータ取得
            JoystickSettingPrmIO prm = new JoystickSettingPrmIO();
            // Read, then overwrite each field, then Write: a read-modify-write of the stored
            // settings.
            prm.Read();
            // パラメータ設定
            prm.SmallAcceleration = this.ViewSmallAcc.Item;
            prm.LargeAcceleration = this.ViewLargeAcc.Item;
            prm.IsReverse = this.ViewIsReverse.Item;

            // アプリケーション設定書き込み
            prm.Write();
            // Always true; failures in Write are not reported here.
            return true;
        }
        #endregion
        #endregion
    }
}
