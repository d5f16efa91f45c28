using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Standard maintenance's step after the assets (ISelectSubActionsAdapter): the sub-actions done to them, which the
/// confirmation lists and the maintenance record carries. The options are the action's sub-actions, those of a group
/// as one option whose sub-actions EditSubActionGroupController ticks. With none chosen (the assets step clears them
/// when the assets change), the sub-actions that the rules flag every asset for start chosen; a sub-action that flags
/// assets but is not chosen is warned about.
/// </summary>
public class SelectSubActionsController : BaseActionController<ISelectSubActionsAdapter, PersistedAction, SelectSubActionsController>
{
    private readonly INavigationProvider navigationProvider;
    private readonly SubActionRepository subActionRepository;
    private List<SubActionOption> options;

    public SelectSubActionsController(ISelectSubActionsAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        subActionRepository = IoC.Resolve<SubActionRepository>();
    }

    protected override void Initialize()
    {
        base.Initialize();
        options = subActionRepository.GetAll()
            .Where(sa => sa.ActionId == Action.ComputedActionId)
            .ToSubActionOptions(Action)
            .OrderBy(option => option.SortOrder)
            .ThenBy(option => option.Name)
            .ToList();

        if (Action.SelectedSubActions.None())
        {
            Action.SelectedSubActions.AddRange(Action.GetSubActionsForFlaggedAssets());
        }

        Adapter.OptionSelectionChanged = OptionSelectionChanged;
        Adapter.EditSubActionGroup = EditSubActionGroup;
        ShowOptions();
    }

    private void OptionSelectionChanged(SubActionOption option)
    {
        EditSubActionGroupController.OptionSelectionChanged(option);
        ShowOptions();
    }

    private async Task EditSubActionGroup(SubActionOption group)
    {
        await navigationProvider.ShowModalAsync(Adapter, MobileViews.EditSubActionGroup, new EditSubActionGroupOptions
        {
            AvailableOptions = group.ChildOptions,
            InitialSelections = Action.SelectedSubActions.ToList()
        });
        ShowOptions();
    }

    private void ShowOptions()
    {
        Adapter.SubActionOptions = options;
        var flaggedNotChosen = options.SelectMany(option => option.ChildOptions.Any() ? option.ChildOptions : [option])
            .Where(option => option.FlaggedAssetQuantityString != null)
            .Select(option => option.Name)
            .ToList();
        Adapter.WarningMessage = flaggedNotChosen.Any() ? LocalizableStrings.FlaggedForMaintenanceNoteX0.FormatUsing(string.Join(", ", flaggedNotChosen)) : null;
        SaveCrashRecovery();
    }
}
