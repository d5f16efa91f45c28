using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Fills assets, either for a chosen product code or on a rack for an asset family, with a lot
/// number, the fill pressure and the work orders the fill is for.
/// </summary>
public class FillAction : EnterAssetsAction, IRackInfoAction, IHasFillByMethod, IAssignsFullProductCodes
{
    private const string RackStateKey = "FillAction_Rack";
    private const string TransferredRackStateKey = "FillAction_TransferredRack";
    private const string PressureStateKey = "FillAction_Pressure";
    private const string ProductLotStateKey = "FillAction_ProductLot";
    private const string SelectedOptionsStateKey = "FillAction_SelectedOptions";
    private const string EligibleWorkOrdersStateKey = "FillAction_EligibleWorkOrders";
    private const string SelectedWorkOrdersStateKey = "FillAction_SelectedWorkOrders";
    private const string NewCustomAssetInfosStateKey = "FillAction_NewCustomAssetInfos";

    private readonly DeviceConfig deviceConfig;
    private readonly FillsService fillsService;
    private readonly IPreferencesManager preferencesManager;

    public FillAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        fillsService = IoC.Resolve<FillsService>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();

        InitializeIfNotSet(ActionDataType.ProductCodeMap, new List<ProductCodeMapValue>());
        InitializeIfNotSet(EligibleWorkOrdersStateKey, new List<WorkOrderInfo>());
        InitializeIfNotSet(SelectedWorkOrdersStateKey, new List<WorkOrderInfo>());
        InitializeIfNotSet(NewCustomAssetInfosStateKey, new List<(AssetEntry, List<CustomAssetInfo>)>());
    }

    #region Rack, asset family and lot

    public Rack Rack
    {
        get => GetActionData<Rack>(RackStateKey);
        set => SetActionData(RackStateKey, value);
    }

    public AssetFamily AssetFamily
    {
        get => GetActionData(ActionDataType.AssetFamily);
        set => SetActionData(ActionDataType.AssetFamily, value);
    }

    /// <summary>
    /// The rack of the fill this one was transferred from, while its lot may still be reused.
    /// </summary>
    public Rack TransferredRack
    {
        get => GetActionData<Rack>(TransferredRackStateKey);
        set => SetActionData(TransferredRackStateKey, value);
    }

    public AssetFamily TransferredAssetFamily
    {
        get => GetActionData(ActionDataType.TransferredAssetFamily);
        set => SetActionData(ActionDataType.TransferredAssetFamily, value);
    }

    /// <summary>
    /// The rack and asset family the current lot was made for.
    /// </summary>
    public RackFillOptions SelectedOptions
    {
        get => GetActionData<RackFillOptions>(SelectedOptionsStateKey);
        set => SetActionData(SelectedOptionsStateKey, value);
    }

    public ScannedItem LotNumber
    {
        get => GetActionData(ActionDataType.LotNumber);
        set => SetActionData(ActionDataType.LotNumber, value);
    }

    public string ProductLot
    {
        get => GetActionData<string>(ProductLotStateKey);
        set => SetActionData(ProductLotStateKey, value);
    }

    /// <summary>
    /// The lot number the entered assets got while they were sorted, if any.
    /// </summary>
    public string LotNumberAssignedDuringSort => Assets
        .Select(a => a.CustomAssetInfoProperties?.FirstOrDefault(cai => cai.TypeId == CustomAssetInfoTypeIds.NextLotNumber)?.DisplayValue)
        .FirstOrDefault(lotNumber => lotNumber.HasValue());

    public string GetFillByMethod() => AssetFamily?.GetFillByMethod();

    #endregion

    #region Pressure

    public Measurement Pressure
    {
        get => GetActionData<Measurement>(PressureStateKey);
        set => SetActionData(PressureStateKey, value);
    }

    /// <summary>
    /// A pressure is entered for asset families filled by pressure.
    /// </summary>
    public bool ShouldCollectPressureFor(AssetFamily assetFamily)
    {
        return assetFamily?.GetFillByMethod() == CustomInfo.FillByMethods.Pressure;
    }

    #endregion

    #region Work orders

    public List<WorkOrderInfo> EligibleWorkOrders
    {
        get => GetActionData<List<WorkOrderInfo>>(EligibleWorkOrdersStateKey);
        set => SetActionData(EligibleWorkOrdersStateKey, value ?? new List<WorkOrderInfo>());
    }

    public List<WorkOrderInfo> SelectedWorkOrders
    {
        get => GetActionData<List<WorkOrderInfo>>(SelectedWorkOrdersStateKey);
        set => SetActionData(SelectedWorkOrdersStateKey, value ?? new List<WorkOrderInfo>());
    }

    public bool FoundEligibleWorkOrders => EligibleWorkOrders.Any();

    /// <summary>
    /// The chosen work orders that assets on this fill are for.
    /// </summary>
    public IEnumerable<WorkOrderInfo> AssetWorkOrders =>
        SelectedWorkOrders.Where(wo => AllAssets.Any(a => a.ProductCode?.Id == wo.ProductCodeId));

    /// <summary>
    /// How many of the entered items have the product code, not scanned quantities included.
    /// </summary>
    public decimal GetTotalQualifyingAssetQuantityFor(int productCodeId)
    {
        return AllAssets.Where(a => a.ProductCode?.Id == productCodeId).Sum(a => a.DisplayQuantity);
    }

    #endregion

    #region Full product codes

    public List<ProductCodeMapValue> ProductCodeMap => GetActionData(ActionDataType.ProductCodeMap);

    /// <summary>
    /// The mapped full product codes that assets on this fill got.
    /// </summary>
    public IEnumerable<ProductCodeMapValue> MappedProductCodesInUseOnAction =>
        ProductCodeMap.Where(map => Assets.Any(a => a.ProductCode?.Id == map.FullProductCode?.Id));

    public FullProductCodeAssignmentOptions FullProductCodeAssignmentOptions => new()
    {
        CanCollectPressure = deviceConfig.EnterFillPressurePerProductCode,
        ShouldValidateWorkingPressure = deviceConfig.ValidateWorkingPressureDuringRackFill,
        ShouldReclassifyAssetsToEmptyFirst = true,
        ShouldGenerateEmptyProductCodesForUnknownAssets = true
    };

    #endregion

    #region Custom asset info

    /// <summary>
    /// Custom asset info entered for assets during the fill, sent with the record.
    /// </summary>
    public List<(AssetEntry, List<CustomAssetInfo>)> NewCustomAssetInfos
    {
        get => GetActionData<List<(AssetEntry, List<CustomAssetInfo>)>>(NewCustomAssetInfosStateKey);
        set => SetActionData(NewCustomAssetInfosStateKey, value);
    }

    /// <summary>
    /// Keeps one value per custom asset info type and asset; entering a type again replaces its
    /// value and unit.
    /// </summary>
    public void UpdateCustomAssetInfoToSend(AssetEntry asset, int customAssetInfoTypeId, string value, int? unitOfMeasureId)
    {
        var assetCustomAssetInfos = NewCustomAssetInfos.FirstOrDefault(a => a.Item1.Equals(asset));
        if (assetCustomAssetInfos.Item1 == null && assetCustomAssetInfos.Item2 == null)
        {
            assetCustomAssetInfos = (asset, new List<CustomAssetInfo>());
            NewCustomAssetInfos = NewCustomAssetInfos.Append(assetCustomAssetInfos).ToList();
        }

        var existing = assetCustomAssetInfos.Item2.FirstOrDefault(cai => cai.TypeId == customAssetInfoTypeId);
        if (existing == null)
        {
            assetCustomAssetInfos.Item2.Add(new CustomAssetInfo { TypeId = customAssetInfoTypeId, Value = value, UnitOfMeasureId = unitOfMeasureId });
            return;
        }

        existing.Value = value;
        existing.UnitOfMeasureId = unitOfMeasureId;
    }

    #endregion

    /// <summary>
    /// Asks before a change of rack, asset family or work orders removes every entered item; true
    /// when nothing was entered or the user agreed.
    /// </summary>
    public async Task<bool> ConfirmChangeAndRemoveAllAssets(IAdapter adapter)
    {
        if (!HasEnteredItems)
        {
            return true;
        }

        if (!await adapter.ConfirmAsync(LocalizableStrings.ClearAssetsTitle, LocalizableStrings.ChangedDataRequiresAssetsCleared, LocalizableStrings.ContinueAndRemove, LocalizableStrings.DontRemove))
        {
            return false;
        }

        ClearAssets();
        ClearNotScannedAssets();
        ClearHardGoods();
        ClearContainers();
        NewCustomAssetInfos = new List<(AssetEntry, List<CustomAssetInfo>)>();
        return true;
    }

    /// <summary>
    /// A rack fill looks the assets up for the rack and gives them full product codes; any other
    /// fill uses the chosen product code.
    /// </summary>
    public override EnterAssetsOptions EnterAssetsOptions => new()
    {
        ScanOptions = new AssetsEntryOptions
        {
            EntryMode = AssetEntryMode.IgnoreDirection,
            ProductSearchType = ProductSearchTypes.ActiveProductCodes,
            LookupType = Rack != null ? LookupTypes.RackFill : LookupTypes.NormalFill,
            AssetEntryProcessor = Rack != null ? new RackFillAssetEntryProcessor() : new NormalFillAssetEntryProcessor(),
            AllowSecondaryAddNew = deviceConfig.FillEnableSecondaryAddNew,
            CheckForPressureUnderfill = deviceConfig.CheckForPressureUnderfill,
            FetchContainerChildren = true
        }
    };

    /// <summary>
    /// Assets carry their own product codes unless one product code was chosen for the whole fill.
    /// </summary>
    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        var useProductCodeOnAsset = GetActionData(ActionDataType.ProductCode) == null;
        await fillsService.CreateFillRecord(this, preferencesManager.AuthenticationSession.DefaultLocationTId, useProductCodeOnAsset, deviceConfig.EnterFillPressurePerProductCode);
    }
}
