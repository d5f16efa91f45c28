/*
 * Talks to a Toshiba printer over an IDeviceConnection: it writes print data and polls status
 * replies whose third and fourth bytes carry the result. IsPrinterReady and
 * VerifyPrintJobCompleted read these two bytes, while RespondsToRequests only checks that some
 * reply arrived.
 */
using System.Text;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure.Printing.Toshiba
{
	public class TpclPrinterWriter : IPrinterWriter
	{
		private const int VerifyPrintJobTimeoutMs = 15000;
		private readonly IDeviceConnection connection;
		
		private const string RequestPrinterStatusCommand = "{FM|}";
		private const int RequestPrinterStatusMaxTries = 5;
		private const int PrinterReadyStatusThirdByte = 0x30;//ASC '0'
		private const int PrinterReadyStatusFourthByte = 0x30;//ASC '0'
		
		private const string ToshibaVersionInformationAcquireCommand = "{WV|}";

		public TpclPrinterWriter(IDeviceConnection connection)
		{
			this.connection = connection;
		}
            
		public bool Print(PrintJob job)
		{
			// The result is whatever the connection's Write reports.
			return connection.Write(job.ByteData);
		}

		public bool IsPrinterReady()
		{
			var statusRequestCommandData = System.Text.Encoding.ASCII.GetBytes(RequestPrinterStatusCommand);
			var isReady = false;
			var currentTries = 0;
					
			// Sends the status request up to five times, waiting up to 1000 ms for each reply. A
			// reply shorter than four bytes counts as not ready and leads to another try.
			do
			{
				connection.Write(statusRequestCommandData);
				var data = connection.Read(16, 1000);
				if(data.Length > 3 && 
					data[2] == PrinterReadyStatusThirdByte &&
					data[3] == PrinterReadyStatusFourthByte)
						isReady = true;
				currentTries++;
			}
			while(!isReady && currentTries < RequestPrinterStatusMaxTries);
				
			return isReady;
		}

		public bool SetPrintMode()
		{
			var buffer = System.Text.Encoding.Default.GetBytes(TpclCommands.SetPrintMode);
			return connection.Write(buffer);
		}

		public PrintResult VerifyPrintJobCompleted()
		{
			// A missing or disconnected connection is reported the same way as a bad reply, so the
			// caller cannot tell the two apart.
			if(connection?.IsNotConnected ?? true)
				return PrintResult.UnableToVerifyCompletion;

			var responseBytes = connection.Read(256, VerifyPrintJobTimeoutMs);
			if(responseBytes == null || responseBytes.Length < 4)
				return PrintResult.UnableToVerifyCompletion;
			
			// Success needs bytes '4' and '0' at positions 2 and 3. Any other pair, like the ready
			// pair '0' '0', gives UnableToVerifyCompletion.
			if(responseBytes[2] != SuccessfulIssueResponse.ThirdByte ||
				responseBytes[3] != SuccessfulIssueResponse.FourthByte)
					return PrintResult.UnableToVerifyCompletion;

			return PrintResult.Success;
		}

		public bool RespondsToRequests()
		{
			// Flushing first keeps stale bytes from earlier traffic from passing as a reply to the
			// version request.
			connection.FlushInputStream();
			connection.Write(System.Text.Encoding.Default.GetBytes(ToshibaVersionInformationAcquireCommand));
			var data = connection.Read(256, 100); 
			
			if(data == null) 
				return false;
			
			// The reply's content is not checked, so any bytes received within 100 ms count as a
			// response.
			return data.Length != 0;
		}

		private static class SuccessfulIssueResponse
		{
			public const byte ThirdByte = 0x34;//ASC '4'
			public const byte FourthByte = 0x30;//ASC '0'
		}
	}
}
