// Stand-in for the Android host (the activity manager): the activity stack and other apps' intents.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.StandIn
{
    /// <summary>The activity stack: starts, finishes and resumes activities in Android's order.</summary>
    public static class ActivityStack
    {
        private static readonly List<Activity> stack = new List<Activity>();

        /// <summary>Who asked for a result and how to deliver it.</summary>
        public sealed class Request
        {
            public Intent Intent;
            public Activity From;
            public int RequestCode = -1;
            public Action<Result, Intent> Deliver;
        }

        internal static Request PendingExternal { get; private set; }

        public static Activity Top
        {
            get
            {
                lock (stack)
                {
                    return stack.Count == 0 ? null : stack[stack.Count - 1];
                }
            }
        }

        public static List<Activity> Snapshot()
        {
            lock (stack)
            {
                return new List<Activity>(stack);
            }
        }

        /// <summary>
        /// Starts the activity the intent names (from an activity, a fragment's host or any context). requestCode >= 0 asks for a result,
        /// delivered to deliver (a fragment) or else to the calling activity's OnActivityResult.
        /// </summary>
        public static void Start(Context from, Intent intent, int requestCode, Action<Result, Intent> deliver)
        {
            if (!Phone.IsUiThread)
            {
                Phone.Post(() => Start(from, intent, requestCode, deliver));
                return;
            }
            Request request = new Request
            {
                Intent = intent,
                From = from as Activity,
                RequestCode = requestCode,
                Deliver = deliver
            };
            Type type = intent.ComponentType ?? intent.Component?.StandInType;
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
            {
                // Another app: the console answers (camera, picker) or cancels it.
                PendingExternal = request;
                // Only pauses the top; on Android the other app's full-screen activity would also
                // stop it.
                Activity top = Top;
                if (top != null && top.StandInState == "resumed")
                {
                    Pause(top);
                }
                return;
            }
            ActivityAttribute attribute = type.GetCustomAttribute<ActivityAttribute>();
            bool singleTop = (intent.Flags & ActivityFlags.SingleTop) != 0 || attribute?.LaunchMode == LaunchMode.SingleTop
                || attribute?.LaunchMode == LaunchMode.SingleTask || attribute?.LaunchMode == LaunchMode.SingleInstance;
            Activity existing = null;
            // These modes only clear above an existing instance in this one stack; Android gives
            // SingleInstance its own task.
            if ((intent.Flags & ActivityFlags.ClearTop) != 0 || attribute?.LaunchMode == LaunchMode.SingleInstance
                || attribute?.LaunchMode == LaunchMode.SingleTask)
            {
                existing = Snapshot().FindLast(a => a.GetType() == type && !a.IsFinishing);
                if (existing != null)
                {
                    // Finish everything above the existing instance.
                    List<Activity> above = Snapshot();
                    for (int i = above.Count - 1; i >= 0 && above[i] != existing; i--)
                    {
                        Destroy(above[i]);
                    }
                }
            }
            else if (singleTop && Top != null && Top.GetType() == type)
            {
                existing = Top;
            }
            // Honoured alone here; Android ignores ClearTask unless NewTask is also set.
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
            {
                foreach (Activity old in Snapshot())
                {
                    Destroy(old);
                }
                existing = null;
            }
            if (existing != null && singleTop)
            {
                // Android leaves the original intent in place on OnNewIntent until the activity
                // calls SetIntent; this stub replaces it first.
                existing.Intent = intent;
                existing.StandInNewIntent(intent);
                if (existing.StandInState != "resumed")
                {
                    if (existing.StandInState == "stopped")
                    {
                        existing.StandInRestart();
                    }
                    Resume(existing);
                }
                return;
            }
            if (existing != null)
            {
                Destroy(existing);
            }
            Activity below = Top;
            Activity activity = (Activity)Phone.Create(type);
            activity.Intent = intent;
            activity.StandInRequest = requestCode >= 0 ? request : null;
            if (below != null && below.StandInState == "resumed")
            {
                Pause(below);
            }
            lock (stack)
            {
                stack.Add(activity);
            }
            activity.StandInState = "creating";
            activity.StandInCreate(null);
            // Fires after OnCreate returns; Android fires it inside base.OnCreate.
            Callbacks(c => c.OnActivityCreated(activity, null));
            if (activity.IsFinishing)
            {
                Complete(activity);
                return;
            }
            activity.StandInState = "created";
            Begin(activity);
            if (!activity.IsFinishing)
            {
                Resume(activity);
            }
            if (below != null && below.StandInState == "paused" && Top == activity)
            {
                Stop(below);
            }
        }

        /// <summary>Finishes an activity: OnPause/OnStop/OnDestroy, resumes the one below, delivers the result.</summary>
        public static void Finish(Activity activity)
        {
            if (!Phone.IsUiThread)
            {
                Phone.Post(() => Finish(activity));
                return;
            }
            if (activity.IsFinishing || activity.IsDestroyed)
            {
                return;
            }
            activity.IsFinishing = true;
            if (activity.StandInState == "new" || activity.StandInState == "creating")
            {
                // Finish() inside OnCreate: Start completes it when OnCreate returns.
                return;
            }
            Complete(activity);
        }

        private static void Complete(Activity activity)
        {
            bool wasTop = Top == activity;
            if (activity.StandInState == "resumed")
            {
                Pause(activity);
            }
            Activity below = null;
            lock (stack)
            {
                int index = stack.IndexOf(activity);
                if (index > 0)
                {
                    below = stack[index - 1];
                }
            }
            Remove(activity);
            bool showBelow = wasTop && below != null && PendingExternal == null;
            if (showBelow && below.StandInState == "stopped")
            {
                below.StandInRestart();
                Begin(below);
            }
            Request request = activity.StandInRequest;
            if (request != null)
            {
                DeliverResult(request, activity.StandInResultCode, activity.StandInResultData);
            }
            if (showBelow && Top == below && below.StandInState != "resumed" && !below.IsFinishing)
            {
                Resume(below);
            }
            if (activity.StandInState == "paused" || activity.StandInState == "started")
            {
                Stop(activity);
            }
            activity.StandInState = "destroyed";
            Dialog.StandInRemoveFor(activity);
            activity.IsDestroyed = true;
            activity.StandInDestroy();
            Callbacks(c => c.OnActivityDestroyed(activity));
        }

        /// <summary>The console answered the pending other-app intent with a file.</summary>
        public static void AnswerExternal(string file)
        {
            Phone.Run(() =>
            {
                Request request = PendingExternal;
                if (request == null)
                {
                    return;
                }
                PendingExternal = null;
                Intent target = request.Intent.StandInTarget;
                Intent data = null;
                // The camera (or any app given EXTRA_OUTPUT) writes the picture there; a picker answers with the file's uri.
                Android.Net.Uri output = target.GetParcelableExtra(Android.Provider.MediaStore.ExtraOutput) as Android.Net.Uri;
                if (output?.StandInFilePath != null && file != null && Path.GetFullPath(output.StandInFilePath) != Path.GetFullPath(file))
                {
                    string path = output.StandInFilePath;
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                    File.Copy(Path.GetFullPath(file), path, true);
                }
                if (target.Action != Android.Provider.MediaStore.ActionImageCapture && file != null)
                {
                    data = new Intent();
                    data.Data = Android.Net.Uri.FromFile(new Java.IO.File(Path.GetFullPath(file)));
                }
                Back(request, Result.Ok, data);
            });
        }

        /// <summary>The console cancelled the pending other-app intent.</summary>
        public static void CancelExternal()
        {
            Phone.Run(() =>
            {
                Request request = PendingExternal;
                if (request == null)
                {
                    return;
                }
                PendingExternal = null;
                Back(request, Result.Canceled, null);
            });
        }

        private static void Back(Request request, Result result, Intent data)
        {
            Activity top = Top;
            if (top != null && top.StandInState == "stopped")
            {
                top.StandInRestart();
                Begin(top);
            }
            DeliverResult(request, result, data);
            top = Top;
            if (top != null && top.StandInState != "resumed" && !top.IsFinishing)
            {
                Resume(top);
            }
        }

        private static void DeliverResult(Request request, Result result, Intent data)
        {
            if (request.RequestCode < 0)
            {
                return;
            }
            if (request.Deliver != null)
            {
                request.Deliver(result, data);
            }
            else if (request.From != null && !request.From.IsDestroyed)
            {
                request.From.StandInActivityResult(request.RequestCode, result, data);
            }
        }

        private static void Begin(Activity activity)
        {
            activity.StandInState = "started";
            activity.StandInStart();
            Callbacks(c => c.OnActivityStarted(activity));
        }

        private static void Resume(Activity activity)
        {
            activity.StandInState = "resumed";
            activity.StandInResume();
            Callbacks(c => c.OnActivityResumed(activity));
            if (!activity.IsFinishing && activity.StandInState == "resumed")
            {
                activity.StandInBuildMenu();
            }
        }

        private static void Pause(Activity activity)
        {
            activity.StandInState = "paused";
            activity.StandInPause();
            Callbacks(c => c.OnActivityPaused(activity));
        }

        private static void Stop(Activity activity)
        {
            // State is saved on every stop, even for a finishing activity, and before OnStop.
            // Android skips it when finishing and, from Android 9, calls it after OnStop.
            Bundle state = new Bundle();
            activity.StandInSaveState(state);
            Callbacks(c => c.OnActivitySaveInstanceState(activity, state));
            activity.StandInState = "stopped";
            activity.StandInStop();
            Callbacks(c => c.OnActivityStopped(activity));
        }

        private static void Destroy(Activity activity)
        {
            activity.IsFinishing = true;
            if (activity.StandInState == "resumed")
            {
                Pause(activity);
            }
            if (activity.StandInState == "paused" || activity.StandInState == "started")
            {
                Stop(activity);
            }
            Remove(activity);
            activity.StandInState = "destroyed";
            Dialog.StandInRemoveFor(activity);
            activity.IsDestroyed = true;
            activity.StandInDestroy();
            Callbacks(c => c.OnActivityDestroyed(activity));
        }

        private static void Remove(Activity activity)
        {
            lock (stack)
            {
                stack.Remove(activity);
            }
        }

        private static void Callbacks(Action<Application.IActivityLifecycleCallbacks> call)
        {
            Application app = Phone.Application;
            if (app == null)
            {
                return;
            }
            foreach (Application.IActivityLifecycleCallbacks callback in app.StandInCallbacks.ToArray())
            {
                call(callback);
            }
        }
    }
}
