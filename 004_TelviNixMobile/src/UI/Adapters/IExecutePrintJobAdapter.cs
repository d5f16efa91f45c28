namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Progress modal shown while print jobs are sent to the printer.
/// </summary>
public interface IExecutePrintJobAdapter : IProgressAdapter
{
}
