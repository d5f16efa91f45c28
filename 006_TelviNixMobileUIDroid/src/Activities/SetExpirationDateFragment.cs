using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A dialog over the scanned assets that asks for an expiration date (typed in the short date
    /// form); Done returns it once a date is entered.
    /// </summary>
    public class SetExpirationDateFragment : BaseDialogFragment, ISetExpirationDateAdapter
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.set_expiration_date_dialog, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var done = view.FindViewById<Button>(Resource.Id.expiration_date_done);
            done.Text = LocalizableStrings.Ok;
            done.Click += (_, _) => Done?.Invoke();
            var cancel = view.FindViewById<Button>(Resource.Id.expiration_date_cancel);
            cancel.Text = LocalizableStrings.ButtonCancel;
            cancel.Click += (_, _) => Cancel?.Invoke();
            SetExpirationDateController.Create(this, GetOptions<SetExpirationDateOptions>() ?? new SetExpirationDateOptions());
        }

        /// <summary>
        /// The field shows the input's date; typing a date sets it, and text that is no date clears it.
        /// </summary>
        public Input<DateTime?> ExpirationDate
        {
            set
            {
                var dateField = View.FindViewById<EditText>(Resource.Id.expiration_date_value);
                var showing = false;
                dateField.Hint = DateTime.Today.ToShortDateString();
                dateField.Text = value.Value?.ToShortDateString();
                value.SetTextOnView = date =>
                {
                    showing = true;
                    dateField.Text = date?.ToShortDateString();
                    showing = false;
                };
                dateField.TextChanged += (_, _) =>
                {
                    if (!showing)
                    {
                        value.AfterValueChanged(dateField.Text.ParseAsLocalDateTime());
                    }
                };
            }
        }

        public Action Done { protected get; set; }

        public Func<Task> DoneAsync { protected get; set; }

        public Action Cancel { protected get; set; }

        public Func<Task> CancelAsync { protected get; set; }

        public bool EnableDone
        {
            set => View.FindViewById<Button>(Resource.Id.expiration_date_done).Enabled = value;
        }

        public string ViewTitle
        {
            set => View.FindViewById<TextView>(Resource.Id.expiration_date_title).SetTextAndVisibility(value);
        }
    }
}
