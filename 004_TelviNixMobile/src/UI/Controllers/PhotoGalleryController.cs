/*
 * Builds a photo gallery step on the shared action controller. Initialization binds a
 * PhotoGalleryComponentController to the adapter's gallery component with the supplied options.
 * Moving to the next step clears every gallery selection first.
 */
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class PhotoGalleryController : BaseActionController<IPhotoGalleryAdapter, BaseAction, PhotoGalleryController>
{
    private PhotoGalleryComponentController componentController;
    private readonly PhotoGalleryOptions options;

    public PhotoGalleryController(IPhotoGalleryAdapter adapter, PhotoGalleryOptions options) : base(adapter)
    {
        this.options = options;
    }

    public new static void Create(IPhotoGalleryAdapter adapter, PhotoGalleryOptions options) => new PhotoGalleryController(adapter, options);

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        // The component controller is built only after base initialization has finished, so the
        // adapter is ready. BeforeNext depends on this field already being set.
        componentController = new(Adapter.PhotoGalleryComponent, Adapter, options);
        componentController.Initialize();
    }

    protected override void BeforeNext()
    {
        base.BeforeNext();
        componentController.DeselectAll();
    }
}
