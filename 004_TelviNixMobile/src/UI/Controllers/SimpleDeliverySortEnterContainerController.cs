/*
 * Handles the container picked on a simple delivery sort's container-entry step. The entry options
 * ask for exactly one scanned container that must be found. When the server reports that the
 * container already holds items, the user may restart it through ContainersService. Unless a
 * restart succeeds, the container's existing assets, not-scanned assets and hard goods are copied
 * into the current Action. On a SimpleSortContainerForDeliveryAction, transferred assets not
 * matching the container's assets are added too. Finally the container's lists are emptied and it
 * is attached to the Action.
 */
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Controllers;

public class SimpleDeliverySortEnterContainerController : BaseEnterContainerController
{
    private readonly DeviceConfig deviceConfig;
    private readonly ContainersService containersService;

    public SimpleDeliverySortEnterContainerController(IEnterContainerAdapter adapter) : base(adapter)
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        containersService = IoC.Resolve<ContainersService>();
    }

    public static void Create(ISimpleDeliverySortEnterContainerAdapter adapter)
    {
        _ = new SimpleDeliverySortEnterContainerController(adapter);
    }

    /// <summary>
    /// Built afresh on each read. Key-in is blocked unless the device config captured in the
    /// constructor allows keyed-in tracking numbers.
    /// </summary>
    protected override AssetsEntryOptions ContainerEntryOptions =>
        new()
        {
            RequireAssetToBeFound = true,
            DisableKeyIn = !deviceConfig.SortContainerAllowKeyedInTrackNums,
            MaxEntryQuantity = 1,
            LookupType = LookupTypes.ContainerForSimpleDeliverySort,
            PreferredKeyInMode = KeyInMode.BarcodeOnly,
            Title = LocalizableStrings.ViewTitleScanContainer,
            SuppressCrashRecovery = false
        };

    protected override async Task HandleResult(ContainerEntry container)
    {
        // Stays false when the server reported no children, the user chose to keep items, or the
        // restart response was invalid. Only a successful restart skips copying the container's
        // existing contents.
        var containerWasRestarted = false;
        if (container.HasChildrenOnServer)
        {
            if (await Adapter.ConfirmAsync(
                    LocalizableStrings.ConfirmSortContainerRemoveItemsTitle,
                    LocalizableStrings.ConfirmSortContainerRemoveItems,
                    LocalizableStrings.RemoveItems,
                    LocalizableStrings.KeepItems))
            {
                await Adapter.ShowProgressIndicatorFor(async () =>
                {
                    var response = await containersService.RestartContainer(Action);
                    if (response.IsInvalid)
                    {
                        // A failed restart only shows the server error or the fallback text, and
                        // the container's existing contents are then copied as if the user had
                        // kept them.
                        Adapter.ShowToast(response.ServerErrorOr(LocalizableStrings.UnableToRestartSortError));
                    }
                    else
                    {
                        containerWasRestarted = true;
                    }
                });
            }
        }

        if (!containerWasRestarted)
        {
            AddExistingAssetsToContainer(container);
        }

        // A transferred asset is skipped when it matches any asset listed in the container, so it
        // is not added twice alongside the copied contents. The comparison runs against the
        // container's list even after a restart.
        var deliveryAction = Action as SimpleSortContainerForDeliveryAction;
        if (deliveryAction != null && deliveryAction.TransferredAssets.HasItems())
        {
            deliveryAction.TransferredAssets
                .Where(ta => container.AssetsInContainer.All(ca => !TransferredAssetMatchesContainerAsset(ca, ta)))
                .Each(ast => { Action.AddAsset(ast); });
        }

        // Cleared only after their contents were copied into the Action, so the entry stored on
        // the Action carries no contents of its own.
        container.AssetsInContainer = new List<AssetEntry>();
        container.NotScannedAssetsInContainer = new List<NotScannedAssetEntry>();
        container.HardGoodsInContainer = new List<HardGoodEntry>();
        Action.Container = container;
    }

    /// <summary>
    /// Copies each kind of content separately; HasItems guards each list, so empty lists add
    /// nothing.
    /// </summary>
    private void AddExistingAssetsToContainer(ContainerEntry container)
    {
        if (container.AssetsInContainer.HasItems())
        {
            container.AssetsInContainer.Each(a => { Action.AddAsset(a); });
        }

        if (container.NotScannedAssetsInContainer.HasItems())
        {
            container.NotScannedAssetsInContainer.Each(ns =>
            {
                Action.AddNotScannedAsset(ns);
            });
        }

        if (container.HardGoodsInContainer.HasItems())
        {
            container.HardGoodsInContainer.Each(hg =>
            {
                Action.AddHardGood(hg);
            });
        }
    }
    
    /// <summary>
    /// Checks a positive AssetId first, then equal non-empty tag values on two non-null tags, then
    /// equal non-empty serial numbers. For example, two assets with id 0 and the same tag value
    /// match by tag. Two with id 0, no tags and empty serials do not match.
    /// </summary>
    private static bool TransferredAssetMatchesContainerAsset(AssetEntry containerAsset, AssetEntry transferredAsset)
    {
        if (containerAsset.AssetId > 0 && containerAsset.AssetId == transferredAsset.AssetId) return true;
        if (containerAsset.Tag != null && transferredAsset.Tag != null)
        {
            if (containerAsset.Tag.Value.HasValue() && transferredAsset.Tag.Value.HasValue() &&
                containerAsset.Tag.Value == transferredAsset.Tag.Value)
            {
                return true;
            }
        }
        
        if (containerAsset.SerialNumber.HasValue() && transferredAsset.SerialNumber.HasValue() &&
            containerAsset.SerialNumber == transferredAsset.SerialNumber)
        {
            return true;
        }

        return false;
    }
}
