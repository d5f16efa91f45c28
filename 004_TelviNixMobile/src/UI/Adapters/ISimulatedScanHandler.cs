/*
 * Optional async hook that receives a simulated scan string.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISimulatedScanHandler
{
	Func<string, Task>? OnSimulatedScan { get; set; }
}
