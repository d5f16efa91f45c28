/*
 * A location reference that also flags whether the location is forbidden.
 */
namespace TelviNix.RestApi.Interface.Models.References
{
    public class AssetLocationReference : LocationReference
    {
        public bool IsForbidden { get; set; }
    }
}
