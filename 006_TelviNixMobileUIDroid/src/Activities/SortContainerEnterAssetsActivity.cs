using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The assets sorted into a container (EnterAssets of the sort-container actions): the container,
    /// the last asset added and the entered-items list, with Pause, Restart and Add product; the
    /// action's own menu items go to the options menu.
    /// </summary>
    [Activity]
    public class SortContainerEnterAssetsActivity : BaseActionActivity, ISortContainerEnterAssetsAdapter
    {
        private const int ActionMenuItemId = 1;
        private readonly List<(string Title, Func<Task> Execute)> menuItems = new List<(string, Func<Task>)>();
        private Action pause;
        private Func<Task> restart;
        private Func<Task> addProduct;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.sort_container_enter_assets);
            SetupActionBar(true);
            FindViewById<Button>(Resource.Id.sort_container_pause).Click += (_, _) => pause?.Invoke();
            var restartButton = FindViewById<Button>(Resource.Id.sort_container_restart);
            restartButton.Text = LocalizableStrings.MenuRestart;
            restartButton.Click += async (_, _) => await restart.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.sort_container_add_product).Click += async (_, _) => await addProduct.SafeInvokeAsync();
            SortContainerEnterAssetsController.Create(this);
        }

        private EnterAssetsComponent Items => FindViewById<EnterAssetsComponent>(Resource.Id.sort_container_items);

        public string WarningMessage
        {
            get => FindViewById<TextView>(Resource.Id.sort_container_warning).Text;
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.sort_container_warning).SetTextAndVisibility(value));
        }

        public Func<Task> Scan
        {
            set => Items.Scan = value;
        }

        public Func<Task> KeyIn
        {
            set => Items.KeyIn = value;
        }

        public Action Pause
        {
            set => pause = value;
        }

        public Func<Task> Restart
        {
            set => restart = value;
        }

        public Func<Task> AddProduct
        {
            set
            {
                addProduct = value;
                FindViewById(Resource.Id.sort_container_add_product).SetVisibility(value != null);
            }
        }

        public Action AssetSelected
        {
            set => Items.AssetSelected = value;
        }

        public Func<Task> DeleteSelected
        {
            set => Items.DeleteSelected = value;
        }

        public Action CancelEdit
        {
            set => Items.CancelEdit = value;
        }

        public string ContainerTag
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.sort_container_tag).Text = value);
        }

        public string LastAddedAssetIdentifier
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.sort_container_last_asset).SetTextAndVisibility(value));
        }

        public string EnteredItemCount
        {
            set => Items.AssetCount = value;
        }

        public List<IEnteredItem> EnteredItems
        {
            set => Items.EnteredItems = value;
        }

        public IEnumerable<IEnteredItem> SelectedItems => Items.SelectedItems;

        public bool ShowTableHeader
        {
            set => Items.ShowTableHeader = value;
        }

        public void DeselectAllAssets() => Items.DeselectAllAssets();

        public void ShowContextualMenu() => Items.ShowContextualMenu();

        public void ShowToolbar() => Items.ShowToolbar();

        public void AddMenuItem(string title, Func<Task> func)
        {
            menuItems.Add((title, func));
            InvalidateOptionsMenu();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            for (var i = 0; i < menuItems.Count; i++)
            {
                menu.Add(0, ActionMenuItemId + i, 0, menuItems[i].Title);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var index = item.ItemId - ActionMenuItemId;
            if (index < 0 || index >= menuItems.Count)
            {
                return base.OnOptionsItemSelected(item);
            }

            _ = menuItems[index].Execute();
            return true;
        }
    }
}
