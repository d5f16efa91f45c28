/*
 * Plain record pairing an id and type with a code and description.
 */
namespace TelviNix.Mobile.Models
{
    public class DifferenceReasonCode
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DifferenceReasonCodeType Type { get; set; }
    }
}
