/*
 * Names the printer a print job targets and an optional replacement title for the screen.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class ExecutePrintJobOptions : IControllerOptions
    {
        #region Properties

        public IPrinterInfo RemotePrinter { get; set; }

        public string TitleOverride { get; set; }

        #endregion Properties
    }
}
