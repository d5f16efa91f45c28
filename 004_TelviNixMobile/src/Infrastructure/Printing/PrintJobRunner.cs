/*
 * Sends print jobs through a printer writer and reports progress: 25 before starting, a share of
 * the 25–75 range per job, 75 after the last job, and 100 once PrintCore returns. Any exception is
 * tracked and turned into an unexpected-error result.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure.Printing;

public class PrintJobRunner
{
	private readonly IPrinterWriter printerWriter;
	private readonly Action<int> reportProgress;

	public PrintJobRunner(IPrinterWriter printerWriter, Action<int> reportProgress)
	{
		this.reportProgress = reportProgress;
		this.printerWriter = printerWriter;
	}

	public PrintResult Print(PrintJob[] printJobs)
	{
		try
		{
			reportProgress.Invoke(25);
			var result = PrintCore(printJobs);
			reportProgress.Invoke(100);
			return result;
		}
		catch (Exception e)
		{	
			IoC.Resolve<IEventTracker>().TrackException(e);
			
			return PrintResult.UnexpectedError;
		}
	}

	private PrintResult PrintCore(PrintJob[] printJobs)
	{
		// Each failed precondition returns UnableToWrite before any job is sent.
		if (printerWriter == null) return PrintResult.UnableToWrite;
		if (!printerWriter.SetPrintMode()) return PrintResult.UnableToWrite;
		if (!printerWriter.IsPrinterReady()) return PrintResult.UnableToWrite;

		var currentJobCount = 0;
		var totalJobCount = printJobs.Length;

		foreach (var printJob in printJobs)
		{
			currentJobCount++;
			reportProgress.Invoke(GetProgressPercent(25, 75, currentJobCount, totalJobCount));
			if (!printerWriter.Print(printJob)) return PrintResult.UnableToWrite;
		}

		reportProgress.Invoke(75);

		return printerWriter.VerifyPrintJobCompleted();
	}

	private static int GetProgressPercent(int min, int max, int currentJob, int totalJobCount)
	{
		// With 4 jobs, the second reports 25 + ceil(50 × 0.5) = 50; an empty job list never
		// reaches this division.
		var completedJobsFraction = currentJob / (decimal)totalJobCount;
		return min + (int)Math.Ceiling((max - min) * completedJobsFraction);
	}
}
