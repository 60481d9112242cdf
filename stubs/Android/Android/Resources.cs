// Stands in for the Android platform (Mono.Android): the resource table and Android.Resource, headless.
// See README. Ids and names come from the app's Resource classes (made by aapt); files from the host's
// resources folder.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Content = 0x01020002;
            public const int TabContent = 0x01020011;
            public const int TabHost = 0x01020012;
            public const int Tabs = 0x01020013;
        }
    }
}

namespace Android.Content.Res
{
    internal static class ResourceTable
    {
        static readonly ConcurrentDictionary<string, XElement> s_Files = new ConcurrentDictionary<string, XElement>();
        static readonly ConcurrentDictionary<string, int> s_ExtraIds = new ConcurrentDictionary<string, int>();
        static Dictionary<string, string> s_Strings;
        static int s_LastExtraId = 0x7f7f0000;

        /// <summary>The app's nested Resource classes of one kind (Layout, Id, Drawable, ...).</summary>
        static IEnumerable<Type> Classes(string kind)
        {
            IEnumerable<Assembly> assemblies = Host.AppAssembly != null
                ? new[] { Host.AppAssembly }
                : AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a != typeof(ResourceTable).Assembly);
            foreach (Assembly assembly in assemblies)
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type type in types)
                {
                    if (type.Name == kind && type.DeclaringType != null && type.DeclaringType.Name == "Resource")
                    {
                        yield return type;
                    }
                }
            }
        }

        sealed class Table
        {
            public readonly Dictionary<string, int> ByName = new Dictionary<string, int>();
            public readonly Dictionary<int, string> ById = new Dictionary<int, string>();
        }

        static readonly ConcurrentDictionary<string, Table> s_Tables = new ConcurrentDictionary<string, Table>();

        static Table TableOf(string kind)
        {
            return s_Tables.GetOrAdd(kind, k =>
            {
                var table = new Table();
                foreach (FieldInfo field in Classes(k).SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).Where(f => f.FieldType == typeof(int)))
                {
                    int value = (int)field.GetValue(null);
                    table.ByName[field.Name] = value;
                    if (!table.ById.ContainsKey(value))
                    {
                        table.ById[value] = field.Name;
                    }
                }
                return table;
            });
        }

        /// <summary>Forgets what was read, when the host names the app.</summary>
        internal static void Reset()
        {
            s_Tables.Clear();
            s_Files.Clear();
            s_Strings = null;
        }

        /// <summary>The name of a resource id, or null.</summary>
        internal static string Name(string kind, int id)
        {
            string name;
            if (TableOf(kind).ById.TryGetValue(id, out name))
            {
                return name;
            }
            if (kind == "Id")
            {
                FieldInfo platform = typeof(Android.Resource.Id).GetFields().FirstOrDefault(f => (int)f.GetValue(null) == id);
                if (platform != null)
                {
                    return "android:" + platform.Name;
                }
                return s_ExtraIds.Where(p => p.Value == id).Select(p => p.Key).FirstOrDefault();
            }
            return null;
        }

        /// <summary>The id of a named resource, or null.</summary>
        internal static int? Find(string kind, string name)
        {
            int id;
            if (TableOf(kind).ByName.TryGetValue(name, out id))
            {
                return id;
            }
            if (kind == "Id" && s_ExtraIds.TryGetValue(name, out id))
            {
                return id;
            }
            return null;
        }

        /// <summary>Resolves @+id/x, @id/x, @android:id/x, @layout/x and the like to an id.</summary>
        internal static int Reference(string kind, string reference)
        {
            string text = reference.TrimStart('@', '+');
            int slash = text.IndexOf('/');
            string name = text.Substring(slash + 1);
            if (text.StartsWith("android:", StringComparison.Ordinal))
            {
                FieldInfo platform = typeof(Android.Resource.Id).GetFields().FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                if (platform == null)
                {
                    throw new InvalidOperationException("No platform id " + reference);
                }
                return (int)platform.GetValue(null);
            }
            string cls = char.ToUpperInvariant(kind[0]) + kind.Substring(1);
            int? id = Find(cls, name);
            if (id.HasValue)
            {
                return id.Value;
            }
            if (cls == "Id")
            {
                // an id that the app never looks up: it still gets one, so the host can find the view
                return s_ExtraIds.GetOrAdd(name, n => System.Threading.Interlocked.Increment(ref s_LastExtraId));
            }
            throw new InvalidOperationException("No resource " + reference);
        }

        internal static XElement LoadLayout(int id)
        {
            string name = Name("Layout", id);
            if (name == null)
            {
                throw new InvalidOperationException("No layout has the id " + id);
            }
            string path = System.IO.Path.Combine(Host.ResourcesDirectory, "layout", name + ".xml");
            return s_Files.GetOrAdd(path, p =>
            {
                if (!File.Exists(p))
                {
                    throw new FileNotFoundException("Layout " + name + " not found", p);
                }
                return XDocument.Load(p).Root;
            });
        }

        /// <summary>A string of Resources/values/*.xml, or null.</summary>
        internal static string GetString(string name)
        {
            if (s_Strings == null)
            {
                var strings = new Dictionary<string, string>();
                string folder = System.IO.Path.Combine(Host.ResourcesDirectory, "values");
                if (Directory.Exists(folder))
                {
                    foreach (string file in Directory.GetFiles(folder, "*.xml"))
                    {
                        foreach (XElement element in XDocument.Load(file).Root.Elements("string"))
                        {
                            // The text is taken exactly as written, while aapt processes escapes
                            // such as \n and \' in string resources; string-array and plurals
                            // elements are not read at all.
                            strings[(string)element.Attribute("name")] = element.Value;
                        }
                    }
                }
                s_Strings = strings;
            }
            string value;
            return s_Strings.TryGetValue(name, out value) ? value : null;
        }

        internal static Drawable LoadDrawable(int id)
        {
            return LoadDrawable(Name("Drawable", id));
        }

        /// <summary>An animation-list file gives an AnimationDrawable; any other art is a blank bitmap.</summary>
        internal static Drawable LoadDrawable(string name)
        {
            // Android decodes the image and throws Resources.NotFoundException for an unknown id.
            // Here an unknown id (a null name) and any drawable that is not an animation-list both
            // give a blank bitmap, and an animation-list gives an AnimationDrawable without its
            // item elements being read.
            if (name != null)
            {
                string path = System.IO.Path.Combine(Host.ResourcesDirectory, "drawable", name + ".xml");
                if (File.Exists(path) && XDocument.Load(path).Root.Name.LocalName == "animation-list")
                {
                    return new AnimationDrawable();
                }
            }
            return new BitmapDrawable(Bitmap.CreateBlank());
        }
    }
}
