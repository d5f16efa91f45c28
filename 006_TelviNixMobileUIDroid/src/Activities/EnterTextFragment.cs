using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A dialog that asks for one text, set up by EnterTextOptions; Done returns the entered text.
    /// </summary>
    public class EnterTextFragment : BaseDialogFragment, IEnterTextAdapter
    {
        private bool enableDone = true;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.enter_text_dialog, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var options = GetOptions<EnterTextOptions>() ?? new EnterTextOptions();

            ViewTitle = options.Title;
            view.FindViewById<TextView>(Resource.Id.enter_text_instructions).SetTextAndVisibility(options.Instructions);
            var text = view.FindViewById<EditText>(Resource.Id.enter_text_value);
            text.Hint = options.Hint;
            text.Text = options.InitialValue;
            text.SetCursorAtEnd();

            var done = view.FindViewById<Button>(Resource.Id.enter_text_done);
            done.Text = options.DoneLabel;
            done.Click += async (_, _) => await OnDone();
            view.FindViewById<Button>(Resource.Id.enter_text_cancel).Click += async (_, _) => await OnCancel();
        }

        public string EnteredText
        {
            get => View?.FindViewById<EditText>(Resource.Id.enter_text_value)?.Text;
            set => View.FindViewById<EditText>(Resource.Id.enter_text_value).Text = value;
        }

        public string ViewTitle
        {
            set => View.FindViewById<TextView>(Resource.Id.enter_text_title).SetTextAndVisibility(value);
        }

        public bool EnableDone
        {
            set
            {
                enableDone = value;
                View.FindViewById<Button>(Resource.Id.enter_text_done).Enabled = value;
            }
        }

        public Action Done { protected get; set; }

        public Func<Task> DoneAsync { protected get; set; }

        public Action Cancel { protected get; set; }

        public Func<Task> CancelAsync { protected get; set; }

        /// <summary>
        /// A controller's Done handlers take over; without one, Done returns the text.
        /// </summary>
        private async Task OnDone()
        {
            if (!enableDone)
            {
                return;
            }

            if (Done == null && DoneAsync == null)
            {
                SuccessAndDismiss(EnteredText);
                return;
            }

            Done?.Invoke();
            await DoneAsync.SafeInvokeAsync();
        }

        private async Task OnCancel()
        {
            if (Cancel == null && CancelAsync == null)
            {
                CancelAndDismiss();
                return;
            }

            Cancel?.Invoke();
            await CancelAsync.SafeInvokeAsync();
        }
    }
}
