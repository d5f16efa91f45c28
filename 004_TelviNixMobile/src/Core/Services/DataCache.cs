/*
 * Memoizes lookups of product codes, ownerships, holders and the allowed use states for each
 * action, with one dictionary per kind keyed by id. Each repository is resolved from IoC only on
 * its first lookup. Entries are never removed, and a null result is cached like any other value,
 * so an unknown id is not queried again.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Models;
using System.Linq;
using TelviNix.Mobile.Data.Repositories;

namespace TelviNix.Mobile.Core.Services;

public class DataCache : IDataCache
{
    /// <summary>
    /// Lazy delays the IoC resolution until the first lookup of that kind, so a cache that is never
    /// used for a kind never resolves its repository.
    /// </summary>
    private readonly Lazy<ActionToUseStateMapRepository> actionToUseStateMapRepository = new(IoC.Resolve<ActionToUseStateMapRepository>);
    private readonly Lazy<ProductCodeRepository> productCodeRepository = new(IoC.Resolve<ProductCodeRepository>);
    private readonly Lazy<OwnershipRepository> ownershipRepository = new(IoC.Resolve<OwnershipRepository>);
    private readonly Lazy<HolderRepository> holderRepository = new(IoC.Resolve<HolderRepository>);

    private readonly Dictionary<int, List<int>> allowedUseStatesForActionHash = new();
    private readonly Dictionary<int, ProductCode> productCodesHash = new();
    private readonly Dictionary<int, Ownership> ownershipsHash = new();
    private readonly Dictionary<int, Holder> holdersHash = new();

    public ProductCode GetProductCode(int productCodeId)
    {
        return GetOrCreateEntry(productCodesHash, productCodeId, () => productCodeRepository.Value.Get(productCodeId));
    }

    public Ownership GetOwnership(int ownershipId)
    {
        return GetOrCreateEntry(ownershipsHash, ownershipId, () => ownershipRepository.Value.Get(ownershipId));
    }

    public Holder GetHolder(int holderId)
    {
        return GetOrCreateEntry(holdersHash, holderId, () => holderRepository.Value.Get(holderId));
    }

    public List<int> GetAllowedUseStatesForAction(int actionId)
    {
        // ToList takes a snapshot of the use states, so later calls return the same cached list
        // instance.
        return GetOrCreateEntry(allowedUseStatesForActionHash, actionId, () => actionToUseStateMapRepository.Value.GetAllowedUseStatesFor(actionId).ToList());
    }

    /// <summary>
    /// Calls the factory only on a miss and then stores the result. Two calls to GetHolder(7) make
    /// a single repository call, and the second call returns the stored value.
    /// </summary>
    private TVal GetOrCreateEntry<TKey, TVal>(IDictionary<TKey, TVal> source, TKey key, Func<TVal> factoryMethod)
    {
        if (source.ContainsKey(key))
        {
            return source[key];
        }

        var newEntryValue = factoryMethod();
        source.Add(key, newEntryValue);

        return source[key];
    }

}
