/*
 * Sends a PrintJob, checks printer readiness, sets print mode and verifies completion.
 */
namespace TelviNix.Mobile.Infrastructure.Printing;

public interface IPrinterWriter
{
    bool Print(PrintJob job);
    bool IsPrinterReady();
    bool SetPrintMode();
    PrintResult VerifyPrintJobCompleted();
}
