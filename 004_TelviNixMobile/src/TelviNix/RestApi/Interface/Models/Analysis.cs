using System;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Posts the analysis of one filled asset: the analytes tested, how and when, and who signed.
    /// </summary>
    [Route("/records/analysis", "POST")]
    public class CreateAnalysisRecord : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public int UserId { get; set; }
        public int LocationId { get; set; }
        public int AssetId { get; set; }
        public string AssetTrackNum { get; set; }
        public int AssetProductCodeId { get; set; }
        public int AssetTypeId { get; set; }
        public int AssetHolderId { get; set; }
        public string LotNumber { get; set; }
        public TestMethods TestMethod { get; set; }
        public TestTimings TestTiming { get; set; }
        public AnalyteEditModel[] RecordAnalytes { get; set; }
        public byte[] SignatureData { get; set; }
        public string SignersName { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    /// <summary>
    /// The result of one analyte test, with the instrument and principle used when known.
    /// </summary>
    public class AnalyteEditModel
    {
        public int AnalyteTypeId { get; set; }
        public string Value { get; set; }
        public string UnitOfMeasure { get; set; }
        public string Uncertainty { get; set; }
        public bool Passed { get; set; }
        public int? AnalyticInstrumentId { get; set; }
        public int? AnalyticPrincipleId { get; set; }
    }
}
