/*
 * Shows a text-entry dialog and reports the result through the ButtonOKClick and ButtonCancelClick
 * handlers. The caller builds the object, loads InputDataEdit through one of the SetData variants,
 * sets Title and Message, and then calls Show. Show builds either a plain EditText dialog or, when
 * the constructor made an adapter, an auto-complete field with a drop-down of the given items. The
 * OK button, the IME Done action and the Enter key all go through OnButtonOKClick. It hands the
 * typed text to InputDataEdit and raises ButtonOKClick only when that call returns true, after
 * which the caller reads Data or Text. Nothing here closes the dialog on OK, so it stays open
 * until Dismiss is called.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// カスタムダイアログ(入力ダイアログ)。
    /// </summary>
    public class CustomInputDialog
    {
        /// <summary>
        /// ダイアログ。
        /// </summary>
        private AlertDialog m_Dialog;

        /// <summary>
        /// OKボタンクリック時に起動するハンドラ。
        /// </summary>
        public EventHandler ButtonOKClick;

        /// <summary>
        /// Cancelボタンクリック時に起動するハンドラ。
        /// </summary>
        public EventHandler ButtonCancelClick;

        /// <summary>
        /// 入力ダイアログの表示。
        /// </summary>
        /// <param name="avtivity"></param>
        public CustomInputDialog(Activity avtivity)
        {
            Activity = avtivity;
            // The plain constructor leaves Adapter null, so Show always takes the plain EditText
            // path.
            InputDataEdit = new InputDataEdit();
        }

        /// <summary>
        /// 入力ダイアログの表示(スタック付き)。
        /// </summary>
        /// <param name="avtivity"></param>
        public CustomInputDialog(Activity avtivity, List<SelectItemData> items, bool isShowDropDown, bool isPointNameIncrement)
        {
            Activity = avtivity;
            InputDataEdit = new InputDataEdit();

            // The adapter and the two drop-down flags are set only when Util.Find(items, 0)
            // returns non-null. Otherwise Adapter stays null, both flags stay false, and Show
            // falls back to the plain dialog.
            if (Util.Find(items, 0) != null)
            {
                IsShowDropDown = isShowDropDown;
                IsPointNameIncrement = isPointNameIncrement;
                // With the custom filter flag set, typing in the field does not narrow the list.
                // Every item stays offered in the drop-down.
                Adapter = new CustomSelectAdapter(Activity, Resource.Layout.list_dropdown_item, items, true);
            }
            else
            {
                Adapter = null;
            }
        }

        /// <summary>
        /// Activity
        /// </summary>
        private Activity Activity { get; set; }

        /// <summary>
        /// 入力データ。
        /// </summary>
        private InputDataEdit InputDataEdit { get; set; }

        /// <summary>
        /// Adapter
        /// </summary>
        private CustomSelectAdapter Adapter { get; set; }

        private bool IsShowDropDown { get; set; }

        private bool IsPointNameIncrement { get; set; }

        /// <summary>
        /// タイトル。
        /// </summary>
        public string Title { private get; set; }

        /// <summary>
        /// メッセージ。
        /// </summary>
        public string Message { private get; set; }

        /// <summary>
        /// 0文字データをOKとするかどうか?
        /// </summary>
        public bool AcceptEmpty { get { return InputDataEdit.AcceptEmpty; } set { InputDataEdit.AcceptEmpty = value; } }

        /// <summary>
        /// データ。
        /// </summary>
        public Object Data { get { return InputDataEdit.Data; } }

        /// <summary>
        /// テキスト。
        /// </summary>
        public string Text { get { return InputDataEdit.TextView; } }

        /// <summary>
        /// ダイアログにセット可能にし、セット。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="type"></param>
        /// <returns>実行結果。</returns>
        public bool SetData(Object data, Object min, Object max, Type type)
        {
            // Same as the longer overload, with no unit string and no password masking.
            return InputDataEdit.SetData(data, min, max, type, string.Empty, false);
        }

        /// <summary>
        /// ダイアログにセット可能にし、セット。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="type"></param>
        /// <param name="unitString"></param>
        /// <returns>実行結果。</returns>
        public bool SetData(Object data, Object min, Object max, Type type, string unitString, bool isPassword)
        {
            return InputDataEdit.SetData(data, min, max, type, unitString, isPassword);
        }

        /// <summary>
        /// ダイアログにセット可能にし、Angleをセット。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="type"></param>
        /// <param name="isLatLon"></param>
        /// <returns>実行結果。</returns>
        public bool SetAngle(Object data, Object min, Object max, Type type, bool isLatLon)
        {
            return InputDataEdit.SetDataAngle(data, min, max, type, isLatLon);
        }

        /// <summary>
        /// ダイアログにセット可能にし、Distanceをセット。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="type"></param>
        /// <param name="unitString"></param>
        /// <returns>実行結果。</returns>
        public bool SetDataDistance(Object data, Object min, Object max, Type type, bool isAddUnit, string unitString, double round)
        {
            return InputDataEdit.SetDataDistance(data, min, max, type, isAddUnit, unitString, round);
        }

        /// <summary>
        /// ダイアログを表示する。
        /// </summary>
        public void Show()
        {
            // The choice between the two layouts depends only on whether the constructor created
            // an adapter.
            if (Adapter != null)
            {
                ShowDialogWithStack(Activity, Message, Title, InputDataEdit.TextView, AppResources.CommonCaption_OK, AppResources.CommonCaption_Cancel, IsShowDropDown, IsPointNameIncrement);
            }
            else
            {
                ShowDialog(Activity, Message, Title, InputDataEdit.TextView, AppResources.CommonCaption_OK, AppResources.CommonCaption_Cancel);
            }
        }

        /// <summary>
        /// ダイアログを表示する。
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="data"></param>
        /// <param name="okButton"></param>
        /// <param name="cancelButton"></param>
        private void ShowDialog(Activity activity, string message, string caption, string data, string okButton, string cancelButton)
        {
            // A null activity shows nothing and leaves m_Dialog as it was, so a later Dismiss acts
            // on any earlier dialog.
            if (activity != null)
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(activity);

                if (!string.IsNullOrEmpty(caption))
                {
                    builder.SetTitle(caption);
                }
                if (!string.IsNullOrEmpty(message))
                {
                    builder.SetMessage(message);
                }

                EditText editView = new EditText(activity);
                editView.Text = data;
                // The input type must follow the type InputDataEdit was primed with, so SetData
                // has to be called before Show.
                SetInputType(editView, InputDataEdit.DataType);
                builder.SetView(editView);

                // The positive button gets no handler here. Its real click handler is attached to
                // the Button after Show, which replaces the listener AlertDialog installs and
                // stops OK from closing the dialog automatically. That lets input that GetData
                // rejects keep the dialog open.
                builder.SetPositiveButton(okButton, (EventHandler<DialogClickEventArgs>)null);
                // Back-button presses and outside touches do not close the dialog, so the only
                // exits are the two buttons and Dismiss.
                builder.SetCancelable(false);
                builder.SetNegativeButton(cancelButton, (EventHandler<DialogClickEventArgs>)((senderAlert, args) => { }));

                // Each Show builds a new dialog and overwrites m_Dialog, so Dismiss only reaches
                // the most recently shown one.
                m_Dialog = builder.Create();
                
                // Opens the soft keyboard for the field as soon as the dialog appears, so the user
                // can type without tapping first.
                m_Dialog.ShowEvent += (sender, e) => ((InputMethodManager)activity.GetSystemService(Context.InputMethodService)).ShowSoftInput(editView, 0);

                m_Dialog.Show();

                // AlertDialog returns its buttons only after Show, so these lookups and the
                // handler wiring below must stay after m_Dialog.Show().
                Button buttonOK = m_Dialog.GetButton((int)DialogButtonType.Positive);
                Button buttonCancel = m_Dialog.GetButton((int)DialogButtonType.Negative);

                buttonOK.Click += (object sender, EventArgs args) => OnButtonOKClick(editView);
                buttonCancel.Click += (object sender, EventArgs args) =>
                {
                    ButtonCancelClick?.Invoke(this, EventArgs.Empty);
                    m_Dialog.Dismiss();
                };

                // The IME Done action is treated like pressing OK. Other actions are left
                // unhandled so the keyboard's default behaviour still applies.
                editView.EditorAction += (object sender, TextView.EditorActionEventArgs e) =>
                {
                    if (e.ActionId == ImeAction.Done)
                    {
                        OnButtonOKClick(editView);

                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                };

                // Only the key-down half of Enter triggers OK, so a single press validates once
                // rather than twice.
                editView.KeyPress += (object sender, View.KeyEventArgs e) =>
                {
                    if ((e.Event.Action == KeyEventActions.Down) && (e.Event.KeyCode == Keycode.Enter))
                    {
                        OnButtonOKClick(editView);

                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                };

                // Selects the whole preset value so that typing replaces it instead of appending
                // to it.
                editView.SelectAll();
            }
        }

        /// <summary>
        /// スタック付きダイアログを表示する。
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="data"></param>
        /// <param name="okButton"></param>
        /// <param name="cancelButton"></param>
        /// <param name="isShowDropDown"></param>
        /// <param name="isPointNameIncrement"></param>
        private void ShowDialogWithStack(Activity activity, string message, string caption, string data, string okButton, string cancelButton, bool isShowDropDown, bool isPointNameIncrement)
        {
            if (activity != null)
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(activity);

                if (!string.IsNullOrEmpty(caption))
                {
                    builder.SetTitle(caption);
                }
                if (!string.IsNullOrEmpty(message))
                {
                    builder.SetMessage(message);
                }

                AutoCompleteTextViewEx editView = new AutoCompleteTextViewEx(activity);
                editView.Text = data;
                // The threshold is set to 0 so the drop-down is not held back until the user has
                // typed characters.
                editView.Threshold = 0;

                float density = activity.Resources.DisplayMetrics.Density;
                // The height is 200 in density-independent units, converted to pixels. For
                // example, a density of 2.0 gives 400 pixels.
                editView.DropDownHeight = (int)(200 * density);

                // When point-name incrementing is on, picking an item rewrites the field with the
                // incremented form of its current text. The increment step is reread from
                // NamePrmIO on every click, so the latest saved setting applies.
                if (isPointNameIncrement)
                {
                    editView.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => 
                    {
                        NamePrmIO io = new NamePrmIO();
                        io.Read();
                        editView.Text = PointNameUtility.IncrementPointName(editView.Text, io.Increment);
                    };
                }
                // With an empty adapter the field works as plain text entry and no drop-down is
                // attached.
                if (Adapter.Count > 0)
                {
                    editView.Adapter = Adapter;
                }
                SetInputType(editView, InputDataEdit.DataType);
                builder.SetView(editView);

                builder.SetPositiveButton(okButton, (EventHandler<DialogClickEventArgs>)null);
                builder.SetCancelable(false);
                builder.SetNegativeButton(cancelButton, (EventHandler<DialogClickEventArgs>)((senderAlert, args) => { }));

                m_Dialog = builder.Create();

                // Runs each time the dialog appears. It raises the keyboard and then forces the
                // drop-down open or closed according to the constructor's isShowDropDown flag.
                m_Dialog.ShowEvent += (sender, e) => 
                {
                    ((InputMethodManager)activity.GetSystemService(Context.InputMethodService)).ShowSoftInput(editView, 0);
                    if (isShowDropDown)
                    {
                        editView.ShowDropDownForce(100);
                    }
                    else
                    {
                        editView.DismissDropDownForce();
                    }
                };

                // Dialog表示位置を上に
                WindowManagerLayoutParams windowlayoutparams = m_Dialog.Window.Attributes;
                // The window attributes are changed before Show, so the dialog opens anchored at
                // the top of the screen.
                windowlayoutparams.Gravity = GravityFlags.Top;
                m_Dialog.Window.Attributes = windowlayoutparams;                

                m_Dialog.Show();

                Button buttonOK = m_Dialog.GetButton((int)DialogButtonType.Positive);
                Button buttonCancel = m_Dialog.GetButton((int)DialogButtonType.Negative);

                // Cancel raises ButtonCancelClick before dismissing, as in the plain dialog.
                buttonOK.Click += (object sender, EventArgs args) => OnButtonOKClick(editView);
                buttonCancel.Click += (object sender, EventArgs args) =>
                {
                    ButtonCancelClick?.Invoke(this, EventArgs.Empty);
                    m_Dialog.Dismiss();
                };

                // Both the Done action and Enter run the same validation path as the OK button.
                editView.EditorAction += (object sender, TextView.EditorActionEventArgs e) =>
                {
                    if (e.ActionId == ImeAction.Done)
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
                    if ((e.Event.Action == KeyEventActions.Down) && (e.KeyCode == Keycode.Enter))
                    {
                        OnButtonOKClick(editView);

                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                };

                editView.SelectAll();
            }
        }

        /// <summary>
        /// OKボタンクリック時のイベントハンドラ。
        /// </summary>
        /// <param name="editText"></param>
        private void OnButtonOKClick(EditText editText)
        {
            if (InputDataEdit.GetData(editText.Text))
            {
                ButtonOKClick?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// ダイアログに入力可能タイプを指定。
        /// </summary>
        /// <param name="item"></param>
        /// <param name="type"></param>
        private void SetInputType(EditText item, InputDataEdit.EditDataType type)
        {
            switch (type)
            {
                case InputDataEdit.EditDataType.String:
                    // Password masking applies only to the String type. It is read from
                    // InputDataEdit.IsPassword, which the SetData overload with isPassword sets.
                    if (InputDataEdit.IsPassword)
                    {
                        item.InputType = InputTypes.TextVariationPassword | InputTypes.ClassText;
                    }
                    else
                    {
                        item.InputType = InputTypes.ClassText;
                    }
                    break;
                case InputDataEdit.EditDataType.Code:
                    item.InputType = InputTypes.ClassText;
                    break;
                case InputDataEdit.EditDataType.Double:
                case InputDataEdit.EditDataType.Angle:
                case InputDataEdit.EditDataType.Distance:
                    item.InputType = InputTypes.NumberFlagSigned | InputTypes.NumberFlagDecimal | InputTypes.ClassNumber;
                    break;
                case InputDataEdit.EditDataType.Int:
                    item.InputType = InputTypes.NumberFlagDecimal | InputTypes.ClassNumber;
                    break;
                case InputDataEdit.EditDataType.Bool:
                    item.InputType = InputTypes.NumberFlagSigned | InputTypes.ClassNumber;
                    break;
                // Any other type leaves the EditText with its default input type.
                default:
                    break;
            }
        }

        /// <summary>
        /// Before any successful Show, m_Dialog is null and this does nothing. After that it closes
        /// the last dialog built by Show.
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
