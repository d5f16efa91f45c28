using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Base for one step of a workflow action: wires Next and Previous into the screen, validates the
/// step, completes the action on its last step and moves through the workflow.
/// </summary>
public abstract class BaseActionController<TAdapter, TAction, T> : BaseController<TAdapter, T>, IActionController
    where TAdapter : class, IActionAdapter
    where TAction : class, IAction
    where T : BaseActionController<TAdapter, TAction, T>
{
    private bool hasNavigated;

    protected BaseActionController(TAdapter adapter) : base(adapter)
    {
    }

    /// <summary>
    /// The action the screen belongs to, or null when the screen holds another kind of action.
    /// </summary>
    protected TAction Action => Adapter?.Action as TAction;

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Initialize();
    }

    /// <summary>
    /// Runs once the base initialization is done; overrides call base first so Next, Previous and
    /// the labels are in place.
    /// </summary>
    protected virtual void Initialize()
    {
        Adapter.ActionName = Action?.ActionName;
        Adapter.Next = Next;
        Adapter.Previous = Previous;
        Adapter.SaveCrashRecovery = () => SaveCrashRecovery();
        Adapter.NextLabel = GetNextLabel();
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();

        // The screen is shown again, so Next may run again.
        hasNavigated = false;

        Refresh();
    }

    /// <summary>
    /// Runs each time the screen is shown again; the last step can change with the action's data.
    /// </summary>
    protected virtual void Refresh()
    {
        Adapter.NextLabel = GetNextLabel();
    }

    protected virtual string GetNextLabel()
    {
        if (Action?.CurrentStep == null || !Action.IsLastView(Action.CurrentStep))
        {
            return LocalizableStrings.MenuNext;
        }

        return Action.LastViewMenuLabelIsSave ? LocalizableStrings.MenuSave : LocalizableStrings.MenuDone;
    }

    /// <summary>
    /// Validates the step, runs the before-next hooks, completes the action on its last step and
    /// moves to the next step. Taps after navigation are ignored until the screen is shown again.
    /// </summary>
    protected async Task Next()
    {
        if (hasNavigated)
            return;

        if (!ValidateNext() || !await ValidateNextAsync())
            return;

        var isLastView = Action.IsLastView(Action.CurrentStep);

        if (isLastView && !await Action.ValidateSave(Adapter))
            return;

        BeforeNext();
        await BeforeNextAsync();

        hasNavigated = true;

        if (isLastView)
        {
            await CompleteAction();
        }

        WorkflowNavigation.NavigateToNext(Adapter);
    }

    /// <summary>
    /// Goes back one step; on the first step the action asks whether it may be cancelled.
    /// </summary>
    protected async Task Previous()
    {
        if (Action.IsFirstView(Action.CurrentStep) && !await Action.ValidateCancel(Adapter))
            return;

        WorkflowNavigation.NavigateToPrevious(Adapter);
    }

    private async Task CompleteAction()
    {
        await Adapter.ShowProgressIndicatorFor(async () =>
            await Action.OnCompleted(AuthenticationSession, ServerConfig));

        if (Action.CompletedSound != null)
        {
            Adapter.PlaySound(Action.CompletedSound.Value);
        }

        if (Action.CompletedMessage.HasValue())
        {
            Adapter.ShowToast(Action.CompletedMessage);
        }
    }

    protected virtual bool ValidateNext()
    {
        return true;
    }

    protected virtual Task<bool> ValidateNextAsync()
    {
        return Task.FromResult(true);
    }

    protected virtual void BeforeNext()
    {
    }

    protected virtual Task BeforeNextAsync()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Saves the action with assets and order items that are not on it yet. Nothing is saved for an
    /// action that is not persisted or is already saved.
    /// </summary>
    protected void SaveCrashRecovery(IEnumerable<AssetEntry> unsavedAssets, IEnumerable<OrderItem> unsavedOrderItems)
    {
        if (Adapter?.Action is not PersistedAction persistedAction || persistedAction.IsSaved)
            return;

        new ActionManager().SaveActionForCrashRecovery(persistedAction, unsavedAssets, unsavedOrderItems);
    }

    /// <summary>
    /// RFID scans read while multiple scanning is on arrive in bursts, so their alerts are skipped.
    /// </summary>
    protected bool ShouldSkipAssetAlerts(TagType tagType)
    {
        return tagType == TagType.Rfid && Adapter.AcceptRfidScans == RfidScanAcceptance.MultipleScan;
    }

    /// <summary>
    /// Pauses this action and starts the child action with the given assets. The child's result is
    /// handed back when the paused action is resumed.
    /// </summary>
    public void StartChildAction(int actionId, List<AssetEntry> assets, bool syncImmediately = false,
        System.Action<TransferActionRequest> configureTransferRequest = null)
    {
        var parentAction = Adapter.Action;
        var request = new TransferActionRequest
        {
            ActionId = actionId,
            Assets = assets,
            ParentActionId = parentAction.ActionId,
            SyncImmediately = syncImmediately
        };
        configureTransferRequest?.Invoke(request);

        IoC.Resolve<UnfinishedActionStack>().Push(new UnfinishedAction
        {
            DataVersion = UnfinishedAction.CurrentDataVersion,
            ActionState = parentAction.State,
            CurrentView = parentAction.CurrentStep.View,
            CurrentDynamicForm = parentAction.CurrentStep.DynamicForm
        });
        IoC.Resolve<AppData>().Set(AppDataKeys.TransferActionRequest, request);

        // The action is only paused: it is closed without being cancelled.
        AppData.CurrentAction = null;
        IoC.Resolve<INavigationProvider>().FinishAction(Adapter);
    }

    /// <summary>
    /// Starts a child action of the given type with no assets; saveAssets makes the child sync at
    /// once so its saved assets come back to this action.
    /// </summary>
    protected void StartChildAction(ActionType actionType, bool saveAssets = false)
    {
        StartChildAction((int)actionType, null, saveAssets);
    }

    /// <summary>
    /// Lets the user pick one of the assets, or "another" asset (a null item) shown with
    /// noItemSecondaryText. Closing the list cancels the selection.
    /// </summary>
    public async Task<Selection<AssetEntry>> SelectAsset(IEnumerable<AssetEntry> eligibleAssets, string noItemSecondaryText)
    {
        var searchOptions = new SearchOptions
        {
            HideSearch = true,
            NoneItemText = LocalizableStrings.ChooseAnotherButton,
            NoneItemSecondaryText = noItemSecondaryText,
            SearchType = SearchType.CustomList,
            Items = eligibleAssets.Cast<ISelectableItem>().ToList()
        };

        var searchResult = await IoC.Resolve<INavigationProvider>()
            .ShowModalAsync<ISearchResult>(Adapter, MobileViews.SearchableList, searchOptions) as SearchItem;

        if (searchResult == null)
            return Selection<AssetEntry>.SelectionCanceled();

        return Selection<AssetEntry>.SelectionMade(searchResult.IsNoneItem ? null : searchResult.RawObject as AssetEntry);
    }
}
