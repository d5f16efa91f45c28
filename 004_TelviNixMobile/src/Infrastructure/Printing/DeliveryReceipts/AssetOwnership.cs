/*
 * Names whether an asset is company-owned (0) or not (1).
 */
namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts;

public enum AssetOwnership
{
    CompanyOwned = 0, 
    NonCompanyOwned = 1,
}
