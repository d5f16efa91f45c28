using Android.App;
using Android.OS;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The photos of the action as one of its steps (PhotoGallery).
    /// </summary>
    [Activity]
    public class PhotoGalleryActivity : BaseActionActivity, IPhotoGalleryAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.photo_gallery);
            SetupActionBar(true);
            PhotoGalleryController.Create(this, NavigationData.For(Intent).GetOptions<PhotoGalleryOptions>());
        }

        public IPhotoGalleryComponentAdapter PhotoGalleryComponent => FindViewById<PhotoGalleryComponent>(Resource.Id.photo_gallery);
    }

    /// <summary>
    /// The photos of the action, opened over one of its screens (PhotoGalleryModal): Done keeps
    /// them, back cancels.
    /// </summary>
    [Activity]
    public class PhotoGalleryModalActivity : BaseModalActivity, IPhotoGalleryModalAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.photo_gallery);
            FindViewById(Resource.Id.bottomActionBar).SetVisibility(false);
            PhotoGalleryModalController.Create(this, GetOptions<PhotoGalleryOptions>());
        }

        public IPhotoGalleryComponentAdapter PhotoGalleryComponent => FindViewById<PhotoGalleryComponent>(Resource.Id.photo_gallery);
    }
}
