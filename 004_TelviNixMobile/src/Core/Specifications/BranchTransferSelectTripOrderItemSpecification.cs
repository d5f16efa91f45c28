/*
 * Trip-or-order selector for branch transfers: orders use the delivery order-number check, and
 * trip scans are tagged as Trip.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class BranchTransferSelectTripOrderItemSpecification : BaseSelectTripOrderItemSpecification
    {
        public BranchTransferSelectTripOrderItemSpecification(ValidDeliveryOrderNumberSpecification numSpec) : base(numSpec)
        {
            // The trip check is resolved from the container once, here.
            TripSpecification = IoC.Resolve<ValidTripSpecification>();
        }

        protected override ValidTripSpecification TripSpecification { get; }
        protected override ScanItemType TripScanItemType => ScanItemType.Trip;
    }
}
