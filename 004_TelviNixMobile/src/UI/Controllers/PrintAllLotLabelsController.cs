/*
 * Prints every lot label of the action's selected fill record on a TCP label printer. The print
 * button is enabled only while online, checked again on refresh and on each network change. After
 * a successful print, a print record is saved behind a progress indicator. The step then advances,
 * unless the label printer is simulated. Leaving without printing asks for confirmation when the
 * record has assets. On Android it also offers the first generated print job as a ZPL preview.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Documents.LotLabels;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using Microsoft.Maui.Devices;

namespace TelviNix.Mobile.UI.Controllers;

public class PrintAllLotLabelsController : BaseActionController<IPrintAllLotLabelsAdapter, PrintAllLotLabelsAction, PrintAllLotLabelsController>, IZplPreviewSource
{
    private readonly LotsService lotsService = IoC.Resolve<LotsService>();
    private readonly IPreferencesManager preferencesManager = IoC.Resolve<IPreferencesManager>();
    private readonly LotLabelsPrintJobFactory printJobFactory = IoC.Resolve<LotLabelsPrintJobFactory>();

    /// <summary>
    /// Set only after a successful print and its save, so that ValidateNextAsync skips the quit
    /// confirmation.
    /// </summary>
    private bool printedSuccessfully;

    public PrintAllLotLabelsController(IPrintAllLotLabelsAdapter adapter) : base(adapter) {}

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        Adapter.LotDetails = Action.SelectedFillRecord;
        Adapter.PrintLotLabels = PrintSelectedLabels;
    }

    private async Task PrintSelectedLabels()
    {
        var printService = PrintService<TcpPrinterInfo>.ForLabelPrinter(Adapter);
        // Jobs are generated from the whole fill record, so all of its labels print together with
        // no per-label selection.
        var labelPrintJobs = printJobFactory.CreateLotLabelPrintJobsFor(Action.SelectedFillRecord);
        await printService.Print(labelPrintJobs.ToArray(), null, OnPrintSuccess, OnPrintFailure);
    }

    private async Task OnPrintSuccess()
    {
        // The save runs before the flag is set. A failed save only shows a toast, so the print
        // still counts as successful.
        await Adapter.ShowProgressIndicatorFor(SaveRecords, null, null,null, LocalizableStrings.SavePrintLotLabelsRecordProgressIndicatorMessage);
        printedSuccessfully = true;

        //No need to move on when the label printer is simulated
        if (preferencesManager.SimulateLabelPrinter)
            return;

        await Next();
    }

    private async Task OnPrintFailure()
    {
        await Adapter.ShowErrorMessageAsync(LocalizableStrings.ErrorWhilePrintingMessage, LocalizableStrings.ErrorTitle);
    }

    private async Task SaveRecords()
    {
        var result = await lotsService.CreatePrintLotLabelsRecord(Action);

        if (result.IsInvalid)
        {
            Adapter.ShowToast(LocalizableStrings.SavePrintLotLabelsRecordProgressErrorMessage);
        }
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();

        Validate();
    }

    private void Validate()
    {
        Adapter.CanPrint = IsOnline();
    }

    protected override async Task OnNetworkConnected()
    {
        await base.OnNetworkConnected();
        Validate();
    }

    protected override async Task OnNetworkDisconnected()
    {
        await base.OnNetworkDisconnected();
        Validate();
    }

    protected override async Task<bool> ValidateNextAsync()
    {
        // No confirmation is asked when the record has no assets (AssetCount 0) or labels were
        // already printed. Otherwise the user's answer decides whether leaving is allowed.
        if (Action.SelectedFillRecord.AssetCount < 1 || printedSuccessfully)
            return true;

        return await Adapter.ConfirmAsync(LocalizableStrings.ConfirmFinishActionTitle, LocalizableStrings.ConfirmQuitPrintLotLabelsMessage, LocalizableStrings.ButtonYesDone, LocalizableStrings.No);
    }

    #region ZPL Preview

    /// <summary>
    /// Preview is offered only on Android, and no instruction text is supplied.
    /// </summary>
    public bool CanPreviewZpl => DeviceInfo.Platform == DevicePlatform.Android;
    public string ZplPreviewInstructions => null;
    public string ZplMenuLabel => LocalizableStrings.PreviewSampleLabels;
    public string UnableToGenerateZplPreviewMessage => LocalizableStrings.UnableToGenerateSampleLabelErrorMessage;

    /// <summary>
    /// Uses the same job generation as printing and takes the first job, or null when none is
    /// produced.
    /// </summary>
    public PrintJob GetZplPreviewData() =>  printJobFactory.CreateLotLabelPrintJobsFor(Action.SelectedFillRecord).FirstOrDefault();

    #endregion
}
