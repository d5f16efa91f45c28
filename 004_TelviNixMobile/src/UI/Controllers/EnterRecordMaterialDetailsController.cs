using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// One material's details (the EnterRecordMaterialDetails view, IEnterRecordMaterialDetailsAdapter): its lot number
/// and a line for each quantity that the action records (the used, returned, additional and destroyed quantities
/// when materials are recorded on a container, as RecordMaterialsController shows them; the requested and delivered
/// ones otherwise), each starting from what the action holds for the material. The result is the material's line.
/// </summary>
public class EnterRecordMaterialDetailsController : BaseSecondaryWorkflowController<IEnterRecordMaterialDetailsAdapter, EnterRecordMaterialDetailsController>
{
    private readonly SelectMaterialOptions options;
    private List<MaterialCodeQuantityLotLine> lines;
    private Input<string> lotNumberInput;

    public EnterRecordMaterialDetailsController(IEnterRecordMaterialDetailsAdapter adapter, SelectMaterialOptions options) : base(adapter)
    {
        this.options = options;
    }

    public static void Create(IEnterRecordMaterialDetailsAdapter adapter, SelectMaterialOptions options) => new EnterRecordMaterialDetailsController(adapter, options);

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        // Adding a material (the AddMaterial workflow) starts with choosing it from the material codes; no choice ends the workflow.
        if (Workflow.WorkflowType == SecondaryWorkflowType.AddMaterial)
        {
            var picked = await IoC.Resolve<INavigationProvider>().ShowModalAsync<ISearchResult>(Adapter, MobileViews.SearchableList, SearchOptions.Materials) as SearchItem;
            if (picked?.RawObject is not MaterialCode chosen)
            {
                IoC.Resolve<INavigationProvider>().FinishSecondaryWorkflow(Adapter, null);
                return;
            }

            options.SelectedMaterial = chosen;
        }

        var material = options.SelectedMaterial;
        var recorded = options.Lines?.FirstOrDefault(l => l.MaterialCodeId == material.Id);
        MaterialQuantityType[] types = options.CurrentAction == typeof(RecordMaterialsAction)
            ? [MaterialQuantityType.UsedQuantity, MaterialQuantityType.ReturnedQuantity, MaterialQuantityType.AdditionalQuantity, MaterialQuantityType.DestroyedQuantity]
            : [MaterialQuantityType.RequestedQuantity, MaterialQuantityType.DeliveredQuantity];
        lotNumberInput = new Input<string>(recorded?.LotNumber ?? material.LotNumber, _ => { });
        lines = types.Select(type => new MaterialCodeQuantityLotLine
        {
            MaterialQuantityType = type,
            MaterialName = material.Name,
            LotNumber = lotNumberInput.Value,
            AssignedQuantity = recorded == null ? 0 : QuantityOf(recorded, type)
        }).ToList();

        Adapter.ViewTitle = material.Name;
        Adapter.Lines = lines;
        Adapter.MaterialQuantityChanged = (quantity, _) => quantity;
        Adapter.LotNumber = lotNumberInput;
        Adapter.CanEditLotNumber = material.LotNumber.DoesNotHaveValue();
        Adapter.Scan = ScanLotNumber;
    }

    private static int QuantityOf(RecordMaterials material, MaterialQuantityType type) => type switch
    {
        MaterialQuantityType.RequestedQuantity => material.RequestedQuantity,
        MaterialQuantityType.DeliveredQuantity => material.DeliveredQuantity,
        MaterialQuantityType.UsedQuantity => material.UsedQuantity,
        MaterialQuantityType.ReturnedQuantity => material.ReturnedQuantity,
        MaterialQuantityType.AdditionalQuantity => material.AdditionalQuantity,
        _ => material.DestroyedQuantity
    };

    private async Task ScanLotNumber()
    {
        var scanned = await IoC.Resolve<INavigationProvider>().ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems,
            new ScanItemsOptions { ItemTypes = [ScanItemType.LotNumber] });
        if (scanned.HasItems() && scanned[0].TagValueOrDefault().HasValue())
        {
            lotNumberInput.Value = scanned[0].TagValueOrDefault();
        }
    }

    private int Quantity(MaterialQuantityType type) => lines.FirstOrDefault(l => l.MaterialQuantityType == type)?.AssignedQuantity ?? 0;

    protected override object GetResult() => new RecordMaterials
    {
        MaterialCodeId = options.SelectedMaterial.Id,
        MaterialName = options.SelectedMaterial.Name,
        LotNumber = lotNumberInput.Value,
        RequestedQuantity = Quantity(MaterialQuantityType.RequestedQuantity),
        DeliveredQuantity = Quantity(MaterialQuantityType.DeliveredQuantity),
        UsedQuantity = Quantity(MaterialQuantityType.UsedQuantity),
        ReturnedQuantity = Quantity(MaterialQuantityType.ReturnedQuantity),
        AdditionalQuantity = Quantity(MaterialQuantityType.AdditionalQuantity),
        DestroyedQuantity = Quantity(MaterialQuantityType.DestroyedQuantity)
    };
}
