// Part of the stand-in host (see Program.cs and README): a user's commands on the app's screen,
// and the screen as text, printed whole or as the lines that changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Cad;
using Stopwatch = System.Diagnostics.Stopwatch;

namespace AndroidHost
{
    sealed class Session
    {
        public const string Commands =
            "commands, one a line:\n" +
            "  show                      the whole screen; under a map, each point it draws and its view pixel\n" +
            "  tap ID [K] | tap \"text\"   click the view with this id name (the K-th shown, from 0) or text\n" +
            "  item N [in ID [K]]        pick row N (from 0) of a list, spinner or drop-down\n" +
            "  type TEXT [in ID [K]]     enter TEXT (plain or \"quoted\") into the focused or first text field\n" +
            "  touch X Y in ID [K]       press and release a finger at view pixel X, Y of the view\n" +
            "  press positive|negative|neutral   answer the open dialog\n" +
            "  menu TEXT                 choose an item of the popup menu, else of the options menu as it is now\n" +
            "  back                      the back key\n" +
            "  wait MS                   let the app run for MS milliseconds\n" +
            "  start ACTIVITY            start an activity of the app by its class name\n" +
            "  quit";

        /// <summary>After a command the app runs until its screen has not changed for this long...</summary>
        const int QuietMilliseconds = 1500;

        /// <summary>...or for this long at most.</summary>
        const int MostMilliseconds = 15000;

        const int SliceMilliseconds = 50;

        readonly Stopwatch m_Clock = Stopwatch.StartNew();
        string m_Printed = string.Empty;
        readonly HashSet<Activity> m_ActivitiesSeen = new HashSet<Activity>();
        int m_IntentsSeen;
        bool m_Told;
        TextView m_Focus;

        /// <summary>Carries out one command line; false for quit.</summary>
        public bool Execute(string line)
        {
            int space = line.IndexOf(' ');
            string verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            m_Told = false;
            switch (verb)
            {
                case "show":
                    string screen = Snapshot();
                    Console.Write(screen);
                    IReadOnlyList<string> options = Host.HasExited ? new string[0] : Host.OptionsMenu();
                    if (options.Count > 0)
                    {
                        Console.WriteLine("options menu: " + string.Join(" | ", options));
                    }
                    m_Printed = screen;
                    return true;
                case "tap":
                    Tap(rest);
                    break;
                case "item":
                    PickItem(rest);
                    break;
                case "type":
                    TypeText(rest);
                    break;
                case "press":
                    Press(rest);
                    break;
                case "touch":
                    Touch(rest);
                    break;
                case "menu":
                    Menu(Unquote(rest));
                    break;
                case "back":
                    Host.PressBack();
                    break;
                case "wait":
                    int milliseconds;
                    if (!int.TryParse(rest, out milliseconds) || milliseconds < 0)
                    {
                        Tell("wait takes milliseconds, as in: wait 1000");
                        return true;
                    }
                    Settle(milliseconds, false);
                    return true;
                case "start":
                    StartActivity(rest);
                    break;
                case "quit":
                    return false;
                default:
                    Tell("unknown command; " + Commands);
                    return true;
            }
            Settle(0, true);
            return true;
        }

        /// <summary>
        /// Runs the UI thread for at least the given time and, when untilQuiet, on until the screen
        /// has been still for a while; prints each new activity or dialog as it comes, and the
        /// changes left at the end.
        /// </summary>
        public void Settle(int atLeast, bool untilQuiet)
        {
            long start = m_Clock.ElapsedMilliseconds;
            long lastChange = start;
            string last = m_Printed;
            while (!Host.HasExited)
            {
                long now = m_Clock.ElapsedMilliseconds;
                if (now - start >= atLeast && (!untilQuiet || now - lastChange >= QuietMilliseconds || now - start >= MostMilliseconds))
                {
                    break;
                }
                Host.Run((int)Math.Max(1, Math.Min(SliceMilliseconds, untilQuiet ? SliceMilliseconds : atLeast - (now - start))));
                TellEvents();
                string screen = Snapshot();
                if (screen != last)
                {
                    last = screen;
                    lastChange = m_Clock.ElapsedMilliseconds;
                    if (Windows(screen) != Windows(m_Printed))
                    {
                        Print(screen);
                    }
                }
            }
            TellEvents();
            Print(Snapshot());
            if (!m_Told)
            {
                Console.WriteLine("(no change)");
            }
        }

        // ---------------------------------------------------------------- commands

        void Tap(string what)
        {
            View view = what.StartsWith("\"", StringComparison.Ordinal) ? null : Find(what);
            view = view ?? FindByText(Unquote(what));
            if (view == null)
            {
                Tell("no view shown with the id name or text " + what);
                return;
            }
            if (!Host.Click(view))
            {
                Tell("the view does not take a tap (disabled or hidden)");
                return;
            }
            if (view is EditText)
            {
                m_Focus = (TextView)view;
            }
        }

        void PickItem(string args)
        {
            string id = null;
            int at = args.IndexOf(" in ", StringComparison.Ordinal);
            if (at >= 0)
            {
                id = args.Substring(at + 4).Trim();
                args = args.Substring(0, at).Trim();
            }
            int position;
            if (!int.TryParse(args, out position))
            {
                Tell("item takes a row number, as in: item 0 [in ID]");
                return;
            }
            View list = id == null
                ? (View)Shown().OfType<AutoCompleteTextView>().FirstOrDefault(a => a.IsPopupShowing) ?? Shown().OfType<AdapterView>().FirstOrDefault()
                : Find(id);
            if (list == null)
            {
                Tell(id == null ? "no list is shown" : "no view shown with the id name " + id);
                return;
            }
            if (!Host.PickItem(list, position))
            {
                Tell("row " + position + " cannot be picked in " + Name(list));
            }
        }

        void TypeText(string args)
        {
            string text = args;
            TextView field = null;
            if (args.StartsWith("\"", StringComparison.Ordinal) && args.IndexOf('"', 1) > 0)
            {
                int end = args.IndexOf('"', 1);
                text = args.Substring(1, end - 1);
                args = args.Substring(end + 1).Trim();
                if (args.StartsWith("in ", StringComparison.Ordinal))
                {
                    field = FindField(args.Substring(3).Trim());
                    if (field == null)
                    {
                        return;
                    }
                }
            }
            else
            {
                // "type TEXT in ID" when ID names a shown view; else all of it is the text
                int at = args.LastIndexOf(" in ", StringComparison.Ordinal);
                if (at >= 0 && Find(args.Substring(at + 4).Trim()) != null)
                {
                    field = FindField(args.Substring(at + 4).Trim());
                    if (field == null)
                    {
                        return;
                    }
                    text = args.Substring(0, at);
                }
            }
            if (field == null)
            {
                // The focus stays on the field last tapped or typed into; else the first one has it.
                List<View> shown = Shown().ToList();
                field = m_Focus != null && shown.Contains(m_Focus) ? m_Focus : shown.OfType<EditText>().FirstOrDefault(e => e.Enabled);
            }
            if (field == null)
            {
                Tell("no text field is shown");
                return;
            }
            if (!Host.Type(field, text))
            {
                Tell("the field takes no text (disabled or hidden)");
                return;
            }
            m_Focus = field;
        }

        TextView FindField(string id)
        {
            var field = Find(id) as TextView;
            if (field == null)
            {
                Tell("no text field shown with the id name " + id);
            }
            return field;
        }

        /// <summary>A finger's press at view pixel X, Y of the view, held a moment, then its release.</summary>
        void Touch(string args)
        {
            int at = args.IndexOf(" in ", StringComparison.Ordinal);
            string[] xy = at < 0 ? new string[0] : args.Substring(0, at).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float x = 0;
            float y = 0;
            if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                || !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                Tell("touch takes view pixels and an id name, as in: touch 540 800 in ID [K]");
                return;
            }
            View view = Find(args.Substring(at + 4).Trim());
            if (view == null)
            {
                Tell("no view shown with the id name " + args.Substring(at + 4).Trim());
                return;
            }
            if (!Host.Touch(view, MotionEventActions.Down, x, y))
            {
                Tell("the view does not take a touch (disabled or hidden)");
                return;
            }
            Host.Run(100);
            Host.Touch(view, MotionEventActions.Up, x, y);
        }

        void Press(string which)
        {
            DialogButtonType button;
            if (!Enum.TryParse(which, true, out button) || !Enum.IsDefined(typeof(DialogButtonType), button))
            {
                Tell("press takes positive, negative or neutral");
                return;
            }
            Dialog dialog = Host.Dialogs.LastOrDefault();
            if (dialog == null)
            {
                Tell("no dialog is open");
            }
            else if (!Host.AnswerDialog(dialog, button))
            {
                Tell("the dialog has no " + which.ToLowerInvariant() + " button");
            }
        }

        void Menu(string title)
        {
            if (Host.PopupMenu != null)
            {
                if (!Host.ChoosePopupItem(title))
                {
                    Tell("the popup menu has no item " + title + "; it has: " + string.Join(" | ", Host.PopupMenuItems()));
                }
            }
            else if (!Host.SelectOptionsItem(title))
            {
                Tell("the options menu has no item " + title + "; it has: " + string.Join(" | ", Host.OptionsMenu()));
            }
        }

        void StartActivity(string name)
        {
            Type type = Host.AppAssembly.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract
                && (string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase)));
            if (type == null)
            {
                Tell("the app has no activity " + name);
                return;
            }
            Context from = (Context)Host.CurrentActivity ?? Host.Application;
            from.StartActivity(new Intent(from, type));
        }

        // ---------------------------------------------------------------- the screen

        static IEnumerable<View> Shown()
        {
            return Host.Views(Host.TopWindowView);
        }

        /// <summary>For "ID" or "ID K": the K-th shown view with the id name, from 0 in the order show prints them (the first without K).</summary>
        static View Find(string what)
        {
            int index;
            int space = what.LastIndexOf(' ');
            if (space > 0 && int.TryParse(what.Substring(space + 1), out index))
            {
                what = what.Substring(0, space).Trim();
            }
            else
            {
                index = 0;
            }
            return Shown().Where(v => Host.HasIdName(v, what)).ElementAtOrDefault(index);
        }

        /// <summary>
        /// The shown view whose text is this one: the same, else the same but for case and spaces, else
        /// one that holds it; a button before another clickable view (a tab title), and that before the rest.
        /// </summary>
        static View FindByText(string text)
        {
            List<TextView> views = Shown().OfType<TextView>().OrderBy(v => v is Button ? 0 : v.Clickable ? 1 : 2).ToList();
            return views.FirstOrDefault(v => v.Text == text)
                ?? views.FirstOrDefault(v => string.Equals(v.Text.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase))
                ?? views.FirstOrDefault(v => text.Length > 0 && v.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>The current activity with its title and fragments, its views, and every dialog and popup menu open.</summary>
        static string Snapshot()
        {
            var text = new System.Text.StringBuilder();
            Activity activity = Host.CurrentActivity;
            if (activity == null)
            {
                return "activity: none\n";
            }
            text.Append("activity: ").Append(activity.GetType().Name);
            string title = Title(activity);
            if (!string.IsNullOrEmpty(title))
            {
                text.Append(" \"").Append(title).Append('"');
            }
            text.Append('\n');
            var fragments = activity as Android.Support.V4.App.FragmentActivity;
            if (fragments != null && fragments.SupportFragmentManager.Fragments.Count > 0)
            {
                text.Append("fragments: ").Append(string.Join(", ", fragments.SupportFragmentManager.Fragments.Select(f => f.GetType().Name))).Append('\n');
            }
            Describe(activity.Window.DecorView, text);
            foreach (Dialog dialog in Host.Dialogs)
            {
                text.Append("dialog");
                if (!string.IsNullOrEmpty(Host.DialogTitle(dialog)))
                {
                    text.Append(" \"").Append(Host.DialogTitle(dialog)).Append('"');
                }
                foreach (KeyValuePair<DialogButtonType, string> button in Host.DialogButtons(dialog))
                {
                    text.Append(' ').Append(button.Key.ToString().ToLowerInvariant()).Append(" \"").Append(button.Value).Append('"');
                }
                text.Append('\n');
                Describe(dialog.Window.DecorView, text);
            }
            if (Host.PopupMenu != null)
            {
                text.Append("popup menu: ").Append(string.Join(" | ", Host.PopupMenuItems())).Append('\n');
            }
            return text.ToString();
        }

        static string Title(Activity activity)
        {
            var compat = activity as Android.Support.V7.App.AppCompatActivity;
            if (compat != null && compat.SupportActionBar != null && !string.IsNullOrEmpty(compat.SupportActionBar.Title))
            {
                return compat.SupportActionBar.Title;
            }
            ActivityAttribute attribute = activity.GetType().GetCustomAttribute<ActivityAttribute>();
            return attribute == null ? null : attribute.Label;
        }

        /// <summary>One line per shown view under the window: type, #id name, text, row number and state.</summary>
        static void Describe(View window, System.Text.StringBuilder text)
        {
            var depths = new Dictionary<View, int> { { window, 0 } };
            foreach (View view in Host.Views(window).Skip(1))
            {
                var parent = view.Parent as View;
                int depth = parent != null && depths.ContainsKey(parent) ? depths[parent] + 1 : 1;
                depths[view] = depth;
                text.Append(' ', depth * 2);
                var list = parent as AdapterView;
                if (list != null)
                {
                    text.Append('[').Append(list.GetPositionForView(view)).Append("] ");
                }
                text.Append(Name(view));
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
                var image = view as ImageView;
                if (image != null && image.Drawable != null)
                {
                    text.Append(" [image]");
                }
                if (!view.Enabled)
                {
                    text.Append(" (disabled)");
                }
                text.Append('\n');
                var map = view as CadControlImageView;
                CadControl cad = map == null ? null : (CadControl)map.RoadCadControl ?? (CadControl)map.VerticalCadControl ?? map.XSectionCadControl;
                if (cad != null && cad.Width > 0)
                {
                    // what a finger can pick on the map: each point drawn, by name and view pixel
                    foreach (CadPointEntity point in (cad.GetEntities() ?? new List<CadEntity>()).OfType<CadPointEntity>())
                    {
                        System.Drawing.Point at = cad.CoordinateToDevice(point.Location);
                        if (at.X >= 0 && at.Y >= 0 && at.X < cad.Width && at.Y < cad.Height)
                        {
                            text.Append(' ', depth * 2 + 2).Append("point \"").Append(point.Name).Append("\" at ").Append(at.X).Append(' ').Append(at.Y).Append('\n');
                        }
                    }
                }
                var autoComplete = view as AutoCompleteTextView;
                if (autoComplete != null && autoComplete.IsPopupShowing && autoComplete.Adapter != null)
                {
                    for (int i = 0; i < autoComplete.Adapter.Count; i++)
                    {
                        text.Append(' ', depth * 2 + 2).Append("drop-down [").Append(i).Append("] \"").Append(autoComplete.Adapter.GetItem(i)).Append("\"\n");
                    }
                }
            }
        }

        static string Name(View view)
        {
            string id = Host.IdName(view);
            return id == null ? view.GetType().Name : view.GetType().Name + " #" + id;
        }

        /// <summary>The lines that name the windows (activity, fragments, dialogs, menus): a change there is a new screen.</summary>
        static string Windows(string screen)
        {
            return string.Join("\n", screen.Split('\n').Where(l => !l.StartsWith(" ", StringComparison.Ordinal)));
        }

        /// <summary>Prints the screen whole when the activity changed, else the lines that went (-) and came (+).</summary>
        void Print(string screen)
        {
            if (screen == m_Printed)
            {
                return;
            }
            string before = m_Printed;
            m_Printed = screen;
            m_Told = true;
            if (before.Split('\n')[0] != screen.Split('\n')[0])
            {
                Console.Write(screen);
                return;
            }
            string[] a = before.TrimEnd('\n').Split('\n');
            string[] b = screen.TrimEnd('\n').Split('\n');
            // longest common subsequence of the lines, walked from the front
            var common = new int[a.Length + 1, b.Length + 1];
            for (int i = a.Length - 1; i >= 0; i--)
            {
                for (int j = b.Length - 1; j >= 0; j--)
                {
                    common[i, j] = a[i] == b[j] ? common[i + 1, j + 1] + 1 : Math.Max(common[i + 1, j], common[i, j + 1]);
                }
            }
            int x = 0;
            int y = 0;
            while (x < a.Length || y < b.Length)
            {
                if (x < a.Length && y < b.Length && a[x] == b[y])
                {
                    x++;
                    y++;
                }
                else if (x < a.Length && (y == b.Length || common[x + 1, y] >= common[x, y + 1]))
                {
                    Console.WriteLine("- " + a[x++]);
                }
                else
                {
                    Console.WriteLine("+ " + b[y++]);
                }
            }
        }

        /// <summary>Toasts shown and intents sent to other apps since the last look.</summary>
        void TellEvents()
        {
            // an activity that another one covered before the screen was next looked at
            foreach (Activity started in Host.Activities.Where(a => m_ActivitiesSeen.Add(a) && a != Host.CurrentActivity))
            {
                Tell("activity: " + started.GetType().Name + " (covered at once)");
            }
            foreach (string toast in Host.Toasts)
            {
                Tell("toast: \"" + toast.Replace("\n", "\\n") + "\"");
            }
            Host.ClearToasts();
            IReadOnlyList<Intent> intents = Host.OutsideIntents;
            for (; m_IntentsSeen < intents.Count; m_IntentsSeen++)
            {
                Tell("sent to another app: " + (intents[m_IntentsSeen].Action ?? "an intent"));
            }
        }

        void Tell(string message)
        {
            Console.WriteLine(message);
            m_Told = true;
        }

        static string Unquote(string text)
        {
            return text.Length >= 2 && text.StartsWith("\"", StringComparison.Ordinal) && text.EndsWith("\"", StringComparison.Ordinal) ? text.Substring(1, text.Length - 2) : text;
        }
    }
}
