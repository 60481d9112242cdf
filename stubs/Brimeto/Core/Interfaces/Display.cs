// Stand-in for the Brimeto SDK core (Brimeto.Ssi.Interfaces.Display), which can't be had: written from the
// callers in Brimeto.Ssi.DriverProxy.TotalStation and ObveDex.Mobile, with only the members they use.
using System;
using System.Collections.Generic;
using System.IO;

namespace Brimeto.Ssi.Interfaces.Display
{
    /// <summary>The kinds of element an instrument's display shows.</summary>
    public enum DisplayElementType
    {
        Text,
        Bitmap,
    }

    /// <summary>The instrument's buttons.</summary>
    public enum ButtonType
    {
        Up,
        Down,
        Enter,
        Side,
        Twist,
        Backlight,
        Power,
        Wifi,
        Laser,
    }

    /// <summary>A point on the display, in pixels.</summary>
    public struct Point
    {
        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; }

        public int Y { get; }
    }

    /// <summary>An area of the display, in pixels.</summary>
    public struct Rectangle
    {
        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; }

        public int Y { get; }

        public int Width { get; }

        public int Height { get; }
    }

    public interface IDisplayElement
    {
        Rectangle Bounds { get; }

        DisplayElementType Type { get; }
    }

    public interface IDisplayElementText : IDisplayElement
    {
        Point Start { get; }

        string Text { get; set; }
    }

    public interface IDisplayElementBitmap : IDisplayElement
    {
        Point Start { get; set; }

        int MaxBitmapWidth { get; }

        int MaxBitmapHeight { get; }

        Stream Bitmap { get; set; }
    }

    /// <summary>Told when the user presses, holds and releases the instrument's buttons.</summary>
    public interface IButtonListener
    {
        void OnButtonDown(ButtonType type);

        void OnButtonLongPressed(ButtonType type);

        void OnButtonUp(ButtonType type);
    }

    /// <summary>The instrument's display, its buttons, and its illumination.</summary>
    public interface ISsiDisplayBeta : ISsiInterface
    {
        IEnumerable<DisplayElementType> ListSupportedElementTypes();

        IEnumerable<ButtonType> ListSupportedButtonTypes();

        void SetButtonListener(IButtonListener listener);

        IDisplayElement CreateDisplayElement(DisplayElementType type);

        void UpdateDisplay(IEnumerable<IDisplayElement> displayElements);

        void ClearDisplay();

        bool GetIllumination();

        void SetIllumination(bool on);
    }
}
