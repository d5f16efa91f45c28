/*
 * Gets from the API the custom asset info options allowed for an action and its context, then
 * matches the returned ids to options stored locally. The three public entry points each build a
 * filter request and a cache key and pass them to one private Filter. That method runs one call at
 * a time through a single-slot semaphore and returns a cached list when one exists. Otherwise it
 * posts the request, then filters, sorts and caches the repository options. Any exception records
 * a fault time, and for 90 seconds after it every call returns an invalid response without
 * posting.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.ViewModels;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Core.Services;

public class CustomAssetInfoOptionsService : BaseService
{
    /// <summary>
    /// Length of the pause after the last exception, during which Filter answers with IsInvalid
    /// instead of calling the API.
    /// </summary>
    private const int FaultDurationSeconds = 90;

    private readonly AppData appData;
    private readonly CustomAssetInfoOptionsRepository repo;
    /// <summary>
    /// One permit, so the fault check, cache lookup, post and cache store of one call finish before
    /// the next call starts.
    /// </summary>
    private readonly SemaphoreSlim syncLock = new(1);

    /// <summary>
    /// Null until the first exception; it is overwritten by later ones and never cleared.
    /// </summary>
    private DateTime? lastFault;

    public CustomAssetInfoOptionsService()
    {
        appData = IoC.Resolve<AppData>();
        repo = new CustomAssetInfoOptionsRepository(IoC.Resolve<IDatabaseManager>());
    }

    public async Task<ApiResponse<List<CustomAssetInfoOption>>> Filter(BaseAction action,
        int customAssetInfoTypeId,
        int currentFieldId,
        IEnumerable<DynamicFormField> allFields)
    {
        var actionId = action.ActionId;
        // Negative ids are folded to 0, so -3 and 0 produce the same request TId and cache key.
        customAssetInfoTypeId = customAssetInfoTypeId > 0 ? customAssetInfoTypeId : 0;
        var formFieldTId = currentFieldId;
        // Missing action data gives 0 here, and the same 0 goes into both the request and the key.
        var assetFamilyTId = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily)?.Id ?? 0;

        var productCode = action.GetActionData<ProductCode>(ActionDataType.ProductCode);
        var assetTypeTId = productCode?.AssetTypeId ?? 0;
        var productCodeTId = productCode?.Id ?? 0;

        // Only fields linked to a custom asset info type (id above 0) are sent, each with its
        // current value.
        var props = allFields
            .Where(f => f.CustomAssetInfoTypeId > 0)
            .Select(f => new
            {
                CustomAssetInfoTypeId = f.CustomAssetInfoTypeId,
                CustomAssetInfoValue = f.FieldValue,
            });

        var request = new CustomAssetOptionFilterRequest
        {
            ActionTId = actionId,
            AssetFamilyTId = assetFamilyTId,
            AssetTypeTId = assetTypeTId,
            CustomAssetProperties = props.Select(c => new CustomAssetPropertyValue()
            {
                TypeTId = c.CustomAssetInfoTypeId,
                Value = c.CustomAssetInfoValue,
            }).ToList(),
            FormFieldTId = formFieldTId,
            ProductCodeTId = productCodeTId,
            TId = customAssetInfoTypeId,
        };

        // Ids absent here are 0 rather than null, so a key from this method never equals one from
        // the narrower overloads.
        var cacheKey = CreateCacheKey(actionId,
            customAssetInfoTypeId,
            formFieldTId,
            assetFamilyTId,
            assetTypeTId,
            productCodeTId);

        return await Filter(request, cacheKey);
    }

    public async Task<ApiResponse<List<CustomAssetInfoOption>>> FilterForProductCode(int actionId, int customAssetInfoTypeId, int productCodeId)
    {
        var request = new CustomAssetOptionFilterRequest
        {
            ActionTId = actionId,
            ProductCodeTId = productCodeId,
            TId = customAssetInfoTypeId,
        };

        // The null parts render as empty text, so (5, 7, 9) gives the key "5_7____9".
        var cacheKey = CreateCacheKey(actionId,
            customAssetInfoTypeId,
            null,
            null,
            null,
            productCodeId);

        return await Filter(request, cacheKey);
    }

    public async Task<ApiResponse<List<CustomAssetInfoOption>>> FilterForAssetFamily(int actionId, int customAssetInfoTypeId, int assetFamilyId)
    {
        var request = new CustomAssetOptionFilterRequest
        {
            ActionTId = actionId,
            AssetFamilyTId = assetFamilyId,
            TId = customAssetInfoTypeId,
        };

        var cacheKey = CreateCacheKey(actionId,
            customAssetInfoTypeId,
            null,
            assetFamilyId,
            null,
            null);

        return await Filter(request, cacheKey);
    }

    private static string CreateCacheKey(
        int actionId,
        int customAssetInfoTypeId,
        int? formFieldId,
        int? assetFamilyId,
        int? assetTypeId,
        int? productCodeId)
    {
        return $"{actionId}_{customAssetInfoTypeId}_{formFieldId}_{assetFamilyId}_{assetTypeId}_{productCodeId}";
    }

    private async Task<ApiResponse<List<CustomAssetInfoOption>>> Filter(
        CustomAssetOptionFilterRequest request,
        string cacheKey)
    {
        return await ExecuteApiAndWrapErrors(async () =>
        {
            await syncLock.WaitAsync();

            try
            {
                if (IsFaulted())
                {
                    return new ApiResponse<List<CustomAssetInfoOption>>
                    {
                        IsInvalid = true,
                    };
                }

                // A null stored earlier reads the same as a miss, so an empty API answer is posted
                // again next time.
                var options = appData.Get<List<CustomAssetInfoOption>>(cacheKey);
                if (options != null)
                {
                    return new ApiResponse<List<CustomAssetInfoOption>>
                    {
                        Data = options,
                    };
                }

                // Any exception thrown here goes to the catch below, which records the fault time.
                var result = await PostAndThrowIfError(request);

                List<CustomAssetInfoOption>? results = null;
                if (result?.Options != null)
                {
                    // Keeps repository options whose Id appears among the returned TIds and drops
                    // returned ids with no local match. The result is ordered by SortOrder, then
                    // DisplayName.
                    results = repo.GetAll()
                        .Where(o => result.Options.Any(r => r.TId == o.Id))
                        .OrderBy(o => o.SortOrder)
                        .ThenBy(o => o.DisplayName)
                        .ToList();
                }

                // Stored even when null, which leaves the key unusable as a hit, as noted above.
                appData.Set(cacheKey, results);

                return new ApiResponse<List<CustomAssetInfoOption>>()
                {
                    IsInvalid = false,
                    Data = results,
                };
            }
            catch
            {
                // Any exception, including one from the post, starts the
                // 90-second pause before rethrowing; a later success does not clear it, it simply
                // expires.
                lastFault = DateTime.UtcNow;
                throw;
            }
            finally
            {
                // Released in finally so that a thrown exception cannot leave the semaphore held
                // and block every later call.
                syncLock.Release();
            }
        });
    }

    /// <summary>
    /// A null lastFault lifts the comparison to false. A fault at 12:00:00 UTC blocks calls until
    /// just after 12:01:30.
    /// </summary>
    private bool IsFaulted() => lastFault?.AddSeconds(FaultDurationSeconds) > DateTime.UtcNow;
}
