/*
 * Selects which modal type the photo gallery controller uses.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class PhotoGalleryOptions : IControllerOptions
    {
        public PhotoGalleryModalType PhotoGalleryModalType { get; set; }
    }
}
