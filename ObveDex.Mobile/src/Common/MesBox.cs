/*
 * Shows modal dialogs, toasts and sounds on the UI thread of the static Activity, and appends
 * unexpected exceptions to a rotating pair of error text files. The async methods build an
 * AlertDialog whose buttons complete a TaskCompletionSource; if that path fails, they fall back to
 * the blocking variants. Each blocking call makes its own MesBox instance, shows the dialog with
 * that instance's callbacks, and parks the calling thread on an AutoResetEvent until a button sets
 * it. Timed toasts use the nested CustomToast, whose latest instance is kept in a static field for
 * cancelling and for IsToasting.
 */
using System;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using System.Threading.Tasks;
using Android.Graphics;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.App;
using Properties = ObveDex.Mobile.App.Properties;
using System.Threading;
using System.IO;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// メッセージボックス。
    /// </summary>
    public class MesBox
    {
        /// <summary>
        /// メッセージ処理完了待ちイベント。
        /// </summary>
        private AutoResetEvent m_AutoReset;
        /// <summary>
        /// OKボタンが押されたか。
        /// </summary>
        private bool m_IsOKClicked;
        /// <summary>
        /// 想定外に連続したメッセージ表示しないようにするために使用する。
        /// </summary>
        private static CustomToast m_CustomToast = null;

        /// <summary>
        /// 親アクティビティ。
        /// </summary>
        public static Activity Activity { get; set; }
        /// <summary>
        /// TSControl
        /// </summary>
        public static TSControl TSControl { get; set; } = null;

        /// <summary>
        /// 警告メッセージ
        /// </summary>
        /// <param name="message">メッセージ。</param>
        public static void ShowWarning(string message)
        {
            // The warning caption also makes ShowAsync play the TSC2_SearchCompleted sound.
            ShowMain(message, Properties.Resources.CommonMessageCaption_Warning);
        }
        /// <summary>
        /// メッセージ表示。
        /// </summary>
        /// <param name="message">メッセージ。</param>
        /// <param name="caption">キャプション。</param>
        private static void ShowMain(string message, string caption)
        {
            // With no Activity nothing is shown. The dialog's result is discarded, so the caller
            // is not told which button was pressed.
            if (Activity != null)
            {
                Activity.RunOnUiThread(async () => await ShowAsync(message, caption,
                    AppResources.CommonCaption_OK, string.Empty, null, null));
            }
        }
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        /// <param name="message">メッセージ。</param>
        public static void ShowError(string message)
        {
            ShowMain(message, Properties.Resources.CommonMessageCaption_Error);
        }
        /// <summary>
        /// 予期しない異常を発見したときにメッセージ表示する。
        /// </summary>
        /// <param name="exp">例外。</param>
        public static void ShowUnexpected(Exception exp)
        {
            string message;
            try
            {
                // A null exception writes nothing. Every failure inside, from the version lookup
                // to the file write, is swallowed, so this method never throws to its caller.
                if (exp != null)
                {
                    // 発生時刻を記録
                    DateTime now = DateTime.Now;
                    // Local time as year, month, day, hour, minute and second joined by hyphens;
                    // the year is padded to 4 digits and the other parts to 2.
                    message = string.Format("{0}-{1}-{2}-{3}-{4}-{5}", now.Year.ToString("0000"), now.Month.ToString("00"),
                        now.Day.ToString("00"), now.Hour.ToString("00"), now.Minute.ToString("00"), now.Second.ToString("00")) + "\n";

                    // バージョン情報をログに記録
                    string sMajor    = string.Empty;
                    string sMinor    = string.Empty;

                    // The version line is added only when Utility.GetVersion reports success.
                    if (Utility.GetVersion(ref sMajor, ref sMinor) == true)
                    {
                        message += string.Format("LANDRiV Pro Ver:{0}.{1}", sMajor, sMinor) + "\n";
                    }
                    // Debug Info Module
                    if (exp.StackTrace != null)
                    {
                        // The stack trace comes before the exception message, and each part ends
                        // with "\n".
                        message += exp.StackTrace + "\n";
                    }

                    // Debug Logging.
                    if (exp.Message != null)
                    {
                        message += exp.Message + "\n";
                    }
                    //------------------------------
                    // ファイルがない時は、error.txtで作成する。
                    // 両方とも32Kを超えている場合は、更新日の古い方を新規作成する。
                    string path = GetErrorFile();
                    // Appended in Shift_JIS to the file GetErrorFile picks. If that returns an
                    // empty path, AppendAllText throws and the catch below drops the report.
                    File.AppendAllText(path, message, System.Text.Encoding.GetEncoding("Shift_Jis"));
                    Utility.ScanFile(path);
                    //------------------------------
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// エラーファイル取得
        /// </summary>
        /// <returns>エラーファイルのパス。</returns>
        private static string GetErrorFile()
        {
            string retErrorFile;
            try
            {
                // Picks one of the two files and switches at _ErrorTextMaxSize, which is 32 * 1024
                // = 32768 bytes; any exception yields an empty string.
                if (_ErrorTextList.Length != 2)
                {
                    retErrorFile = string.Empty;
                }
                else
                {
                    // When neither file exists, writing starts with error.txt.
                    if ((File.Exists(_ErrorTextList[0]) == false) && (File.Exists(_ErrorTextList[1]) == false))
                    {
                        //error.txt
                        retErrorFile = _ErrorTextList[0];
                    }
                    else if ((File.Exists(_ErrorTextList[0]) == true) && (File.Exists(_ErrorTextList[1]) == false))
                    {
                        //error.txt か error1.txt
                        FileInfo fi = new FileInfo(_ErrorTextList[0]);
                        // When only error.txt exists it is kept while under 32768 bytes: at 20000
                        // bytes it stays in use, at 32768 writing moves to error1.txt.
                        retErrorFile = (fi.Length < _ErrorTextMaxSize) ? _ErrorTextList[0] : _ErrorTextList[1];
                    }
                    else
                    {
                        FileInfo fiError = new FileInfo(_ErrorTextList[0]);
                        FileInfo fiError1 = new FileInfo(_ErrorTextList[1]);
                        // diff < 0 means error.txt was written before error1.txt; newPath then
                        // names the earlier-written file and oldPath the later one.
                        int diff = fiError.LastWriteTime.CompareTo(fiError1.LastWriteTime);
                        string newPath = (diff < 0) ? _ErrorTextList[0] : _ErrorTextList[1];
                        string oldPath = (diff < 0) ? _ErrorTextList[1] : _ErrorTextList[0];
                        
                        // When both exceed 32768 bytes, the earlier-written file is deleted and
                        // returned so it starts fresh. For example, with error.txt at 40000 bytes
                        // written earlier and error1.txt at 35000 written later, error.txt is
                        // reused. Otherwise writing continues in the later-written file.
                        if ((fiError.Length > _ErrorTextMaxSize) && (fiError1.Length > _ErrorTextMaxSize))
                        {
                            File.Delete(newPath);
                            retErrorFile = newPath;
                        }
                        else
                        {
                            retErrorFile = oldPath;
                        }
                    }
                }
            }
            catch
            {
                retErrorFile = string.Empty;
            }
            return retErrorFile;
        }
        /// <summary>
        /// Index 0 is the first choice and index 1 the overflow; GetErrorFile checks that there are
        /// exactly two entries.
        /// </summary>
        private static readonly string[] _ErrorTextList =
        {
            Path.Combine(ConstantData.AppDownloadPath, "error.txt"),
            Path.Combine(ConstantData.AppDownloadPath, "error1.txt")
        };
        /// <summary>
        /// Size limit in bytes that GetErrorFile compares file lengths against.
        /// </summary>
        private static readonly int _ErrorTextMaxSize = 32 * 1024;

        /// <summary>
        /// メッセージ表示(OKのみのメッセージボックス表示系)(FREE画面増設対応で新規作成)
        /// </summary>
        /// <param name="message">メッセージ。</param>
        public static async Task<bool> ShowOKAsync(string message)
        {
            // The question caption means the acceptance sound plays, but ShowAsyncMain passes an
            // empty cancel caption; the result is true once OK is pressed.
            return await ShowAsyncMain(message, Properties.Resources.CommonMessageCaption_Question);
        }
        /// <summary>
        /// メッセージ表示。
        /// </summary>
        /// <param name="message">メッセージ。</param>
        /// <param name="caption">キャプション。</param>
        private static async Task<bool> ShowAsyncMain(string message, string caption)
        {
            // ShowAsync returns null after reporting its own failure. Awaiting that null task
            // throws, which lands in the catch and switches to the blocking variant on a new
            // MesBox.
            try
            {
                return await ShowAsync(message, caption,
                  AppResources.CommonCaption_OK, string.Empty, null, null);
            }
            catch
            {
                //UIThread外であることを想定
                MesBox mesbox = new MesBox();
                // Blocks the current thread until OK is pressed; the result is always true.
                return mesbox.ShowOKMainThread(message, caption);
            }
        }
        /// <summary>
        /// メッセージ表示。
        /// </summary>
        /// <param name="message">メッセージ。</param>
        /// <param name="caption">キャプション。</param>
        /// <param name="okButton">OKボタンキャプション</param>
        /// <param name="cancelButton">キャンセルボタンキャプション</param>
        /// <param name="funcOkClicked">OKボタンクリック処理</param>
        /// <param name="funcCancelClicked">キャンセルボタンクリック処理</param>
        private static Task<bool> ShowAsync(string message, string caption,
            string okButton, string cancelButton, EventHandler funcOkClicked, EventHandler funcCancelClicked)
        {
            // The returned task completes only from the button handlers, true for the positive
            // button and false for the negative one. Because the dialog is not cancelable, only a
            // button press closes it.
            TaskCompletionSource<bool> comp;

            try
            {
                comp = new TaskCompletionSource<bool>();
                AlertDialog.Builder alert = new AlertDialog.Builder(Activity);
                alert.SetTitle(caption);
                alert.SetMessage(message);
                alert.SetCancelable(false);
                alert.SetPositiveButton(okButton, (senderAlert, args) =>
                {
                    try
                    {
                        // The extra callback runs before the task completes, and it is what
                        // releases the blocking callers. Any exception from the callback or from a
                        // repeated SetResult is swallowed.
                        funcOkClicked?.Invoke(null, EventArgs.Empty);
                        comp?.SetResult(true);
                    }
                    catch
                    {
                    }
                });
                alert.SetNegativeButton(cancelButton, (senderAlert, args) =>
                {
                    try
                    {
                        funcCancelClicked?.Invoke(null, EventArgs.Empty);
                        comp?.SetResult(false);
                    }
                    catch
                    {
                    }
                });
                // The sound is chosen by comparing the caption with the resource strings: error
                // and warning share one sound, question has another, and any other caption is
                // silent.
                if ((caption == Properties.Resources.CommonMessageCaption_Error) || (caption == Properties.Resources.CommonMessageCaption_Warning))
                {
                    Sound.Play(Sound.CommonSound.TSC2_SearchCompleted);
                }
                else if (caption == Properties.Resources.CommonMessageCaption_Question)
                {
                    Sound.Play(Sound.CommonSound.Acceptation);
                }
                // The dialog is shown through a handler on the main looper, so it appears on a
                // later pass of the UI thread even when this code already runs there.
                Handler handler = new Handler(Looper.MainLooper);
                handler.Post(() =>
                {
                    alert.Show();
                });

                // Returned before the dialog appears; callers await it to learn the button choice.
                return comp.Task;
            }
            catch (Exception exp)
            {
                ShowUnexpected(exp);
                // On any failure the exception goes to ShowUnexpected and null is returned, which
                // the awaiting wrappers turn into their blocking fallback.
                return null;
            }
        }
        /// <summary>
        /// 警告メッセージ
        /// </summary>
        /// <param name="message">メッセージ。</param>
        public static async Task<bool> ShowWarningAsync(string message)
        {
            // Same path as ShowOKAsync but with the warning caption and sound; true once OK is
            // pressed.
            return await ShowAsyncMain(message, Properties.Resources.CommonMessageCaption_Warning);
        }
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        /// <param name="message">メッセージ。</param>
        public static async Task<bool> ShowErrorAsync(string message)
        {
            return await ShowAsyncMain(message, Properties.Resources.CommonMessageCaption_Error);
        }
        /// <summary>
        /// 問い合わせメッセージ
        /// </summary>
        /// <param name="message">メッセージ。</param>
        public static async Task<bool> ShowQuestionAsync(string message)
        {

            try
            {
                // Shows OK and Cancel; the awaited result is true for OK and false for Cancel.
                return await ShowAsync(message, Properties.Resources.CommonMessageCaption_Question,
                  AppResources.CommonCaption_OK, AppResources.CommonCaption_Cancel, null, null);
            }
            catch
            {
                //UIThread外であることを想定
                MesBox mesbox = new MesBox();
                // The fallback blocks the calling thread with the same question until a button is
                // pressed.
                return mesbox.ShowQuestionThreadMain(message, Properties.Resources.CommonMessageCaption_Question);
            }
        }
        /// <summary>
        /// 問い合わせメッセージ(非同期)
        /// オーバーロード未対応機能実装用
        /// </summary>
        /// <param name="message">メッセージ。</param>
        public static bool ShowQuestionThread(string message)
        {
            // Synchronous question: blocks until a button is pressed and returns true for OK.
            MesBox mesbox = new MesBox();
            return mesbox.ShowQuestionThreadMain(message, Properties.Resources.CommonMessageCaption_Question);
        }
        /// <summary>
        /// 問い合わせメッセージ(非同期)
        /// </summary>
        /// <param name="message">メッセージ。</param>
        /// <param name="caption">キャプション。</param>
        private bool ShowQuestionThreadMain(string message, string caption)
        {
            // Each call gets a new event on a fresh instance, so concurrent calls wait on separate
            // events and keep separate results. The dialog is shown through the UI thread, so
            // calling this on the UI thread would block the post that shows it.
            m_AutoReset = new AutoResetEvent(false);
            if (Activity != null)
            {
                // funcOkClicked and funcCancelClicked are bound to this instance and set
                // m_IsOKClicked before signalling.
                Activity.RunOnUiThread(async () => await ShowAsync(message, caption, 
                    AppResources.CommonCaption_OK, AppResources.CommonCaption_Cancel, funcOkClicked, funcCancelClicked));
            }
            // Waits with no timeout; only a button handler's Set releases it.
            m_AutoReset.WaitOne();//メッセージ処理完了まち

            return m_IsOKClicked;
        }
        /// <summary>
        /// OKボタンクリック処理。
        /// </summary>
        /// <param name="sender">送信元。</param>
        /// <param name="e">イベント引数。</param>
        private void funcOkClicked(object sender, EventArgs e)
        {
            // The result is stored before Set, so the waiting thread reads it after waking.
            m_IsOKClicked = true;
            //シグナルを発行する
            if(m_AutoReset != null)
            {
                m_AutoReset.Set();
            }
        }
        /// <summary>
        /// キャンセルボタンクリック処理。
        /// </summary>
        /// <param name="sender">送信元。</param>
        /// <param name="e">イベント引数。</param>
        private void funcCancelClicked(object sender, EventArgs e)
        {
            m_IsOKClicked = false;
            //シグナルを発行する
            if(m_AutoReset != null)
            {
                m_AutoReset.Set();
            }
        }
        /// <summary>
        /// 警告メッセージ
        /// </summary>
        /// <param name="message">メッセージ。</param>
        public static void ShowWarningThread(string message)
        {
            // Blocking warning that returns only after OK is pressed.
            MesBox mesbox = new MesBox();
            mesbox.ShowOKMainThread(message, Properties.Resources.CommonMessageCaption_Warning);
        }
        /// <summary>
        /// メッセージ表示。
        /// </summary>
        /// <param name="message">メッセージ。</param>
        /// <param name="caption">キャプション。</param>
        private bool ShowOKMainThread(string message, string caption)
        {
            // Uses the same wait scheme as ShowQuestionThreadMain but with only an OK callback, so
            // the returned value is always true.
            m_AutoReset = new AutoResetEvent(false);
            if (Activity != null)
            {
                Activity.RunOnUiThread(async () => await ShowAsync(message, caption,
                   AppResources.CommonCaption_OK, string.Empty, funcOkClicked, null));
            }
            m_AutoReset.WaitOne();//メッセージ処理完了まち
            return true;
        }
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        /// <param name="message">メッセージ。</param>
        public static void ShowErrorThread(string message)
        {
            MesBox mesbox = new MesBox();
            mesbox.ShowOKMainThread(message, Properties.Resources.CommonMessageCaption_Error);
        }

        /// <summary>
        /// トースト表示。
        /// </summary>
        /// <param name="message">メッセージ。</param>
        public static void ShowToast(string message)
        {
            // Without an Activity nothing is shown; otherwise ShowToastMain builds a long custom
            // toast on the UI thread.
            if (Activity != null)
            {
                Activity.RunOnUiThread(() => ShowToastMain(message));
            }
        }
        /// <summary>
        /// 時間指定しないトースト表示。
        /// </summary>
        /// <param name="message">メッセージ。</param>
        private static void ShowToastMain(string message)
        {
            // Builds a gray, padded TextView with white size-20 text as the toast's view. Each
            // call creates an untracked toast, so ShowToastCancel and IsToasting do not see it.
            TextView tv = new TextView(Activity);
            tv.SetPadding(20, 20, 20, 20);
            tv.Text = message;
            tv.TextSize = 20;
            tv.SetTextColor(Color.White);
            tv.SetBackgroundColor(Color.Gray);

            new Toast(Activity)
            {
                View = tv,
                Duration = ToastLength.Long
            }.Show();
        }


        /// <summary>
        /// トースト表示。
        /// </summary>
        /// <param name="message">メッセージ。</param>
        /// <param name="sound">サウンド。</param>
        public static void ShowToast(string message, Sound.CommonSound sound)
        {
            if (Activity != null)
            {
                // The sound plays first, and the toast follows in the same UI-thread callback.
                Activity.RunOnUiThread(() => 
                {
                        Sound.Play(sound); 
                        ShowToastMain(message); 
                });
            }
        }

        /// <summary>
        /// データ記録メッセージ表示
        /// </summary>
        public static void ShowRecordMessage()
        {

            // ガイド点記録時はトラックライトを一時点灯して通知する
            InportExportPrmIO prm = new InportExportPrmIO();
            // The InportExportPrmIO settings are read again on each call to check RecordGuide.
            prm.Read();
            if (prm.RecordGuide && TSControl != null)
            {
                // The light is flashed only when the instrument is connected and its light is off,
                // so a light that is already on is left alone.
                if ( (TSControl.ConnectionState == TSControl.TConnectionState.Connected) 
                    && (TSControl.Tracklight == TSControl.TracklightSwitch.OFF))
                {
                    TSControl.Tracklight = TSControl.TracklightSwitch.LOW;
                    // Sleeps the calling thread for 500 ms between LOW and OFF, so when the flash
                    // happens this method blocks for half a second before the toast.
                    Thread.Sleep(500);
                    TSControl.Tracklight = TSControl.TracklightSwitch.OFF;
                }
            }

            ShowToast(Properties.Resources.CommonMessage_RecordData, Sound.CommonSound.SKY_Stt);
        }

        /// <summary>
        /// 生データ出力メッセージ表示
        /// </summary>
        public static void ShowRecordRawDataMessage(TSRawData tsRawData)
        {
            //距離データがなければ、角度データとして記録した旨を通知する。
            ShowToast((tsRawData == null || tsRawData.SlopeDistance == Distance.DataEmpty) ?
                Properties.Resources.CommonMessage_RecordAngleData : 
                Properties.Resources.CommonMessage_RecordRawData,
                Sound.CommonSound.SKY_Stt);
        }

        /// <summary>
        /// データ記録メッセージ表示
        /// </summary>
        public static void ShowRecordLogMessage()
        {
            ShowToast(Properties.Resources.CommonMessage_RecordLog, Sound.CommonSound.SKY_Stt);
        }


        /// <summary>
        /// 器械高観測完了メッセージ表示
        /// </summary>
        public static void ShowStationSetupMessage()
        {
            ShowToast(Properties.Resources.StationMessage_Complete, Sound.CommonSound.SKY_Stt);
        }

        /// <summary>
        /// 時刻指定できるトースト表示
        /// </summary>
        /// <param name="message">メッセージ。</param>
        /// <param name="dispTime">表示時間。</param>
        public static void ShowToast(string message, int dispTime)
        {
            // dispTime is in milliseconds: CustomToast compares it with 2000 and sleeps for that
            // long.
            if (Activity != null)
            {
                Activity.RunOnUiThread(() => ShowToastMain(message, dispTime));
            }
        }
        /// <summary>
        /// 時刻指定できるトースト表示
        /// </summary>
        /// <param name="message">メッセージ。</param>
        /// <param name="dispTime">表示時間。</param>
        private static void ShowToastMain(string message, int dispTime)
        {
            // The new CustomToast replaces the static reference without cancelling the previous
            // one, so ShowToastCancel and IsToasting reach only the most recent timed toast.
            m_CustomToast = new CustomToast(Activity, message, dispTime);
            m_CustomToast.Show();
        }

        /// <summary>
        /// 表示中の時刻指定トースト表示キャンセル。
        /// </summary>
        public static void ShowToastCancel()
        {
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    // Cancel hides the current toast and removes pending repeat posts; if no timed
                    // toast has been shown yet, nothing happens.
                    if (m_CustomToast != null)
                    {
                        m_CustomToast.Cancel();
                    }
                });
            }
        }
        /// <summary>
        /// トースト表示中を問い合わせる。
        /// </summary>
        /// <returns>trueならトースト表示中、falseならトースト非表示中。</returns>
        public static bool IsToasting
        {
            // True while the latest timed toast still has showings counted in its Count.
            get { return (m_CustomToast != null) && (m_CustomToast.IsToasting); }
        }

        /// <summary>
        /// 時刻指定できるトーストクラス。
        /// </summary>
        private class CustomToast : AsyncTask, Java.Lang.IRunnable
        {
            /// <summary>
            /// コンテキスト。
            /// </summary>
            private Context Context { get; set; }
            /// <summary>
            /// トースト。
            /// </summary>
            private Toast Toast { get; set; }
            /// <summary>
            /// 時間。
            /// </summary>
            private int DispTime { get; set; }
            /// <summary>
            /// ハンドラ。
            /// </summary>
            private Handler Handler { get; set; }
            /// <summary>
            /// カウント。
            /// </summary>
            private int Count { get; set; }

            /// <summary>
            /// コンストラクタ。
            /// </summary>
            /// <param name="context">コンテキスト。</param>
            /// <param name="message">メッセージ。</param>
            /// <param name="duration">時間。</param>
            public CustomToast(Context context, string message, int duration)
            {
                // Built on the UI thread by ShowToastMain; the parameterless Handler binds to that
                // thread's looper, so delayed Run calls execute there.
                Context = context;
                DispTime = duration;
                Handler = new Handler();
                Toast = CreateToast(context, message);
                Count = 0;
            }

            /// <summary>
            /// トースト作成。
            /// </summary>
            /// <param name="context">コンテキスト。</param>
            /// <param name="message">メッセージ。</param>
            private static Toast CreateToast(Context context, string message)
            {
                TextView tv = new TextView(context);
                tv.SetPadding(20, 20, 20, 20);
                tv.Text = message;
                tv.TextSize = 20;
                tv.SetTextColor(Color.White);
                tv.SetBackgroundColor(Color.Gray);

                // Short duration; longer display comes from Show re-showing the toast repeatedly.
                return new Toast(context)
                {
                    View = tv,
                    Duration = ToastLength.Short
                };
            }
            /// <summary>
            /// 表示
            /// </summary>
            public void Show()
            {
                if (Toast != null)
                {
                    Count = 0;
                    // Above 2000 ms the toast is re-shown every 2000 ms, the length the code
                    // assumes for one showing. Example, DispTime 5000: the loop posts at 0 and
                    // 2000 (both below 3000), then one more at 3000, so Count is 3 and the last
                    // showing ends near 5000 ms.
                    if (DispTime > 2000)
                    {
                        //2s以上を表示したい場合、Toast(2s)を所定回数繰り返す。
                        if (Handler != null)
                        {
                            for (int i = 0; i < (DispTime - 2000); i += 2000)
                            {
                                Handler.PostDelayed(this, i);
                                Count++;
                            }
                            // The final post is timed so that display ends at DispTime rather than
                            // at the next multiple of 2000; for DispTime 4000 the loop posts only
                            // at 0 and this one at 2000.
                            Handler.PostDelayed(this, DispTime - 2000);
                            Count++;
                        }
                    }
                    else
                    {
                        //2s以下は非同期タスクで表示する。
                        Count++;
                        // Up to 2000 ms an AsyncTask shows the toast, sleeps for DispTime on a
                        // background thread and then cancels it. An AsyncTask runs only once, and
                        // each ShowToast call builds a new CustomToast.
                        Execute(new Java.Lang.Object[] { });
                    }
                }
            }
            /// <summary>
            /// トースト表示中止
            /// </summary>
            public void Cancel()
            {
                // Acts only when a Handler exists: it hides the visible toast, drops every pending
                // Run post and resets Count, so IsToasting turns false.
                if (Handler != null)
                {
                    if (Toast != null)
                    {
                        Toast.Cancel();
                    }
                    Handler.RemoveCallbacksAndMessages(null);
                    Count = 0;
                }
            }

            /// <summary>
            /// 実行
            /// </summary>
            public void Run()
            {
                // Each posted run re-shows the same Toast object and counts one pending showing
                // down.
                if (Toast != null)
                {
                    Toast.Show();
                    Count--;
                }
            }

            /// <summary>
            /// トースト表示中を問い合わせる。
            /// </summary>
            /// <returns>trueならトースト表示中、falseならトースト非表示中。</returns>
            public bool IsToasting
            {
                get { return Count != 0; }
            }

            /// <summary>
            /// 実行開始前にメインUIスレッドで処理を実施します。
            /// </summary>
            protected override void OnPreExecute()
            {
                // Runs on the UI thread before DoInBackground, so the toast is already visible
                // while the sleep runs.
                if (Toast != null)
                {
                    Toast.Show();
                    Count = 0;
                }

            }
            /// <summary>
            /// バックグラウンドでの実行する処理
            /// </summary>
            protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
            {
                try
                {
                    // DispTime milliseconds pass on the worker thread, which keeps the UI thread
                    // free.
                    Java.Lang.Thread.Sleep(DispTime);
                }
                catch (Java.Lang.InterruptedException e)
                {
                    e.PrintStackTrace();
                }

                return 0;
            }
            /// <summary>
            /// バックグラウンドのスレッドの実行終了の合図で発火する処理
            /// </summary>
            protected override void OnPostExecute(Java.Lang.Object result)
            {
                // Back on the UI thread after the sleep, the toast is hidden at DispTime even if
                // its own duration would last longer.
                base.OnPostExecute(result);
                if (Toast != null)
                {
                    Toast.Cancel();
                    Count = 0;
                }
            }
        }

    }
}
