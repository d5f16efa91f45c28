/*
 * Outcome of one batch item: its status, identity, uri, and an error code and message.
 */
namespace TelviNix.RestApi.Interface.Common
{
    public class BatchItem
    {
        public BatchItemStatus Status { get; set; }

        public string Identity { get; set; }

        public string Uri { get; set; }

        public string ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
