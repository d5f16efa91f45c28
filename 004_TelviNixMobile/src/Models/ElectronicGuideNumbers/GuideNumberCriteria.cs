using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models.Resolvers;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models.ElectronicGuideNumbers;

/// <summary>
/// What a guide number for returned assets is asked for: the returned assets of a delivery that
/// carry no guide number. Company-owned returns up to the number of shipped assets travel under the
/// guide numbers of the shipment, so only the excess counts. Compared by value, so a request made
/// earlier for the same assets is found again.
/// </summary>
public record GuideNumberCriteria
{
    public string TripNumber { get; init; }
    public string OrderNumber { get; init; }
    public int CustomerOwnedReturnedAssetCount { get; init; }
    public int ExcessCompanyOwnedReturnedAssetCount { get; init; }

    public int UncoveredAssetCount => CustomerOwnedReturnedAssetCount + ExcessCompanyOwnedReturnedAssetCount;

    public static GuideNumberCriteria ForDeliveryAction(DeliveryAction action)
    {
        var ownershipResolver = AssetOwnershipResolver.CreateFrom(IoC.Resolve<IDeviceConfigManager>().Current);
        var returnedAssets = action.Assets.Where(a => a.IsReturn && !a.HasGuideNumberValue()).ToList();
        var companyOwnedCount = returnedAssets.Count(ownershipResolver.IsCompanyOwnedAsset);
        var shippedCount = action.Assets.Count(a => a.IsShip);

        return new GuideNumberCriteria
        {
            TripNumber = action.TripNumber,
            OrderNumber = action.OrderNumber,
            CustomerOwnedReturnedAssetCount = returnedAssets.Count - companyOwnedCount,
            ExcessCompanyOwnedReturnedAssetCount = Math.Max(0, companyOwnedCount - shippedCount)
        };
    }
}

/// <summary>
/// A guide number request sent during a delivery.
/// </summary>
public class GuideNumberRequest
{
    public GuideNumberCriteria Criteria { get; set; }
}

/// <summary>
/// A guide number kind of a delivery with its values, for the receipt.
/// </summary>
public class DeliveryGuideNumber
{
    public ElectronicGuideNumberType Type { get; set; }
    public string Values { get; set; }
}
