using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Mapping;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Counts the empty or full assets at the user's location, all of them (a complete audit, checked
/// against what the server expects there) or those of one asset family or family collection.
/// </summary>
public class PhysicalInventoryAction : EnterAssetsAction, IAuditAction
{
    private const string AuditTypeStateKey = "PhysicalInventoryAction_AuditType";
    private const string InventoryUseStateStateKey = "PhysicalInventoryAction_InventoryUseState";
    private const string AuditStatusInfoStateKey = "PhysicalInventoryAction_AuditStatusInfo";

    private readonly PhysicalInventoryService physicalInventoryService;
    private readonly IPreferencesManager preferencesManager;
    private readonly DeviceConfig deviceConfig;

    public PhysicalInventoryAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        physicalInventoryService = IoC.Resolve<PhysicalInventoryService>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    private int LocationId => preferencesManager.AuthenticationSession.DefaultLocationTId ?? 0;

    public PhysicalInventoryAuditType PhysicalInventoryAuditType
    {
        get => GetActionData<PhysicalInventoryAuditType>(AuditTypeStateKey);
        set => SetActionData(AuditTypeStateKey, value);
    }

    /// <summary>
    /// Whether empty or full assets are counted.
    /// </summary>
    public InventoryUseState InventoryUseState
    {
        get => GetActionData<InventoryUseState>(InventoryUseStateStateKey);
        set => SetActionData(InventoryUseStateStateKey, value);
    }

    /// <summary>
    /// What is audited: the location, the use state and, for a cycle audit, the asset family or
    /// family collection.
    /// </summary>
    public PhysicalInventoryAuditSelections Selections => new()
    {
        LocationId = LocationId,
        InventoryUseStateId = InventoryUseState?.ItemId,
        AssetFamilyId = PhysicalInventoryAuditType == PhysicalInventoryAuditType.CycleByAssetFamily
            ? GetActionData(ActionDataType.AssetFamily)?.Id
            : null,
        AssetFamilyCollectionId = PhysicalInventoryAuditType == PhysicalInventoryAuditType.CycleByAssetFamilyCollection
            ? GetActionData(ActionDataType.AssetFamilyCollection)?.Id
            : null
    };

    private PhysicalInventoryAuditStatusInfo ServerAuditStatusInfo
    {
        get => GetActionData<PhysicalInventoryAuditStatusInfo>(AuditStatusInfoStateKey);
        set => SetActionData(AuditStatusInfoStateKey, value);
    }

    /// <summary>
    /// The data fetched for a complete audit; other audits expect nothing in particular, so their
    /// status holds only the selections.
    /// </summary>
    public IAuditStatusInfo AuditStatusInfo => ServerAuditStatusInfo ?? new PhysicalInventoryAuditStatusInfo(Selections, [], []);

    /// <summary>
    /// True when the fetched data was fetched for the current selections; without fetched data only
    /// a complete audit lacks it.
    /// </summary>
    public bool AuditDataFromServerMatchesSelections()
    {
        var fetched = ServerAuditStatusInfo?.Selections;
        if (fetched == null)
        {
            return PhysicalInventoryAuditType != PhysicalInventoryAuditType.Complete;
        }

        var current = Selections;
        return fetched.LocationId == current.LocationId
               && fetched.InventoryUseStateId == current.InventoryUseStateId
               && fetched.AssetFamilyId == current.AssetFamilyId
               && fetched.AssetFamilyCollectionId == current.AssetFamilyCollectionId;
    }

    public async Task<bool> TryRetrieveInitialAuditInfo(IAdapter adapter)
    {
        return await UpdateAuditStatusInfo(adapter);
    }

    /// <summary>
    /// Fetches what the server expects at the location for the current selections.
    /// </summary>
    public async Task<bool> UpdateAuditStatusInfo(IAdapter adapter)
    {
        var response = await adapter.ShowProgressIndicatorFor(() => physicalInventoryService.GetAuditStatusFor(Selections));
        if (response.IsInvalid)
        {
            await adapter.ShowErrorMessageAsync(response.ServerErrorOr(LocalizableStrings.ServerErrorMessage), LocalizableStrings.CannotStartAudit);
            return false;
        }

        ServerAuditStatusInfo = response.Data;
        return true;
    }

    public bool IsProductCodeInvalidForAudit(int productCodeId)
    {
        return AuditStatusInfo.IsProductCodeInvalidForAudit(productCodeId);
    }

    public IEnumerable<AuditLineItem> GetOrderedLineItems()
    {
        return AuditLineItemMapper.MapAll(this).OrderBy(li => li.ProductCode?.Name).ToList();
    }

    public bool IsNotScannedEntryAllowedOnAction => deviceConfig.MaxNSUserCanEnterAtATime > 0;

    public bool IsNotScannedEntryProhibitedBecauseProductIsFullyTracked(ProductCode productCode)
    {
        return new IsNotFullyTrackedProductCodeSpecification().IsSatisfiedBy(productCode, WorkingLocationId).IsInvalid;
    }

    public bool IsNotScannedEntryAllowedForProductCodeOnAction(ProductCode productCode)
    {
        return IsNotScannedEntryAllowedOnAction && !IsNotScannedEntryProhibitedBecauseProductIsFullyTracked(productCode);
    }

    public override EnterAssetsOptions EnterAssetsOptions => new()
    {
        ScanOptions = new AssetsEntryOptions
        {
            EntryMode = AssetEntryMode.IgnoreDirection,
            LookupType = LookupTypes.PhysicalInventoryAudit,
            AssetEntryProcessor = new PhysicalInventoryAssetEntryProcessor(),
            ProductSearchType = IsNotScannedEntryAllowedOnAction ? ProductSearchTypes.ActiveProductCodes : ProductSearchTypes.None,
            FetchContainerChildren = true
        }
    };

    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        await physicalInventoryService.CreatePhysicalInventoryAudit(this, LocationId);
    }
}
