using Android.App;
using Android.OS;
using Android.Text;
using Android.Widget;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Keys in a delivery's assets by tag or serial number, each added as a ship or a return; back
    /// hands the items back to the delivery.
    /// </summary>
    [Activity]
    public class DeliveryManualAssetEntryActivity : BaseModalActivity, IDeliveryManualAssetEntryAdapter
    {
        private Func<ShipReturnMode, Task> manuallyAddAsset;
        private Action toggleEntryType;
        private Action assetIdentifierChanged;

        private EditText Identifier => FindViewById<EditText>(Resource.Id.manual_entry_identifier);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_manual_asset_entry);

            var ship = FindViewById<Button>(Resource.Id.manual_entry_ship);
            ship.Text = LocalizableStrings.ButtonShip;
            ship.Click += async (_, _) => await Add(ShipReturnMode.Ship);
            var returned = FindViewById<Button>(Resource.Id.manual_entry_return);
            returned.Text = LocalizableStrings.ButtonReturn;
            returned.Click += async (_, _) => await Add(ShipReturnMode.Return);
            FindViewById<Button>(Resource.Id.manual_entry_toggle).Click += (_, _) => toggleEntryType?.Invoke();
            Identifier.TextChanged += (_, _) => assetIdentifierChanged?.Invoke();

            DeliveryManualAssetEntryController.Create(this, GetData<List<IEnteredItem>>());
        }

        private async Task Add(ShipReturnMode mode)
        {
            if (manuallyAddAsset != null)
            {
                await manuallyAddAsset(mode);
            }
        }

        public string ShipCount
        {
            set => FindViewById<TextView>(Resource.Id.manual_entry_ship_count).Text = $"{LocalizableStrings.ModeShip}: {value}";
        }

        public string ReturnCount
        {
            set => FindViewById<TextView>(Resource.Id.manual_entry_return_count).Text = $"{LocalizableStrings.ModeReturn}: {value}";
        }

        public string LastAddedAssetInfo
        {
            set => FindViewById<TextView>(Resource.Id.manual_entry_last_added).SetTextAndVisibility(value);
        }

        public ShipReturnMode LastAddedAssetEntryMode { private get; set; }

        public bool CanShowAssetDetails
        {
            set => FindViewById(Resource.Id.manual_entry_details).SetVisibility(value);
        }

        public bool EnableButtons
        {
            set
            {
                FindViewById(Resource.Id.manual_entry_ship).Enabled = value;
                FindViewById(Resource.Id.manual_entry_return).Enabled = value;
            }
        }

        public string ManuallyEnteredAssetIdentifier
        {
            get => Identifier.Text;
            set => Identifier.Text = value;
        }

        public string ManuallyEnteredAssetIdentifierPlaceholder
        {
            set => Identifier.Hint = value;
        }

        /// <summary>
        /// The toggle names the other entry type.
        /// </summary>
        public bool IsInTagMode
        {
            set => FindViewById<Button>(Resource.Id.manual_entry_toggle).Text = value ? LocalizableStrings.PlaceholderSerialNumber : LocalizableStrings.PlaceholderTagNumber;
        }

        public KeyboardMode SetKeyboardMode
        {
            set => Identifier.InputType = value == KeyboardMode.Numeric ? InputTypes.ClassNumber : InputTypes.ClassText;
        }

        public int EntryMaxLength
        {
            set => Identifier.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(value) });
        }

        public Func<ShipReturnMode, Task> ManuallyAddAsset
        {
            set => manuallyAddAsset = value;
        }

        public Action ToggleEntryType
        {
            set => toggleEntryType = value;
        }

        public Action AssetIdentifierChanged
        {
            set => assetIdentifierChanged = value;
        }

        public void FocusEntryField() => Identifier.RequestFocus();
    }
}
