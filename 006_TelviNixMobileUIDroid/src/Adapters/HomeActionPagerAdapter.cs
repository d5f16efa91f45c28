/*
 * Feeds a ViewPager2 with one HomeActionPageFragment per home action page, handing every fragment
 * the same callback to run when an action is selected.
 */
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Adapter;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Adapters;

public class HomeActionPagerAdapter : FragmentStateAdapter {

    private readonly FragmentActivity context;

    private readonly IList<HomeActionPage> data;

    private readonly Func<MobileAction, Task> actionSelected;

    public HomeActionPagerAdapter(FragmentActivity context, IList<HomeActionPage> data, Func<MobileAction, Task> actionSelected) : base(context) {
        this.context = context;
        this.data = data;

        this.actionSelected = actionSelected;
    }
    /// <summary>
    /// A null page list yields zero pages rather than an exception.
    /// </summary>
    public override int ItemCount => data?.Count ?? 0;

    public override Fragment CreateFragment(int position) =>
        new HomeActionPageFragment(context, data[position], actionSelected);

}
