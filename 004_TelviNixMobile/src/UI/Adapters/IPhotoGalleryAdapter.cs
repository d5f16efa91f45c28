/*
 * Action view that hosts an optional photo gallery component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IPhotoGalleryAdapter : IActionAdapter
{
    IPhotoGalleryComponentAdapter? PhotoGalleryComponent { get; }
}
