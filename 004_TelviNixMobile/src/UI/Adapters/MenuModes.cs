/*
 * Menu display modes: several options, or entry of a product code.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public enum MenuModes
    {
        MultipleOptions,
        EnterProductCode
    }
}
