/*
 * Asset ownership kinds; Unspecified is 0, the default for an unset value.
 */
namespace TelviNix.Mobile.Models
{
    public enum OwnershipTypes
    {
        Unspecified = 0,
        CompanyOwned = 1,
        VendorOwned = 2,
        SupplierOwned = 3,
        CustomerOwned = 4
    }
}
