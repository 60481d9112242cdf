// Stands in for the Android platform (Mono.Android): Android.App dialogs, headless. See README.
// A shown dialog is listed by the host (Host.Dialogs); answering it clicks its button, which runs the
// handlers that the app hooked.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        Window m_Window;
        bool m_Created;

        public Dialog(Context context)
        {
            Context = context;
            Cancelable = true;
        }

        internal Context Context { get; private set; }

        public Window Window
        {
            get { return m_Window ?? (m_Window = new Window(Context)); }
        }

        public bool IsShowing { get; private set; }

        public event EventHandler ShowEvent;

        internal bool Cancelable { get; private set; }

        internal string Title { get; private set; }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        /// <summary>
        /// The flag is ignored and no outside touch ever cancels the dialog, whereas Android
        /// cancels a cancelable dialog on such a touch when the flag is set.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void SetTitle(string title)
        {
            Title = title;
        }

        /// <summary>Builds the dialog's views once, lists it with the host; ShowEvent follows on the looper.</summary>
        public void Show()
        {
            RunOnUiThread(() =>
            {
                if (IsShowing)
                {
                    return;
                }
                if (!m_Created)
                {
                    m_Created = true;
                    OnCreate();
                }
                IsShowing = true;
                Host.AddDialog(this);
                new Handler(Looper.MainLooper).Post(() => ShowEvent?.Invoke(this, EventArgs.Empty));
            });
        }

        /// <summary>From any thread; the dialog leaves the host's list.</summary>
        public void Dismiss()
        {
            RunOnUiThread(() =>
            {
                if (IsShowing)
                {
                    IsShowing = false;
                    Host.RemoveDialog(this);
                }
            });
        }

        /// <summary>Back on a cancelable dialog.</summary>
        internal void Cancel()
        {
            // A dialog set not cancelable stays shown here, whereas Android's Dialog.cancel
            // dismisses it whatever the cancelable flag says; in Android the flag only governs the
            // Back key and outside touches.
            if (Cancelable)
            {
                Dismiss();
            }
        }

        internal virtual void OnCreate()
        {
        }

        static void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                new Handler(Looper.MainLooper).Post(action);
            }
        }
    }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<DialogButtonType, Button> m_Buttons = new Dictionary<DialogButtonType, Button>();
        readonly Dictionary<DialogButtonType, KeyValuePair<string, EventHandler<DialogClickEventArgs>>> m_ButtonSpecs = new Dictionary<DialogButtonType, KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();
        TextView m_MessageView;
        string m_Message;

        protected AlertDialog(Context context) : base(context)
        {
        }

        internal string Message
        {
            get { return m_Message; }
        }

        internal View CustomView { get; set; }

        public void SetMessage(string message)
        {
            m_Message = message;
            if (m_MessageView != null)
            {
                m_MessageView.Text = message;
            }
        }

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler)
        {
            SetButton(DialogButtonType.Positive, text, handler);
        }

        internal void SetButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            m_ButtonSpecs[which] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
        }

        /// <summary>The button of a shown dialog (DialogButtonType value); null before Show.</summary>
        public Button GetButton(int whichButton)
        {
            Button button;
            return m_Buttons.TryGetValue((DialogButtonType)whichButton, out button) ? button : null;
        }

        internal IEnumerable<KeyValuePair<DialogButtonType, Button>> Buttons
        {
            get { return m_Buttons; }
        }

        /// <summary>Title, message, the app's view and the buttons; a button without text is gone.</summary>
        internal override void OnCreate()
        {
            var content = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (Title != null)
            {
                content.AddViewInternal(new TextView(Context) { Text = Title }, -1);
            }
            m_MessageView = new TextView(Context) { Text = m_Message ?? string.Empty };
            m_MessageView.Visibility = m_Message == null ? ViewStates.Gone : ViewStates.Visible;
            content.AddViewInternal(m_MessageView, -1);
            if (CustomView != null)
            {
                content.AddViewInternal(CustomView, -1);
            }
            var bar = new LinearLayout(Context);
            foreach (DialogButtonType which in new[] { DialogButtonType.Negative, DialogButtonType.Neutral, DialogButtonType.Positive })
            {
                KeyValuePair<string, EventHandler<DialogClickEventArgs>> spec;
                m_ButtonSpecs.TryGetValue(which, out spec);
                var button = new Button(Context) { Text = spec.Key ?? string.Empty };
                button.Visibility = string.IsNullOrEmpty(spec.Key) ? ViewStates.Gone : ViewStates.Visible;
                EventHandler<DialogClickEventArgs> handler = spec.Value;
                DialogButtonType pressed = which;
                button.DefaultClick = () =>
                {
                    handler?.Invoke(this, new DialogClickEventArgs(pressed));
                    Dismiss();
                };
                m_Buttons[which] = button;
                bar.AddViewInternal(button, -1);
            }
            content.AddViewInternal(bar, -1);
            Window.SetContentView(content);
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog m_Dialog;

            public Builder(Context context)
            {
                m_Dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                m_Dialog.SetTitle(title);
                return this;
            }

            public Builder SetMessage(string message)
            {
                m_Dialog.SetMessage(message);
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                m_Dialog.SetCancelable(cancelable);
                return this;
            }

            public Builder SetView(View view)
            {
                m_Dialog.CustomView = view;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                m_Dialog.SetButton(DialogButtonType.Positive, text, handler);
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                m_Dialog.SetButton(DialogButtonType.Negative, text, handler);
                return this;
            }

            /// <summary>
            /// Every call hands back the one dialog that the setters above already wrote into,
            /// whereas Android's Create makes a new dialog from the builder's settings each time;
            /// Show below likewise shows that same dialog again.
            /// </summary>
            public AlertDialog Create()
            {
                return m_Dialog;
            }

            public AlertDialog Show()
            {
                m_Dialog.Show();
                return m_Dialog;
            }
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0,
    }

    /// <summary>
    /// Indeterminate and the style are only stored, so the dialog shows just the views of an
    /// AlertDialog, with no spinner or bar, unlike Android's progress dialog.
    /// </summary>
    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }

        public bool Indeterminate { get; set; }

        internal ProgressDialogStyle Style { get; private set; }

        public void SetProgressStyle(ProgressDialogStyle style)
        {
            Style = style;
        }
    }
}
