/*
 * Row mapping for Orders, holding one order's document type, numbers, holder, delivery, contact,
 * comment, address id, status and payment fields. Dates are stored as strings. Two read-only
 * properties parse them into DateTime values on every access, so a bad string fails at read time
 * rather than at load.
 */
using System;
using SQLite;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("Orders")]
    public class OrderTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int DocumentType { get; set; }
        public string DocumentTypeDescription { get; set; }
        public string OrderNumber { get; set; }
        public string TripNumber { get; set; }
        public string HolderStr { get; set; }
        public string HolderName { get; set; }
        public int DeliverFromLocationId { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string OrderCommentsToDisplay { get; set; }
        /// <summary>
        /// Nullable byte, so a delivery sequence is either absent or between 0 and 255.
        /// </summary>
        public byte? DeliverySequence { get; set; }
        public bool IsOrderDelivered { get; set; }
        public string ReleaseNumber { get; set; }
        public string OrderedBy { get; set; }
        public string OrderedDate { get; set; }
        /// <summary>
        /// Returns null when OrderedDate.HasValue() is false. Otherwise DateTime.Parse reads the
        /// string using the current culture and throws FormatException if it is not a date.
        /// </summary>
        public DateTime? OrderedDateTime => OrderedDate.HasValue()
            ? DateTime.Parse(OrderedDate)
            : (DateTime?)null;
        public string EnteredBy { get; set; }
        public string PaymentTerms { get; set; }
        public string SalesOrderNumber { get; set; }
        public string PlannedDeliveryDate { get; set; }

        /// <summary>
        /// There is no guard here: a null PlannedDeliveryDate throws ArgumentNullException and an
        /// unreadable one throws FormatException, so the string must hold a date before this is
        /// read.
        /// </summary>
        public DateTime PlannedDeliveryDateTime => DateTime.Parse(PlannedDeliveryDate);
        public string DeliveryTimeWindow { get; set; }
        public string DeliveryMethod { get; set; }
        public string BillFromPhone { get; set; }
        public string BillFromFax { get; set; }
        public string BillToPhone { get; set; }
        public string ShipToPhone { get; set; }
        public string PrintComments { get; set; }
        public string CustomerComments { get; set; }
        public string LocationComments { get; set; }
        /// <summary>
        /// The four address ids are nullable. A non-null one can be passed to
        /// AddressRepository.Get, which returns null when no Addresses row has that id.
        /// </summary>
        public int? BillToAddressId { get; set; }
        public int? BillFromAddressId { get; set; }
        public int? ShipToAddressId { get; set; }
        public int? ShipFromAddressId { get; set; }
        public int? HolderId { get; set; }
        public short Status { get; set; }
        public int Priority { get; set; }
        public string SalesInvoiceNumber { get; set; }
        public bool IsPricingRequired { get; set; }
        public bool IsPriceAdjustmentAllowed { get; set; }
        public bool IsCashOrder { get; set; }
        public bool IsOrderForAssetsNotReadyForSale { get; set; }
        public string PaymentCollectionComments { get; set; }
        public string CarrierName { get; set; }
        public string CarrierTaxId { get; set; }
        public string CompanyTaxId { get; set; }
    }
}
