// Stand-in for the Android host (Android.Views.MenuInflater): fills an IMenu from the app's menu XML.
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.StandIn;

namespace Android.Views
{
    public partial class MenuInflater : Java.Lang.Object
    {
        private readonly Context context;

        public MenuInflater(Context context)
        {
            this.context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            string path = Phone.Resources.GetMenuPath(menuRes);
            if (path == null)
            {
                throw new Android.Content.Res.Resources.NotFoundException("Menu resource ID #0x" + menuRes.ToString("x"));
            }
            AddItems(XDocument.Load(path).Root, menu, 0);
        }

        private void AddItems(XElement parent, IMenu menu, int groupId)
        {
            ResourceTable resources = Phone.Resources;
            foreach (XElement element in parent.Elements())
            {
                XmlAttributes attrs = new XmlAttributes(element);
                if (element.Name.LocalName == "group")
                {
                    // Only the group's id is used here; Android also applies its visible, enabled
                    // and checkableBehavior.
                    AddItems(element, menu, resources.Resolve(attrs.Get("id")));
                    continue;
                }
                // A submenu nested in an item is never built here, unlike Android.
                if (element.Name.LocalName != "item")
                {
                    continue;
                }
                int.TryParse(attrs.Get("orderInCategory"), out int order);
                IMenuItem item = menu.Add(groupId, resources.Resolve(attrs.Get("id")), order, resources.Text(attrs.Get("title")) ?? "");
                int icon = resources.Resolve(attrs.Get("icon"));
                if (icon != 0)
                {
                    item.SetIcon(icon);
                }
                if (attrs.Get("visible") == "false")
                {
                    item.SetVisible(false);
                }
                if (attrs.Get("enabled") == "false")
                {
                    item.SetEnabled(false);
                }
                if (attrs.Get("checkable") == "true")
                {
                    item.SetCheckable(true);
                }
                if (attrs.Get("checked") == "true")
                {
                    item.SetChecked(true);
                }
                string show = attrs.Get("showAsAction");
                if (show != null)
                {
                    ShowAsAction flags = ShowAsAction.Never;
                    foreach (string part in show.Split('|'))
                    {
                        switch (part.Trim())
                        {
                            case "ifRoom":
                                flags |= ShowAsAction.IfRoom;
                                break;
                            case "always":
                                flags |= ShowAsAction.Always;
                                break;
                            case "withText":
                                flags |= ShowAsAction.WithText;
                                break;
                            case "collapseActionView":
                                flags |= ShowAsAction.CollapseActionView;
                                break;
                        }
                    }
                    item.SetShowAsAction(flags);
                }
                string actionView = attrs.Get("actionViewClass");
                if (actionView != null)
                {
                    System.Type type = LayoutInflater.Resolve(actionView);
                    ConstructorInfo constructor = type?.GetConstructor(new[] { typeof(Context) });
                    if (constructor != null)
                    {
                        item.SetActionView((View)constructor.Invoke(new object[] { context }));
                        // Without collapseActionView the action view stands in the bar in place of the item (the console
                        // reaches it by the item's id).
                        if ((item as Android.StandIn.StandInMenuItem)?.StandInShowAsAction.HasFlag(ShowAsAction.CollapseActionView) == false)
                        {
                            item.ActionView.Id = item.ItemId;
                            item.ExpandActionView();
                        }
                    }
                }
            }
        }
    }
}
