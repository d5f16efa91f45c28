/*
 * Delivery form of the trip-or-order scan check: the base gets the delivery order number check,
 * and this class supplies an order-trip check whose matches are typed OrderTrip.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

public class DeliverySelectTripOrderItemSpecification : BaseSelectTripOrderItemSpecification
{
    public DeliverySelectTripOrderItemSpecification(ValidDeliveryOrderNumberSpecification numSpec) : base(numSpec)
    {
        TripSpecification = IoC.Resolve<ValidOrderTripSpecification>();
    }

    protected override ValidTripSpecification TripSpecification { get; }
    
    protected override ScanItemType TripScanItemType => ScanItemType.OrderTrip;
}
