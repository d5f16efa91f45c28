/*
 * Drives the asset-choice component: it fills the component adapter with candidate assets and
 * wires its callbacks back to delegates in ChooseAssetOptions, so the owning screen keeps the real
 * selection state. InitializeAsync must run first and picks one of two setups, the normal list of
 * possible matches or the temp-tag flow that lists old assets for merging. In both setups, each
 * user action is reported to the owner through an options callback. The controller then asks the
 * owner, through GetSelectedAsset or GetSelectedOldAsset, whether a selection exists, and passes
 * that answer to CanContinue.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.AssetSearchResultFormatters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class ChooseAssetComponentController : BaseComponentController<IChooseAssetComponentAdapter, IAdapter>
{
    private readonly INavigationProvider navigationProvider;
    private readonly ChooseAssetOptions options;
    private readonly DeviceConfig deviceConfig;

    public ChooseAssetComponentController(IChooseAssetComponentAdapter adapter, IAdapter parentAdapter, ChooseAssetOptions options) : base(adapter, parentAdapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        this.options = options;
    }

    public async Task InitializeAsync()
    {
        // Cleared first so an instruction from an earlier setup does not stay visible if the
        // temp-tag branch returns early.
        Adapter.Instruction = null;

        if (options.IsTempTagFlow)
        {
            await InitializeTempTagFlowAsync();
            return;
        }
        
        // Matches are loaded only when the caller supplied none, so a prefilled list is shown as
        // it is.
        if (options.PossibleAssets.None())
        {
            await options.ValidateAndLoadPossibleAssetMatches();
        }

        // Ensures a list exists, because AddNew later calls RemoveAll and Add on it.
        options.PossibleAssets ??= [];
        
        Adapter.AssetSelected = AssetSelected;
        Adapter.ShowAssetDetails = ShowAssetDetails;
        Adapter.ValidateAssetSelection = async asset => await ValidateAssetSelection(asset);
        Adapter.AllowToggleDeselection = false;

        // Add New needs AllowAddNew. After that, either AlwaysShowAddNew is set, or there is no
        // exact match (or the device config allows adding on an exact match) and no asset is
        // required. Example: AllowAddNew true, AlwaysShowAddNew false, an exact match found, the
        // device flag false: the Add New handler is not wired.
        if (options.AllowAddNew && (options.AlwaysShowAddNew || options.AllowAddNew && (options.NoExactMatchFoundForLookupCriteria() || deviceConfig.AllowAddNewOnExactMatchFoundForLookupCriteria) && !options.RequiresAssetToBeFound))
        {
            Adapter.AddNew = AddNew;
        }
        
        Adapter.AssetFormatter = options.AssetSearchResultFormatter ?? new NoOpAssetSearchResultFormatter();
        Adapter.AssetChoices = options.PossibleAssets;
        Adapter.SelectedAsset = options.GetSelectedAsset?.Invoke();
        Adapter.Instruction = options.ChooseAssetInstruction;
        // The initial state comes from the owner's getter and not from AssetChoices, so a
        // preselected asset can enable Continue at once.
        options.CanContinue?.Invoke(options.GetSelectedAsset?.Invoke() != null);
    }

    /// <summary>
    /// Lets the owner create or pick an asset, then merges it into the list and selects it. The
    /// follow-up navigation delegate runs even when no asset came back.
    /// </summary>
    private async Task AddNew()
    {
        AssetSearchResult addedAsset = null;
     
        if (options.OnAddNewSelected != null)
        {
            addedAsset = await options.OnAddNewSelected(ParentAdapter);
        
            //We may have potentially chosen an Asset that already exists in the list of possible assets. If it does, remove it before adding it back in so that the user does not see a duplicate.
            if (addedAsset != null)
            {
                // Entries with the same TId are removed first, so the returned asset replaces any
                // stale copy instead of showing twice.
                options.PossibleAssets.RemoveAll(a => a.TId == addedAsset.TId);
                options.OnAssetChosen?.Invoke(addedAsset);
                
                // The Contains check uses the list's equality and guards against adding the same
                // instance a second time.
                if(!options.PossibleAssets.Contains(addedAsset))
                {
                    options.PossibleAssets.Add(addedAsset);
                }
                
                // The choices are reassigned after the list changes so the adapter sees the new
                // entry.
                Adapter.AssetChoices = options.PossibleAssets;
                Adapter.SelectedAsset = addedAsset;
                options.CanContinue?.Invoke(options.GetSelectedAsset?.Invoke() != null);
            }
        }

        if (options.OnAfterAddNewNavigateNext != null)
        {
            await options.OnAfterAddNewNavigateNext();
        }
    }

    /// <summary>
    /// Continue is recalculated from the owner's getter after the owner has recorded the choice, so
    /// the owner's state decides.
    /// </summary>
    private void AssetSelected(AssetSearchResult asset)
    {
        options.OnAssetChosen?.Invoke(asset);
        options.CanContinue?.Invoke(options.GetSelectedAsset?.Invoke() != null);
    }

    private void ShowAssetDetails(int assetId)
    {
        // This local hides the options field within this method only.
        var options = new AssetDetailsOptions
        {
            AssetSearchParam = new AssetSearchParam
            {
                AssetId = assetId
            }
        };
        
        navigationProvider.ShowModal(ParentAdapter, MobileViews.AssetDetails, options);
    }

    /// <summary>
    /// Specifications run in order. The first invalid one shows an error and stops the check. A
    /// discretionary message asks the user to confirm, and declining rejects the asset. If every
    /// check passes, ProcessChosenAsset decides, and the result is true when it is not set.
    /// </summary>
    private async Task<bool> ValidateAssetSelection(AssetSearchResult assetSearchResult)
    {
        foreach (var specification in options.ValidAssetSelectionSpecifications ?? Enumerable.Empty<ISpecification<AssetSearchResult>>())
        {
            var validationResult = specification.IsSatisfiedBy(assetSearchResult);
            
            if (validationResult.IsInvalid)
            {
                await ParentAdapter.ShowErrorMessageAsync(validationResult.ErrorMessage, LocalizableStrings.InvalidSelectionTitle);
                return false;
            }
            
            if (validationResult.IsErrorMessageDiscretionary && validationResult.ErrorMessage.HasValue())
            {
                if (!await ParentAdapter.ConfirmAsync(LocalizableStrings.AddAssetTitle, validationResult.ErrorMessage, LocalizableStrings.Add, LocalizableStrings.DontAdd))
                {
                    return false;
                }
            }
        }

        return await (options.ProcessChosenAsset?.Invoke(ParentAdapter, assetSearchResult) ?? Task.FromResult(true));
    }

    private async Task InitializeTempTagFlowAsync()
    {
        Adapter.IsTempTagFlow = true;
        Adapter.ShowAssetDetails = ShowAssetDetails;
        Adapter.AssetFormatter = options.AssetSearchResultFormatter ?? new NoOpAssetSearchResultFormatter();

        // With a duplicate temp tag, the component shows only the error, with no choices and Add
        // New disabled, and blocks Continue.
        if (options.HasDuplicateTempTagError)
        {
            Adapter.ErrorMessage = options.DuplicateTempTagErrorMessage;
            Adapter.TempTagAsset = null;
            Adapter.AssetChoices = new List<AssetSearchResult>();
            Adapter.AddNewEnabled = false;
            options.CanContinue?.Invoke(false);
            
            return;
        }

        Adapter.Instruction = GetTempTagInstructionText();
        Adapter.TempTagAsset = options.TempTagAsset;
        // Unlike the normal flow, a chosen old asset can be tapped again to deselect it.
        Adapter.AllowToggleDeselection = true;
        Adapter.AssetChoices = options.OldAssets ?? [];
        Adapter.AssetSelected = OldAssetSelected;
        Adapter.ValidateAssetSelection = async asset => await ValidateAssetSelection(asset);
        Adapter.SelectedAsset = options.GetSelectedOldAsset?.Invoke();
        Adapter.ActionButtonText = GetTempTagButtonText();
        Adapter.OldAssetsHeaderText = GetOldAssetsHeaderText();
        // In this flow the Add New button runs TempTagContinue; its label comes from
        // GetTempTagButtonText.
        Adapter.AddNew = TempTagContinue;
        
        UpdateCanContinueForTempTagFlow();
    }

    /// <summary>
    /// Recalculates Continue and the Add New button after each change to the old-asset selection.
    /// </summary>
    private void UpdateCanContinueForTempTagFlow()
    {
        if (options.HasDuplicateTempTagError)
        {
            options.CanContinue?.Invoke(false);
            Adapter.AddNewEnabled = false;
            
            return;
        }
        
        var hasOldMatches = options.OldAssets?.Any() == true;
        var hasSelectedOldAsset = options.GetSelectedOldAsset?.Invoke() != null;
        // Continue is allowed when an old asset is chosen or there are none to choose. Example:
        // two old assets and none selected gives false; selecting one gives true.
        var canAddNew = hasSelectedOldAsset || !hasOldMatches;

        options.CanContinue?.Invoke(canAddNew);

        // The Add New button is offered only while old matches exist, none is selected and partial
        // matches are allowed. Selecting an old asset therefore disables it again.
        var showAddNewButton = options.AllowPartialMatches && !options.HasDuplicateTempTagError && hasOldMatches && !hasSelectedOldAsset;
        Adapter.AddNewEnabled = showAddNewButton;
    }
    
    private string GetTempTagButtonText() =>
        options.TempTagAsset == null
            ? LocalizableStrings.ButtonAddNew
            : LocalizableStrings.ButtonUpdateTemporaryTaggedAsset;

    private string GetTempTagInstructionText() =>
        options.TempTagAsset == null
            ? LocalizableStrings.TempTagChooseAssetInstructionAddNew
            : LocalizableStrings.TempTagChooseAssetInstruction;

    private string GetOldAssetsHeaderText() =>
        options.AllowPartialMatches
            ? LocalizableStrings.OldAssetsHeader
            : LocalizableStrings.OldAssetsHeaderRequired;

    private void OldAssetSelected(AssetSearchResult asset)
    {
        options.OnOldAssetSelected?.Invoke(asset);
        UpdateCanContinueForTempTagFlow();
    }

    /// <summary>
    /// Unlike AddNew, any asset returned by OnAddNewSelected is ignored, and nothing in the list
    /// changes.
    /// </summary>
    private async Task TempTagContinue()
    {
        if (options.OnAddNewSelected != null)
        {
            await options.OnAddNewSelected(ParentAdapter);
        }

        if (options.OnAfterAddNewNavigateNext != null)
        {
            await options.OnAfterAddNewNavigateNext();
        }
    }
}
