/*
 * A message with optional details; HasNoText is true only when both are null or empty.
 */
using ServiceStack;

namespace TelviNix.Mobile.Models
{
    public class MessageWithDetails
    {
        public MessageWithDetails(string message, string details = null)
        {
            Message = message;
            Details = details;
        }

        public string Message { get; set; }
        public string Details { get; set; }

        public bool HasNoText
        {
            get { return Message.IsNullOrEmpty() && Details.IsNullOrEmpty(); }
        }
    }
}
