// Stand-in for the phone (the device's screen): launches the app on the Android host stand-in and drives it from stdin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Device
{
    /// <summary>A console mistake (unknown command, id, row ...): one error line, then the next command.</summary>
    public sealed class CommandException : Exception
    {
        public CommandException(string message) : base(message)
        {
        }
    }

    public static class Program
    {
        private static string lastScreen;
        private static string lastPermission;
        private static Intent lastExternal;
        private static bool lastScan;
        private static int toasts;
        private static int snackbars;
        private static int notifications;
        private static int errors;

        public static int Main(string[] args)
        {
            string data = ".device/";
            string proxy = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    data = args[++i];
                }
                else if (args[i] == "--proxy" && i + 1 < args.Length)
                {
                    proxy = args[++i];
                }
                else
                {
                    Console.Error.WriteLine("usage: Device [--data DIR] [--proxy URL]   (commands on standard input)");
                    return 2;
                }
            }
            if (proxy != null)
            {
                // The phone's network proxy setting: every HttpClient of the app goes through it.
                System.Net.Http.HttpClient.DefaultProxy = new WebProxy(proxy);
            }
            Launch(data);
            string line;
            while ((line = Console.ReadLine()) != null && Step(line))
            {
            }
            return 0;
        }

        /// <summary>Launches the app on the phone and shows its first screen.</summary>
        public static void Launch(string data)
        {
            try
            {
                Phone.Launch(Assembly.Load("SiProven.Droid"), data);
            }
            catch (Exception e) when (Phone.Application != null)
            {
                // The app threw in its Application or first activity's start: it crashed, the console still answers.
                Console.WriteLine("app error: " + e.GetType().FullName + ": " + e.Message);
                Phone.WaitIdle();
            }
            Show(true);
        }

        /// <summary>Runs one command line and shows what changed; false for quit.</summary>
        public static bool Step(string line)
        {
            line = line.Trim();
            if (line.Length == 0)
            {
                return true;
            }
            Console.WriteLine("> " + line);
            if (line == "quit")
            {
                return false;
            }
            try
            {
                Execute(line);
            }
            catch (CommandException e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            }
            Phone.WaitIdle();
            Show(line == "screen");
            return true;
        }

        private static void Execute(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words[0];
            string rest = line.Substring(command.Length).Trim();
            if (command == "wait")
            {
                Thread.Sleep((int)(Number(words, 1) * 1000));
                return;
            }
            // Found on the UI thread, then posted to it as the user's input would be, so that what the app throws
            // reaches the looper's unhandled-exception path (Phone.Errors, AndroidEnvironment.UnhandledExceptionRaiser).
            Action input = Phone.Run(() => Input(command, words, rest));
            Phone.Post(input);
        }

        private static Action Hook(string command, string[] words, string rest)
        {
            switch (command)
            {
                case "grant":
                case "deny":
                    if (Phone.PendingPermissions == null)
                    {
                        throw new CommandException("no permission request is pending");
                    }
                    return () => Phone.AnswerPermissions(command == "grant");
                case "gps":
                    double lat = Number(words, 1);
                    double lon = Number(words, 2);
                    return () => SystemServices.SetLocation(lat, lon);
                case "location":
                    bool on = Word(words, 1, "on", "off") == "on";
                    return () => SystemServices.SetLocationEnabled(on);
                case "network":
                    string kind = Word(words, 1, "wifi", "mobile", "off");
                    return () => SystemServices.SetNetwork(kind);
                case "camera":
                case "pick":
                    if (Phone.PendingExternal == null)
                    {
                        throw new CommandException("no other app's intent is pending");
                    }
                    if (!System.IO.File.Exists(rest))
                    {
                        throw new CommandException("no such file: " + rest);
                    }
                    return () => Phone.AnswerExternal(rest);
                case "cancel":
                    if (Phone.PendingExternal != null)
                    {
                        return Phone.CancelExternal;
                    }
                    if (SystemServices.PendingScan)
                    {
                        return () => SystemServices.AnswerScan(null);
                    }
                    throw new CommandException("no other app's intent is pending");
                case "scan":
                    if (!SystemServices.PendingScan)
                    {
                        throw new CommandException("no barcode scan is pending");
                    }
                    return () => SystemServices.AnswerScan(rest);
                case "crash":
                    // A fault of the app's code on the UI thread: the host's unhandled-exception path.
                    return () => throw new InvalidOperationException(rest);
                case "alarms":
                    return () => Console.WriteLine("fired " + SystemServices.FirePending());
                case "launch":
                    {
                        // The app's launcher icon, once the app has closed its last screen.
                        if (Phone.CurrentActivity != null)
                        {
                            throw new CommandException("the app is on the screen");
                        }
                        Type main = Phone.AppAssembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                        return () => Phone.Application.StartActivity(new Intent(Phone.Application, main).SetAction("android.intent.action.MAIN").AddFlags(ActivityFlags.NewTask));
                    }
                default:
                    return null;
            }
        }

        private static Action Input(string command, string[] words, string rest)
        {
            Action hook = Hook(command, words, rest);
            if (hook != null)
            {
                return hook;
            }
            switch (command)
            {
                case "screen":
                    return () => { };
                case "tap":
                    if (Arg(words, 1) == "snackbar")
                    {
                        // The action of the latest snackbar still shown.
                        Android.Support.Design.Widget.Snackbar bar = Android.Support.Design.Widget.Snackbar.Shown.LastOrDefault(b => b.IsShown && b.ActionText != null)
                            ?? throw new CommandException("no snackbar with an action is shown");
                        return () => bar.PerformAction();
                    }
                    return Shown(Find(words, 1), v => v.StandInTap());
                case "longpress":
                    return Shown(Find(words, 1), v => v.StandInLongPress());
                case "type":
                    {
                        TextView field = Find(words, 1) as TextView ?? throw new CommandException(words[1] + " is not a text field");
                        string text = rest.Substring(words[1].Length).Trim();
                        return Shown(field, v =>
                        {
                            field.RequestFocus();
                            field.Text = text;
                        });
                    }
                case "check":
                    return Shown(Find(words, 1) as CompoundButton ?? throw new CommandException(words[1] + " is not a check box or radio button"),
                        v => v.StandInTap());
                case "set":
                    return Set(Find(words, 1), Arg(words, 2));
                case "refresh":
                    return Shown(Find(words, 1) as Android.Support.V4.Widget.SwipeRefreshLayout ?? throw new CommandException(words[1] + " is not a pull-to-refresh layout"),
                        v => v.StandInRefresh());
                case "item":
                case "longitem":
                    return Row(command == "longitem", Find(words, 1), (int)Number(words, 2), words.Length > 3 ? Id(words[3]) : 0);
                case "menuitem":
                    {
                        StandInMenu menu = StandInContextMenu.Showing ?? throw new CommandException("no context menu is open");
                        StandInMenuItem item = menu.StandInFind(rest) ?? throw new CommandException("no menu item " + rest);
                        return () => item.StandInClick();
                    }
                case "menu":
                    return Menu(Arg(words, 1));
                case "button":
                    {
                        AlertDialog dialog = ScreenText.TopDialog() as AlertDialog ?? throw new CommandException("no dialog with buttons is open");
                        string which = Word(words, 1, "positive", "negative", "neutral");
                        DialogButtonType type = which == "positive" ? DialogButtonType.Positive : which == "negative" ? DialogButtonType.Negative : DialogButtonType.Neutral;
                        Button button = dialog.GetButton((int)type);
                        if (button == null || button.Visibility != ViewStates.Visible)
                        {
                            throw new CommandException("the dialog has no " + which + " button");
                        }
                        return () => dialog.StandInPress(type);
                    }
                case "choose":
                    {
                        AlertDialog dialog = ScreenText.TopDialog() as AlertDialog;
                        if (dialog?.ListView == null)
                        {
                            throw new CommandException("no dialog with a list is open");
                        }
                        List<int> rows = new List<int>();
                        for (int i = 1; i < Math.Max(2, words.Length); i++)
                        {
                            int n = (int)Number(words, i);
                            if (n < 0 || n >= dialog.ListView.Count)
                            {
                                throw new CommandException("no list item " + n);
                            }
                            rows.Add(n);
                        }
                        return () => rows.ForEach(n => dialog.StandInChoose(n));
                    }
                case "back":
                    return () =>
                    {
                        if (StandInContextMenu.Showing != null)
                        {
                            StandInContextMenu.Showing.Close();
                        }
                        else if (!Dialog.StandInBack())
                        {
                            Phone.Back();
                        }
                    };
                case "draw":
                    {
                        View pad = Find(words, 1);
                        List<float[]> points = new List<float[]>();
                        for (int i = 2; i < words.Length; i++)
                        {
                            string[] xy = words[i].Split(',');
                            if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                                || !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                            {
                                throw new CommandException("a point is X,Y: " + words[i]);
                            }
                            points.Add(new[] { x, y });
                        }
                        if (points.Count < 2)
                        {
                            throw new CommandException("draw needs at least two points");
                        }
                        return Shown(pad, v =>
                        {
                            for (int i = 0; i < points.Count; i++)
                            {
                                MotionEventActions action = i == 0 ? MotionEventActions.Down : i == points.Count - 1 ? MotionEventActions.Up : MotionEventActions.Move;
                                v.StandInTouch(action, points[i][0], points[i][1]);
                            }
                        });
                    }
                case "itemtype":
                    {
                        // Types into the text field ID of row N of a list: itemtype LIST N ID TEXT.
                        View list = Find(words, 1);
                        int n = (int)Number(words, 2);
                        Android.Support.V7.Widget.RecyclerView recycler = list as Android.Support.V7.Widget.RecyclerView ?? throw new CommandException(words[1] + " is not a list");
                        View row = n >= 0 && n < recycler.StandInRows.Count ? recycler.StandInRows[n].ItemView : throw new CommandException(words[1] + " has no row " + n);
                        TextView field = ScreenText.FindIn(row, Id(Arg(words, 3))) as TextView ?? throw new CommandException("row " + n + " has no text field " + words[3]);
                        string text = words.Length > 4 ? string.Join(" ", words.Skip(4)) : string.Empty;
                        return Shown(field, v =>
                        {
                            field.RequestFocus();
                            field.Text = text;
                        });
                    }
                default:
                    throw new CommandException("unknown command: " + command);
            }
        }

        private static Action Shown<T>(T view, Action<T> act) where T : View
        {
            if (!view.IsShown)
            {
                throw new CommandException(ScreenText.Name(view) + " is not shown");
            }
            if (!view.Enabled)
            {
                throw new CommandException(ScreenText.Name(view) + " is disabled");
            }
            return () => act(view);
        }

        private static Action Set(View view, string value)
        {
            switch (view)
            {
                case DatePicker date:
                    if (!DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day))
                    {
                        throw new CommandException("a date is yyyy-MM-dd");
                    }
                    return Shown(date, v => v.StandInSet(day));
                case TimePicker time:
                    if (!DateTime.TryParseExact(value, "HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime hour))
                    {
                        throw new CommandException("a time is HH:mm");
                    }
                    return Shown(time, v => v.StandInSet(hour.Hour, hour.Minute));
                case NumberPicker number:
                    if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n))
                    {
                        throw new CommandException("a number picker takes a whole number");
                    }
                    return Shown(number, v => v.StandInSet(n));
                default:
                    throw new CommandException(ScreenText.Name(view) + " is not a date, time or number picker");
            }
        }

        private static Action Row(bool longPress, View list, int n, int id)
        {
            View row;
            if (list is Android.Support.V7.Widget.RecyclerView recycler)
            {
                row = n >= 0 && n < recycler.StandInRows.Count ? recycler.StandInRows[n].ItemView : null;
            }
            else if (list is AutoCompleteTextView auto && id == 0 && !longPress)
            {
                return Shown(auto, v => v.StandInChoose(n));
            }
            else if (list is AdapterView adapter)
            {
                row = n >= 0 && n < adapter.StandInRows.Count ? adapter.StandInRows[n] : null;
                if (row != null && id == 0)
                {
                    if (adapter is AbsSpinner && !longPress)
                    {
                        return Shown(adapter, v => v.StandInSelect(n));
                    }
                    return Shown(adapter, v =>
                    {
                        if (longPress)
                        {
                            v.StandInItemLongClick(n);
                        }
                        else
                        {
                            v.StandInItemClick(n);
                        }
                    });
                }
            }
            else
            {
                throw new CommandException(ScreenText.Name(list) + " is not a list");
            }
            if (row == null)
            {
                throw new CommandException(ScreenText.Name(list) + " has no row " + n);
            }
            View target = id == 0 ? row : ScreenText.FindIn(row, id) ?? throw new CommandException("row " + n + " has no view with that id");
            return longPress ? Shown(target, v => v.StandInLongPress()) : Shown(target, v => v.StandInTap());
        }

        private static Action Menu(string name)
        {
            Activity activity = Phone.CurrentActivity ?? throw new CommandException("no activity is shown");
            if (name == "home")
            {
                // The toolbar's navigation (home / up) button: its own listener, else OnOptionsItemSelected with android.R.id.home.
                List<Android.Support.V7.Widget.Toolbar> toolbars = ScreenText.All(activity.StandInContentView).OfType<Android.Support.V7.Widget.Toolbar>().ToList();
                IMenuItem home = new StandInMenu(activity).Add(0, Android.Resource.Id.Home, 0, "home");
                return () =>
                {
                    if (!toolbars.Any(t => t.IsShown && t.StandInNavigationClick()))
                    {
                        activity.StandInSelectMenuItem(home);
                    }
                };
            }
            foreach (StandInMenu menu in ScreenText.Menus(activity))
            {
                StandInMenuItem item = menu.StandInFind(name);
                if (item == null)
                {
                    continue;
                }
                if (!item.IsEnabled)
                {
                    throw new CommandException("menu item " + name + " is disabled");
                }
                bool options = menu == activity.StandInOptionsMenu;
                return () =>
                {
                    if (!menu.StandInClick(item) && options)
                    {
                        activity.StandInSelectMenuItem(item);
                    }
                };
            }
            throw new CommandException("no menu item " + name);
        }

        private static View Find(string[] words, int index)
        {
            int id = Id(Arg(words, index));
            return ScreenText.Find(id) ?? throw new CommandException("no view " + words[index] + " on the screen");
        }

        private static int Id(string name)
        {
            int id = Phone.Resources.GetId(name);
            if (id == 0)
            {
                throw new CommandException("unknown id: " + name);
            }
            return id;
        }

        private static string Arg(string[] words, int index)
        {
            if (index >= words.Length)
            {
                throw new CommandException(words[0] + ": missing argument");
            }
            return words[index];
        }

        private static string Word(string[] words, int index, params string[] allowed)
        {
            string word = Arg(words, index);
            if (!allowed.Contains(word))
            {
                throw new CommandException(words[0] + " takes " + string.Join("|", allowed));
            }
            return word;
        }

        private static double Number(string[] words, int index)
        {
            if (!double.TryParse(Arg(words, index), NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
            {
                throw new CommandException("not a number: " + words[index]);
            }
            return value;
        }

        private static void Show(bool screen)
        {
            try
            {
                Report(screen);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: cannot read the screen: " + e.GetType().Name + ": " + e.Message);
            }
        }

        /// <summary>Prints what changed: the screen, toasts, snackbars, notifications, requests waiting for the user, errors.</summary>
        private static void Report(bool screen)
        {
            string text = Phone.Run(() => ScreenText.Render());
            if (screen || text != lastScreen)
            {
                Console.Write(text);
                lastScreen = text;
            }
            foreach (string toast in New(Toast.Shown, ref toasts))
            {
                Console.WriteLine("toast: " + toast);
            }
            foreach (Android.Support.Design.Widget.Snackbar bar in New(Android.Support.Design.Widget.Snackbar.Shown, ref snackbars))
            {
                Console.WriteLine("snackbar: " + bar.Text + (string.IsNullOrEmpty(bar.ActionText) ? string.Empty : " [" + bar.ActionText + "]"));
            }
            foreach (string notification in New(SystemServices.Notifications, ref notifications))
            {
                Console.WriteLine("notification: " + notification);
            }
            string[] asked = Phone.PendingPermissions;
            string permission = asked == null ? null : string.Join(", ", asked);
            if (permission != null && permission != lastPermission)
            {
                Console.WriteLine("permission request: " + permission + "   (grant | deny)");
            }
            lastPermission = permission;
            Intent external = Phone.PendingExternal;
            if (external != null && external != lastExternal)
            {
                Intent target = external.StandInTarget;
                Console.WriteLine("other app: " + target.Action + (target.Type == null ? string.Empty : " " + target.Type)
                    + "   (camera FILE | pick FILE | cancel)");
            }
            lastExternal = external;
            bool scan = SystemServices.PendingScan;
            if (scan && !lastScan)
            {
                Console.WriteLine("barcode scanner open   (scan TEXT | cancel)");
            }
            lastScan = scan;
            foreach (Exception e in New(Phone.Errors, ref errors))
            {
                string at = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? string.Empty;
                Console.WriteLine("app error: " + e.GetType().FullName + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : string.Empty));
            }
        }

        private static List<T> New<T>(List<T> list, ref int seen)
        {
            lock (list)
            {
                List<T> added = list.Skip(seen).ToList();
                seen = list.Count;
                return added;
            }
        }
    }
}
