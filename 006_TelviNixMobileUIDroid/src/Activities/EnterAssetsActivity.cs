using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The enter-assets step of an action (EnterAssets): the action's value rows, a prompt while
    /// nothing is entered, and the entered-items list with Scan and Key in.
    /// </summary>
    [Activity]
    public class EnterAssetsActivity : BaseActionActivity, IEnterAssetsAdapter
    {
        /// <summary>
        /// The first id of the action's own menu items, clear of the resource ids.
        /// </summary>
        private const int ActionMenuItemId = 1;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_assets);
            SetupActionBar(true);
            CreateController();
        }

        /// <summary>
        /// Screens of the same layout for another step's controller create theirs instead.
        /// </summary>
        protected virtual void CreateController() => EnterAssetsController.Create(this);

        private EnterAssetsComponent Component => FindViewById<EnterAssetsComponent>(Resource.Id.enter_assets_component);

        public IEnterAssetsComponentAdapter EnterAssetsComponent => Component;

        public string Prompt
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.enter_assets_prompt).SetTextAndVisibility(value));
        }

        public IEnumerable<IValueRow> Rows
        {
            set
            {
                var texts = value.Select(row => row switch
                {
                    LabelValueRow labelled => $"{labelled.Label?.Invoke(Action)}: {labelled.Value(Action)}",
                    _ => row.Value(Action)
                }).ToList();
                RunOnUiThread(() =>
                {
                    var rows = FindViewById<LinearLayout>(Resource.Id.enter_assets_rows);
                    rows.RemoveAllViews();
                    texts.ForEach(text => rows.AddView(new TextView(this) { Text = text }));
                });
            }
        }

        /// <summary>
        /// Offers a step's own action from the options menu under its title, or takes it away (null).
        /// </summary>
        protected void SetMenuItem(string title, Func<Task> value)
        {
            Component.MenuItems.RemoveAll(item => item.Title == title);
            if (value != null)
            {
                Component.MenuItems.Add((title, value));
            }

            InvalidateOptionsMenu();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            for (var i = 0; i < Component.MenuItems.Count; i++)
            {
                menu.Add(0, ActionMenuItemId + i, 0, Component.MenuItems[i].Title);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var index = item.ItemId - ActionMenuItemId;
            if (index < 0 || index >= Component.MenuItems.Count)
            {
                return base.OnOptionsItemSelected(item);
            }

            _ = Component.MenuItems[index].Execute();
            return true;
        }
    }
}
