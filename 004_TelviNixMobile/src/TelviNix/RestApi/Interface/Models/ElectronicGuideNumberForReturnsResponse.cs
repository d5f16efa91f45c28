/*
 * Holds a guide number with three flags: whether a contingency is required, whether the request
 * was fulfilled, and whether it failed.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class ElectronicGuideNumberForReturnsResponse
    {
        public string ElectronicGuideNumber { get; set; }
        public bool IsContingencyRequired { get; set; }
        public bool IsRequestFulfilled { get; set; }
        public bool RequestHasFailed { get; set; }
    }
}
