using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The password step of login, shown over the login screen for the username given in
    /// PasswordEntryOptions; a successful login returns the token response to the login screen.
    /// </summary>
    public class PasswordEntryFragment : BaseDialogFragment, IPasswordEntryAdapter
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.password_entry_dialog, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            PasswordField.TextChanged += (_, _) => PasswordTextChanged?.Invoke();
            // The keyboard's enter key logs in as the button does.
            PasswordField.KeyPress += async (_, e) =>
            {
                e.Handled = e.KeyCode == Keycode.Enter;
                if (e.Handled && e.Event.Action == KeyEventActions.Down && LoginActivate != null)
                {
                    await LoginActivate();
                }
            };
            LoginButton.Click += async (_, _) => await Login.SafeInvokeAsync();
            view.FindViewById<Button>(Resource.Id.password_show_button).Click += (_, _) => ToggleShowPassword?.Invoke();
            view.FindViewById<Button>(Resource.Id.password_forgot_button).Click += (_, _) => OpenForgotPassword?.Invoke();
            view.FindViewById<Button>(Resource.Id.password_cancel_button).Click += async (_, _) =>
            {
                Cancel?.Invoke();
                await CancelAsync.SafeInvokeAsync();
            };

            PasswordEntryController.Create(this, GetOptions<PasswordEntryOptions>());
        }

        private EditText PasswordField => View.FindViewById<EditText>(Resource.Id.password_field);

        private Button LoginButton => View.FindViewById<Button>(Resource.Id.password_login_button);

        public Action OpenForgotPassword { protected get; set; }

        public Action PasswordTextChanged { protected get; set; }

        public Action ToggleShowPassword { protected get; set; }

        public Func<Task> Login { get; set; }

        public Func<Task> LoginActivate { protected get; set; }

        public PasswordMode PasswordMode
        {
            set => PasswordField.InputType = InputTypes.ClassText | (value == PasswordMode.Visible ? InputTypes.TextVariationVisiblePassword : InputTypes.TextVariationPassword);
        }

        public string Password
        {
            get => PasswordField.Text;
            set => PasswordField.Text = value;
        }

        public string ToggleShowPasswordText
        {
            set => View.FindViewById<Button>(Resource.Id.password_show_button).Text = value;
        }

        public string Username
        {
            get => View.FindViewById<TextView>(Resource.Id.password_username).Text;
            set => View.FindViewById<TextView>(Resource.Id.password_username).Text = value;
        }

        public bool CanLogin
        {
            set => LoginButton.Enabled = value;
        }

        public Action Done { protected get; set; }

        public Func<Task> DoneAsync { protected get; set; }

        public Action Cancel { protected get; set; }

        public Func<Task> CancelAsync { protected get; set; }

        /// <summary>
        /// The screen has no Done button: Login is the only way on.
        /// </summary>
        public bool EnableDone { protected get; set; }

        public string ViewTitle
        {
            set => View.FindViewById<TextView>(Resource.Id.password_title).SetTextAndVisibility(value);
        }
    }
}
