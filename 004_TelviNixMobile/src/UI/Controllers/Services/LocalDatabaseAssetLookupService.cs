/*
 * Resolves a scanned or typed asset against the on-device database and turns it into an
 * ItemEntryResult for the entry screen. LookupAsset first tries the bulk tank table and then the
 * asset table. Each table is searched by asset id, then tag, then serial number. A found asset is
 * checked for use state, then status, then truck load record, and the first failure becomes an
 * error result. Otherwise an AssetEntry or ContainerEntry is filled from the record, falling back
 * to the caller's tag and serial. Container children are attached only on request.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using static ServiceStack.StringExtensions;
using static TelviNix.Mobile.Extensions.GenericExtensions;
using static TelviNix.Mobile.Extensions.StringExtensions;
using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.UI.Controllers.Services;

/// <summary>
/// Has no online path. The repositories are resolved from IoC once, at construction, and reused for
/// every lookup.
/// </summary>
public class LocalDatabaseAssetLookupService : IAssetLookupService
{
    private readonly IAdapter adapter;
    private readonly AssetRepository assetRepository;
    private readonly AssetNoteRepository assetNoteRepository;
    private readonly UseStateRepository useStateRepository;
    private readonly ProductCodeRepository productCodeRepository;
    private readonly ContainerRepository containerRepository;
    private readonly OwnershipRepository ownershipRepository;
    private readonly DeviceConfig deviceConfig;
    private readonly BulkTanksRepository bulkTankRepository;
    /// <summary>
    /// Optional. When null, the caller's isShip is used as given and IsTransferFromRelatedHolder
    /// stays false.
    /// </summary>
    private readonly PaperlessDeliveryAssetDirectionEvaluator assetDirectionEvaluator;
    private readonly IActionRequiresTruckLoadRecord actionRequiresTruckLoadRecord;
    /// <summary>
    /// Rebuilt on each use state check from the current action and return flag.
    /// </summary>
    private IActionUseStateSpecification actionUseStateSpecification;

    public LocalDatabaseAssetLookupService(IAdapter adapter, PaperlessDeliveryAssetDirectionEvaluator assetDirectionEvaluator = null)
    {
        this.adapter = adapter;
        this.assetDirectionEvaluator = assetDirectionEvaluator;
        assetRepository = IoC.Resolve<AssetRepository>();
        useStateRepository = IoC.Resolve<UseStateRepository>();
        productCodeRepository = IoC.Resolve<ProductCodeRepository>();
        containerRepository = IoC.Resolve<ContainerRepository>();
        ownershipRepository = IoC.Resolve<OwnershipRepository>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        bulkTankRepository = IoC.Resolve<BulkTanksRepository>();
        assetNoteRepository = IoC.Resolve<AssetNoteRepository>();
        actionRequiresTruckLoadRecord = IoC.Resolve<IActionRequiresTruckLoadRecord>();
    }

    /// <summary>
    /// Always true, because this service only reads the local database.
    /// </summary>
    public bool IsOnlineLookupDisabled => true;

    public async Task<ItemEntryResult> LookupAsset(int? assetId, Tag tag, string serialNumber, IAction action, AssetEntry lastAsset, bool returnsOnly = false, IBarcodeScanner barcodeScanner = null, bool fetchContainerChildren = false, bool isShip = false, bool notifyUser = true)
    {
        // A bulk tank match is returned outright and skips every asset validation below. Null
        // means tracking is off or nothing matched, so lookup continues in the asset table.
        ItemEntryResult foundBulkTank = await GetMatchingBulkTankAsset(assetId, tag, serialNumber, action, isShip);
        if (foundBulkTank != null)
        {
            return foundBulkTank;
        }

        var localAsset = PerformLocalAssetLookup(assetId, tag, serialNumber);

        // Only a known local asset fills in a missing tag or serial. A tag built from the record
        // is marked as Scanned.
        if (localAsset is { IsKnownAsset: true })
        {
            if (tag == null)
            {
                tag = new Tag { Value = localAsset.TrackNum, EntryMethod = EntryMethod.Scanned };
            }
            if (serialNumber.IsNullOrEmpty())
            {
                serialNumber = localAsset.SerialNumber;
            }
        }

        var isTransferFromRelatedHolder = false;
        // When an evaluator is present it overrides the caller's isShip. Ship and Transfer both
        // count as shipping, and only Transfer marks the entry as coming from a related holder.
        if (assetDirectionEvaluator != null)
        {
            var assetInfoForEvaluator = PaperlessDeliveryAssetDirectionEvaluator.AssetInfo.MapFrom(localAsset);
            var deliveryDirection =
                await assetDirectionEvaluator.GetStandardAssetDeliveryDirection(
                    assetInfoForEvaluator,
                    action,
                    adapter
                );
            isShip = deliveryDirection == DeliveryDirection.Ship || deliveryDirection == DeliveryDirection.Transfer;
            isTransferFromRelatedHolder = deliveryDirection == DeliveryDirection.Transfer;
        }

        // fetchContainerChildren is passed as skipContainerChildAssets. When children will be
        // fetched below, only the container itself is checked here and each child is checked in
        // the loop. Otherwise the container's current children are checked instead of the
        // container. isReturn is the inverse of isShip.
        var (isUseStateValid, invalidUseStateErrorMessage) = ValidateAssetUseState(localAsset, action, !isShip, fetchContainerChildren);
        if (!isUseStateValid)
        {
            // The validators treat a null asset or action as valid, so an unknown asset still
            // reaches the entry built below.
            return CreateAssetEntryErrorResult(invalidUseStateErrorMessage);
        }

        var (isAssetStatusValid, invalidStatusErrorMessage) = ValidateAssetStatus(localAsset, action);
        if (!isAssetStatusValid)
        {
            return CreateAssetEntryErrorResult(invalidStatusErrorMessage);
        }

        var (hasTruckLoadRecord, truckLoadRecordErrorMessage) = ValidateAssetHasTruckLoadRecord(localAsset, action);
        if (!hasTruckLoadRecord)
        {
            return CreateAssetEntryErrorResult(truckLoadRecordErrorMessage);
        }

        // A null localAsset yields a plain AssetEntry with no id, carrying only the caller's tag
        // and serial.
        AssetEntry assetEntry = localAsset is { IsContainer: true }
            ? new ContainerEntry()
            : new AssetEntry();

        assetEntry.AssetId = localAsset?.Id;
        // The database track number takes precedence over the entered tag. The entered tag is kept
        // only when the record has no track number.
        assetEntry.Tag = localAsset?.TrackNum.HasValue() == true
            ? new Tag { Value = localAsset.TrackNum, EntryMethod = EntryMethod.Scanned }
            : tag;
        assetEntry.SerialNumber = localAsset?.SerialNumber.ValueOr(serialNumber) ?? serialNumber;
        assetEntry.ProductCode = GetProductCode(localAsset?.ProductCodeId);
        assetEntry.EnteredAt = DateTime.UtcNow;
        assetEntry.IsShip = isShip;
        assetEntry.LotNumber = localAsset?.LotNumber;
        assetEntry.ExpDate = localAsset?.ExpDate;
        assetEntry.UseStateId = localAsset?.UseStateId;
        assetEntry.Ownership = (localAsset?.OwnershipId).NullOr(GetOwnership);
        assetEntry.Note = assetNoteRepository.GetAssetNote(assetEntry);
        assetEntry.WasLookupAlertSkipped = true;
        assetEntry.OrderItemOwnerFlagId = localAsset?.OrderItemOwnerFlagId;
        assetEntry.HolderId = localAsset?.HolderId;
        assetEntry.PickedAsEmpty = localAsset?.PickedAsEmpty;
        assetEntry.Volume = localAsset?.Volume;
        assetEntry.IsTransferFromRelatedHolder = isTransferFromRelatedHolder;

        // Pack and bundle quantities are written as custom info values only when the record has
        // them.
        if (localAsset?.PackQuantity.HasValue() == true)
        {
            assetEntry.UpdateOrAddCustomAssetInfoValue(9, localAsset.PackQuantity);
        }

        if (localAsset?.BundleQuantity.HasValue() == true)
        {
            assetEntry.UpdateOrAddCustomAssetInfoValue(322, localAsset.BundleQuantity);
        }

        // Without a product code the entry is returned at once, so container children are never
        // loaded for it.
        if (assetEntry.ProductCode == null)
        {
            return CreateAssetEntryResult(assetEntry);
        }

        // Children are loaded only when requested and when the container has a database id. A
        // container with no container record keeps empty child lists.
        if (fetchContainerChildren && assetEntry is ContainerEntry containerEntry && containerEntry.AssetId != null)
        {
            var containerTruck = containerRepository.GetByAssetId((int)containerEntry.AssetId);
            if (containerTruck != null)
            {
                containerEntry.Container = containerTruck;
                var dataCache = IoC.Resolve<IDataCache>();
                foreach (var asset in assetRepository.GetContainerChildAssets(containerTruck.Id))
                {
                    // Each child's own use state is checked, not its children. One invalid child
                    // fails the whole container lookup and discards the children already added.
                    var (isContainerChildUseStateValid, invalidContainerChildUseStateErrorMessage) =
                        ValidateAssetUseState(asset, action, !isShip, skipContainerChildAssets: true);

                    if (!isContainerChildUseStateValid)
                    {
                        return CreateAssetEntryErrorResult(invalidContainerChildUseStateErrorMessage);
                    }

                    var containerEntryAsset = AssetEntry.FromAsset(asset, true, default, isShip, dataCache);
                    containerEntryAsset.Note = assetNoteRepository.GetAssetNote(containerEntryAsset);
                    containerEntryAsset.WasLookupAlertSkipped = true;
                    containerEntry.AssetsInContainer.Add(containerEntryAsset);
                }

                // Not-scanned contents become quantity lines without tag or serial, using the
                // original quantity recorded on the container.
                foreach (var notScannedContainerAssetTruck in containerTruck.ContainerNotScannedAssets)
                {
                    containerEntry.NotScannedAssetsInContainer.Add(
                        new NotScannedAssetEntry
                        {
                            ProductCode = GetProductCode(notScannedContainerAssetTruck.ProductCodeId),
                            EnteredAt = DateTime.UtcNow,
                            Quantity = notScannedContainerAssetTruck.OriginalQuantity,
                            IsInContainer = true,
                            IsShip = isShip
                        }
                    );
                }
            }
        }

        return CreateAssetEntryResult(assetEntry);
    }

    /// <summary>
    /// Returns null when bulk tank tracking is off or nothing matches, which lets LookupAsset fall
    /// back to the asset table.
    /// </summary>
    private async Task<ItemEntryResult> GetMatchingBulkTankAsset(int? assetId, Tag tag, string serialNumber, IAction action, bool isShip = false)
    {
        if (!deviceConfig.IsTrackingBulkTanks)
        {
            return null;
        }

        var bulkTank = PerformLocalBulkTankLookup(assetId, tag, serialNumber);

        if (bulkTank == null)
        {
            return null;
        }

        if (bulkTank.IsKnownAsset)
        {
            if (tag == null)
            {
                tag = new Tag { Value = bulkTank.TrackNum, EntryMethod = EntryMethod.Scanned };
            }

            if (serialNumber.IsNullOrEmpty())
            {
                // For bulk tanks the missing serial is taken from CrossRef.
                serialNumber = bulkTank.CrossRef;
            }
        }

        // With an evaluator, the direction comes from the tank's product code and the action cast
        // to DeliveryAction. Otherwise the caller's flag is used.
        var assetIsShip = assetDirectionEvaluator == null
            ? isShip
            : await assetDirectionEvaluator.IsShipForBulkTank((action as DeliveryAction), bulkTank.ProductCode, adapter);

        return new ItemEntryResult
        {
            Asset = new BulkTankEntry
            {
                AssetId = bulkTank.IsKnownAsset ? bulkTank.AssetId : null,
                HolderStr = bulkTank.HolderStr,
                Tag = tag,
                SerialNumber = serialNumber,
                EnteredAt = DateTime.UtcNow,
                ProductCode = bulkTank.ProductCode,
                IsShip = assetIsShip
            }
        };
    }

    /// <summary>
    /// Keys are tried in fixed precedence: asset id, then a non-empty tag value, then serial. Only
    /// the first present key is searched, so a miss on the id never falls back to the tag.
    /// </summary>
    private BulkTank PerformLocalBulkTankLookup(int? assetId, Tag tag, string serialNumber)
    {
        if (assetId != null)
        {
            return bulkTankRepository.GetByAssetId((int)assetId);
        }

        if (tag?.Value.HasValue() == true)
        {
            return bulkTankRepository.GetByTrackNum(tag.Value);
        }

        if (serialNumber.HasValue())
        {
            return bulkTankRepository.GetBySerialNumber(serialNumber);
        }

        return null;
    }

    /// <summary>
    /// Uses the same precedence as the bulk tank search. For example, with assetId 5 and a tag both
    /// given, only id 5 is looked up, and if no such row exists the result is null.
    /// </summary>
    private Asset PerformLocalAssetLookup(int? assetId, Tag tag, string serialNumber)
    {
        if (assetId != null)
        {
            return assetRepository.GetById((int)assetId);
        }

        if (tag?.Value.HasValue() == true)
        {
            return assetRepository.GetByTrackNum(tag.Value);
        }

        if (serialNumber.HasValue())
        {
            return assetRepository.GetBySerialNumber(serialNumber);
        }

        return null;
    }

    /// <summary>
    /// A null asset or action counts as valid. A container checked without skipContainerChildAssets
    /// is judged by its children, not by itself.
    /// </summary>
    private (bool isValid, string error) ValidateAssetUseState(Asset asset, IAction action, bool isReturn, bool skipContainerChildAssets)
    {
        if (action == null || asset == null)
        {
            return (isValid: true, error: null);
        }

        if (asset.IsContainer && !skipContainerChildAssets)
        {
            return ValidateContainerChildAssetsUseState(asset, action, isReturn);
        }

        actionUseStateSpecification = ActionUseStateSpecificationFactory.SpecificationFor(action, isReturn);
        var specIsSatisfied = actionUseStateSpecification.IsSatisfiedBy(asset, action);
        if (specIsSatisfied)
        {
            return (isValid: true, error: null);
        }

        // The use state name may be null if the id is not found, and the message is still
        // formatted with it.
        var useState = useStateRepository.Get(asset.UseStateId);
        var error = AssetX0InvalidUseStateX1.FormatUsing(asset.TrackNum, useState?.Name);
        return (isValid: false, error);
    }

    /// <summary>
    /// A container with no record or no child rows passes. Removed child rows are skipped, and the
    /// first invalid child's error is returned. A child id missing from the asset table passes,
    /// because ValidateAssetUseState accepts a null asset.
    /// </summary>
    private (bool isValid, string error) ValidateContainerChildAssetsUseState(Asset asset, IAction action, bool isReturn)
    {
        var container = containerRepository.GetByAssetId(asset.Id);
        if (container?.ContainerAssets == null || container.ContainerAssets.Count == 0)
        {
            return (isValid: true, error: null);
        }

        foreach (var containerAsset in container.ContainerAssets.Where(ca => !ca.IsRemoved))
        {
            var childAsset = assetRepository.GetById(containerAsset.AssetId);

            var (isValid, error) = ValidateAssetUseState(childAsset, action, isReturn, skipContainerChildAssets: true);

            if (!isValid)
            {
                return (isValid: false, error);
            }
        }

        return (isValid: true, error: null);
    }

    private (bool isValid, string error) ValidateAssetStatus(Asset asset, IAction action)
    {
        if (action == null || asset == null)
        {
            return (isValid: true, error: null);
        }

        var isValid = new IsAssetStatusValidForActionSpecification().IsSatisfiedBy(asset, action);

        if (isValid)
        {
            return (isValid: true, error: null);
        }

        return (isValid: false, error: AssetStatusInvalidErrorMessage);
    }

    private (bool isValid, string error) ValidateAssetHasTruckLoadRecord(Asset asset, IAction action)
    {
        if (action == null || asset == null)
        {
            return (isValid: true, error: null);
        }

        // A failure here is reported with the required-asset-not-found message, not a message
        // specific to truck loads.
        var isValid = actionRequiresTruckLoadRecord.IsSatisfiedBy(asset, action);

        if (isValid)
        {
            return (isValid: true, error: null);
        }

        return (isValid: false, error: AssetLookupAsseNotFoundRequiredAssetMessage);
    }

    private ProductCode GetProductCode(int? productCodeId) =>
        productCodeId.NullOr(id => productCodeRepository.Get(id));

    private static ItemEntryResult CreateAssetEntryResult(AssetEntry assetEntry) =>
        new() { Asset = assetEntry };

    private static ItemEntryResult CreateAssetEntryErrorResult(string errorMessage) =>
        new() { ErrorMessage = errorMessage };

    private Ownership GetOwnership(int id) => ownershipRepository.Get(id);
}
