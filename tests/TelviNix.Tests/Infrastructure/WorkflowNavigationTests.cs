using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Moving through the steps of an action (WorkflowNavigation): starting at the first step that
/// applies, going on and back, finishing and cancelling.
/// </summary>
[Collection(AppHostCollection.Name)]
public class WorkflowNavigationTests
{
    private const string Workflows = """
        [ { "ActionId": 40, "ActionType": "TelviNix.Mobile.UI.Actions.SimpleAction, 004_TelviNixMobile", "SubType": "NotApplicable",
            "Steps": [ "EnterAssets", "ScanAssets", "SelectLocation" ], "Options": { "DisableGeolocation": true } } ]
        """;

    private readonly AppHost host;
    private readonly HostDouble<IActionAdapter> screen = HostDouble<IActionAdapter>.Create();

    public WorkflowNavigationTests(AppHost host)
    {
        this.host = host;
        host.Reset();
        IoC.Register<IWorkflowRepository>(new BundledWorkflowRepository(IoC.Resolve<IDeviceConfigManager>(), Workflows));
    }

    private async Task<BaseAction> Start()
    {
        await WorkflowNavigation.NavigateToFirst(HostDouble<IHomeAdapter>.Create().Instance,
            new MobileAction { TId = 40, Name = "Inspect", IsSavedWithNoAssets = true }, null, new NoOpGeolocationService());
        screen.With(nameof(IActionAdapter.Action), AppData.CurrentAction);
        return AppData.CurrentAction;
    }

    private MobileViews LastShownView()
    {
        return (MobileViews)host.Navigation.CallsTo(nameof(INavigationProvider.GoTo))[^1][1];
    }

    [Fact]
    public async Task An_action_starts_at_its_first_step_that_applies_and_goes_on_step_by_step()
    {
        var action = await Start();

        Assert.Equal(MobileViews.ScanAssets, action.CurrentStep.View);
        Assert.True(host.Navigation.Called(nameof(INavigationProvider.StartAction)));

        WorkflowNavigation.NavigateToNext(screen.Instance);

        Assert.Equal(MobileViews.SelectLocation, LastShownView());
        Assert.Equal(MobileViews.ScanAssets, Assert.Single(IoC.Resolve<CrashRecoveryCache>().Load()).CurrentView);
    }

    [Fact]
    public async Task Going_on_from_the_last_step_finishes_the_action()
    {
        var action = await Start();
        action.CurrentStep = action.WorkflowSteps.Last();

        WorkflowNavigation.NavigateToNext(screen.Instance);

        Assert.True(host.Navigation.Called(nameof(INavigationProvider.FinishAction)));
        Assert.Null(AppData.CurrentAction);
    }

    [Fact]
    public async Task Going_back_skips_steps_that_do_not_apply_and_from_the_first_cancels_the_action()
    {
        var action = await Start();
        action.CurrentStep = action.WorkflowSteps.Last();

        WorkflowNavigation.NavigateToPrevious(screen.Instance);
        Assert.Equal(MobileViews.ScanAssets, LastShownView());

        WorkflowNavigation.NavigateToPrevious(screen.Instance);
        Assert.True(host.Navigation.Called(nameof(INavigationProvider.FinishAction)));
        Assert.Null(AppData.CurrentAction);
        Assert.Empty(IoC.Resolve<CrashRecoveryCache>().Load());
    }
}
