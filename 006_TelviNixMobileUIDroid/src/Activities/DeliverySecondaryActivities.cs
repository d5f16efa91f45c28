using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The product code of an asset delivered on a paperless delivery, from a searchable list.
    /// </summary>
    [Activity]
    public class SelectAssetProductCodeForDeliveryActivity : BaseSecondaryWorkflowActivity, ISelectAssetProductCodeForDeliveryAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.secondary_searchable_list);
            SelectAssetProductCodeForDeliveryController.Create(this);
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);

        public void SetNextLabelToDone() => NextLabel = LocalizableStrings.MenuDone;
    }

    /// <summary>
    /// The product (not scanned product code or hard good) of a lot number scanned on a delivery.
    /// </summary>
    [Activity]
    public class SelectNsHgProductCodeForDeliveryActivity : BaseSecondaryWorkflowActivity, ISelectNotScannedProductCodeForDeliveryAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.secondary_searchable_list);
            SelectNsHgProductCodeForDeliveryController.Create(this);
        }

        public ISearchableListComponentAdapter SearchableListComponent => FindViewById<SearchableListComponent>(Resource.Id.searchableListComponent);
    }

    /// <summary>
    /// The owner flag and product of a line added to a delivery's order.
    /// </summary>
    [Activity]
    public class SelectOrderItemDetailsActivity : BaseSecondaryWorkflowActivity, ISelectOrderItemDetailsAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_order_item_details);
            SelectOrderItemDetailsController.Create(this);
        }

        public ISelectOwnerFlagAndProductComponentAdapter SelectOwnerFlagAndProductComponent => FindViewById<SelectOwnerFlagAndProductComponent>(Resource.Id.select_order_item_details);
    }

    /// <summary>
    /// The owner flag and direction (ship or return) of an asset classified on a paperless delivery.
    /// </summary>
    [Activity]
    public class DeliveryClassificationDetailsActivity : BaseSecondaryWorkflowActivity, IDeliveryClassificationDetailsAdapter
    {
        private Func<Task> shipClicked;
        private Func<Task> returnClicked;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_classification_details);
            var ship = FindViewById<Button>(Resource.Id.classification_ship);
            ship.Text = LocalizableStrings.ButtonShip;
            ship.Click += async (_, _) => await (shipClicked?.Invoke() ?? Task.CompletedTask);
            var returned = FindViewById<Button>(Resource.Id.classification_return);
            returned.Text = LocalizableStrings.ButtonReturn;
            returned.Click += async (_, _) => await (returnClicked?.Invoke() ?? Task.CompletedTask);
            DeliveryClassificationDetailsController.Create(this);
        }

        public string ProductCodeName
        {
            set => FindViewById<TextView>(Resource.Id.classification_product).Text = value;
        }

        public string ProductCodeDescription
        {
            set => FindViewById<TextView>(Resource.Id.classification_description).Text = value;
        }

        public ISearchableRowComponentAdapter OwnerFlagRow => FindViewById<SearchableRowComponent>(Resource.Id.classification_owner_flag);

        public Func<Task> ShipClicked
        {
            set => shipClicked = value;
        }

        public Func<Task> ReturnClicked
        {
            set => returnClicked = value;
        }

        public void HideShipButton() => FindViewById(Resource.Id.classification_ship).SetVisibility(false);

        public void HideReturnButton() => FindViewById(Resource.Id.classification_return).SetVisibility(false);

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.classification_instructions).SetTextAndVisibility(value);
        }
    }

    /// <summary>
    /// The volume of each not scanned cylinder shipped, one measurement a line.
    /// </summary>
    [Activity]
    public class EnterNotScannedVolumeActivity : BaseSecondaryWorkflowActivity, IEnterNotScannedVolumeAdapter
    {
        private Action<DecimalLine> volumeChanged;
        private DecimalPrecision precision = DecimalPrecision.Volume;
        private List<UnitOfMeasure> unitsOfMeasure = new List<UnitOfMeasure>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_not_scanned_volume);
            EnterNotScannedVolumeController.Create(this);
        }

        public List<DecimalLine> Lines
        {
            set => FindViewById<ListView>(Resource.Id.volume_lines).Adapter =
                new CollectDecimalListAdapter(this, value ?? new List<DecimalLine>(), line => volumeChanged?.Invoke(line), precision, unitsOfMeasure);
        }

        public Action<DecimalLine> VolumeChanged
        {
            set => volumeChanged = value;
        }

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.volume_instructions).SetTextAndVisibility(value);
        }

        public DecimalPrecision MaximumPrecisionAllowed
        {
            set => precision = value;
        }

        public List<UnitOfMeasure> VolumeUnitsOfMeasure
        {
            set => unitsOfMeasure = value ?? new List<UnitOfMeasure>();
        }
    }
}
