using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The delivery's entered items, one row each (tapping a row selects it), with the ship and
    /// return totals, the context menu for the selected items and a scan button.
    /// </summary>
    [Activity]
    public class DeliveryReviewItemsActivity : BaseModalActivity, IDeliveryReviewItemsAdapter
    {
        private List<IEnteredItem> enteredItems = new List<IEnteredItem>();
        private EnteredItemFormatter formatter = EnteredItemFormatter.Default;
        private Action itemSelected;
        private Func<Task> scan;

        private ListView List => FindViewById<ListView>(Resource.Id.review_items_list);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_review_items);

            List.ChoiceMode = ChoiceMode.Multiple;
            List.ItemClick += (_, _) => itemSelected?.Invoke();
            var scanButton = FindViewById<Button>(Resource.Id.review_items_scan);
            scanButton.Text = LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await scan.SafeInvokeAsync();

            DeliveryReviewItemsController.Create(this, GetData<DeliveryReviewItemsData>());
        }

        public IContextMenuComponentAdapter ContextMenuComponent => FindViewById<ContextMenuComponent>(Resource.Id.review_items_context_menu);

        public List<IEnteredItem> EnteredItems
        {
            set
            {
                enteredItems = value ?? new List<IEnteredItem>();
                List.ClearChoices();
                List.Adapter = new StringAdapter(this, enteredItems.Select(Describe).ToList());
            }
        }

        public EnteredItemFormatter EnteredItemFormatter
        {
            set => formatter = value ?? EnteredItemFormatter.Default;
        }

        public void DeselectAllItems()
        {
            List.ClearChoices();
            List.InvalidateViews();
        }

        public IEnumerable<IEnteredItem> SelectedItems => enteredItems.Where((_, position) => List.IsItemChecked(position)).ToList();

        public Action ItemSelected
        {
            set => itemSelected = value;
        }

        public decimal TotalShipQuantity
        {
            set => FindViewById<TextView>(Resource.Id.review_items_ship_total).Text = $"{LocalizableStrings.ModeShip}: {value.Normalize()}";
        }

        public int TotalReturnQuantity
        {
            set => FindViewById<TextView>(Resource.Id.review_items_return_total).Text = $"{LocalizableStrings.ModeReturn}: {value}";
        }

        public void SelectEntry(int position) => List.SetItemChecked(position, true);

        public bool ScanToolBarVisible
        {
            set => FindViewById(Resource.Id.review_items_scan).SetVisibility(value);
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }

        /// <summary>
        /// A row: direction and name, then the formatter's detail and additional data.
        /// </summary>
        private string Describe(IEnteredItem item)
        {
            var lines = new[] { $"{item.DisplayDirection} {item.DisplayName}".Trim(), formatter.GetDetail(item) }
                .Concat(formatter.AdditionalDataFuncs?.Select(f => f(item)) ?? Enumerable.Empty<string>());
            return string.Join("\n", lines.Where(l => l.HasValue()));
        }
    }
}
