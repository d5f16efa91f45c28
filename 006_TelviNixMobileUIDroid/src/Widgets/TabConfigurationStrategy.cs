using Google.Android.Material.Tabs;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// Names each tab after the header at its position.
    /// </summary>
    public class TabConfigurationStrategy : Java.Lang.Object, TabLayoutMediator.ITabConfigurationStrategy
    {
        private readonly string[] headers;

        public TabConfigurationStrategy(string[] headers)
        {
            this.headers = headers;
        }

        public void OnConfigureTab(TabLayout.Tab tab, int position)
        {
            tab.SetText(headers[position]);
        }
    }
}
