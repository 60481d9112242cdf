// Stands in for the Android platform (Mono.Android): Android.App application and activities, headless.
// See README. The host program starts them; Host runs their lifecycle on the UI thread.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public ConfigChanges ConfigurationChanges { get; set; }

        public string Icon { get; set; }

        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public string Theme { get; set; }

        public SoftInput WindowSoftInputMode { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    /// <summary>The app's [Application] class; the host creates it before the first activity.</summary>
    public class Application : Context
    {
        /// <summary>The object becomes Application.Context at once, so the app's constructor can use it.</summary>
        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
            Host.Application = this;
        }

        /// <summary>The running app's application object.</summary>
        public static Context Context
        {
            get { return Host.Application; }
        }
    }

    public class Activity : Context
    {
        Window m_Window;

        public Activity()
        {
            ResultCode = Result.Canceled;
            RequestCode = -1;
        }

        // what the host keeps of the activity
        internal ActivityState State { get; set; }

        internal bool IsFinishing { get; set; }

        internal Activity Caller { get; set; }

        internal int RequestCode { get; set; }

        internal Java.Lang.Object ResultTarget { get; set; }

        internal Result ResultCode { get; private set; }

        internal Intent ResultData { get; private set; }

        internal bool NoHistory { get; set; }

        public Application Application
        {
            get { return Host.Application; }
        }

        public Intent Intent { get; set; }

        public Window Window
        {
            get { return m_Window ?? (m_Window = new Window(this)); }
        }

        public IWindowManager WindowManager
        {
            get { return Views.WindowManager.Instance; }
        }

        public ScreenOrientation RequestedOrientation { get; set; }

        /// <summary>
        /// Each read builds a new inflater, whereas Android hands out the inflater that the
        /// activity's window keeps.
        /// </summary>
        internal LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(this); }
        }

        public void SetContentView(int layoutResID)
        {
            SetContentView(LayoutInflater.Inflate(layoutResID, (ViewGroup)Window.DecorView, false));
        }

        internal void SetContentView(View view)
        {
            Window.SetContentView(view);
        }

        internal View FindViewById(int id)
        {
            return Window.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Window.FindViewById(id);
        }

        internal void SetResult(Result resultCode)
        {
            SetResult(resultCode, null);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish()
        {
            Host.FinishActivity(this);
        }

        public override void StartActivity(Intent intent)
        {
            Host.StartActivity(this, intent, -1, null);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Host.StartActivity(this, intent, requestCode, null);
        }

        /// <summary>At once on the UI thread, else posted to it.</summary>
        public void RunOnUiThread(Action action)
        {
            // An activity from a run that Host.Exit ended drops the action here, whereas Android's
            // runOnUiThread has no such check and always runs or posts it.
            if (IsStale)
            {
                return;
            }
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                new Handler(Looper.MainLooper).Post(action);
            }
        }

        /// <summary>The options menu is built again when the host next asks for it.</summary>
        public virtual void InvalidateOptionsMenu()
        {
        }

        /// <summary>Every permission is granted.</summary>
        public Permission CheckSelfPermission(string permission)
        {
            return Permission.Granted;
        }

        /// <summary>Nothing to ask: every permission is granted already.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
        }

        public override Java.Lang.Object GetSystemService(string name)
        {
            return Host.GetSystemService(this, name);
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnRestart()
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnStop()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        protected internal virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected internal virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>A Back key that goes up presses back.</summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (e.KeyCode == Keycode.Back && e.Action == KeyEventActions.Up)
            {
                OnBackPressed();
            }
            // Every key counts as handled here, and only a released Back key does anything,
            // whereas Android passes the key on and returns whether the window or the activity
            // used it.
            return true;
        }

        // the fragments of a fragment activity follow each step of its lifecycle
        internal virtual void DispatchCreate()
        {
        }

        internal virtual void DispatchStart()
        {
        }

        internal virtual void DispatchResume()
        {
        }

        internal virtual void DispatchPause()
        {
        }

        internal virtual void DispatchStop()
        {
        }

        internal virtual void DispatchDestroy()
        {
        }

        internal virtual void DispatchSaveInstanceState(Bundle outState)
        {
        }

        internal virtual void DispatchActivityResult(Java.Lang.Object target, int requestCode, Result resultCode, Intent data)
        {
            OnActivityResult(requestCode, resultCode, data);
        }

        internal virtual void DispatchCreateOptionsMenu(IMenu menu)
        {
        }

        internal virtual bool DispatchOptionsItemSelected(IMenuItem item)
        {
            return false;
        }
    }

    internal enum ActivityState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }

    public class ActionBar : Java.Lang.Object
    {
        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    /// <summary>Memory figures are the process's, as the runtime sees them.</summary>
    public class ActivityManager : Java.Lang.Object
    {
        internal static readonly ActivityManager Instance = new ActivityManager();

        public class MemoryInfo : Java.Lang.Object
        {
            public long AvailMem { get; internal set; }

            public long TotalMem { get; internal set; }

            public bool LowMemory { get; internal set; }
        }

        public void GetMemoryInfo(MemoryInfo outInfo)
        {
            GCMemoryInfo info = GC.GetGCMemoryInfo();
            outInfo.TotalMem = info.TotalAvailableMemoryBytes;
            outInfo.AvailMem = Math.Max(0, info.TotalAvailableMemoryBytes - info.MemoryLoadBytes);
            outInfo.LowMemory = info.MemoryLoadBytes >= info.HighMemoryLoadThresholdBytes;
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        None = 0,
    }

    /// <summary>An intent to broadcast later, on the app's behalf.</summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        internal Intent Intent { get; private set; }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            // The context, request code and flags are ignored, and each call gives a new object,
            // whereas Android returns the existing pending intent that matches and applies the
            // flags to it.
            return new PendingIntent(intent);
        }
    }
}
