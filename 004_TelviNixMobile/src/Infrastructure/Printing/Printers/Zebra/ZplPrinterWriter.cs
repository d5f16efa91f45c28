/*
 * Wraps a device connection for Zebra printers. Print writes the job bytes as they are, and
 * SetPrintMode sends a command setting the device language to zpl. RespondsToRequests probes the
 * printer with ~HI, while IsPrinterReady and VerifyPrintJobCompleted return fixed results without
 * touching the connection.
 */
using System;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra
{
  public class ZplPrinterWriter : IPrinterWriter
  {
    private readonly IDeviceConnection connection;
    private const String ZplHostIdentificationCommand = "~HI";

    public ZplPrinterWriter(IDeviceConnection connection)
    {
      this.connection = connection;
    }

    public Boolean Print(PrintJob job)
    {
      return this.connection.Write(job.ByteData);
    }

    public Boolean IsPrinterReady()
    {
      // Appear to always be "Ready"
      return true;
    }

    public Boolean SetPrintMode()
    {
      var bytes = System.Text.Encoding.Default.GetBytes("! U1 setvar \"device.languages\" \"zpl\"\r\n");
      return this.connection.Write(bytes);
    }

    public PrintResult VerifyPrintJobCompleted()
    {
      // Appears to have no status / completion response
      return PrintResult.Success;
    }

    public Boolean RespondsToRequests()
    {
      // Flushing first keeps stale input from being read as the reply. After that, any non-empty
      // response counts as responding, whatever its content.
      this.connection.FlushInputStream();
      this.connection.Write(System.Text.Encoding.Default.GetBytes(ZplHostIdentificationCommand));
      
      var response = connection.Read(256, 100);

      if (response == null)
        return false;

      return response.Length != 0;
    }
  }
}
