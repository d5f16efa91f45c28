/*
 * Two-value enum saying whether a charge is billed separately or with a parent item.
 */
namespace TelviNix.RestApi.Interface.Models.Request;

public enum BillingMethod
{
    /// <summary>
    /// Zero is the default, so an unset BillingMethod field reads as Separately.
    /// </summary>
    Separately = 0,
    WithParent = 1
}
