using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;
using AlertDialog = Android.App.AlertDialog;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// A field that shows the selected item (with the suffix after it); tapping it opens the list of
    /// items, and, with scanning enabled, the scan icon selects the item whose value is scanned.
    /// </summary>
    public class DropdownComponent : LinearLayout
    {
        private readonly BaseActivity activity;
        private List<DropdownItem> items = new List<DropdownItem>();
        private DropdownItem selectedItem;
        private string suffix;

        public DropdownComponent(Context context) : this(context, null)
        {
        }

        public DropdownComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.dropdown_component, this, true);

            FindViewById<TextView>(Resource.Id.dropdown_value).Click += async (_, _) => await OpenDropdownListView(false, false);
            FindViewById<ImageView>(Resource.Id.dropdown_scan).Click += async (_, _) => await ScanItem();
        }

        public List<DropdownItem> Items
        {
            set => items = value ?? new List<DropdownItem>();
        }

        public DropdownItem SelectedItem
        {
            get => selectedItem;
            set
            {
                selectedItem = value;
                ShowSelectedItem();
            }
        }

        public bool ShowNoneOption { get; set; }

        public bool EnableScanning
        {
            set => FindViewById<ImageView>(Resource.Id.dropdown_scan).SetVisibility(value);
        }

        public string Label { get; set; }

        public ScanItemType ScanItemType { get; set; }

        public string BarcodeOverridePrefix { get; set; }

        public string Suffix
        {
            set
            {
                suffix = value;
                ShowSelectedItem();
            }
        }

        public Action<DropdownItem> OnItemSelected { get; set; }

        /// <summary>
        /// Shows the items to pick from, the "none" entry first when it is offered. With
        /// showLabelAsTitle the list is titled with the field's label; with markSelected the
        /// current selection is marked.
        /// </summary>
        public Task OpenDropdownListView(bool showLabelAsTitle, bool markSelected)
        {
            var choices = (ShowNoneOption ? new[] { DropdownItem.None(LocalizableStrings.None) } : new DropdownItem[0]).Concat(items).ToList();
            var texts = choices
                .Select(c => markSelected && selectedItem != null && c.Value == selectedItem.Value ? "✓ " + c.DisplayText : c.DisplayText)
                .ToArray();
            var closed = new TaskCompletionSource<bool>();

            activity.RunOnUiThread(() =>
            {
                var dialog = new AlertDialog.Builder(activity)
                    .SetTitle(showLabelAsTitle ? Label : null)
                    .SetItems(texts, (_, args) => Select(choices[args.Which]))
                    .Create();
                dialog.DismissEvent += (_, _) => closed.TrySetResult(true);
                dialog.Show();
            });

            return closed.Task;
        }

        private async Task ScanItem()
        {
            var options = new ScanItemsOptions
            {
                Title = Label,
                ItemTypes = new[] { ScanItemType },
                OverridePrefix = BarcodeOverridePrefix,
                AllowableValues = items.Select(i => i.Value).ToList(),
            };

            var scanned = await IoC.Resolve<INavigationProvider>().ShowModalAsync<List<ScannedItem>>(activity, MobileViews.ScanItems, options);
            var value = scanned.HasItems() ? scanned[0].TagValueOrDefault() : null;
            var match = items.FirstOrDefault(i => string.Equals(i.Value, value, StringComparison.OrdinalIgnoreCase));
            if (match != null)
            {
                Select(match);
            }
        }

        private void Select(DropdownItem item)
        {
            SelectedItem = item.IsNoneItem ? null : item;
            OnItemSelected?.Invoke(item);
        }

        private void ShowSelectedItem()
        {
            var text = selectedItem == null ? null : selectedItem.DisplayText + (suffix.HasValue() ? " " + suffix : string.Empty);
            FindViewById<TextView>(Resource.Id.dropdown_value).Text = text;
        }
    }
}
