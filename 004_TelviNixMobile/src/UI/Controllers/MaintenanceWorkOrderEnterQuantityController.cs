/*
 * Lets the user enter a ship quantity and notes for one hard-good line of a maintenance work
 * order, and turns them into a ProductEntryResult for the workflow. InitializeAsync wraps the
 * workflow options in a MaintenanceWorkOrderEnterQuantityLineItem, fills the adapter and wires the
 * increment and decrement buttons to the ShipQuantity property. ShipQuantity is the single path
 * between the text input and the workflow: its setter stores the value under its own name and
 * refreshes the Next/Done button. ValidateNext checks the quantity before BeforeNextAsync stores
 * the quantity and the built result in workflow data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers;

public class MaintenanceWorkOrderEnterQuantityController : BaseSecondaryWorkflowController<IMaintenanceWorkOrderEnterQuantityAdapter, MaintenanceWorkOrderEnterQuantityController>
{
    /// <summary>
    /// Read from workflow data in the constructor. When no options are stored there, a default
    /// instance is used instead.
    /// </summary>
    private readonly MaintenanceWorkOrderEnterQuantityOptions options;
    private Input<string> shipQuantityInput;
    /// <summary>
    /// Field initializers run before the constructor body, so deviceConfig is already resolved when
    /// the constructor copies its precision and lot-number flag into these fields.
    /// </summary>
    private readonly int maxPrecision;
    private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository = IoC.Resolve<HardGoodProductCodeRepository>();
    private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    private readonly bool lotNumberCaptureEnabled;

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        // Must come first, because every later step reads workOrderLineItem, including
        // GetNextLabel at the end of this method.
        workOrderLineItem = new MaintenanceWorkOrderEnterQuantityLineItem(options);

        Workflow.SetData("HardGoodProductCode", workOrderLineItem.HardGoodProductCode);
        Workflow.SetData("LotNumberCaptureEnabled", lotNumberCaptureEnabled);
        Adapter.ViewTitle = LocalizableStrings.MaintenanceWorkOrderEnterQuantityTitle;
        Adapter.ShowPrimary = true;
        Adapter.EnablePrimary = true;
        Adapter.ItemName = workOrderLineItem.DisplayName;
        Adapter.ItemDescription = workOrderLineItem.Description;
        Adapter.ItemComments = workOrderLineItem.Comments;
        Adapter.Instruction = null;
        // MaxShipQuantity is fixed at 99999, so the field allows 5 characters.
        Adapter.MaxShipLength = workOrderLineItem.MaxShipQuantity.ToString().Length;
        Adapter.OrderedShipQuantity = workOrderLineItem.OrderedShipQuantityTotal.ToString();
        Adapter.BillingCode = workOrderLineItem.BillingCode.HasValue() ? LocalizableStrings.OrderItemBillingCode.FormatUsing(workOrderLineItem.BillingCode) : null;

        // Each button moves the quantity by 1 within the line item's limits of 0 to 99999, then
        // assigns it through the ShipQuantity setter, so workflow data and the button label stay
        // in step.
        Adapter.IncrementShip = () => ShipQuantity = Counter.IncrementQuantity(ShipQuantity, workOrderLineItem.MaxShipQuantity, 1);
        Adapter.DecrementShip = () => ShipQuantity = Counter.DecrementQuantity(ShipQuantity, workOrderLineItem.MinShipQuantity, workOrderLineItem.MaxShipQuantity, 1);

        DecimalPrecision precision = new(12, deviceConfig.MaxHardGoodQuantityPrecision);

        // The change callback does nothing, so typed text updates the input's value but does not
        // run the ShipQuantity setter. Typed values reach workflow data in BeforeNextAsync.
        shipQuantityInput = new Input<string>(workOrderLineItem.ActualShipQuantity.Normalize(), _ => {}, precision);
        
        Adapter.ActualShipQuantity = shipQuantityInput;
        InitializeNotes(workOrderLineItem);

        // Records the starting quantity so later views see a value even if the user never changes
        // it.
        Workflow.SetData(nameof(ShipQuantity), ShipQuantity);
        Adapter.UpdateRightNavigationBarButton(GetNextLabel(), Workflow.IsLastView(Workflow.CurrentView));
    }
    private MaintenanceWorkOrderEnterQuantityLineItem workOrderLineItem;
    private Input<string> notesInput;

    public MaintenanceWorkOrderEnterQuantityController(IMaintenanceWorkOrderEnterQuantityAdapter adapter) : base(adapter)
    {
        options = Workflow.GetData<MaintenanceWorkOrderEnterQuantityOptions>(Workflow.WorkflowOptionsKey) ?? new MaintenanceWorkOrderEnterQuantityOptions();
        maxPrecision = deviceConfig.MaxHardGoodQuantityPrecision;
        lotNumberCaptureEnabled = deviceConfig.LotNumberCaptureEnabled;
    }

    /// <summary>
    /// Parsed from the input text on every read. Text that does not parse returns MinShipQuantity -
    /// 1, which is -1 with a minimum of 0, so IsInputValid always rejects it with the range
    /// message.
    /// </summary>
    private decimal ShipQuantity
    {
        get
        {
            if (!decimal.TryParse(shipQuantityInput.Value, out var value))
            {
                value = workOrderLineItem.MinShipQuantity - 1;
            }

            return value;
        }
        set
        {
            shipQuantityInput.Value = value.Normalize();
            Workflow.SetData(nameof(ShipQuantity), ShipQuantity);
            Adapter.UpdateRightNavigationBarButton(GetNextLabel(), Workflow.IsLastView(Workflow.CurrentView));
        }
    }
    
    private void InitializeNotes(MaintenanceWorkOrderEnterQuantityLineItem hardgoodsItem)
    {
        var notes = hardgoodsItem?.Notes;
        // GetResult reads notesInput.Value directly and does not use the captured local.
        notesInput = new Input<string>(notes, s =>
        {
            notes = s;
        });
        Adapter.Notes = notesInput;
    }

    /// <summary>
    /// Checks run in this order and stop at the first failure: range, then decimal places, then
    /// zero on a new line. For example, with maxPrecision 2, a value of 5.123 passes the 0 to 99999
    /// range check and then fails the precision check.
    /// </summary>
    private bool IsInputValid(out string message)
    {
        message = null;
        if (ShipQuantity < workOrderLineItem.MinShipQuantity || ShipQuantity > workOrderLineItem.MaxShipQuantity)
        {
            message = LocalizableStrings.QuantityOutOfRangeMessage.FormatUsing(workOrderLineItem.MinShipQuantity, workOrderLineItem.MaxShipQuantity);
            return false;
        }

        if (!ShipQuantity.IsWithinPrecision(maxPrecision))
        {
            message = LocalizableStrings.QuantityMaxDecimalPlacesAllowedMessage.FormatUsing(maxPrecision);
            return false;
        }
        
        // A zero quantity is allowed on an existing line but not on a new one. The message reports
        // 1 as the minimum to match this rule.
        if (options.IsNewLine && ShipQuantity == 0)
        {
            message = LocalizableStrings.QuantityOutOfRangeMessage.FormatUsing(1, workOrderLineItem.MaxShipQuantity);
            return false;
        }

        return true;
    }

    protected override object GetResult()
    {
        // Closes the keyboard before the input value is read.
        Adapter.DismissKeyboard();
        var entry = new HardGoodEntry
        {
            HardGoodProductCode = workOrderLineItem.HardGoodProductCode,
            OrderItemOwnerFlagId = options.LineItem.OrderItemOwnerFlag?.Id,
            LineNumber = options.LineItem.LineNumber,
            Quantity = ShipQuantity,
            LotNumberWithQuantity = workOrderLineItem.LotNumberWithQuantity,
            Notes = notesInput.Value.HasValue() ? notesInput.Value : string.Empty,
        };
        var result = new ProductEntryResult
        {
            HardGoodEntry = entry,
        };
        return result;
    }

    protected override bool ValidateNext()
    {
        var isInputValid = IsInputValid(out var message);
        // On success the message is null, which also clears any earlier warning.
        Adapter.WarningMessage = message;
        return isInputValid;
    }

    protected override Task BeforeNextAsync()
    {
        Workflow.SetData(nameof(ShipQuantity), ShipQuantity);
        // Builds a fresh result from the current input, so typed quantities are captured here even
        // though typing never ran the ShipQuantity setter.
        Workflow.SetData("ProductEntryResult", GetResult());
        return Task.CompletedTask;
    }

    protected override string GetNextLabel()
    {
        // Shows Next only when lot capture is enabled on the device, the product code record
        // requires lot numbers during maintenance work orders, and the quantity is above zero. It
        // shows Done otherwise, including when the repository returns no record. For example, a
        // quantity of 0 always gives Done.
        return lotNumberCaptureEnabled && workOrderLineItem is not null && hardGoodProductCodeRepository.Get(workOrderLineItem.HardGoodProductCode.Id) is { IsLotNumberRequiredDuringMaintenanceWorkOrder: true } && ShipQuantity > 0
            ? LocalizableStrings.MenuNext
            : LocalizableStrings.MenuDone;
    }
}

/// <summary>
/// Exposes the option's line item to the controller with fixed quantity limits. The starting
/// quantity and the lot numbers come from the options, not from the line.
/// </summary>
public class MaintenanceWorkOrderEnterQuantityLineItem(MaintenanceWorkOrderEnterQuantityOptions options)
{
    private readonly OrderLineItem lineItem = options.LineItem;

    public HardGoodProductCode HardGoodProductCode => lineItem.HardGoodProductCode;

    public string DisplayName => lineItem.DisplayName;

    public string Description => lineItem.Description;
    
    public string BillingCode => lineItem.BillingCode;

    public string Notes => lineItem.Notes;

    public string Comments => lineItem.Comments;
    
    public decimal OrderedShipQuantityTotal => lineItem.OrderedQuantityTotal;

    public int MinShipQuantity => 0;
    public int MaxShipQuantity => 99999;

    public List<LotNumberWithDecimalQuantity> LotNumberWithQuantity => options.LotNumbersWithQuantity;

    public decimal ActualShipQuantity => options.HardGoodQuantity;
}
