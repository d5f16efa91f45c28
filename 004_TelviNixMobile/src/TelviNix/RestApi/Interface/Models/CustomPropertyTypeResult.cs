/*
 * Describes one custom property type by its TId and name, as listed in
 * CustomPropertyTypeQueryResult.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class CustomPropertyTypeResult
    {
        public int TId { get; set; }
        public string Name { get; set; }
    }
}
