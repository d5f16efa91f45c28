// Stand-in for Android's options menu (IMenu, IMenuItem, MenuInflater): items read from the app's
// res/menu XML, each with its id and title. The host draws no menu.
using System.Collections.Generic;
using System.Xml.Linq;
using Android.Content;

namespace Android.Views
{
    public partial interface IMenu
    {
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
    }

    public partial interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; set; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
    }

    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<IMenuItem> items = new List<IMenuItem>();

        public IMenuItem FindItem(int id) => items.FirstOrDefault(i => i.ItemId == id);

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId, title);
            items.Add(item);
            return item;
        }
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int itemId, string title)
        {
            ItemId = itemId;
            Title = title;
        }

        public int ItemId { get; }

        public string Title { get; set; }

        public IMenuItem SetVisible(bool visible) => this;

        public IMenuItem SetEnabled(bool enabled) => this;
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
                menu.Add(0, resources.ReferenceId((string)element.Attribute(android + "id")), 0, resources.Resolve((string)element.Attribute(android + "title")));
            }
        }
    }
}
