using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Creates a pending order entered on the device. Dates are sent as yyyy-MM-dd text.
    /// </summary>
    [Route("/orders/pending", "POST")]
    public class NewPendingOrder : IReturnVoid
    {
        public PendingOrderType OrderType { get; set; }
        public OrderPriority OrderPriority { get; set; }
        public CustomerRequest Customer { get; set; }
        public OrderLocation Truck { get; set; }
        public OrderLocation OriginLocation { get; set; }
        public OrderLocation DestinationLocation { get; set; }
        public AddressWithGeolocation ShipToAddress { get; set; }
        public List<PendingOrderLineItem> LineItems { get; set; }
        public List<OrderHardGoodItem> HardGoods { get; set; }
        public List<OrderServiceItem> ServiceItems { get; set; }
        public string OrderedDate { get; set; }
        public string PlannedDeliveryDate { get; set; }
        public string RequestedDeliverByDate { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string OrderedBy { get; set; }
        public string OrderCommentsForDriver { get; set; }
        public string CustomerCommentsToPrint { get; set; }
        public string CustomerPortalNotificationEmailTo { get; set; }
    }

    public class OrderLocation
    {
        public int TId { get; set; }
    }

    /// <summary>
    /// Whether a new order brings products to the customer or picks them up.
    /// </summary>
    public enum PendingOrderType
    {
        Delivery = 0,
        Pickup = 1
    }

    /// <summary>
    /// An asset line of a new order.
    /// </summary>
    public class PendingOrderLineItem
    {
        public decimal AccountingLineNumber { get; set; }
        public PendingOrderProductCodeCreateRequest ProductCode { get; set; }
        public int QuantityToDeliver { get; set; }
        public int QuantityToReturn { get; set; }
        public string BillingCode { get; set; }
    }

    public class PendingOrderProductCodeCreateRequest
    {
        public int TId { get; set; }
    }

    public class OrderHardGoodItem
    {
        public decimal AccountingLineNumber { get; set; }
        public HardGoodProductCodeCreateRequest ProductCode { get; set; }
        public decimal QuantityToDeliver { get; set; }
        public string BillingCode { get; set; }
    }

    public class OrderServiceItem
    {
        public decimal AccountingLineNumber { get; set; }
        public ServiceProductCodeCreateRequest ProductCode { get; set; }
        public int OrderQuantity { get; set; }
    }

    /// <summary>
    /// Cancels (or deletes) a pending order.
    /// </summary>
    [Route("/orders/pending/{ordernumber}", "DELETE")]
    public class PendingOrderCancelOrDeleteRequest : IReturnVoid
    {
        public string OrderNumber { get; set; }
        public bool CancelOrder { get; set; }
        public int OrderCancellationReasonCodeId { get; set; }
        public DateTime CancelledDate { get; set; }
        public Guid? MediaAssociationId { get; set; }
    }

    /// <summary>
    /// Orders of a trip, optionally with their lines and reservations.
    /// </summary>
    [Route("/trips/{tripnumber}/orders", "GET")]
    public class OrdersForTrip : IReturn<QueryResult<OrderBasicResult>>
    {
        public string TripNumber { get; set; }
        public bool IncludeAssetLineItems { get; set; }
        public bool IncludeHardGoods { get; set; }
        public bool IncludeReservations { get; set; }
    }

    /// <summary>
    /// Orders of a location planned for delivery between two dates.
    /// </summary>
    [Route("/locations/{locationtid}/orders", "GET")]
    public class OrdersForLocation : IReturn<QueryResult<OrderBasicResult>>
    {
        public int LocationTId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public bool IncludeAssetLineItems { get; set; }
        public bool IncludeHardGoods { get; set; }
    }

    /// <summary>
    /// An order going to a customer or, for a transfer, to a location.
    /// </summary>
    public class OrderBasicResult
    {
        public int TId { get; set; }
        public string OrderNumber { get; set; }
        public int OrderAssetQuantity { get; set; }
        public int ReturnQuantity { get; set; }
        public CustomerReference Customer { get; set; }
        public LocationReference DestinationLocation { get; set; }
        public List<OrderResultLineItem> LineItems { get; set; } = new List<OrderResultLineItem>();
        public List<OrderResultHardGoodItem> HardGoods { get; set; } = new List<OrderResultHardGoodItem>();
    }

    public class OrderResultLineItem
    {
        public decimal AccountingLineNumber { get; set; }
        public string Comments { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public OrderResultOwnerFlag OrderItemOwnerFlag { get; set; }
        public int OrderQuantity { get; set; }
        public int ReturnQuantity { get; set; }
        public int ReservedQuantity { get; set; }
        public bool IsFromReserveFromOrder { get; set; }
    }

    public class OrderResultHardGoodItem
    {
        public decimal AccountingLineNumber { get; set; }
        public string Comments { get; set; }
        public HardGoodProductCodeReference ProductCode { get; set; }
        public OrderResultOwnerFlag OrderItemOwnerFlag { get; set; }
        public decimal OrderQuantity { get; set; }
    }

    public class OrderResultOwnerFlag
    {
        public int TId { get; set; }
        public string MId { get; set; }
        public string DisplayCode { get; set; }
    }
}
