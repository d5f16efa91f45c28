using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The product (product code or hard good) of a line added to the truck load inventory.
    /// </summary>
    [Activity]
    public class SelectAmendItemDetailsActivity : BaseSelectProductActivity, ISelectAmendItemDetailsAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SelectAmendItemDetailsController.Create(this);
        }

        public ISelectOwnerFlagAndProductComponentAdapter SelectProductComponent => SelectOwnerFlagAndProductComponent;
    }

    /// <summary>
    /// The quantity of one product on the truck (typed, or stepped with - and +), with the reason for the change.
    /// </summary>
    [Activity]
    public class AmendInventoryEnterQuantityActivity : BaseSecondaryWorkflowActivity, IAmendInventoryEnterQuantityAdapter
    {
        private Action decrementQuantity;
        private Action incrementQuantity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.amend_quantity);
            FindViewById<Button>(Resource.Id.amend_decrement).Click += (_, _) => decrementQuantity?.Invoke();
            FindViewById<Button>(Resource.Id.amend_increment).Click += (_, _) => incrementQuantity?.Invoke();
            AmendReasonRequired = false;
            AmendInventoryEnterQuantityController.Create(this);
        }

        public Action DecrementQuantity { set => decrementQuantity = value; }

        public Action IncrementQuantity { set => incrementQuantity = value; }

        public Input<string> AmendReason { set => BindInput(FindViewById<EditText>(Resource.Id.amend_reason), value); }

        public Input<string> QuantityOnTruck { set => BindInput(FindViewById<EditText>(Resource.Id.amend_quantity), value); }

        public string ItemDescription { set => FindViewById<TextView>(Resource.Id.amend_description).SetTextAndVisibility(value); }

        public string ProductCodeName { set => FindViewById<TextView>(Resource.Id.amend_title).SetTextAndVisibility(value); }

        public string WarningMessage { set => FindViewById<TextView>(Resource.Id.amend_warning).SetTextAndVisibility(value); }

        public bool AmendReasonRequired
        {
            set => FindViewById<EditText>(Resource.Id.amend_reason).Hint = value ? LocalizableStrings.Reason + " *" : LocalizableStrings.Reason;
        }
    }
}
