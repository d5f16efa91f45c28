/*
 * Sorts a scanned tag as a delivery number, an order trip or an unknown item. It records that type
 * on the scan as a single compound result. A matching prefix whose further validation fails
 * rejects the scan. A tag matching neither prefix is still accepted, typed as unknown.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class SelectOrderItemSpecification : BaseValidScanSpecification
    {
        private readonly ValidOrderTripSpecification tripSpec;
        private readonly ValidDeliveryNumberSpecification deliveryNumSpec;

        public SelectOrderItemSpecification(ValidOrderTripSpecification tripSpec, 
            ValidDeliveryNumberSpecification deliveryNumSpec)
        {
            this.tripSpec = tripSpec;
            this.deliveryNumSpec = deliveryNumSpec;
        }

        public override bool IsSatisfiedBy(Models.ScannedItem scanned)
        {
            // The delivery-number prefix is tested first, so a tag matching both prefixes is never
            // treated as a trip.
            if (deliveryNumSpec.MatchesPrefix(scanned))
            {
                // ToResult always returns true, so short-circuiting means CompoundResult is
                // written only when validation passes; a failed scan keeps its previous result.
                return deliveryNumSpec.IsSatisfiedBy(scanned) && ToResult(scanned, ScanItemType.DeliveryNumber);
            }
            else if (tripSpec.MatchesPrefix(scanned))
            {
                return tripSpec.IsSatisfiedBy(scanned) && ToResult(scanned, ScanItemType.OrderTrip);
            }

            // Unrecognised tags return true rather than false, so callers must inspect the result
            // type to reject them.
            return ToResult(scanned, ScanItemType.UnknownItem);
        }

        private bool ToResult(Models.ScannedItem scanned, ScanItemType scanType)
        {
 
            scanned.CompoundResult = new[] { new CompoundPatternResult { Value = scanned.TagValueOrDefault(), Type = scanType } };
            return true;
        }

        public override string LocalizedErrorMessageFor(Models.ScannedItem scanned)
        {
            return LocalizableStrings.UnknownTagTitle;
        }
    }
}
