using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Step that takes one container by scan or key-in, looked up online, and puts it on the action;
/// subclasses give the entry options and handle the container once it is set.
/// </summary>
public abstract class BaseEnterContainerController : BaseActionController<IEnterContainerAdapter, IEnterContainerAction, BaseEnterContainerController>
{
    private readonly INavigationProvider navigationProvider;

    protected BaseEnterContainerController(IEnterContainerAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
    }

    protected abstract AssetsEntryOptions ContainerEntryOptions { get; }

    /// <summary>
    /// Runs after the container is on the action.
    /// </summary>
    protected abstract Task HandleResult(ContainerEntry container);

    protected override void Initialize()
    {
        base.Initialize();

        var options = ContainerEntryOptions;
        Adapter.Instructions = options.Title;
        Adapter.Scan = () => GetContainerUsing(MobileViews.ScanAssets);

        if (options.EffectiveKeyInMode != KeyInMode.None)
        {
            Adapter.KeyIn = () => GetContainerUsing(MobileViews.ManualAssetEntry);
        }

        UpdateContainer();
    }

    private async Task GetContainerUsing(MobileViews mobileView)
    {
        // The container is looked up on the server, so nothing opens while offline.
        if (IsOffline())
        {
            Adapter.ShowToast(LocalizableStrings.NetworkOffline);
            return;
        }

        var results = await navigationProvider.ShowModalAsync<List<ItemEntryResult>>(Adapter, mobileView, ContainerEntryOptions);
        var container = results?.Select(r => r.Asset).OfType<ContainerEntry>().FirstOrDefault();

        // A cancelled entry, or one that found no container, leaves the current container.
        if (container == null)
            return;

        Action.Container = container;
        await HandleResult(container);

        UpdateContainer();
        SaveCrashRecovery();
    }

    private void UpdateContainer()
    {
        var container = Action.Container;

        Adapter.Tag = container?.TagForDisplay;
        Adapter.Ownership = container?.Ownership?.Name;
        Adapter.CanContinue = container != null;
    }
}
