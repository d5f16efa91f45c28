/*
 * Pairs one form field's name and value with an optional unit of measure; the unit TId is
 * nullable, so a field without a unit carries null.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class CustomRecordData
    {
        public int FormFieldTId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public int? UnitOfMeasureTId { get; set; }
        public string UnitOfMeasureName { get; set; }
    }
}
