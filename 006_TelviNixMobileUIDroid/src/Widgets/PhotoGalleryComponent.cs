using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// The photos of the current action, one row each: Take photo and Pick photo add one, tapping a
    /// photo selects it for Delete or View.
    /// </summary>
    public class PhotoGalleryComponent : LinearLayout, IPhotoGalleryComponentAdapter
    {
        private readonly BaseActivity activity;
        private List<ActionMediaFile> images = new List<ActionMediaFile>();
        private Func<ActionMediaFile, Task> viewPhoto;
        private Func<Task> takePhoto;
        private Func<Task> pickPhoto;
        private Action onSelectionChanged;
        private Action cancelSelections;
        private Func<Task> deleteSelections;

        public PhotoGalleryComponent(Context context) : this(context, null)
        {
        }

        public PhotoGalleryComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.photo_gallery_component, this, true);

            Photos.ChoiceMode = ChoiceMode.Multiple;
            Photos.ItemClick += (_, _) => onSelectionChanged?.Invoke();
            FindViewById<Button>(Resource.Id.photo_gallery_take).Click += async (_, _) => await takePhoto.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.photo_gallery_pick).Click += async (_, _) => await pickPhoto.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.photo_gallery_delete).Click += async (_, _) => await deleteSelections.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.photo_gallery_view).Click += async (_, _) =>
            {
                var selected = SelectedImages.FirstOrDefault();
                if (selected != null && viewPhoto != null)
                {
                    await viewPhoto(selected);
                }
            };
            var cancel = FindViewById<Button>(Resource.Id.photo_gallery_cancel);
            cancel.Text = LocalizableStrings.ButtonCancel;
            cancel.Click += (_, _) => cancelSelections?.Invoke();
        }

        private ListView Photos => FindViewById<ListView>(Resource.Id.photo_gallery_photos);

        /// <summary>
        /// The gallery's title goes to the screen's title.
        /// </summary>
        public string ViewTitle
        {
            set => activity.RunOnUiThread(() => activity.SupportActionBar.Title = value);
        }

        public IEnumerable<ActionMediaFile> ActionImages
        {
            set => activity.RunOnUiThread(() =>
            {
                images = value?.ToList() ?? new List<ActionMediaFile>();
                Photos.ClearChoices();
                Photos.Adapter = new StringAdapter(activity, images.Select(i => i.FileName).ToList());
            });
        }

        public IEnumerable<ActionMediaFile> SelectedImages => images.Where((_, position) => Photos.IsItemChecked(position)).ToList();

        public Func<ActionMediaFile, Task> ViewPhoto
        {
            set => viewPhoto = value;
        }

        public Func<Task> TakePhoto
        {
            set => takePhoto = value;
        }

        public Func<Task> PickPhoto
        {
            set => pickPhoto = value;
        }

        public Action OnSelectionChanged
        {
            set => onSelectionChanged = value;
        }

        public bool ShowContextualMenu
        {
            set => activity.RunOnUiThread(() =>
            {
                FindViewById(Resource.Id.photo_gallery_selection_menu).SetVisibility(value);
                FindViewById(Resource.Id.photo_gallery_toolbar).SetVisibility(!value);
            });
        }

        public void DeselectAll() => activity.RunOnUiThread(() =>
        {
            Photos.ClearChoices();
            Photos.InvalidateViews();
        });

        public Action CancelSelections
        {
            set => cancelSelections = value;
        }

        public Func<Task> DeleteSelections
        {
            set => deleteSelections = value;
        }

        /// <summary>
        /// No more photos are taken at the maximum.
        /// </summary>
        public bool AtMaxPhotos
        {
            set => activity.RunOnUiThread(() =>
            {
                FindViewById<Button>(Resource.Id.photo_gallery_take).Enabled = !value;
                FindViewById<Button>(Resource.Id.photo_gallery_pick).Enabled = !value;
            });
        }

        public string Instructions
        {
            set => activity.RunOnUiThread(() => FindViewById<TextView>(Resource.Id.photo_gallery_instructions).SetTextAndVisibility(value));
        }
    }
}
