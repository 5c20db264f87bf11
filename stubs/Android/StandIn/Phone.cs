// Stand-in for the Android host (the device itself): the driver API a console uses to run the app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;

namespace Android.StandIn
{
    /// <summary>The phone: UI thread, activity stack, resources, permissions and other apps' answers.</summary>
    public static partial class Phone
    {
        private static MainThread main;

        /// <summary>The app's Application object (created by Launch).</summary>
        public static Application Application { get; internal set; }

        /// <summary>The current activity, or the Application when no activity is shown.</summary>
        public static Context Context => (Context)CurrentActivity ?? Application;

        /// <summary>The app's assembly (given to Launch).</summary>
        public static Assembly AppAssembly { get; private set; }

        /// <summary>The device's storage folder (preferences, Personal folder, external storage, permissions).</summary>
        public static string DataDir { get; private set; }

        /// <summary>The app's resources (ids from the generated Resource class, values from the copied XML).</summary>
        public static ResourceTable Resources { get; private set; }

        /// <summary>The activity on top of the stack (null when none).</summary>
        public static Activity CurrentActivity => ActivityStack.Top;

        /// <summary>The activity stack, bottom first.</summary>
        public static IReadOnlyList<Activity> Activities => ActivityStack.Snapshot();

        /// <summary>Exceptions that reached the UI thread's loop unhandled (the app would have crashed), oldest first.</summary>
        public static List<Exception> Errors { get; } = new List<Exception>();

        /// <summary>Lines written with Android.Util.Log (also appended to DataDir/logcat.txt).</summary>
        public static List<string> Log { get; } = new List<string>();

        /// <summary>The UI thread (its SynchronizationContext).</summary>
        public static MainThread MainThread => main ?? (main = new MainThread());

        public static bool IsUiThread => main != null && main.IsCurrent;

        /// <summary>Loads the app's manifest data from its attributes, creates the Application, runs OnCreate, sends BOOT_COMPLETED and starts the main activity.</summary>
        public static void Launch(Assembly app, string dataDir)
        {
            AppAssembly = app;
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(DataDir);
            // The app's own files (System.Environment.SpecialFolder.Personal) go to the device's storage: on Linux, .NET 8+
            // answers Personal with the XDG documents folder, $HOME/Documents unless $XDG_CONFIG_HOME/user-dirs.dirs says
            // otherwise, and an empty string when that folder does not exist.
            System.Environment.SetEnvironmentVariable("HOME", DataDir);
            System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(DataDir, ".config"));
            Directory.CreateDirectory(Path.Combine(DataDir, "Documents"));
            string folder = Path.GetDirectoryName(app.Location);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(Path.Combine(folder, "Resources")))
            {
                folder = AppContext.BaseDirectory;
            }
            Resources = new ResourceTable(app, folder);
            Permissions.Load();
            Type appType = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null && typeof(Application).IsAssignableFrom(t));
            Type mainType = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            // As on the device, an exception in OnCreate reaches the UI loop (Errors) instead of the caller.
            Post(() =>
            {
                Application = appType != null ? (Application)Create(appType) : new Application();
                Application.OnCreate();
            });
            // A launch is the phone being switched on: the manifest receivers hear BOOT_COMPLETED before the first screen.
            Broadcasts.Send(null, new Intent("android.intent.action.BOOT_COMPLETED"));
            Post(() =>
            {
                if (mainType != null)
                {
                    Intent intent = new Intent(Application, mainType);
                    intent.SetAction("android.intent.action.MAIN");
                    intent.AddFlags(ActivityFlags.NewTask);
                    ActivityStack.Start(Application, intent, -1, null);
                }
            });
            WaitIdle();
        }

        /// <summary>Queues an action on the UI thread.</summary>
        public static void Post(Action a)
        {
            MainThread.Enqueue(a);
        }

        /// <summary>Queues an action on the UI thread after a delay.</summary>
        public static void PostDelayed(Action a, long delayMillis)
        {
            MainThread.EnqueueDelayed(a, delayMillis);
        }

        /// <summary>Runs an action on the UI thread and waits for it (exceptions reach the caller).</summary>
        public static void Run(Action a)
        {
            MainThread.Run(a);
        }

        public static T Run<T>(Func<T> f)
        {
            T result = default(T);
            MainThread.Run(() => result = f());
            return result;
        }

        /// <summary>
        /// Waits until the UI thread is idle: nothing queued or running, no async void method of the UI still awaiting,
        /// no delayed post due within the wait, and the thread pool quiet, for a short settle time. Returns false on timeout.
        /// </summary>
        public static bool WaitIdle(int ms = 5000)
        {
            if (IsUiThread)
            {
                return false;
            }
            DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
            // A host's own timers (a test runner's) complete a thread-pool item now and then: a quiet
            // window of 300 ms allows six of them; the app's background work completes many.
            long quietBase = ThreadPool.CompletedWorkItemCount;
            DateTime quietSince = DateTime.UtcNow;
            while (DateTime.UtcNow < end)
            {
                Thread.Sleep(20);
                long nowCompleted = ThreadPool.CompletedWorkItemCount;
                DateTime? next = MainThread.NextDelayed;
                bool idle = MainThread.IsQueueEmpty && MainThread.Operations <= 0 && ThreadPool.PendingWorkItemCount == 0
                    && nowCompleted - quietBase <= 6 && (next == null || next > end);
                if (!idle)
                {
                    quietSince = DateTime.UtcNow;
                    quietBase = nowCompleted;
                }
                else if ((DateTime.UtcNow - quietSince).TotalMilliseconds >= 300)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The Back key: leaves another app's screen (cancel), else cancels the top dialog, else the activity's OnBackPressed.</summary>
        public static void Back()
        {
            if (PendingExternal != null)
            {
                CancelExternal();
                return;
            }
            Run(() =>
            {
                if (!Dialog.StandInBack())
                {
                    ActivityStack.Top?.OnBackPressed();
                }
            });
        }

        /// <summary>The permissions of the pending runtime permission request (null when none).</summary>
        public static string[] PendingPermissions => Permissions.Pending?.Names;

        /// <summary>Answers the pending permission request: grant or deny all it asks.</summary>
        public static void AnswerPermissions(bool grant)
        {
            Permissions.Answer(grant);
        }

        /// <summary>Whether the user has granted a runtime permission.</summary>
        public static bool IsGranted(string permission)
        {
            return Permissions.IsGranted(permission);
        }

        /// <summary>An intent for another app (camera, picker, chooser, settings, viewer) waiting for the console's answer (null when none).</summary>
        public static Intent PendingExternal => ActivityStack.PendingExternal?.Intent;

        /// <summary>Answers the pending intent with a file: the camera copies it to EXTRA_OUTPUT, a picker returns its Uri.</summary>
        public static void AnswerExternal(string file)
        {
            ActivityStack.AnswerExternal(file);
        }

        /// <summary>The other app is left with Back: the caller gets Result.Canceled.</summary>
        public static void CancelExternal()
        {
            ActivityStack.CancelExternal();
        }

        /// <summary>A folder under DataDir (created), as a Java.IO.File.</summary>
        public static Java.IO.File Folder(string relative)
        {
            string path = Path.Combine(DataDir ?? Path.GetFullPath(".device"), relative);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        /// <summary>Creates an app class (activity, service, receiver, application) as Android would.</summary>
        public static object Create(Type type)
        {
            ConstructorInfo plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (plain != null)
            {
                return plain.Invoke(null);
            }
            ConstructorInfo peer = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null);
            if (peer != null)
            {
                return peer.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer });
            }
            throw new MissingMethodException(type.FullName + " has no constructor Android can call");
        }

        /// <summary>An exception reached the UI loop: Xamarin raises AndroidEnvironment.UnhandledExceptionRaiser, then the app dies.</summary>
        internal static void ReportUnhandled(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null)
            {
                e = t.InnerException;
            }
            lock (Errors)
            {
                Errors.Add(e);
            }
            Console.Error.WriteLine("[phone] unhandled: " + e);
            try
            {
                Android.Runtime.AndroidEnvironment.Raise(e);
            }
            catch (Exception inner)
            {
                Console.Error.WriteLine("[phone] unhandled in the handler: " + inner);
            }
        }

        internal static void WriteLog(string level, string tag, string msg)
        {
            string line = DateTime.Now.ToString("HH:mm:ss.fff") + " " + level + "/" + tag + ": " + msg;
            lock (Log)
            {
                Log.Add(line);
                if (DataDir != null)
                {
                    try
                    {
                        File.AppendAllText(Path.Combine(DataDir, "logcat.txt"), line + "\n");
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }
    }
}
