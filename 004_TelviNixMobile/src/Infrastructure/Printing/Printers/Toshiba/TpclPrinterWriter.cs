using System;
using System.Text;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure.Printing.Printers.Toshiba
{
  public class TpclPrinterWriter : IPrinterWriter
  {
    private static class SuccessfulIssueResponse
    {
      public const Byte ThirdByte = (Byte) '4';
      public const Byte FourthByte = (Byte) '0';
    }

    private const Int32 VerifyPrintJobTimeoutMs = 15000;
    private readonly IDeviceConnection connection;
    private const String RequestPrinterStatusCommand = "{FM|}";
    private const Int32 RequestPrinterStatusMaxTries = 5;
    private const Int32 PrinterReadyStatusThirdByte = 48;
    private const Int32 PrinterReadyStatusFourthByte = 48;
    private const String ToshibaVersionInformationAcquireCommand = "{WV|}";

    public TpclPrinterWriter(IDeviceConnection connection)
    {
      this.connection = connection;
    }

    public Boolean Print(PrintJob job)
    {
      return this.connection.Write(job.ByteData);
    }

    public Boolean IsPrinterReady()
    {
      // Status is requested up to five times, each read waiting up to one second.
      var getStatusBytes = Encoding.ASCII.GetBytes(RequestPrinterStatusCommand);

      Boolean isReady = false;
      int tries = 0;

      do
      {
        this.connection.Write(getStatusBytes);

        var receivedBytes = this.connection.Read(16, 1000);

        // 4-byte status reply includes:
        // First Byte is 0x3C (ASCII “<”)
        // Second Byte is 0x3F (ASCII “?”)
        // Third Byte is the first of two status groups; we need this to read “0”
        // Fourth Byte is the second status group; again we need a “0”
        if (receivedBytes.Length > 3 && receivedBytes[2] == PrinterReadyStatusThirdByte && receivedBytes[3] == PrinterReadyStatusFourthByte)
          isReady = true;

        tries++;

      } while (!isReady && tries < RequestPrinterStatusMaxTries);

      return isReady;
    }

    public Boolean SetPrintMode()
    {
      var bytes = Encoding.Default.GetBytes(TpclCommands.SetPrintMode);
      return this.connection.Write(bytes);
    }

    public PrintResult VerifyPrintJobCompleted()
    {
      // A null connection is treated as not connected.
      if (this.connection?.IsNotConnected ?? true)
        return PrintResult.UnableToVerifyCompletion;

      // Even when printing preambles as ~2048 when idle, this call returns fast
      // When it comes back from a print job, takes several seconds to "Issue" the result code
      var bytes = this.connection.Read(256, VerifyPrintJobTimeoutMs);

      // Minimum: H<STX><ESC><CODE>H
      if (bytes == null || bytes.Length < 4)
        return PrintResult.UnableToVerifyCompletion; // Timeout, or incomplete data read

      // We have something back, but (oddly) this code doesn't have an "error" code
      // So issue response CODE is either "4:0" (success), or <timeout> (failure)

      if (bytes[2] != SuccessfulIssueResponse.ThirdByte || bytes[3] != SuccessfulIssueResponse.FourthByte)
        return PrintResult.UnableToVerifyCompletion; //Type of response we're not expected (maybe didn't print?)

      return PrintResult.Success;
    }

    public Boolean RespondsToRequests()
    {
      // Stale bytes are flushed so only the reply to the version request counts.
      this.connection.FlushInputStream();
      this.connection.Write(System.Text.Encoding.Default.GetBytes(ToshibaVersionInformationAcquireCommand));

      var response = this.connection.Read(256, 100);

      if (response == null)
        return false;

      return response.Length != 0;
    }
  }
}
