/*
 * A delivered hard-good line: accounting line number, pending-order match flag, product code,
 * delivered quantity, billing code and per-lot quantities. LotNumbers starts as an empty array, so
 * an item without lots carries no null.
 */
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes;

public class VerifiedOrderHardGoodItem
{
    public VerifiedOrderHardGoodItem()
    {
        LotNumbers = new VerifiedOrderHardGoodLotNumber[0];
    }
    
    public decimal AccountingLineNumber { get; set; }

    public bool MatchesPendingOrder { get; set; }

    public HardGoodProductCodeReference ProductCode { get; set; }

    public decimal QuantityDelivered { get; set; }

    public string BillingCode { get; set; }

    public VerifiedOrderHardGoodLotNumber[] LotNumbers { get; set; }
}
