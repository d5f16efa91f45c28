/*
 * Holds the filter choices for a lot list and tests lots against them; the default date filter is
 * fixed at construction.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class LotFilters
    {
        public LotFilters(DateFilter defaultDateFilter)
        {
            DefaultDateFilter = defaultDateFilter;
        }

        public DateFilter DefaultDateFilter { get; }
        public AssetFamily AssetFamily { get; set; }
        public Rack Rack { get; set; }
        public bool ShowFullyPrintedLots { get; set; }
        public DateFilter DateFilter { get; set; }
        /// <summary>
        /// Only the very instance passed as default counts as unselected; an equal but separate
        /// date filter counts as a selection.
        /// </summary>
        public bool NoFilterSelected => AssetFamily == null && Rack == null && (DateFilter == null || ReferenceEquals(DateFilter, DefaultDateFilter));

        public bool Match(PrintableLot lot)
        {
            var date = DateFilter?.FilterDate ?? DefaultDateFilter.FilterDate;
            // Lots whose printed label count has reached the asset quantity pass only when
            // ShowFullyPrintedLots is set.
            return lot.CreatedDate >= date
                   && (Rack == null || lot.Rack?.Id == Rack.Id)
                   && (AssetFamily == null || lot.AssetFamily?.Id == AssetFamily.Id)
                   && (ShowFullyPrintedLots || lot.AssetQuantity > lot.PrintedLabelQuantity);
        }
    }
}
