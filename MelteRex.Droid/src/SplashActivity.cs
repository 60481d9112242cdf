/*
 * Launcher splash screen. On every resume it checks runtime permissions, and once all are granted
 * it waits one second and starts StartActivity. NoHistory keeps the splash out of the back stack,
 * and activity results are republished to subscribers through ActivityResultEvent.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Threading.Tasks;

namespace MelteRex.Droid
{
    [Activity(NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/Theme.Splash", MainLauncher = true)]
    public class SplashActivity : Activity
    {
        /// <summary>
        /// Request code sent along with the permission request.
        /// </summary>
        private const int RequestCriticalPermissionsRequest = 6;

        public class ActivityResultEventArgs : EventArgs
        {
            public int RequestCode { get; set; }
            public Intent IntentData { get; set; }
            public Result Result { get; set; }
        }

        /// <summary>
        /// Raised by OnActivityResultEvent for every result this activity receives; nothing happens
        /// when no handler is attached.
        /// </summary>
        internal event EventHandler<ActivityResultEventArgs> ActivityResultEvent;

        protected override void OnCreate(Bundle savedInstanceState)
		{
            base.OnCreate(savedInstanceState);
        }
        protected override void OnResume()
        {
            base.OnResume();

            bool success = true;
            // Runtime permission checks apply only from API 23; below that, success stays true. At
            // the first missing permission the whole list is requested and the splash does not
            // move on. The check runs again on the next resume, for example after the permission
            // dialog closes.
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                string[] permissions = {
                        "android.permission.READ_EXTERNAL_STORAGE",
                        "android.permission.WRITE_EXTERNAL_STORAGE",
                        "android.permission.INTERNET",
                        "android.permission.ACCESS_NETWORK_STATE",
                        "android.permission.ACCESS_FINE_LOCATION",
                        "android.permission.BLUETOOTH"
                    };
                foreach (var item in permissions)
                {
                    if (CheckSelfPermission(item) != Android.Content.PM.Permission.Granted)
                    {
                        success = false;
                        RequestPermissions(permissions, RequestCriticalPermissionsRequest);
                        break;
                    }
                }
            }

            if (success)
            {
                const int SplashDelayMS = 1000;

                // 非同期で１秒待って
                var t = new Task(() => Task.Delay(SplashDelayMS).Wait());

                // The continuation is scheduled on the synchronization context captured here, the
                // UI thread, so StartActivity runs there after the one-second wait inside t.
                t.ContinueWith(task =>
                {
                    // １秒後にＵＩスレッドでメイン画面表示
                    StartActivity(new Intent(Android.App.Application.Context, typeof(StartActivity)));
                }, TaskScheduler.FromCurrentSynchronizationContext());

                // t is created cold, so neither the delay nor the continuation runs until Start is
                // called.
                t.Start();
            }
        }
        /// <summary>
        /// Wraps the request code, result and intent in event args and passes them on to the
        /// subscribers of ActivityResultEvent.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            OnActivityResultEvent(new ActivityResultEventArgs
            {
                IntentData = data,
                RequestCode = requestCode,
                Result = resultCode
            });
        }
        protected virtual void OnActivityResultEvent(ActivityResultEventArgs e)
        {
            ActivityResultEvent?.Invoke(this, e);
        }
    }
}
