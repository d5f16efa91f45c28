/*
 * A modal for reviewing what has been entered against one line item in the current fill action.
 * The user can delete entered assets or containers there and edit a not-scanned quantity through a
 * child component. Initialization wires the adapter callbacks and the child component, then calls
 * Update, which recomputes the entered items, the filled quantity and whether the expected
 * quantity is met. Update runs again after each not-scanned change and each confirmed deletion.
 * All reads and writes go through AppData.CurrentAction taken as a FillAction.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ReviewWorkOrderAssetsController : BaseModalController<IReviewWorkOrderAssetsAdapter, ReviewWorkOrderAssetsController>
    {
        private readonly IEventTracker eventTracker;
        private readonly WorkOrderLineItem lineItem;
        private readonly int maxNsQuantityAllowed;
        private EditNotScannedQuantityComponentController notScannedQuantityComponent;


        public ReviewWorkOrderAssetsController(IReviewWorkOrderAssetsAdapter adapter, WorkOrderLineItem lineItem) : base(adapter)
        {
            this.lineItem = lineItem;
            eventTracker = IoC.Resolve<IEventTracker>();

            var deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
            // A configured limit of zero or less counts as no limit, so 99999 becomes the ceiling:
            // 50 stays 50, while 0 becomes 99999.
            maxNsQuantityAllowed = deviceConfig.MaxNSUserCanEnterAtATime > 0 ? deviceConfig.MaxNSUserCanEnterAtATime : 99999;
        }

        /// <summary>
        /// Because of the as-cast, this is null whenever the current action is not a FillAction.
        /// </summary>
        private static FillAction CurrentAction => AppData.CurrentAction as FillAction;

        public static void Create(IReviewWorkOrderAssetsAdapter adapter, IExpectedAssetsLineItem lineItem)
        {
            // The cast throws if the line item is not a WorkOrderLineItem.
            new ReviewWorkOrderAssetsController(adapter, (WorkOrderLineItem)lineItem);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.ViewTitle = LocalizableStrings.WorkOrderAssetsTitle;
            Adapter.ItemName = lineItem.ProductCode.ItemDisplayName;
            Adapter.ItemDescription = lineItem.ProductCode.ItemDescription;
            Adapter.OnItemSelected = ItemSelected;
            Adapter.ContextMenu.DeleteClicked = DeleteSelected;
            Adapter.ContextMenu.CancelClicked = CancelEdit;
            Adapter.Done = Done;
            Adapter.WarningMessage = GetWarningMessage();

            // The child controller edits not-scanned quantities on the same action, is capped by
            // the device limit and calls Update after each change.
            notScannedQuantityComponent = new EditNotScannedQuantityComponentController(Adapter.EditNotScannedQuantityComponent, Adapter, CurrentAction)
            {
                AfterNotScannedQuantityChanged = Update,
                MaxNsQuantityAllowed = maxNsQuantityAllowed,
                ProductCode = lineItem.ProductCode
            };
            notScannedQuantityComponent.Initialize();

            Adapter.ContextMenu.Hide();

            // Only work-order lines get the summary with the ordered quantity and the note about
            // earlier fills.
            if (lineItem.IsWorkOrderLineItem)
            {
                Adapter.ShowSummary = true;
                Adapter.Note = GetNote();
                Adapter.OrderedQuantity = lineItem.ExpectedQuantity.ToCultureString();
            }
            else
            {
                Adapter.ShowSummary = false;
            }

            Adapter.EnteredItemFormatter = new EnteredItemFormatter { CustomDetailFunc = EnteredItemFormatter.ShowVolumeOrWeight };

            Update();
        }

        private string GetWarningMessage()
        {
            if (!this.lineItem.IsNonWorkOrderLineItem)
                return null;

            return LocalizableStrings.NonWorkOrderLineItemInstructions;
        }

        private string GetNote()
        {
            // A line with no work order counts as zero filled, so no note is shown, while a filled
            // quantity of 3 puts "3" into the note.
            var quantityFilled = lineItem.WorkOrder?.FilledQuantity ?? 0;

            return quantityFilled > 0 
                ? LocalizableStrings.PreviouslyFilledQuantityInstructions.FormatUsing(quantityFilled.ToCultureString()) 
                : null;
        }

        private List<IEnteredItem> GetEnteredItems()
        {
            var productCodeId = lineItem.ProductCode.Id;
            // An asset matches on product code id, and a container is included when any asset
            // inside it matches.
            var enteredAssets = CurrentAction.Assets.Where(a => a.ProductCode?.Id == productCodeId).OfType<IEnteredItem>();
            var enteredContainers = CurrentAction.Containers.Where(c => c.AssetsInContainer.Any(a => a.ProductCode?.Id == productCodeId)).OfType<IEnteredItem>();
            // Items inside a container and not-scanned entries are dropped, so assets in
            // containers are not listed separately from their container.
            var allEnteredItems = enteredAssets.Concat(enteredContainers).Where(ei => ei.IsNotInContainer && !(ei is NotScannedAssetEntry)).ToList();

            // An empty result becomes a single placeholder row, so the list always has something
            // to show.
            return allEnteredItems.Any() ? allEnteredItems : new List<IEnteredItem>{ new PlaceholderEnteredItem(LocalizableStrings.NoItemsFilledPlaceholderText) };
        }

        private void ItemSelected()
        {
            if (Adapter.SelectedItems.Any())
            {
                Adapter.ContextMenu.Show();
            }
            else
            {
                Adapter.ContextMenu.Hide();
            }
        }

        private void CancelEdit()
        {
            Adapter.DeselectAllAssets();
            Adapter.ContextMenu.Hide();
        }

        private async Task DeleteSelected()
        {
            // SelectedItems can be null, which is why the null-conditional and the check below are
            // both needed.
            var selectedItems = Adapter.SelectedItems?.ToList();

            if (selectedItems == null || !selectedItems.Any())
            {
                Adapter.ShowToast(LocalizableStrings.SelectItemToDeleteErrorMessage);
                return;
            }

            if (await Adapter.ConfirmAsync(LocalizableStrings.ConfirmItemDeleteTitle, LocalizableStrings.ConfirmItemDeleteMessage, LocalizableStrings.Remove, LocalizableStrings.DontRemove))
            {
                // Keeps the action's assets that were not selected, those of other lines as well;
                // a selected container takes its contents with it.
                var removed = selectedItems.OfType<AssetEntry>().Concat(selectedItems.OfType<ContainerEntry>().SelectMany(c => c.AssetsInContainer));
                var newItems = CurrentAction.Assets.Except(removed).ToList();

                CurrentAction.SetAssets(newItems.OfType<AssetEntry>());
                eventTracker.TrackEvent("Remove Entered Items");
                // The changed action is saved for crash recovery before the menu closes and the
                // view refreshes.
                SaveCrashRecovery(CurrentAction);

                Adapter.ContextMenu.Hide();
                Update();
            }
        }

        private void Update()
        {
            // Completion compares the action's qualifying quantity for this product code with the
            // expected quantity: with 10 expected, 10 filled completes the line and 9 leaves it
            // open.
            var filledQuantity = CurrentAction.GetTotalQualifyingAssetQuantityFor(lineItem.ProductCode.Id);

            Adapter.EnteredItems = GetEnteredItems();
            Adapter.FilledQuantity = filledQuantity.ToCultureString();
            Adapter.IsCompleted = filledQuantity >= lineItem.ExpectedQuantity;

        }

        private void Done()
        {
            // Done only dismisses, since deletions and quantity changes have already been written
            // to the action.
            Adapter.CancelAndDismiss();
        }
    }
}
