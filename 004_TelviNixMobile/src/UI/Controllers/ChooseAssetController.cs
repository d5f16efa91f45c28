/*
 * Runs the choose-asset step of a key-field action by building a ChooseAssetComponentController
 * and filling its options with delegates that read and write the Action. InitializeAsync picks the
 * temp-tag setup when a temporary type tag was scanned, and the normal setup otherwise. The two
 * setups differ in which Action fields feed the component. Before moving on, BeforeNext may rename
 * the action, and ValidateNextAsync may cancel a make-bundle action and hand a pack request on
 * through AppData.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class ChooseAssetController : BaseActionController<IChooseAssetAdapter, KeyFieldAction, ChooseAssetController>
{
    private readonly LookupRepository lookupRepository;
    private ChooseAssetComponentController chooseAssetComponent;
    private readonly INavigationProvider navigationProvider;

    public ChooseAssetController(IChooseAssetAdapter adapter) : base(adapter)
    {
        lookupRepository = IoC.Resolve<LookupRepository>();
        navigationProvider = IoC.Resolve<INavigationProvider>();
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        // A non-default TemporaryTypeTagScanned selects the temp-tag flow, and the normal lookup
        // is skipped.
        if (Action.TemporaryTypeTagScanned != default)
        {
            await InitializeTempTagFlowAsync();
            return;
        }
        
        // Matches are loaded before the options are built, so PossibleAssets holds the loaded list
        // when it is read below. The same call is also passed in as the component's reload
        // delegate.
        await Action.ValidateAndLoadPossibleAssetMatches(this, true);

        chooseAssetComponent = new ChooseAssetComponentController(Adapter.ChooseAssetComponent, Adapter, new ChooseAssetOptions
        {
            AllowAddNew = true,
            AlwaysShowAddNew = Action.AlwaysShowAddNewOption,
            AllowPartialMatches = Action.AllowPartialMatches,
            AssetSearchResultFormatter = Action.AssetSearchResultFormatter,
            CanContinue = b => Adapter.CanContinue = b,
            ChooseAssetInstruction = Action.ChooseAssetInstruction,
            EntryType = Action.EntryType,
            GetSelectedAsset = () => Action.SelectedAsset,
            NoExactMatchFoundForLookupCriteria = Action.NoExactMatchFoundForLookupCriteria,
            PossibleAssets = Action.PossibleAssets,
            ProcessChosenAsset = Action.ProcessChosenAsset,
            RequiresAssetToBeFound = Action.RequiresAssetToBeFound,
            OnAddNewSelected = async adapter => await Action.OnAddNewSelected(adapter as IActionAdapter),
            OnAfterAddNewNavigateNext = Action.AfterAddNewNavigateNext ? Next : null,
            OnAssetChosen = OnAssetChosen,
            ValidAssetSelectionSpecifications = Action.ValidAssetSelectionSpecifications ?? Enumerable.Empty<ISpecification<AssetSearchResult>>(),
            ValidateAndLoadPossibleAssetMatches = () => Action.ValidateAndLoadPossibleAssetMatches(this, true)
        });

        await chooseAssetComponent.InitializeAsync();
    }

    /// <summary>
    /// Choosing an asset clears the tag, serial number and key fields, so the chosen asset replaces
    /// manual key data. A null choice clears only SelectedAsset.
    /// </summary>
    private void OnAssetChosen(AssetSearchResult asset)
    {
        Action.SelectedAsset = asset;

        if (asset != null)
        {
            Action.CurrentTag = null;
            Action.CurrentSerialNumber = null;
            Action.KeyFields.Clear();
        }
    }

    protected override void BeforeNext()
    {
        base.BeforeNext();

        // The override applies only to an Add or RefillRequired action with a selected asset. The
        // else branch clears it, so going back and clearing the choice restores the normal name.
        if (Action.SelectedAsset != null && Action.ActionId is (int)ActionType.Add or (int)ActionType.RefillRequired)
        {
            var newAction = lookupRepository.GetMobileActionById(28);
            Action.OverrideActionName = newAction?.Name;
        }
        else
        {
            Action.OverrideActionName = null;
        }
    }

    private async Task InitializeTempTagFlowAsync()
    {
        // In this flow the Action's SelectedAsset is the asset tied to the temp tag, and the
        // current possible assets become the old assets offered for merging.
        var oldAssetFromTempTag = Action.SelectedAsset;
        // A copy is taken, so later changes to the Action's list do not change the choices shown.
        var oldAssets = Action.PossibleAssets?.ToList() ?? [];
        // Actions that are not BaseAddNewAction never report a duplicate error and never have an
        // old asset selected.
        var hasDuplicateTempTagError = (Action as BaseAddNewAction)?.HasDuplicateTempTagError ?? false;

        chooseAssetComponent = new ChooseAssetComponentController(Adapter.ChooseAssetComponent, Adapter, new ChooseAssetOptions
        {
            IsTempTagFlow = true,
            AllowPartialMatches = Action.AllowPartialMatches,
            TempTagAsset = oldAssetFromTempTag,
            OldAssets = oldAssets,
            HasDuplicateTempTagError = hasDuplicateTempTagError,
            DuplicateTempTagErrorMessage = LocalizableStrings.DuplicateTempTagError,
            CanContinue = b => Adapter.CanContinue = b,
            GetSelectedOldAsset = () => (Action as BaseAddNewAction)?.SelectedOldAssetForMerge,
            OnOldAssetSelected = OnOldAssetSelected,
            OnAddNewSelected = async _ => await OnTempTagContinue(),
            OnAfterAddNewNavigateNext = Action.AfterAddNewNavigateNext ? Next : null,
            ValidAssetSelectionSpecifications = Action.ValidAssetSelectionSpecifications,
            AssetSearchResultFormatter = Action.AssetSearchResultFormatter
        });

        await chooseAssetComponent.InitializeAsync();
    }

    private void OnOldAssetSelected(AssetSearchResult asset)
    {
        // Only a BaseAddNewAction keeps the merge choice; for other actions the selection is not
        // stored.
        if (Action is BaseAddNewAction addNewAction)
        {
            addNewAction.SelectedOldAssetForMerge = asset;
        }
    }

    private Task<AssetSearchResult> OnTempTagContinue()
    {
        // This is empty to prevent crash when clicking ADD NEW button during temp tag flow.
        return Task.FromResult<AssetSearchResult>(null);
    }

    protected override async Task<bool> ValidateNextAsync()
    {
        // For a bundle that must become a pack, the request is stored under a key in AppData. The
        // action is cancelled, and false stops the normal Next step.
        if (Action is MakeBundleAction makeBundleAction && makeBundleAction.ShouldRedirectToPackAction)
        {
            IoC.Resolve<AppData>().Set("transferActionRequest", makeBundleAction.CreatePackRedirectRequest());
            WorkflowNavigation.CancelAction(Adapter);
            return false;
        }

        return await base.ValidateNextAsync();
    }
}
