using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Receives assets from a vendor into the session's default location. In the normal receive types
/// one product code, lot number, expiration date and purchase order apply to every asset; with
/// generated product codes each asset gets the full product code mapped from its empty one for the
/// chosen asset family.
/// </summary>
public class VendorReceiveAction : EnterAssetsAction, IAssignsFullProductCodes, IHasFillByMethod
{
    private readonly ActionsService actionsService;
    private readonly IPreferencesManager preferencesManager;
    private readonly DeviceConfig deviceConfig;

    public VendorReceiveAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        actionsService = IoC.Resolve<ActionsService>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

        // Kept when present, so mappings chosen before a crash are reused.
        InitializeIfNotSet(ActionDataType.ProductCodeMap, new List<ProductCodeMapValue>());
    }

    #region Receipt details

    public AssetFamily AssetFamily
    {
        get => GetActionData(ActionDataType.AssetFamily);
        set => SetActionData(ActionDataType.AssetFamily, value);
    }

    /// <summary>
    /// The product code every asset is received as, in the normal receive types.
    /// </summary>
    public ProductCode ProductCode
    {
        get => GetActionData(ActionDataType.ProductCode);
        set => SetActionData(ActionDataType.ProductCode, value);
    }

    public string PurchaseOrder
    {
        get => GetActionData(ActionDataType.PurchaseOrder);
        set => SetActionData(ActionDataType.PurchaseOrder, value);
    }

    public DateTime? ExpirationDate
    {
        get => GetActionData(ActionDataType.ExpirationDate);
        set => SetActionData(ActionDataType.ExpirationDate, value);
    }

    public ScannedItem LotNumber
    {
        get => GetActionData(ActionDataType.LotNumber);
        set => SetActionData(ActionDataType.LotNumber, value);
    }

    /// <summary>
    /// True when the lot number rules for this receipt (product code or the assets' product codes)
    /// require a lot number and none has been entered.
    /// </summary>
    public bool IsMissingRequiredLotNumber =>
        LotNumberConfig.CreateFromAction(this).IsRequired && LotNumber.TagValueOrDefault().DoesNotHaveValue();

    /// <summary>
    /// How the chosen asset family is filled; null without an asset family.
    /// </summary>
    public string GetFillByMethod() => AssetFamily?.GetFillByMethod();

    #endregion

    #region Full product code assignment

    /// <summary>
    /// Comes straight from the action data, so mappings added by the assignment service are kept.
    /// </summary>
    public List<ProductCodeMapValue> ProductCodeMap => GetActionData(ActionDataType.ProductCodeMap);

    /// <summary>
    /// Received assets are not filled here, so no pressure is collected or checked. Known assets
    /// are moved to their empty code first, and unknown ones get a generated empty code, before
    /// the full code is looked up.
    /// </summary>
    public FullProductCodeAssignmentOptions FullProductCodeAssignmentOptions => new()
    {
        CanCollectPressure = false,
        ShouldValidateWorkingPressure = false,
        ShouldReclassifyAssetsToEmptyFirst = true,
        ShouldGenerateEmptyProductCodesForUnknownAssets = true
    };

    #endregion

    #region Workflow

    /// <summary>
    /// The online-lookup receive type looks assets up on the server and accepts assets it does
    /// not know; the other types look them up on the device.
    /// </summary>
    public override EnterAssetsOptions EnterAssetsOptions => new()
    {
        Rows = new IValueRow[]
        {
            new LabelValueRow
            {
                Label = _ => LocalizableStrings.LabelProductCode,
                Value = action => (action as VendorReceiveAction)?.ProductCode?.Name
            },
            new LabelValueRow
            {
                Label = _ => LocalizableStrings.LabelLotNumber,
                Value = action => (action as VendorReceiveAction)?.LotNumber.TagValueOrDefault()
            }
        },
        ScanOptions = new AssetsEntryOptions
        {
            EntryMode = AssetEntryMode.IgnoreDirection,
            LookupType = deviceConfig.VendorReceiveType == VendorReceiveTypes.NormalWithOnlineLookup
                ? LookupTypes.LookupByAction
                : LookupTypes.Local,
            AssetEntryProcessor = new VendorReceiveAssetEntryProcessor()
        }
    };

    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        await actionsService.CreateVendorReceiveRecord(this, preferencesManager.AuthenticationSession?.DefaultLocationTId);
    }

    #endregion
}
