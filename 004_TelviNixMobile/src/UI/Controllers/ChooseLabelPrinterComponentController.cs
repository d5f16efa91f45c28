/*
 * Shows the current label printer in a device-choice component and lets the user pick another
 * through LabelPrinterConfigurator. The choice is passed on to OnPrinterSelected, and nothing
 * happens while the device is offline.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.PrinterSettings;

namespace TelviNix.Mobile.UI.Controllers;

public class ChooseLabelPrinterComponentController : BaseComponentController<IChooseDeviceComponentAdapter, IAdapter>
{
    private readonly INetworkStatusProvider networkStatusProvider;

    public ChooseLabelPrinterComponentController(IChooseDeviceComponentAdapter adapter, IAdapter parentAdapter) : base(adapter, parentAdapter)
    {
        networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();

        adapter.ChooseDevice = ChoosePrinter;
        adapter.PrimaryLabel = LocalizableStrings.LabelCurrentPrinter;
    }

    public Action<TcpPrinterInfo> OnPrinterSelected { private get; set; }

    /// <summary>
    /// Write-only: it only updates the displayed text, shows the select placeholder for null, and
    /// clears the two extra lines, which label printers do not use.
    /// </summary>
    public TcpPrinterInfo SelectedPrinter
    {
        set
        {
            Adapter.PrimaryText = value?.Description ?? LocalizableStrings.PlaceholderSelect;
            Adapter.SecondaryText = null;
            Adapter.TertiaryText = null;
        }
    }
    
    /// <summary>
    /// Returns quietly when offline or when the picker is cancelled, so OnPrinterSelected is called
    /// only with a real choice, after the display is updated.
    /// </summary>
    public async Task ChoosePrinter()
    {
        if (networkStatusProvider.IsOffline) return;

        var configurator = new LabelPrinterConfigurator(ParentAdapter);
        var labelPrinterToUse = await configurator.SelectPrinter();
        if (labelPrinterToUse.WasCanceled) return;

        SelectedPrinter = labelPrinterToUse.Printer;
        
        OnPrinterSelected?.Invoke(labelPrinterToUse.Printer);
    }
}
