/*
 * Whether owned-by-customer entry is required, optional or disabled; Required is 0, the default.
 */
namespace TelviNix.Mobile.Models
{
    public enum OwnedByCustomerType
    {
        Required = 0,
        Optional = 1,
        Disabled = 2
    }
}
