// Stand-in for Android.Views.LayoutInflater: builds views from the app's res/layout XML. Each element
// names a view class (an Android widget such as TextView, or a full class name such as
// telvinix.mobile.ui.droid.widgets.ChooseAssetComponent, matched without regard to case) and is made
// with its (Context, IAttributeSet) constructor, so views read their own android: attributes.
using System.Collections.Concurrent;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public partial class LayoutInflater : Java.Lang.Object
    {
        private static readonly ConcurrentDictionary<string, Type> ViewTypes = new ConcurrentDictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        private LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>
        /// Builds the layout's views; with attachToRoot they are added to root and root is returned,
        /// otherwise the layout's top view is.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = Context.Resources.LoadXml(resource).Root;
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }

                InflateChildren(element, root);
                return root;
            }

            var view = CreateView(element);
            if (view is ViewGroup group)
            {
                InflateChildren(element, group);
            }

            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }

            return view;
        }

        private void InflateChildren(XElement parentElement, ViewGroup parent)
        {
            foreach (var element in parentElement.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "include":
                        var layout = Context.Resources.ReferenceId((string)element.Attribute("layout"));
                        var included = Inflate(layout, parent, false);
                        if (included != parent)
                        {
                            var id = (string)element.Attribute(XName.Get("id", View.AndroidNamespace));
                            if (id != null)
                            {
                                included.Id = Context.Resources.ReferenceId(id);
                            }

                            parent.AddView(included);
                        }

                        break;
                    case "requestFocus":
                        parent.RequestFocus();
                        break;
                    default:
                        var child = CreateView(element);
                        if (child is ViewGroup group)
                        {
                            InflateChildren(element, group);
                        }

                        parent.AddView(child);
                        break;
                }
            }
        }

        private View CreateView(XElement element)
        {
            var name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            var type = ViewTypes.GetOrAdd(name, FindViewType)
                ?? throw new InflateException($"Binary XML: Error inflating class {name}");
            var attrs = new XmlAttributeSet(element);

            var view = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }) is { } withAttributes
                ? (View)Invoke(withAttributes, Context, attrs)
                : (View)Invoke(type.GetConstructor(new[] { typeof(Context) }) ?? throw new InflateException($"{name} has no (Context) constructor"), Context);

            view.LayoutParameters ??= new ViewGroup.LayoutParams(
                LayoutSize(attrs.GetAttributeValue(View.AndroidNamespace, "layout_width")),
                LayoutSize(attrs.GetAttributeValue(View.AndroidNamespace, "layout_height")));
            return view;
        }

        private static object Invoke(ConstructorInfo constructor, params object[] args)
        {
            try
            {
                return constructor.Invoke(args);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                throw new InflateException($"Binary XML: Error inflating class {constructor.DeclaringType.FullName}", ex.InnerException);
            }
        }

        private int LayoutSize(string value) => value switch
        {
            null => ViewGroup.LayoutParams.WrapContent,
            "match_parent" or "fill_parent" => ViewGroup.LayoutParams.MatchParent,
            "wrap_content" => ViewGroup.LayoutParams.WrapContent,
            _ => (int)Context.Resources.ParseDimension(Context.Resources.Resolve(value))
        };

        /// <summary>
        /// A plain name is an Android widget or view; a dotted name is a class name, matched to the
        /// loaded types without regard to case (Java package names are lower case), with a leading
        /// "com." dropped for the Google libraries.
        /// </summary>
        private static Type FindViewType(string name)
        {
            var candidates = name.Contains('.')
                ? new[] { name, name.StartsWith("com.") ? name.Substring(4) : name }
                : new[] { "Android.Widget." + name, "Android.Views." + name, "Android.Webkit." + name };

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (var candidate in candidates)
                {
                    var type = assembly.GetType(candidate, false, true);
                    if (type != null && typeof(View).IsAssignableFrom(type))
                    {
                        return type;
                    }
                }
            }

            return null;
        }
    }

    public partial class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message)
            : base(message)
        {
        }

        public InflateException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
