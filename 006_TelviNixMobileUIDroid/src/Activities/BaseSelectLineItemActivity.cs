using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A secondary workflow screen that picks one order line item from a list, with instructions
    /// above and an action button below.
    /// </summary>
    public abstract class BaseSelectLineItemActivity : BaseSecondaryWorkflowActivity
    {
        private List<OrderLineItem> lineItems = new List<OrderLineItem>();
        private bool showComments;
        private bool showPrices;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_line_item);

            LineItemList.ChoiceMode = ChoiceMode.Single;
            LineItemList.ItemClick += (_, args) =>
            {
                LineItemList.SetItemChecked(args.Position, true);
                OnSelectionChanged?.Invoke();
            };
        }

        private ListView LineItemList => FindViewById<ListView>(Resource.Id.line_item_list);

        public IEnumerable<OrderLineItem> LineItems
        {
            set
            {
                lineItems = value?.ToList() ?? new List<OrderLineItem>();
                ShowLineItems();
            }
        }

        public bool ShowComments
        {
            set
            {
                showComments = value;
                ShowLineItems();
            }
        }

        public bool ShowPrices
        {
            set
            {
                showPrices = value;
                ShowLineItems();
            }
        }

        public Action OnSelectionChanged { protected get; set; }

        /// <summary>
        /// The checked line item, or null while none is checked.
        /// </summary>
        public OrderLineItem SelectedLineItem
        {
            get
            {
                var position = LineItemList.CheckedItemPosition;
                return position >= 0 && position < lineItems.Count ? lineItems[position] : null;
            }
        }

        public Func<Task> ButtonClicked
        {
            set => FindViewById<Button>(Resource.Id.line_item_button).Click += async (_, _) => await value();
        }

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.line_item_instructions).SetTextAndVisibility(value);
        }

        public string ButtonText
        {
            set => FindViewById<Button>(Resource.Id.line_item_button).Text = value;
        }

        private void ShowLineItems()
        {
            var rows = lineItems.Select(l => (showComments && l.Description.HasValue() ? $"{l.DisplayName}\n{l.Description}" : l.DisplayName)
                + (showPrices && l.EffectiveUnitPrice.HasValue ? $" ({l.EffectiveUnitPrice:N2})" : string.Empty)).ToList();
            LineItemList.Adapter = new StringAdapter(this, rows);
        }
    }
}
