using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// What a bulk tank got on a delivery: the volume filled, or the initial and end readings (whose
/// difference is the volume filled; the end reading within the tank's capacity), the lot number and
/// whether planning ignores the delivery. Done hands the bulk delivery details back.
/// </summary>
public class CollectBulkDeliveryDetailsController : BaseModalController<ICollectBulkDeliveryDetailsAdapter, CollectBulkDeliveryDetailsController>
{
    private const int LotNumberMaxLength = 50;
    private readonly CollectBulkDeliveryDetailsOptions options;
    private Input<string> volumeInput;
    private bool collectVolumeFilled = true;

    public CollectBulkDeliveryDetailsController(ICollectBulkDeliveryDetailsAdapter adapter, CollectBulkDeliveryDetailsOptions options) : base(adapter)
    {
        this.options = options;
    }

    public static void Create(ICollectBulkDeliveryDetailsAdapter adapter, CollectBulkDeliveryDetailsOptions options) =>
        _ = new CollectBulkDeliveryDetailsController(adapter, options);

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.LabelVolume;
        Adapter.Instructions = LocalizableStrings.EnterVolumeForAsset.FormatUsing(options.ProductCodeName);
        Adapter.LotNumberMaxLength = LotNumberMaxLength;
        Adapter.LotNumber = options.LotNumber;
        Adapter.IgnoredInPlanning = options.IsIgnoredInPlanning;
        volumeInput = new Input<string>(options.VolumeReading?.VolumeFilled.Normalize(), _ => Validate());
        Adapter.InitialVolume.Measurement = volumeInput;
        Adapter.InitialVolume.Precision = DecimalPrecision.Volume;
        Adapter.InitialVolume.UnitOfMeasureVisible = options.VolumeUnitOfMeasure != null;
        Adapter.InitialVolume.UnitOfMeasureCode = options.VolumeUnitOfMeasure?.Code;
        Adapter.OnEndVolumeChanged = Validate;
        Adapter.SwitchVolumeEntryStyle = SwitchVolumeEntryStyle;
        Adapter.Done = Done;
        Adapter.Cancel = Adapter.CancelAndDismiss;
        ShowVolumeEntryStyle();
    }

    private void SwitchVolumeEntryStyle()
    {
        collectVolumeFilled = !collectVolumeFilled;
        ShowVolumeEntryStyle();
    }

    private void ShowVolumeEntryStyle()
    {
        Adapter.ShowVolumeFilled = collectVolumeFilled;
        Adapter.SwitchVolumeEntryMenuTitle = collectVolumeFilled
            ? LocalizableStrings.CollectInitialAndEndVolumeMenuItem
            : LocalizableStrings.CollectVolumeFilledMenuItem;
        Validate();
    }

    private decimal? VolumeFilled
    {
        get
        {
            var volume = volumeInput.Value.ToDecimalOrDefault(-1);
            if (collectVolumeFilled)
            {
                return volume > 0 ? volume : null;
            }

            var end = Adapter.EndVolume.ToDecimalOrDefault(-1);
            return volume >= 0 && end >= volume && (options.MaxCapacity == null || end <= options.MaxCapacity) ? end - volume : null;
        }
    }

    private void Validate()
    {
        var end = collectVolumeFilled ? -1 : Adapter.EndVolume.ToDecimalOrDefault(-1);
        Adapter.WarningMessage = end < 0 ? null
            : end < volumeInput.Value.ToDecimalOrDefault(0) ? LocalizableStrings.EndVolumeMustBeGreaterThanOrEqualToInitialVolume
            : end > options.MaxCapacity ? LocalizableStrings.EndVolumeCannotExceedMaxCapacityX0.FormatUsing($"{options.MaxCapacity.Value.Normalize()} {options.MaxCapacityUnitOfMeasure?.Code}".Trim())
            : null;
        Adapter.EnableDone = VolumeFilled != null;
    }

    private void Done()
    {
        if (VolumeFilled is not { } volumeFilled)
        {
            return;
        }

        Adapter.SuccessAndDismiss(new BulkDeliveryInfo
        {
            VolumeReading = new VolumeFilledReading(volumeFilled),
            UnitOfMeasure = options.VolumeUnitOfMeasure,
            IsIgnoredInPlanning = Adapter.IgnoredInPlanning,
            LotNumber = Adapter.LotNumber
        });
    }
}
