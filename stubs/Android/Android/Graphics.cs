// Stands in for the Android platform (Mono.Android): Android.Graphics, headless. See README.
// Bitmaps keep their size and the pixels set on them; drawing on a canvas shows nothing.
using System;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        internal Color(int r, int g, int b, int a)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; private set; }

        public byte G { get; private set; }

        public byte B { get; private set; }

        public byte A { get; private set; }

        public static Color Black
        {
            get { return new Color(0, 0, 0); }
        }

        public static Color White
        {
            get { return new Color(255, 255, 255); }
        }

        public static Color Gray
        {
            get { return new Color(0x80, 0x80, 0x80); }
        }

        public static Color DeepSkyBlue
        {
            get { return new Color(0x00, 0xBF, 0xFF); }
        }

        public static Color Argb(int alpha, int red, int green, int blue)
        {
            return new Color(red, green, blue, alpha);
        }

        internal int ToArgb()
        {
            return (A << 24) | (R << 16) | (G << 8) | B;
        }
    }

    public enum Format
    {
        Rgba8888 = 1,
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
    }

    public sealed class Typeface : Java.Lang.Object
    {
        Typeface(TypefaceStyle style)
        {
            Style = style;
        }

        internal TypefaceStyle Style { get; private set; }

        public static Typeface Default { get; } = new Typeface(TypefaceStyle.Normal);

        public static Typeface DefaultBold { get; } = new Typeface(TypefaceStyle.Bold);

        /// <summary>
        /// Ignores family and keeps only the style, where Android derives the new typeface from the
        /// given family.
        /// </summary>
        public static Typeface Create(Typeface family, TypefaceStyle style)
        {
            return new Typeface(style);
        }
    }

    public class Point : Java.Lang.Object
    {
        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }

        public int Y { get; set; }
    }

    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public int Width()
        {
            return Right - Left;
        }

        public int Height()
        {
            return Bottom - Top;
        }

        internal void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    /// <summary>An affine transform; post-operations apply after the current one.</summary>
    public class Matrix : Java.Lang.Object
    {
        // a c e / b d f
        double m_A = 1, m_B, m_C, m_D = 1, m_E, m_F;

        public Matrix()
        {
        }

        void PostConcat(double a, double b, double c, double d, double e, double f)
        {
            double na = a * m_A + c * m_B, nb = b * m_A + d * m_B;
            double nc = a * m_C + c * m_D, nd = b * m_C + d * m_D;
            double ne = a * m_E + c * m_F + e, nf = b * m_E + d * m_F + f;
            m_A = na;
            m_B = nb;
            m_C = nc;
            m_D = nd;
            m_E = ne;
            m_F = nf;
        }

        public bool PostTranslate(float dx, float dy)
        {
            PostConcat(1, 0, 0, 1, dx, dy);
            return true;
        }

        public bool PostScale(float sx, float sy)
        {
            PostConcat(sx, 0, 0, sy, 0, 0);
            return true;
        }

        public bool PostRotate(float degrees)
        {
            double r = degrees * Math.PI / 180;
            PostConcat(Math.Cos(r), Math.Sin(r), -Math.Sin(r), Math.Cos(r), 0, 0);
            return true;
        }

        public bool PostRotate(float degrees, float px, float py)
        {
            PostTranslate(-px, -py);
            PostRotate(degrees);
            PostTranslate(px, py);
            return true;
        }
    }

    public class PathEffect : Java.Lang.Object
    {
    }

    public class DashPathEffect : PathEffect
    {
        public DashPathEffect(float[] intervals, float phase)
        {
            Intervals = (float[])intervals.Clone();
            Phase = phase;
        }

        internal float[] Intervals { get; private set; }

        internal float Phase { get; private set; }
    }

    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
            Color = Color.Black;
            TextSize = 12;
        }

        /// <summary>A copy of <paramref name="paint"/>'s settings.</summary>
        public Paint(Paint paint)
        {
            Color = paint.Color;
            TextSize = paint.TextSize;
            StrokeWidth = paint.StrokeWidth;
            PaintStyle = paint.PaintStyle;
            PathEffect = paint.PathEffect;
            Typeface = paint.Typeface;
        }

        public sealed class Style : Java.Lang.Object
        {
            public static readonly Style FillAndStroke = new Style();

            Style()
            {
            }
        }

        public Color Color { get; set; }

        public float TextSize { get; set; }

        public float StrokeWidth { get; set; }

        internal Style PaintStyle { get; private set; }

        internal PathEffect PathEffect { get; private set; }

        internal Typeface Typeface { get; private set; }

        public void SetStyle(Style style)
        {
            PaintStyle = style;
        }

        public PathEffect SetPathEffect(PathEffect effect)
        {
            PathEffect = effect;
            return effect;
        }

        public Typeface SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
            return typeface;
        }

        /// <summary>Bounds of the text in a font whose characters are 0.6 of the text size wide.</summary>
        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            int width = (int)Math.Ceiling((end - start) * TextSize * 0.6f);
            bounds.Set(0, -(int)Math.Ceiling(TextSize * 0.75f), width, (int)Math.Ceiling(TextSize * 0.25f));
        }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        /// <summary>The size of decoded art: every picture is a blank placeholder.</summary>
        internal const int BlankSize = 64;
        int[] m_Pixels;

        Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public sealed class Config : Java.Lang.Object
        {
            public static readonly Config Argb8888 = new Config();

            Config()
            {
            }
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        internal bool IsRecycled { get; private set; }

        /// <summary>
        /// Ignores config; a size of zero or less throws System.ArgumentException, where
        /// Mono.Android throws Java.Lang.IllegalArgumentException.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentException("width and height must be > 0");
            }
            return new Bitmap(width, height);
        }

        internal static Bitmap CreateBlank()
        {
            return new Bitmap(BlankSize, BlankSize);
        }

        /// <summary>
        /// After Recycle the pixel array is simply allocated again, where Android throws
        /// IllegalStateException for a recycled bitmap.
        /// </summary>
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= Width || y >= Height)
            {
                throw new ArgumentException("x and y must be inside the bitmap");
            }
            if (m_Pixels == null)
            {
                m_Pixels = new int[Width * Height];
            }
            m_Pixels[y * Width + x] = color.ToArgb();
        }

        public void Recycle()
        {
            IsRecycled = true;
            m_Pixels = null;
        }
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// Ignores res and id and always gives a new blank 64 by 64 bitmap, where Android decodes
        /// the resource's image or returns null.
        /// </summary>
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
        {
            return Bitmap.CreateBlank();
        }
    }

    /// <summary>A canvas of the bitmap's or surface's size; what is drawn on it shows nowhere.</summary>
    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
            Width = bitmap.Width;
            Height = bitmap.Height;
        }

        internal Canvas(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        {
        }

        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint)
        {
        }

        public void DrawOval(float left, float top, float right, float bottom, Paint paint)
        {
        }

        public void DrawRect(Rect r, Paint paint)
        {
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
        }
    }

    /// <summary>Named by a <c>using static</c> of the first commit; nothing of it is used.</summary>
    public sealed class ImageDecoder : Java.Lang.Object
    {
        ImageDecoder()
        {
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        Rect m_Bounds = new Rect();

        public Rect Bounds
        {
            get { return m_Bounds; }
            set { m_Bounds = value; }
        }

        public virtual int IntrinsicWidth
        {
            get { return -1; }
        }

        public virtual int IntrinsicHeight
        {
            get { return -1; }
        }

        public void SetBounds(int left, int top, int right, int bottom)
        {
            m_Bounds = new Rect(left, top, right, bottom);
        }

        public virtual void Draw(Canvas canvas)
        {
        }
    }

    internal sealed class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; private set; }

        public override int IntrinsicWidth
        {
            get { return Bitmap.Width; }
        }

        public override int IntrinsicHeight
        {
            get { return Bitmap.Height; }
        }
    }

    /// <summary>Frames of a drawable animation-list; it only records whether it runs.</summary>
    public class AnimationDrawable : Drawable
    {
        /// <summary>
        /// Fixed at BlankSize, where Android takes the intrinsic size from the animation's frames.
        /// </summary>
        public override int IntrinsicWidth
        {
            get { return Bitmap.BlankSize; }
        }

        public override int IntrinsicHeight
        {
            get { return Bitmap.BlankSize; }
        }

        internal bool IsRunning { get; private set; }

        public void Start()
        {
            IsRunning = true;
        }

        public void Stop()
        {
            IsRunning = false;
        }
    }
}
