using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// The entered-items list of an enter-assets step: scanning, keying in, hardware scans,
    /// deleting selected items and the action's own menu items. Entered items go straight onto the
    /// action.
    /// </summary>
    public class EnterAssetsComponentController : BaseComponentController<IEnterAssetsComponentAdapter, IActionAdapter>, IActionNavigator
    {
        private readonly IEnterAssetsAction action;
        private readonly IActionController actionController;
        private readonly INavigationProvider navigationProvider;
        private readonly EnterAssetsHardwareScanSubController hardwareScanHandler;

        public Action AfterAssetRemoved { get; set; } = () => { };
        public Action AfterAssetsAdded { get; set; } = () => { };
        public Action OnRefresh { get; set; } = () => { };

        /// <summary>
        /// Moves the action on; set by the step that owns this list.
        /// </summary>
        public Func<Task> Transfer { get; set; }

        public EnterAssetsComponentController(IEnterAssetsComponentAdapter adapter, IActionAdapter parentAdapter, IEnterAssetsAction action, IActionController actionController)
            : base(adapter, parentAdapter)
        {
            this.action = action;
            this.actionController = actionController;
            navigationProvider = IoC.Resolve<INavigationProvider>();

            hardwareScanHandler = new EnterAssetsHardwareScanSubController(parentAdapter, ScanOptions)
            {
                NotifyUser = NotifyUser,
                Refresh = Refresh,
                SaveAssets = SaveAssets
            };

            Adapter.Scan = Scan;
            Adapter.KeyIn = KeyIn;
            Adapter.AllowManualEntry = ScanOptions.EffectiveKeyInMode != KeyInMode.None;
            Adapter.ShowDirections = ScanOptions.EntryMode.CanShipAndReturn();
            Adapter.AssetSelected = AssetSelected;
            Adapter.DeleteSelected = DeleteSelected;
            Adapter.CancelEdit = CancelEdit;

            if (action.AdditionalMenuItems != null)
            {
                foreach (var (title, menuItemAction) in action.AdditionalMenuItems)
                {
                    Adapter.AddMenuItem(title, menuItemAction, parentAdapter, this);
                }
            }
        }

        private AssetsEntryOptions ScanOptions => action.EnterAssetsOptions?.ScanOptions ?? new AssetsEntryOptions();

        public async Task Scan()
        {
            await GetAssetsUsing(action.EnterAssetsOptions?.ScanAssetsView ?? MobileViews.ScanAssets);
        }

        private async Task KeyIn()
        {
            await GetAssetsUsing(MobileViews.ManualAssetEntry);
        }

        private async Task GetAssetsUsing(MobileViews mobileView)
        {
            var results = await navigationProvider.ShowModalAsync<List<ItemEntryResult>>(
                ParentAdapter, mobileView, ScanOptions, action.AllEnteredItems.ToList());

            // A cancelled entry screen gives null and changes nothing.
            if (results == null)
                return;

            await SaveAssets(results);
            Refresh();
        }

        public async Task OnHardwareScan(string value, TagType tagType)
        {
            await hardwareScanHandler.OnHardwareScan(value, tagType, action.Assets.ToList());
        }

        /// <summary>
        /// Entries the action takes over (unknown assets it handles itself) go to the action;
        /// the rest are added to it.
        /// </summary>
        private Task SaveAssets(IEnumerable<ItemEntryResult> results)
        {
            var entries = results.Where(r => r.Asset != null).ToList();
            var handledByAction = entries.Where(r => r.HandledByAction).Select(r => r.Asset).ToList();

            foreach (var entry in entries.Where(r => !r.HandledByAction))
            {
                action.AddAsset(entry.Asset);
            }

            if (entries.Any(r => !r.HandledByAction))
            {
                AfterAssetsAdded?.Invoke();
            }

            SaveCrashRecovery();

            if (handledByAction.Any() && action is IInterceptsUnknownAssetEntry interceptor)
            {
                interceptor.HandleEnteredAssets(actionController, handledByAction);
            }

            return Task.CompletedTask;
        }

        public void Refresh()
        {
            var enteredItems = action.AllEnteredItems.ToList();

            Adapter.EnteredItems = enteredItems;
            Adapter.AssetCount = action.AllEnteredItemsCount;
            Adapter.ShowTableHeader = enteredItems.Any();

            OnRefresh?.Invoke();
        }

        private void AssetSelected()
        {
            if (Adapter.SelectedItems.Any())
            {
                Adapter.ShowContextualMenu();
            }
            else
            {
                Adapter.ShowToolbar();
            }
        }

        /// <summary>
        /// Removes the selected items from the action; a removed container takes its contents
        /// with it.
        /// </summary>
        private Task DeleteSelected()
        {
            var selected = Adapter.SelectedItems.ToList();
            var removed = new HashSet<IEnteredItem>(selected);

            foreach (var container in selected.OfType<ContainerEntry>())
            {
                removed.UnionWith(container.AssetsInContainer.OfType<IEnteredItem>());
                removed.UnionWith(container.NotScannedAssetsInContainer.OfType<IEnteredItem>());
                removed.UnionWith(container.HardGoodsInContainer.OfType<IEnteredItem>());
            }

            if (action is BaseAction baseAction)
            {
                baseAction.SetEnteredItems(action.AllEnteredItems.Where(i => !removed.Contains(i)).ToList());
            }

            CancelEdit();
            SaveCrashRecovery();
            Refresh();
            AfterAssetRemoved?.Invoke();

            return Task.CompletedTask;
        }

        private void CancelEdit()
        {
            Adapter.DeselectAllAssets();
            Adapter.ShowToolbar();
        }

        /// <summary>
        /// Lets the user pick one of the action's assets, or another one.
        /// </summary>
        public Task<Selection<AssetEntry>> SelectActionAsset(string anotherAssetSecondaryText)
        {
            return actionController.SelectAsset(action.Assets, anotherAssetSecondaryText);
        }

        public void StartChildAction(int childActionId, AssetEntry asset, bool syncImmediately)
        {
            actionController.StartChildAction(childActionId, asset == null ? [] : [asset], syncImmediately);
        }
    }
}
