/*
 * Checks an asset's status against the action's lookup entry. A non-empty allowed-status list must
 * contain the status. With no list, only action id 26 refuses Junk and Retired assets, and every
 * other action accepts any status.
 */
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Specifications;

public class IsAssetStatusValidForActionSpecification
{
    public bool IsSatisfiedBy(Asset asset, IAction action)
    {
        var lookup = IoC.Resolve<LookupRepository>().GetMobileActionById(action.ActionId);

        var allowedStatusesForLookup = lookup.AllowedStatusesForLookup;
        if (allowedStatusesForLookup.HasItems())
        {
            return asset.Status.In(allowedStatusesForLookup.ToArray());
        }
        
        return action.ActionId != 26 || asset.Status is not (AssetStatus.Junk or AssetStatus.Retired);
    }
}
