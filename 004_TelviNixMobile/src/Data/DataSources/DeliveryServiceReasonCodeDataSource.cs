/*
 * Searches delivery service reason codes: the repository does the matching, and the results are
 * then ranked in memory by code and description. GetDefaultItems returns every code sorted by
 * lowercase code. Lookups by id go straight to the repository.
 */
#nullable enable
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources;

public class DeliveryServiceReasonCodeDataSource : ISearchDataSource<DeliveryServiceReasonCode>
{
    private readonly DeliveryServiceReasonCodeRepository deliveryServiceReasonCodeRepository;

    public DeliveryServiceReasonCodeDataSource()
    {
        deliveryServiceReasonCodeRepository = IoC.Resolve<DeliveryServiceReasonCodeRepository>();
    }

    public Task<DeliveryServiceReasonCode?> Initialize(IAdapter adapter)
    {
        // Nothing is preselected.
        return Task.FromResult<DeliveryServiceReasonCode?>(null);
    }

    public IList<DeliveryServiceReasonCode> Search(string filter, Action? cancellationCheckpoint = null)
    {
        // The repository has already filtered this sequence, which is enumerated twice below, once
        // for each ranking group.
        IEnumerable<DeliveryServiceReasonCode> matchingReasonCodes = deliveryServiceReasonCodeRepository.SearchReasonCodes(filter);

        cancellationCheckpoint?.Invoke();

        // Codes starting with the filter, with an exact code match first and the rest alphabetical
        // by lowercase code.
        List<DeliveryServiceReasonCode> topMatchingResults = matchingReasonCodes
            .Where(rc => rc.Code.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
            .OrderByDescending(rc => rc.Code.Equals(filter, StringComparison.CurrentCultureIgnoreCase))
            .ThenBy(rc => rc.Code.ToLower())
            .ToList();

        cancellationCheckpoint?.Invoke();

        string filterLower = filter.ToLower();
        // The remaining matches are ranked by description instead: descriptions starting with the
        // filter, then those containing it, then alphabetical order. For filter "dam", code "DAM"
        // heads the first group, while code "X1" described as "Damaged box" leads this one.
        IOrderedEnumerable<DeliveryServiceReasonCode> lowerMatchingResults = matchingReasonCodes
            .Where(rc => !rc.Code.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
            .OrderByDescending(rc => rc.Description.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
            .ThenByDescending(rc => rc.Description.ToLower().Contains(filterLower))
            .ThenBy(rc => rc.Description.ToLower());

        List<DeliveryServiceReasonCode> finalResults = topMatchingResults.Concat(lowerMatchingResults).ToList();

        cancellationCheckpoint?.Invoke();

        return finalResults;
    }

    public int TotalItemsAvailable()
    {
        return deliveryServiceReasonCodeRepository.CountReasonCodes();
    }

    public IList<DeliveryServiceReasonCode> GetDefaultItems()
    {
        return deliveryServiceReasonCodeRepository.GetAll().OrderBy(h => h.Code.ToLower()).ToList();
    }

    public DeliveryServiceReasonCode? GetById(int id)
    {
        return deliveryServiceReasonCodeRepository.GetById(id);
    }

    public DeliveryServiceReasonCode? GetByMId(string mId)
    {
        // There is no lookup by this key, so this always returns null.
        return null;
    }
}
