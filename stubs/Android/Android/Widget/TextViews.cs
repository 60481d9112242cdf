// Stands in for the Android platform (Mono.Android): Android.Widget text views, buttons, images and
// progress bars, headless. See README. They keep what the app sets and raise the events it hooks.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        string m_Text = string.Empty;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public string Text
        {
            get { return m_Text; }
            set
            {
                string before = m_Text;
                m_Text = value ?? string.Empty;
                TextChanged?.Invoke(this, new TextChangedEventArgs(m_Text, 0, before.Length, m_Text.Length));
            }
        }

        public float TextSize { get; set; }

        public GravityFlags Gravity { get; set; }

        public InputTypes InputType { get; set; }

        internal Color? TextColor { get; private set; }

        internal ColorStateList TextColors { get; private set; }

        internal Typeface Typeface { get; private set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public class EditorActionEventArgs : EventArgs
        {
            internal EditorActionEventArgs(ImeAction actionId, KeyEvent e)
            {
                ActionId = actionId;
                Event = e;
                Handled = true;
            }

            public ImeAction ActionId { get; private set; }

            public KeyEvent Event { get; private set; }

            public bool Handled { get; set; }
        }

        public void SetTextColor(Color color)
        {
            TextColor = color;
        }

        public void SetTextColor(ColorStateList colors)
        {
            TextColors = colors;
        }

        /// <summary>
        /// The unit is ignored and the size is kept as given. Android converts it by the unit, so
        /// 12 in points and 12 in pixels both give 12 here.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size)
        {
            TextSize = size;
        }

        /// <summary>
        /// The style is ignored here. Android applies it, faking bold or italic when the typeface
        /// lacks them.
        /// </summary>
        public void SetTypeface(Typeface tf, [GeneratedEnum] TypefaceStyle style)
        {
            Typeface = tf;
        }

        /// <summary>The host's editor action (for example Done); returns whether a handler took it.</summary>
        internal bool DispatchEditorAction(ImeAction action)
        {
            if (EditorAction != null)
            {
                var args = new EditorActionEventArgs(action, null);
                EditorAction(this, args);
                return args.Handled;
            }
            return false;
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        internal int SelectionStart { get; private set; }

        internal int SelectionEnd { get; private set; }

        public void SelectAll()
        {
            SelectionStart = 0;
            SelectionEnd = Text.Length;
        }

        /// <summary>
        /// Any index is kept, even one past the end of the text. Android throws
        /// IndexOutOfBoundsException for it.
        /// </summary>
        public void SetSelection(int index)
        {
            SelectionStart = index;
            SelectionEnd = index;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Clickable = true;
        }

        internal Drawable[] CompoundDrawables { get; private set; }

        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            CompoundDrawables = new[] { left, top, right, bottom };
        }
    }

    public abstract class CompoundButton : Button
    {
        bool m_Checked;

        protected CompoundButton(Context context) : base(context)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                if (m_Checked != value)
                {
                    m_Checked = value;
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public class CheckedChangeEventArgs : EventArgs
        {
            internal CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; private set; }
        }

        /// <summary>A tap toggles the button, then runs the Click handlers.</summary>
        internal override void PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ImageView : View
    {
        Drawable m_Drawable;

        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public sealed class ScaleType : Java.Lang.Object
        {
            public static readonly ScaleType CenterInside = new ScaleType("CENTER_INSIDE");
            public static readonly ScaleType FitCenter = new ScaleType("FIT_CENTER");
            readonly string m_Name;

            ScaleType(string name)
            {
                m_Name = name;
            }

            public override string ToString()
            {
                return m_Name;
            }
        }

        public Drawable Drawable
        {
            get { return m_Drawable; }
        }

        public Matrix ImageMatrix { get; set; }

        internal ScaleType Scale { get; private set; }

        internal int MaxWidth { get; private set; }

        internal int MaxHeight { get; private set; }

        internal bool AdjustViewBounds { get; private set; }

        /// <summary>The drawable gets its own size as bounds, as a laid-out image view would give it.</summary>
        public void SetImageDrawable(Drawable drawable)
        {
            m_Drawable = drawable;
            if (drawable != null && drawable.Bounds.Width() == 0 && drawable.Bounds.Height() == 0)
            {
                drawable.SetBounds(0, 0, drawable.IntrinsicWidth, drawable.IntrinsicHeight);
            }
        }

        public void SetImageBitmap(Bitmap bm)
        {
            SetImageDrawable(bm == null ? null : new BitmapDrawable(bm));
        }

        public void SetImageResource(int resId)
        {
            SetImageDrawable(ResourceTable.LoadDrawable(resId));
        }

        public void SetScaleType(ScaleType scaleType)
        {
            Scale = scaleType;
        }

        public void SetMaxWidth(int maxWidth)
        {
            MaxWidth = maxWidth;
        }

        public void SetMaxHeight(int maxHeight)
        {
            MaxHeight = maxHeight;
        }

        public void SetAdjustViewBounds(bool adjustViewBounds)
        {
            AdjustViewBounds = adjustViewBounds;
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Max starts at 0 here, unlike Android's default of 100. Progress is kept as set, where
        /// Android clamps it between 0 and Max.
        /// </summary>
        public int Max { get; set; }

        public int Progress { get; set; }
    }
}
