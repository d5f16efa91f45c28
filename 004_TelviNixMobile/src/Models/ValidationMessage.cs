/*
 * Holds a validation message's text, type and locale id, along with its own id.
 */
namespace TelviNix.Mobile.Models
{
    public class ValidationMessage
    {
        public int Id { get; set; }
        public int LocaleId { get; set; }
        public MessageTypes MessageType { get; set; }
        public string Message { get; set; }
    }
}
