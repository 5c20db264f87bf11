// Stand-in for the Android host (Android.Util.IAttributeSet): the attributes of one element of a layout XML.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Android.StandIn
{
    /// <summary>The attributes of a layout element, by name without prefix (android:text -> "text").</summary>
    public sealed class XmlAttributes : Java.Lang.Object, Android.Util.IAttributeSet
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public XmlAttributes(XElement element)
        {
            Element = element;
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration)
                {
                    continue;
                }
                string name = attribute.Name.LocalName;
                // android:x wins over app:x of the same name.
                if (!values.ContainsKey(name) || attribute.Name.NamespaceName == "http://schemas.android.com/apk/res/android")
                {
                    values[name] = attribute.Value;
                }
            }
        }

        /// <summary>The element these attributes belong to.</summary>
        public XElement Element { get; }

        /// <summary>The attribute's raw value (e.g. "@string/x", "wrap_content"), or null.</summary>
        public string Get(string name)
        {
            return values.TryGetValue(name, out string value) ? value : null;
        }

        public IEnumerable<string> Names => values.Keys;
    }
}
