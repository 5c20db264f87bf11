// Stand-in for the Android host (Android.Content.BroadcastReceiver, IntentFilter, ComponentName, attributes): written from this app's calls.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver()
        {
        }

        protected BroadcastReceiver(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract void OnReceive(Context context, Intent intent);
    }

    public partial class IntentFilter : Java.Lang.Object
    {
        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            Actions.Add(action);
        }

        public List<string> Actions { get; } = new List<string>();

        public void AddAction(string action)
        {
            Actions.Add(action);
        }

        public bool HasAction(string action)
        {
            return Actions.Contains(action);
        }
    }

    public partial class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context pkg, Java.Lang.Class cls)
        {
            StandInType = cls?.Type;
            ClassName = StandInType?.FullName;
            PackageName = pkg?.PackageName;
        }

        public ComponentName(Context pkg, Type cls)
        {
            StandInType = cls;
            ClassName = cls?.FullName;
            PackageName = pkg?.PackageName;
        }

        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public string PackageName { get; }

        public string ClassName { get; }

        /// <summary>The C# class named (null for another app's component).</summary>
        public Type StandInType { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; } = true;

        public bool Exported { get; set; }

        public string Name { get; set; }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string[] Categories { get; set; }
    }
}
