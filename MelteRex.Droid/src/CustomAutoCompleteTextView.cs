/*
 * Shows a modal prompt holding an autocomplete text field and passes what the user typed to an
 * InputDataEdit for checking. The caller builds it with a suggestion list, may call SetData and
 * set Title and Message, then calls Show. The OK button, the keyboard Done action and an Enter key
 * press all lead to OnButtonOKClick. That method raises ButtonOKClick only when InputDataEdit
 * accepts the text, and the caller then reads Data or Text and closes the prompt through Dismiss.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelteRex.Droid
{
    public class CustomAutoCompleteTextView
    {
        Activity Activity { get; set; }
        InputDataEdit InputDataEdit { get; set; }

        /// <summary>
        /// Set by ShowDialog and stays null until Show runs with a non-null activity, so Dismiss
        /// has nothing to close before then.
        /// </summary>
        AlertDialog m_Dialog = null;

        CustomSelectAdapter Adapter { get; set; }
        /// <summary>
        /// Only POINT_NAME changes behaviour: it makes picking a suggestion replace the text with
        /// an incremented point name.
        /// </summary>
        private StackDataType DataType { get; set; }

        public string Title { private get; set; }                        /// <summary>プロンプトメッセージ　タイトル </summary>
        public string Message { private get; set; }                      /// <summary>プロンプトメッセージ　メッセージ </summary>
        public bool AcceptEmpty
        {
            get { return InputDataEdit.AcceptEmpty; }
            set { InputDataEdit.AcceptEmpty = value; }
        }
        /// <summary>
        /// Data and Text come straight from InputDataEdit, not from the edit field, so they show
        /// what InputDataEdit holds after GetData.
        /// </summary>
        public object Data { get { return InputDataEdit.Data; } }
        public string Text { get { return InputDataEdit.TextView; } }

        /// <summary>
        /// Raised only after InputDataEdit.GetData accepts the typed text, with this object as
        /// sender.
        /// </summary>
        public EventHandler ButtonOKClick = null;

        public CustomAutoCompleteTextView(Activity avtivity, StackDataType type, List<SelectItemData> items, bool isCustomFilter = false)
        {
            Activity = avtivity;
            InputDataEdit = new InputDataEdit();
            DataType = type;
            // The list is copied before Reverse so the caller's list keeps its order; items A, B,
            // C are shown as C, B, A.
            var list = new List<SelectItemData>(items);
            list.Reverse();
            Adapter = new CustomSelectAdapter(Activity, Resource.Layout.select_list_item, list, isCustomFilter);
        }

        /// <summary>
        /// Forwards to InputDataEdit with a fixed final false and returns its result unchanged.
        /// </summary>
        public bool SetData(object data, object min, object max, Type type, string unitString)
        {
            return InputDataEdit.SetData(data, min, max, type, unitString, false);
        }

        public void Show()
        {
            // The field starts with InputDataEdit.TextView, so values given through SetData appear
            // already filled in.
            ShowDialog(Activity, Message, Title, InputDataEdit.TextView, AppResources.CommonCaption_OK, AppResources.CommonCaption_Cancel);
        }

        private void ShowDialog(Activity activity, string message, string caption, string data, string okButton, string cancelButton)
        {
            // With a null activity nothing is shown and m_Dialog keeps its previous value.
            if (activity != null)
            {
                var alert = new AlertDialog.Builder(activity);
                if (!String.IsNullOrEmpty(caption))
                {
                    alert.SetTitle(caption);
                }
                if (!String.IsNullOrEmpty(message))
                {
                    alert.SetMessage(message);
                }

                var editView = new AutoCompleteTextViewEx(activity);

                editView.Text = data;
                // A threshold of 0 lets the suggestion list open even while the field is empty.
                editView.Threshold = 0;
                var scale = activity.Resources.DisplayMetrics.Density;
                // Converts 200 density-independent units to pixels; at density 2.0 the list is 400
                // pixels tall.
                editView.DropDownHeight = (int)(200 * scale);

                if (this.DataType == StackDataType.POINT_NAME)
                {
                    editView.ItemClick += (sender, e) =>
                    {
                        NamePrmIO namePrmIO = new NamePrmIO();
                        namePrmIO.Read();
                        // The increment is read again from NamePrmIO on each pick, so a changed
                        // setting applies at once.
                        editView.Text = PointNameUtility.IncrementPointName(editView.Text, namePrmIO.Increment);
                    };
                }

                // The adapter is attached only when there are suggestions.
                if (Adapter.Count > 0)
                {
                    editView.Adapter = Adapter;
                }
                SetInputType(editView, InputDataEdit.DataType);

                alert.SetView(editView);
                // No listener here; the real OK handler is attached to the button after Show, so
                // an OK press goes through OnButtonOKClick and does not close the dialog by
                // itself.
                alert.SetPositiveButton(okButton, (EventHandler<DialogClickEventArgs>)null);
                // Back and outside touches do not close the prompt, so it closes only through
                // Cancel or Dismiss.
                alert.SetCancelable(false);
                alert.SetNegativeButton(cancelButton, (senderAlert, args) =>
                {
                });

                m_Dialog = alert.Create();
                // When the dialog appears, the soft keyboard and the suggestion list are opened
                // without waiting for the user.
                m_Dialog.ShowEvent += (object sender, EventArgs e) =>
                {
                    ((InputMethodManager)activity.GetSystemService(Context.InputMethodService)).ShowSoftInput(editView, 0);
                    editView.ShowDropDownForce(100);// post() & JellyBeanで動かなかった
                };
                // ソフトウェアキーボードが出るダイアログの表示を上寄せにする
                Android.Views.WindowManagerLayoutParams wmlp = m_Dialog.Window.Attributes;
                wmlp.Gravity = Android.Views.GravityFlags.Top;
                m_Dialog.Window.Attributes = wmlp;

                m_Dialog.Show();

                // GetButton returns the button only once the dialog has been shown, so this must
                // come after Show.
                m_Dialog.GetButton((int)DialogButtonType.Positive).Click += (object sender, EventArgs args) =>
                {
                    OnButtonOKClick(editView);
                };
                // Only the Done action submits; other editor actions are left unhandled so the
                // default behaviour still runs.
                editView.EditorAction += (object sender, TextView.EditorActionEventArgs e) =>
                {
                    if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
                    {
                        OnButtonOKClick(editView);
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                };
                editView.KeyPress += (object sender, View.KeyEventArgs e) =>
                {
                    // Enter is consumed on both key down and key up, but OK runs only on key down,
                    // so one press checks the text once.
                    if (e.KeyCode == Android.Views.Keycode.Enter)
                    {
                        if (e.Event.Action == KeyEventActions.Down)
                        {
                            OnButtonOKClick(editView);
                        }
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                };

                // Selecting all prefilled text lets the first keystroke replace it.
                editView.SelectAll();
            }
        }
        private void OnButtonOKClick(EditText editText)
        {
            if (InputDataEdit.GetData(editText.Text))
            {
                if (ButtonOKClick != null)
                {
                    ButtonOKClick(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Maps the edit type to a keyboard: STRING and PASSWORD use text, INTEGER, REAL and BOTH
        /// use signed decimal, DISTANCE uses unsigned decimal and ANGLE uses signed whole numbers.
        /// HEIGHT, DISPLAY and any other value leave the field's default.
        /// </summary>
        private void SetInputType(EditText item, InputDataEdit.EditDataType type)
        {
            switch (type)
            {
                case InputDataEdit.EditDataType.STRING:
                case InputDataEdit.EditDataType.PASSWORD:
                    item.InputType = Android.Text.InputTypes.ClassText;
                    break;
                case InputDataEdit.EditDataType.INTEGER:
                case InputDataEdit.EditDataType.REAL:
                case InputDataEdit.EditDataType.BOTH:
                    item.InputType = Android.Text.InputTypes.NumberFlagSigned | Android.Text.InputTypes.NumberFlagDecimal | Android.Text.InputTypes.ClassNumber;
                    break;
                case InputDataEdit.EditDataType.DISTANCE:
                    item.InputType = Android.Text.InputTypes.NumberFlagDecimal | Android.Text.InputTypes.ClassNumber;
                    break;
                case InputDataEdit.EditDataType.ANGLE:
                    item.InputType = Android.Text.InputTypes.NumberFlagSigned | Android.Text.InputTypes.ClassNumber;
                    break;
                case InputDataEdit.EditDataType.HEIGHT:
                case InputDataEdit.EditDataType.DISPLAY:
                default:
                    break;
            }
        }

        /// <summary>
        /// Does nothing if Show has not yet built a dialog.
        /// </summary>
        public void Dismiss()
        {
            if (m_Dialog != null)
            {
                m_Dialog.Dismiss();
            }
        }

    }
}
