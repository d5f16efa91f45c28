/*
 * Shows the current Bluetooth receipt printer in a device-choice component, with optional type and
 * address lines. It lets the user pick a printer through ReceiptPrinterConfigurator once Bluetooth
 * is on and permissions are granted, and then reports the choice to OnPrinterSelected.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.PrinterSettings;

namespace TelviNix.Mobile.UI.Controllers;

public class ChooseReceiptPrinterComponentController : BaseComponentController<IChooseDeviceComponentAdapter, IAdapter>
{
    public ChooseReceiptPrinterComponentController(IChooseDeviceComponentAdapter adapter, IAdapter parentAdapter) : base(adapter, parentAdapter)
    {
        adapter.ChooseDevice = ChooseBluetoothPrinter;
        adapter.PrimaryLabel = LocalizableStrings.LabelCurrentPrinter;
        adapter.SecondaryLabel = LocalizableStrings.Type;
        adapter.TertiaryLabel = LocalizableStrings.Address;
    }

    public Action<BluetoothPrinterInfo> OnPrinterSelected { private get; set; }
    
    public bool ShowSecondaryAndTertiaryFields { get; set; }

    /// <summary>
    /// ShowSecondaryAndTertiaryFields is read when this setter runs, so it must be set before the
    /// printer is assigned to take effect. The address line is filled only when the printer's Name
    /// has a value.
    /// </summary>
    public BluetoothPrinterInfo SelectedPrinter
    {
        set
        {
            Adapter.PrimaryText = value?.DisplayName ?? LocalizableStrings.PlaceholderSelect;

            if (ShowSecondaryAndTertiaryFields)
            {
                Adapter.SecondaryText = value.NullOr(printer => printer.PrinterLanguage.ToString());
                Adapter.TertiaryText = value.NullOr(printer => printer.Name.HasValue() ? printer.Address : null);
            }
            else
            {
                Adapter.SecondaryText = null;
                Adapter.TertiaryText = null;
            }
        }
    }

    /// <summary>
    /// Stops without a message if Bluetooth is disabled, permissions are refused or the picker is
    /// cancelled. Only a completed choice updates the display and notifies OnPrinterSelected.
    /// </summary>
    public async Task ChooseBluetoothPrinter()
    {
        if (ParentAdapter.BluetoothProvider.IsBluetoothDisabled) return;

        var permissionsGranted = await CheckAndRequestBluetoothPermissions(false);
        if (!permissionsGranted) return;

        var configurator = new ReceiptPrinterConfigurator(ParentAdapter);
        var receiptPrinterToUse = await configurator.SelectPrinter();
        if (receiptPrinterToUse.WasCanceled) return;

        SelectedPrinter = receiptPrinterToUse.Printer;
        OnPrinterSelected?.Invoke(receiptPrinterToUse.Printer);
    }
}
