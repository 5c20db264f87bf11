// Stand-in for the Android host (reading layout attributes for the UI widgets): written from this app's calls.
using System;

namespace Android.StandIn
{
    /// <summary>Reads the attributes of a layout element the widgets need beyond what the inflater applies.</summary>
    public static class UiXml
    {
        /// <summary>The raw value of an attribute (name without prefix), or null.</summary>
        public static string Get(Android.Util.IAttributeSet attrs, string name)
        {
            return (attrs as XmlAttributes)?.Get(name);
        }

        /// <summary>The resource id an attribute refers to ("@menu/x", "@layout/x", "@+id/x"), or 0.</summary>
        public static int ResourceId(Android.Util.IAttributeSet attrs, string name)
        {
            string value = Get(attrs, name);
            return value == null || Phone.Resources == null ? 0 : Phone.Resources.Resolve(value);
        }

        /// <summary>The text of an attribute (a @string reference read), or null.</summary>
        public static string Text(Android.Util.IAttributeSet attrs, string name)
        {
            string value = Get(attrs, name);
            return value == null || Phone.Resources == null ? value : Phone.Resources.Text(value);
        }

        /// <summary>The id of Resource.Id.NAME, or -1 (no id) when unknown.</summary>
        public static int Id(string name)
        {
            int id = Phone.Resources?.GetId(name) ?? 0;
            return id == 0 ? -1 : id;
        }
    }
}
