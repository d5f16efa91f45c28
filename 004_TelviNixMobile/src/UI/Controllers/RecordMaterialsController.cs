/*
 * Drives a screen that lists the materials on an action and lets the user change them. Its
 * behaviour depends on whether the action is a RecordMaterialsAction. In that mode it shows used,
 * returned, additional and destroyed quantities, offers no add, and may prefill lines from the
 * container's materials. Otherwise it shows requested and delivered quantities and allows
 * multi-select and delete. Add, scan and edit all run a secondary workflow whose result
 * ProcessResult merges by material code id. SetMaterials gives the adapter, the workflow options
 * and the action one shared list.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class RecordMaterialsController : BaseActionController<IRecordMaterialsAdapter, IRecordMaterialsAction, RecordMaterialsController>
{
    private readonly INavigationProvider navigationProvider;
    /// <summary>
    /// Shared with every secondary workflow started here, carrying the current action type, the
    /// current lines and the material to preselect.
    /// </summary>
    private readonly SelectMaterialOptions options;
    private readonly ContainersService containersService;

    private List<IEnteredItem> items;

    public RecordMaterialsController(IRecordMaterialsAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        containersService = IoC.Resolve<ContainersService>();
        options = new SelectMaterialOptions();
        items = [];
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.DeleteSelected = DeleteSelected;
        Adapter.MaterialSelected = MaterialSelected;
        Adapter.CancelEdit = CancelEdit;

        // This mode flag picks the visible quantity columns, whether adding and multi-select are
        // offered, and whether container prefill runs.
        var isRecordMaterialsAction = Action is RecordMaterialsAction;

        Adapter.MaterialsVisibilityMap = new MaterialsVisibilityMap
        {
            ShowRequestedQuantity = !isRecordMaterialsAction,
            ShowDeliveredQuantity = !isRecordMaterialsAction,
            ShowUsedQuantity = isRecordMaterialsAction,
            ShowReturnedQuantity = isRecordMaterialsAction,
            ShowAdditionalQuantity = isRecordMaterialsAction,
            ShowDestroyedQuantity = isRecordMaterialsAction
        };

        // Falls back to an empty list, so the adapter, options and action never receive null from
        // here.
        var materials = Action.RecordMaterials ?? [];

        SetMaterials(materials);

        options.CurrentAction = Adapter.Action.GetType();

        Adapter.CanAddMaterial = !isRecordMaterialsAction;
        Adapter.RecordMaterialsInstructionsVisible = !isRecordMaterialsAction;
        Adapter.AllowMultipleSelections = !isRecordMaterialsAction;

        Adapter.AddMaterial = AddMaterial;
        Adapter.Scan = Scan;
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

        // Prefill runs after the handlers and flags are wired, so a lookup failure can still
        // override CanContinue and the warning.
        if (isRecordMaterialsAction)
        {
            await SetUpForRecordMaterialsActionAsync(materials);
        }
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();

        SetContextMenuVisibility();
    }

    private void SetContextMenuVisibility()
    {
        // In RecordMaterialsAction mode selecting a line opens its edit workflow instead, so the
        // context menu stays hidden there.
        Adapter.ShowContextMenu = Adapter.SelectedMaterials.HasItems() && Action is not RecordMaterialsAction;
    }

    protected override bool ValidateNext()
    {
        return Validate();
    }

    private bool Validate()
    {
        if (Action.RecordMaterials.HasItems())
        {
            // Clears any warning left from an earlier failed check once at least one material
            // exists.
            Adapter.WarningMessage = null;
            return true;
        }

        Adapter.WarningMessage = LocalizableStrings.MaterialsRequired;
        return false;
    }

    private async Task UpdateMaterial()
    {
        // start secondary workflow and enter materials details
        var result = await navigationProvider.StartSecondaryWorkflow<RecordMaterials>(
            Adapter,
            SecondaryWorkflowType.EnterRecordMaterialDetails,
            options);
        ProcessResult(result);
    }

    private async Task AddMaterial()
    {
        // start secondary workflow and enter materials details
        var result = await navigationProvider.StartSecondaryWorkflow<RecordMaterials>(Adapter, SecondaryWorkflowType.AddMaterial, options);
        ProcessResult(result);
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await ProcessScan(value);
    }

    private async Task Scan()
    {
        // Only the first scanned item is used; cancelling or scanning nothing leaves the list
        // unchanged.
        var results = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, ScanOptions);

        if (results.None())
        {
            return;
        }

        await ProcessScan(results[0].TagValueOrDefault());
    }

    private async Task ProcessScan(string materialName)
    {
        // The scanned text is treated as a search term, and the first matching material code is
        // preselected for the details workflow.
        var matchingMaterialCodes = IoC.Resolve<MaterialCodeRepository>().SearchMaterialCodes(materialName).ToList();
        var resultFound = matchingMaterialCodes.Any();
        
        NotifyUser(resultFound);

        if (resultFound)
        {
            options.SelectedMaterial = matchingMaterialCodes.FirstOrDefault();
            var result = await navigationProvider.StartSecondaryWorkflow<RecordMaterials>(
                Adapter,
                SecondaryWorkflowType.EnterRecordMaterialDetails,
                options);

            ProcessResult(result);
        }
        else
        {
            Adapter.ShowToast(LocalizableStrings.SearchMaterialsNoDataMessage);
        }
    }

    private ScanItemsOptions ScanOptions
    {
        get
        {
            var scanOptions = new ScanItemsOptions
            {
                Title = LocalizableStrings.ViewTitleScanMaterial,
                ItemTypes = [ScanItemType.Description],
                NotifyUserOnSuccess = false,
            };

            return scanOptions;
        }
    }

    /// <summary>
    /// A null result means the workflow produced nothing, so the list and warnings are left as they
    /// were.
    /// </summary>
    private void ProcessResult(RecordMaterials result)
    {
        if (result is null)
        {
            return;
        }

        var existingMaterials = Action.RecordMaterials ?? [];

        // Entries are keyed by MaterialCodeId. For example, if code 7 exists with UsedQuantity 2
        // and the result for code 7 has UsedQuantity 5, the existing line becomes 5 and no second
        // line is added.
        var existingMaterial = existingMaterials.FirstOrDefault(e => e.MaterialCodeId == result.MaterialCodeId);

        if (existingMaterial is null)
        {
            existingMaterials.Add(result);
        }
        else
        {
            // The lot number and all quantities are overwritten by the result, but the existing
            // name is kept.
            existingMaterial.LotNumber = result.LotNumber;
            existingMaterial.AdditionalQuantity = result.AdditionalQuantity;
            existingMaterial.DeliveredQuantity = result.DeliveredQuantity;
            existingMaterial.DestroyedQuantity = result.DestroyedQuantity;
            existingMaterial.RequestedQuantity = result.RequestedQuantity;
            existingMaterial.ReturnedQuantity = result.ReturnedQuantity;
            existingMaterial.UsedQuantity = result.UsedQuantity;
        }

        // Validate then clears the materials-required warning, the list is saved for crash
        // recovery, and the menu visibility is recomputed.
        SetMaterials(existingMaterials);
        Validate();
        SaveCrashRecovery();
        SetContextMenuVisibility();
    }

    private void CancelEdit()
    {
        Adapter.DeselectAllMaterials();
        Adapter.ShowContextMenu = false;
    }

    private async Task MaterialSelected()
    {
        if (Action is RecordMaterialsAction)
        {
            Adapter.ShowContextMenu = false;
            // Only the first selected line is edited. Its name, lot and code id are copied into a
            // new MaterialCode so the details workflow opens on it.
            var material = Adapter.SelectedMaterials.First();
            options.SelectedMaterial = new MaterialCode
            {
                Name = material.MaterialName,
                LotNumber = material.LotNumber,
                Id = material.MaterialCodeId
            };
            await UpdateMaterial();
            return;
        }

        Adapter.ShowContextMenu = Adapter.SelectedMaterials.HasItems();
    }

    private async Task DeleteSelected()
    {
        var enteredItems = Action.RecordMaterials;
        var selectedItems = Adapter.SelectedMaterials?.ToList();

        // Nothing selected gives a toast instead of a confirmation prompt.
        if (selectedItems.None())
        {
            Adapter.ShowToast(LocalizableStrings.SelectItemToDeleteErrorMessage);
            return;
        }

        var delete = await Adapter.ConfirmAsync(
            LocalizableStrings.ConfirmItemDeleteTitle,
            LocalizableStrings.ConfirmItemDeleteMessage,
            LocalizableStrings.Remove,
            LocalizableStrings.DontRemove);

        if (!delete)
        {
            return;
        }

        // A new list is built from the action's entries minus the selected ones, then passed to
        // SetMaterials so all three holders move to it together.
        var updatedMaterials = enteredItems.Except(selectedItems).ToList();

        SetMaterials(updatedMaterials);

        // The menu is hidden first, then recomputed from whatever selection the adapter still
        // reports.
        Adapter.ShowContextMenu = false;
        SetContextMenuVisibility();
        SaveCrashRecovery();
    }

    private async Task SetUpForRecordMaterialsActionAsync(IEnumerable<RecordMaterials> materials)
    {
        var recordMaterialsAction = (RecordMaterialsAction)Action;
        // The container lookup runs only when the action has no materials yet and a container id
        // is present.
        if (!materials.Any() && recordMaterialsAction.Container?.ContainerId is not null)
        {
            var response = await containersService.GetMaterialsForContainer(recordMaterialsAction.Container.ContainerId.Value);

            // A failed or empty response blocks continuing and shows the server's error when one
            // is given, otherwise a generic lookup message.
            if (response.IsInvalid || response.Data is null)
            {
                Adapter.WarningMessage = response.ServerErrorOr(LocalizableStrings.UnableToLookupMaterialsMessage);
                Adapter.CanContinue = false;
                return;
            }

            // A container with no materials blocks continuing with its own warning.
            if (response.Data.Materials.None())
            {
                Adapter.WarningMessage = LocalizableStrings.RecordMaterialsActionExistsMissingSort;
                Adapter.CanContinue = false;
                return;
            }

            // A container material already tied to this action's id blocks continuing with a
            // warning.
            if (response.Data.Materials.Any(c => c.ActionId == recordMaterialsAction.ActionId))
            {
                Adapter.WarningMessage = LocalizableStrings.RecordMaterialsActionExists;
                Adapter.CanContinue = false;
                return;
            }

            // Each container material becomes a new line holding only name, code id and lot, with
            // its quantities left for the user to enter.
            SetMaterials(response.Data.Materials.Select(m => new RecordMaterials { MaterialName = m.Name, MaterialCodeId = m.MaterialCodeId, LotNumber = m.LotNumber }).ToList());
            Adapter.WarningMessage = string.Empty;
            Adapter.CanContinue = true;
        }
    }

    /// <summary>
    /// All three holders get the same list instance, so later in-place changes made through the
    /// action's list are seen by the adapter and the options too.
    /// </summary>
    private void SetMaterials(List<RecordMaterials> materials)
    {
        Adapter.Lines = materials;
        options.Lines = materials;
        Action.RecordMaterials = materials;
    }
}
