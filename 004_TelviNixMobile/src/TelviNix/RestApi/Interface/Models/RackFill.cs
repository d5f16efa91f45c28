using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Reply of a rack or lot command: valid, or an error message.
    /// </summary>
    public class SuccessFailureResult
    {
        public bool IsValid { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class CloseFillRampLotResult : SuccessFailureResult
    {
    }

    public class GenerateLotNumbersResult : SuccessFailureResult
    {
        public string RampLot { get; set; }
        public string ProductLot { get; set; }
    }

    /// <summary>
    /// A refused reservation of a paused rack says who paused it, when, and for which family.
    /// </summary>
    public class ReserveRackResult : SuccessFailureResult
    {
        public bool IsPaused { get; set; }
        public string RackName { get; set; }
        public string AssetFamilyName { get; set; }
        public DateTime PauseTime { get; set; }
        public string PauseUser { get; set; }
    }

    /// <summary>
    /// The fill data saved when the rack was paused.
    /// </summary>
    public class ResumeRackResult : SuccessFailureResult
    {
        public string SerializedFillData { get; set; }
    }

    public class RampLotReuseResult : SuccessFailureResult
    {
        public bool LotReusable { get; set; }
    }

    [Route("/racks/{racktid}/ramplot/validate", "POST")]
    public class ValidateFillRampLot : IReturn<SuccessFailureResult>
    {
        public int RackTId { get; set; }
        public AssetFamilyReference AssetFamily { get; set; }
    }

    [Route("/racks/{racktid}/ramplot/open", "POST")]
    public class OpenFillRampLot : IReturn<SuccessFailureResult>
    {
        public int RackTId { get; set; }
        public AssetFamilyReference AssetFamily { get; set; }
        public string LotNumber { get; set; }
    }

    [Route("/ramplots/{lotnumber}/close/validate", "POST")]
    public class ValidateCloseFillRampLot : IReturn<CloseFillRampLotResult>
    {
        public string LotNumber { get; set; }
        public AssetFamilyReference AssetFamily { get; set; }
    }

    [Route("/ramplots/{lotnumber}/close", "POST")]
    public class CloseFillRampLot : IReturn<SuccessFailureResult>
    {
        public string LotNumber { get; set; }
    }

    [Route("/racks/{racktid}/lotnumbers", "POST")]
    public class GenerateLotNumbers : IReturn<GenerateLotNumbersResult>
    {
        public int RackTId { get; set; }
        public AssetFamilyReference AssetFamily { get; set; }
    }

    [Route("/racks/{racktid}/reserve", "POST")]
    public class ReserveRack : IReturn<ReserveRackResult>
    {
        public int RackTId { get; set; }
        public AssetFamilyReference AssetFamily { get; set; }
    }

    /// <summary>
    /// Pauses the fill on a rack, keeping its data on the server.
    /// </summary>
    [Route("/racks/{racktid}/pause", "POST")]
    public class PauseRack : IReturn<SuccessFailureResult>
    {
        public int RackTId { get; set; }
        public int NumberOfAssets { get; set; }
        public string SerializedFillData { get; set; }
    }

    [Route("/racks/{racktid}/resume", "POST")]
    public class ResumeRack : IReturn<ResumeRackResult>
    {
        public int RackTId { get; set; }
    }

    [Route("/racks/{racktid}/release", "POST")]
    public class ReleaseRack : IReturn<SuccessFailureResult>
    {
        public int RackTId { get; set; }
    }

    /// <summary>
    /// Checks whether the lot of one rack may go on to another.
    /// </summary>
    [Route("/ramplots/reuse/validate", "POST")]
    public class ValidateRampLotReuse : IReturn<RampLotReuseResult>
    {
        public AssetFamilyReference AssetFamily { get; set; }
        public int PreviousRackId { get; set; }
        public int NewRackId { get; set; }
    }

    /// <summary>
    /// Product lots open at a location.
    /// </summary>
    [Route("/locations/{locationtid}/productlots/open", "GET")]
    public class OpenProductLots : IReturn<QueryResult<ProductLotResult>>
    {
        public int LocationTId { get; set; }
    }

    public class ProductLotResult
    {
        public int Id { get; set; }
        public string LotNumber { get; set; }
        public string AssetFamilyName { get; set; }
        public bool CanBeClosed { get; set; }
        public string CreatedByUser { get; set; }
        public DateTime CreateDate { get; set; }
        public List<RampLotResult> RampLots { get; set; } = new List<RampLotResult>();
    }

    public class RampLotResult
    {
        public string LotNumber { get; set; }
        public bool IsClosed { get; set; }
        public string CreatedByUser { get; set; }
    }

    [Route("/productlots/{lotnumber}/close", "POST")]
    public class CloseProductLot : IReturn<SuccessFailureResult>
    {
        public string LotNumber { get; set; }
    }
}
