// Stand-in for the Android host (Android.Content.Res: Resources, TypedArray, AssetManager): written from this app's calls.
using System;
using System.IO;
using Android.StandIn;

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        public string GetString(int id)
        {
            return Phone.Resources.GetString(id);
        }

        public string GetString(int id, params object[] formatArgs)
        {
            return Phone.Resources.GetString(id, formatArgs);
        }

        public int GetColor(int id)
        {
            return Phone.Resources.GetColor(id);
        }

        public float GetDimension(int id)
        {
            return Phone.Resources.GetDimension(id);
        }

        /// <summary>
        /// Math.Round rounds half to even and can give 0 for a small nonzero size; Android gives at
        /// least one pixel.
        /// </summary>
        public int GetDimensionPixelSize(int id)
        {
            return (int)Math.Round(Phone.Resources.GetDimension(id));
        }

        public string[] GetStringArray(int id)
        {
            return Phone.Resources.GetStringArray(id);
        }

        /// <summary>
        /// defPackage is ignored here, unlike Android.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            return Phone.Resources.GetIdentifier(name, defType);
        }

        public partial class NotFoundException : Android.Util.AndroidRuntimeException
        {
            public NotFoundException()
            {
            }

            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    public partial class TypedArray : Java.Lang.Object
    {
        private readonly XmlAttributes set;
        private readonly int[] attrs;

        internal TypedArray(XmlAttributes set, int[] attrs)
        {
            this.set = set;
            this.attrs = attrs ?? new int[0];
        }

        private string Raw(int index)
        {
            if (set == null || index < 0 || index >= attrs.Length)
            {
                return null;
            }
            string name = Phone.Resources.GetName(attrs[index]);
            if (name == null)
            {
                return null;
            }
            int colon = name.IndexOf(':');
            return set.Get(colon >= 0 ? name.Substring(colon + 1) : name);
        }

        public bool HasValue(int index)
        {
            return Raw(index) != null;
        }

        public string GetString(int index)
        {
            return Phone.Resources.Text(Raw(index));
        }

        public int GetResourceId(int index, int defValue)
        {
            int id = Phone.Resources.Resolve(Raw(index));
            return id != 0 ? id : defValue;
        }

        public Android.Graphics.Drawables.Drawable GetDrawable(int index)
        {
            int id = Phone.Resources.Resolve(Raw(index));
            return id == 0 ? null : new Android.Graphics.Drawables.Drawable { StandInSource = "res:" + id };
        }

        public void Recycle()
        {
        }
    }

    public partial class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        /// <summary>Opens a file of the app's Assets/ folder (copied beside Resources/ when the app has one).</summary>
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(Path.GetDirectoryName(Phone.Resources.Folder), "Assets", fileName));
        }
    }
}
