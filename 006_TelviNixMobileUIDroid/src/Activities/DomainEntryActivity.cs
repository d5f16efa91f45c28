using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The domain that a user of several single sign-on connections signs in to (DomainEntry): Log in
    /// returns the connection of the typed domain.
    /// </summary>
    [Activity]
    public class DomainEntryActivity : BaseModalActivity, IDomainEntryAdapter
    {
        private Action login;
        private Action domainTextChanged;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.domain_entry);
            FindViewById<Button>(Resource.Id.domain_entry_login).Click += (_, _) => login?.Invoke();
            DomainText.TextChanged += (_, _) => domainTextChanged?.Invoke();
            DomainEntryController.Create(this, GetOptions<DomainEntryOptions>() ?? new DomainEntryOptions());
        }

        private EditText DomainText => FindViewById<EditText>(Resource.Id.domain_entry_domain);

        public Action Login
        {
            set => login = value;
        }

        public Action DomainTextChanged
        {
            set => domainTextChanged = value;
        }

        public bool CanLogin
        {
            set => FindViewById<Button>(Resource.Id.domain_entry_login).Enabled = value;
        }

        public string Domain => DomainText.Text;

        public string Username
        {
            set => FindViewById<TextView>(Resource.Id.domain_entry_username).Text = value;
        }
    }
}
