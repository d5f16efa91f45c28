/*
 * Handles the scanned container for a sort action: entry options allow exactly one container that
 * must be found, with key-in allowed only by device config. When the container has children on the
 * server and its use is changing, the user may choose to remove items, which restarts the
 * container for the current action.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class SortContainerEnterContainerController : BaseEnterContainerController
{
    private readonly IEventTracker eventTracker;
    private readonly ContainersService containersService;
    private readonly DeviceConfig deviceConfig;

    /// <summary>
    /// Dependencies come from IoC; the device config's Current value is read once here and reused
    /// by every options build.
    /// </summary>
    public SortContainerEnterContainerController(IEnterContainerAdapter adapter) : base(adapter)
    {
        eventTracker = IoC.Resolve<IEventTracker>();
        containersService = IoC.Resolve<ContainersService>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    /// <summary>
    /// The instance is discarded; the adapter goes to the base constructor.
    /// </summary>
    public static void Create(ISortContainerEnterContainerAdapter adapter)
    {
        _ = new SortContainerEnterContainerController(adapter);
    }

    protected override AssetsEntryOptions ContainerEntryOptions => new AssetsEntryOptions
    {
        RequireAssetToBeFound = true,
        DisableKeyIn = !deviceConfig.SortContainerAllowKeyedInTrackNums,
        MaxEntryQuantity = 1,
        LookupType = LookupTypes.ContainerForContainerSort,
        PreferredKeyInMode = KeyInMode.BarcodeOnly,
        Title = LocalizableStrings.ViewTitleScanContainer,
        SuppressCrashRecovery = true
    };

    protected override async Task HandleResult(ContainerEntry container)
    {
        var restartingContainer = container.HasChildrenOnServer && container.IsContainerUseChanging;
        // The && short-circuits, so the dialog appears only when a restart applies; choosing to
        // keep items skips the restart.
        restartingContainer = restartingContainer &&
                              await Adapter.ConfirmAsync(LocalizableStrings.ConfirmSortContainerRemoveItemsTitle,
                                  LocalizableStrings.ConfirmSortContainerRemoveItemsFromDifferentAction,
                                  LocalizableStrings.RemoveItems,
                                  LocalizableStrings.KeepItems);

        if (restartingContainer)
        {
            eventTracker.TrackEvent("Restart container for different action");
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                var response = await containersService.RestartContainer(Action);
                // An invalid response only produces a toast; nothing is thrown or retried.
                if (response.IsInvalid)
                    Adapter.ShowToast(
                        response.ServerErrorOr(LocalizableStrings.UnableToRestartSortError));
            });
        }
    }
}
