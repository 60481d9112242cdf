// Stands in for the Android platform (Mono.Android): the host's handle on the headless platform.
// See README. A host program names the app's folders, calls Start on the thread that becomes the UI
// thread, runs that thread with Run/RunUntil, and reads and answers what the app shows through the
// members below. Everything here is called on the UI thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.App
{
    public static class Host
    {
        static readonly object s_Lock = new object();
        static readonly List<Activity> s_Activities = new List<Activity>();
        static readonly List<Dialog> s_Dialogs = new List<Dialog>();
        static readonly List<string> s_Toasts = new List<string>();
        static readonly List<Intent> s_OutsideIntents = new List<Intent>();
        static readonly List<KeyValuePair<BroadcastReceiver, KeyValuePair<Context, IntentFilter>>> s_Receivers = new List<KeyValuePair<BroadcastReceiver, KeyValuePair<Context, IntentFilter>>>();
        static PackageManager s_Package;
        static Menu s_OptionsMenu;

        // ---------------------------------------------------------------- settings, before Start

        /// <summary>The app's folder; by default the folder of the app assembly.</summary>
        public static string AppDirectory { get; set; }

        /// <summary>Resources/layout, values, drawable; by default AppDirectory/Resources.</summary>
        public static string ResourcesDirectory { get; set; }

        /// <summary>What Assets.Open reads; by default AppDirectory/Assets.</summary>
        public static string AssetsDirectory { get; set; }

        /// <summary>Environment.ExternalStorageDirectory; by default AppDirectory/sdcard.</summary>
        public static string ExternalStorageDirectory { get; set; }

        /// <summary>The app's own files folder (SpecialFolder.Personal); left to the process when null.</summary>
        public static string FilesDirectory { get; set; }

        /// <summary>AndroidManifest.xml (package, versionName, label); by default AppDirectory/AndroidManifest.xml.</summary>
        public static string ManifestFile { get; set; }

        // ---------------------------------------------------------------- the running app

        public static Assembly AppAssembly { get; private set; }

        /// <summary>The app's [Application] object.</summary>
        public static Application Application { get; internal set; }

        /// <summary>The [Activity(MainLauncher = true)] class.</summary>
        public static Type MainLauncher { get; private set; }

        /// <summary>True once the app killed its process (or Exit was called).</summary>
        public static bool HasExited { get; private set; }

        /// <summary>Every activity alive, bottom first.</summary>
        public static IReadOnlyList<Activity> Activities
        {
            get { return s_Activities.ToList(); }
        }

        /// <summary>The top activity, null when none is left.</summary>
        public static Activity CurrentActivity
        {
            get { return s_Activities.LastOrDefault(a => !a.IsFinishing); }
        }

        /// <summary>The dialogs shown, the top one last.</summary>
        public static IReadOnlyList<Dialog> Dialogs
        {
            get { lock (s_Lock) { return s_Dialogs.ToList(); } }
        }

        /// <summary>The text of each toast shown, oldest first, until ClearToasts.</summary>
        public static IReadOnlyList<string> Toasts
        {
            get { lock (s_Lock) { return s_Toasts.ToList(); } }
        }

        /// <summary>Intents the app sent to no activity of its own (another app, a viewer, an installer).</summary>
        public static IReadOnlyList<Intent> OutsideIntents
        {
            get { lock (s_Lock) { return s_OutsideIntents.ToList(); } }
        }

        /// <summary>The popup menu shown, or null.</summary>
        public static PopupMenu PopupMenu { get; private set; }

        internal static PackageManager Package
        {
            get
            {
                if (s_Package == null)
                {
                    string name = AppAssembly == null ? "app" : AppAssembly.GetName().Name.ToLowerInvariant();
                    s_Package = new PackageManager(name, null, name);
                }
                return s_Package;
            }
        }

        // ---------------------------------------------------------------- start and run

        /// <summary>
        /// Makes the calling thread the UI thread, creates the app's [Application] object and posts
        /// the start of its main launcher activity; Run then runs it.
        /// </summary>
        public static void Start(Assembly app)
        {
            Exit();
            lock (s_Lock)
            {
                s_Toasts.Clear();
                s_OutsideIntents.Clear();
                s_Receivers.Clear();
            }
            AppAssembly = app;
            AppDirectory = AppDirectory ?? (string.IsNullOrEmpty(app.Location) ? AppContext.BaseDirectory : Path.GetDirectoryName(app.Location));
            ResourcesDirectory = ResourcesDirectory ?? Path.Combine(AppDirectory, "Resources");
            AssetsDirectory = AssetsDirectory ?? Path.Combine(AppDirectory, "Assets");
            ExternalStorageDirectory = ExternalStorageDirectory ?? Path.Combine(AppDirectory, "sdcard");
            ManifestFile = ManifestFile ?? Path.Combine(AppDirectory, "AndroidManifest.xml");
            Directory.CreateDirectory(ExternalStorageDirectory);
            if (FilesDirectory != null)
            {
                Directory.CreateDirectory(FilesDirectory);
                // SpecialFolder.Personal is $HOME/Documents here (empty while that folder is
                // missing); a link there makes it the files folder, as it is on Android.
                string home = Path.Combine(FilesDirectory, ".home");
                string documents = Path.Combine(home, "Documents");
                if (!Directory.Exists(documents))
                {
                    Directory.CreateDirectory(home);
                    Directory.CreateSymbolicLink(documents, Path.GetFullPath(FilesDirectory));
                }
                System.Environment.SetEnvironmentVariable("HOME", home);
            }
            ResourceTable.Reset();
            HasExited = false;

            Looper.BindMainToCurrentThread();
            Looper.MainLooper.MessageDone -= LayoutWindows;
            Looper.MainLooper.MessageDone += LayoutWindows;

            Type[] types = app.GetTypes();
            MainLauncher = types.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>() != null && t.GetCustomAttribute<ActivityAttribute>().MainLauncher);
            s_Package = ReadManifest();

            Type applicationType = types.FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null && typeof(Application).IsAssignableFrom(t));
            if (applicationType == null)
            {
                new Application(IntPtr.Zero, Runtime.JniHandleOwnership.DoNotTransfer);
            }
            else
            {
                try
                {
                    Activator.CreateInstance(applicationType, IntPtr.Zero, Runtime.JniHandleOwnership.DoNotTransfer);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }

            if (MainLauncher != null)
            {
                var intent = new Intent(Application, MainLauncher);
                intent.Action = Intent.ActionMain;
                intent.AddCategory(Intent.CategoryLauncher);
                StartActivity(null, intent, -1, null);
            }
        }

        static PackageManager ReadManifest()
        {
            string fallback = AppAssembly.GetName().Name.ToLowerInvariant();
            string label = MainLauncher?.GetCustomAttribute<ActivityAttribute>().Label ?? fallback;
            if (!File.Exists(ManifestFile))
            {
                return new PackageManager(fallback, null, label);
            }
            XElement manifest = XDocument.Load(ManifestFile).Root;
            XNamespace android = LayoutInflater.AndroidNs;
            string packageName = (string)manifest.Attribute("package") ?? fallback;
            string manifestLabel = (string)manifest.Element("application")?.Attribute(android + "label");
            if (manifestLabel != null)
            {
                label = manifestLabel.StartsWith("@string/", StringComparison.Ordinal) ? ResourceTable.GetString(manifestLabel.Substring(8)) ?? label : manifestLabel;
            }
            return new PackageManager(packageName, (string)manifest.Attribute(android + "versionName"), label);
        }

        /// <summary>Runs the UI thread for the given time; exceptions of the app come out here.</summary>
        public static void Run(int milliseconds)
        {
            Looper.MainLooper.Run(Looper.Now + milliseconds, null);
        }

        /// <summary>Runs the UI thread until the condition holds or the time is up; returns the condition.</summary>
        public static bool RunUntil(Func<bool> condition, int timeoutMilliseconds)
        {
            return Looper.MainLooper.Run(Looper.Now + timeoutMilliseconds, condition) || condition();
        }

        /// <summary>Ends every activity, drops dialogs and pending work, as when the process is killed.</summary>
        public static void Exit()
        {
            foreach (Activity activity in Enumerable.Reverse(s_Activities.ToList()))
            {
                if (activity.State == ActivityState.Resumed)
                {
                    Pause(activity);
                }
                Stop(activity, false);
                Destroy(activity);
            }
            s_Activities.Clear();
            lock (s_Lock)
            {
                s_Dialogs.Clear();
            }
            PopupMenu = null;
            Looper.MainLooper.Clear();
            HasExited = true;
        }

        // ---------------------------------------------------------------- views

        /// <summary>The window the user sees: the top dialog's, else the current activity's.</summary>
        public static View TopWindowView
        {
            get
            {
                Dialog dialog = Dialogs.LastOrDefault();
                if (dialog != null)
                {
                    return dialog.Window.DecorView;
                }
                return CurrentActivity?.Window.DecorView;
            }
        }

        /// <summary>The views shown under root, depth first: visible ones, and only the current page of a pager.</summary>
        public static IEnumerable<View> Views(View root)
        {
            if (root == null || root.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            yield return root;
            var group = root as ViewGroup;
            if (group != null)
            {
                foreach (View child in group.ShownChildren)
                {
                    foreach (View view in Views(child))
                    {
                        yield return view;
                    }
                }
            }
        }

        /// <summary>The first shown view with the app's id name (Resource.Id) in the top window, or null.</summary>
        public static View Find(string idName)
        {
            return Find(TopWindowView, idName);
        }

        public static View Find(View root, string idName)
        {
            return Views(root).FirstOrDefault(v => HasIdName(v, idName));
        }

        /// <summary>The view's id name (Resource.Id, or android:NAME), null when it has none.</summary>
        public static string IdName(View view)
        {
            return view.Id == 0 ? null : ResourceTable.Name("Id", view.Id);
        }

        /// <summary>Whether the view's id has this name: IdName's, or another Resource.Id name of the same id.</summary>
        public static bool HasIdName(View view, string idName)
        {
            return view.Id != 0 && (IdName(view) == idName || ResourceTable.Find("Id", idName) == view.Id);
        }

        /// <summary>One line per shown view: type, id name, text, and state.</summary>
        public static string Describe(View root = null)
        {
            root = root ?? TopWindowView;
            var text = new StringBuilder();
            Describe(root, 0, text);
            return text.ToString();
        }

        static void Describe(View view, int depth, StringBuilder text)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                return;
            }
            text.Append(' ', depth * 2).Append(view.GetType().Name);
            string id = IdName(view);
            if (id != null)
            {
                text.Append(" #").Append(id);
            }
            var textView = view as TextView;
            if (textView != null && textView.Text.Length > 0)
            {
                text.Append(" \"").Append(textView.Text.Replace("\n", "\\n")).Append('"');
            }
            var compound = view as CompoundButton;
            if (compound != null)
            {
                text.Append(compound.Checked ? " [on]" : " [off]");
            }
            if (!view.Enabled)
            {
                text.Append(" (disabled)");
            }
            text.AppendLine();
            var group = view as ViewGroup;
            if (group != null)
            {
                foreach (View child in group.ShownChildren)
                {
                    Describe(child, depth + 1, text);
                }
            }
        }

        // ---------------------------------------------------------------- user actions

        /// <summary>
        /// A tap on a shown, enabled view. As on a screen, the tap goes to the view or, when the view
        /// takes no clicks, to the nearest parent that does; a tap inside a list row taps the row.
        /// </summary>
        public static bool Click(View view)
        {
            if (!CanTouch(view))
            {
                return false;
            }
            View target = view;
            while (target != null && !target.Clickable && target.DefaultClick == null)
            {
                var list = target.Parent as AdapterView;
                if (list != null && !(list is Spinner))
                {
                    return PickItem(list, list.GetPositionForView(target));
                }
                target = target.Parent as View;
            }
            if (target == null)
            {
                return false;
            }
            target.PerformClick();
            LayoutWindows();
            return true;
        }

        /// <summary>Replaces the text of a shown, enabled text field, as typing does.</summary>
        public static bool Type(TextView view, string text)
        {
            if (!CanTouch(view))
            {
                return false;
            }
            view.Text = text;
            var autoComplete = view as AutoCompleteTextView;
            if (autoComplete != null)
            {
                autoComplete.OnTyped();
            }
            LayoutWindows();
            return true;
        }

        /// <summary>Taps row position of a list, picks item position of a spinner or of a shown drop-down.</summary>
        public static bool PickItem(View view, int position)
        {
            if (!CanTouch(view))
            {
                return false;
            }
            bool done;
            var autoComplete = view as AutoCompleteTextView;
            if (autoComplete != null)
            {
                done = autoComplete.PerformItemClick(position);
            }
            else
            {
                var adapterView = view as AdapterView;
                done = adapterView != null && adapterView.PerformItemClick(position);
            }
            LayoutWindows();
            return done;
        }

        /// <summary>Taps a switch when it is not already as wanted.</summary>
        public static bool SetChecked(CompoundButton button, bool isChecked)
        {
            return button.Checked == isChecked || Click(button);
        }

        /// <summary>A touch at one point (Down, Move, Up...) on a shown view.</summary>
        public static bool Touch(View view, MotionEventActions action, float x, float y)
        {
            if (!CanTouch(view))
            {
                return false;
            }
            view.DispatchTouch(new MotionEvent(action, new[] { x }, new[] { y }));
            LayoutWindows();
            return true;
        }

        /// <summary>A key pressed and released on a view (for example Enter on a text field); true when a handler took it.</summary>
        public static bool Key(View view, Keycode key)
        {
            bool handled = view.DispatchKey(new KeyEvent(KeyEventActions.Down, key));
            handled |= view.DispatchKey(new KeyEvent(KeyEventActions.Up, key));
            LayoutWindows();
            return handled;
        }

        /// <summary>The keyboard's action key (for example Done) on a text field; true when a handler took it.</summary>
        public static bool EditorAction(TextView view, ImeAction action)
        {
            bool handled = view.DispatchEditorAction(action);
            LayoutWindows();
            return handled;
        }

        /// <summary>Back: cancels the top dialog if it is cancelable, else goes to the current activity.</summary>
        public static void PressBack()
        {
            Dialog dialog = Dialogs.LastOrDefault();
            if (dialog != null)
            {
                dialog.Cancel();
            }
            else if (CurrentActivity != null)
            {
                Activity activity = CurrentActivity;
                activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Back));
                // The key-up goes to the window in front: a dialog that the key-down opened takes it, untracked, and ignores it.
                if (Dialogs.Count == 0)
                {
                    activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Back));
                }
            }
            LayoutWindows();
        }

        static bool CanTouch(View view)
        {
            return view != null && view.Enabled && view.AttachedWindow != null && view.IsShown;
        }

        // ---------------------------------------------------------------- dialogs, toasts, menus

        public static string DialogTitle(Dialog dialog)
        {
            return dialog.Title;
        }

        public static string DialogMessage(Dialog dialog)
        {
            var alert = dialog as AlertDialog;
            return alert == null ? null : alert.Message;
        }

        /// <summary>The captions of the dialog's shown buttons.</summary>
        public static IReadOnlyDictionary<DialogButtonType, string> DialogButtons(Dialog dialog)
        {
            var alert = dialog as AlertDialog;
            var buttons = new Dictionary<DialogButtonType, string>();
            if (alert != null)
            {
                foreach (KeyValuePair<DialogButtonType, Button> pair in alert.Buttons)
                {
                    if (pair.Value.Visibility == ViewStates.Visible)
                    {
                        buttons[pair.Key] = pair.Value.Text;
                    }
                }
            }
            return buttons;
        }

        /// <summary>Taps a dialog's button; false when the dialog has no such button shown.</summary>
        public static bool AnswerDialog(Dialog dialog, DialogButtonType button)
        {
            var alert = dialog as AlertDialog;
            return alert != null && dialog.IsShowing && Click(alert.GetButton((int)button));
        }

        public static void ClearToasts()
        {
            lock (s_Lock)
            {
                s_Toasts.Clear();
            }
        }

        /// <summary>The titles of the current activity's options menu, built as the app builds it.</summary>
        public static IReadOnlyList<string> OptionsMenu()
        {
            Activity activity = CurrentActivity;
            if (activity == null)
            {
                return new string[0];
            }
            s_OptionsMenu = new Menu();
            activity.DispatchCreateOptionsMenu(s_OptionsMenu);
            LayoutWindows();
            return s_OptionsMenu.Items.Select(i => i.Title).ToList();
        }

        /// <summary>Selects the item with this title of the options menu as the app builds it now.</summary>
        public static bool SelectOptionsItem(string title)
        {
            Activity activity = CurrentActivity;
            if (activity == null)
            {
                return false;
            }
            OptionsMenu();
            MenuItem item = s_OptionsMenu.Items.FirstOrDefault(i => i.Title == title);
            if (item == null)
            {
                return false;
            }
            activity.DispatchOptionsItemSelected(item);
            LayoutWindows();
            return true;
        }

        /// <summary>The titles of the popup menu shown.</summary>
        public static IReadOnlyList<string> PopupMenuItems()
        {
            return PopupMenu == null ? new string[0] : ((Menu)PopupMenu.Menu).Items.Select(i => i.Title).ToList();
        }

        /// <summary>Chooses the popup menu item with this title; the menu closes.</summary>
        public static bool ChoosePopupItem(string title)
        {
            PopupMenu popup = PopupMenu;
            MenuItem item = popup == null ? null : ((Menu)popup.Menu).Items.FirstOrDefault(i => i.Title == title);
            if (item == null)
            {
                return false;
            }
            PopupMenu = null;
            popup.Choose(item);
            LayoutWindows();
            return true;
        }

        /// <summary>Closes the popup menu shown without choosing.</summary>
        public static void DismissPopupMenu()
        {
            PopupMenu = null;
        }

        // ---------------------------------------------------------------- what the platform calls

        internal static void AddDialog(Dialog dialog)
        {
            lock (s_Lock)
            {
                s_Dialogs.Remove(dialog);
                s_Dialogs.Add(dialog);
            }
            UpdateFocus();
        }

        internal static void RemoveDialog(Dialog dialog)
        {
            lock (s_Lock)
            {
                s_Dialogs.Remove(dialog);
            }
            dialog.Window.SetFocus(false);
            UpdateFocus();
        }

        /// <summary>The window on top has the focus: the top dialog's, else the resumed activity's.</summary>
        static void UpdateFocus()
        {
            Dialog top = Dialogs.LastOrDefault();
            foreach (Dialog dialog in Dialogs)
            {
                dialog.Window.SetFocus(dialog == top);
            }
            foreach (Activity activity in s_Activities.ToArray())
            {
                activity.Window.SetFocus(top == null && activity.State == ActivityState.Resumed);
            }
        }

        internal static void ShowToast(Toast toast)
        {
            string text = string.Join("\n", Views(toast.View).OfType<TextView>().Select(t => t.Text));
            lock (s_Lock)
            {
                s_Toasts.Add(text);
            }
        }

        internal static void CancelToast(Toast toast)
        {
        }

        internal static void ShowPopupMenu(PopupMenu popup)
        {
            PopupMenu = popup;
        }

        internal static Java.Lang.Object GetSystemService(Context context, string name)
        {
            switch (name)
            {
                case Context.ActivityService:
                    return ActivityManager.Instance;
                case Context.LayoutInflaterService:
                    return new LayoutInflater(context);
                case Context.InputMethodService:
                    return InputMethodManager.Instance;
                case Context.LocationService:
                    return Locations.LocationManager.Instance;
                case Context.SensorService:
                    return Hardware.SensorManager.Instance;
                case "usb":
                    return Hardware.Usb.UsbManager.Instance;
                case "connectivity":
                    return Net.ConnectivityManager.Instance;
                case "window":
                    return Android.Views.WindowManager.Instance;
                default:
                    return null;
            }
        }

        internal static void RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (s_Lock)
            {
                s_Receivers.Add(new KeyValuePair<BroadcastReceiver, KeyValuePair<Context, IntentFilter>>(receiver, new KeyValuePair<Context, IntentFilter>(context, filter)));
            }
        }

        internal static void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (s_Lock)
            {
                if (s_Receivers.RemoveAll(r => r.Key == receiver) == 0)
                {
                    throw new ArgumentException("Receiver not registered: " + receiver);
                }
            }
        }

        /// <summary>Delivers the intent on the UI thread to every receiver whose filter has its action.</summary>
        internal static void SendBroadcast(Intent intent)
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                List<KeyValuePair<BroadcastReceiver, KeyValuePair<Context, IntentFilter>>> receivers;
                lock (s_Lock)
                {
                    receivers = s_Receivers.Where(r => r.Value.Value.Matches(intent)).ToList();
                }
                foreach (var r in receivers)
                {
                    r.Key.OnReceive(r.Value.Key, intent);
                }
            });
        }

        /// <summary>An activity of the app is started on the UI thread after the current message; any other intent is kept in OutsideIntents.</summary>
        internal static void StartActivity(Activity caller, Intent intent, int requestCode, Java.Lang.Object resultTarget)
        {
            if (intent == null)
            {
                throw new ArgumentNullException("intent");
            }
            if (caller != null && caller.IsStale)
            {
                return;
            }
            if (intent.ComponentType == null)
            {
                lock (s_Lock)
                {
                    s_OutsideIntents.Add(intent);
                }
                return;
            }
            new Handler(Looper.MainLooper).Post(() => Launch(caller, intent, requestCode, resultTarget));
        }

        static void Launch(Activity caller, Intent intent, int requestCode, Java.Lang.Object resultTarget)
        {
            if (HasExited)
            {
                return;
            }
            Activity previous = CurrentActivity;
            var cleared = new List<Activity>();
            if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                int index = s_Activities.FindLastIndex(a => a.GetType() == intent.ComponentType && !a.IsFinishing);
                if (index >= 0)
                {
                    cleared.AddRange(s_Activities.Skip(index).Where(a => !a.IsFinishing));
                    cleared.ForEach(a => a.IsFinishing = true);
                }
            }
            if (previous != null && previous.State == ActivityState.Resumed)
            {
                Pause(previous);
            }

            var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
            ActivityAttribute attribute = intent.ComponentType.GetCustomAttribute<ActivityAttribute>();
            activity.Intent = intent;
            activity.NoHistory = (attribute != null && attribute.NoHistory) || (intent.Flags & ActivityFlags.NoHistory) != 0;
            if (requestCode >= 0)
            {
                activity.Caller = caller;
                activity.RequestCode = requestCode;
                activity.ResultTarget = resultTarget;
            }
            s_Activities.Add(activity);
            activity.OnCreate(null);
            activity.State = ActivityState.Created;
            activity.DispatchCreate();
            Start(activity);
            Resume(activity);

            foreach (Activity old in cleared)
            {
                s_Activities.Remove(old);
                Stop(old, false);
                Destroy(old);
            }
            if (previous != null && !cleared.Contains(previous) && previous.State != ActivityState.Destroyed)
            {
                if (previous.NoHistory)
                {
                    previous.IsFinishing = true;
                    s_Activities.Remove(previous);
                    Stop(previous, false);
                    Destroy(previous);
                }
                else if (!previous.IsFinishing)
                {
                    Stop(previous, true);
                }
            }
            LayoutWindows();
        }

        internal static void FinishActivity(Activity activity)
        {
            if (activity.IsFinishing)
            {
                return;
            }
            activity.IsFinishing = true;
            new Handler(Looper.MainLooper).Post(() => DoFinish(activity));
        }

        static void DoFinish(Activity activity)
        {
            if (activity.State == ActivityState.Destroyed || !s_Activities.Contains(activity))
            {
                return;
            }
            bool wasResumed = activity.State == ActivityState.Resumed;
            if (wasResumed)
            {
                Pause(activity);
            }
            s_Activities.Remove(activity);
            if (activity.Caller != null && activity.Caller.State != ActivityState.Destroyed)
            {
                activity.Caller.DispatchActivityResult(activity.ResultTarget, activity.RequestCode, activity.ResultCode, activity.ResultData);
            }
            if (wasResumed)
            {
                Activity next = CurrentActivity;
                if (next != null)
                {
                    if (next.State == ActivityState.Stopped)
                    {
                        next.OnRestart();
                        Start(next);
                    }
                    if (next.State != ActivityState.Resumed)
                    {
                        Resume(next);
                    }
                }
            }
            Stop(activity, false);
            Destroy(activity);
            LayoutWindows();
        }

        static void Start(Activity activity)
        {
            activity.OnStart();
            activity.State = ActivityState.Started;
            activity.DispatchStart();
        }

        static void Resume(Activity activity)
        {
            activity.OnResume();
            activity.State = ActivityState.Resumed;
            activity.DispatchResume();
            UpdateFocus();
        }

        static void Pause(Activity activity)
        {
            activity.Window.SetFocus(false);
            activity.OnPause();
            activity.State = ActivityState.Paused;
            activity.DispatchPause();
        }

        static void Stop(Activity activity, bool saveState)
        {
            if (activity.State != ActivityState.Started && activity.State != ActivityState.Paused)
            {
                return;
            }
            if (saveState)
            {
                var outState = new Bundle();
                activity.OnSaveInstanceState(outState);
                activity.DispatchSaveInstanceState(outState);
            }
            activity.OnStop();
            activity.State = ActivityState.Stopped;
            activity.DispatchStop();
        }

        static void Destroy(Activity activity)
        {
            if (activity.State == ActivityState.Destroyed)
            {
                return;
            }
            activity.OnDestroy();
            activity.State = ActivityState.Destroyed;
            activity.DispatchDestroy();
        }

        /// <summary>The layout pass of every window after a message or a host action.</summary>
        static void LayoutWindows()
        {
            foreach (Activity activity in s_Activities.ToArray())
            {
                activity.Window.PerformLayout();
            }
            foreach (Dialog dialog in Dialogs)
            {
                dialog.Window.PerformLayout();
            }
        }
    }
}
