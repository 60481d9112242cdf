// Stands in for what starts the app on an Android device: see README. It points the platform
// stand-in (stubs/Android) at the app's folders, starts MelteRex.Droid as Android would (its
// [Application] class, then its MainLauncher activity on the UI thread), and then reads a user's
// commands from standard input, one a line, printing what changed on the screen after each.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Android.App;

namespace AndroidHost
{
    static class Program
    {
        const string Usage =
            "usage: AndroidHost [--sdcard DIR] [--files DIR] [--assets DIR] < commands\n" +
            "  --sdcard DIR  external storage (default ./sdcard)\n" +
            "  --files DIR   the app's own files folder, SpecialFolder.Personal (default ./files)\n" +
            "  --assets DIR  the app's assets (default: the Assets folder built beside the app)\n" +
            Session.Commands;

        static int Main(string[] args)
        {
            // Android's runtime has Shift_JIS and the other code pages; .NET registers them on demand.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            string sdcard = "sdcard";
            string files = "files";
            string assets = null;
            for (int i = 0; i < args.Length; i += 2)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (value == null ? null : args[i])
                {
                    case "--sdcard":
                        sdcard = value;
                        break;
                    case "--files":
                        files = value;
                        break;
                    case "--assets":
                        assets = value;
                        break;
                    default:
                        Console.Error.WriteLine(Usage);
                        return 2;
                }
            }
            Host.ExternalStorageDirectory = Path.GetFullPath(sdcard);
            Host.FilesDirectory = Path.GetFullPath(files);
            if (assets != null)
            {
                Host.AssetsDirectory = Path.GetFullPath(assets);
            }

            var session = new Session();
            try
            {
                // This thread becomes the UI thread; the app runs on it only while the host lets it.
                Host.Start(Assembly.Load(new AssemblyName("MelteRex.Droid")));
                if (Host.MainLauncher == null)
                {
                    Console.WriteLine("MelteRex.Droid has no activity with MainLauncher = true.");
                }
                session.Settle(0, true);
                string line;
                while (!Host.HasExited && (line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                    {
                        continue;
                    }
                    Console.WriteLine("> " + line);
                    if (!session.Execute(line))
                    {
                        break;
                    }
                }
                if (Host.HasExited)
                {
                    Console.WriteLine("The app ended.");
                }
                else
                {
                    Host.Exit();
                }
            }
            catch (Exception e)
            {
                // An exception the app leaves unhandled ends it, as Android ends its process.
                Console.WriteLine("The app stopped: " + e);
                Host.Exit();
                return 1;
            }
            return Environment.ExitCode;
        }
    }
}
