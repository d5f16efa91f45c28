/*
 * Passes the remote device whose printer type is to be identified into a controller.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class IdentifyPrinterTypeOptions : IControllerOptions
    {
        #region Properties

        public IRemoteDevice RemotePrinter { get; set; }

        #endregion Properties
    }
}
