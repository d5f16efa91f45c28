/*
 * Progress screen shown while printing runs, with a localized title for the print-in-progress
 * state.
 */
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Droid.Activities;

public class ExecutePrintJobFragment : ProgressFragment, IExecutePrintJobAdapter
{
    protected override string ViewTitle => LocalizableStrings.PrintingInProgressTitle;

    /// <summary>
    /// Reads the print job array and the execute options from the fragment's data, then creates the
    /// controller with this fragment as its adapter.
    /// </summary>
    protected override void SetUpController()
    {
        var printJobs = GetData<PrintJob[]>();
        var options = GetOptions<ExecutePrintJobOptions>();

        ExecutePrintJobController.Create(this, printJobs, options);
    }
}
