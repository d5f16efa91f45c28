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
    /// The handover: the order, customer and counts, the purchase order, and the customer's name and
    /// signature (or signing later).
    /// </summary>
    [Activity]
    public class DeliveryConfirmActivity : BaseActionActivity, IDeliveryConfirmAdapter, IStandardDeliverySummaryComponentAdapter
    {
        private Func<bool, Task> signLaterChanged;
        private bool settingSignLater;

        private CheckBox SignLaterBox => FindViewById<CheckBox>(Resource.Id.delivery_confirm_sign_later);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_confirm);
            FindViewById<EditText>(Resource.Id.delivery_confirm_purchase_order).Hint = LocalizableStrings.LabelPurchaseOrder;
            FindViewById<EditText>(Resource.Id.delivery_confirm_signers_name).Hint = LocalizableStrings.SignerName;
            SignLaterBox.Text = LocalizableStrings.SignLater;
            SignLaterBox.CheckedChange += async (_, args) =>
            {
                if (!settingSignLater && signLaterChanged != null)
                {
                    await signLaterChanged(args.IsChecked);
                }
            };

            DeliveryConfirmController.Create(this);
        }

        public IStandardDeliverySummaryComponentAdapter SummaryComponent => this;

        public Input<string> PurchaseOrderNumber
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.delivery_confirm_purchase_order), value);
        }

        public bool ShowSignatureControls
        {
            set => FindViewById(Resource.Id.delivery_confirm_signature).SetVisibility(value);
        }

        public bool ShowSignerNameRequired
        {
            set => FindViewById(Resource.Id.delivery_confirm_signers_name_required).SetVisibility(value);
        }

        public Input<string> SignersName
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.delivery_confirm_signers_name), value);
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

        public Func<bool, Task> SignLaterChanged
        {
            set => signLaterChanged = value;
        }

        public ISignatureComponentAdapter SignatureComponent => FindViewById<SignatureComponent>(Resource.Id.delivery_confirm_signature_box);

        #region Summary

        public string ShipCount
        {
            set => FindViewById<TextView>(Resource.Id.delivery_confirm_ship).Text = $"{LocalizableStrings.ModeShip}: {value}";
        }

        public string ReturnCount
        {
            set => FindViewById<TextView>(Resource.Id.delivery_confirm_return).Text = $"{LocalizableStrings.ModeReturn}: {value}";
        }

        public string CustomerMId
        {
            set => FindViewById<TextView>(Resource.Id.delivery_confirm_customer).Text = $"{LocalizableStrings.LabelCustomer}: {value}";
        }

        public string OrderNumber
        {
            set => FindViewById<TextView>(Resource.Id.delivery_confirm_order).Text = $"{LocalizableStrings.LabelDeliveryNumber}: {value}";
        }

        public bool ShowShips
        {
            set => FindViewById(Resource.Id.delivery_confirm_ship).SetVisibility(value);
        }

        #endregion
    }
}
