using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Base for making or updating a bundle or a pack: an asset that holds a number of other assets
/// and carries up to four valves.
/// </summary>
public abstract class BaseMakeBundleOrPackAction : BaseAddNewAction
{
    private const string ValvesStateKey = "BaseMakeBundleOrPackAction_Valves";

    private readonly DeviceConfig deviceConfig;

    protected BaseMakeBundleOrPackAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

        InitializeIfNotSet(ValvesStateKey, new List<ValveEntry>());
    }

    /// <summary>
    /// The custom asset info type that holds the number of contained assets.
    /// </summary>
    public abstract int ContainedAssetQuantityCustomAssetInfoTypeId { get; }

    public abstract string ContainedAssetQuantity { get; set; }

    public List<ValveEntry> Valves
    {
        get => GetActionData<List<ValveEntry>>(ValvesStateKey);
        set => SetActionData(ValvesStateKey, value);
    }

    /// <summary>
    /// A valve is invalid only when its type is set and not one of the valid types.
    /// </summary>
    public bool AllValvesAreValid => Valves.All(v => !v.HasInvalidValveType);

    /// <summary>
    /// Existing bundles and packs are looked up when the device adds assets with lookup.
    /// </summary>
    public override bool ActionSubTypeUsesKeyField => deviceConfig.AddNewModeTAMobile7 == TAMobile7AddNewModes.GenericWithLookup;

    /// <summary>
    /// Only bundles and packs can be edited by these actions.
    /// </summary>
    public override bool SupportsRegularAssets => false;

    /// <summary>
    /// The valves of a chosen bundle or pack are taken over so they can be edited.
    /// </summary>
    protected override void AfterSelectedAssetSet(AssetSearchResult selectedAsset)
    {
        base.AfterSelectedAssetSet(selectedAsset);

        if (selectedAsset?.CustomAssetInfoProperties != null)
        {
            Valves = new ValveEntryMapper().CreateValveEntriesFrom(selectedAsset).ToList();
        }
    }

    /// <summary>
    /// One dynamic form entry for each mapped field of each valve, sent with the record.
    /// </summary>
    public DynamicFormEntry[] CreateValveDynamicFormEntries()
    {
        return new ValveEntryMapper().CreateValveDynamicFormEntriesFor(this);
    }
}
