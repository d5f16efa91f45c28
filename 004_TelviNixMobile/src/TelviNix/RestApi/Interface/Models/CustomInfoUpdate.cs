/*
 * Carries a new string value for one item, identified by a type number and an item number.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class CustomInfoUpdate
    {
        public int TypeId { get; set; }
        public int ItemId { get; set; }
        public string Value { get; set; }
    }
}
