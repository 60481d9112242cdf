// Stands in for the Android platform (Mono.Android): Android.Content.PM and Android.Content.Res, headless.
// The only package installed is the app itself, described by its manifest. See README.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.PM
{
    /// <summary>
    /// Returns the label given at construction and ignores pm, where Android looks the label up
    /// through the package manager.
    /// </summary>
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
    }

    [Flags]
    public enum ConfigChanges
    {
        /// <summary>
        /// Ignores info and always returns the app's own label, where Android returns the label of
        /// whichever application info is passed.
        /// </summary>
        Orientation = 0x0080,
        ScreenSize = 0x0400,
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MatchDefaultOnly = 0x00010000,
    }

    public class PackageInfo : Java.Lang.Object
    {
        internal PackageInfo(string packageName, string versionName)
        {
            PackageName = packageName;
            VersionName = versionName;
        }

        public string PackageName { get; private set; }

        public string VersionName { get; private set; }
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        internal ApplicationInfo(string packageName, string nativeLibraryDir)
        {
            PackageName = packageName;
            NativeLibraryDir = nativeLibraryDir;
        }

        public string PackageName { get; private set; }

        public string NativeLibraryDir { get; private set; }
    }

    public class ActivityInfo : Java.Lang.Object
    {
        readonly string m_Label;

        internal ActivityInfo(string packageName, string label)
        {
            PackageName = packageName;
            m_Label = label;
        }

        public string PackageName { get; private set; }

        public string LoadLabel(PackageManager pm)
        {
            return m_Label;
        }
    }

    public class ResolveInfo : Java.Lang.Object
    {
        internal ResolveInfo(ActivityInfo activityInfo)
        {
            ActivityInfo = activityInfo;
        }

        public ActivityInfo ActivityInfo { get; private set; }
    }

    /// <summary>Knows one package: the app, with the name, version and label of its manifest.</summary>
    public class PackageManager : Java.Lang.Object
    {
        readonly string m_VersionName;
        readonly string m_Label;

        internal PackageManager(string packageName, string versionName, string label)
        {
            PackageName = packageName;
            m_VersionName = versionName;
            m_Label = label;
        }

        internal string PackageName { get; private set; }

        public class NameNotFoundException : AndroidException
        {
            internal NameNotFoundException(string name) : base(name)
            {
            }
        }

        void Check(string packageName)
        {
            if (packageName != PackageName)
            {
                throw new NameNotFoundException(packageName);
            }
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            Check(packageName);
            return new PackageInfo(PackageName, m_VersionName);
        }

        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            Check(packageName);
            return new ApplicationInfo(PackageName, Host.AppDirectory);
        }

        public string GetApplicationLabel(ApplicationInfo info)
        {
            return m_Label;
        }

        /// <summary>Only the app's own launcher activity answers MAIN/LAUNCHER; nothing else is installed.</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var list = new List<ResolveInfo>();
            if (intent.Action == Intent.ActionMain && intent.Categories.Contains(Intent.CategoryLauncher) && Host.MainLauncher != null)
            {
                list.Add(new ResolveInfo(new ActivityInfo(PackageName, m_Label)));
            }
            return list;
        }

        public Intent GetLaunchIntentForPackage(string packageName)
        {
            if (packageName != PackageName || Host.MainLauncher == null)
            {
                return null;
            }
            var intent = new Intent(Application.Context, Host.MainLauncher);
            intent.Action = Intent.ActionMain;
            intent.AddCategory(Intent.CategoryLauncher);
            return intent;
        }
    }
}

namespace Android.Content.Res
{
    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2,
    }

    /// <summary>The app's resources: drawables are blank bitmaps of a fixed size, strings come from Resources/values.</summary>
    public sealed class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        Resources()
        {
        }

        public DisplayMetrics DisplayMetrics
        {
            get { return DisplayMetrics.Screen; }
        }

        public Drawable GetDrawable(int id)
        {
            return ResourceTable.LoadDrawable(id);
        }
    }

    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        AssetManager()
        {
        }

        /// <summary>Opens a file of the assets folder that the host program gives.</summary>
        public Stream Open(string fileName)
        {
            return File.OpenRead(System.IO.Path.Combine(Host.AssetsDirectory, fileName));
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        internal ColorStateList(int resourceId)
        {
            ResourceId = resourceId;
        }

        internal int ResourceId { get; private set; }
    }
}
