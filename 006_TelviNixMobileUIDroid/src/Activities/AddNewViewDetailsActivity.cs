using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Widgets;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The items entered by an add-new-item action (AddNewViewDetails): the ownership and product code
    /// they take, then the items; tapping items selects them for the context menu's delete.
    /// </summary>
    [Activity]
    public class AddNewViewDetailsActivity : BaseModalActivity, IAddNewViewDetailsAdapter
    {
        private readonly Dictionary<string, string> details = new Dictionary<string, string>();
        private List<AddNewViewDetailsRow> rows = new List<AddNewViewDetailsRow>();
        private List<AssetEntry> enteredAssets = new List<AssetEntry>();
        private bool showEnteredAssets;
        private bool showAssetType;
        private string productCodeDescription;
        private string itemsHeader;
        private string itemPropertiesHeader;
        private Action assetSelected;

        private ListView List => FindViewById<ListView>(Resource.Id.add_new_details_list);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.add_new_view_details);
            List.ItemClick += (_, args) =>
            {
                // Only the items are selected, not the headers and properties.
                if (rows[args.Position].Asset == null)
                {
                    List.SetItemChecked(args.Position, false);
                }

                assetSelected?.Invoke();
            };
            AddNewViewDetailsController.Create(this, GetData<AddNewDetails>());
        }

        public string Ownership { set => SetDetail(LocalizableStrings.LabelOwnership, value); }

        public string ProductCode { set => SetDetail(LocalizableStrings.LabelProductCode, value); }

        public string ProductCodeDescription
        {
            set
            {
                productCodeDescription = value;
                ShowRows();
            }
        }

        public string AssetCategory { set => SetDetail(Resources.GetString(Resource.String.asset_category), value); }

        public string AssetGroup { set => SetDetail(Resources.GetString(Resource.String.asset_group), value); }

        public string AssetType { set => SetDetail(Resources.GetString(Resource.String.asset_type), value); }

        public bool ShowAssetType
        {
            set
            {
                showAssetType = value;
                ShowRows();
            }
        }

        public List<AssetEntry> EnteredAssets
        {
            set
            {
                enteredAssets = value ?? new List<AssetEntry>();
                ShowRows();
            }
        }

        public bool ShowEnteredAssets
        {
            set
            {
                showEnteredAssets = value;
                ShowRows();
            }
        }

        public string ItemsHeader
        {
            set
            {
                itemsHeader = value;
                ShowRows();
            }
        }

        public string ItemPropertiesHeader
        {
            set
            {
                itemPropertiesHeader = value;
                ShowRows();
            }
        }

        public IContextMenuComponentAdapter ContextMenuComponent => FindViewById<ContextMenuComponent>(Resource.Id.add_new_details_context_menu);

        public IEnumerable<AssetEntry> SelectedItems => rows.Where((row, position) => row.Asset != null && List.IsItemChecked(position)).Select(row => row.Asset).ToList();

        public Action AssetSelected { set => assetSelected = value; }

        public void DeselectAllAssets()
        {
            List.ClearChoices();
            List.InvalidateViews();
        }

        /// <summary>
        /// Back leaves the details as Done does, with the items that are left.
        /// </summary>
        public override void OnBackPressed()
        {
            if (Done != null)
            {
                Done();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        private void SetDetail(string label, string value)
        {
            details[label] = value;
            ShowRows();
        }

        /// <summary>
        /// The properties under their header (the asset type where it is not the product code), then the
        /// items under theirs while there are any.
        /// </summary>
        private void ShowRows()
        {
            var assetTypeLabel = Resources.GetString(Resource.String.asset_type);
            var properties = details.Where(detail => detail.Value.HasValue() && (showAssetType || detail.Key != assetTypeLabel))
                .Select(detail => new AddNewViewDetailsRow
                {
                    RowType = AddNewViewDetailsRowType.DetailRow,
                    Label = detail.Key,
                    Value = detail.Value,
                    SecondaryValue = detail.Key == LocalizableStrings.LabelProductCode ? productCodeDescription : null
                }).ToList();
            var shown = new List<AddNewViewDetailsRow>();
            if (properties.Any())
            {
                shown.Add(new AddNewViewDetailsRow { RowType = AddNewViewDetailsRowType.HeaderRow, Header = itemPropertiesHeader });
                shown.AddRange(properties);
            }

            if (showEnteredAssets)
            {
                shown.Add(new AddNewViewDetailsRow { RowType = AddNewViewDetailsRowType.HeaderRow, Header = itemsHeader });
                shown.AddRange(enteredAssets.Select(asset => new AddNewViewDetailsRow { RowType = AddNewViewDetailsRowType.AssetRow, Asset = asset }));
            }

            RunOnUiThread(() =>
            {
                rows = shown;
                List.Adapter = new AddNewViewDetailsRowAdapter(this, rows);
            });
        }
    }
}
