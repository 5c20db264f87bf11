// Stand-in for the Android host (Android.Views.LayoutInflater): builds real view objects from the app's layout XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.StandIn;

namespace Android.Views
{
    public partial class LayoutInflater : Java.Lang.Object
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        protected LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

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
            string path = Phone.Resources.GetLayoutPath(resource);
            if (path == null)
            {
                throw new Android.Content.Res.Resources.NotFoundException("Layout resource ID #0x" + resource.ToString("x"));
            }
            XElement element = XDocument.Load(path).Root;
            if (element.Name.LocalName == "merge")
            {
                // Only a null root is refused here; Android also refuses attachToRoot false, while
                // this stub adds the children anyway.
                if (root == null)
                {
                    // Android throws InflateException for this; the stub throws
                    // InvalidOperationException.
                    throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }
                AddChildren(element, root);
                return root;
            }
            View view = Build(element);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            // With a root but attachToRoot false, this stub ignores the root; Android uses it for
            // the view's layout params.
            return view;
        }

        /// <summary>Creates the view an element names (app class by [Register] or C# name, dotted Java name, or plain widget name).</summary>
        public View CreateView(string name, XmlAttributes attrs)
        {
            Type type = Resolve(name);
            if (type == null)
            {
                // Android reports these failures as InflateException.
                throw new InvalidOperationException("Binary XML: Error inflating class " + name);
            }
            ConstructorInfo withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) });
            if (withAttrs != null)
            {
                return (View)Invoke(withAttrs, new object[] { Context, attrs });
            }
            ConstructorInfo plain = type.GetConstructor(new[] { typeof(Context) });
            if (plain != null)
            {
                return (View)Invoke(plain, new object[] { Context });
            }
            throw new InvalidOperationException("Binary XML: " + type.FullName + " has no (Context, IAttributeSet) constructor");
        }

        /// <summary>The class of a layout element name (null when none).</summary>
        public static Type Resolve(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out Type cached))
                {
                    return cached;
                }
                Type found = null;
                Assembly app = Phone.AppAssembly;
                if (app != null)
                {
                    found = app.GetTypes().FirstOrDefault(t => typeof(View).IsAssignableFrom(t) && (t.FullName == name
                        || string.Equals(t.GetCustomAttribute<Android.Runtime.RegisterAttribute>()?.Name?.Replace('/', '.'), name, StringComparison.OrdinalIgnoreCase)));
                }
                Assembly standIn = typeof(View).Assembly;
                if (found == null && name.Contains("."))
                {
                    string[] parts = name.Split('.');
                    string csharp = string.Join(".", parts.Select(p => p.Length == 0 ? p : char.ToUpperInvariant(p[0]) + p.Substring(1)));
                    found = standIn.GetType(csharp) ?? standIn.GetType(name);
                }
                if (found == null && !name.Contains("."))
                {
                    found = standIn.GetType("Android.Widget." + name) ?? standIn.GetType("Android.Views." + name) ?? standIn.GetType("Android.Webkit." + name);
                }
                types[name] = found;
                return found;
            }
        }

        private View Build(XElement element)
        {
            string name = element.Name.LocalName;
            if (name == "view")
            {
                name = (string)element.Attribute("class");
            }
            XmlAttributes attrs = new XmlAttributes(element);
            View view;
            if (name == "fragment")
            {
                // A <fragment> stands as an empty frame with its id (the fragment itself is the app's to add).
                view = CreateView("FrameLayout", attrs);
            }
            else
            {
                view = CreateView(name, attrs);
            }
            Apply(view, attrs);
            if (view is ViewGroup group)
            {
                AddChildren(element, group);
            }
            view.StandInFinishInflate();
            return view;
        }

        private void AddChildren(XElement element, ViewGroup parent)
        {
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                // Android applies these (focus, tag); here they are dropped.
                if (name == "requestFocus" || name == "tag")
                {
                    continue;
                }
                if (name == "include")
                {
                    int layout = Phone.Resources.Resolve((string)child.Attribute("layout"));
                    XElement included = XDocument.Load(Phone.Resources.GetLayoutPath(layout)).Root;
                    if (included.Name.LocalName == "merge")
                    {
                        AddChildren(included, parent);
                        continue;
                    }
                    View view = Build(included);
                    // Only the include tag's id and visibility carry over; Android also applies
                    // its layout_ attributes.
                    XmlAttributes includeAttrs = new XmlAttributes(child);
                    string id = includeAttrs.Get("id");
                    if (id != null)
                    {
                        view.Id = Phone.Resources.Resolve(id);
                    }
                    ApplyVisibility(view, includeAttrs.Get("visibility"));
                    parent.AddView(view);
                    continue;
                }
                parent.AddView(Build(child));
            }
        }

        private static void Apply(View view, XmlAttributes attrs)
        {
            ResourceTable resources = Phone.Resources;
            string id = attrs.Get("id");
            if (id != null)
            {
                view.Id = resources.Resolve(id);
            }
            ApplyVisibility(view, attrs.Get("visibility"));
            if (attrs.Get("enabled") == "false")
            {
                view.Enabled = false;
            }
            if (view is Android.Widget.TextView text)
            {
                string value = attrs.Get("text");
                if (value != null)
                {
                    text.Text = resources.Text(value);
                }
                string hint = attrs.Get("hint");
                if (hint != null)
                {
                    text.Hint = resources.Text(hint);
                }
                int left = resources.Resolve(attrs.Get("drawableLeft") ?? attrs.Get("drawableStart"));
                if (left != 0)
                {
                    text.SetCompoundDrawablesWithIntrinsicBounds(left, 0, 0, 0);
                }
            }
            if (view is Android.Widget.CompoundButton compound && attrs.Get("checked") == "true")
            {
                compound.Checked = true;
            }
            if (view is Android.Widget.ImageView image)
            {
                string src = attrs.Get("src") ?? attrs.Get("srcCompat");
                int srcId = resources.Resolve(src);
                if (srcId != 0)
                {
                    image.SetImageResource(srcId);
                }
            }
        }

        private static void ApplyVisibility(View view, string visibility)
        {
            switch (visibility)
            {
                case "gone":
                    view.Visibility = ViewStates.Gone;
                    break;
                case "invisible":
                    view.Visibility = ViewStates.Invisible;
                    break;
                case "visible":
                    view.Visibility = ViewStates.Visible;
                    break;
            }
        }

        private static object Invoke(ConstructorInfo constructor, object[] args)
        {
            try
            {
                return constructor.Invoke(args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
