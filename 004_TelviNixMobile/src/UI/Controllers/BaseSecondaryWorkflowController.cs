/*
 * Base for screens that run inside a secondary workflow, an ordered array of views held by
 * Workflow. Next runs the sync and async validation hooks and then BeforeNextAsync, and records
 * this view's result. It then either moves to the first valid view after the current one or
 * finishes the workflow with its combined result and clears AppData.CurrentSecondaryWorkflow.
 * _isNavigating makes overlapping calls return, and _hasNavigated blocks a second navigation until
 * RefreshAsync resets it. FinishWithResult ends the workflow at once and skips validation and
 * these guards.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using INavigationProvider = TelviNix.Mobile.Infrastructure.Interfaces.INavigationProvider;

namespace TelviNix.Mobile.UI.Controllers;

public abstract class BaseSecondaryWorkflowController<TAdapter, T> : BaseController<TAdapter, T>
where TAdapter : class, ISecondaryWorkflowAdapter
where T : BaseSecondaryWorkflowController<TAdapter, T>
{
    protected BaseSecondaryWorkflowController(TAdapter adapter) : base(adapter)
    {
        // An adapter without a workflow is logged and rejected by throwing, so a controller never
        // exists without a workflow.
        if (adapter?.Workflow == null)
        {
            IoC.Resolve<ILogger>().Warn("Secondary invalid, exiting");
            throw new Exception("Secondary workflow invalid");
        }
        
        adapter.ValidateCancelAsync = ValidateCancelAsync;
    }
    
    protected TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryWorkflow Workflow => Adapter.Workflow;

    protected virtual object? GetResult()
    {
        return null;
    }
    
    protected virtual Task<bool> ValidateCancelAsync()
    {
        return Task.FromResult(true);
    }
    
    /// <summary>
    /// Set once this controller has navigated or finished. Later Next calls do nothing until
    /// RefreshAsync clears it when the view is shown again.
    /// </summary>
    private bool _hasNavigated;
    private readonly object _navigationLock = new object();
    private bool _isNavigating;

    protected async Task Next()
    {
        // A call made while another is still awaiting is ignored; the flag is not tied to a thread,
        // so continuations may resume anywhere.
        lock (_navigationLock)
        {
            if (_isNavigating)
                return;
            _isNavigating = true;
        }

        try
        {

            // Returning inside the try still runs the finally block, so _isNavigating is always
            // cleared.
            if (_hasNavigated)
                return;

            // The sync check runs first, and the async check runs only if it passes.
            if (!ValidateNext() || !await ValidateNextAsync())
                return;

            await BeforeNextAsync();
            
            // The result is recorded against the current view before CurrentView moves on.
            Workflow.SetViewResult(Workflow.CurrentView, GetResult());

            var navigationProvider = IoC.Resolve<INavigationProvider>();

            if (!Workflow.IsLastView(Workflow.CurrentView))
            {
                // Example: views [A, B, C] with A current, B invalid and C valid lead to C. If no
                // later view is valid, the loop ends and the workflow finishes.
                for (var index = Array.IndexOf(Workflow.Views, Workflow.CurrentView) + 1; index < Workflow.Views.Length; index++)
                {
                    if (Workflow.IsViewValid(Workflow.Views[index])) // The next view is valid
                    {
                        var nextView = Workflow.Views[index];
                        Adapter.Workflow.CurrentView = nextView;
                        navigationProvider.GoToSecondaryView(Adapter, nextView);
                        _hasNavigated = true;
                        return;
                    }
                }
            }
            
            // Also reached directly when the current view is the last one.
            navigationProvider.FinishSecondaryWorkflow(Adapter, Workflow.GetResult());
            _hasNavigated = true;
            AppData.CurrentSecondaryWorkflow = null;
        }
        finally
        {
            lock (_navigationLock)
            {
                _isNavigating = false;
            }
        }
    }

    /// <summary>
    /// Records this view's result and ends the workflow without validation, BeforeNextAsync or the
    /// navigation flags.
    /// </summary>
    protected void FinishWithResult()
    {
        var navigationProvider = IoC.Resolve<INavigationProvider>();
        Workflow.SetViewResult(Workflow.CurrentView, GetResult());
        navigationProvider.FinishSecondaryWorkflow(Adapter, Workflow.GetResult());
        AppData.CurrentSecondaryWorkflow = null;
    }
    
    protected virtual Task BeforeNextAsync()
    {
        return Task.CompletedTask;
    }
    
    protected virtual async Task<bool> ValidateNextAsync()
    {
        return await Task.FromResult(true);
    }
    
    protected virtual bool ValidateNext()
    {
        return true;
    }
    
    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        
        if (Adapter == null || Workflow == null)
        {
            IoC.Resolve<ILogger>().Warn("Workflow invalid, exiting");
            throw new Exception("Secondary workflow invalid");
        }
        
        Adapter.NextLabel = GetNextLabel();
        // Next is only wired once the workflow has been checked here as well.
        Adapter.Next = Next;

        var viewTitle = Workflow.ViewTitle;
        if (viewTitle.HasValue())
        {
            Adapter.ViewTitle = viewTitle;
        }
    }
    
    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        
        if (Workflow == null)
            return;
        
        // Clearing the flag lets Next work again after the user comes back to this view.
        _hasNavigated = false;
        
        // The label and last-view flag are worked out again because CurrentView may have changed
        // since initialization.
        Adapter.UpdateRightNavigationBarButton(GetNextLabel(), Workflow.IsLastView(Workflow.CurrentView));
    }
    
    protected virtual string GetNextLabel()
    {
        // The last view shows Done, and every other view shows Next.
        return Workflow.IsLastView(Workflow.CurrentView) ? LocalizableStrings.MenuDone : LocalizableStrings.MenuNext;
    }
}
