namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A fill rack with its maximum pressure, given in UnitOfMeasureId when that is set.
    /// </summary>
    public class Rack
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public decimal MaxPressure { get; set; }
        public int? UnitOfMeasureId { get; set; }
    }
}
