/*
 * Wraps an Android ProgressDialog that shows an indeterminate spinner while a caller-supplied
 * ThreadStart runs on a new thread. Both constructors make the dialog non-cancelable by the back
 * button. The second one can also add a single button whose label and click handler come from the
 * caller. The write-only properties forward their values straight to the ProgressDialog. Show
 * opens the dialog and starts the worker, and closing it is left to whoever calls Dismiss.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    public class CustomProgressDialog
    {
        /// <summary>
        /// Holds the most recently started worker thread. Show replaces it on every call.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// Cancel無しのProgerssDialogを生成
        /// </summary>
        /// <param name="activity"></param>
        public CustomProgressDialog(Activity activity)
        {
            Progress = new ProgressDialog(activity);
            Progress.Indeterminate = true;
            Progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            Progress.SetCancelable(false);
        }

        /// <summary>
        /// Cancel付きのProgerssDialogを生成
        /// </summary>
        /// <param name="activity"></param>
        public CustomProgressDialog(Activity activity, string cancelName, EventHandler<DialogClickEventArgs> handler = null)
        {
            Progress = new ProgressDialog(activity);
            Progress.Indeterminate = true;
            Progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            Progress.SetCanceledOnTouchOutside(false);
            Progress.SetCancelable(false);
            // The button is added only when a handler is supplied. Without one, CancelName stays
            // null and the dialog has no button.
            if(handler != null)
            {
                // CancelName must be assigned before CancelEvent, because the CancelEvent setter
                // reads CancelName as the button label. An empty or null cancelName falls back to
                // the common Cancel caption.
                CancelName = String.IsNullOrEmpty(cancelName) ? AppResources.CommonCaption_Cancel : cancelName;
                CancelEvent = handler;
            }
        }

        /// <summary>
        /// ダイアログ。
        /// </summary>
        private ProgressDialog Progress { get; set; }

        /// <summary>
        /// ダイアログ表示状態。
        /// </summary>
        public bool IsShowing
        {
            get 
            {
                // Any exception from querying the native dialog is reported as not showing, so
                // callers can poll this without a try block.
                try
                {
                    return ((Progress != null) && Progress.IsShowing);
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// ダイアログの種類。
        /// </summary>
        public ProgressDialogStyle ProgressStyle
        {
            set
            {
                Progress.SetProgressStyle(value);
            }
        }

        /// <summary>
        /// タイトル。
        /// </summary>
        public string Title
        {
            set { Progress.SetTitle(value); }
        }

        /// <summary>
        /// メッセージ。
        /// </summary>
        public string Message
        {
            set { Progress.SetMessage(value); }
        }

        /// <summary>
        /// ダイアログのCancelが可能かどうか?
        /// </summary>
        public bool Cancelable
        {
            set { Progress.SetCancelable(value); }
        }

        /// <summary>
        /// "Cancel"ボタンの表示名。
        /// </summary>
        public string CancelName { get; private set; }

        /// <summary>
        /// Cancel文字列とCancelイベントを設定。
        /// </summary>
        private EventHandler<DialogClickEventArgs> CancelEvent
        {
            set
            { 
                // Attaches the click handler to the dialog button under the current CancelName
                // label.
                Progress.SetButton(CancelName, value);
            }
        }

        /// <summary>
        /// ダイアログを表示する。
        /// </summary>
        public void Show(ThreadStart func)
        {
            // The dialog is shown before the worker starts, so the spinner is visible while func
            // runs. Show does not wait for the thread and does not close the dialog when func
            // returns.
            Progress.Show();
            thread = new Thread(func);
            thread.Start();
        }

        /// <summary>
        /// ダイアログを閉じる。
        /// </summary>
        public void Dismiss()
        {
            // Only closes the dialog. A worker thread started by Show keeps running.
            Progress.Dismiss();
        }
    }
}
