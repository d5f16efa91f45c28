using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The customer's name and signature for the chosen unsigned deliveries, or syncing them without
    /// a signature.
    /// </summary>
    [Activity]
    public class ConfirmUnsignedRecordsActivity : BaseActionActivity, IConfirmUnsignedRecordsAdapter
    {
        private Action<bool> syncWithoutSigningChanged;

        private CheckBox WithoutSigning => FindViewById<CheckBox>(Resource.Id.unsigned_records_without_signing);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.confirm_unsigned_records);
            FindViewById<EditText>(Resource.Id.unsigned_records_signers_name).Hint = LocalizableStrings.SignerName;
            WithoutSigning.CheckedChange += (_, args) => syncWithoutSigningChanged?.Invoke(args.IsChecked);
            ConfirmUnsignedRecordsController.Create(this);
        }

        public string DeliveriesSelectedMessage
        {
            set => FindViewById<TextView>(Resource.Id.unsigned_records_message).Text = value;
        }

        public Input<string> SignersName
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.unsigned_records_signers_name), value);
        }

        public bool SyncWithoutSigning
        {
            get => WithoutSigning.Checked;
            set => WithoutSigning.Checked = value;
        }

        public Action<bool> SyncWithoutSigningChanged
        {
            set => syncWithoutSigningChanged = value;
        }

        public ISignatureComponentAdapter SignatureComponent => FindViewById<SignatureComponent>(Resource.Id.unsigned_records_signature);
    }
}
