// Stand-in for the Android host (Android.Widget.Toast): written from this app's calls. A shown toast is appended to Toast.Shown.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public partial class Toast : Java.Lang.Object
    {
        /// <summary>The text of every toast shown, in order (lock it when reading from another thread).</summary>
        public static List<string> Shown { get; } = new List<string>();

        private string text;

        public Toast(Context context)
        {
            Context = context;
        }

        protected Toast(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; private set; }

        public ToastLength Duration { get; set; }

        public View View { get; set; }

        public GravityFlags Gravity { get; private set; }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(context) { text = text, Duration = duration };
        }

        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            return MakeText(context, context.GetString(resId), duration);
        }

        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration)
        {
            return MakeText(context, text?.ToString(), duration);
        }

        public void SetText(string value)
        {
            text = value;
        }

        public void SetText(int resId)
        {
            text = Context.GetString(resId);
        }

        /// <summary>
        /// The offsets are ignored in this stub; Android keeps them with the gravity.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
            Gravity = gravity;
        }

        /// <summary>The text the toast shows: its text, or the first text of its custom view.</summary>
        public string StandInText => text ?? StandInFirstText(View);

        private static string StandInFirstText(View view)
        {
            if (view is TextView textView)
            {
                return textView.Text;
            }
            if (view is ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    string found = StandInFirstText(group.GetChildAt(i));
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public virtual void Show()
        {
            lock (Shown)
            {
                Shown.Add(StandInText ?? string.Empty);
            }
        }

        /// <summary>
        /// Does nothing in this stub; on Android it hides the toast. Its text stays in Shown.
        /// </summary>
        public void Cancel()
        {
        }
    }
}
