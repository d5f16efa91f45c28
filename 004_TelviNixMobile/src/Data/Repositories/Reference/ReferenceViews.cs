/*
 * Expands a mobile view into every view name under which its reference data may be stored. The
 * current view is combined with any alternate names listed in RenamedViewsMap, and the result is
 * returned as strings for use in lookups.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public static class ReferenceViews
{
    private static readonly IDictionary<MobileViews, IEnumerable<MobileViews>> RenamedViewsMap =
        new Dictionary<MobileViews, IEnumerable<MobileViews>>
        {
            [MobileViews.SelectDeliveries] = [MobileViews.SelectUnsignedRecords],
            [MobileViews.ViewNotes] = [MobileViews.AssetNotes],
            [MobileViews.EnterDeliveryServiceItemDetails] = [MobileViews.EnterServiceItemDetails],
            [MobileViews.SecondaryEnterCustomAssetInfo] = [MobileViews.SecondaryMaintenanceEnterCustomAssetInfo],
            [MobileViews.PublishEmailReceipt] = [MobileViews.PublishReceipt],
            [MobileViews.VendorReceiveEnterAssetsOnline] = [MobileViews.VendorReceiveEnterAssetsAndGenerateProductCode]
        };

    public static string[] GetAllReferenceViewsMappedTo(MobileViews mobileView)
    {
        // Mapped names come first and the requested view comes last. For example, SelectDeliveries
        // yields ["SelectUnsignedRecords", "SelectDeliveries"], while a view that is not in the
        // map yields only its own name.
        return (RenamedViewsMap.TryGetValue(mobileView, out var mappedViews)
                ? mappedViews.Concat(mobileView.AsEnumerable())
                : mobileView.AsEnumerable()).Select(view => view.ToString()).ToArray();
    }
}
