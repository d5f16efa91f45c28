using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Prints the labels of one production lot: the lot is identified from a scanned asset or chosen
/// from a filtered list, then lot, asset family and rack labels are printed or reprinted. The
/// print records are posted by the print screen as each print succeeds, so this action is not
/// persisted and nothing is synced when it completes.
/// </summary>
public class PrintLotLabelsAction : BaseAction, IRackInfoAction
{
    private const string SelectedLotStateKey = "PrintLotLabels_SelectedLot";
    private const string PrintableLabelQuantitiesStateKey = "PrintLotLabels_PrintableLabelQuantities";
    private const string LotSelectionMethodStateKey = "PrintLotLabels_LotSelectionMethod";
    private const string EligibleLotsStateKey = "PrintLotLabels_EligibleLots";
    private const string LotFiltersStateKey = "PrintLotLabels_LotFilters";

    private readonly DeviceConfig deviceConfig;

    public PrintLotLabelsAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

        InitializeIfNotSet(LotFiltersStateKey, new LotFilters(CreateDefaultDateFilter(deviceConfig)));
    }

    /// <summary>
    /// Lots are eligible for label printing for the configured number of weeks, so the widest date
    /// filter reaches back that far (one day when nothing is configured).
    /// </summary>
    private static DateFilter CreateDefaultDateFilter(DeviceConfig deviceConfig)
    {
        var days = deviceConfig.NumberOfWeeksLotsAreEligibleForLabelPrinting > 0
            ? deviceConfig.NumberOfWeeksLotsAreEligibleForLabelPrinting * 7
            : 1;

        return new DateFilter
        {
            Label = LocalizableStrings.RelativeTimeDaysAgo.FormatUsing(days),
            TimeSpan = TimeSpan.FromDays(-days)
        };
    }

    #region Lot selection

    /// <summary>
    /// A tag handed over from another action; the identify step looks it up once and clears it.
    /// </summary>
    public string InitialTag
    {
        get => GetActionData(ActionDataType.InitialTag);
        set => SetActionData(ActionDataType.InitialTag, value);
    }

    /// <summary>
    /// When the client fills assets that are not scanned, a lot cannot always be found from an
    /// asset, so the identify step may be passed and the lot chosen from the list.
    /// </summary>
    public bool ClientFillsNotScannedAssets => deviceConfig.EnableNonHolderNSAssetsDuringFill;

    public PrintableLot SelectedLot
    {
        get => GetActionData<PrintableLot>(SelectedLotStateKey);
        set => SetActionData(SelectedLotStateKey, value);
    }

    /// <summary>
    /// Null until a lot has been chosen.
    /// </summary>
    public LotSelectionMethods? LotSelectionMethod
    {
        get => GetActionData<LotSelectionMethods?>(LotSelectionMethodStateKey);
        set => SetActionData(LotSelectionMethodStateKey, value);
    }

    /// <summary>
    /// The lots fetched from the server; null means they were never fetched.
    /// </summary>
    public List<PrintableLot> EligibleLots
    {
        get => GetActionData<List<PrintableLot>>(EligibleLotsStateKey);
        set => SetActionData(EligibleLotsStateKey, value);
    }

    /// <summary>
    /// The filters of the lot list. The object is the stored one, so changes made through it are
    /// kept.
    /// </summary>
    public LotFilters LotFilters => GetActionData<LotFilters>(LotFiltersStateKey);

    /// <summary>
    /// The rack filter of the lot list, set through the rack component.
    /// </summary>
    public Rack Rack
    {
        get => LotFilters.Rack;
        set
        {
            var filters = LotFilters;
            filters.Rack = value;
            SetActionData(LotFiltersStateKey, filters);
        }
    }

    /// <summary>
    /// The asset family filter of the lot list, set through the rack component.
    /// </summary>
    public AssetFamily AssetFamily
    {
        get => LotFilters.AssetFamily;
        set
        {
            var filters = LotFilters;
            filters.AssetFamily = value;
            SetActionData(LotFiltersStateKey, filters);
        }
    }

    #endregion

    #region Labels

    /// <summary>
    /// The labels of the selected lot with the quantities chosen to print; null until fetched for
    /// the lot.
    /// </summary>
    public List<PrintableLabelQuantity> PrintableLabelQuantities
    {
        get => GetActionData<List<PrintableLabelQuantity>>(PrintableLabelQuantitiesStateKey);
        set => SetActionData(PrintableLabelQuantitiesStateKey, value);
    }

    private IEnumerable<PrintableLabelQuantity> LabelQuantities => PrintableLabelQuantities ?? Enumerable.Empty<PrintableLabelQuantity>();

    public IEnumerable<PrintableLabelQuantity> LotLabelQuantities => LabelQuantities.Where(q => q.LabelType == LotLabelType.Lot);

    public PrintableLabelQuantity AssetFamilyLabelQuantity => LabelQuantities.FirstOrDefault(q => q.LabelType == LotLabelType.AssetFamily);

    public PrintableLabelQuantity RackLabelQuantity => LabelQuantities.FirstOrDefault(q => q.LabelType == LotLabelType.Rack);

    /// <summary>
    /// True while some label selected for reprint has no valid reason.
    /// </summary>
    public bool IsMissingRequiredReprintReason => LabelQuantities.Any(q => q.IsMissingRequiredReprintReason);

    #endregion

    /// <summary>
    /// The lot list is passed when the identify step found the lot from a scanned asset.
    /// </summary>
    public override bool CanNavigateTo(WorkflowStep step) =>
        (step.View != MobileViews.SelectLot || LotSelectionMethod != LotSelectionMethods.FromAssetScan) && base.CanNavigateTo(step);

    /// <summary>
    /// Cancelling asks first once a lot has been chosen, since the selection would be lost.
    /// </summary>
    public override async Task<bool> ValidateCancel(IActionAdapter adapter)
    {
        if (SelectedLot == null) return true;

        return await adapter.ConfirmAsync(
            LocalizableStrings.CancelActionTitle,
            LocalizableStrings.CancelUnpersistedActionMessage,
            LocalizableStrings.ButtonYesCancel,
            LocalizableStrings.ButtonNoKeepSelections);
    }
}
