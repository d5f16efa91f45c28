/*
 * Runs a maintenance work order action whose state is read and written through GetActionData and
 * SetActionData under the string keys declared at the top of the class. Scanned assets pass the
 * shared entry specifications, the exclusive-asset check and a prompt on product code mismatch
 * with the planned order. UpdateServerLineItems fills ServerLineItems from the service.
 * GetCombinedOrderLineItemData then merges those with the order's stored line items and relates
 * the entered hard goods and service items to them. Custom asset info is gathered per asset in
 * NewCustomAssetInfos, and SaveAsync hands the whole action to MaintenanceWorkOrderService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Actions
{
    public class MaintenanceWorkOrderAction : PersistedAction, IShipAction, ISelectTripOrderAction<MaintenanceOrder>, IActionSupportsThermalPrinting, ICollectSignatureAction
    {
        /// <summary>
        /// Keys built with nameof follow the property name, so renaming a property changes the key
        /// and data stored under the old string is no longer read back.
        /// </summary>
        private const string ServerLineItemsStateKey = nameof(ServerLineItems);

        private const string KeyedInHolderStateKey = nameof(KeyedInHolder);

        /// <summary>
        /// A literal that differs from the property name Order; changing it separates the property
        /// from data already stored under this string.
        /// </summary>
        private const string MaintenanceOrderStateKey = "MaintenanceOrder";

        private const string PrintedDateStateKey = nameof(PrintedDate);

        private const string ReceiptEmailAddressStateKey = "ReceiptEmail";

        private const string SignersNameStateKey = nameof(SignersName);

        private const string SignatureDataStateKey = nameof(SignatureData);

        private const string SelectedServiceProductCodesStateKey = nameof(SelectedServiceProductCodes);

        /// <summary>
        /// Singular literal kept apart from the plural property name; the same rule holds as for
        /// the other literal keys.
        /// </summary>
        private const string NewCustomAssetInfosStateKey = "NewCustomAssetInfo";

        private readonly DeviceConfig deviceConfig;

        private readonly MaintenanceWorkOrderService maintenanceWorkOrderService;

        private readonly MaintenanceOrderLineItemMatchingService lineItemMatchingService;

        private readonly IMaintenanceOrderRepository orderRepository;

        private readonly IProductCodeRepository productCodeRepository;

        private readonly ISubActionCustomAssetInfoTypeRepository subActionCustomAssetInfoTypeRepository;

        /// <summary>
        /// These specification instances are created once per action and reused on every read of
        /// EnteredAssetSpecifications.
        /// </summary>
        private readonly DoesNotAlreadyHaveAssetMissingPropertiesSpecification doesNotAlreadyHaveAssetMissingPropertiesSpecification = new DoesNotAlreadyHaveAssetMissingPropertiesSpecification();

        private readonly DoesNotAlreadyHaveStoppedAssetSpecification doesNotAlreadyHaveStoppedAssetSpecification = new DoesNotAlreadyHaveStoppedAssetSpecification();

        private readonly IsNotPackSpecification isNotPackSpecification = new IsNotPackSpecification();

        /// <summary>
        /// Maps product code id to display name for mismatch prompts, including the Unknown
        /// fallback for ids the repository does not return, so each id is looked up at most once
        /// per action instance.
        /// </summary>
        private readonly Dictionary<int, string> productCodeNameCache = new Dictionary<int, string>();

        /// <summary>
        /// Dependencies come from the IoC container rather than parameters; the device config
        /// captured here also drives ScanOptions and ContainerSpecification.
        /// </summary>
        public MaintenanceWorkOrderAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            maintenanceWorkOrderService = IoC.Resolve<MaintenanceWorkOrderService>();
            lineItemMatchingService = IoC.Resolve<MaintenanceOrderLineItemMatchingService>();
            orderRepository = IoC.Resolve<IMaintenanceOrderRepository>();
            productCodeRepository = IoC.Resolve<IProductCodeRepository>();
            subActionCustomAssetInfoTypeRepository = IoC.Resolve<ISubActionCustomAssetInfoTypeRepository>();
            GenericConfig = action.GenericConfig;
            // Seeds the list-valued keys so readers such as CreateLotNumbersWithQuantity and
            // UpdateCustomAssetInfoToSend can enumerate them without a null check.
            InitializeIfNotSet(ActionDataType.MaintenanceHardGoodLotNumbersWithQuantity, new List<OrderLineItem>());
            InitializeIfNotSet(ServerLineItemsStateKey, new List<OrderLineItem>());
            InitializeIfNotSet(SelectedServiceProductCodesStateKey, new List<ServiceProductCode>());
            InitializeIfNotSet(NewCustomAssetInfosStateKey, new List<(AssetEntry, List<CustomAssetInfo>)>());
        }

        #region BaseAction Overrides
        /// <summary>
        /// Other steps follow the base rule; the custom asset info step is reachable only when some
        /// service item needs info for all assets.
        /// </summary>
        public override bool CanNavigateTo(WorkflowStep step)
        {
            if (!base.CanNavigateTo(step))
            {
                return false;
            }
            if (ViewOrReferenceViewIs(step, MobileViews.MaintenanceEnterCustomAssetInfo))
            {
                // Example: with two service items, one whose SubActionId is null (skipped) and one
                // whose sub action has a type with AppliesToAllAssets set, the loop returns true
                // on the second.
                foreach (var serviceItem in ServiceItems)
                {
                    if (RequiresCustomAssetInfoForAllAssets(serviceItem.ServiceProductCode.SubActionId))
                    {
                        return true;
                    }
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// A null sub action id means nothing is required; otherwise any configured type flagged
        /// AppliesToAllAssets is enough.
        /// </summary>
        private bool RequiresCustomAssetInfoForAllAssets(int? subActionId)
        {
            if (subActionId == null)
            {
                return false;
            }

            return subActionCustomAssetInfoTypeRepository.GetBySubActionId((int)subActionId).Where(sa => sa.AppliesToAllAssets).Any();
        }

        /// <summary>
        /// A new array is built on each read, so the retired/junked check uses the current
        /// ComputedActionId and the container rule reflects the current device config.
        /// </summary>
        protected override IEnumerable<ISpecification<EnteredAssetData>> EnteredAssetSpecifications
        {
            get
            {
                return new[]
                {
                    new IsNeitherRetiredNorJunkedSpecification(ComputedActionId),
                    doesNotAlreadyHaveAssetMissingPropertiesSpecification,
                    doesNotAlreadyHaveStoppedAssetSpecification,
                    ContainerSpecification,
                    isNotPackSpecification
                };
            }
        }

        private ISpecification<EnteredAssetData> ContainerSpecification
        {
            get
            {
                return MaintenanceContainerSpecificationFactory.For(deviceConfig);
            }
        }

        public override int ComputedActionId
        {
            get { return (int)ActionType.MaintenanceWorkOrder; }
        }

        /// <summary>
        /// Only the exclusive-asset check applies before resolution, wrapped in an already
        /// completed task since nothing here awaits.
        /// </summary>
        public override Task<ValidationResult> ShouldResolveAsset(
            string tag,
            string serialNumber,
            IEnumerable<AssetEntry> otherPendingAssets,
            IAdapter adapter)
        {
            return Task.FromResult(
            DoesNotAlreadyHaveAnExclusiveAssetSpecification.IsSatisfiedBy(tag, serialNumber, this, otherPendingAssets)
            );
        }

        /// <summary>
        /// Base validation runs first and its failure is returned unchanged; only a passing asset
        /// reaches the product code comparison, which can prompt the user.
        /// </summary>
        public override async Task<ValidationResult> AssetEntryIsValidForAction(AssetEntry assetEntry, IEnumerable<AssetEntry> otherAssetsOnAction, IAdapter adapter)
        {
            var baseResult = await base.AssetEntryIsValidForAction(assetEntry, otherAssetsOnAction, adapter);
            if (!baseResult.IsValid)
            {
                return baseResult;
            }

            // Example: order product code 12 and scanned code 7 prompts; a null entry or null
            // product code also differs from 12 and prompts, shown with the Unknown name. With no
            // order or no order product code, no prompt appears.
            if (Order?.ProductCodeId != null && assetEntry?.ProductCode?.Id != Order.ProductCodeId)
            {
                var scannedProductName = assetEntry?.ProductCode?.Name ?? LocalizableStrings.Unknown;
                var orderProductName = GetOrderProductCodeName(Order.ProductCodeId.Value);
                var confirmMessage = string.Format(LocalizableStrings.ProductCodeMismatchWarningMessage, scannedProductName, orderProductName);
                var shouldAdd = await adapter.ConfirmAsync(
                    LocalizableStrings.ProductCodeMismatchWarningTitle,
                    confirmMessage,
                    LocalizableStrings.Continue,
                    LocalizableStrings.Cancel);
                // Cancelling rejects the asset with AssetNotAdded; Continue lets it through as
                // valid.
                if (!shouldAdd)
                {
                    return ValidationResult.Invalid(LocalizableStrings.AssetNotAdded);
                }
            }

            return ValidationResult.Valid();
        }

        /// <summary>
        /// Reads the cache first, then the repository, and stores whatever was resolved, Unknown
        /// included.
        /// </summary>
        private string GetOrderProductCodeName(int productCodeId)
        {
            if (productCodeNameCache.TryGetValue(productCodeId, out var name))
            {
                return name;
            }

            var resolvedName = productCodeRepository.Get(productCodeId)?.Name ?? LocalizableStrings.Unknown;
            productCodeNameCache[productCodeId] = resolvedName;

            return resolvedName;
        }
        #endregion

        public List<OrderLineItem> ServerLineItems
        {
            // When nothing is stored, a fresh list is returned without being saved, so adding to
            // it changes no state; assign through the setter instead.
            get => GetActionData<List<OrderLineItem>>(ServerLineItemsStateKey) ?? new List<OrderLineItem>();
            set => SetActionData(ServerLineItemsStateKey, value);
        }

        /// <summary>
        /// Returns null for anything but hard goods. Otherwise it starts from the lots of the
        /// stored entry with the same product code, owner flag and line number, then appends each
        /// further lot used by other lines of the same product code, with no quantity set.
        /// </summary>
        public List<LotNumberWithDecimalQuantity> CreateLotNumbersWithQuantity(OrderLineItem lineItem)
        {
            if (lineItem.LineItemType.NotIn(new[] { OrderLineItemTypes.HardGood }))
            {
                return null;
            }
            // Shared filter on hard good product code, used both to find this line's entry and to
            // collect lots from its sibling lines.
            Func<OrderLineItem, bool> hardGoodsWhere = hg => hg.HardGoodProductCode.Id == lineItem.HardGoodProductCode.Id;
            var actionData = GetActionData<List<OrderLineItem>>(ActionDataType.MaintenanceHardGoodLotNumbersWithQuantity);
            var existingHardGood = actionData.Where(hardGoodsWhere).FirstOrDefault(n =>
                n.OrderItemOwnerFlag?.Id == lineItem.OrderItemOwnerFlag?.Id
                && n.LineNumber == lineItem.LineNumber);
            var lotNumbersWithQuantity = existingHardGood != null ? existingHardGood.LotNumbers : new List<LotNumberWithDecimalQuantity>();
            // Example: this line holds lot A, another line of the same product holds A and B; A is
            // skipped as present and B is added, giving A and B.
            foreach (var lotNumberQuantity in actionData
                .Where(hardGoodsWhere)
                .Where(n =>
                !(n.OrderItemOwnerFlag?.Id == lineItem.OrderItemOwnerFlag?.Id
                && n.LineNumber == lineItem.LineNumber))
                .SelectMany(li => li.LotNumbers))
            {
                // The double negative skips a lot number already in the result, so each lot number
                // appears once.
                if (!lotNumbersWithQuantity.None(ln => ln.LotNumber.Equals(lotNumberQuantity.LotNumber)))
                {
                    continue;
                }
                lotNumbersWithQuantity.Add(new LotNumberWithDecimalQuantity { LotNumber = lotNumberQuantity.LotNumber });
            }
            return lotNumbersWithQuantity;
        }

        public GenericConfig GenericConfig { get; }

        public Holder Holder
        {
            get { return GetActionData<Holder>(ActionDataType.Holder); }
            set { SetActionData(ActionDataType.Holder, value); }
        }

        /// <summary>
        /// False when Order is null, since a lifted comparison with null yields false, and also
        /// when the order id is zero or negative.
        /// </summary>
        public bool HasPlannedOrder => Order?.Id > 0;

        public DateTime? InitialEnterAssetsDateTime { get; set; }

        public bool IsThermalReceiptPrintingEnabled => true;

        public bool KeyedInHolder
        {
            get => GetActionData<bool>(KeyedInHolderStateKey);
            set => SetActionData(KeyedInHolderStateKey, value);
        }

        public string LocationLabel => LocalizableStrings.LabelServiceFrom;

        public MaintenanceOrder Order
        {
            get => GetActionData<MaintenanceOrder>(MaintenanceOrderStateKey);
            set => SetActionData(MaintenanceOrderStateKey, value);
        }

        public DateTime? PrintedDate
        {
            get => GetActionData<DateTime?>(PrintedDateStateKey);
            set => SetActionData(PrintedDateStateKey, value);
        }

        public string SignersName
        {
            get => GetActionData<string>(SignersNameStateKey);
            set => SetActionData(SignersNameStateKey, value);
        }

        public bool HasSignature
        {
            // A signature counts only when bytes exist and are non-empty; a zero-length array is
            // treated as unsigned.
            get => SignatureData?.Bytes != null && SignatureData.Bytes.Length != 0;
        }

        public SignatureData SignatureData
        {
            get => GetActionData<SignatureData>(SignatureDataStateKey);
            set => SetActionData(SignatureDataStateKey, value);
        }

        public List<ServiceProductCode> SelectedServiceProductCodes
        {
            get => GetActionData<List<ServiceProductCode>>(SelectedServiceProductCodesStateKey);
            set => SetActionData(SelectedServiceProductCodesStateKey, value);
        }

        public List<(AssetEntry, List<CustomAssetInfo>)> NewCustomAssetInfos
        {
            get => GetActionData<List<(AssetEntry, List<CustomAssetInfo>)>>(NewCustomAssetInfosStateKey);
            set => SetActionData(NewCustomAssetInfosStateKey, value);
        }

        public bool SignLater => false;

        public bool RequiresDeliveryCounter => false;

        public decimal ShipCount => AllShippedItems.GetDisplayQuantityTotal();

        public string ShipCountString => ShipCount.Normalize();

        /// <summary>
        /// With no order the repository is queried for id 0. Its line items are merged with
        /// ServerLineItems, then hard goods and maintenance service items are related to the merged
        /// list before it is sorted by line number, then display name.
        /// </summary>
        public List<OrderLineItem> GetCombinedOrderLineItemData()
        {
            var serverOrderLineItemData = orderRepository.GetLineItemsFor(Order?.Id ?? 0).ToList();
            var orderLineItemData = maintenanceWorkOrderService.MergeMaintenanceLineItems(serverOrderLineItemData, ServerLineItems ?? new List<OrderLineItem>());

            var hardGoods = HardGoods?.ToList() ?? new List<HardGoodEntry>();
            lineItemMatchingService.RelateHardGoodsToLineItems(orderLineItemData, hardGoods);

            var serviceItems = MaintenanceServiceItems?.ToList() ?? new List<MaintenanceServiceItemEntry>();
            lineItemMatchingService.RelateServiceItemsToLineItems(orderLineItemData, serviceItems);

            var items = orderLineItemData.OrderBy(i => i.LineNumber).ThenBy(i => i.DisplayName).ToList();

            return items;
        }

        public IEnumerable<OrderLineItem> GetLineItems(MaintenanceOrder order)
        {
            // A null order gives an empty sequence rather than querying the repository.
            if (order == null) return Array.Empty<OrderLineItem>();

            var items = orderRepository.GetLineItemsFor(order.Id).OrderBy(i => i.LineNumber).ThenBy(i => i.DisplayName).ToList();

            return items;
        }

        public PrintJob[] GetThermalPrinterReceiptPrintJobs(PrinterLanguage language)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The status call runs under a progress indicator; on failure it shows the server error,
        /// or the generic message, and leaves ServerLineItems unchanged, otherwise it replaces them
        /// with the mapped result.
        /// </summary>
        public async Task UpdateServerLineItems(IAdapter adapter)
        {
            await adapter.ShowProgressIndicatorFor(async () =>
            {
                var orderStatusResult = await maintenanceWorkOrderService.GetMaintenanceOrderStatus(Order);
                if (orderStatusResult.IsInvalid)
                {
                    await adapter.ShowErrorMessageAsync(orderStatusResult.ServerErrorOr(LocalizableStrings.ServerErrorMessage), LocalizableStrings.MaintenanceWorkOrderTitle);
                    return;
                }

                var orderStatus = orderStatusResult.Data;
                ServerLineItems = maintenanceWorkOrderService.MapMaintenanceOrderStatusResultToOrderLineItems(orderStatus);

            }, message: LocalizableStrings.RetreiveMaintenanceWorkOrderRecordsProgressIndicatorMessage);
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            await maintenanceWorkOrderService.CreateMaintenanceWorkOrderRecord(this);
        }

        /// <summary>
        /// Makes the action's asset list mirror the union of assets on all maintenance service
        /// items, compared with Matches rather than reference equality.
        /// </summary>
        public void SynchronizeActionAndServiceItemAssets()
        {
            var serviceItemAssets = MaintenanceServiceItems.SelectMany(x => x.Assets).Distinct().ToArray();
            foreach (var sia in serviceItemAssets.Where(sia => Assets.None(a => a.Matches(sia)))) AddAsset(sia);
            // ToList takes a snapshot before RemoveAsset runs, so the sequence being filtered is
            // not changed while it is enumerated.
            foreach (var a in Assets.Where(a => serviceItemAssets.None(sia => sia.Matches(a))).ToList()) RemoveAsset(a);
        }

        /// <summary>
        /// Sums quantities of hard goods entered against this exact product code, owner flag and
        /// line number; with no match the sum is zero.
        /// </summary>
        public decimal GetHardGoodQuantity(OrderLineItem item)
        {
            return HardGoods.Where(hg =>
                        hg.HardGoodProductCodeId == item.HardGoodProductCode.Id
                        && hg.OrderItemOwnerFlagId == item.OrderItemOwnerFlag?.Id
                        && hg.LineNumber == item.LineNumber
                        ).Sum(hg => hg.Quantity);
        }

        public IEnumerable<MaintenanceServiceItemEntry> MaintenanceServiceItems => ServiceItems.OfType<MaintenanceServiceItemEntry>();

        /// <summary>
        /// Built fresh on each read from the current device config; container validation and
        /// fetching of container children both follow AllowMaintenanceOnEmptyContainers.
        /// </summary>
        public AssetsEntryOptions ScanOptions
        {
            get
            {
                return new AssetsEntryOptions
                {
                    EntryMode = AssetEntryMode.ShipOnly,
                    AssetClassificationStrategy = AssetClassificationStrategy.NotRequired,
                    ProductSearchType = ProductSearchTypes.HardGoods | ProductSearchTypes.ServiceProductCodes,
                    LookupType = LookupTypes.OnlineLookupRequired,
                    DisableKeyIn = deviceConfig.AllowKeyingInOfBarcodeDuringMaintenance.IsFalse(),
                    AssetEntryProcessor = new SetCustomAssetInfoForMaintenanceAssetEntryProcessor(),
                    AssetQuantityDisplayStrategy = AssetQuantityDisplayStrategy.EnteredAssetsOnly,
                    CanValidateContainers = deviceConfig.AllowMaintenanceOnEmptyContainers,
                    FetchContainerChildren = deviceConfig.AllowMaintenanceOnEmptyContainers
                };
            }
        }

        /// <summary>
        /// Adds or updates one custom asset info value for an asset, creating the asset's entry in
        /// NewCustomAssetInfos on first use.
        /// </summary>
        public void UpdateCustomAssetInfoToSend(AssetEntry asset, int caiId, string value, int? unitOfMeasureId)
        {
            // Assets are matched with Equals; when none matches, FirstOrDefault returns the
            // default tuple, whose two items are both null.
            var assetCustomAssetInfo = NewCustomAssetInfos.FirstOrDefault(a => a.Item1.Equals(asset));
            if (assetCustomAssetInfo.Item1 == null && assetCustomAssetInfo.Item2 == null)
            {
                var newCai = (asset, new List<CustomAssetInfo>());
                UpdateCustomAssetInfo(caiId, value, unitOfMeasureId, newCai);
                // Append builds a new sequence, so the result is assigned back through the setter
                // to be stored; mutating the new tuple alone would not reach the stored data.
                NewCustomAssetInfos = NewCustomAssetInfos.Append(newCai).ToList();
                return;
            }
            // The tuple is a value copy, but its list item references the same list as the
            // matching element of the list returned by NewCustomAssetInfos.
            UpdateCustomAssetInfo(caiId, value, unitOfMeasureId, assetCustomAssetInfo);
        }

        /// <summary>
        /// Keeps at most one entry per type id in the list: a new type id is added, and an existing
        /// one has its value and unit of measure overwritten, including with null.
        /// </summary>
        private void UpdateCustomAssetInfo(int caiId, string value, int? unitOfMeasureId, (AssetEntry, List<CustomAssetInfo>) assetCustomAssetInfo)
        {
            var existingCAI = assetCustomAssetInfo.Item2.FirstOrDefault(cai =>
                                    cai.TypeId == caiId);
            if (existingCAI == null)
            {
                assetCustomAssetInfo.Item2.Add(new CustomAssetInfo
                {
                    TypeId = caiId,
                    Value = value,
                    UnitOfMeasureId = unitOfMeasureId
                });
                return;
            }

            existingCAI.Value = value;
            existingCAI.UnitOfMeasureId = unitOfMeasureId;
        }
    }
}
