namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// The start screen, which moves on to login or home.
/// </summary>
public interface ISplashAdapter : IAdapter
{
}
