/*
 * Order states declared as combinable flags, with Active as zero; Deleted | Cancelled gives 3.
 */
namespace TelviNix.Mobile.Data.Repositories.Live;

[Flags]
public enum OrderStatus
{
    Active,
    Deleted,
    Cancelled
}
