/*
 * Finds which printer language a remote printer speaks and closes a progress modal with the
 * answer. After base initialisation, a background task opens one connection and runs each probe in
 * the map on it in turn, reporting progress before each. The first probe that gets a response
 * decides the result, which is passed to SuccessAndDismiss. If no probe matches, a toast is shown
 * and the modal is cancelled.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Toshiba;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class IdentifyPrinterTypeController : ProgressModalController<IdentifyPrinterTypeController>
{
    private readonly IAdapter adapter;
    private readonly IdentifyPrinterTypeOptions options;

    /// <summary>
    /// Each probe wraps the shared connection in that language's writer and returns true when the
    /// printer answers its request.
    /// </summary>
    private readonly IDictionary<PrinterLanguage, Func<IDeviceConnection, bool>> matchesPrinterTypeFuncMap = new Dictionary<PrinterLanguage, Func<IDeviceConnection, bool>>
    {
        { PrinterLanguage.Toshiba, connection => new TpclPrinterWriter(connection).RespondsToRequests() },
        { PrinterLanguage.Zebra, connection => new ZplPrinterWriter(connection).RespondsToRequests() }
    };

    public IdentifyPrinterTypeController(IProgressAdapter adapter, IdentifyPrinterTypeOptions options)
        : base(adapter)
    {
        this.adapter = adapter;
        this.options = options;
    }

    public static void Create(IProgressAdapter adapter, IdentifyPrinterTypeOptions options)
    {
        _ = new IdentifyPrinterTypeController(adapter, options);
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        // The probes do synchronous connection I/O, so they run on a pool thread rather than the
        // caller's.
        await Task.Run(() =>
        {
            var printerType = IdentifyPrinterType();
            if (printerType == null)
            {
                Adapter.ShowToast(LocalizableStrings.UnableToIdentifyPrinterType);
                Adapter.CancelAndDismiss();
                return;
            }

            Adapter.SuccessAndDismiss(printerType);
        });
    }

    private PrinterLanguage? IdentifyPrinterType()
    {
        var reqIdx = 1;
        // The total is the probe count plus one, so with two probes progress goes 1/3 then 2/3 and
        // never reaches the total here.
        var reqTotal = matchesPrinterTypeFuncMap.Count + 1;

        // The using statement closes the connection on every exit, including the early return on a
        // match.
        using var connection = options.RemotePrinter.CreateConnectionProvider(adapter).CreateConnection();
        connection.Open();

        foreach (var (printerType, func) in matchesPrinterTypeFuncMap)
        {
            ReportProgress(reqIdx++, reqTotal);
            if (func(connection))
            {
                return printerType;
            }
        }

        return null;
    }
}
