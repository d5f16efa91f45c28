namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Container entry step of a record materials action.
/// </summary>
public interface IRecordMaterialsEnterContainerAdapter : IEnterContainerAdapter
{
}
