namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Container entry step of a simple delivery sort.
/// </summary>
public interface ISimpleDeliverySortEnterContainerAdapter : IEnterContainerAdapter
{
}
