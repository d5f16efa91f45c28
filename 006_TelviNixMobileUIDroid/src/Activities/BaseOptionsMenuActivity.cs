using Android.Views;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A step whose options menu holds the items that its controller gives an action, by their title's string id, in
    /// the order they were first given; an item given none is not shown, a disabled one is greyed out.
    /// </summary>
    public abstract class BaseOptionsMenuActivity : BaseActionActivity
    {
        private readonly Dictionary<int, Func<Task>> menuItems = new Dictionary<int, Func<Task>>();
        private readonly HashSet<int> disabledMenuItems = new HashSet<int>();

        protected void SetMenuItem(int title, Func<Task> run)
        {
            menuItems[title] = run;
            InvalidateOptionsMenu();
        }

        protected void EnableMenuItem(int title, bool enabled)
        {
            if (enabled)
            {
                disabledMenuItems.Remove(title);
            }
            else
            {
                disabledMenuItems.Add(title);
            }

            InvalidateOptionsMenu();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            foreach (var (title, run) in menuItems)
            {
                if (run != null)
                {
                    menu.Add(0, title, 0, Resources.GetString(title)).SetEnabled(!disabledMenuItems.Contains(title));
                }
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (menuItems.GetValueOrDefault(item.ItemId) is not { } run)
            {
                return base.OnOptionsItemSelected(item);
            }

            _ = run();
            return true;
        }
    }
}
