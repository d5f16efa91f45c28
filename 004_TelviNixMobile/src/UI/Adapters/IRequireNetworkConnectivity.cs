/*
 * Marks views that depend on network access and lets logic read and write their warning message.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IRequireNetworkConnectivity
{
    string? WarningMessage { get; set; }
}
