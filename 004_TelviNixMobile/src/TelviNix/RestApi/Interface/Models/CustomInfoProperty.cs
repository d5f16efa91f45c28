/*
 * Holds one custom property as a type number, a display name and its string value.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class CustomInfoProperty
    {
        public int PropertyTypeId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
