/*
 * Returns one custom property as its type TId, its name and its string value.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class CustomPropertyResponse
    {
        public int PropertyTypeTId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
