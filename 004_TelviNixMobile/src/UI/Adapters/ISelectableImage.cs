/*
 * Contract for items whose selection state can be read and changed.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface ISelectableImage
    {
        bool IsSelected { get; set; }
    }
}
