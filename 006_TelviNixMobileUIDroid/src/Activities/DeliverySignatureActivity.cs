using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The customer's name and signature (or signing later) after the handover, and a cash order's
    /// payment received.
    /// </summary>
    [Activity]
    public class DeliverySignatureActivity : BaseActionActivity, IDeliverySignatureAdapter
    {
        private Action<bool> signLaterChanged;
        private Action<bool> cashReceivedChanged;
        private bool settingSignLater;

        private CheckBox SignLaterBox => FindViewById<CheckBox>(Resource.Id.delivery_signature_sign_later);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_signature);
            SetupActionBar(true);
            FindViewById<EditText>(Resource.Id.delivery_signature_signers_name).Hint = LocalizableStrings.SignerName;
            SignLaterBox.Text = LocalizableStrings.SignLater;
            SignLaterBox.CheckedChange += (_, args) =>
            {
                if (!settingSignLater)
                {
                    signLaterChanged?.Invoke(args.IsChecked);
                }
            };
            var cashReceived = FindViewById<CheckBox>(Resource.Id.delivery_signature_cash_received);
            cashReceived.Text = LocalizableStrings.CashReceivedLabel;
            cashReceived.CheckedChange += (_, args) => cashReceivedChanged?.Invoke(args.IsChecked);

            DeliverySignatureController.Create(this);
        }

        public bool ShowCashReceivedConfirmation
        {
            set => FindViewById(Resource.Id.delivery_signature_cash_received).SetVisibility(value);
        }

        public Action<bool> CashReceivedChanged
        {
            set => cashReceivedChanged = value;
        }

        public bool ShowSignatureControls
        {
            set => FindViewById(Resource.Id.delivery_signature_controls).SetVisibility(value);
        }

        public bool ShowSignerNameRequired
        {
            set => FindViewById(Resource.Id.delivery_signature_signers_name_required).SetVisibility(value);
        }

        public Input<string> SignersName
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.delivery_signature_signers_name), value);
        }

        public bool ShowSignLater
        {
            set => SignLaterBox.SetVisibility(value);
        }

        /// <summary>
        /// Set by the controller, the box changes without asking it again.
        /// </summary>
        public bool SignLater
        {
            set
            {
                settingSignLater = true;
                SignLaterBox.Checked = value;
                settingSignLater = false;
            }
        }

        public Action<bool> SignLaterChanged
        {
            set => signLaterChanged = value;
        }

        public ISignatureComponentAdapter SignatureComponent => FindViewById<SignatureComponent>(Resource.Id.delivery_signature_box);
    }
}
