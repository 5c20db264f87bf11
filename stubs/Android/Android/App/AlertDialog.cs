// Stand-in for the Android host (Android.App.AlertDialog and its Builder): written from this app's calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public partial class AlertDialog : Dialog
    {
        private readonly Dictionary<int, Button> buttons = new Dictionary<int, Button>();
        private EventHandler<DialogClickEventArgs> listHandler;
        private EventHandler<DialogMultiChoiceClickEventArgs> multiHandler;

        protected AlertDialog(Context context) : base(context)
        {
            foreach (int which in new[] { (int)DialogButtonType.Positive, (int)DialogButtonType.Negative, (int)DialogButtonType.Neutral })
            {
                // Ids as android.R.id.button1/2/3.
                var button = new Button(context) { Id = 16908312 - which, Visibility = ViewStates.Gone };
                buttons[which] = button;
            }
        }

        /// <summary>
        /// The theme is ignored in this stub, unlike Android, which styles the dialog with it.
        /// </summary>
        protected AlertDialog(Context context, int themeResId) : this(context)
        {
        }

        protected AlertDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string StandInMessage { get; private set; }

        public Android.Graphics.Drawables.Drawable StandInIcon { get; private set; }

        /// <summary>The custom view set with SetView, or null.</summary>
        public View StandInView { get; private set; }

        /// <summary>"items", "single", "multi" or "adapter" when the dialog shows a list, else null.</summary>
        public string StandInChoiceMode { get; private set; }

        /// <summary>The texts of a string list (SetItems / SetSingleChoiceItems / SetMultiChoiceItems), or null.</summary>
        public string[] StandInItems { get; private set; }

        /// <summary>The checked state of a multi-choice list, or null.</summary>
        public bool[] StandInCheckedItems { get; private set; }

        /// <summary>The checked row of a single-choice list (-1 when none).</summary>
        public int StandInCheckedItem { get; private set; } = -1;

        /// <summary>The list (rows in ListView.StandInRows), or null when the dialog shows no list.</summary>
        public ListView ListView { get; private set; }

        /// <summary>The three buttons (positive, negative, neutral); a button without text is Gone.</summary>
        public Button GetButton(int whichButton)
        {
            return buttons.TryGetValue(whichButton, out Button button) ? button : null;
        }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = GetButton(whichButton);
            button.Text = text;
            button.Visibility = string.IsNullOrEmpty(text) ? ViewStates.Gone : ViewStates.Visible;
            button.SetOnClickListener(new StandInButtonListener(this, whichButton, handler));
        }

        public void SetMessage(string message)
        {
            StandInMessage = message;
        }

        public void SetMessage(Java.Lang.ICharSequence message)
        {
            StandInMessage = message?.ToString();
        }

        public void SetIcon(Android.Graphics.Drawables.Drawable icon)
        {
            StandInIcon = icon;
        }

        public void SetIcon(int resId)
        {
            StandInIcon = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, resId);
        }

        public void SetView(View view)
        {
            StandInView = view;
        }

        public override View FindViewById(int id)
        {
            View found = StandInView?.FindViewById(id) ?? base.FindViewById(id) ?? ListView?.FindViewById(id);
            if (found == null)
            {
                foreach (var button in buttons.Values)
                {
                    if (button.Id == id)
                    {
                        return button;
                    }
                }
            }
            return found;
        }

        /// <summary>A press on a dialog button (as DialogButtonType): nothing when it is hidden or disabled.</summary>
        public bool StandInPress(DialogButtonType which)
        {
            var button = GetButton((int)which);
            return button != null && button.Visibility == ViewStates.Visible && button.StandInTap();
        }

        /// <summary>A tap on row <paramref name="which"/> of the dialog's list.</summary>
        public bool StandInChoose(int which)
        {
            return ListView != null && ListView.StandInItemClick(which);
        }

        internal void StandInSetList(string mode, string[] items, IListAdapter adapter, int checkedItem, bool[] checkedItems,
            EventHandler<DialogClickEventArgs> handler, EventHandler<DialogMultiChoiceClickEventArgs> multi)
        {
            StandInChoiceMode = mode;
            StandInItems = items;
            StandInCheckedItem = checkedItem;
            StandInCheckedItems = checkedItems ?? (mode == "multi" && items != null ? new bool[items.Length] : null);
            listHandler = handler;
            multiHandler = multi;
            ListView = new ListView(Context);
            ListView.ChoiceMode = mode == "single" ? ChoiceMode.Single : mode == "multi" ? ChoiceMode.Multiple : ChoiceMode.None;
            ListView.ItemClick += (sender, e) => StandInListClick(e.Position);
            ListView.Adapter = adapter ?? new ArrayAdapter<string>(Context, 0, items ?? new string[0]);
            if (checkedItem >= 0)
            {
                ListView.SetItemChecked(checkedItem, true);
            }
            if (StandInCheckedItems != null)
            {
                for (int i = 0; i < StandInCheckedItems.Length; i++)
                {
                    ListView.SetItemChecked(i, StandInCheckedItems[i]);
                }
            }
        }

        private void StandInListClick(int which)
        {
            switch (StandInChoiceMode)
            {
                case "single":
                    StandInCheckedItem = which;
                    ListView.SetItemChecked(which, true);
                    listHandler?.Invoke(this, new DialogClickEventArgs(which));
                    break;
                case "multi":
                    bool isChecked = !StandInCheckedItems[which];
                    StandInCheckedItems[which] = isChecked;
                    ListView.SetItemChecked(which, isChecked);
                    multiHandler?.Invoke(this, new DialogMultiChoiceClickEventArgs(which, isChecked));
                    break;
                default:
                    listHandler?.Invoke(this, new DialogClickEventArgs(which));
                    Dismiss();
                    break;
            }
        }

        /// <summary>The default listener of a dialog button: runs the builder's handler, then dismisses.</summary>
        private sealed class StandInButtonListener : Java.Lang.Object, View.IOnClickListener
        {
            private readonly AlertDialog dialog;
            private readonly int which;
            private readonly EventHandler<DialogClickEventArgs> handler;

            public StandInButtonListener(AlertDialog dialog, int which, EventHandler<DialogClickEventArgs> handler)
            {
                this.dialog = dialog;
                this.which = which;
                this.handler = handler;
            }

            public void OnClick(View v)
            {
                handler?.Invoke(dialog, new DialogClickEventArgs(which));
                dialog.Dismiss();
            }
        }

        public partial class Builder : Java.Lang.Object
        {
            private string title;
            private string message;
            private Android.Graphics.Drawables.Drawable icon;
            private View view;
            private bool cancelable = true;
            private readonly List<(int Which, string Text, EventHandler<DialogClickEventArgs> Handler)> buttonSpecs = new List<(int, string, EventHandler<DialogClickEventArgs>)>();
            private string listMode;
            private string[] items;
            private IListAdapter adapter;
            private int checkedItem = -1;
            private bool[] checkedItems;
            private EventHandler<DialogClickEventArgs> listHandler;
            private EventHandler<DialogMultiChoiceClickEventArgs> multiHandler;
            private EventHandler dismissHandler;
            private EventHandler cancelHandler;

            public Builder(Context context)
            {
                Context = context;
            }

            /// <summary>
            /// The theme is ignored here too, while Android's builder applies it to the dialog it
            /// creates.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context)
            {
            }

            protected Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public Context Context { get; private set; }

            private string Text(int resId)
            {
                // Id 0 gives null in this stub, unlike Android, where looking up resource 0 throws
                // Resources.NotFoundException.
                return resId == 0 ? null : Context.GetString(resId);
            }

            public Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetTitle(int titleId)
            {
                return SetTitle(Text(titleId));
            }

            public Builder SetMessage(string message)
            {
                this.message = message;
                return this;
            }

            public Builder SetMessage(int messageId)
            {
                return SetMessage(Text(messageId));
            }

            public Builder SetIcon(Android.Graphics.Drawables.Drawable icon)
            {
                this.icon = icon;
                return this;
            }

            public Builder SetIcon(int iconId)
            {
                icon = iconId == 0 ? null : Android.Support.V4.Content.ContextCompat.GetDrawable(Context, iconId);
                return this;
            }

            public Builder SetView(View view)
            {
                this.view = view;
                return this;
            }

            public Builder SetView(int layoutResId)
            {
                view = LayoutInflater.From(Context).Inflate(layoutResId, null);
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                this.cancelable = cancelable;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttonSpecs.Add(((int)DialogButtonType.Positive, text, handler));
                return this;
            }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetPositiveButton(Text(textId), handler);
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttonSpecs.Add(((int)DialogButtonType.Negative, text, handler));
                return this;
            }

            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetNegativeButton(Text(textId), handler);
            }

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttonSpecs.Add(((int)DialogButtonType.Neutral, text, handler));
                return this;
            }

            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetNeutralButton(Text(textId), handler);
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                listMode = "items";
                this.items = items;
                listHandler = handler;
                return this;
            }

            public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetItems(Android.StandIn.Phone.Resources.GetStringArray(itemsId), handler);
            }

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                listMode = "single";
                this.items = items;
                this.checkedItem = checkedItem;
                listHandler = handler;
                return this;
            }

            public Builder SetSingleChoiceItems(IListAdapter adapter, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                listMode = "single";
                this.adapter = adapter;
                this.checkedItem = checkedItem;
                listHandler = handler;
                return this;
            }

            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> handler)
            {
                listMode = "multi";
                this.items = items;
                this.checkedItems = checkedItems;
                multiHandler = handler;
                return this;
            }

            public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler)
            {
                listMode = "adapter";
                this.adapter = adapter;
                listHandler = handler;
                return this;
            }

            public Builder SetOnDismissListener(EventHandler handler)
            {
                dismissHandler = handler;
                return this;
            }

            public Builder SetOnCancelListener(EventHandler handler)
            {
                cancelHandler = handler;
                return this;
            }

            public virtual AlertDialog Create()
            {
                var dialog = new AlertDialog(Context);
                dialog.SetTitle(title);
                dialog.SetMessage(message);
                dialog.SetIcon(icon);
                dialog.SetView(view);
                dialog.SetCancelable(cancelable);
                foreach (var spec in buttonSpecs)
                {
                    dialog.SetButton(spec.Which, spec.Text, spec.Handler);
                }
                if (listMode != null)
                {
                    if (listMode == "multi" && checkedItems != null)
                    {
                        checkedItems = (bool[])checkedItems.Clone();
                    }
                    dialog.StandInSetList(listMode, items, adapter, checkedItem, checkedItems, listHandler, multiHandler);
                }
                if (dismissHandler != null)
                {
                    dialog.DismissEvent += dismissHandler;
                }
                if (cancelHandler != null)
                {
                    dialog.CancelEvent += cancelHandler;
                }
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
