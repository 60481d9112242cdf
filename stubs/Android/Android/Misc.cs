// Stands in for the Android platform (Mono.Android): Android.Media, .Net, .Text, .Util, .Provider and
// the namespaces that the first commit names without using them, headless. See README.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;

namespace Android.Media
{
    public enum Stream
    {
        Music = 3,
    }

    /// <summary>Sounds load and play silently.</summary>
    public class SoundPool : Java.Lang.Object
    {
        int m_LastSound;
        int m_LastStream;

        public SoundPool(int maxStreams, Stream streamType, int srcQuality)
        {
        }

        public int Load(Context context, int resId, int priority)
        {
            return Interlocked.Increment(ref m_LastSound);
        }

        public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
        {
            return soundID > 0 && soundID <= m_LastSound ? Interlocked.Increment(ref m_LastStream) : 0;
        }

        public void Release()
        {
        }
    }

    /// <summary>There is no media store to scan into.</summary>
    public class MediaScannerConnection : Java.Lang.Object
    {
        public interface IOnScanCompletedListener
        {
            void OnScanCompleted(string path, Android.Net.Uri uri);
        }

        public static void ScanFile(Context context, string[] paths, string[] mimeTypes, IOnScanCompletedListener callback)
        {
        }
    }
}

namespace Android.Media.Midi
{
    /// <summary>Named by a <c>using static</c> of the first commit; nothing of it is used.</summary>
    public abstract class MidiDeviceService : Java.Lang.Object
    {
    }
}

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        readonly string m_Text;

        Uri(string text)
        {
            m_Text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri("file://" + file.AbsolutePath);
        }

        public override string ToString()
        {
            return m_Text;
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo()
        {
        }

        public bool IsConnected
        {
            get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable(); }
        }
    }

    /// <summary>The network is this machine's.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        internal static readonly ConnectivityManager Instance = new ConnectivityManager();

        public NetworkInfo ActiveNetworkInfo
        {
            get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? new NetworkInfo() : null; }
        }
    }
}

namespace Android.Net.Http
{
    /// <summary>Named by a <c>using static</c> of the first commit; nothing of it is used.</summary>
    public class SslCertificate : Java.Lang.Object
    {
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 0x00000001,
        ClassNumber = 0x00000002,
        TextVariationPassword = 0x00000080,
        NumberFlagSigned = 0x00001000,
        NumberFlagDecimal = 0x00002000,
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; private set; }

        public int Start { get; private set; }

        public int BeforeCount { get; private set; }

        public int AfterCount { get; private set; }
    }
}

namespace Android.Text.Method
{
    // Named by using directives of the first commit; nothing of it is used.
    internal static class NamespaceMarker
    {
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
    }

    public interface IAttributeSet
    {
    }

    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException(string message) : base(message)
        {
        }
    }

    /// <summary>The fixed screen's density: 1080 x 1920 pixels at 480 dpi.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        internal static readonly DisplayMetrics Screen = new DisplayMetrics();

        internal DisplayMetrics()
        {
            Density = 3.0f;
            ScaledDensity = 3.0f;
        }

        public float Density { get; private set; }

        public float ScaledDensity { get; private set; }

        public int WidthPixels
        {
            get { return Android.Views.Display.ScreenWidth; }
        }

        public int HeightPixels
        {
            get { return Android.Views.Display.ScreenHeight; }
        }
    }

    /// <summary>Log lines go to System.Diagnostics.Trace.</summary>
    public static class Log
    {
        public static int Debug(string tag, string msg)
        {
            System.Diagnostics.Trace.WriteLine(msg, "D/" + tag);
            return 0;
        }

        public static int Error(string tag, string msg)
        {
            System.Diagnostics.Trace.WriteLine(msg, "E/" + tag);
            return 0;
        }
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public static class Files
        {
            public static Android.Net.Uri GetContentUri(string volumeName)
            {
                return Android.Net.Uri.Parse("content://media/" + volumeName + "/file");
            }
        }
    }
}

namespace Android.Opengl
{
    /// <summary>Named by a <c>using static</c> of the first commit; nothing of it is used.</summary>
    public class GLSurfaceView : Java.Lang.Object
    {
    }
}

namespace Android.Icu.Text
{
    /// <summary>Named by a <c>using static</c> of the first commit; nothing of it is used.</summary>
    public class ListFormatter : Java.Lang.Object
    {
    }
}

namespace Android.Database
{
    // Named by using directives of the first commit; nothing of it is used.
    internal static class NamespaceMarker
    {
    }
}

namespace Android.Preferences
{
    // Named by using directives of the first commit; nothing of it is used.
    internal static class NamespaceMarker
    {
    }
}
