/*
 * Holds the order data that order types share: id and status, four addresses, contact and comment
 * strings, document numbers, flags and dates, serialized with Newtonsoft.Json. Members marked
 * JsonIgnore stay out of the JSON and exist only on the in-memory object. The virtual delivery
 * members let a derived type supply its own getter or setter in place of the stored value.
 */
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    public class BaseOrder
    {
        /// <summary>
        /// An order counts as manually entered when its id is not positive, so a new order with the
        /// default Id of 0 is manual, and so is any negative id.
        /// </summary>
        [JsonIgnore] public virtual bool IsManuallyEntered => Id <= 0;
        public int Id { get; set; }
        public short Status { get; set; }

        public Address BillFromAddress { get; set; }
        public Address BillToAddress { get; set; }
        public Address ShipFromAddress { get; set; }
        public Address ShipToAddress { get; set; }
        public string BillFromFax { get; set; }
        public string BillFromPhone { get; set; }
        public string BillToPhone { get; set; }
        public string CustomerComments { get; set; }
        public string EnteredBy { get; set; }
        public string HolderName { get; set; }
        public string HolderStr { get; set; }
        public string OrderCommentsToDisplay { get; set; }
        public string OrderCommentsToPrint { get; set; }
        public string OrderNumber { get; set; }
        public string OrderedBy { get; set; }
        public string PaymentCollectionComments { get; set; }
        public string SalesInvoiceNumber { get; set; }
        public string SalesLocationCommentsToPrint { get; set; }
        public string SalesOrderNumber { get; set; }
        public string ShipToPhone { get; set; }
        public string TripNumber { get; set; }
        public string LocationName { get; set; }

        /// <summary>
        /// Virtual so a derived order type can replace the stored value with its own logic.
        /// </summary>
        public virtual bool IsOrderDelivered { get; set; }
        public virtual decimal ShipQuantity { get; set; }
        public virtual int ReturnQuantity { get; set; }
        public virtual string DeliveryNotes { get; set; }
        public virtual string DeliveryTimeWindow { get; set; }
        public virtual string InvoiceNotes { get; set; }
        public virtual string PurchaseOrderNumber { get; set; }
        /// <summary>
        /// These three are excluded from serialization, so after a JSON round trip they read null
        /// or false.
        /// </summary>
        [JsonIgnore] public virtual string DistanceAndDirection { get; set; }
        [JsonIgnore] public virtual bool IsBranchTransfer { get; set; }
        [JsonIgnore] public virtual bool IsBranchTransferReceive { get; set; }

        public DocumentTypes DocumentType { get; set; }
        public OrderPriority Priority { get; set; }
        public bool IsCashOrder { get; set; }
        public bool IsOrderCompleted { get; set; }
        public bool IsPricingRequired { get; set; }
        public bool ShowOrderDetails { get; set; }
        /// <summary>
        /// Kept out of JSON like the members above, so it reads false after deserializing.
        /// </summary>
        [JsonIgnore] public bool ShowChildren { get; set; }
        public int? BranchLocationId { get; set; }
        public int? HolderId { get; set; }
        public DateTime? OrderedDate { get; set; }
        public DateTime? PlannedMaintenanceDate { get; set; }
    }
}
