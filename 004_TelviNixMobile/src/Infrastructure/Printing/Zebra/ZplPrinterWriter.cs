/*
 * Sends ZPL print jobs to a Zebra printer over an IDeviceConnection and checks whether the printer
 * answers.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Zebra
{
    using System.Text;

    using Interfaces;

    public class ZplPrinterWriter : IPrinterWriter
    {
        private readonly IDeviceConnection connection;
        private const string ZplHostIdentificationCommand = "~HI";

        public ZplPrinterWriter(IDeviceConnection connection)
        {
            this.connection = connection;
        }

        public bool Print(PrintJob job)
        {
            return this.connection.Write(job.ByteData);
        }

        /// <summary>
        /// Readiness and job completion are not queried from the device. Both report success
        /// unconditionally.
        /// </summary>
        public bool IsPrinterReady()
        {
            return true;
        }

        public bool SetPrintMode()
        {
            // Sends an SGD command that switches the printer's language setting to ZPL.
            byte[] commandArray = Encoding.Default.GetBytes("! U1 setvar \"device.languages\" \"zpl\"\r\n");
            return this.connection.Write(commandArray);
        }

        public PrintResult VerifyPrintJobCompleted()
        {
            return PrintResult.Success;
        }

        public bool RespondsToRequests()
        {
            // Pending input is flushed first so that a leftover reply is not taken as the answer
            // to ~HI. Any non-empty read of up to 256 bytes counts as the printer responding.
            this.connection.FlushInputStream();
            this.connection.Write(Encoding.Default.GetBytes(ZplHostIdentificationCommand));
            byte[] response = this.connection.Read(256, 100);
            if (response == null)
            {
                return false;
            }

            return response.Length != 0;
        }
    }
}
