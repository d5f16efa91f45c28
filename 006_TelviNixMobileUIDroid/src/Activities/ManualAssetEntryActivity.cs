using Android.App;
using Android.OS;
using Android.Text;
using Android.Widget;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;
using Color = Android.Graphics.Color;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Keys in assets by barcode or serial number (ManualAssetEntry, EnterAssetsManually, RfidKeyIn):
    /// Add enters the typed asset and stays, Done enters it and returns the entered items.
    /// </summary>
    [Activity]
    public class ManualAssetEntryActivity : BaseModalActivity, IManualAssetEntryAdapter
    {
        private Func<Task> manuallyAddAsset;
        private Action toggleEntryType;
        private Action assetIdentifierChanged;

        private EditText Entry => FindViewById<EditText>(Resource.Id.manual_entry_value);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.manual_asset_entry);
            var add = FindViewById<Button>(Resource.Id.manual_entry_add);
            add.Text = LocalizableStrings.Add;
            add.Click += async (_, _) => await (manuallyAddAsset?.Invoke() ?? Task.CompletedTask);
            FindViewById<Button>(Resource.Id.manual_entry_toggle).Click += (_, _) => toggleEntryType?.Invoke();
            Entry.TextChanged += (_, _) => assetIdentifierChanged?.Invoke();

            var enteredItems = (Navigation.Data as IEnumerable<IEnteredItem>)?.ToList();
            ManualAssetEntryController.Create(this, enteredItems, GetOptions<AssetsEntryOptions>() ?? new AssetsEntryOptions());
        }

        public string AssetCount
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.manual_entry_count).SetTextAndVisibility(value));
        }

        public string LastAddedAssetInfo
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.manual_entry_last_asset).SetTextAndVisibility(value));
        }

        public bool CanShowAssetDetails { get; set; }

        public bool EnableAddButton
        {
            set => RunOnUiThread(() => FindViewById<Button>(Resource.Id.manual_entry_add).Enabled = value);
        }

        public bool ShowAddButton
        {
            set => RunOnUiThread(() => FindViewById<Button>(Resource.Id.manual_entry_add).SetVisibility(value));
        }

        public string ManuallyEnteredAssetIdentifier
        {
            get => Entry.Text;
            set => Entry.Text = value;
        }

        public string ManuallyEnteredAssetIdentifierPlaceholder
        {
            set => Entry.Hint = value;
        }

        /// <summary>
        /// The toggle offers the other kind of entry.
        /// </summary>
        public bool IsInTagMode
        {
            set => FindViewById<Button>(Resource.Id.manual_entry_toggle).Text = value ? LocalizableStrings.LabelSerialNumber : LocalizableStrings.LabelTag;
        }

        public KeyboardMode SetKeyboardMode
        {
            set => Entry.InputType = value == KeyboardMode.Numeric ? InputTypes.ClassNumber : InputTypes.ClassText;
        }

        public int EntryMaxLength
        {
            set => Entry.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(value) });
        }

        public bool CanEnterSerialNumber
        {
            set => FindViewById<Button>(Resource.Id.manual_entry_toggle).SetVisibility(value);
        }

        public Func<Task> ManuallyAddAsset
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

        public DirectionColor LastAssetColor
        {
            set => FindViewById<TextView>(Resource.Id.manual_entry_last_asset)
                .SetTextColor(value == DirectionColor.Ship ? Color.DarkGreen : Resource.Color.colorAccent.ToAndroidColor(this));
        }

        public void FocusEntryField() => Entry.RequestFocus();

        public void UnfocusEntryField() => DismissKeyboard();
    }
}
