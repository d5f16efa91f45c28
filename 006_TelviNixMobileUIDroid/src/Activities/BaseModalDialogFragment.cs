using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the small modals shown as dialogs over a screen: the dialog's title, and Done for a
    /// layout that has the button modal_done; back closes the dialog without a result.
    /// </summary>
    public abstract class BaseModalDialogFragment : BaseDialogFragment, IModalAdapter
    {
        protected abstract int LayoutId { get; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(LayoutId, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var done = view.FindViewById<Button>(Resource.Id.modal_done);
            if (done != null)
            {
                done.Click += async (_, _) =>
                {
                    Done?.Invoke();
                    await DoneAsync.SafeInvokeAsync();
                };
            }
        }

        public Action Done { protected get; set; }

        public Func<Task> DoneAsync { protected get; set; }

        public Action Cancel { protected get; set; }

        public Func<Task> CancelAsync { protected get; set; }

        public bool EnableDone
        {
            set
            {
                if (View?.FindViewById(Resource.Id.modal_done) is { } done)
                {
                    done.Enabled = value;
                }
            }
        }

        public string ViewTitle
        {
            set => Dialog?.SetTitle(value);
        }
    }
}
