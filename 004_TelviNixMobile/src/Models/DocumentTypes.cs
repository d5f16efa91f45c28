/*
 * Kinds of document: delivery, branch transfer, and three maintenance variants by location and
 * ownership.
 */
namespace TelviNix.Mobile.Models
{
    public enum DocumentTypes
    {
        Delivery = 0,
        BranchTransfer = 1,
        MaintenanceInHouseCompanyAssets = 2,
        MaintenanceInHouseCustomerAssets = 3,
        MaintenanceAtCustomer = 4
    }
}
