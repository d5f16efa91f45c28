/*
 * Icons a value row can show: a truck or a container.
 */
namespace TelviNix.Mobile.UI.ViewModels
{
    public enum ValueRowIcon
    {
        Truck,
        Container
    }
}
