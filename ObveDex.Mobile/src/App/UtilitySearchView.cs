/*
 * Runs a prism search on the total station and keeps the search range settings. SearchPrmIO stores
 * the vertical and horizontal search angles in the registry. The view loads them in
 * OnInitialzeView and saves them again at the start of each search. Search rejects non-prism
 * targets, starts the instrument's search and polls it every 500 ms in CheckSearchFinshed. That
 * loop ends when the operation finishes, when five sampled angles match, or on cancel. A short
 * wait for target lock follows, with optional autofocus. Errorcode carries the reason between
 * these steps (1 cancel, 2 non-prism, 3 lock failed). SearchCancel raises IsCancel and waits until
 * the polling loop clears SearchOperation.
 */
using System.Threading.Tasks;
using System.Threading;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    #region SearchPrmIO
    /// <summary>
    /// SearchPrmIO
    /// </summary>
    class SearchPrmIO
    {
        /// <summary>
        /// Value names under the Settings\Search key.
        /// </summary>
        private const string RegSearchVA = "SearchVA";
        private const string RegSearchHA = "SearchHA";
        #region property
        /// <summary>
        /// 垂直角を取得または指定する
        /// </summary>
        public Angle SearchVA { get; set; }
        /// <summary>
        /// 水平角を取得または指定する
        /// </summary>
        public Angle SearchHA { get; set; }
        #endregion
        #region IReadWriteItem メンバ
        /// <summary>
        /// DefaultValue supplies the angles used when no value is stored.
        /// </summary>
        public void Read()
        {
            SearchVA = RegistryMgr.GetValue(RegKeyName, RegSearchVA, DefaultValue.SearchVA);
            SearchHA = RegistryMgr.GetValue(RegKeyName, RegSearchHA, DefaultValue.SearchHA);
        }

        public void Write()
        {
            RegistryMgr.SetValue(RegKeyName, RegSearchVA, SearchVA);
            RegistryMgr.SetValue(RegKeyName, RegSearchHA, SearchHA);
        }
        #endregion
        #region private property
        /// <summary>
        /// キー情報名称を取得
        /// </summary>
        private static string RegKeyName { get { return (@"Settings\Search"); } }
        #endregion

        private class DefaultValue
        {
            public static readonly Angle SearchVA = (Angle)Angle.DmsToRadian(108000);
            public static readonly Angle SearchHA = (Angle)Angle.DmsToRadian(36000);
        }
    }
    #endregion

    /// <summary>
    /// 捜索クラス
    /// </summary>
    public class UtilitySearchView : BaseView
    {
        #region enum
        /// <summary>
        /// JoyStick is an alias of Joystick with the same value 0, so either name selects the same
        /// item.
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary> ジョイスティック </summary>
            Joystick = 0,
            // Names the Android screens use.
            JoyStick = Joystick,
        }
        #endregion
        #region constructor
        public UtilitySearchView(TSControl tsControl)
        {
            this.TSControl = tsControl;
            Initialize();
        }
        /// <summary>
        /// 部品の初期化処理を行います。
        /// </summary>
        private void Initialize()
        {
            // リスト生成
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            LayoutType = Mobile.Common.LayoutType.Normal;
            // 鉛直角(VA)
            this.ViewVA = new ViewAngle();
            this.ViewVA.TextMain = Properties.Resources.UtilityHardwareSearch_VA;
            // Both inputs get the same allowed range.
            this.ViewVA.Min = Angle.DmsToRadian(7200);
            this.ViewVA.Max = Angle.DmsToRadian(180000);
            ViewList.Add(this.ViewVA);
            // 水平角(HA)
            this.ViewHA = new ViewAngle();
            this.ViewHA.TextMain = Properties.Resources.UtilityHardwareSearch_HA;
            this.ViewHA.Min = Angle.DmsToRadian(7200);
            this.ViewHA.Max = Angle.DmsToRadian(180000);
            ViewList.Add(this.ViewHA);
        }
        #endregion
        #region private property
        /// <summary>
        /// 捜索操作を取得または設定
        /// </summary>
        private TsSearchOperation SearchOperation { get; set; }
        /// <summary>
        /// キャンセルフラグを取得または設定
        /// </summary>
        private bool IsCancel { get; set; }
        /// <summary>
        /// TSControlを取得または設定
        /// </summary>
        private TSControl TSControl { get; set; }
        /// <summary>
        /// エラーコードを取得または設定
        /// </summary>
        private int Errorcode { get; set; }
        #endregion
        #region public member
        /// <summary>
        /// 鉛直角(VA)を取得または設定
        /// </summary>
        public ViewAngle ViewVA { get; private set; }
        /// <summary>
        /// 水平角(HA)を取得または設定
        /// </summary>
        public ViewAngle ViewHA { get; private set; }
        #endregion
        #region public method
        #region 捜索
        /// <summary>
        /// 捜索を行います。
        /// </summary>
        public async Task<bool> Search(bool isConfirmLocked = true)
        {
            if (await SearchMain(isConfirmLocked))
            {
                Sound.Play(Sound.CommonSound.TSC2_SearchCompleted);
                await MesBox.ShowOKAsync(Properties.Resources.UtilityHardwareSearchMessage_Succsess);
                return (true);
            }
            else
            {
                // Only codes 2 and 3 get a message; a cancel (1) or an early false (0) returns
                // quietly.
                switch (Errorcode)
                {
                    case 2: // プリズム以外
                        MesBox.ShowWarning(Properties.Resources.UtilityHardwareSearchMessage_FailedNonPrism);
                        break;
                    case 3: // 補足失敗
                        MesBox.ShowWarning(Properties.Resources.UtilityHardwareSearchMessage_Failed);
                        break;
                    default:
                        break;
                }
            }

            return (false);
        }

        #region doWork
        /// <summary>
        /// 捜索の本体処理を行います。
        /// </summary>
        private async Task<bool> SearchMain(bool isConfirmLocked = true)
        {
            //  パラメータ書込
            SearchPrmIO prm = new SearchPrmIO();
            prm.Read();
            prm.SearchVA = ViewVA.Item;
            prm.SearchHA = ViewHA.Item;
            // The entered range is saved before any target or connection check, so it is kept even
            // when the search cannot run.
            prm.Write();

            HardwarePrmIO prmHardware = new HardwarePrmIO();
            // Only AutoFocus is used, after a successful lock.
            prmHardware.Read();

            if (TSControl == null)
                return (false);
            // Reset on each run so a code from an earlier search is not reported; this comes after
            // the null check, so a null TSControl leaves the old code in place.
            Errorcode = 0;
            IsCancel = false;
            // A non-prism target ends with code 2 before the instrument moves.
            if (TSControl.TargetType == TSControl.MsrTarget.TARGET_DR)
            {
                Errorcode = 2; // プリズム以外はエラー表示
                return (false);
            }
            TSControl.TConnectionState state = this.TSControl.ConnectionState;
            if (state == TSControl.TConnectionState.Connected)
            {
                // Angle updates stay on while CheckSearchFinshed samples MeasureAngleData and are
                // switched off on both ways out.
                TSControl.AngleUpdateEnabled = true;
                // Starting angles, which CheckSearchFinshed returns to when the search is
                // cancelled.
                Angle HA = TSControl.MeasureAngleData.HA;
                Angle VA = TSControl.MeasureAngleData.VA;
                // 捜索
                SearchOperation = TSControl.Search(ViewHA.Item, ViewVA.Item);
                // False here means cancelled or no operation; Errorcode is already 1 or unchanged.
                if (!(await CheckSearchFinshed(HA, VA)))
                {
                    TSControl.AngleUpdateEnabled = false;
                    return (false);
                }
                TSControl.AngleUpdateEnabled = false;
                // Search finishing does not mean a prism was found; lock is checked separately.
                if (await IsTargetLocked(TSControl))
                {
                    // オートフォーカスフル調整
                    if (isConfirmLocked && prmHardware.AutoFocus)
                        Communications.TSControl.FocusAutoAdjustmentNoThread();
                    return (true);
                }
                // Code 3 when the target did not lock within IsTargetLocked's wait.
                Errorcode = 3; // 補足失敗
            }
            return (false);
        }

        #region CheckSearchFinshed
        /// <summary>
        /// 捜索完了チェックを行います。
        /// </summary>
        /// <param name="originalHA"></param>
        /// <param name="originalVA"></param>
        /// <returns></returns>
        private async Task<bool> CheckSearchFinshed(Angle originalHA, Angle originalVA)
        {
            TSControl tsControl = this.TSControl;
            if ((tsControl != null) && (this.SearchOperation != null))
            {
                // Five-slot ring buffers of rounded angles; five equal samples in a row count as
                // the instrument having stopped.
                Angle[] checkDataHA = new Angle[5];
                Angle[] checkDataVA = new Angle[5];
                int ringCount = 0;
                // timeCount delays sampling: it climbs from 0 to 21 over 21 polls (about 10.5 s at
                // 500 ms) before the first reading is taken.
                int timeCount = 0;
                for (int index = 0; index < checkDataHA.Length; index++)
                {
                    checkDataHA[index] = Angle.DataEmpty;
                    checkDataVA[index] = Angle.DataEmpty;
                }
                while (!this.SearchOperation.IsFinished())
                {
                    if (this.IsCancel)
                    {
                        // キャンセルフラグ＝ＯＮの場合
                        // 捜索が終わっていない場合
                        while (!this.SearchOperation.IsFinished())
                        {
                            // 捜索が終わるまで待つ
                        }
                        TurnTo(tsControl, originalHA, originalVA);
                        // Clearing SearchOperation is what releases SearchCancel's wait loop.
                        this.SearchOperation = null;

                        // 捜索キャンセル
                        this.Errorcode = 1;
                        return (false);
                    }
                    else
                    {
                        if (timeCount > 20)
                        {
                            Angle tempHA = tsControl.MeasureAngleData.HA;
                            Angle tempVA = tsControl.MeasureAngleData.VA;

                            // Readings are compared only after RoundCalc.Round, so only values
                            // equal after rounding count as the same.
                            checkDataHA[ringCount % checkDataHA.Length] = RoundCalc.Round(tempHA);
                            checkDataVA[ringCount % checkDataVA.Length] = RoundCalc.Round(tempVA);
                            // Wraps to 0 instead of overflowing; the modulo keeps the write slot
                            // within 0–4 either way.
                            if (ringCount == int.MaxValue)
                                ringCount = 0;
                            else
                                ringCount++;
                            // Slots 0 and 4 both filled means at least five samples have been
                            // taken, about 2.5 s after sampling began.
                            if ((checkDataHA[0] != Angle.DataEmpty)
                                && (checkDataHA[checkDataHA.Length - 1] != Angle.DataEmpty))
                            {
                                bool isSame = true;
                                for (int index = 1; index < checkDataHA.Length; index++)
                                {
                                    if ((checkDataHA[0] != checkDataHA[index])
                                        || (checkDataVA[0] != checkDataVA[index]))
                                    {
                                        isSame = false;
                                        break;
                                    }
                                }
                                // Steady angles end the search early: the operation is cancelled
                                // and success is returned, so lock is judged by IsTargetLocked.
                                if (isSame)
                                {
                                    SearchOperation.Cancel();
                                    this.SearchOperation = null;
                                    return (true);
                                }
                            }
                        }
                        else
                            timeCount++;
                    }
                    // Sleeps on a worker thread so the await gives control back between polls.
                    await Task.Run( () => { 
                        Thread.Sleep(500); });
                }
                // Normal completion also clears SearchOperation so SearchCancel stops waiting.
                this.SearchOperation = null;
                return (true);
            }

            // False with Errorcode unchanged when there is no instrument or no running operation.
            return (false);
        }
        #endregion
        #region IsTargetLocked
        /// <summary>
        /// プリズムロックチェックを行います。
        /// </summary>
        /// <param name="tsControl"></param>
        /// <returns></returns>
        private static async Task<bool> IsTargetLocked(TSControl tsControl)
        {
            if (tsControl != null)
            {
                int count = 0;
                // Up to 10 checks 100 ms apart, about 1 s in all. Example: lock seen on the third
                // check returns true after two sleeps (200 ms).
                while (tsControl.IsTargetIdLocked != true)
                {
                    if (count == 10)
                    {
                        return (false);
                    }
                    await Task.Run( () => { 
                        Thread.Sleep(100); });
                    count++;
                }
                return (true);
            }

            return (false);
        }

        #endregion
        #region TurnTo
        /// <summary>
        /// 指定した角度へ回転します。
        /// </summary>
        /// <param name="tsControl"></param>
        /// <param name="originalHA"></param>
        /// <param name="originalVA"></param>
        private static void TurnTo(TSControl tsControl, Angle originalHA, Angle originalVA)
        {
            // 視準していた場所へ戻す
            if ((tsControl != null)
                && (originalHA.HasValue)
                && (originalVA.HasValue)
                && (tsControl.ConnectionState == TSControl.TConnectionState.Connected))
            {
                tsControl.TurnTo(originalHA, originalVA);
            }
        }
        #endregion
        #endregion
        #endregion
        #region 捜索キャンセル
        /// <summary>
        /// 捜索キャンセルを行います。
        /// </summary>
        public async Task SearchCancel()
        {
            // Sets the flag, then waits until CheckSearchFinshed clears SearchOperation. The wait
            // ends when that loop leaves on any path. Exceptions are ignored.
            try
            {
                // With no running search this returns at once.
                if (SearchOperation != null)
                {
                    IsCancel = true;
                    this.SearchOperation.Cancel();
                    // Polls every 100 ms until CheckSearchFinshed, on any of its exits, sets
                    // SearchOperation to null.
                    while (SearchOperation != null)
                    {
                        await Task.Run( () => { 
                            Thread.Sleep(100); });
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
        #region 画面初期化処理
        /// <summary>
        /// 画面初期化処理。
        /// </summary>
        public override void OnInitialzeView()
        {
            SearchPrmIO prm = new SearchPrmIO();
            prm.Read();
            // Shows the stored range, or the defaults when none was saved.
            ViewVA.Item = prm.SearchVA;
            ViewHA.Item = prm.SearchHA;
        }
        #endregion
        #endregion
    }
}
