/*
 * Carries only an analyte's Id, with no other data.
 */
namespace TelviNix.Mobile.Models
{
    public class Analyte
    {
        public int Id { get; set; }
    }
}
