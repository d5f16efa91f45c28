/*
 * Lets the user choose how many lot labels of each type to print or reprint, then sends them to a
 * TCP label printer. Adapter callbacks route quantity edits, select-all and reprint-reason picks
 * back here. Each change reruns Validate, which enables printing only when online and at least one
 * label is selected. After a successful print, print and reprint records are saved and quantities
 * are marked printed. Depending on the device setting for printing more than the maximum, the
 * screen then either refreshes for more printing or advances.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Documents.LotLabels;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using Microsoft.Maui.Devices;

namespace TelviNix.Mobile.UI.Controllers;

public class PrintLotLabelsController : BaseActionController<IPrintLotLabelsAdapter, PrintLotLabelsAction, PrintLotLabelsController>, IZplPreviewSource
{
    /// <summary>
    /// The current DeviceConfig is captured once when the controller is built and reused by every
    /// method below.
    /// </summary>
    private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    private readonly INavigationProvider navigationProvider = IoC.Resolve<INavigationProvider>();
    private readonly LotsService lotsService = IoC.Resolve<LotsService>();
    private readonly LotLabelsPrintJobFactory printJobFactory = IoC.Resolve<LotLabelsPrintJobFactory>();

    public PrintLotLabelsController(IPrintLotLabelsAdapter adapter) : base(adapter) {}

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        // The same setting also switches the middle column header between an assets total and a
        // per-type maximum.
        Adapter.AllowMoreThanMax = deviceConfig.AllowPrintingMoreThanMaxLotLabels;
        Adapter.MiddleColumnHeader = deviceConfig.AllowPrintingMoreThanMaxLotLabels ? LocalizableStrings.AssetsHeader : LocalizableStrings.MaximumHeader;
        Adapter.PrintLotLabels = PrintSelectedLabels;
        Adapter.QuantityUpdated = QuantityUpdated;
        Adapter.SelectAllLotLabels = SelectAllLotLabels;
        Adapter.OnReprintSelected = OnReprintSelected;
    }

    private async Task OnReprintSelected(PrintableLabelQuantity printableLabelQuantity)
    {
        // Opens a secondary workflow preloaded with the label's existing reason. A null result
        // leaves the previous reason untouched.
        var reasonCode = await navigationProvider.StartSecondaryWorkflow<LotLabelReprintReason>(Adapter, SecondaryWorkflowType.CollectReprintReason, new SelectLotLabelReprintReasonOptions
        {
            ReprintReason = printableLabelQuantity.ReprintReason
        });

        if (reasonCode != null)
        {
            printableLabelQuantity.ReprintReason = reasonCode;
        }
    }

    private async Task PrintSelectedLabels()
    {
        // While any reprint lacks a reason, printing is blocked with a sound and an error, and no
        // jobs are generated or sent.
        if (Action.IsMissingRequiredReprintReason)
        {
            Adapter.PlaySound(Sound.ActionNeeded);
            await Adapter.ShowErrorMessageAsync(LocalizableStrings.MissingReprintReasonCodeErrorMessage, LocalizableStrings.MissingReprintReasonCodeTitle);
            return;
        }

        var printService = PrintService<TcpPrinterInfo>.ForLabelPrinter(Adapter);
        var labelPrintJobs = printJobFactory.CreateLotLabelPrintJobsFor(Action);
        await printService.Print(labelPrintJobs.ToArray(), null, OnPrintSuccess, OnPrintFailure);
    }

    private async Task OnPrintSuccess()
    {
        // SaveRecords runs to completion before SelectedQuantityPrinted is called on any label
        // quantity.
        await Adapter.ShowProgressIndicatorFor(SaveRecords, null, null,null, LocalizableStrings.SavePrintLotLabelsRecordProgressIndicatorMessage);

        foreach (var printableLabelQuantity in Action.PrintableLabelQuantities)
        {
            printableLabelQuantity.SelectedQuantityPrinted();
        }

        // When more than the maximum may be printed, the user stays on this screen to print again.
        // Otherwise the step advances.
        if (deviceConfig.AllowPrintingMoreThanMaxLotLabels)
            UpdateScreen();
        else
            await Next();
    }

    private async Task SaveRecords()
    {
        // Each record type is created only when some quantity asks for it. For example, print
        // quantities 0 and 2 with all reprints 0 create only the print record. A failure shows a
        // toast but stops neither the other save nor the print flow.
        if (Action.LotLabelQuantities.Any(quantity => quantity.PrintQuantity > 0))
        {
            var result = await lotsService.CreatePrintLotLabelsRecord(Action);

            if (result.IsInvalid)
            {
                Adapter.ShowToast(LocalizableStrings.SavePrintLotLabelsRecordProgressErrorMessage);
            }
        }

        if (Action.LotLabelQuantities.Any(quantity => quantity.ReprintQuantity > 0))
        {
            var result = await lotsService.CreateReprintLotLabelsRecords(Action);

            if (result.IsInvalid)
            {
                Adapter.ShowToast(LocalizableStrings.SavePrintLotLabelsRecordProgressErrorMessage);
            }
        }
    }

    private async Task OnPrintFailure()
    {
        await Adapter.ShowErrorMessageAsync(LocalizableStrings.ErrorWhilePrintingMessage, LocalizableStrings.ErrorTitle);
    }

    private void SelectAllLotLabels()
    {
        foreach (var printableLabelQuantity in Action.PrintableLabelQuantities)
        {
            // With the override on, both print and reprint are set to the total asset count.
            // Otherwise each uses its own maximum. For example, 12 assets with a maximum of 10
            // selects 12 or 10.
            printableLabelQuantity.PrintQuantity = deviceConfig.AllowPrintingMoreThanMaxLotLabels ? printableLabelQuantity.TotalAssetQuantity : printableLabelQuantity.MaxPrintQuantity;
            printableLabelQuantity.ReprintQuantity = deviceConfig.AllowPrintingMoreThanMaxLotLabels ? printableLabelQuantity.TotalAssetQuantity : printableLabelQuantity.MaxReprintQuantity;
        }

        // The list is reassigned so the adapter shows the new quantities. Unlike UpdateScreen, it
        // is not re-sorted by label type.
        Adapter.PrintableLabels = Action.PrintableLabelQuantities;
        Validate();
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        UpdateScreen();
    }

    private void QuantityUpdated(PrintableLabelQuantity printableLabelQuantity)
    {
        Validate();
    }

    private void UpdateScreen()
    {
        // Labels are shown sorted by LabelType in a new list, and CanPrint is then recomputed.
        Adapter.PrintableLabels = Action.PrintableLabelQuantities.OrderBy(q => q.LabelType).ToList();
        Validate();
    }
    private void Validate()
    {
        var online = IsOnline();
        // Printing needs a connection and at least one label type with a selected quantity.
        Adapter.CanPrint = online && Action.PrintableLabelQuantities.Any(llq => llq.AtLeastOneLabelSelected);
    }

    protected override async Task OnNetworkConnected()
    {
        await base.OnNetworkConnected();
        
        // A network change rebuilds the list and reruns Validate, so CanPrint follows the
        // connection state.
        UpdateScreen();
    }

    protected override async Task OnNetworkDisconnected()
    {
        await base.OnNetworkDisconnected();

        UpdateScreen();
    }

    protected override async Task<bool> ValidateNextAsync()
    {
        // Leaving needs no confirmation when no label has a print or reprint quantity above zero.
        // Otherwise the user must confirm quitting.
        if (Action.PrintableLabelQuantities.None(q => q.PrintQuantity > 0 || q.ReprintQuantity > 0))
        {
            return true;
        }

        return await Adapter.ConfirmAsync(LocalizableStrings.ConfirmFinishActionTitle, LocalizableStrings.ConfirmQuitPrintLotLabelsMessage, LocalizableStrings.ButtonYesDone, LocalizableStrings.No);
    }

    #region ZPL Preview

    /// <summary>
    /// Preview is offered only on Android. Its job is built from the current selections, taking the
    /// first job or null.
    /// </summary>
    public bool CanPreviewZpl => DeviceInfo.Platform == DevicePlatform.Android;
    public string ZplPreviewInstructions => null;
    public string ZplMenuLabel => LocalizableStrings.PreviewSampleLabels;
    public string UnableToGenerateZplPreviewMessage => LocalizableStrings.UnableToGenerateSampleLabelErrorMessage;

    public PrintJob GetZplPreviewData() => printJobFactory.CreateLotLabelPrintJobsFor(Action).FirstOrDefault();

    #endregion
}
