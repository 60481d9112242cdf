/*
 * Extends the auto-complete text box so that a tap toggles its suggestion list open or closed,
 * typing closes the list, and a tap or a picked suggestion moves the cursor to the end of the
 * text. DropDownVisibleFlag records what the last toggle did, while IsPopupShowing gives the
 * popup's real state. The public Force methods keep that flag in step when callers open or close
 * the list themselves.
 */
using System;

using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;

namespace MelteRex.Droid
{
    public class AutoCompleteTextViewEx : AutoCompleteTextView
    {
        /// <summary>
        /// Set true after a show and false after a dismiss done by this class; OnTouchEvent reads
        /// this flag, not IsPopupShowing, to choose the next action.
        /// </summary>
        private bool DropDownVisibleFlag { get; set; }

        public AutoCompleteTextViewEx(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Threshold = 0;

            this.ItemClick += StackItemClicked;
            this.TextChanged += TextItem_TextChanged;
        }

        public AutoCompleteTextViewEx(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Threshold = 0;

            this.ItemClick += StackItemClicked;
            this.TextChanged += TextItem_TextChanged;
        }

        public AutoCompleteTextViewEx(Context context)
            : base(context)
        {
            Threshold = 0;

            this.ItemClick += StackItemClicked;
            this.TextChanged += TextItem_TextChanged;
        }

        /// <summary>
        /// The base handler is never called and false is returned, so the press is not consumed and
        /// later events of the same gesture do not reach this view; each tap therefore flips the
        /// list once.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (DropDownVisibleFlag)
            {
                DismissDropDown();
            }
            else
            {
                ShowDropDown();
            }

            SetSelectionForce();

            this.DropDownVisibleFlag = !DropDownVisibleFlag;

            return false;
        }

        public void ShowDropDownForce(long delayMillis = 100)
        {
            Handler handler = new Handler();
            Action action = () =>
            {
                ShowDropDown();
                this.DropDownVisibleFlag = true;
            };
            handler.PostDelayed(action, delayMillis);
        }

        public void DismissDropDownForce()
        {

            DismissDropDown();
            this.DropDownVisibleFlag = false;
        }

        private void StackItemClicked(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            SetSelectionForce();
        }

        /// <summary>
        /// Posted with a delay so that it runs after a picked suggestion has replaced the text; run
        /// earlier, the cursor would be placed in the old text.
        /// </summary>
        private void SetSelectionForce(long delayMillis = 100)
        {
            Handler handler = new Handler();
            Action action = () => { this.SetSelection(this.Text.Length); };

            handler.PostDelayed(action, delayMillis);
        }

        /// <summary>
        /// When the list is hidden, the dismissal is posted 5 ms later so that it runs after this
        /// text change has been handled, closing a list opened in response to it.
        /// </summary>
        private void TextItem_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (this.IsPopupShowing == true)
            {
                DismissDropDownForce();
            }
            else
            {
                long delayForce = 5;

                Handler handler = new Handler();
                Action action = () =>
                {
                    DismissDropDownForce();
                };

                handler.PostDelayed(action, delayForce);
            }
        }
    }
}
