using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// Printing a lot's labels when the print may have failed, or when a reprint has no reason yet (the
/// printing itself is tested through the screens, Screens/LotTests).
/// </summary>
[Collection(AppHostCollection.Name)]
public class PrintLotLabelsTests : IDisposable
{
    private readonly AppHost app;
    private readonly LoopbackHttps server = new(_ => (200, "{}"));
    private readonly List<PrintJob> printed = new();

    public PrintLotLabelsTests(AppHost app)
    {
        this.app = app;
        app.SignedIn(new DeviceConfig { LotLabelZPL = "^XA^FD{LotNumberWithLabel}^FS^FD{Counter}^FS^XZ" });
        app.Preferences.Hostname = server.Hostname;
        app.Preferences.SetLabelPrinterAsync(new TcpPrinterInfo("127.0.0.1", 9100, PrinterLanguage.Zebra)).GetAwaiter().GetResult();
    }

    public void Dispose() => server.Dispose();

    private async Task<HostDouble<IPrintLotLabelsAdapter>> OpenLabels(PrintResult printResult, PrintableLabelQuantity labels)
    {
        // The print screen sends the jobs to the printer and reports how it went.
        app.Navigation.On(nameof(INavigationProvider.ShowModalAsync), args =>
        {
            printed.AddRange((PrintJob[])args[3]);
            return Task.FromResult(printResult);
        });
        var action = app.Start<PrintLotLabelsAction>(70, ActionSubType.PrintLotLabelsStandard, MobileViews.SelectPrinter);
        action.SelectedLot = new PrintableLot { LotNumber = "L-100", AssetQuantity = 2 };
        action.PrintableLabelQuantities = [labels];
        var screen = HostDouble<IPrintLotLabelsAdapter>.Create().With("Action", action);
        _ = new PrintLotLabelsController(screen.Instance);
        await screen.Run("InitializeAsync");
        return screen;
    }

    private static PrintableLabelQuantity LotLabels(int print, int reprint = 0, int printedBefore = 0) => new()
    {
        LabelType = LotLabelType.Lot, TotalAssetQuantity = 2, PrintedQuantity = printedBefore, PrintQuantity = print, ReprintQuantity = reprint,
        LabelData = new LotLabelData { ProductCodeId = 3, LotNumber = "L-100", ProductCodeName = "OX20", ProductDescription = "Oxygen" }
    };

    [Theory]
    [InlineData(PrintResult.UnableToConnect, 1, nameof(LocalizableStrings.UnableToConnectToPrinterMessage))]
    [InlineData(PrintResult.UnableToVerifyCompletion, 1, nameof(LocalizableStrings.UnableToVerifyPrintJobCompletedMessage))]
    public async Task APrintThatMayHaveFailedIsRecordedOnlyWhenItMayHaveReachedThePrinter(PrintResult result, int jobs, string message)
    {
        var screen = await OpenLabels(result, LotLabels(print: 1));
        screen.Confirm = false;

        await screen.Run("PrintLotLabels");

        Assert.Equal(jobs, printed.Count);
        Assert.Equal(result == PrintResult.UnableToConnect ? 0 : 1, server.Requests.Count);
        Assert.Equal(typeof(LocalizableStrings).GetProperty(message)!.GetValue(null), screen.Messages[0]);
    }

    [Fact]
    public async Task AReprintNeedsAReasonBeforeAnythingIsPrinted()
    {
        var screen = await OpenLabels(PrintResult.Success, LotLabels(print: 0, reprint: 1, printedBefore: 2));

        await screen.Run("PrintLotLabels");

        Assert.Empty(printed);
        Assert.Equal([LocalizableStrings.MissingReprintReasonCodeErrorMessage], screen.Messages);
    }
}
