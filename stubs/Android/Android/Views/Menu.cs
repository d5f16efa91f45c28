// Stand-in for Android's options menu (IMenu, IMenuItem, MenuInflater): items read from the app's
// res/menu XML, each with its id, title and visible and enabled state. The host draws no menu; a
// user's pick of an item goes to the menu's owner (the activity's OnOptionsItemSelected, or the
// listener of a view that shows a menu of its own, such as a navigation drawer: an IMenuView).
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

    /// <summary>
    /// A view that shows a menu of its own (a navigation drawer's): the host prints its items and
    /// picks them as it does the options menu's.
    /// </summary>
    internal interface IMenuView
    {
        Menu Menu { get; }
    }

    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<IMenuItem> items = new List<IMenuItem>();
        private readonly Func<IMenuItem, bool> itemSelected;

        /// <summary>
        /// itemSelected is the owner's handler of a picked item.
        /// </summary>
        public Menu(Func<IMenuItem, bool> itemSelected)
        {
            this.itemSelected = itemSelected;
        }

        public IReadOnlyList<MenuItem> Items => items.Cast<MenuItem>().ToList();

        /// <summary>
        /// Picks the item as a tap does: a hidden or disabled item takes no tap.
        /// </summary>
        public bool Select(MenuItem item) => item.Visible && item.Enabled && items.Contains(item) && itemSelected(item);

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

        public bool Visible { get; private set; } = true;

        public bool Enabled { get; private set; } = true;

        public IMenuItem SetVisible(bool visible)
        {
            Visible = visible;
            return this;
        }

        public IMenuItem SetEnabled(bool enabled)
        {
            Enabled = enabled;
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
                menu.Add(0, resources.ReferenceId((string)element.Attribute(android + "id")), 0, resources.Resolve((string)element.Attribute(android + "title")));
            }
        }
    }
}
