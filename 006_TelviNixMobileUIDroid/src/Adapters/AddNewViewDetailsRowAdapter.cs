/*
 * Renders a mixed list of header, detail and asset rows from one shared layout,
 * row_add_new_view_details, which holds a section for each kind. AddNewViewDetailsRowAdapter looks
 * up every widget once per inflated view. On each bind it fills all of them, then uses the row's
 * RowType to show just one section. AddNewViewDetailsRow is the plain model behind each row, and
 * its tag, serial and volume values are read from the attached AssetEntry.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class AddNewViewDetailsRowAdapter : BaseListAdapter<AddNewViewDetailsRow, AddNewViewDetailsRowAdapter.ViewModel>
    {
        public class ViewModel
        {
            public LinearLayout DetailLayout { get; set; }
            public LinearLayout AssetLayout { get; set; }
            public TextView Header { get; set; }
            public TextView Label { get; set; }
            public TextView Value { get; set; }
            public TextView SecondaryValue { get; set; }
            public TextView Tag { get; set; }
            public TextView Serial { get; set; }
            public TextView SerialLabel { get; set; }
            public TextView Volume { get; set; }
            public TextView VolumeLabel { get; set; }
        }

        /// <summary>
        /// The base is given -1 and the real layout is assigned afterwards. This works because
        /// RowResource is only read in GetView when a row is inflated, which happens after
        /// construction.
        /// </summary>
        public AddNewViewDetailsRowAdapter(Activity context, List<AddNewViewDetailsRow> data) : base(context, data, -1)
        {
            RowResource = Resource.Layout.row_add_new_view_details;
        }

        protected override ViewModel CreateViewModel(View view)
        {
            return new ViewModel
            {
                AssetLayout = view.FindViewById<LinearLayout>(Resource.Id.asset_row_layout),
                DetailLayout = view.FindViewById<LinearLayout>(Resource.Id.detail_row_layout),
                Header = view.FindViewById<TextView>(Resource.Id.header_row_header),
                Label = view.FindViewById<TextView>(Resource.Id.detail_row_label),
                Value = view.FindViewById<TextView>(Resource.Id.detail_row_value),
                SecondaryValue = view.FindViewById<TextView>(Resource.Id.detail_row_secondary_value),
                Tag = view.FindViewById<TextView>(Resource.Id.asset_row_tag),
                Serial = view.FindViewById<TextView>(Resource.Id.asset_row_serial),
                SerialLabel = view.FindViewById<TextView>(Resource.Id.asset_row_serial_label),
                Volume = view.FindViewById<TextView>(Resource.Id.item_lookup_row_volume),
                VolumeLabel = view.FindViewById<TextView>(Resource.Id.asset_row_volume_label),
            };
        }

        /// <summary>
        /// Every field is written on every bind, even those in hidden sections, so a recycled view
        /// never keeps text from a row of another type.
        /// </summary>
        protected override void PopulateViewModel(ViewModel viewModel, AddNewViewDetailsRow data)
        {
            if (viewModel != null)
            {
                viewModel.Header.Text = data.Header;
                viewModel.Label.Text = data.Label;
                viewModel.Value.Text = data.Value;
                viewModel.SecondaryValue.Text = data.SecondaryValue;
                // ValueOr supplies the localized no-tag text in place of a missing tag.
                viewModel.Tag.Text = data.Tag.ValueOr(LocalizableStrings.NoTagEntered);
                viewModel.Serial.Text = data.SerialNumber;
                viewModel.SerialLabel.Text = LocalizableStrings.RowLabelSerialNumber;
                viewModel.Volume.Text = data.Volume;
                viewModel.VolumeLabel.Text = LocalizableStrings.RowLabelVolume;

                // For a known RowType exactly one of the three sections is visible; any other
                // RowType value hides all three.
                viewModel.AssetLayout.SetVisibility(data.RowType == AddNewViewDetailsRowType.AssetRow);
                viewModel.Header.SetVisibility(data.RowType == AddNewViewDetailsRowType.HeaderRow);
                viewModel.DetailLayout.SetVisibility(data.RowType == AddNewViewDetailsRowType.DetailRow);
                viewModel.SecondaryValue.SetVisibility(data.SecondaryValue.HasValue());
                // Each value and its label share one condition, so a label never shows without its
                // value.
                viewModel.Serial.SetVisibility(data.SerialNumber.HasValue());
                viewModel.SerialLabel.SetVisibility(data.SerialNumber.HasValue());
                viewModel.Volume.SetVisibility(data.Volume.HasValue());
                viewModel.VolumeLabel.SetVisibility(data.Volume.HasValue());
            }
        } 
    }

    /// <summary>
    /// Model for one row: RowType picks the section, Header feeds header rows, Label, Value and
    /// SecondaryValue feed detail rows, and Asset feeds asset rows.
    /// </summary>
    public class AddNewViewDetailsRow
    {
        public AddNewViewDetailsRowType RowType { get; set; }
        public string Header { get; set; }
        public string Label { get; set; }
        public string Value { get; set; }
        public string SecondaryValue { get; set; }
        public AssetEntry Asset { get; set; }
        public string Tag => Asset.TagValueOrDefault();
        /// <summary>
        /// SerialNumber and Volume use the null-conditional operator, so with no Asset they return
        /// null instead of throwing.
        /// </summary>
        public string SerialNumber => Asset?.SerialNumber;
        public string Volume => Asset?.VolumeFormatted;
    }
}
