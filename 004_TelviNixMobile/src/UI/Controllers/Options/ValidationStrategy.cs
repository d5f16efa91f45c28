/*
 * Validation to apply: the default, or the delivery complaint variant.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public enum ValidationStrategy
    {
        Default,
        DeliveryComplaint
    }
}
