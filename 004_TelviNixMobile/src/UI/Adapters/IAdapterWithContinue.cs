namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// A screen with a continue button that the controller enables or disables.
/// </summary>
public interface IAdapterWithContinue : IAdapter, ISupportContinue
{
}
