/*
 * A named asset category, identified by Id.
 */
namespace TelviNix.Mobile.Models
{
    public class AssetCategory
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
