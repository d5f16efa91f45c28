/*
 * Shows the same photo gallery component inside a modal. Initialization builds the component
 * controller from the options, then wires the adapter's Done and Cancel callbacks. Each callback
 * dismisses the modal with its own PhotoGalleryModalResult.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class PhotoGalleryModalController : BaseModalController<IPhotoGalleryModalAdapter, PhotoGalleryModalController>
{
    private PhotoGalleryComponentController componentController;
    private readonly PhotoGalleryOptions options;

    public PhotoGalleryModalController(IPhotoGalleryModalAdapter adapter, PhotoGalleryOptions options) : base(adapter)
    {
        this.options = options;
    }

    public new static void Create(IPhotoGalleryModalAdapter adapter, PhotoGalleryOptions options) => new PhotoGalleryModalController(adapter, options);

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        componentController = new(Adapter.PhotoGalleryComponent, Adapter, options);
        componentController.Initialize();

        // Both outcomes dismiss through SuccessAndDismiss. The result object, from FromSuccess or
        // FromCancelled, is the only thing that tells the caller which button was used.
        Adapter.Done = Done;
        Adapter.Cancel = Cancel;
    }

    private void Done()
    {
        Adapter.SuccessAndDismiss(PhotoGalleryModalResult.FromSuccess());
    }

    private void Cancel()
    {
        Adapter.SuccessAndDismiss(PhotoGalleryModalResult.FromCancelled());
    }
}
