using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The enter-assets step of the actions that count assets against load lines (loading and
    /// unloading a truck, sending a branch transfer, sorting a trip): the lines with their ordered and
    /// actual quantities, scanning and keying in assets, adding products and reviewing what is
    /// entered. The controller is the current action's.
    /// </summary>
    [Activity]
    public class LoadItemsEnterAssetsActivity : BaseActionActivity, ILoadTruckEnterAssetsAdapter, IUnloadTruckEnterAssetsAdapter,
        IBranchTransferEnterAssetsAdapter, ISortTripEnterAssetsAdapter
    {
        private readonly Dictionary<int, Func<Task>> buttons = new Dictionary<int, Func<Task>>();
        private readonly Dictionary<int, (string Title, Func<Task> Run)> menuItems = new Dictionary<int, (string, Func<Task>)>();
        private string warningMessage;
        private bool pickAllHardGoodsEnabled;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.load_items_enter_assets);
            SetupActionBar(true);
            foreach (var id in new[] { Resource.Id.load_items_scan, Resource.Id.load_items_key_in, Resource.Id.load_items_add, Resource.Id.load_items_review })
            {
                FindViewById<Button>(id).Click += async (_, _) => await (buttons.GetValueOrDefault(id)?.Invoke() ?? Task.CompletedTask);
            }

            switch (Action)
            {
                case LoadTruckAction:
                    LoadTruckEnterAssetsController.Create(this);
                    break;
                case UnloadTruckAction:
                    UnloadTruckEnterAssetsController.Create(this);
                    break;
                case BranchTransferSendAction:
                    BranchTransferSendEnterAssetsController.Create(this);
                    break;
                case SortTripAction:
                    SortTripEnterAssetsController.Create(this);
                    break;
            }
        }

        private void SetButton(int id, Func<Task> action)
        {
            buttons[id] = action;
            FindViewById<Button>(id).SetVisibility(action != null);
        }

        private void SetMenuItem(int id, string title, Func<Task> action)
        {
            menuItems[id] = (title ?? menuItems.GetValueOrDefault(id).Title, action ?? menuItems.GetValueOrDefault(id).Run);
            InvalidateOptionsMenu();
        }

        public ILoadItemsGridComponentAdapter LoadItemsGridComponent => FindViewById<LoadItemsGridComponent>(Resource.Id.load_items_grid);

        public Func<Task> Scan { set => SetButton(Resource.Id.load_items_scan, value); }

        public Func<Task> KeyIn { set => SetButton(Resource.Id.load_items_key_in, value); }

        public Func<Task> AddProduct { set => SetButton(Resource.Id.load_items_add, value); }

        public Func<Task> AddLineItem { set => SetButton(Resource.Id.load_items_add, value); }

        public Func<Task> ReviewItems { set => SetButton(Resource.Id.load_items_review, value); }

        Action ILoadTruckEnterAssetsAdapter.ReviewItems { set => SetButton(Resource.Id.load_items_review, value == null ? null : () =>
        {
            value();
            return Task.CompletedTask;
        }); }

        public Func<Task> ReviewLineItems { set => SetButton(Resource.Id.load_items_review, value); }

        public string LastAddedAssetIdentifier { set => FindViewById<TextView>(Resource.Id.load_items_last_added).SetTextAndVisibility(value); }

        public bool ShowBottomActionBar { set => FindViewById<View>(Resource.Id.bottomActionBar).SetVisibility(value); }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.load_items_warning).SetTextAndVisibility(value);
            }
        }

        public Action Pause { set => SetMenuItem(Resource.Id.action_pause, null, value == null ? null : () => { value(); return Task.CompletedTask; }); }

        public Func<Task> SwitchGrouping { set => SetMenuItem(Resource.Id.action_switch_grouping, null, value); }

        public string SwitchGroupingMenuTitle { set => SetMenuItem(Resource.Id.action_switch_grouping, value, null); }

        public Func<Task> SwitchHardGoodsSplitMode { set => SetMenuItem(Resource.Id.action_switch_hard_goods_split, null, value); }

        public string SwitchHardGoodsSplitModeMenuTitle { set => SetMenuItem(Resource.Id.action_switch_hard_goods_split, value, null); }

        public Func<Task> PickAllHardGoods { set => SetMenuItem(Resource.Id.action_pick_all_hard_goods, null, value); }

        public bool EnablePickAllHardGoods
        {
            set
            {
                pickAllHardGoodsEnabled = value;
                InvalidateOptionsMenu();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.load_items_enter_assets, menu);
            foreach (var id in new[] { Resource.Id.action_switch_grouping, Resource.Id.action_switch_hard_goods_split, Resource.Id.action_pick_all_hard_goods, Resource.Id.action_pause })
            {
                var item = menu.FindItem(id);
                var (title, run) = menuItems.GetValueOrDefault(id);
                if (title != null)
                {
                    item.Title = title;
                }

                item.SetVisible(run != null);
            }

            menu.FindItem(Resource.Id.action_pick_all_hard_goods).SetEnabled(pickAllHardGoodsEnabled);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (menuItems.TryGetValue(item.ItemId, out var menuItem) && menuItem.Run != null)
            {
                _ = menuItem.Run();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
