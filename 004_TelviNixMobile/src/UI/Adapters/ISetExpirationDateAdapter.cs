/*
 * Expiration date modal bound to a nullable date input.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISetExpirationDateAdapter : IModalAdapter
{
    Input<DateTime?> ExpirationDate { set; }
}
