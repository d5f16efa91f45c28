/*
 * Names one asset inside a delivery container by its TId only.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryContainerAsset
    {
       public int TId { get; set; }
    }
}
