/*
 * The central navigation contract for UI adapters. It covers plain view changes, secondary views,
 * and secondary workflows that return a result. It also starts actions from the home adapter and
 * finishes them, shows modals in awaitable and fire-and-forget forms, opens hyperlinks and images,
 * and logs out.
 */
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using IControllerOptions = TelviNix.Mobile.UI.Controllers.Options.IControllerOptions;

namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface INavigationProvider
{
    void GoTo(IAdapter from, MobileViews to, IControllerOptions options = null, object data = null);
    void GoToSecondaryView(ISecondaryWorkflowAdapter from, MobileViews to, IControllerOptions options = null, object data = null);
    void StartAction(IHomeAdapter home, WorkflowStep startingStep, BaseAction action);
    void FinishAction(IActionAdapter actionAdapter);

    void FinishCurrentActionView(
        IActionAdapter actionAdapter
    );

    Task ShowModalAsync(IAdapter from, MobileViews to, IControllerOptions options = null, object data = null, bool skipParentRefresh = false);
    /// <summary>
    /// Generic overload so the caller can await a typed result from the modal view.
    /// </summary>
    Task<TResult> ShowModalAsync<TResult>(IAdapter from, MobileViews to, IControllerOptions options = null, object data = null, bool skipParentRefresh = false);
    /// <summary>
    /// Fire-and-forget counterpart of ShowModalAsync, with no result and no skipParentRefresh
    /// parameter.
    /// </summary>
    void ShowModal(IAdapter from, MobileViews to, IControllerOptions options = null, object data = null);
    void OpenHyperlink(IAdapter adapter, string url);
    void OpenImage(IAdapter adapter, string path);
    Task Logout(IControllerOptions options = null);
    /// <summary>
    /// Awaited as TResult, while FinishSecondaryWorkflow supplies the result as an untyped object,
    /// so both sides must agree on the type.
    /// </summary>
    Task<TResult> StartSecondaryWorkflow<TResult>(IAdapter parent, SecondaryWorkflowType workflowType, IControllerOptions options = null, object data = null);
    void FinishSecondaryWorkflow(ISecondaryWorkflowAdapter adapter, object result);
}
