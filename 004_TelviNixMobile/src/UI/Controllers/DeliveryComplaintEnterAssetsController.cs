/*
 * Lets the user choose the one asset that a full or empty delivery complaint is about. The list
 * starts from the options' available assets and grows as assets are scanned, keyed in or added as
 * not-scanned products. The selected entry is stored in workflow data and enables Continue. Scan
 * and key-in share a modal path that accepts a single unique asset. The not-scanned path runs a
 * product-entry workflow and merges entries by product code and owner flag.
 */
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Constants;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Controllers
{
    public class DeliveryComplaintEnterAssetsController : BaseSecondaryWorkflowController<IDeliveryComplaintEnterAssetsAdapter, DeliveryComplaintEnterAssetsController>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly INavigationProvider navigationProvider;
        private readonly IAssetRepository assetRepository;
        private readonly DeliveryComplaintOptions options;
        private readonly List<IEnteredItem> availableAssets;

        public DeliveryComplaintEnterAssetsController(IDeliveryComplaintEnterAssetsAdapter adapter)
            : base(adapter)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            navigationProvider = IoC.Resolve<INavigationProvider>();
            assetRepository = IoC.Resolve<IAssetRepository>();
            options = Workflow.GetData<DeliveryComplaintOptions>(Workflow.WorkflowOptionsKey) ?? new DeliveryComplaintOptions();
            // This is the same list object as options.AvailableAssets, so assets added here also
            // appear in the options.
            availableAssets = options.AvailableAssets;
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.ViewTitle = GetTitle();

            Adapter.Scan = () => EnterUniqueAsset(MobileViews.ScanAssets);
            Adapter.ItemSelected = ItemSelected;

            Adapter.AvailableAssets = options.AvailableAssets;
            Adapter.CanContinue = false;

            // The not-scanned and key-in actions are assigned only when the options and device
            // config allow them.
            if (options.AllowNsAssetsEntry)
            {
                Adapter.AddNsAssets = AddNsAssets;
            }

            if (deviceConfig.PaperlessDeliveryAllowKeyedInBarocdes)
            {
                Adapter.KeyIn = () => EnterUniqueAsset(MobileViews.ManualAssetEntry);
            }
        }

        private string GetTitle()
        {
            // Only FullComplaint and EmptyComplaint have titles; any other MobileActionId throws
            // during initialization.
            switch (options.MobileActionId)
            {
                case MobileActionId.FullComplaint:
                    return LocalizableStrings.ComplaintFullTitle;
                case MobileActionId.EmptyComplaint:
                    return LocalizableStrings.ComplaintEmptyTitle;
            }

            throw new System.InvalidOperationException("Unexpected MobileActionId {0}".FormatUsing(options.MobileActionId));
        }

        private void ItemSelected(IEnteredItem assetEntry)
        {
            // A null entry is also stored, and it disables Continue.
            Workflow.SetData("DeliveryComplaint_Asset", assetEntry);

            Adapter.CanContinue = assetEntry != null;
        }

        private async Task EnterUniqueAsset(MobileViews view)
        {
            var result = await navigationProvider.ShowModalAsync<List<ItemEntryResult>>(Adapter, view, ScanOptions, availableAssets);

            // A cancelled or empty modal result leaves everything unchanged. The scan options cap
            // entry at one item, and Single throws if more come back.
            if (result.None())
                return;

            var asset = result.Single().Asset;

            // An asset already in the list is only reselected; a new one is added and selected.
            if (availableAssets.Any(aa => aa.Equals(asset)))
            {
                Adapter.SelectAssetEntry(asset);
                ItemSelected(availableAssets.First(aa => aa.Equals(asset)));
            }
            else
            {
                // A new asset that has an AssetId but no owner flag (null, zero or negative) takes
                // the owner flag of the stored asset with that id, if the repository finds one.
                if (asset.AssetId != null && (asset.OrderItemOwnerFlagId == null || asset.OrderItemOwnerFlagId <= 0))
                {
                    var tempAsset = assetRepository.GetById((int)asset.AssetId);
                    if (tempAsset != null) asset.OrderItemOwnerFlagId = tempAsset.OrderItemOwnerFlagId;
                }

                availableAssets.Add(asset);
                UpdateViewFor(asset);
            }
        }

        private async Task AddNsAssets()
        {
            // This local options shadows the field. It sets up a return-only product entry that
            // collects an owner flag and is limited to the device's maximum not-scanned count.
            var options = new ProductEntryOptions
            {
                EntryMode = AssetEntryMode.ReturnOnly,
                MaxItemQuantity = deviceConfig.MaxNSUserCanEnterAtATime,
                SearchOptions = SearchOptions.FullProductCodes(AppData.CurrentAction?.ActionId),
                CollectOrderItemOwnerFlag = true
            };

            var result = await navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(Adapter, SecondaryWorkflowType.ProductEntry, options);

            if (result?.NotScannedEntryResult == null || result.NotScannedEntryResult.Assets.None())
                return;

            var asset = result.NotScannedEntryResult.Assets.Single();
            // A not-scanned entry with the same product code and owner flag is updated rather than
            // duplicated. Its quantity is replaced, not added to, so an existing 3 followed by an
            // entry of 5 leaves 5.
            var existingNotScannedAsset = availableAssets.OfType<NotScannedAssetEntry>().SingleOrDefault(aa => aa.MatchesProductCodeAndOwnerFlag(asset));
            
            if (existingNotScannedAsset == null)
            {
                availableAssets.Add(asset);
                
                UpdateViewFor(asset);
            }
            else
            {
                existingNotScannedAsset.Quantity = asset.Quantity;
     
                UpdateViewFor(existingNotScannedAsset);
            }
        }

        private void UpdateViewFor(IAssetEntry assetEntry)
        {
            // Reassigning the same list lets the adapter pick up additions. The entry is then
            // selected both in the view and in workflow data.
            Adapter.AvailableAssets = availableAssets;
            Adapter.SelectAssetEntry(assetEntry);

            ItemSelected(assetEntry);
        }

        private static AssetsEntryOptions ScanOptions => new AssetsEntryOptions
        {
            EntryMode = AssetEntryMode.ReturnOnly,
            MustHaveProductCode = true,
            ProductSearchType = ProductSearchTypes.FullProductCodes,
            CanValidateContainers = true,
            ShowEmptyProductCodeIfApplicable = true,
            MaxEntryQuantity = 1,
            ValidationStrategy = ValidationStrategy.DeliveryComplaint,
            SuppressCrashRecovery = true
        };
    }
}
