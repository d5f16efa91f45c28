/*
 * Describes one customer in a batch: its MId and name, an optional parent given by MId, rental
 * billing settings and recipients, tax and sales codes, phone and fax numbers, billing and
 * shipping addresses, servicing and sales locations, and custom properties.
 */
using System.Collections.Generic;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    public class CustomerBatchItem : IResourceIdentity, ICustomPropertyRequest
    {
        /// <summary>
        /// Starts both recipient lists and the custom property list empty, so a new item never has
        /// a null collection to add to.
        /// </summary>
        public CustomerBatchItem()
        {
            RentalBillEmailRecipients = new List<string>();
            RentalBillFaxRecipients = new List<string>();
            CustomProperties = new List<CustomProperty>();
        }

        public string MId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Names the parent by MId, the same kind of key this item carries.
        /// </summary>
        public string ParentMId { get; set; }
        public List<string> RentalBillEmailRecipients { get; set; }
        public List<string> RentalBillFaxRecipients { get; set; }
        public string RentalBillTerritory { get; set; }
        /// <summary>
        /// Nullable, so an item can leave the delivery method unset.
        /// </summary>
        public RentalBillDeliveryMethod? BillDeliveryMethod { get; set; }
        public string RentalPaymentTermsCode { get; set; }
        public string RentalPurchaseOrder { get; set; }
        public string RentalRateCode { get; set; }
        public string SalesRepCode { get; set; }
        public string TaxRegionCode { get; set; }
        public string TaxStatusCode { get; set; }
        public string FaxNumber { get; set; }
        public string PhoneNumber { get; set; }
        public AddressWithGeolocation BillingAddress { get; set; }
        public AddressWithGeolocation ShippingAddress { get; set; }
        public string Organization { get; set; }
        public ExistingLocationIdentity PrimaryServicingLocation { get; set; }
        public ExistingLocationIdentity SalesLocation { get; set; }
        public List<CustomProperty> CustomProperties { get; set; }
    }
}
