namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Secondary workflow step for the details of a lot label reprint reason.
/// </summary>
public interface IEnterReprintReasonDetailsAdapter : IBaseSecondaryEnterTextAdapter
{
}
