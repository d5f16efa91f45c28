/*
 * Runs a batch of print jobs on a remote printer behind a progress modal. It sets the title,
 * checks connectivity, then opens a connection on a background task. The jobs go through a writer
 * chosen by the printer's language, and progress is reported along the way. The modal is dismissed
 * with the resulting print result, or with UnableToConnect when no connection can be made.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ExecutePrintJobController : ProgressModalController<ExecutePrintJobController>
    {
        private readonly PrintJob[] printJobs;
        private readonly ExecutePrintJobOptions options;
        private readonly IExecutePrintJobAdapter executePrintJobAdapter;

        private readonly IEventTracker eventTracker;

        public ExecutePrintJobController(IExecutePrintJobAdapter adapter, PrintJob[] printJobs, ExecutePrintJobOptions options) : base(adapter)
        {
            this.printJobs = printJobs;
            this.options = options;
            this.executePrintJobAdapter = adapter;
            this.eventTracker = IoC.Resolve<IEventTracker>();
        }

        /// <summary>
        /// Activator selects the constructor from the runtime argument types, so the adapter must
        /// also implement IExecutePrintJobAdapter or no constructor matches and the call throws.
        /// </summary>
        public static void Create(IProgressAdapter adapter, PrintJob[] printJobs, ExecutePrintJobOptions options)
        {
            Activator.CreateInstance(typeof(ExecutePrintJobController), new object[] { adapter, printJobs, options });
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // A caller-supplied title wins; otherwise the localized printing-in-progress title is
            // shown.
            this.executePrintJobAdapter.TitleOverride = options.TitleOverride ?? LocalizableStrings.PrintingInProgressTitle;

            var provider = this.options.RemotePrinter.CreateConnectionProvider(this.Adapter);
            // When connectivity is unavailable, no background work starts: the prompt is shown as
            // a toast and the modal closes with UnableToConnect.
            if (provider.IsConnectivityUnavailable)
            {
                this.Adapter.ShowToast(provider.ConnectivityUnavailablePrompt);
                this.Adapter.SuccessAndDismiss(PrintResult.UnableToConnect);
                return;
            }

            // Blocking connection and printer I/O run off the calling thread; the using block
            // disposes the connection on both the early return and the normal path.
            await Task.Run(() =>
            {
                using (var connection = provider.CreateConnection())
                {
                    // A null connection and a failed open are treated the same, as
                    // UnableToConnect.
                    if (connection == null || !this.Open(connection))
                    {
                        this.Adapter.SuccessAndDismiss(PrintResult.UnableToConnect);
                        return;
                    }

                    // Use PrinterWriter to write the print jobs to the printer
                    var jobRunner = new PrintJobRunner(PrinterWriterFactory.CreateWriter(this.options.RemotePrinter.PrinterLanguage, connection), this.ReportProgress);

                    // The runner's result, whatever it is, is what the modal is dismissed with.
                    var result = jobRunner.Print(this.printJobs);
                    this.Adapter.SuccessAndDismiss(result);
                }
            });
        }

        /// <summary>
        /// Turns any exception from opening into a tracked event and a false return, so open
        /// failures become UnableToConnect instead of escaping the background task.
        /// </summary>
        private bool Open(IDeviceConnection connection)
        {
            try
            {
                if (connection.Open()) return true;
            }
            catch (Exception ex)
            {
                this.eventTracker.TrackException(ex, null);
            }

            return false;
        }
    }
}
