using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// A hard good delivered on a record, with its order line and lot.
    /// </summary>
    public class HardGood
    {
        public HardGoodProductCodeReference ProductCode { get; set; }
        public decimal Quantity { get; set; }
        public int? OrderItemOwnerFlagId { get; set; }
        public string LotNumber { get; set; }
        public decimal? LineNumber { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// The common carrier that took the delivery. A name not held in the system is sent with id 0.
    /// </summary>
    public class CarrierInfo
    {
        public int CarrierId { get; set; }
        public string CarrierName { get; set; }
        public bool AllowCarrierNameNotInSystem { get; set; }
        public string CarrierTrackingNumber { get; set; }
        public string CarrierInvoiceNumber { get; set; }
        public decimal? CarrierFreightCharge { get; set; }
    }

    /// <summary>
    /// A payment collected with a record.
    /// </summary>
    public class RecordPayment
    {
        public PaymentTypes PaymentType { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public string CheckNumber { get; set; }
        public string PaymentNotes { get; set; }
    }

    /// <summary>
    /// A service carried out on a record, with how it was resolved.
    /// </summary>
    public class RecordServiceItem
    {
        public int ServiceProductCodeId { get; set; }
        public int Quantity { get; set; }
        public string SerialNumber { get; set; }
        public int ResolutionCodeId { get; set; }
        public string ServiceNotes { get; set; }
        public decimal? LineNumber { get; set; }
        public Geolocation Geolocation { get; set; }
    }
}
