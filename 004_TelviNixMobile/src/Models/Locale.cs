/*
 * Plain data holder for a locale's id, name and description.
 */
namespace TelviNix.Mobile.Models
{
    public class Locale
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
