namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A country or issuer code of ranged tracking numbers.
    /// </summary>
    public class RangedTrackNumCode
    {
        public int Id { get; set; }
        public string Code { get; set; }
    }
}
