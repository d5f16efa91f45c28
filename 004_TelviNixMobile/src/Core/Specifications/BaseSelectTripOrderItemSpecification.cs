/*
 * Classifies a scan as an order number, a trip or an unknown item, and records the choice as a
 * single entry in the item's CompoundResult. The order-number prefix is tried before the trip
 * prefix. Subclasses supply the trip specification and the item type used for trips.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public abstract class BaseSelectTripOrderItemSpecification : BaseValidScanSpecification
    {
        protected abstract ValidTripSpecification TripSpecification { get; }
        protected abstract ScanItemType TripScanItemType { get; }

        private readonly BaseOrderNumberSpecification numSpec;

        public BaseSelectTripOrderItemSpecification(BaseOrderNumberSpecification numSpec)
        {
            this.numSpec = numSpec;
        }

        public override bool IsSatisfiedBy(ScannedItem scanned)
        {
            // A prefix match commits to its branch: if the full check fails, the trip branch is
            // not tried. The check runs first and may rewrite the tag value, so the value recorded
            // is the value left after validation.
            if (numSpec.MatchesPrefix(scanned)) return numSpec.IsSatisfiedBy(scanned) && ToResult(scanned, ScanItemType.OrderNumber);
            if (TripSpecification.MatchesPrefix(scanned)) return TripSpecification.IsSatisfiedBy(scanned) && ToResult(scanned, TripScanItemType);

            // Order/Trip prefixes not used
            return ToResult(scanned, ScanItemType.UnknownItem);
        }

        private bool ToResult(ScannedItem scanned, ScanItemType scanType)
        {
            // Returns true in every case, so each branch's result rests only on the check before
            // &&.
            scanned.CompoundResult = new[] { new CompoundPatternResult { Value = scanned.TagValueOrDefault(), Type = scanType } };
            return true;
        }

        public override string LocalizedErrorMessageFor(ScannedItem scanned) => Localization.LocalizableStrings.UnknownTagTitle;
    }
}
