using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// One page of the home screen: its title and a button per action; placeholder slots stay empty.
    /// </summary>
    public class HomeActionPageFragment : Fragment
    {
        private readonly FragmentActivity context;
        private readonly HomeActionPage page;
        private readonly Func<MobileAction, Task> actionSelected;

        public HomeActionPageFragment(FragmentActivity context, HomeActionPage page, Func<MobileAction, Task> actionSelected)
        {
            this.context = context;
            this.page = page;
            this.actionSelected = actionSelected;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.home_action_page, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            view.FindViewById<TextView>(Resource.Id.home_action_page_title).Text = page.PageTitle;
            var actions = view.FindViewById<LinearLayout>(Resource.Id.home_action_page_actions);

            foreach (var action in page.Actions)
            {
                var button = new Button(context) { Text = action.IsEmptyAction ? string.Empty : action.Name, Enabled = !action.IsEmptyAction };
                if (!action.IsEmptyAction)
                {
                    button.Click += async (_, _) => await actionSelected(action);
                }

                actions.AddView(button);
            }
        }
    }
}
