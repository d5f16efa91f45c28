using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Adds a new asset, or edits an existing one found by its key identifiers. The created assets
/// are the action's result, so a parent action can take them over (see AddAssets).
/// </summary>
public class AddNewAction : BaseAddNewAction
{
    private const string AdditionalCustomAssetInfoFieldsStateKey = "AddNewAction_AdditionalCustomAssetInfoFields";
    private const string IsSecondaryAddNewStateKey = "AddNewAction_IsSecondaryAddNew";

    private readonly AssetsService assetsService;
    private readonly IPreferencesManager preferencesManager;

    public AddNewAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        assetsService = IoC.Resolve<AssetsService>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();

        InitializeIfNotSet(AdditionalCustomAssetInfoFieldsStateKey, new Dictionary<int, string>());
    }

    /// <summary>
    /// Custom asset info values collected besides the key fields, by custom asset info type id.
    /// </summary>
    public Dictionary<int, string> AdditionalCustomAssetInfoFields => GetActionData<Dictionary<int, string>>(AdditionalCustomAssetInfoFieldsStateKey);

    /// <summary>
    /// Set when the asset is added from within another action; its location is then left as is.
    /// </summary>
    public bool IsSecondaryAddNew
    {
        get => GetActionData<bool>(IsSecondaryAddNewStateKey);
        set => SetActionData(IsSecondaryAddNewStateKey, value);
    }

    public string GetAdditionalCustomAssetInfoValue(int customAssetInfoTypeId)
    {
        return AdditionalCustomAssetInfoFields.TryGetValue(customAssetInfoTypeId, out var value) ? value : null;
    }

    /// <summary>
    /// An empty value removes the field.
    /// </summary>
    public void SetAdditionalCustomAssetInfoValue(int customAssetInfoTypeId, string value)
    {
        if (value.HasValue())
        {
            AdditionalCustomAssetInfoFields[customAssetInfoTypeId] = value;
        }
        else
        {
            AdditionalCustomAssetInfoFields.Remove(customAssetInfoTypeId);
        }
    }

    /// <summary>
    /// Only the lookup sub type finds existing assets by their key fields.
    /// </summary>
    public override bool ActionSubTypeUsesKeyField => SubType == ActionSubType.AddNewGenericWithLookup;

    /// <summary>
    /// The created or updated assets become the result data handed back to a parent action.
    /// </summary>
    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        var locationId = preferencesManager.AuthenticationSession.DefaultLocationTId.GetValueOrDefault();
        ActionResultData = await assetsService.CreateAddNewRecord(this, locationId);
    }

    /// <summary>
    /// Child action result handler: puts the assets saved by an add-new child action on the parent,
    /// in place of the entries for the same assets.
    /// </summary>
    public static Task AddAssets(PersistedAction parentAction, IAdapter adapter, ChildActionResult lastActionResult)
    {
        if (lastActionResult.GetRawObject<List<ItemEntryResult>>() is not { } results || results.None())
        {
            return Task.CompletedTask;
        }

        var assets = results.Select(r => r.Asset).Where(a => a != null).ToList();
        foreach (var asset in assets)
        {
            parentAction.RemoveAssetsMatching(ae => ae.Matches(asset.AssetId, asset.TagForDisplay, asset.SerialNumber));
            parentAction.AddAssetToHead(asset);
        }

        if (assets.Any())
        {
            adapter.PlaySound(Sound.OperationCompleted);
        }

        return Task.CompletedTask;
    }
}
