using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/lots/labels/assets/{assettag}", "GET")]
    public class LotLabelsForAssetRequest : IReturn<LotLabelsResult>
    {
        public string AssetTag { get; set; }
    }

    [Route("/lots/labels/ramplots/{lotnumber}", "GET")]
    public class LotLabelsForRampLotRequest : IReturn<LotLabelsResult>
    {
        public string LotNumber { get; set; }
    }

    /// <summary>
    /// A lot with one printable label per product code, asset family or rack.
    /// </summary>
    public class LotLabelsResult
    {
        public string LotNumber { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool IsRampLot { get; set; }
        public string AssetFamilyDescription { get; set; }
        public string RackName { get; set; }
        public List<PrintableLabel> PrintableLabels { get; set; } = new List<PrintableLabel>();
    }

    /// <summary>
    /// One label of a lot: how many assets it covers and how many were already printed.
    /// </summary>
    public class PrintableLabel
    {
        public LabelType LabelType { get; set; }
        public string Description { get; set; }
        public int AssetQuantity { get; set; }
        public int PrintedQuantity { get; set; }
        public LotLabelData LabelData { get; set; }
    }

    /// <summary>
    /// The values printed on a lot label.
    /// </summary>
    public class LotLabelData
    {
        public int ProductCodeId { get; set; }
        public string ProductCodeName { get; set; }
        public string ProductDescription { get; set; }
        public string LotNumber { get; set; }
        public string LocationStr { get; set; }
        public DateTime ProductionDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public decimal Volume { get; set; }
        public string VolumeUnitOfMeasure { get; set; }
    }

    [Route("/lots/labels", "GET")]
    public class LotsForLabelPrintingRequest : IReturn<LotsForLabelPrintingResult>
    {
    }

    public class LotsForLabelPrintingResult
    {
        public List<PrintableLotResult> Rows { get; set; } = new List<PrintableLotResult>();
    }

    public class PrintableLotResult
    {
        public string LotNumber { get; set; }
        public DateTime CreatedDate { get; set; }
        public int? AssetFamilyTId { get; set; }
        public int? RackTId { get; set; }
        public int AssetQuantity { get; set; }
        public int PrintedLabelQuantity { get; set; }
    }

    /// <summary>
    /// How many labels were printed for one product code of a lot, with the reason of a reprint.
    /// </summary>
    public class PrintedLotProduct
    {
        public ProductCodeExistsRequest ProductCode { get; set; }
        public int PrintQuantity { get; set; }
        public string Reason { get; set; }
        public string OtherReason { get; set; }
    }

    [Route("/records/lotprinted", "POST")]
    public class LotPrintedRequest : IReturnVoid
    {
        public string RampLot { get; set; }
        public ExistingLocationIdentity PrintLocation { get; set; }
        public List<PrintedLotProduct> PrintedProducts { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    [Route("/records/lotreprinted", "POST")]
    public class LotReprintedRequest : IReturnVoid
    {
        public string RampLot { get; set; }
        public ExistingLocationIdentity PrintLocation { get; set; }
        public List<PrintedLotProduct> PrintedProducts { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    [Route("/lots/{lotnumber}/inuse", "GET")]
    public class LotInUseRequest : IReturn<bool>
    {
        public string LotNumber { get; set; }
    }

    [Route("/lots/labels/fills/assets/{assettag}", "GET")]
    public class AllLotLabelsForFillRequest : IReturn<AllLotLabelsForFillResponse>
    {
        public string AssetTag { get; set; }
    }

    /// <summary>
    /// The fill record of an asset with every product and asset filled in it.
    /// </summary>
    public class AllLotLabelsForFillResponse
    {
        public string LotNumber { get; set; }
        public DateTime? LotCreationDate { get; set; }
        public DateTime ProductionDate { get; set; }
        public int? AssetFamilyTId { get; set; }
        public string FilledByUserName { get; set; }
        public string LocationStr { get; set; }
        public List<LotLabelProductCodeDetails> ProductCodeDetails { get; set; } = new List<LotLabelProductCodeDetails>();
        public List<CustomRecordData> CustomRecordData { get; set; } = new List<CustomRecordData>();
    }

    public class LotLabelProductCodeDetails
    {
        public int ProductCodeId { get; set; }
        public string ProductCodeName { get; set; }
        public string ProductDescription { get; set; }
        public DateTime ExpirationDate { get; set; }
        public decimal Volume { get; set; }
        public string VolumeUnitOfMeasure { get; set; }
        public List<AssetReference> Assets { get; set; } = new List<AssetReference>();
    }
}
