using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The login screen: the username, the login button (enabled while the controller allows it),
    /// links to the forgotten password page and the settings, and the server environment.
    /// </summary>
    [Activity]
    public class LoginActivity : BaseActivity, ILoginAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.login);

            UsernameField.TextChanged += (_, _) => UsernameTextChanged?.Invoke();
            // The keyboard's enter key logs in as the button does, while the button allows it.
            UsernameField.KeyPress += async (_, e) =>
            {
                e.Handled = e.KeyCode == Keycode.Enter;
                if (e.Handled && e.Event.Action == KeyEventActions.Down && LoginButton.Enabled && LoginActivate != null)
                {
                    await LoginActivate();
                }
            };
            LoginButton.Click += async (_, _) => await Login();
            FindViewById<Button>(Resource.Id.forgot_password_button).Click += (_, _) => OpenForgotPassword?.Invoke();
            FindViewById<Button>(Resource.Id.settings_button).Click += async (_, _) => await OpenSettings();

            LoginController.Create(this, NavigationData.For(Intent).GetOptions<LoginOptions>());
        }

        /// <summary>
        /// The login's error messages may hold links (the app shows them on this screen): a tapped link
        /// opens as TAClickableSpan routes it.
        /// </summary>
        protected override AlertDialog.Builder ErrorMessage(AlertDialog.Builder dialog, string message)
        {
            var messageView = new TextView(this);
            TAClickableSpan.ProcessClickableItem(message, messageView, this);
            return dialog.SetView(messageView);
        }

        private EditText UsernameField => FindViewById<EditText>(Resource.Id.username_field);

        private Button LoginButton => FindViewById<Button>(Resource.Id.login_button);

        public Action OpenForgotPassword { protected get; set; }

        public Action UsernameTextChanged { protected get; set; }

        public string Username
        {
            get => UsernameField.Text;
            set => UsernameField.Text = value;
        }

        public bool CanLogin
        {
            set => RunOnUiThread(() => LoginButton.Enabled = value);
        }

        public bool DisplayEnvironmentAsNonProduction
        {
            set => FindViewById<TextView>(Resource.Id.login_environment).SetTextColor((value ? Resource.Color.darkOrange : Resource.Color.ralleren_bluedark).ToAndroidColor());
        }

        public Func<Task> Login { protected get; set; }

        public Func<Task> LoginActivate { protected get; set; }

        public Func<Task> OpenSettings { protected get; set; }

        public string EnvironmentInfo
        {
            set => FindViewById<TextView>(Resource.Id.login_environment).Text = value;
        }
    }
}
