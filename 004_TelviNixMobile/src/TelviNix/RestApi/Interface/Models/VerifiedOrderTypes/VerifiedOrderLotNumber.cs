/*
 * Holds one lot number with its delivered quantity, with no validation.
 */
namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes
{
     public class VerifiedOrderLotNumber
    {
        public string LotNumber { get; set; }
        public int QuantityDelivered { get; set; }
    }
}
