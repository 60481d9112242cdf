// Stands in for the Android platform (Mono.Android): Android.Views.LayoutInflater, headless. See README.
// A layout is Resources/layout/NAME.xml under the host's resources folder; NAME and the view ids are
// the app's Resource.Layout and Resource.Id names.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly ConcurrentDictionary<string, Type> s_Types = new ConcurrentDictionary<string, Type>();

        internal LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            XElement top = ResourceTable.LoadLayout(resource);
            if (top.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }
                AddChildren(top, root);
                return root;
            }
            View view = CreateView(top);
            if (root != null)
            {
                view.LayoutParameters = LayoutParamsFor(top, root);
                if (attachToRoot)
                {
                    root.AddViewInternal(view, -1);
                    return root;
                }
            }
            return view;
        }

        View CreateView(XElement element)
        {
            if (element.Name.LocalName == "include")
            {
                XElement included = ResourceTable.LoadLayout(ResourceTable.Reference("layout", (string)element.Attribute("layout")));
                View view = CreateView(included);
                string id = (string)element.Attribute(AndroidNs + "id");
                if (id != null)
                {
                    view.Id = ResourceTable.Reference("id", id);
                }
                return view;
            }
            Type type = ResolveType(element.Name.LocalName);
            var attrs = new AttributeSet(element);
            ConstructorInfo ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            View created;
            try
            {
                // A view type without a (Context, IAttributeSet) constructor is made with its
                // Context constructor here, where the platform inflater requires the two-argument
                // constructor and fails without it.
                created = ctor != null
                    ? (View)ctor.Invoke(new object[] { Context, attrs })
                    : (View)Activator.CreateInstance(type, Context);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            Apply(created, element);
            var group = created as ViewGroup;
            if (group != null)
            {
                AddChildren(element, group);
            }
            return created;
        }

        void AddChildren(XElement element, ViewGroup parent)
        {
            foreach (XElement child in element.Elements())
            {
                // requestFocus is skipped here, where the platform inflater asks the parent to
                // take focus.
                if (child.Name.LocalName == "requestFocus")
                {
                    continue;
                }
                XElement source = child.Name.LocalName == "include" ? ResourceTable.LoadLayout(ResourceTable.Reference("layout", (string)child.Attribute("layout"))) : child;
                if (source.Name.LocalName == "merge")
                {
                    AddChildren(source, parent);
                    continue;
                }
                View view = CreateView(child);
                // Layout sizes come only from the included layout's root. The platform takes
                // layout_width and layout_height from the include tag when that tag sets them, and
                // it also applies the tag's visibility.
                view.LayoutParameters = LayoutParamsFor(source, parent);
                parent.AddViewInternal(view, -1);
            }
        }

        static ViewGroup.LayoutParams LayoutParamsFor(XElement element, ViewGroup parent)
        {
            ViewGroup.LayoutParams lp = parent.GenerateLayoutParams(
                Dimension((string)element.Attribute(AndroidNs + "layout_width")),
                Dimension((string)element.Attribute(AndroidNs + "layout_height")));
            var linear = lp as LinearLayout.LayoutParams;
            string weight = (string)element.Attribute(AndroidNs + "layout_weight");
            if (linear != null && weight != null)
            {
                linear.Weight = float.Parse(weight, CultureInfo.InvariantCulture);
            }
            return lp;
        }

        static int Dimension(string value)
        {
            // A missing size is taken as wrap_content here, where the platform throws for a
            // missing layout_width or layout_height.
            if (value == null || value == "wrap_content")
            {
                return ViewGroup.LayoutParams.WrapContent;
            }
            if (value == "match_parent" || value == "fill_parent")
            {
                return ViewGroup.LayoutParams.MatchParent;
            }
            float scale = 1;
            string number = value;
            foreach (var unit in new[] { "dip", "dp", "sp", "px" })
            {
                if (value.EndsWith(unit, StringComparison.Ordinal))
                {
                    number = value.Substring(0, value.Length - unit.Length);
                    scale = unit == "px" ? 1 : unit == "sp" ? DisplayMetrics.Screen.ScaledDensity : DisplayMetrics.Screen.Density;
                    break;
                }
            }
            float parsed;
            // Units other than dip, dp, sp and px, dimension references and text that does not
            // parse all give wrap_content here. The platform converts those units and resolves the
            // references. For example, 10dp at density 2 gives 10*2+0.5, which truncates to 20.
            return float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed) ? (int)(parsed * scale + 0.5f) : ViewGroup.LayoutParams.WrapContent;
        }

        static void Apply(View view, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => a.Name.Namespace == AndroidNs))
            {
                string value = attribute.Value;
                switch (attribute.Name.LocalName)
                {
                    case "id":
                        view.Id = ResourceTable.Reference("id", value);
                        break;
                    case "visibility":
                        view.Visibility = value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
                        break;
                    case "enabled":
                        view.Enabled = value == "true";
                        break;
                    case "text":
                        var textView = view as TextView;
                        if (textView != null)
                        {
                            textView.Text = value.StartsWith("@string/", StringComparison.Ordinal) ? ResourceTable.GetString(value.Substring(8)) : value;
                        }
                        break;
                    case "checked":
                        var compound = view as CompoundButton;
                        if (compound != null)
                        {
                            compound.Checked = value == "true";
                        }
                        break;
                    case "orientation":
                        var linear = view as LinearLayout;
                        if (linear != null)
                        {
                            linear.Orientation = value == "vertical" ? Android.Widget.Orientation.Vertical : Android.Widget.Orientation.Horizontal;
                        }
                        break;
                    case "src":
                        var image = view as ImageView;
                        if (image != null && value.StartsWith("@drawable/", StringComparison.Ordinal))
                        {
                            image.SetImageDrawable(ResourceTable.LoadDrawable(value.Substring(10)));
                        }
                        break;
                }
            }
        }

        /// <summary>A plain name is a platform view; a dotted name is a class name, compared without case.</summary>
        static Type ResolveType(string name)
        {
            return s_Types.GetOrAdd(name, n =>
            {
                Type found;
                if (n.IndexOf('.') < 0)
                {
                    Assembly platform = typeof(View).Assembly;
                    found = new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }
                        .Select(ns => platform.GetType(ns + n))
                        .FirstOrDefault(t => t != null);
                }
                else
                {
                    found = AppDomain.CurrentDomain.GetAssemblies()
                        .Where(a => !a.IsDynamic)
                        .SelectMany(SafeTypes)
                        .FirstOrDefault(t => string.Equals(t.FullName, n, StringComparison.OrdinalIgnoreCase) && typeof(View).IsAssignableFrom(t));
                }
                if (found == null || !typeof(View).IsAssignableFrom(found))
                {
                    throw new InvalidOperationException("Binary XML: error inflating class " + n);
                }
                return found;
            });
        }

        static Type[] SafeTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        sealed class AttributeSet : Java.Lang.Object, IAttributeSet
        {
            public AttributeSet(XElement element)
            {
                Element = element;
            }

            public XElement Element { get; private set; }
        }
    }
}
