using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.AssetSearchResultFormatters;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Base for actions that identify one asset by tag or serial number plus key fields (custom asset
/// info values), look it up on the server and let the user choose among the matches. The entered
/// values and the lookup results are kept in action data so they survive crash recovery.
/// </summary>
public abstract class KeyFieldAction : PersistedAction
{
    private const string KeyFieldsStateKey = "KeyFieldAction_KeyFields";
    private const string KeyFieldValidationValuesStateKey = "KeyFieldAction_KeyFieldValidationValues";
    private const string SerialNumberValidationEntryStateKey = "KeyFieldAction_SerialNumberValidationEntry";
    private const string EntryTypeStateKey = "KeyFieldAction_EntryType";
    private const string PossibleAssetsStateKey = "KeyFieldAction_PossibleAssets";
    private const string SelectedAssetStateKey = "KeyFieldAction_SelectedAsset";

    private readonly DeviceConfig deviceConfig;

    protected KeyFieldAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

        InitializeIfNotSet(KeyFieldsStateKey, new Dictionary<int, string>());
        InitializeIfNotSet(KeyFieldValidationValuesStateKey, new Dictionary<int, string>());
    }

    #region Entered values

    public ScannedItem CurrentTag
    {
        get => GetActionData(ActionDataType.CurrentTag);
        set => SetActionData(ActionDataType.CurrentTag, value);
    }

    public string CurrentSerialNumber
    {
        get => GetActionData(ActionDataType.CurrentSerialNumber);
        set => SetActionData(ActionDataType.CurrentSerialNumber, value);
    }

    /// <summary>
    /// How the asset was identified. Until it is set, a current tag means Tag and anything else
    /// SerialNumber.
    /// </summary>
    public AssetEntryType EntryType
    {
        get => HasActionData(EntryTypeStateKey)
            ? GetActionData<AssetEntryType>(EntryTypeStateKey)
            : CurrentTag.TagValueOrDefault().HasValue() ? AssetEntryType.Tag : AssetEntryType.SerialNumber;
        set => SetActionData(EntryTypeStateKey, value);
    }

    /// <summary>
    /// Key field values by custom asset info type id.
    /// </summary>
    public Dictionary<int, string> KeyFields => GetActionData<Dictionary<int, string>>(KeyFieldsStateKey);

    /// <summary>
    /// The second entry of each key field, made to validate the first one.
    /// </summary>
    public Dictionary<int, string> KeyFieldValidationValues => GetActionData<Dictionary<int, string>>(KeyFieldValidationValuesStateKey);

    /// <summary>
    /// The second entry of the serial number, made to validate the first one.
    /// </summary>
    public string SerialNumberValidationEntry
    {
        get => GetActionData<string>(SerialNumberValidationEntryStateKey);
        set => SetActionData(SerialNumberValidationEntryStateKey, value);
    }

    /// <summary>
    /// The serial numbers are compared ignoring case; without a validation entry there is nothing
    /// to differ.
    /// </summary>
    public bool ValidationEntryDiffersFromOriginalSerialNumber =>
        SerialNumberValidationEntry.HasValue() &&
        !string.Equals(SerialNumberValidationEntry, CurrentSerialNumber, StringComparison.OrdinalIgnoreCase);

    public string GetKeyFieldValue(int customAssetInfoTypeId)
    {
        return KeyFields.TryGetValue(customAssetInfoTypeId, out var value) ? value : null;
    }

    /// <summary>
    /// An empty value removes the key field.
    /// </summary>
    public void SetKeyFieldValue(int customAssetInfoTypeId, string value, bool saveCrashRecovery)
    {
        if (value.HasValue())
        {
            KeyFields[customAssetInfoTypeId] = value;
        }
        else
        {
            KeyFields.Remove(customAssetInfoTypeId);
        }

        if (saveCrashRecovery)
        {
            new ActionManager().SaveActionForCrashRecovery(this);
        }
    }

    public string GetKeyFieldValidationValue(int customAssetInfoTypeId)
    {
        return KeyFieldValidationValues.TryGetValue(customAssetInfoTypeId, out var value) ? value : null;
    }

    public void SetKeyFieldValidationValue(int customAssetInfoTypeId, string value)
    {
        if (value.HasValue())
        {
            KeyFieldValidationValues[customAssetInfoTypeId] = value;
        }
        else
        {
            KeyFieldValidationValues.Remove(customAssetInfoTypeId);
        }
    }

    /// <summary>
    /// Label and display value of each entered key field, for review screens.
    /// </summary>
    public List<(string, string)> GetKeyFieldLabelsAndDisplayValues()
    {
        var customAssetInfoTypeRepository = IoC.Resolve<ICustomAssetInfoTypeRepository>();
        return KeyFields
            .Select(kf => (customAssetInfoTypeRepository.Get(kf.Key)?.Name ?? kf.Key.ToString(), GetDisplayValueForKeyField(kf.Key, kf.Value)))
            .ToList();
    }

    /// <summary>
    /// The serial number the user entered, or else the one of the chosen asset.
    /// </summary>
    public string GetProposedSerialNumber()
    {
        return CurrentSerialNumber.HasValue() ? CurrentSerialNumber : SelectedAsset?.SerialNumber;
    }

    #endregion

    #region Lookup

    public List<AssetSearchResult> PossibleAssets
    {
        get => GetActionData<List<AssetSearchResult>>(PossibleAssetsStateKey);
        set => SetActionData(PossibleAssetsStateKey, value);
    }

    /// <summary>
    /// Setting the asset copies its details (product code, ownership, owner holder) to the action.
    /// </summary>
    public AssetSearchResult SelectedAsset
    {
        get => GetActionData<AssetSearchResult>(SelectedAssetStateKey);
        set
        {
            SetActionData(SelectedAssetStateKey, value);
            SetSelectedAssetActionDetails(value);
            AfterSelectedAssetSet(value);
        }
    }

    /// <summary>
    /// Called after SelectedAsset changed, so an action can read more from the chosen asset.
    /// </summary>
    protected virtual void AfterSelectedAssetSet(AssetSearchResult selectedAsset)
    {
    }

    /// <summary>
    /// Copies the product code, ownership and owner holder of the asset to the action data.
    /// Nothing is changed for a null asset.
    /// </summary>
    protected void SetSelectedAssetActionDetails(AssetSearchResult asset)
    {
        if (asset == null)
        {
            return;
        }

        if (asset.ProductCodeId > 0)
        {
            SetActionData(ActionDataType.ProductCode, IoC.Resolve<ProductCodeRepository>().Get(asset.ProductCodeId));
        }

        if (asset.OwnershipId.HasValue)
        {
            SetActionData(ActionDataType.Ownership, IoC.Resolve<OwnershipRepository>().Get(asset.OwnershipId.Value));
        }

        if (asset.OwnerHolderId.HasValue)
        {
            SetActionData(ActionDataType.OwnerHolder, IoC.Resolve<HolderRepository>().Get(asset.OwnerHolderId.Value));
        }
    }

    /// <summary>
    /// True when none of the possible assets carries exactly the entered tag (tag entry) or serial
    /// number (serial entry).
    /// </summary>
    public bool NoExactMatchFoundForLookupCriteria()
    {
        var possibleAssets = PossibleAssets ?? [];
        if (EntryType == AssetEntryType.Tag)
        {
            var tag = CurrentTag.TagValueOrDefault();
            return possibleAssets.None(a => a.Tag.HasValue() && a.Tag.AreEqualWhenScrubbed(tag));
        }

        return possibleAssets.None(a => a.SerialNumber.HasValue() && a.SerialNumber.AreEqualWhenScrubbed(CurrentSerialNumber));
    }

    /// <summary>
    /// Looks the asset up by the entered tag (or else serial number) and key fields. A single
    /// match without a server message is selected straight away unless possible assets are
    /// always shown; otherwise the matches are kept for the user to choose. Returns false when the
    /// lookup could not be made or a required asset was not found.
    /// </summary>
    public async Task<bool> ValidateAndLoadPossibleAssetMatches<TAdapter>(IController<TAdapter> controller, bool showAssetAlerts)
        where TAdapter : IAdapter
    {
        var adapter = controller.Adapter;
        if (controller.IsOffline())
        {
            await adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkOffline);
            return false;
        }

        try
        {
            adapter.ShowProgressIndicator();

            var searchResponse = await SearchForAsset(CurrentTag.TagValueOrDefault(), CurrentSerialNumber, KeyFields);
            if (searchResponse.IsInvalid)
            {
                await adapter.ShowErrorMessageAsync(searchResponse.ServerErrorOr(LocalizableStrings.UnknownAddNewValidationError));
                return false;
            }

            var possibleMatches = searchResponse.Data ?? [];
            if (RequiresAssetToBeFound && possibleMatches.None())
            {
                var tag = CurrentTag.TagValueOrDefault();
                var warningMessage = tag.HasValue()
                    ? LocalizableStrings.AssetNotFoundWithTrackingNumber.FormatUsing(tag)
                    : LocalizableStrings.AssetNotFoundWithSerialNumber.FormatUsing(CurrentSerialNumber);

                await adapter.ShowErrorMessageAsync(warningMessage, LocalizableStrings.AssetNotFoundErrorTitle);
                return false;
            }

            if (!AlwaysShowPossibleAssets && possibleMatches.HasSingleItem() && possibleMatches.Single().ServerMessage.DoesNotHaveValue())
            {
                PossibleAssets = null;
                SelectedAsset = possibleMatches.Single();
            }
            else
            {
                PossibleAssets = possibleMatches.HasItems() ? possibleMatches : null;
                SelectedAsset = null;
            }

            if (showAssetAlerts)
            {
                await IoC.Resolve<AssetAlertDisplayService>().ProcessAlerts(adapter, PossibleAssets);
            }

            return true;
        }
        finally
        {
            adapter.DismissProgressIndicator();
        }
    }

    /// <summary>
    /// After the key fields were entered again: true when the serial number and key field values
    /// do not identify an asset other than the chosen one, so the action can keep them.
    /// </summary>
    public async Task<bool> ValuesDoNotMatchExistingAsset<TAdapter>(string serialNumber, Dictionary<int, string> keyFieldValues, IController<TAdapter> controller)
        where TAdapter : IAdapter
    {
        var adapter = controller.Adapter;
        if (controller.IsOffline())
        {
            await adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkOffline);
            return false;
        }

        try
        {
            adapter.ShowProgressIndicator();

            var searchResponse = await SearchForAsset(CurrentTag.TagValueOrDefault(), serialNumber, keyFieldValues);
            if (searchResponse.IsInvalid)
            {
                await adapter.ShowErrorMessageAsync(searchResponse.ServerErrorOr(LocalizableStrings.UnknownAddNewValidationError));
                return false;
            }

            var otherAsset = (searchResponse.Data ?? []).FirstOrDefault(a => a.TId != SelectedAsset?.TId);
            if (otherAsset != null)
            {
                await adapter.ShowErrorMessageAsync(LocalizableStrings.AssetAlreadyFoundMessage);
                return false;
            }

            return true;
        }
        finally
        {
            adapter.DismissProgressIndicator();
        }
    }

    /// <summary>
    /// The serial number and key fields proposed for the asset must not identify another asset.
    /// </summary>
    public Task<bool> ProposedSerialNumberAndKeyFieldsAreUnique<TAdapter>(IController<TAdapter> controller)
        where TAdapter : IAdapter
    {
        return ValuesDoNotMatchExistingAsset(GetProposedSerialNumber(), KeyFields, controller);
    }

    /// <summary>
    /// True when no other asset carries the tag; otherwise the user is told the barcode is in
    /// use. Without a tag, or offline, there is nothing to check here.
    /// </summary>
    public async Task<bool> ValidateTagDoesNotExist<TAdapter>(IController<TAdapter> controller, string tag)
        where TAdapter : IAdapter
    {
        if (tag.DoesNotHaveValue() || controller.IsOffline())
        {
            return true;
        }

        var adapter = controller.Adapter;
        var searchResponse = await IoC.Resolve<AssetsSearchService>().SearchByTagForAction(ActionId, tag, false);
        if (searchResponse.IsInvalid)
        {
            await adapter.ShowErrorMessageAsync(searchResponse.ServerErrorOr(LocalizableStrings.UnknownAddNewValidationError));
            return false;
        }

        if ((searchResponse.Data ?? []).Any(a => a.TId != SelectedAsset?.TId))
        {
            await adapter.ShowErrorMessageAsync(LocalizableStrings.BarcodeAlreadyUsed);
            return false;
        }

        return true;
    }

    private Task<ApiResponse<List<AssetSearchResult>>> SearchForAsset(string tag, string serialNumber, Dictionary<int, string> keyFields)
    {
        var assetsSearchService = IoC.Resolve<AssetsSearchService>();
        return tag.HasValue()
            ? assetsSearchService.SearchByTagForAction(ActionId, tag, SupportsContainers, keyFields)
            : assetsSearchService.SearchBySerialForAction(ActionId, SupportsContainers, serialNumber, keyFields);
    }

    #endregion

    #region Behaviour of the subclasses

    public virtual bool RequiresAssetToBeFound => false;

    public virtual bool AllowPartialMatches => !deviceConfig.DisablePartialMatchingOnKeyIdentifiersDuringAddNew;

    public virtual bool MustScanTag => false;

    public abstract string ChooseAssetInstruction { get; }

    /// <summary>
    /// Whether this action's sub type looks the asset up by its key fields.
    /// </summary>
    public virtual bool ActionSubTypeUsesKeyField => false;

    public virtual bool AlwaysShowPossibleAssets => false;

    public virtual bool AlwaysShowAddNewOption => false;

    public virtual bool AfterAddNewNavigateNext => true;

    /// <summary>
    /// The choose-asset step (which runs the lookup) is shown for sub types that look the asset up.
    /// </summary>
    public virtual bool IsAssetChoiceNeeded => ActionSubTypeUsesKeyField;

    /// <summary>
    /// Key fields are entered when the sub type uses them and the lookup has not found an asset.
    /// </summary>
    public virtual bool IsKeyFieldEntryNeeded => ActionSubTypeUsesKeyField && SelectedAsset == null && PossibleAssets.None();

    public virtual bool SupportsRegularAssets => true;

    public virtual bool SupportsContainers => false;

    public virtual bool SupportsBundles => false;

    public virtual bool SupportsPacks => false;

    public virtual bool SupportsBulkTanks => false;

    public virtual string CannotEditRegularAssetMessage => null;

    public virtual IAssetSearchResultFormatter AssetSearchResultFormatter => new NoOpAssetSearchResultFormatter();

    public virtual IEnumerable<ISpecification<AssetSearchResult>> ValidAssetSelectionSpecifications =>
        new ISpecification<AssetSearchResult>[] { new IsAssetCompatibleWithKeyFieldActionSpecification(this) };

    /// <summary>
    /// Runs when the user picks an asset; false keeps the user on the choice.
    /// </summary>
    public virtual Task<bool> ProcessChosenAsset(IAdapter adapter, AssetSearchResult asset) => Task.FromResult(true);

    /// <summary>
    /// Choosing "add new" means no existing asset is used.
    /// </summary>
    public virtual Task<AssetSearchResult> OnAddNewSelected(IActionAdapter adapter)
    {
        SelectedAsset = null;
        return Task.FromResult<AssetSearchResult>(null);
    }

    #endregion

    public override bool CanNavigateTo(WorkflowStep step)
    {
        if (!base.CanNavigateTo(step))
        {
            return false;
        }

        if (ViewOrReferenceViewIs(step, MobileViews.ChooseAsset))
        {
            return IsAssetChoiceNeeded;
        }

        if (ViewOrReferenceViewIs(step, MobileViews.EnterKeyFields))
        {
            return IsKeyFieldEntryNeeded;
        }

        return true;
    }
}
