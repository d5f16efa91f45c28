/*
 * Pairs an identifier with the content of a manifest template override.
 */
namespace TelviNix.Mobile.Models
{
    public class TruckManifestTemplateOverride
    {
        public int Id { get; set; }
        public string Content { get; set; }
    }
}
