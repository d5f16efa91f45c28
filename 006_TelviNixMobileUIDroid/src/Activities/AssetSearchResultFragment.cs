using System.Text;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Extensions;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// One page of asset search results: the asset's details, with buttons for its history, notes,
    /// container items and parent container.
    /// </summary>
    public class AssetSearchResultFragment : Fragment
    {
        private readonly AssetSearchResult result;
        private readonly Func<int, Task> showHistory;
        private readonly Func<AssetSearchResult, Task> showAssetNotes;
        private readonly Func<AssetSearchResult, Task> showContainerItems;
        private readonly Func<AssetSearchResult, Task> showParentContainer;
        private readonly bool isVolumeShown;

        public AssetSearchResultFragment(AssetSearchResult result, Func<int, Task> showHistory, Func<AssetSearchResult, Task> showAssetNotes,
            Func<AssetSearchResult, Task> showContainerItems, Func<AssetSearchResult, Task> showParentContainer, bool isVolumeShown)
        {
            this.result = result;
            this.showHistory = showHistory;
            this.showAssetNotes = showAssetNotes;
            this.showContainerItems = showContainerItems;
            this.showParentContainer = showParentContainer;
            this.isVolumeShown = isVolumeShown;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.asset_search_result_page, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            view.FindViewById<TextView>(Resource.Id.asset_result_tag).Text = result.Tag.ValueOr(LocalizableStrings.NoTag);
            view.FindViewById<TextView>(Resource.Id.asset_result_details).Text = AssetResultDetails.Describe(result, isVolumeShown);

            Wire(view, Resource.Id.asset_result_history, LocalizableStrings.ButtonHistory, showHistory != null, () => showHistory(result.TId));
            Wire(view, Resource.Id.asset_result_notes, LocalizableStrings.ButtonNotes, showAssetNotes != null, () => showAssetNotes(result));
            Wire(view, Resource.Id.asset_result_container_items, LocalizableStrings.ButtonContainerItems, showContainerItems != null, () => showContainerItems(result));
            Wire(view, Resource.Id.asset_result_parent_container, LocalizableStrings.ButtonParentContainer, showParentContainer != null, () => showParentContainer(result));
        }

        /// <summary>
        /// A button shows only when its callback was given.
        /// </summary>
        private static void Wire(View view, int buttonId, string text, bool available, Func<Task> onClick)
        {
            var button = view.FindViewById<Button>(buttonId);
            button.Text = text;
            button.SetVisibility(available);
            if (available)
            {
                button.Click += async (_, _) => await onClick();
            }
        }
    }

    /// <summary>
    /// The detail lines of an asset search result, one "label: value" a line; empty values are left out.
    /// </summary>
    internal static class AssetResultDetails
    {
        public static string Describe(AssetSearchResult result, bool showVolume)
        {
            var detail = new StringBuilder();
            Add(detail, LocalizableStrings.LabelSerialNumber, result.SerialNumber);
            Add(detail, LocalizableStrings.LabelClass, result.Class);
            Add(detail, LocalizableStrings.LabelProductCode, result.ProductCode);
            Add(detail, LocalizableStrings.LabelOwnership, result.Ownership);
            if (result.OwnerHolderId.HasValue)
            {
                Add(detail, LocalizableStrings.LabelOwnedByHolder, result.OwnerHolderName + " (" + result.OwnerHolderStr + ")");
            }

            if (showVolume)
            {
                Add(detail, LocalizableStrings.RowLabelVolume, result.Volume?.Formatted);
            }

            foreach (var property in result.CustomAssetInfoProperties ?? Enumerable.Empty<CustomAssetInfo>())
            {
                Add(detail, property.TypeName, property.DisplayValue);
            }

            return detail.ToString().Trim();
        }

        private static void Add(StringBuilder detail, string label, string value)
        {
            if (value.HasValue())
            {
                detail.AppendLine($"{label}: {value}");
            }
        }
    }

    /// <summary>
    /// One page of asset department lookup results: the asset and its details.
    /// </summary>
    public class AssetDepartmentLookupResultFragment : Fragment
    {
        private readonly AssetSearchResult result;

        public AssetDepartmentLookupResultFragment(AssetSearchResult result)
        {
            this.result = result;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.asset_department_lookup_result_page, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            view.FindViewById<TextView>(Resource.Id.asset_result_tag).Text = result.Tag.ValueOr(LocalizableStrings.NoTag);
            view.FindViewById<TextView>(Resource.Id.asset_result_details).Text = AssetResultDetails.Describe(result, false);
        }
    }
}
