/*
 * Lists the delivery routes of one branch location, taken from the repository resolved at
 * construction. With no branch location id, Search and GetDefaultItems both return an empty list,
 * while TotalItemsAvailable still asks the repository and passes the null id. Search ranks routes
 * by name only.
 */
#nullable enable
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources;

public class DeliveryRouteSearchDataSource : ISearchDataSource<DeliveryRoute>
{
    private readonly DeliveryRouteRepository deliveryRouteRepository;
    private readonly int? branchLocationId;

    public DeliveryRouteSearchDataSource(int? branchLocationId)
    {
        deliveryRouteRepository = IoC.Resolve<DeliveryRouteRepository>();
        this.branchLocationId = branchLocationId;
    }

    public async Task<DeliveryRoute?> Initialize(IAdapter adapter)
    {
        return await Task.FromResult<DeliveryRoute?>(null);
    }

    public IList<DeliveryRoute> Search(string filter, Action? cancellationCheckpoint = null)
    {
        // Without a branch id there is nothing to query, so the search ends before touching the
        // repository.
        if (branchLocationId.DoesNotHaveValue())
        {
            return new List<DeliveryRoute>();
        }

        cancellationCheckpoint?.Invoke();

        IEnumerable<DeliveryRoute> forLocation = deliveryRouteRepository.GetByBranchLocationId(branchLocationId!.Value);

        cancellationCheckpoint?.Invoke();
        
        // Routes whose name starts with the filter, with an exact match first and the rest
        // alphabetical by lowercase name.
        List<DeliveryRoute> topMatchingResults = forLocation
            .Where(dr => dr.Name.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
            .OrderByDescending(r => r.Name.Equals(filter, StringComparison.CurrentCultureIgnoreCase))
            .ThenBy(r => r.Name.ToLower())
            .ToList();

        cancellationCheckpoint?.Invoke();

        string filterLower = filter.ToLower();
        // This takes every other route of the location, not only those containing the filter; the
        // ones that contain it sort first, then all go by lowercase name. For filter "north",
        // "Northgate" lands in the first list, "East North" comes early here and "Harbour" comes
        // last.
        IOrderedEnumerable<DeliveryRoute> lowerMatchingResults = forLocation
            .Where(dr => !dr.Name.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
            .OrderByDescending(dr => dr.Name.ToLower().Contains(filterLower))
            .ThenBy(r => r.Name.ToLower());

        List<DeliveryRoute> finalResults = topMatchingResults.Concat(lowerMatchingResults).ToList();

        cancellationCheckpoint?.Invoke();

        return finalResults;
    }

    public int TotalItemsAvailable()
    {
        return deliveryRouteRepository.CountDeliveryRoutes(branchLocationId);
    }

    public IList<DeliveryRoute> GetDefaultItems()
    {
        if (branchLocationId.DoesNotHaveValue())
        {
            return new List<DeliveryRoute>();
        }

        return deliveryRouteRepository.GetByBranchLocationId(branchLocationId!.Value).OrderBy(o => o.Name.ToLower()).ToList();
    }

    public DeliveryRoute? GetById(int id)
    {
        return deliveryRouteRepository.Get(id);
    }

    public DeliveryRoute? GetByMId(string mId)
    {
        // Routes are not looked up this way, so this always returns null.
        return null;
    }
}
