/*
 * Where maintenance is done: not set, in house, or at the customer.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public enum MaintenanceActionType
    {
        NotSet,
        InHouse,
        AtCustomer
    }
}
