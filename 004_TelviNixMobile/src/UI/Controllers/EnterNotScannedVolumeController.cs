using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Models;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Workflow step that takes the volume of each not scanned cylinder that the workflow ships (its
/// ShipQuantity of its not scanned product code): one line a cylinder, in the product code's unit.
/// It goes on once every line has a volume; the result is the quantities entered before it (the
/// workflow's ProductEntryResult) with the lines as their volumes.
/// </summary>
public class EnterNotScannedVolumeController : BaseSecondaryWorkflowController<IEnterNotScannedVolumeAdapter, EnterNotScannedVolumeController>
{
    private readonly UnitOfMeasureRepository unitOfMeasureRepository;
    private List<DecimalLine> lines = new();

    public EnterNotScannedVolumeController(IEnterNotScannedVolumeAdapter adapter) : base(adapter)
    {
        unitOfMeasureRepository = IoC.Resolve<UnitOfMeasureRepository>();
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        var productCode = Workflow.GetData<ProductCode>("NsProductCode") ?? Workflow.GetData<Product>("Product")?.ProductCode;
        var unit = productCode?.UnitOfMeasureId is { } unitId ? unitOfMeasureRepository.Get(unitId) : null;
        var quantity = (int)Workflow.GetData<decimal>("ShipQuantity");
        lines = Enumerable.Range(1, Math.Max(quantity, 0))
            .Select(i => new DecimalLine($"{productCode?.Name} {i}", i.ToString(), unit))
            .ToList();

        Adapter.ViewTitle = LocalizableStrings.SetVolumeTitle;
        Adapter.Instructions = LocalizableStrings.EnterVolumeForAsset.FormatUsing(productCode?.Name);
        Adapter.MaximumPrecisionAllowed = DecimalPrecision.Volume;
        Adapter.VolumeUnitsOfMeasure = unit == null ? new List<UnitOfMeasure>() : unitOfMeasureRepository.GetAllByType(unit.TypeId);
        Adapter.VolumeChanged = _ => Validate();
        Adapter.Lines = lines;
        Validate();
    }

    private void Validate()
    {
        Adapter.CanContinue = lines.All(l => l.Measurement.Value > 0);
    }

    protected override object GetResult()
    {
        var result = Workflow.GetData<ProductEntryResult>(SecondaryWorkflowDataKeys.ProductEntryResult);
        result.NotScannedVolumes = lines;
        return result;
    }
}
