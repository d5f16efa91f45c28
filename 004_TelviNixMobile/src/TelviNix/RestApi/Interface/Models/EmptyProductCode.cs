/*
 * Carries a product code's TId and MId with no other data.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class EmptyProductCode
    {
        public int TId { get; set; }
        public string MId { get; set; }
    }
}
