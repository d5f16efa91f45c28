/*
 * Looks up assets online for an action, searching by tag value when a tag with a value is given
 * and otherwise by serial number, then fills any blank lot number from the asset's custom info
 * entries. Both searches pass the action's computed id, the container-children and ship flags, and
 * the same fixed extra arguments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies;

public class PaperlessDeliveryOnlineAssetLookupStrategy : IOnlineAssetLookupStrategy
{
    private const int LotNumberCustomAssetInfoTypeId = 130;

    private readonly AssetsSearchService assetsSearchService;
    private readonly DeviceConfig deviceConfig;

    public bool OnlineLookupRequired { get; }

    public PaperlessDeliveryOnlineAssetLookupStrategy()
    {
        this.assetsSearchService = IoC.Resolve<AssetsSearchService>();
        this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    public async Task<ApiResponse<List<AssetSearchResult>>> Execute(
        Tag tag,
        string serialNumber,
        IAction action,
        bool fetchContainerChildren,
        bool isShip)
    {
        // The action's computed id is read through BaseAction, so both searches depend on this
        // cast.
        BaseAction baseAction = action.CastAs<BaseAction>();
        // A tag whose value is empty falls back to the serial search, just as a null tag does.
        ApiResponse<List<AssetSearchResult>> response = tag != null && tag.Value.HasValue()
            ? await this.assetsSearchService.SearchByTagForAction(baseAction.ComputedActionId,
                tag.Value, fetchContainerChildren, null, true, true, isShip)
            : await this.assetsSearchService.SearchBySerialForAction(baseAction.ComputedActionId,
                fetchContainerChildren, serialNumber, null, true, true, isShip);
        PopulateLotNumberFromCaiIfMissing(response);
        return response;
    }

    private static void PopulateLotNumberFromCaiIfMissing(
        ApiResponse<List<AssetSearchResult>> response)
    {
        // A null response or null data comes back unchanged.
        if (response?.Data == null)
        {
            return;
        }

        foreach (AssetSearchResult result in response.Data)
        {
            // Only blank lot numbers are replaced; the first entry with TypeId 130 wins, and with
            // no match or null properties the lot number becomes null.
            if (result.LotNumber.DoesNotHaveValue())
            {
                result.LotNumber = result.CustomAssetInfoProperties
                    ?.FirstOrDefault(cai => cai.TypeId == LotNumberCustomAssetInfoTypeId)
                    ?.Value;
            }
        }
    }
}
