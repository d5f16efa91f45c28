/*
 * One payment on a verified order: decimal amount, notes, payment type, check number and currency
 * string.
 */
namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes;

public class VerifiedOrderRecordPayment
{
    public decimal Amount { get; set; }

    public string PaymentNotes { get; set; }

    public PaymentTypes PaymentType { get; set; }

    public string CheckNumber { get; set; }

    public string Currency { get; set; }
}
