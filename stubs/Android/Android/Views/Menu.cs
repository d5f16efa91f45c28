// Stand-in for Android's options menu (IMenu, IMenuItem, MenuInflater): items read from the app's
// res/menu XML, each with its id, title, visibility and an optional action view inflated from its
// android:actionLayout.
using System.Collections.Generic;
using System.Xml.Linq;
using Android.Content;

namespace Android.Views
{
    public partial interface IMenu
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        void Clear();
    }

    public partial interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; set; }
        View ActionView { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
    }

    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<IMenuItem> items = new List<IMenuItem>();

        public Menu(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public int Size() => items.Count;

        public IMenuItem GetItem(int index) => items[index];

        public IMenuItem FindItem(int id) => items.FirstOrDefault(i => i.ItemId == id);

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId, title, null);
            items.Add(item);
            return item;
        }

        internal void Add(IMenuItem item) => items.Add(item);

        public void Clear() => items.Clear();
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int itemId, string title, View actionView)
        {
            ItemId = itemId;
            Title = title;
            ActionView = actionView;
        }

        public int ItemId { get; }

        public string Title { get; set; }

        public View ActionView { get; }

        public bool IsVisible { get; private set; } = true;

        public bool IsEnabled { get; private set; } = true;

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public IMenuItem SetEnabled(bool enabled)
        {
            IsEnabled = enabled;
            return this;
        }
    }

    public partial class MenuInflater : Java.Lang.Object
    {
        private readonly Context context;

        public MenuInflater(Context context)
        {
            this.context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            XNamespace android = View.AndroidNamespace;
            var resources = context.Resources;
            foreach (var element in resources.LoadXml(menuRes).Root.Descendants("item"))
            {
                var actionLayout = resources.ReferenceId((string)element.Attribute(android + "actionLayout"));
                var actionView = actionLayout != 0 ? LayoutInflater.From(context).Inflate(actionLayout, null, false) : null;
                var item = new MenuItem(
                    resources.ReferenceId((string)element.Attribute(android + "id")),
                    resources.Resolve((string)element.Attribute(android + "title")),
                    actionView);
                item.SetVisible((string)element.Attribute(android + "visible") != "false");

                if (menu is Menu own)
                {
                    own.Add(item);
                }
                else
                {
                    menu.Add(0, item.ItemId, 0, item.Title);
                }
            }
        }
    }
}
