using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Services;

/// <summary>
/// The owner flag a delivered asset is classified under: the one the asset already carries, else
/// the device's default owner flag, else the one the user picks.
/// </summary>
public class DeliveryOwnerFlagResolverService
{
    private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;
    private readonly INavigationProvider navigationProvider;

    public DeliveryOwnerFlagResolverService(OrderItemOwnerFlagRepository orderItemOwnerFlagRepository, INavigationProvider navigationProvider)
    {
        this.orderItemOwnerFlagRepository = orderItemOwnerFlagRepository;
        this.navigationProvider = navigationProvider;
    }

    /// <summary>
    /// Null when the user closes the owner flag list without a choice.
    /// </summary>
    public async Task<int?> GetOwnerFlagId(AssetEntry assetEntry, IAdapter adapter)
    {
        if (assetEntry.OrderItemOwnerFlagId.HasValue)
        {
            return assetEntry.OrderItemOwnerFlagId;
        }

        var defaultOwnerFlag = orderItemOwnerFlagRepository.GetDefaultOwnerFlag();
        if (defaultOwnerFlag != null)
        {
            return defaultOwnerFlag.Id;
        }

        var searchOptions = SearchOptions.OwnerFlags;
        searchOptions.Required = true;

        var result = await navigationProvider.ShowModalAsync<ISearchResult>(adapter, MobileViews.SearchableList, searchOptions);

        return (result as SearchItem)?.RawObject is OrderItemOwnerFlag ownerFlag ? ownerFlag.Id : null;
    }
}
