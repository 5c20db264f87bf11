// Stand-in for the phone (the device's screen): what the console shows of the app's screen, and where it finds a view on it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Device
{
    public static class ScreenText
    {
        /// <summary>The dialog on top, or null.</summary>
        public static Dialog TopDialog()
        {
            lock (Dialog.Showing)
            {
                return Dialog.Showing.LastOrDefault();
            }
        }

        /// <summary>A view by id: in the open dialog first, then the activity's content, then the menus' expanded action views.</summary>
        public static View Find(int id)
        {
            // Dialogs are searched before the activity's content here, unlike Android's
            // Activity.findViewById, which looks only in the activity's own window and never
            // inside a dialog's.
            List<View> roots = new List<View>();
            Dialog dialog = TopDialog();
            if (dialog is AlertDialog alert)
            {
                roots.Add(alert.StandInView);
                roots.Add(alert.ListView);
            }
            roots.Add(dialog?.StandInContentView);
            Activity activity = Phone.CurrentActivity;
            roots.Add(activity?.StandInContentView);
            if (activity != null)
            {
                roots.AddRange(Menus(activity).SelectMany(m => m.Items).Where(i => i.IsActionViewExpanded).Select(i => i.ActionView));
            }
            return roots.Where(r => r != null).Select(r => FindIn(r, id)).FirstOrDefault(v => v != null);
        }

        /// <summary>The view with that id under root, a shown one first.</summary>
        public static View FindIn(View root, int id)
        {
            // A match that is shown wins over an earlier hidden one here, unlike Android's
            // findViewById, which returns the first match in tree order whether it is shown or
            // not.
            View first = null;
            foreach (View v in All(root))
            {
                if (v.Id == id)
                {
                    if (v.IsShown)
                    {
                        return v;
                    }
                    first = first ?? v;
                }
            }
            return first;
        }

        /// <summary>The menus of the screen: the options menu, then the toolbars' and navigation drawers' menus.</summary>
        public static List<StandInMenu> Menus(Activity activity)
        {
            List<StandInMenu> menus = new List<StandInMenu>();
            if (activity.StandInOptionsMenu is StandInMenu options)
            {
                menus.Add(options);
            }
            foreach (View v in All(activity.StandInContentView))
            {
                if (OwnMenu(v) is StandInMenu menu)
                {
                    menus.Add(menu);
                }
            }
            return menus;
        }

        public static string Name(View v)
        {
            return (v.Id > 0 ? Phone.Resources.GetName(v.Id) : null) ?? v.GetType().Name;
        }

        /// <summary>The screen: activity, visible views, open dialogs, context menu, options menu.</summary>
        public static string Render()
        {
            StringBuilder sb = new StringBuilder();
            Activity activity = Phone.CurrentActivity;
            Android.Support.V7.App.ActionBar bar = (activity as Android.Support.V7.App.AppCompatActivity)?.SupportActionBar;
            string title = bar != null && bar.StandInShowTitle && !string.IsNullOrEmpty(bar.Title) ? " " + Quote(bar.Title) : string.Empty;
            sb.AppendLine("[" + (activity == null ? "no activity" : activity.GetType().Name) + title + "]");
            if (activity != null)
            {
                Tree(sb, activity.StandInContentView, 1);
                if (activity.StandInOptionsMenu is StandInMenu options && options.HasVisibleItems)
                {
                    MenuLine(sb, "options menu", options, 1);
                }
            }
            List<Dialog> dialogs;
            lock (Dialog.Showing)
            {
                dialogs = Dialog.Showing.ToList();
            }
            foreach (Dialog dialog in dialogs)
            {
                sb.AppendLine("  dialog " + dialog.GetType().Name + (string.IsNullOrEmpty(dialog.StandInTitle) ? string.Empty : " " + Quote(dialog.StandInTitle)));
                if (dialog is AlertDialog alert)
                {
                    if (!string.IsNullOrEmpty(alert.StandInMessage))
                    {
                        sb.AppendLine("    message " + Quote(alert.StandInMessage));
                    }
                    if (dialog is ProgressDialog progress && !progress.Indeterminate)
                    {
                        sb.AppendLine("    progress " + progress.Progress + "/" + progress.Max);
                    }
                    ListRows(sb, alert, 2);
                    Tree(sb, alert.StandInView, 2);
                }
                Tree(sb, dialog.StandInContentView, 2);
                if (dialog is AlertDialog withButtons)
                {
                    List<string> buttons = new List<string>();
                    foreach (DialogButtonType type in new[] { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral })
                    {
                        Button button = withButtons.GetButton((int)type);
                        if (button != null && button.Visibility == ViewStates.Visible)
                        {
                            buttons.Add(type.ToString().ToLowerInvariant() + " " + Quote(button.Text) + (button.Enabled ? string.Empty : " disabled"));
                        }
                    }
                    if (buttons.Count > 0)
                    {
                        sb.AppendLine("    buttons: " + string.Join(" | ", buttons));
                    }
                }
            }
            if (StandInContextMenu.Showing is StandInMenu context)
            {
                MenuLine(sb, "context menu", context, 1);
            }
            return sb.ToString();
        }

        private static void ListRows(StringBuilder sb, AlertDialog alert, int depth)
        {
            if (alert.ListView == null)
            {
                return;
            }
            for (int i = 0; i < alert.ListView.Count; i++)
            {
                string mark = alert.StandInChoiceMode == "single" ? (alert.StandInCheckedItem == i ? "(o) " : "( ) ")
                    : alert.StandInChoiceMode == "multi" && alert.StandInCheckedItems != null ? (alert.StandInCheckedItems[i] ? "[x] " : "[ ] ") : string.Empty;
                string text = alert.StandInItems != null && i < alert.StandInItems.Length ? Quote(alert.StandInItems[i])
                    : i < alert.ListView.StandInRows.Count ? RowText(alert.ListView.StandInRows[i]) : string.Empty;
                sb.Append(' ', depth * 2).AppendLine("[" + i + "] " + mark + text);
            }
        }

        private static void Tree(StringBuilder sb, View v, int depth)
        {
            if (v == null || v.Visibility != ViewStates.Visible)
            {
                return;
            }
            string line = Describe(v);
            if (line != null)
            {
                sb.Append(' ', depth * 2).AppendLine(line);
                depth++;
            }
            if (OwnMenu(v) is StandInMenu menu && menu.HasVisibleItems)
            {
                MenuLine(sb, "menu", menu, depth);
            }
            if (v is Android.Support.V7.Widget.RecyclerView recycler)
            {
                for (int i = 0; i < recycler.StandInRows.Count; i++)
                {
                    sb.Append(' ', depth * 2).AppendLine("[" + i + "] " + RowText(recycler.StandInRows[i].ItemView));
                }
                return;
            }
            if (v is AdapterView list)
            {
                if (!(list is AbsSpinner))
                {
                    for (int i = 0; i < list.StandInRows.Count; i++)
                    {
                        sb.Append(' ', depth * 2).AppendLine("[" + i + "] " + RowText(list.StandInRows[i]));
                    }
                }
                return;
            }
            if (v is ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    Tree(sb, group.GetChildAt(i), depth);
                }
            }
        }

        /// <summary>"id Kind details", or null for a view with neither id nor anything to show (its children go one level up).</summary>
        private static string Describe(View v)
        {
            List<string> parts = new List<string>();
            if (v is CompoundButton compound)
            {
                parts.Add(compound.Checked ? "[x]" : "[ ]");
            }
            if (v is TextView text)
            {
                if (!string.IsNullOrEmpty(text.Text))
                {
                    parts.Add(Quote(text.Text));
                }
                else if (!string.IsNullOrEmpty(text.Hint))
                {
                    parts.Add("hint " + Quote(text.Hint));
                }
                if (!string.IsNullOrEmpty(text.Error))
                {
                    parts.Add("error " + Quote(text.Error));
                }
            }
            if (v is ImageView image && !string.IsNullOrEmpty(image.StandInSource))
            {
                parts.Add("image " + image.StandInSource);
            }
            if (v is Android.Support.V7.Widget.Toolbar toolbar && !string.IsNullOrEmpty(toolbar.Title))
            {
                parts.Add(Quote(toolbar.Title));
            }
            if (v is AbsSpinner spinner && spinner.SelectedItem != null)
            {
                parts.Add(Quote(spinner.SelectedItem.ToString()));
            }
            if (v is ProgressBar bar && !bar.Indeterminate)
            {
                parts.Add(bar.Progress + "/" + bar.Max);
            }
            if (v is DatePicker date)
            {
                parts.Add(new DateTime(date.Year, date.Month + 1, date.DayOfMonth).ToString("yyyy-MM-dd"));
            }
            if (v is TimePicker time)
            {
                parts.Add(time.Hour.ToString("00") + ":" + time.Minute.ToString("00"));
            }
            if (v is NumberPicker number)
            {
                parts.Add(number.Value.ToString());
            }
            if (!v.Enabled)
            {
                parts.Add("disabled");
            }
            string id = v.Id > 0 ? Phone.Resources.GetName(v.Id) : null;
            bool always = v is ProgressBar || v is AdapterView || v is Android.Support.V7.Widget.RecyclerView || OwnMenu(v) != null;
            if (id == null && parts.Count == 0 && !always)
            {
                return null;
            }
            return (id ?? "-") + " " + v.GetType().Name + (parts.Count > 0 ? " " + string.Join(" ", parts) : string.Empty);
        }

        /// <summary>The texts (and check marks, images) shown inside a list row.</summary>
        private static string RowText(View row)
        {
            List<string> parts = new List<string>();
            foreach (View v in All(row).Where(v => v.IsShown))
            {
                if (v is CompoundButton compound)
                {
                    parts.Add(compound.Checked ? "[x]" : "[ ]");
                }
                if (v is TextView text && !string.IsNullOrEmpty(text.Text))
                {
                    parts.Add(Quote(text.Text));
                }
                else if (v is ImageView image && !string.IsNullOrEmpty(image.StandInSource))
                {
                    parts.Add("image " + image.StandInSource);
                }
            }
            if (!row.Enabled)
            {
                parts.Add("disabled");
            }
            return parts.Count == 0 ? "(no text)" : string.Join(" ", parts);
        }

        private static void MenuLine(StringBuilder sb, string label, StandInMenu menu, int depth)
        {
            IEnumerable<string> items = menu.Items.Where(i => i.IsVisible).Select(i => i.Title
                + (i.IsCheckable ? (i.IsChecked ? " [x]" : " [ ]") : string.Empty) + (i.IsEnabled ? string.Empty : " (disabled)"));
            sb.Append(' ', depth * 2).AppendLine(label + ": " + string.Join(" | ", items));
            foreach (StandInMenuItem item in menu.Items.Where(i => i.IsVisible && i.IsActionViewExpanded))
            {
                Tree(sb, item.ActionView, depth + 1);
            }
        }

        /// <summary>The menu a view owns (a toolbar's, a navigation drawer's), or null.</summary>
        private static IMenu OwnMenu(View v)
        {
            if (v is Android.Support.V7.Widget.Toolbar toolbar)
            {
                return toolbar.Menu;
            }
            if (v is Android.Support.Design.Widget.NavigationView navigation)
            {
                return navigation.Menu;
            }
            return null;
        }

        public static IEnumerable<View> All(View root)
        {
            if (root == null)
            {
                yield break;
            }
            yield return root;
            if (root is ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    foreach (View v in All(group.GetChildAt(i)))
                    {
                        yield return v;
                    }
                }
            }
        }

        private static string Quote(string s)
        {
            return "\"" + (s ?? string.Empty).Replace("\r", string.Empty).Replace("\n", "\\n") + "\"";
        }
    }
}
