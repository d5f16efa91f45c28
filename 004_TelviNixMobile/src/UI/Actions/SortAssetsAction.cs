/*
 * Drives an asset-sorting workflow in which assets are entered by barcode scan only, must be found
 * through an online lookup, and may not be containers. Its working state (work orders, chosen
 * product code, next lot and product code numbers, entry method) is kept in action data under keys
 * prefixed for this action, not in fields. Device configuration decides which workflow steps can
 * be reached and which extra menu items appear. Those menu items start a child action for an asset
 * the user picks, and the child's result is routed back by child action id. Saving creates a sort
 * record at the session's default location.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications;
using TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions
{
    public class SortAssetsAction 
        : EnterAssetsAction, ICustomizeEnteredItems, ISupportWorkOrderPrioritiesAction

    {
        private readonly DeviceConfig deviceConfig;

        private readonly AssetsService assetsService;
        private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;
        private readonly LocationRepository locationRepository;
        private readonly LookupRepository lookupRepository;
        private readonly IPreferencesManager preferencesManager;
        private readonly SendToMaintenancePrerequisitesSpecification sendToMaintenancePrerequisitesSpecification;

        /// <summary>
        /// Keys under which each value is stored in action data; a value saved under one key is not
        /// found again under a renamed key.
        /// </summary>
        private const string NextLotNumberStateKey = "SortAssets_NextLotNumber";
        private const string NextProductCodeStateKey = "SortAssets_NextProductCode";
        private const string EntryMethodStateKey = "SortAssets_EntryMethod";
        private const string SelectedProductCodeDataKey = "SortAssets_SelectedProductCode";
        private const string WorkOrdersDataKey = "SortAssets_WorkOrders";

        public SortAssetsAction(
            MobileAction action,
            ActionConfig config,
            ActionState state,
            IGeolocationService geolocationService)
            : base(action, config, state, geolocationService)
        {
            assetsService = IoC.Resolve<AssetsService>();
            customAssetInfoTypeRepository = IoC.Resolve<CustomAssetInfoTypeRepository>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            locationRepository = IoC.Resolve<LocationRepository>();
            lookupRepository = IoC.Resolve<LookupRepository>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            sendToMaintenancePrerequisitesSpecification = IoC.Resolve<SendToMaintenancePrerequisitesSpecification>();

            // Gives WorkOrders an empty list as its starting value, so a new action hands its
            // consumers an empty list rather than null.
            InitializeIfNotSet(WorkOrdersDataKey, new List<WorkOrderInfo>());
        }

        /// <summary>
        /// Built anew on each read. Entry is by scan only: key-in is disabled, barcode is the
        /// preferred mode, and an online lookup must find the asset. Container validation is off,
        /// and containers are instead rejected by EnteredAssetSpecifications.
        /// </summary>
        public override EnterAssetsOptions EnterAssetsOptions => new EnterAssetsOptions
        {
            ScanOptions = new AssetsEntryOptions
            {
                CanValidateContainers = false,
                RequireAssetToBeFound = true,
                LookupType = LookupTypes.OnlineLookupRequired,
                PreferredKeyInMode = KeyInMode.BarcodeOnly,
                DisableKeyIn = true
            }
        };

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            // The session's default location id may be null; whatever GetLocation returns for it
            // is passed on unchanged to the record.
            int? locationId = this.preferencesManager.AuthenticationSession.DefaultLocationTId;
            var defaultLocation = this.locationRepository.GetLocation(locationId);
            await assetsService.CreateSortAssetsRecord(this, defaultLocation);
        }

        public override bool CanNavigateTo(WorkflowStep step)
        {
            // Base rules run first, so a step the base refuses stays refused whatever the device
            // config says.
            if (!base.CanNavigateTo(step))
                return false;

            if (ViewOrReferenceViewIs(step, MobileViews.ReviewWorkOrderPriorities))
                return this.deviceConfig.UseWorkOrders;

            if (ViewOrReferenceViewIs(step, MobileViews.EnterLotNumberForSort))
                return this.deviceConfig.LotCollectedDuringSort;

            return true;
        }

        /// <summary>
        /// A new list is built on each read, so the menu reflects the device config and the
        /// maintenance action's availability at the time it is shown. When both items qualify,
        /// add-new/edit comes before send-to-maintenance.
        /// </summary>
        public override IEnumerable<(string, Func<IActionAdapter, EnterAssetsComponentController, Task>)> AdditionalMenuItems
        {
            get
            {
                var items = new List<(string, Func<IActionAdapter, EnterAssetsComponentController, Task>)>();

                if (this.ShouldShowAddNewOrEditMenuItem)
                    items.Add((LocalizableStrings.AddNewOrEditAssetMenuItem, AddNewOrEditAsset));

                if (this.ShouldShowSendToMaintenanceMenuItem)
                    items.Add((SendToMaintenanceMobileAction.Value.Name ?? LocalizableStrings.SendToMaintenance, SendToMaintenance));

                return items;
            }
        }

        /// <summary>
        /// Shown only when mobile action 102 exists and its prerequisites are satisfied. The second
        /// argument is passed as null.
        /// </summary>
        private bool ShouldShowSendToMaintenanceMenuItem =>
            this.SendToMaintenanceMobileAction.Value != null &&
            this.sendToMaintenancePrerequisitesSpecification.IsSatisfied(this.SendToMaintenanceMobileAction.Value, null);

        /// <summary>
        /// Both conditions must hold: editing during sort must be allowed, and the add-new mode
        /// must be GenericWithLookup.
        /// </summary>
        private bool ShouldShowAddNewOrEditMenuItem =>
            this.deviceConfig.AllowEditAssetDuringSortActions &&
            this.deviceConfig.AddNewModeTAMobile7 == TAMobile7AddNewModes.GenericWithLookup;

        private async Task AddNewOrEditAsset(IActionAdapter adapter, EnterAssetsComponentController controller)
        {
            // Child action id 0 is also the key that OnChildActionResult maps to
            // AddNewAction.AddAssets, so the two must change together.
            await this.SelectAssetAndStartChildAction(controller, 0, LocalizableStrings.AddOrEditADifferentAsset);
        }

        private async Task SendToMaintenance(IActionAdapter adapter, EnterAssetsComponentController controller)
        {
            var anotherAssetSecondaryText = Extensions.StringExtensions.FormatUsing(LocalizableStrings.SendADifferentAssetToMaintenanceX0, this.SendToMaintenanceMobileAction.Value.Name);
            // Id 102 matches both the lookup in SendToMaintenanceMobileAction and the handler key
            // in OnChildActionResult.
            await this.SelectAssetAndStartChildAction(controller, 102, anotherAssetSecondaryText);
        }

        private async Task SelectAssetAndStartChildAction(EnterAssetsComponentController controller, int childActionId, string anotherAssetSecondaryText)
        {
            // With no entered assets, no prompt is shown and the child action starts with a null
            // asset.
            AssetEntry? asset = null;
            if (this.Assets.HasItems())
            {
                Selection<AssetEntry> selection = await controller.SelectActionAsset(anotherAssetSecondaryText);
                // Canceling the picker ends here without starting a child action.
                if (selection.Canceled)
                    return;

                asset = selection.Item;
            }

            controller.StartChildAction(childActionId, asset, true);
        }

        /// <summary>
        /// Each read of this property creates a new Lazy, so every read followed by .Value runs its
        /// own repository lookup.
        /// </summary>
        private Lazy<MobileAction> SendToMaintenanceMobileAction => new Lazy<MobileAction>(() =>
            this.lookupRepository.GetMobileActionById(102));

        public override async Task OnChildActionResult(IAdapter adapter, ChildActionResult lastActionResult)
        {
            // Base handling runs before the id-based dispatch below.
            await base.OnChildActionResult(adapter, lastActionResult);

            // Dispatches by the child action id: 102 goes to send-to-maintenance handling, and 0
            // adds the assets returned by the add-new child.
            var result = new ChildActionResultHandler(new Dictionary<int, Func<PersistedAction, IAdapter, ChildActionResult, Task>>
            {
                {102, SendToMaintenanceAction.HandleResult },
                {0, AddNewAction.AddAssets }
            });

            await result.HandleResult(this, adapter, lastActionResult);
        }

        protected override IEnumerable<ISpecification<EnteredAssetData>> EnteredAssetSpecifications => new[]
        {
            new IsNotContainerSpecification()
        };

        public ServerProductCode? SelectedProductCode
        {
            get => this.GetActionData<ServerProductCode>(SelectedProductCodeDataKey);
            set => SetActionData(SelectedProductCodeDataKey, value);
        }

        public List<WorkOrderInfo>? WorkOrders
        {
            get => this.GetActionData<List<WorkOrderInfo>>(WorkOrdersDataKey);
            set => SetActionData(WorkOrdersDataKey, value);
        }

        /// <summary>
        /// Four display slots, 0 to 3, each showing the configured custom asset info type at that
        /// position in dark green. Slots past the number of configured types show nothing.
        /// </summary>
        public EnteredItemFormatter EnteredItemFormatter => new EnteredItemFormatter
        {
            AdditionalDataFuncs = new List<Func<IEnteredItem, string?>>
            {
                ei => ShowAdditionalCustomAssetInfoProperty(0, ei),
                ei => ShowAdditionalCustomAssetInfoProperty(1, ei),
                ei => ShowAdditionalCustomAssetInfoProperty(2, ei),
                ei => ShowAdditionalCustomAssetInfoProperty(3, ei),
            },
            AdditionalDataColor = System.Drawing.Color.DarkGreen
        };

        public string? NextLotNumber
        {
            get { return GetActionData<string>(NextLotNumberStateKey); }
            set { SetActionData(NextLotNumberStateKey, value); }
        }

        public string? NextProductCodeNumber
        {
            get { return GetActionData<string>(NextProductCodeStateKey); }
            set { SetActionData(NextProductCodeStateKey, value); }
        }

        public EntryMethod EntryMethod
        {
            get { return GetActionData<EntryMethod>(EntryMethodStateKey); }
            set { SetActionData(EntryMethodStateKey, value); }
        }

        /// <summary>
        /// The configured types are loaded on the first call and reused after that. Example: with
        /// two configured types, slots 0 and 1 show either "name: value" or a not-set label, while
        /// slots 2 and 3 return null.
        /// </summary>
        private string? ShowAdditionalCustomAssetInfoProperty(int slotIndex, IEnteredItem enteredItem)
        {
            if (this.configuredTypes is null)
            {
                this.configuredTypes = GetConfiguredTypes();
            }

            var configured = this.configuredTypes.Length > slotIndex ? this.configuredTypes.ElementAt(slotIndex) : null;
            // Items that are not AssetEntry instances get no extra data.
            if (configured is not null && enteredItem is AssetEntry asset)
            {
                // The first property whose TypeId matches the slot's configured type is used.
                var customAssetInfo = asset.CustomAssetInfoProperties.FirstOrDefault(
                    cai => cai.TypeId == configured.Id);

                // A matching property gives its type name and display value. Without one, the
                // not-set text is shown with the configured type's name.
                return customAssetInfo != null ? GetLabeledCustomAssetProperty(customAssetInfo) : GetNotSetCustomAssetProperty(configured);
            }
            return null;
        }

        /// <summary>
        /// Filled by the first call to ShowAdditionalCustomAssetInfoProperty. Later changes to the
        /// device config do not reach this instance.
        /// </summary>
        CustomAssetInfoType[]? configuredTypes;

        private CustomAssetInfoType[] GetConfiguredTypes()
        {
            // SortAssetsDisplayCustomAssetInfoTypes is a comma-separated list of type ids. The
            // slots follow the order of the array that GetMany returns.
            var allowedSortAssetCustomAssetInfoDisplay = deviceConfig.SortAssetsDisplayCustomAssetInfoTypes.ToSafeIntegerList(',').ToArray();
            var allCustomAssetInfoTypes = customAssetInfoTypeRepository.GetMany(allowedSortAssetCustomAssetInfoDisplay);
            return allCustomAssetInfoTypes.ToArray();
        }

        private static string GetLabeledCustomAssetProperty(CustomAssetInfo customAssetInfo) =>
            Extensions.StringExtensions.FormatUsing(LocalizableStrings.LabeledValueX0X1, customAssetInfo.TypeName, customAssetInfo.DisplayValue);

        private static string GetNotSetCustomAssetProperty(CustomAssetInfoType customAssetInfoType) =>
            Extensions.StringExtensions.FormatUsing(LocalizableStrings.NotSetLabeledValueX0, customAssetInfoType.Name);
    }

    public static class SortAssetsActionExtensions
    {
        public static string ToSentToMaintenanceNotification(this int flaggedAssetCount)
        {
            // Exactly one asset gives the singular message. Any other count, zero included, uses
            // the plural text with the culture-formatted count, so 3 yields the plural message
            // with "3".
            return flaggedAssetCount == 1 ?
                LocalizableStrings.RemovedAssetSentToMaintenance :
                Extensions.StringExtensions.FormatUsing(LocalizableStrings.RemovedAssetsSentToMaintenanceX0, flaggedAssetCount.ToCultureString());
        }
    }
}
