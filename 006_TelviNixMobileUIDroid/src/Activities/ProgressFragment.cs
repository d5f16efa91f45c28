using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A dialog that shows the progress of a long job; it cannot be cancelled, and closes when the
    /// job's controller reports the result.
    /// </summary>
    public abstract class ProgressFragment : BaseDialogFragment, IProgressAdapter
    {
        protected abstract string ViewTitle { get; }

        /// <summary>
        /// Creates the controller that runs the job, once the dialog's views exist.
        /// </summary>
        protected abstract void SetUpController();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Cancelable = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.progress_dialog, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            view.FindViewById<TextView>(Resource.Id.progress_title).Text = ViewTitle;
            SetUpController();
        }

        public int CompletionPercentage
        {
            set => Parent.RunOnUiThread(() => View?.FindViewById<ProgressBar>(Resource.Id.progress_bar)?.SetProgress(value, true));
        }

        public string CompletionPercentageString
        {
            set => Parent.RunOnUiThread(() => View?.FindViewById<TextView>(Resource.Id.progress_percentage)?.SetTextAndVisibility(value));
        }

        /// <summary>
        /// Replaces the title while set; null brings back the screen's own title.
        /// </summary>
        public string TitleOverride
        {
            set => Parent.RunOnUiThread(() =>
            {
                var title = View?.FindViewById<TextView>(Resource.Id.progress_title);
                if (title != null)
                {
                    title.Text = value ?? ViewTitle;
                }
            });
        }
    }
}
