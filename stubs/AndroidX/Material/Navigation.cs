// Stand-in for Google.Android.Material.Navigation.NavigationView: a drawer's panel showing a menu of
// its own; the item the user picks goes to NavigationItemSelected.
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Navigation
{
    public partial class NavigationView : FrameLayout, IMenuView
    {
        private readonly Menu menu;

        public NavigationView(Context context)
            : this(context, null)
        {
        }

        public NavigationView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            menu = new Menu(OnItemSelected);
        }

        public IMenu Menu => menu;

        Menu IMenuView.Menu => menu;

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, menu);

        private bool OnItemSelected(IMenuItem item)
        {
            var args = new NavigationItemSelectedEventArgs(true, item);
            NavigationItemSelected?.Invoke(this, args);
            return args.Handled;
        }

        public partial class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }

            public bool Handled { get; set; }

            public IMenuItem MenuItem { get; }
        }
    }
}
