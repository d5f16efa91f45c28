/*
 * Modal that hosts an optional photo gallery component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IPhotoGalleryModalAdapter : IModalAdapter
{
    IPhotoGalleryComponentAdapter? PhotoGalleryComponent { get; }
}
