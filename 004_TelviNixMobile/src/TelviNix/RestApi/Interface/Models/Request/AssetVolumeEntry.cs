/*
 * An entered volume held as a double, with no unit attached.
 */
namespace TelviNix.RestApi.Interface.Models.Request
{
    public class AssetVolumeEntry
    {
        public double Value { get; set; }
    }
}
