/*
 * Provides static Show and Close entry points whose bodies are empty, so calling either has no
 * effect.
 */
using Android.App;
using ObveDex.Mobile.Common;
using Android.OS;

namespace ObveDex.Mobile.Common
{
    class ProgressDialog
    {
        /// <summary>
        /// ProgressDialog表示。
        /// </summary>
        public static void Show()
        {
        }
        /// <summary>
        /// ProgressDialogを閉じる。
        /// </summary>
        public static void Close()
        {
        }

    }
}
