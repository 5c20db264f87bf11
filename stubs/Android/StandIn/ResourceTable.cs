// Stand-in for the Android host (the app's resource table): ids from the generated Resource class, values from the copied XML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Android.StandIn
{
    /// <summary>
    /// The resource table: name &lt;-&gt; id for the app's generated Resource class (and the framework's Android.Resource), and the
    /// values of values/*.xml (strings, colours, dimens, arrays), the paths of layout/menu/xml files and the manifest's data.
    /// </summary>
    public sealed class ResourceTable
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private readonly Dictionary<int, KeyValuePair<string, string>> byId = new Dictionary<int, KeyValuePair<string, string>>();
        private readonly Dictionary<string, int> byName = new Dictionary<string, int>();
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        private readonly Dictionary<string, string> colors = new Dictionary<string, string>();
        private readonly Dictionary<string, string> dimens = new Dictionary<string, string>();
        private readonly Dictionary<string, string[]> arrays = new Dictionary<string, string[]>();

        public ResourceTable(Assembly app, string outputFolder)
        {
            Folder = Path.Combine(outputFolder, "Resources");
            Type resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null && t.Namespace != "Android")
                ?? app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.IsClass && t.Namespace != "Android");
            if (resource != null)
            {
                AddIds(resource);
            }
            AddIds(typeof(Android.Resource));
            // The framework's own values the app reads.
            strings["android:ok"] = "OK";
            strings["android:cancel"] = "Cancel";
            strings["android:yes"] = "Yes";
            strings["android:no"] = "No";
            colors["android:white"] = "#FFFFFFFF";
            colors["android:black"] = "#FF000000";
            colors["android:transparent"] = "#00000000";
            LoadValues();
            LoadManifest(Path.Combine(outputFolder, "AndroidManifest.xml"));
        }

        /// <summary>The folder holding the copied Resources/ (layout/, menu/, values/ ...).</summary>
        public string Folder { get; }

        public string PackageName { get; private set; } = "com.example.app";

        public string VersionName { get; private set; } = "1.0";

        public int VersionCode { get; private set; } = 1;

        /// <summary>The id of Resource.Id.NAME (0 when unknown).</summary>
        public int GetId(string name)
        {
            return GetIdentifier(name, "id");
        }

        /// <summary>The id of a resource by name and kind ("id", "string", "layout" ... or "Id", "String", "Layout" ...; "android:" prefix for the framework's).</summary>
        public int GetIdentifier(string name, string kind)
        {
            return byName.TryGetValue(Key(KindOf(kind), name), out int id) ? id : 0;
        }

        /// <summary>The name of a resource id (without kind), or null.</summary>
        public string GetName(int id)
        {
            return byId.TryGetValue(id, out KeyValuePair<string, string> entry) ? entry.Value : null;
        }

        /// <summary>The kind of a resource id ("Id", "String", "Layout" ...: the Resource nested class), or null.</summary>
        public string GetKind(int id)
        {
            return byId.TryGetValue(id, out KeyValuePair<string, string> entry) ? entry.Key : null;
        }

        public string GetString(int id)
        {
            string value;
            if (!strings.TryGetValue(ValueKey(id, "String"), out value))
            {
                throw new Android.Content.Res.Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
            }
            return value;
        }

        /// <summary>A string resource formatted as Java's String.format (%s, %d, %1$s, %.2f ...).</summary>
        public string GetString(int id, params object[] formatArgs)
        {
            return JavaFormat(GetString(id), formatArgs);
        }

        /// <summary>A string resource by name (null when unknown).</summary>
        public string GetString(string name)
        {
            return strings.TryGetValue(name, out string value) ? value : null;
        }

        /// <summary>A colour as ARGB int.</summary>
        public int GetColor(int id)
        {
            if (!colors.TryGetValue(ValueKey(id, "Color"), out string value))
            {
                throw new Android.Content.Res.Resources.NotFoundException("Color resource ID #0x" + id.ToString("x"));
            }
            return ParseColor(value);
        }

        /// <summary>A dimension in pixels (the stand-in's density is 1: 1dp = 1sp = 1px).</summary>
        public float GetDimension(int id)
        {
            if (!dimens.TryGetValue(ValueKey(id, "Dimension"), out string value))
            {
                throw new Android.Content.Res.Resources.NotFoundException("Dimension resource ID #0x" + id.ToString("x"));
            }
            return ParseDimension(value);
        }

        public string[] GetStringArray(int id)
        {
            if (!arrays.TryGetValue(ValueKey(id, "Array"), out string[] value))
            {
                throw new Android.Content.Res.Resources.NotFoundException("Array resource ID #0x" + id.ToString("x"));
            }
            return value;
        }

        public string GetLayoutPath(int id)
        {
            return GetFilePath(id);
        }

        public string GetMenuPath(int id)
        {
            return GetFilePath(id);
        }

        public string GetXmlPath(int id)
        {
            return GetFilePath(id);
        }

        /// <summary>The file of a file resource (layout, menu, xml, drawable, mipmap, anim ...), or null.</summary>
        public string GetFilePath(int id)
        {
            if (!byId.TryGetValue(id, out KeyValuePair<string, string> entry) || !Directory.Exists(Folder))
            {
                return null;
            }
            string folder = FolderOf(entry.Key);
            foreach (string dir in Directory.GetDirectories(Folder).OrderBy(d => d.Length))
            {
                string dirName = Path.GetFileName(dir);
                if (dirName != folder && !dirName.StartsWith(folder + "-"))
                {
                    continue;
                }
                foreach (string file in Directory.GetFiles(dir))
                {
                    string name = Path.GetFileNameWithoutExtension(file);
                    if (name.EndsWith(".9"))
                    {
                        name = name.Substring(0, name.Length - 2);
                    }
                    if (name == entry.Value)
                    {
                        return file;
                    }
                }
            }
            return null;
        }

        /// <summary>Resolves an XML reference ("@string/x", "@color/x", "@dimen/x", "@id/x", "@+id/x", "@android:string/ok") to its id (0 when it is no reference).</summary>
        public int Resolve(string reference)
        {
            if (string.IsNullOrEmpty(reference) || (reference[0] != '@' && reference[0] != '?'))
            {
                return 0;
            }
            string body = reference.Substring(1).Replace("+", "");
            string prefix = "";
            if (body.StartsWith("android:"))
            {
                prefix = "android:";
                body = body.Substring(8);
            }
            int slash = body.IndexOf('/');
            if (slash < 0)
            {
                return 0;
            }
            return GetIdentifier(prefix + body.Substring(slash + 1).Replace('.', '_'), body.Substring(0, slash));
        }

        /// <summary>The text an XML attribute shows: a @string reference read, or the literal text.</summary>
        public string Text(string value)
        {
            if (value != null && value.StartsWith("@") && value.Contains("string/"))
            {
                int id = Resolve(value);
                return id != 0 ? GetString(id) : value;
            }
            return value;
        }

        public static int ParseColor(string value)
        {
            string hex = value.Trim().TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }
            uint argb = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (hex.Length == 6)
            {
                argb |= 0xFF000000;
            }
            return unchecked((int)argb);
        }

        public static float ParseDimension(string value)
        {
            Match match = Regex.Match(value.Trim(), "^(-?[0-9.]+)([a-z]*)$");
            return match.Success ? float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : 0f;
        }

        /// <summary>Java's String.format for the conversions resource strings use.</summary>
        public static string JavaFormat(string format, object[] args)
        {
            if (args == null || args.Length == 0)
            {
                return format.Replace("%%", "%");
            }
            int next = 0;
            return Regex.Replace(format, "%(?:(\\d+)\\$)?([-#+ 0,(]*)(\\d+)?(?:\\.(\\d+))?([sSdfn%xX])", m =>
            {
                string conversion = m.Groups[5].Value;
                if (conversion == "%")
                {
                    return "%";
                }
                if (conversion == "n")
                {
                    return "\n";
                }
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                object arg = index < args.Length ? args[index] : null;
                string text;
                switch (conversion)
                {
                    case "d":
                        text = Convert.ToInt64(arg is Java.Lang.Object j ? j.ToString() : arg, CultureInfo.InvariantCulture).ToString(m.Groups[2].Value.Contains(",") ? "N0" : "D", CultureInfo.InvariantCulture);
                        break;
                    case "f":
                        int digits = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 6;
                        text = Convert.ToDouble(arg is Java.Lang.Object o ? o.ToString() : arg, CultureInfo.InvariantCulture).ToString("F" + digits, CultureInfo.InvariantCulture);
                        break;
                    case "x":
                    case "X":
                        text = Convert.ToInt64(arg, CultureInfo.InvariantCulture).ToString(conversion, CultureInfo.InvariantCulture);
                        break;
                    default:
                        text = arg == null ? "null" : arg is bool b ? (b ? "true" : "false") : Convert.ToString(arg, CultureInfo.InvariantCulture);
                        if (conversion == "S")
                        {
                            text = text.ToUpperInvariant();
                        }
                        break;
                }
                if (m.Groups[3].Success)
                {
                    int width = int.Parse(m.Groups[3].Value);
                    text = m.Groups[2].Value.Contains("-") ? text.PadRight(width) : text.PadLeft(width, m.Groups[2].Value.Contains("0") ? '0' : ' ');
                }
                return text;
            });
        }

        private void AddIds(Type resource)
        {
            string prefix = resource == typeof(Android.Resource) ? "android:" : "";
            foreach (Type nested in resource.GetNestedTypes())
            {
                foreach (FieldInfo field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType != typeof(int) || nested.Name == "Styleable")
                    {
                        continue;
                    }
                    int id = (int)field.GetValue(null);
                    string name = prefix + (prefix.Length > 0 ? Lower(field.Name) : field.Name);
                    byName[Key(nested.Name, name)] = id;
                    if (prefix.Length > 0)
                    {
                        // The framework also answers to its C# (PascalCase) names.
                        byName[Key(nested.Name, prefix + field.Name)] = id;
                    }
                    if (!byId.ContainsKey(id))
                    {
                        byId[id] = new KeyValuePair<string, string>(nested.Name, name);
                    }
                }
            }
        }

        private void LoadValues()
        {
            string values = Path.Combine(Folder, "values");
            if (!Directory.Exists(values))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(values, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                XDocument document = XDocument.Load(file);
                foreach (XElement element in document.Root.Elements())
                {
                    string name = (string)element.Attribute("name");
                    if (name == null)
                    {
                        continue;
                    }
                    name = name.Replace('.', '_');
                    switch (element.Name.LocalName)
                    {
                        case "string":
                            strings[name] = Unescape(InnerText(element));
                            break;
                        case "color":
                        case "drawable":
                            // A <drawable> value is a colour drawable: its colour is read like a <color>.
                            colors[name] = element.Value.Trim();
                            break;
                        case "dimen":
                            dimens[name] = element.Value.Trim();
                            break;
                        case "string-array":
                        case "array":
                        case "integer-array":
                            arrays[name] = element.Elements("item").Select(i => Unescape(InnerText(i))).ToArray();
                            break;
                    }
                }
            }
            // References between values (@string/x, @color/x) are resolved on read.
            foreach (string key in strings.Keys.ToList())
            {
                strings[key] = Follow(strings, strings[key], "@string/");
            }
            foreach (string key in colors.Keys.ToList())
            {
                colors[key] = Follow(colors, colors[key], "@color/");
            }
            foreach (string key in dimens.Keys.ToList())
            {
                dimens[key] = Follow(dimens, dimens[key], "@dimen/");
            }
            foreach (string key in arrays.Keys.ToList())
            {
                arrays[key] = arrays[key].Select(v => Follow(strings, v, "@string/")).ToArray();
            }
        }

        private void LoadManifest(string file)
        {
            if (!File.Exists(file))
            {
                return;
            }
            XElement manifest = XDocument.Load(file).Root;
            PackageName = (string)manifest.Attribute("package") ?? PackageName;
            VersionName = (string)manifest.Attribute(AndroidNs + "versionName") ?? VersionName;
            string code = (string)manifest.Attribute(AndroidNs + "versionCode");
            if (code != null && int.TryParse(code, out int versionCode))
            {
                VersionCode = versionCode;
            }
        }

        private string ValueKey(int id, string kind)
        {
            if (!byId.TryGetValue(id, out KeyValuePair<string, string> entry))
            {
                return "#" + id;
            }
            return entry.Value;
        }

        private static string Follow(Dictionary<string, string> table, string value, string prefix)
        {
            for (int i = 0; i < 10 && value != null && value.StartsWith(prefix); i++)
            {
                string target = value.Substring(prefix.Length).Replace('.', '_');
                if (!table.TryGetValue(target, out string next))
                {
                    break;
                }
                value = next;
            }
            return value;
        }

        private static string InnerText(XElement element)
        {
            StringBuilder text = new StringBuilder();
            foreach (XNode node in element.Nodes())
            {
                if (node is XText t)
                {
                    text.Append(t.Value);
                }
                else if (node is XElement e)
                {
                    // Styling tags (<b>, <i>, <u>) keep their text.
                    text.Append(InnerText(e));
                }
            }
            return text.ToString();
        }

        private static string Unescape(string value)
        {
            string text = value.Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
            {
                text = text.Substring(1, text.Length - 2);
            }
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    char n = text[++i];
                    switch (n)
                    {
                        case 'n':
                            result.Append('\n');
                            break;
                        case 't':
                            result.Append('\t');
                            break;
                        case 'u':
                            if (i + 4 < text.Length)
                            {
                                result.Append((char)Convert.ToInt32(text.Substring(i + 1, 4), 16));
                                i += 4;
                            }
                            break;
                        default:
                            result.Append(n);
                            break;
                    }
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        private static string Lower(string pascal)
        {
            // Android.Resource.String.Ok -> "ok", Attribute.ListDivider -> "listDivider"; ids compare case-insensitively below.
            return pascal.Length == 0 ? pascal : char.ToLowerInvariant(pascal[0]) + pascal.Substring(1);
        }

        private static string Key(string kind, string name)
        {
            return kind + "/" + (name.StartsWith("android:") ? name.ToLowerInvariant() : name);
        }

        private static string KindOf(string kind)
        {
            switch (kind)
            {
                case "anim":
                case "animator":
                    return "Animation";
                case "attr":
                    return "Attribute";
                case "bool":
                    return "Boolean";
                case "dimen":
                    return "Dimension";
                case "string-array":
                case "array":
                    return "Array";
                default:
                    return kind.Length == 0 ? kind : char.ToUpperInvariant(kind[0]) + kind.Substring(1);
            }
        }

        private static string FolderOf(string kind)
        {
            switch (kind)
            {
                case "Animation":
                    return "anim";
                case "Attribute":
                    return "attr";
                case "Dimension":
                    return "dimen";
                default:
                    return kind.ToLowerInvariant();
            }
        }
    }
}
