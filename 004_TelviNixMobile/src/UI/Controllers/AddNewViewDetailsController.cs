/*
 * Builds the modal screen that reviews the assets entered so far in an add-new flow and lets the
 * user remove some of them. InitializeAsync labels the screen for containers or assets, fills in
 * the product properties and wires the adapter callbacks to the private handlers. The handlers all
 * work on the shared details object and show its Assets list newest first. Selecting rows shows
 * the context menu; deleting asks for confirmation, then rewrites details.Assets and saves it for
 * crash recovery. Done hands the final Assets list back through SuccessAndDismiss.
 */
namespace TelviNix.Mobile.UI.Controllers
{
    using System.Linq;
    using TelviNix.Mobile.Extensions;
    using TelviNix.Mobile.Infrastructure;
    using TelviNix.Mobile.Infrastructure.Interfaces;
    using TelviNix.Mobile.Localization;
    using TelviNix.Mobile.Models;
    using TelviNix.Mobile.UI.Actions;
    using TelviNix.Mobile.UI.Adapters;
    using TelviNix.Mobile.UI.ViewModels;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class AddNewViewDetailsController : BaseModalController<IAddNewViewDetailsAdapter, AddNewViewDetailsController>
    {
        /// <summary>
        /// Holds the asset list and properties passed in; DeleteSelected replaces its Assets list,
        /// and Done returns that list.
        /// </summary>
        private readonly AddNewDetails details;
        private readonly DeviceConfig deviceConfig;
        private readonly IEventTracker eventTracker;

        public AddNewViewDetailsController(IAddNewViewDetailsAdapter adapter, AddNewDetails data) : base(adapter)
        {
            this.details = data;

            this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            this.eventTracker = IoC.Resolve<IEventTracker>();
        }

        public static void Create(IAddNewViewDetailsAdapter adapter, AddNewDetails data)
        {
            new AddNewViewDetailsController(adapter, data);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // Asset wording is the default when the current action is not an IAddNewItemAction or
            // has no value.
            var containerTerms = (AppData.CurrentAction as IAddNewItemAction)?.UseContainerTerms ?? false;
            this.Adapter.ViewTitle = containerTerms ? LocalizableStrings.ViewTitleContainerDetails : LocalizableStrings.ViewTitleAssetDetails;
            this.Adapter.ItemsHeader = containerTerms ? LocalizableStrings.ContainersHeader : LocalizableStrings.AssetsHeader;
            this.Adapter.ItemPropertiesHeader = containerTerms ? LocalizableStrings.ContainerPropertiesHeader : LocalizableStrings.AssetPropertiesHeader;
            this.Adapter.Done = this.Done;
            this.Adapter.AssetSelected = this.AssetSelected;

            // When ShowAssetProperties is false, the ownership and product fields are left unset,
            // and each one is filled only when its source object is not null.
            if (this.details.ShowAssetProperties)
            {
                if (this.details.Ownership != null)
                {
                    this.Adapter.Ownership = this.details.Ownership.Name;
                }

                if (this.details.ProductCode != null)
                {
                    this.Adapter.ProductCode = this.details.ProductCode.Name;
                    this.Adapter.ProductCodeDescription = this.details.ProductCode.Description;
                    this.Adapter.AssetType = this.details.ProductCode.AssetTypeName;
                    this.Adapter.AssetGroup = this.details.ProductCode.AssetGroupName;
                    this.Adapter.AssetCategory = this.details.ProductCode.AssetCategoryName;
                }
            }

            this.Adapter.ContextMenuComponent.CancelClicked = this.CancelEdit;
            this.Adapter.ContextMenuComponent.DeleteClicked = this.DeleteSelected;

            this.Adapter.ContextMenuComponent.Hide();
            // The asset type row is hidden when the device config marks asset type as equal to the
            // product code, since it would repeat the product code.
            this.Adapter.ShowAssetType = !this.deviceConfig.AssetTypeEqualsProductCode;

            this.UpdateEnteredAssets(this.details.Assets);

            // An empty list hides the entered-assets section.
            this.Adapter.ShowEnteredAssets = this.details.Assets.Any();
        }

        private void UpdateEnteredAssets(IEnumerable<AssetEntry> assetEntries)
        {
            // Sorted by EnteredAt descending, so the most recent entry is first.
            this.Adapter.EnteredAssets = assetEntries.OrderByDescending(a => a.EnteredAt).ToList();
        }

        private void AssetSelected()
        {
            // The context menu stays visible only while at least one row is selected.
            if (this.Adapter.SelectedItems.Any())
            {
                this.Adapter.ContextMenuComponent.Show();
            }
            else
            {
                this.Adapter.ContextMenuComponent.Hide();
            }
        }

        private void Done()
        {
            this.Adapter.SuccessAndDismiss(this.details.Assets);
        }

        private void CancelEdit()
        {
            this.Adapter.DeselectAllAssets();
            this.Adapter.ContextMenuComponent.Hide();
        }

        private async Task DeleteSelected()
        {
            // The selection is copied before the confirmation await, so the removal uses the rows
            // that were selected when Delete was pressed.
            var selectedItems = this.Adapter.SelectedItems?.ToList();
            if (selectedItems.None())
            {
                this.Adapter.ShowToast(LocalizableStrings.SelectItemToDeleteErrorMessage);
                return;
            }

            var confirm = await this.Adapter.ConfirmAsync(
                     LocalizableStrings.ConfirmItemDeleteTitle,
                     LocalizableStrings.ConfirmItemDeleteMessage,
                     LocalizableStrings.Remove,
                     LocalizableStrings.DontRemove);

            if (confirm)
            {
                // Except builds a set, so besides dropping the selected entries it also collapses
                // duplicate entries left in Assets into one.
                this.details.Assets = this.details.Assets.Except(selectedItems).ToList();

                this.UpdateEnteredAssets(this.details.Assets);
                this.Adapter.ShowEnteredAssets = this.details.Assets.Any();
                this.Adapter.ContextMenuComponent.Hide();

                this.eventTracker.TrackEvent("Remove Entered Assets", null, null);

                // The trimmed list is saved for crash recovery only after the removal has been
                // confirmed and applied.
                this.SaveCrashRecovery(this.details.Assets);
            }
        }
    }
}
