// Stand-in for the Android host (Android.Content.Intent): written from this app's calls.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public partial class Intent : Java.Lang.Object
    {
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraMimeTypes = "android.intent.extra.MIME_TYPES";

        private Bundle extras = new Bundle();

        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
            // Component stays null here, while Android fills it with the package and class; the
            // context is ignored.
            ComponentType = type;
        }

        public Intent(Context packageContext, Java.Lang.Class cls)
        {
            ComponentType = cls?.Type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Intent other)
        {
            ComponentType = other.ComponentType;
            Component = other.Component;
            Action = other.Action;
            Data = other.Data;
            Type = other.Type;
            Flags = other.Flags;
            Categories.AddRange(other.Categories);
            extras = new Bundle(other.extras);
        }

        /// <summary>The class named by Intent(Context, Type) or by SetComponent/SetClass.</summary>
        public Type ComponentType { get; set; }

        public ComponentName Component { get; set; }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        public List<string> Categories { get; } = new List<string>();

        /// <summary>The extras (null when there are none, as on Android).</summary>
        public Bundle Extras => extras.Size() == 0 ? null : extras;

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            // The type is kept here, while Android's SetData clears it; use SetDataAndType to set
            // both.
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            // The data is kept here, while Android's SetType clears it.
            Type = type;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public Intent SetComponent(ComponentName component)
        {
            Component = component;
            ComponentType = component?.StandInType;
            return this;
        }

        public Intent SetClass(Context packageContext, Type type)
        {
            ComponentType = type;
            return this;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            Intent chooser = new Intent(ActionChooser);
            chooser.extras.PutRaw(ExtraIntent, target);
            chooser.extras.PutString(ExtraTitle, title);
            return chooser;
        }

        /// <summary>The intent wrapped by a chooser (or this intent).</summary>
        public Intent StandInTarget => extras.GetRaw(ExtraIntent) as Intent ?? this;

        public bool HasExtra(string name)
        {
            return extras.ContainsKey(name);
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            return extras.GetBoolean(name, defaultValue);
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            return extras.GetInt(name, defaultValue);
        }

        public long GetLongExtra(string name, long defaultValue)
        {
            return extras.GetLong(name, defaultValue);
        }

        public string GetStringExtra(string name)
        {
            return extras.GetString(name);
        }

        public Java.Lang.Object GetParcelableExtra(string name)
        {
            return extras.GetRaw(name) as Java.Lang.Object;
        }

        public Intent PutExtra(string name, bool value)
        {
            extras.PutBoolean(name, value);
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            extras.PutInt(name, value);
            return this;
        }

        public Intent PutExtra(string name, long value)
        {
            extras.PutLong(name, value);
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            extras.PutString(name, value);
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            extras.PutRaw(name, value);
            return this;
        }

        public Intent PutExtra(string name, IParcelable value)
        {
            extras.PutRaw(name, value);
            return this;
        }

        public Intent PutExtras(Bundle bundle)
        {
            extras.PutAll(bundle);
            return this;
        }

        public override string ToString()
        {
            return "Intent { act=" + Action + " cls=" + (ComponentType?.FullName ?? Component?.ClassName) + " dat=" + Data + " typ=" + Type + " }";
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        GrantWriteUriPermission = 0x2,
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x4000000,
        ExcludeFromRecents = 0x800000,
        ClearTask = 0x8000
    }
}
