namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Marks actions whose item count is kept in ActionDataType.LastKnownItemCount instead of being
/// counted from the entered items (for example when the items live on the server).
/// </summary>
public interface IHasLastKnownItemCount
{
}
