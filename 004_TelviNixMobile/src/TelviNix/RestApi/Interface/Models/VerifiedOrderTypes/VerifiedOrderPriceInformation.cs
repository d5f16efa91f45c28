/*
 * Pre-tax total, tax and total are decimals in a currency named by a string, and price details are
 * split across regular, hard-good and service line arrays.
 */
namespace TelviNix.RestApi.Interface.Models.VerifiedOrderTypes;

/// <summary>
/// Details of the price information included in the verified order.
/// </summary>
public class VerifiedOrderPriceInformation
{
    /// <summary>
    /// All three arrays start empty, so an order lacking one kind of line carries an empty array,
    /// not null.
    /// </summary>
    public VerifiedOrderPriceInformation()
    {
        LineItemPrices = new LineItemPriceDetails[0];
        HardGoodLineItemPrices = new HardGoodLineItemPriceDetails[0];
        ServiceLineItemPrices = new ServiceLineItemPriceDetails[0];
    }
    
    public decimal PreTaxTotal { get; set; }

    public decimal Tax { get; set; }

    public decimal Total { get; set; }

    public string Currency { get; set; }

    public LineItemPriceDetails[] LineItemPrices { get; set; }
	
    public HardGoodLineItemPriceDetails[] HardGoodLineItemPrices { get; set; }
	
    public ServiceLineItemPriceDetails[] ServiceLineItemPrices { get; set; }
}
