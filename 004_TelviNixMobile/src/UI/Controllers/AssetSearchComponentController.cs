using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Looks up one asset on the server by id, tag or serial number and lists what was found, with
/// links to the asset's history, notes, container items and parent container.
/// </summary>
public class AssetSearchComponentController : BaseComponentController<IAssetSearchComponentAdapter, IAdapter>
{
    private readonly IAssetsSearchService assetsSearchService;
    private readonly INavigationProvider navigationProvider;
    private readonly DeviceConfig deviceConfig;

    public AssetSearchComponentController(IAssetSearchComponentAdapter adapter, IAdapter parentAdapter) : base(adapter, parentAdapter)
    {
        assetsSearchService = IoC.Resolve<IAssetsSearchService>();
        navigationProvider = IoC.Resolve<INavigationProvider>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    public void Initialize()
    {
        Adapter.ShowHistory = ShowHistory;
        Adapter.ShowAssetNotes = ShowAssetNotes;
        Adapter.ShowContainerItems = ShowContainerItems;
        Adapter.ShowParentContainer = ShowParentContainer;
        Adapter.IsVolumeShown = deviceConfig.IsTrackingAssetVolume;
    }

    public void SetMessage(string message)
    {
        Adapter.Message = message;
    }

    /// <summary>
    /// The asset id is searched first, then the tag, then the serial number. A search started by a
    /// scan tells the user whether the asset was found.
    /// </summary>
    public async Task SearchForAsset(AssetSearchParam searchParam, bool fromScanAssets)
    {
        if (searchParam == null)
        {
            return;
        }

        Adapter.ClearResults();
        Adapter.Message = null;

        var response = await ParentAdapter.ShowProgressIndicatorFor(() => Search(searchParam));

        if (response.IsInvalid)
        {
            Adapter.Message = IsOffline ? LocalizableStrings.NetworkOffline : response.ServerErrorOr(LocalizableStrings.AssetSearchServerError);
            NotifyIf(fromScanAssets, false);
            return;
        }

        var results = response.Data ?? new List<AssetSearchResult>();
        if (results.None())
        {
            Adapter.Message = NotFoundMessageFor(searchParam);
            NotifyIf(fromScanAssets, false);
            return;
        }

        Adapter.Results = results;
        NotifyIf(fromScanAssets, true);
    }

    private Task<ApiResponse<List<AssetSearchResult>>> Search(AssetSearchParam searchParam)
    {
        if (searchParam.AssetId.HasValue)
        {
            return assetsSearchService.GetByAssetId(searchParam.AssetId.Value);
        }

        var tag = searchParam.Tag?.Value;
        return tag.HasValue() ? assetsSearchService.SearchByTag(tag) : assetsSearchService.SearchBySerial(searchParam.SerialNumber);
    }

    private static string NotFoundMessageFor(AssetSearchParam searchParam)
    {
        if (searchParam.AssetId.HasValue)
        {
            return LocalizableStrings.AssetLookupAssetNotFoundMessage;
        }

        return searchParam.Tag?.Value.HasValue() == true
            ? LocalizableStrings.AssetNotFoundWithTrackingNumber.FormatUsing(searchParam.Tag.Value)
            : LocalizableStrings.AssetNotFoundWithSerialNumber.FormatUsing(searchParam.SerialNumber);
    }

    private bool IsOffline => IoC.Resolve<INetworkStatusProvider>().IsOffline;

    private void NotifyIf(bool shouldNotify, bool success)
    {
        if (shouldNotify)
        {
            NotifyUser(success);
        }
    }

    private async Task ShowHistory(int assetId)
    {
        await navigationProvider.ShowModalAsync(ParentAdapter, MobileViews.AssetHistory, new AssetHistoryOptions(assetId));
    }

    /// <summary>
    /// The notes are shown one after another, newest first as the server sends them.
    /// </summary>
    private async Task ShowAssetNotes(AssetSearchResult asset)
    {
        await navigationProvider.ShowModalAsync(ParentAdapter, MobileViews.ViewNotes, new ViewNotesOptions
        {
            ViewTitle = LocalizableStrings.ButtonNotes,
            Header = asset.Tag.ValueOr(asset.SerialNumber),
            Notes = string.Join("\n\n", (asset.Notes ?? new List<AssetNote>()).Select(n => n.Note).Where(n => n.HasValue()))
        });
    }

    private async Task ShowContainerItems(AssetSearchResult asset)
    {
        await navigationProvider.ShowModalAsync(ParentAdapter, MobileViews.AssetContainerItems, null, asset.ChildItems ?? new ContainerChildItems());
    }

    /// <summary>
    /// The parent container opens in the asset details screen; nothing happens for an asset that
    /// is in no container.
    /// </summary>
    private async Task ShowParentContainer(AssetSearchResult asset)
    {
        var parent = asset.ParentContainerAsset;
        if (parent == null)
        {
            return;
        }

        await navigationProvider.ShowModalAsync(ParentAdapter, MobileViews.AssetDetails, new AssetDetailsOptions
        {
            AssetSearchParam = new AssetSearchParam
            {
                AssetId = parent.AssetId
            }
        });
    }
}
