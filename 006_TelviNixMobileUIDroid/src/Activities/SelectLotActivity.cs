using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The lot label printing's list of printable lots, newest first: filtered by rack and asset family (rack
    /// fill devices), by one of three date filters and by whether fully printed lots show; tapping a lot
    /// chooses it. Reload fetches the lots again, Reset clears the filters and the choice.
    /// </summary>
    [Activity]
    public class SelectLotActivity : BaseActionActivity, ISelectLotAdapter, IEnterRackInfoComponentAdapter
    {
        private readonly DateFilterView[] dateFilterViews = new DateFilterView[3];
        private List<PrintableLot> lots = new List<PrintableLot>();
        private Func<Task> scan;
        private Func<Task> reloadLots;
        private Func<Task> resetSelections;
        private Action onSelectionChanged;
        private Func<bool, Task> onShowFullyPrintedLotsClicked;
        private Func<DateFilter, Task<bool>> onValidDateFilterSelected;
        private string warningMessage;

        private ListView List => FindViewById<ListView>(Resource.Id.select_lot_list);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_lot);

            var scanButton = FindViewById<Button>(Resource.Id.rack_info_scan);
            scanButton.Text = LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await scan.SafeInvokeAsync();
            var fullyPrinted = FindViewById<CheckBox>(Resource.Id.select_lot_fully_printed);
            fullyPrinted.Click += async (_, _) => await (onShowFullyPrintedLotsClicked?.Invoke(fullyPrinted.Checked) ?? Task.CompletedTask);
            FindViewById<Button>(Resource.Id.select_lot_reload).Click += async (_, _) => await reloadLots.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.select_lot_reset).Click += async (_, _) => await resetSelections.SafeInvokeAsync();
            List.ItemClick += (_, _) => onSelectionChanged?.Invoke();

            SelectLotController.Create(this);
        }

        public IEnterRackInfoComponentAdapter EnterRackInfoComponent => this;

        public ISearchableRowComponentAdapter RackSearch => FindViewById<SearchableRowComponent>(Resource.Id.rack_info_rack);

        public ISearchableRowComponentAdapter AssetFamilySearch => FindViewById<SearchableRowComponent>(Resource.Id.rack_info_asset_family);

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public bool ShowRackFilters
        {
            set => FindViewById(Resource.Id.select_lot_rack_filters).SetVisibility(value);
        }

        public DateFilter FirstDateFilter
        {
            set => SetDateFilter(0, Resource.Id.select_lot_date_filter_1, value);
        }

        public DateFilter SecondDateFilter
        {
            set => SetDateFilter(1, Resource.Id.select_lot_date_filter_2, value);
        }

        public DateFilter ThirdDateFilter
        {
            set => SetDateFilter(2, Resource.Id.select_lot_date_filter_3, value);
        }

        private void SetDateFilter(int index, int id, DateFilter filter)
        {
            dateFilterViews[index] = new DateFilterView(filter, FindViewById<TextView>(id), async tapped =>
            {
                if (onValidDateFilterSelected != null && await onValidDateFilterSelected(tapped))
                {
                    SelectDateFilter(tapped);
                }
            });
        }

        public Func<DateFilter, Task<bool>> OnValidDateFilterSelected
        {
            set => onValidDateFilterSelected = value;
        }

        /// <summary>
        /// Marks the filter's view as selected; the filters are made anew on each visit, so they match by label.
        /// </summary>
        public void SelectDateFilter(DateFilter dateFilter)
        {
            foreach (var view in dateFilterViews.Where(v => v != null))
            {
                view.TextView.Selected = view.Filter.Label == dateFilter?.Label;
            }
        }

        public bool ShowFullyPrintedLots
        {
            set => FindViewById<CheckBox>(Resource.Id.select_lot_fully_printed).Checked = value;
        }

        public Func<bool, Task> OnShowFullyPrintedLotsClicked
        {
            set => onShowFullyPrintedLotsClicked = value;
        }

        public List<PrintableLot> Lots
        {
            set
            {
                lots = value ?? new List<PrintableLot>();
                List.Adapter = new StringAdapter(this, lots.Select(lot => string.Join(" | ", new[]
                {
                    lot.LotNumber, lot.AssetFamily?.Name, lot.Rack?.Name, lot.CreatedDate.ToShortDateString(), $"{lot.PrintedLabelQuantity} / {lot.AssetQuantity}"
                }.Where(t => t.HasValue()))).ToList());
            }
        }

        public PrintableLot? SelectedLot => List.CheckedItemPosition >= 0 && List.CheckedItemPosition < lots.Count ? lots[List.CheckedItemPosition] : null;

        public Action OnSelectionChanged
        {
            set => onSelectionChanged = value;
        }

        public Func<Task> ReloadLots
        {
            set => reloadLots = value;
        }

        public Func<Task> ResetSelections
        {
            set => resetSelections = value;
        }

        public void DeselectAll() => List.ClearChoices();

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.select_lot_warning).SetTextAndVisibility(value);
            }
        }
    }
}
