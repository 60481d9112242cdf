// Stands in for the Android platform (Mono.Android): Android.Content, headless. See README.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    /// <summary>What the app reaches through any context; the app-wide parts come from the host's settings.</summary>
    public abstract class Context : Java.Lang.Object
    {
        /// <summary>True for a context of an app run that Host.Exit ended; what it asks for is dropped.</summary>
        internal bool IsStale
        {
            get { return m_Generation != Looper.MainLooper.Generation; }
        }

        readonly int m_Generation = Looper.MainLooper.Generation;

        public const string ActivityService = "activity";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string LocationService = "location";
        public const string SensorService = "sensor";

        public virtual Context ApplicationContext
        {
            get { return Application.Context; }
        }

        public virtual string PackageName
        {
            get { return Host.Package.PackageName; }
        }

        public virtual PackageManager PackageManager
        {
            get { return Host.Package; }
        }

        public virtual ApplicationInfo ApplicationInfo
        {
            get { return Host.Package.GetApplicationInfo(PackageName, 0); }
        }

        public virtual Resources Resources
        {
            get { return Resources.Instance; }
        }

        public virtual AssetManager Assets
        {
            get { return AssetManager.Instance; }
        }

        public virtual ContentResolver ContentResolver
        {
            get { return ContentResolver.Instance; }
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            return Host.GetSystemService(this, name);
        }

        public virtual void StartActivity(Intent intent)
        {
            // Android has no such check: here a context from a run that Host.Exit ended drops the
            // request.
            if (IsStale)
            {
                return;
            }
            Host.StartActivity(null, intent, -1, null);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Host.RegisterReceiver(this, receiver, filter);
            // Always null, so a filter for a sticky broadcast gets no current intent, whereas
            // Android returns the last sticky broadcast that matches the filter.
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            Host.UnregisterReceiver(receiver);
        }

        /// <summary>There is no other app to grant to.</summary>
        public virtual void GrantUriPermission(string toPackage, Android.Net.Uri uri, ActivityFlags modeFlags)
        {
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x00000001,
        GrantWriteUriPermission = 0x00000002,
        ResetTaskIfNeeded = 0x00200000,
        ClearTop = 0x04000000,
        NewTask = 0x10000000,
        NoHistory = 0x40000000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionInstallPackage = "android.intent.action.INSTALL_PACKAGE";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        readonly Bundle m_Extras = new Bundle();
        readonly List<string> m_Categories = new List<string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public string Action { get; set; }

        /// <summary>The activity class that the intent names, if any.</summary>
        internal Type ComponentType { get; private set; }

        internal ActivityFlags Flags { get; private set; }

        internal Android.Net.Uri Data { get; private set; }

        internal string Type { get; private set; }

        internal IList<string> Categories
        {
            get { return m_Categories; }
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            m_Categories.Add(category);
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, IParcelable value)
        {
            m_Extras.Put(name, value);
            return this;
        }

        internal Intent PutExtra(string name, object value)
        {
            m_Extras.Put(name, value);
            return this;
        }

        public bool HasExtra(string name)
        {
            return m_Extras.ContainsKey(name);
        }

        public Java.Lang.Object GetParcelableExtra(string name)
        {
            return m_Extras.Get(name) as Java.Lang.Object;
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            object value = m_Extras.Get(name);
            return value is bool ? (bool)value : defaultValue;
        }

        public short GetShortExtra(string name, short defaultValue)
        {
            object value = m_Extras.Get(name);
            return value is short ? (short)value : defaultValue;
        }

        public override string ToString()
        {
            return "Intent { " + (Action ?? ComponentType?.FullName) + " }";
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> m_Actions = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            AddAction(action);
        }

        public void AddAction(string action)
        {
            m_Actions.Add(action);
        }

        internal bool Matches(Intent intent)
        {
            // Only the action is compared, and a null action never matches; Android also requires
            // the intent's categories and data to fit the filter.
            return intent.Action != null && m_Actions.Contains(intent.Action);
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    /// <summary>There is no media store: nothing is found to delete.</summary>
    public sealed class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();

        ContentResolver()
        {
        }

        public int Delete(Android.Net.Uri url, string where, string[] selectionArgs)
        {
            return 0;
        }
    }

    public enum DialogButtonType
    {
        Neutral = -3,
        Negative = -2,
        Positive = -1,
    }

    public class DialogClickEventArgs : EventArgs
    {
        internal DialogClickEventArgs(DialogButtonType which)
        {
            Which = which;
        }

        internal DialogButtonType Which { get; private set; }
    }

    /// <summary>Named by a <c>using static</c> of the first commit; nothing of it is used.</summary>
    public class ClipData : Java.Lang.Object
    {
    }
}
