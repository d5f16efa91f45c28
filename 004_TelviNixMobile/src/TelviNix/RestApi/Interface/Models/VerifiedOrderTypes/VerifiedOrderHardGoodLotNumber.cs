/*
 * The quantity delivered from one lot number.
 */
namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes;

public class VerifiedOrderHardGoodLotNumber
{
    public string LotNumber { get; set; }

    public decimal QuantityDelivered { get; set; }
}
