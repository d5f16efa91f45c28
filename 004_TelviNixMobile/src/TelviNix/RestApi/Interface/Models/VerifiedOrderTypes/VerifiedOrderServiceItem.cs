/*
 * A service line in a verified order: accounting line number, pending-order match flag, service
 * product code, integer quantity, and resolution code, serial number and notes as strings.
 */
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes;

public class VerifiedOrderServiceItem
{
    public decimal AccountingLineNumber { get; set; }

    public bool MatchesPendingOrder { get; set; }

    public ServiceProductCodeReference ProductCode { get; set; }

    public int Quantity { get; set; }

    public string ResolutionCode { get; set; }

    public string SerialNumber { get; set; }

    public string ServiceNotes { get; set; }
}
