namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Container entry step of a sort container action.
/// </summary>
public interface ISortContainerEnterContainerAdapter : IEnterContainerAdapter
{
}
