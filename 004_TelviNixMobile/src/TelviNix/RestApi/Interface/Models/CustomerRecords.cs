using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Posts a customer audit: what was found at the audited holders, signed by the customer.
    /// </summary>
    [Route("/records/customeraudit", "POST")]
    public class CreateCustomerAuditRecord : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public string AuditName { get; set; }
        public int? ParentHolderId { get; set; }
        public List<int> AuditHolderIds { get; set; }
        public bool AuditAllDepartments { get; set; }
        public CustomerAuditEnteredAssetCollection Assets { get; set; }
        public SignatureInformation Signature { get; set; }
        public string FormattedPrintContent { get; set; }
        public string ReceiptEmailAddress { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    /// <summary>
    /// Posts the assets that a field operator moved to a customer.
    /// </summary>
    [Route("/records/movebyfot", "POST")]
    public class MoveAssetsByFOTRequest : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public int CustomerTId { get; set; }
        public MoveAssetsByFOTAssetCollection Assets { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    public class MoveAssetsByFOTAssetCollection
    {
        public List<MoveAssetsByFOTAsset> Tagged { get; set; }
    }

    public class MoveAssetsByFOTAsset
    {
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// Asks how many assets of each product code a customer holds.
    /// </summary>
    [Route("/customers/{customermid}/productbalances", "GET")]
    public class ProductBalancesByCustomer : IReturn<ProductBalances>
    {
        public string CustomerMId { get; set; }
        public bool IncludeChildAssets { get; set; }
    }

    public class ProductBalances : QueryResult<ProductBalance>
    {
    }

    public class ProductBalance
    {
        public ProductCodeReference ProductCode { get; set; }
        public int Quantity { get; set; }
    }
}
