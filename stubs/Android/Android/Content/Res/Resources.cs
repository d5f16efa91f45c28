// Stand-in for Android.Content.Res.Resources, AssetManager and ColorStateList. Resources are read the
// way a device reads them from the APK: ids from the R.txt that aapt wrote at build time, values from
// res/values/*.xml, layouts and menus from res/layout and res/menu, assets from assets/, the framework's
// strings from framework-strings.txt (dumped by aapt from the framework's framework-res.apk), all in the
// android/ folder that the build copies beside the program (ActivityThread.AppDirectory).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Android.App;
using Android.Graphics;
using Android.Util;

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        private static Resources instance;
        private readonly Dictionary<int, (string type, string name)> byId = new Dictionary<int, (string, string)>();
        private readonly Dictionary<(string type, string name), int> byName = new Dictionary<(string, string), int>();
        private readonly Dictionary<(string type, string name), XElement> values = new Dictionary<(string, string), XElement>();
        private readonly string resDirectory;
        private readonly Lazy<Dictionary<string, string>> frameworkStrings;

        private Resources(string appDirectory)
        {
            resDirectory = System.IO.Path.Combine(appDirectory, "res");
            frameworkStrings = new Lazy<Dictionary<string, string>>(() => LoadFrameworkStrings(System.IO.Path.Combine(appDirectory, "framework-strings.txt")));
            var symbols = System.IO.Path.Combine(appDirectory, "R.txt");
            if (File.Exists(symbols))
            {
                foreach (var line in File.ReadLines(symbols))
                {
                    // Lines look like "int layout main 0x7f020000"; styleable arrays are skipped.
                    var parts = line.Split(' ');
                    if (parts.Length == 4 && parts[0] == "int" && parts[3].StartsWith("0x"))
                    {
                        var id = int.Parse(parts[3].Substring(2), NumberStyles.HexNumber);
                        byId[id] = (parts[1], parts[2]);
                        byName[(parts[1], parts[2])] = id;
                    }
                }
            }

            var valuesDirectory = System.IO.Path.Combine(resDirectory, "values");
            if (System.IO.Directory.Exists(valuesDirectory))
            {
                foreach (var file in System.IO.Directory.GetFiles(valuesDirectory, "*.xml"))
                {
                    foreach (var element in XDocument.Load(file).Root.Elements())
                    {
                        var type = element.Name.LocalName switch
                        {
                            "item" => (string)element.Attribute("type"),
                            "string-array" => "array",
                            "declare-styleable" => null,
                            "public" => null,
                            var other => other
                        };
                        var name = ((string)element.Attribute("name"))?.Replace('.', '_');
                        if (type != null && name != null)
                        {
                            values[(type, name)] = element;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The app's resources, loaded on first use.
        /// </summary>
        public static Resources Instance => instance ??= new Resources(ActivityThread.AppDirectory);

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        /// <summary>
        /// The id of a resource by name, or 0 when the package has none (the host has no framework
        /// resources, so any other package gives 0).
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (defPackage != null && defPackage != ActivityThread.Package.PackageName)
            {
                return 0;
            }

            return byName.TryGetValue((defType, name), out var id) ? id : 0;
        }

        /// <summary>
        /// The name of one of the app's view ids, or null when the id is none of them.
        /// </summary>
        internal string GetIdName(int id) => byId.TryGetValue(id, out var entry) && entry.type == "id" ? entry.name : null;

        internal (string type, string name) Entry(int id) =>
            byId.TryGetValue(id, out var entry) ? entry : throw new NotFoundException($"Resource ID #0x{id:x}");

        /// <summary>
        /// Path of a file resource (a layout, menu, drawable or raw file) in the res folder.
        /// </summary>
        internal string FilePath(int id)
        {
            var (type, name) = Entry(id);
            var folder = System.IO.Path.Combine(resDirectory, type);
            var match = System.IO.Directory.Exists(folder)
                ? System.IO.Directory.GetFiles(folder).FirstOrDefault(f => string.Equals(System.IO.Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                : null;
            return match ?? throw new NotFoundException($"File res/{type}/{name} from resource ID #0x{id:x}");
        }

        internal XDocument LoadXml(int id) => XDocument.Load(FilePath(id));

        private XElement Value(int id)
        {
            var entry = Entry(id);
            return values.TryGetValue(entry, out var element)
                ? element
                : throw new NotFoundException($"Resource ID #0x{id:x} ({entry.type}/{entry.name}) has no value");
        }

        /// <summary>
        /// The framework's strings by name, from lines of a name and its value in quotes (escaped as aapt
        /// writes it); none when the file is missing.
        /// </summary>
        private static Dictionary<string, string> LoadFrameworkStrings(string path) => !File.Exists(path)
            ? new Dictionary<string, string>()
            : File.ReadLines(path).Select(l => l.Split(' ', 2)).Where(p => p.Length == 2 && p[1].Length >= 2)
                .ToDictionary(p => p[0], p => System.Text.RegularExpressions.Regex.Unescape(p[1][1..^1]));

        /// <summary>
        /// Resolves a value written in a resource file: "@type/name" references are followed (the
        /// framework's strings too), "?attr" and other framework references give null, anything else is
        /// the literal text.
        /// </summary>
        internal string Resolve(string text)
        {
            if (text == null || !text.StartsWith("@") || text.StartsWith("@null"))
            {
                return text == "@null" ? null : text;
            }

            if (text.StartsWith("@android:"))
            {
                return text.StartsWith("@android:string/") ? frameworkStrings.Value.GetValueOrDefault(text["@android:string/".Length..]) : null;
            }

            var reference = text.TrimStart('@', '+').Split('/');
            if (reference.Length == 2 && byName.TryGetValue((reference[0], reference[1].Replace('.', '_')), out var id) &&
                values.TryGetValue(byId[id], out var element))
            {
                return Resolve(element.Value);
            }

            return null;
        }

        /// <summary>
        /// The id a "@+id/name" or "@type/name" reference names, or 0.
        /// </summary>
        internal int ReferenceId(string text)
        {
            if (text == null || !text.StartsWith("@") || text.StartsWith("@android:"))
            {
                return 0;
            }

            var reference = text.TrimStart('@', '+').Split('/');
            return reference.Length == 2 && byName.TryGetValue((reference[0], reference[1].Replace('.', '_')), out var id) ? id : 0;
        }

        public int GetColor(int id, Theme theme) => ParseColor(Resolve(Value(id).Value));

        public string GetString(int id) => Resolve(Value(id).Value);

        public float GetDimension(int id) => ParseDimension(Resolve(Value(id).Value));

        public int GetDimensionPixelSize(int id)
        {
            var size = GetDimension(id);
            var pixels = (int)(size + 0.5f);
            return pixels == 0 && size > 0 ? 1 : pixels;
        }

        /// <summary>
        /// The items of a style, its parents' first, so that the style's own items win.
        /// </summary>
        internal Dictionary<string, string> StyleItems(int id)
        {
            var result = new Dictionary<string, string>();
            var style = Value(id);
            var parent = (string)style.Attribute("parent");
            var name = (string)style.Attribute("name");
            if (parent == null && name.Contains('.'))
            {
                parent = "@style/" + name.Substring(0, name.LastIndexOf('.'));
            }

            var parentId = ReferenceId(parent);
            if (parentId != 0)
            {
                foreach (var item in StyleItems(parentId))
                {
                    result[item.Key] = item.Value;
                }
            }

            foreach (var item in style.Elements("item"))
            {
                result[(string)item.Attribute("name")] = Resolve(item.Value);
            }

            return result;
        }

        /// <summary>
        /// Parses "#RGB", "#ARGB", "#RRGGBB" or "#AARRGGBB" into an ARGB value.
        /// </summary>
        internal static int ParseColor(string text)
        {
            if (text == null || !text.StartsWith("#"))
            {
                throw new NotFoundException("Not a colour: " + text);
            }

            var hex = text.Substring(1);
            if (hex.Length is 3 or 4)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }

            var value = uint.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length == 6)
            {
                value |= 0xFF000000;
            }

            return unchecked((int)value);
        }

        /// <summary>
        /// Parses a dimension such as "16dp", "14sp" or "3px" into pixels for this display.
        /// </summary>
        internal float ParseDimension(string text)
        {
            var unit = new string(text.SkipWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            var number = float.Parse(text.Substring(0, text.Length - unit.Length), CultureInfo.InvariantCulture);
            return unit switch
            {
                "dp" or "dip" => number * DisplayMetrics.Density,
                "sp" => number * DisplayMetrics.ScaledDensity,
                "pt" => number * DisplayMetrics.Xdpi / 72f,
                "in" => number * DisplayMetrics.Xdpi,
                "mm" => number * DisplayMetrics.Xdpi / 25.4f,
                _ => number
            };
        }

        public partial class Theme : Java.Lang.Object
        {
        }

        public partial class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message)
                : base(message)
            {
            }
        }
    }

    public partial class AssetManager : Java.Lang.Object
    {
        private static AssetManager instance;

        private AssetManager()
        {
        }

        public static AssetManager Instance => instance ??= new AssetManager();

        private static string Folder => System.IO.Path.Combine(ActivityThread.AppDirectory, "assets");

        /// <summary>
        /// Opens a file that the app ships in its assets folder.
        /// </summary>
        public Stream Open(string fileName)
        {
            var path = System.IO.Path.Combine(Folder, fileName);
            if (!File.Exists(path))
            {
                throw new Java.IO.FileNotFoundException(fileName);
            }

            return File.OpenRead(path);
        }
    }

    public partial class ColorStateList : Java.Lang.Object
    {
        private ColorStateList()
        {
        }

        public static ColorStateList ValueOf(Color color) => new ColorStateList();
    }
}

namespace Android.Util
{
    /// <summary>
    /// Stand-in for Android.Util.DisplayMetrics: the host reports a screen 1080 pixels wide at 420 dpi.
    /// </summary>
    public partial class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2340;
        public float Density { get; set; } = 2.625f;
        public float ScaledDensity { get; set; } = 2.625f;
        public float Xdpi { get; set; } = 420f;
    }
}
