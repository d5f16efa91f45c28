/*
 * Keeps the working record of one mobile action and derives workflow, counts and validation from
 * it. Entered items (scanned assets, containers, not-scanned assets, hard goods, service items)
 * live in an ActionState, and free-form action data goes through an ActionStateCache over that
 * same state. The constructor builds the workflow steps in order: configured views first, then
 * generic extra screens at the front, a transfer confirmation at the end, and last the dynamic
 * forms around their reference views. Container adds fan out into the other lists with duplicate
 * checks. Dynamic form values are converted to and from key field values through the custom asset
 * info repositories. Completion and cancellation hooks clear temporary data and either upload or
 * delete media files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ServiceStack;
using TelviNix.Mobile.Models.Constants;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.DynamicForms;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;
using DataType = TelviNix.Mobile.Models.DataType;
using Geolocation = TelviNix.Mobile.Models.Geolocation;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Every entered item and most flags are read from and written to State. RestoreFromState can
/// therefore swap the whole record without touching the workflow steps or options built in the
/// constructor.
/// </summary>
public abstract class BaseAction : IAction, IRecoverableAction
{
    /// <summary>
    /// Offsets in seconds that Effective adds to the timestamp. They are static and writable, so a
    /// change applies to every action instance.
    /// </summary>
    public class SecondsToAddWhenCreating
    {
        /// <summary>
        /// Added when PerformedSecondaryAction is set.
        /// </summary>
        public static double SecondaryAction = 3.5;
        /// <summary>
        /// Added when HasTransferredAssets is set.
        /// </summary>
        public static double TransferAction = 2;
    }

    /// <summary>
    /// Fallback for MaxMediaCount when the generic config gives no positive MaxPhotos.
    /// </summary>
    private const int MaxMediaCountDefault = 5;
    /// <summary>
    /// Evaluates to "BaseAction_ChildActionResult". Push and Pop share it as a single slot in
    /// action data.
    /// </summary>
    private const string ChildActionResultKey = nameof(BaseAction) + "_ChildActionResult";
    /// <summary>
    /// Lazy cache for IncludeContainersWhenCountingAssets. Null means the value has not been read
    /// yet.
    /// </summary>
    private bool? includeContainersWhenCountingAssets;
    /// <summary>
    /// Holds the action data for the current State. It is rebuilt whenever State is replaced, so it
    /// always wraps the live record.
    /// </summary>
    private ActionStateCache stateCache;
    /// <summary>
    /// The Current device config is read once, when the instance is created.
    /// </summary>
    private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    private readonly ICustomAssetInfoTypeRepository customAssetInfoTypeRepository = IoC.Resolve<ICustomAssetInfoTypeRepository>();
    private readonly ICustomAssetInfoOptionsRepository customAssetInfoOptionsRepository = IoC.Resolve<ICustomAssetInfoOptionsRepository>();
    private readonly SubActionRepository subActionRepository = IoC.Resolve<SubActionRepository>();
    private readonly LookupRepository lookupRepository = IoC.Resolve<LookupRepository>();
    private readonly IFormFieldRepository formFieldRepo = IoC.Resolve<IFormFieldRepository>();
    private readonly ILogger logger = IoC.Resolve<ILogger>();
    private readonly IPreferencesManager preferencesManager = IoC.Resolve<IPreferencesManager>();
    /// <summary>
    /// Assigned only when a config is passed. Every reader uses null-conditional access and falls
    /// back to defaults.
    /// </summary>
    private readonly GenericConfig genericConfig;
    /// <summary>
    /// Backing field for AllSubActions. It is loaded on first use.
    /// </summary>
    private List<SubAction> allSubActions;
    /// <summary>
    /// Never null after construction, because a missing service is replaced by
    /// NoOpGeolocationService.
    /// </summary>
    public IGeolocationService GeolocationService { get; }

    /// <summary>
    /// Step building must finish before TransferActionId is copied from the action.
    /// AddTransferActionStep may write that id onto the action for one configured case.
    /// </summary>
    protected BaseAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
    {
        if (config != null)
        {
            // Options must exist before AddAdditionalGenericActionSteps runs, since that method
            // adds screen options into this dictionary.
            Options = config.Options ?? [];
            
            // Each configured view becomes one plain step with no dynamic form attached.
            var workflowSteps = config.Steps.Select(s => new WorkflowStep { View = s }).ToList();
            AddAdditionalGenericActionSteps(workflowSteps, action);
            AddTransferActionStep(workflowSteps, action);

            // Dynamic forms are inserted after the generic and transfer steps are in place, so
            // forms can attach to those views as well.
            if (DoesThisActionSupportDynamicForms(config.ActionId))
            {
                AddDynamicForms(workflowSteps, action.TId);
            }

            WorkflowSteps = workflowSteps;

            SubType = config.SubType;
            genericConfig = action.GenericConfig;
        }
        else
        {
            Options = new Dictionary<string, object>();
        }

        if (action != null)
        {
            ActionId = action.TId;
            ActionNameInternal = action.Name;
            TransferActionId = action.TransferActionId;
        }

        // A fresh state records the action and subtype. When config was null, SubType is still its
        // default value here.
        State = state ?? new ActionState { MobileAction = action, SubType = SubType };
        // Built after State is chosen, so it wraps either the passed state or the new one.
        stateCache = new ActionStateCache(State);

        GeolocationService = geolocationService ?? new NoOpGeolocationService();
        // The callback stores the first fix only if the state has no geolocation yet. A restored
        // state with positions therefore keeps them.
        GeolocationService.AddOnFirstUpdateAction(OnFirstGeolocationUpdate);

        // Seeds the selected sub-action list and the full set of info-type sub-action rules.
        // CustomAssetInfoTypeSubActionRulesForAction later filters those rules by
        // ComputedActionId.
        this.InitializeIfNotSet(ActionDataType.SelectedSubActions, new List<SubAction>());
        this.InitializeIfNotSet(ActionDataType.CustomAssetInfoTypeSubActions, IoC.Resolve<ICustomAssetInfoTypeSubActionRepository>().GetAll().ToList());

        // Null when the preferences manager, the session or its default location is absent.
        WorkingLocationId = preferencesManager?.AuthenticationSession?.DefaultLocationTId;
    }

    /// <summary>
    /// A global disable wins. Otherwise the action is supported unless its id is listed. For
    /// example, a disabled list of 12 and 30 with action id 12 gives false, and id 13 gives true.
    /// </summary>
    private bool DoesThisActionSupportDynamicForms(int actionId)
    {
        if (deviceConfig.DisableDynamicForms)
        {
            return false;
        }

        if (deviceConfig.DisabledDynamicFormActionIds.None(id => id == actionId))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only State and the cache change. WorkflowSteps, Options, ActionId and the other constructor
    /// values stay as they were.
    /// </summary>
    public void RestoreFromState(ActionState state)
    {
        State = state;
        stateCache = new ActionStateCache(State);
    }

    public ActionState State { get; private set; }

    public int ActionId { get; set; }
    /// <summary>
    /// A non-empty OverrideActionName replaces the name taken from the MobileAction.
    /// </summary>
    public string ActionName => OverrideActionName.HasValue() ? OverrideActionName : ActionNameInternal;
    public bool IsBranchTransfer => false;
    private string ActionNameInternal { get; }
    /// <summary>
    /// The setter is public but the value is readable only through ActionName.
    /// </summary>
    public string OverrideActionName { private get;  set; }
    public int? WorkingLocationId { get; }
    public ActionSubType SubType { get; }
    public WorkflowStep CurrentStep { get; set; }
    public IList<WorkflowStep> WorkflowSteps { get; }
    public IDictionary<string, object> Options { get; }
    public bool ScanScreenShown { get => State.ScanScreenShown; set => State.ScanScreenShown = value; }
    public int? TransferActionId { get; }

    /// <summary>
    /// Virtual so subclasses can report a different id. Rule filtering in
    /// CustomAssetInfoTypeSubActionRulesForAction uses this value, not ActionId.
    /// </summary>
    public virtual int ComputedActionId => ActionId;
    public IEnumerable<Geolocation> Geolocations => State.Geolocations;

    /// <summary>
    /// The last menu label reads Save once the action has been persisted.
    /// </summary>
    public virtual bool LastViewMenuLabelIsSave => this.IsPersisted();

    public int DataVersion { get => State.DataVersion; set => State.DataVersion = value; }
    public string AppVersionOnCreate { get => State.AppVersionOnCreate; set => State.AppVersionOnCreate = value; }
    public string AppVersionOnSave { get => State.AppVersionOnSave; set => State.AppVersionOnSave = value; }
    public bool IsCompletedActionCacheSaved { get => State.IsCompletedActionCacheSaved; set => State.IsCompletedActionCacheSaved = value; }

    /// <summary>
    /// Merges the normal and return tag types. For example, [A, B] and [B, C] yield [A, B, C].
    /// Without a generic config both sides are [None], giving [None].
    /// </summary>
    public virtual List<TemporaryTagType> TemporaryTagTypesAllowed { get
        {
            var tagTypes = genericConfig?.TemporaryTagTypesAllowed ?? [TemporaryTagType.None];
            var returnTagTypes = genericConfig?.TemporaryTagTypesAllowedForReturns ?? [TemporaryTagType.None];
            return tagTypes.Union(returnTagTypes).Distinct().ToList();
        }
    }
    
    /// <summary>
    /// Falls back to [None] when there is no generic config or no list.
    /// </summary>
    public virtual List<TemporaryTagType> TemporaryTagTypesAllowedForReturns => genericConfig?.TemporaryTagTypesAllowedForReturns ?? [TemporaryTagType.None];
    
    public TemporaryTagType TemporaryTypeTagScanned
    {
        // Stored in action data, so it travels with State rather than with the instance.
        get => GetActionData<TemporaryTagType>(ActionDataType.TemporaryTypeTagScanned);
        set => SetActionData(ActionDataType.TemporaryTypeTagScanned, value);
    }

    /// <summary>
    /// Subclasses override this to turn on detailed voice entry logs.
    /// </summary>
    protected virtual bool IsVoiceEntryDetailedLogsEnabled => false;

    /// <summary>
    /// Empty hook that subclasses override to cache a finished action.
    /// </summary>
    public virtual void CacheCompletedAction()
    {
    }

    /// <summary>
    /// Empty hook that subclasses override for work before caching.
    /// </summary>
    public virtual void BeforeCacheCompletedAction()
    {
    }

    public IEnumerable<AssetEntry> Assets => State.Assets;
    /// <summary>
    /// Containers are stored in State.Assets too, so they are filtered out here by type.
    /// </summary>
    public IEnumerable<AssetEntry> NonContainerAssets => State.Assets.Where(a => a is not ContainerEntry);

    public virtual bool HasSingleAsset => Assets.HasSingleItem();

    public IEnumerable<NotScannedAssetEntry> NotScannedAssets => State.NotScannedAssets;

    /// <summary>
    /// Sums Quantity of the not-scanned entries for one product code that are outside any
    /// container. No match gives 0.
    /// </summary>
    public int GetNonContainerNotScannedQuantityFor(int productCodeId)
    {
        var notScanned = NotScannedAssets.Where(ns => ns.ProductCode.Id == productCodeId && ns.IsNotInContainer).ToArray();
        return notScanned.Any() ? notScanned.Sum(ns => ns.Quantity) : 0;
    }

    public IEnumerable<NotScannedAssetEntry> NonHolderNotScannedAssets => State.NonHolderNotScannedAssets;

    public IEnumerable<HardGoodEntry> HardGoods => State.HardGoods;

    public IEnumerable<ServiceItemEntry> ServiceItems => State.ServiceItems;

    public IEnumerable<ContainerEntry> Containers => State.Containers;
    /// <summary>
    /// Scanned assets first, then the not-scanned entries that also implement IAssetEntry.
    /// </summary>
    public IEnumerable<IAssetEntry> AllAssets => Assets.Concat(NotScannedAssets.OfType<IAssetEntry>());
    public IEnumerable<IEnteredItem> AllEnteredItems => AllAssets.OfType<IEnteredItem>().Concat(HardGoods).Concat(ServiceItems);
    /// <summary>
    /// Only assets are filtered on IsShip. Every hard good and service item is included regardless
    /// of direction.
    /// </summary>
    public IEnumerable<IEnteredItem> AllShippedItems => AllAssets.Where(a => a.IsShip).OfType<IEnteredItem>().Concat(HardGoods).Concat(ServiceItems);

    /// <summary>
    /// Only assets are considered. Hard goods and service items never appear here.
    /// </summary>
    public IEnumerable<IEnteredItem> AllReturnedItems => AllAssets.Where(a => a.IsReturn);
    
    /// <summary>
    /// Sums DisplayQuantity of counted assets and formats it with culture rules. Whether containers
    /// are counted depends on IncludeContainersWhenCountingAssets.
    /// </summary>
    public virtual string AllAssetsCount => AllAssets.Where(IsEligibleForCount).Sum(a => a.DisplayQuantity).ToCultureString();

    /// <summary>
    /// Same eligibility rule as AllAssetsCount, but covers hard goods and service items as well.
    /// </summary>
    public string AllEnteredItemsCount => AllEnteredItems.Where(IsEligibleForCount).GetDisplayQuantityTotal().Normalize();

    /// <summary>
    /// Every item is counted when containers are included. Otherwise only ContainerEntry is
    /// excluded.
    /// </summary>
    private bool IsEligibleForCount(IEnteredItem enteredItem)
    {
        if (IncludeContainersWhenCountingAssets)
        {
            return true;
        }

        return enteredItem is not ContainerEntry;
    }

    private bool IncludeContainersWhenCountingAssets
    {
        get
        {
            // Only actions that are IEnterAssetsAction with scan options can turn this off. Any
            // missing link gives true, and the first result is kept for the life of the instance.
            includeContainersWhenCountingAssets ??= (this as IEnterAssetsAction)?.EnterAssetsOptions?.ScanOptions?.IncludeContainersWhenCountingAssets ?? true;
            return includeContainersWhenCountingAssets.Value;
        }
    }

    /// <summary>
    /// Counts both scanned and not-scanned assets.
    /// </summary>
    public bool HasAssets => Assets.Any() || NotScannedAssets.Any();

    public bool HasEnteredItems => HasAssets || HardGoods.Any() || ServiceItems.Any();

    /// <summary>
    /// Recomputed on each read from the EnteredAt values of AllAssets.
    /// </summary>
    public DateTime? LastAssetEntry => GetLastAssetEntryDate();
    public int UserId { get => State.UserId; set => State.UserId = value; }
    public string UserDisplayName => State.UserDisplayName;
    public ServerConfiguration ServerConfig => State.ServerConfig;
    public DateTime Started { get => State.Started; set => State.Started = value; }
    public DateTime Finished => State.Finished;

    /// <summary>
    /// Starts from the latest entry time, or Finished when there is none, then adds the offsets.
    /// For example, a last entry at 10:00:00 on a transferred action with a secondary action gives
    /// 2 + 3.5 seconds, so 10:00:05.5.
    /// </summary>
    public DateTime Effective
    {
        get
        {
            var secondsToAdd = 0.0;
            if (HasTransferredAssets)
            {
                secondsToAdd += SecondsToAddWhenCreating.TransferAction;
            }

            if (PerformedSecondaryAction)
            {
                secondsToAdd += SecondsToAddWhenCreating.SecondaryAction;
            }

            return (LastAssetEntry ?? Finished).AddSeconds(secondsToAdd);
        }
    }

    /// <summary>
    /// Outside code can set this flag but not read it. Effective reads it.
    /// </summary>
    public bool PerformedSecondaryAction
    {
        private get { return State.PerformedSecondaryAction; }
        set { State.PerformedSecondaryAction = value; }
    }

    /// <summary>
    /// Only derived actions read this flag.
    /// </summary>
    public bool IsTransfer
    {
        protected get { return State.IsTransfer; }
        set { State.IsTransfer = value; }
    }

    /// <summary>
    /// Write-only from outside. Effective uses it to add the transfer offset.
    /// </summary>
    public bool HasTransferredAssets
    {
        private get { return State.HasTransferredAssets; }
        set { State.HasTransferredAssets = value; }
    }

    /// <summary>
    /// The geolocation is stamped first if missing, and containers are routed to AddContainer. An
    /// asset whose non-null AssetId already exists is dropped. An asset with a null AssetId is
    /// always added.
    /// </summary>
    public void AddAsset(AssetEntry asset)
    {
        SetGeolocation(asset);

        if (asset is ContainerEntry container)
        {
            AddContainer(container);
        }
        else if (AssetIsNotAlreadyAdded(asset))
        {
            State.Assets.Add(asset);
        }
    }

    /// <summary>
    /// Same routing and duplicate rule as AddAsset, but the entry goes to the front of the list.
    /// </summary>
    public void AddAssetToHead(AssetEntry asset)
    {
        SetGeolocation(asset);

        if (asset is ContainerEntry container)
        {
            AddContainerToHead(container);
        }
        else if (AssetIsNotAlreadyAdded(asset))
        {
            State.Assets.Head(asset);
        }
    }

    /// <summary>
    /// The container is put into Assets unless it is flagged to skip or its AssetId is present. Its
    /// contents are then merged into the other lists, and last it joins Containers.
    /// </summary>
    public void AddContainer(ContainerEntry container)
    {
        if (!container.SkipAddingContainerToRecord && AssetIsNotAlreadyAdded(container))
        {
            State.Assets.Add(container);
        }

        // Assets already on the record are only flagged IsInContainer. New ones go through
        // AddAsset, so nested containers are expanded the same way.
        foreach (var tag in container.AssetsInContainer)
        {
            AddContainerAsset(tag);
        }

        // Not-scanned and hard good contents are deduplicated by UniqueId, so adding the same
        // container twice does not double them.
        foreach (var notScannedAsset in container.NotScannedAssetsInContainer)
        {
            if (!NotScannedAlreadyAdded(notScannedAsset))
            {
                AddNotScannedAsset(notScannedAsset);
            }
        }

        foreach (var hardGood in container.HardGoodsInContainer)
        {
            if (!HardGoodAlreadyAdded(hardGood))
            {
                AddHardGood(hardGood);
            }
        }

        // The Containers list compares AssetId directly. Two containers that both have a null
        // AssetId count as the same one here.
        if (ContainerIsNotAlreadyAdded(container))
        {
            State.Containers.Add(container);
        }
    }

    /// <summary>
    /// Mirrors AddContainer in the same order, but every insertion goes to the front.
    /// </summary>
    public void AddContainerToHead(ContainerEntry container)
    {
        if (!container.SkipAddingContainerToRecord && AssetIsNotAlreadyAdded(container))
        {
            State.Assets.Head(container);
        }

        foreach (var tag in container.AssetsInContainer)
        {
            AddContainerAsset(tag, true);
        }

        foreach (var notScannedAsset in container.NotScannedAssetsInContainer)
        {
            if (!NotScannedAlreadyAdded(notScannedAsset))
            {
                AddNotScannedAssetToHead(notScannedAsset);
            }
        }

        foreach (var hardGood in container.HardGoodsInContainer)
        {
            if (!HardGoodAlreadyAdded(hardGood))
            {
                AddHardGoodToHead(hardGood);
            }
        }

        if (ContainerIsNotAlreadyAdded(container))
        {
            State.Containers.Head(container);
        }
    }

    /// <summary>
    /// An existing entry matches only if it has an AssetId equal to the new one. A new entry with a
    /// null AssetId therefore never matches.
    /// </summary>
    private bool AssetIsNotAlreadyAdded(AssetEntry assetEntry)
    {
        return Assets.None(a => a.AssetId.HasValue && a.AssetId == assetEntry.AssetId);
    }

    private bool ContainerIsNotAlreadyAdded(ContainerEntry containerEntry)
    {
        return Containers.None(c => c.AssetId == containerEntry.AssetId);
    }

    /// <summary>
    /// Does not stamp geolocation for an existing match. The earlier entry keeps its own position
    /// and only gains the IsInContainer flag.
    /// </summary>
    private void AddContainerAsset(AssetEntry assetEntry, bool addToHead = false)
    {
        var previouslyEnteredAsset = Assets.FirstOrDefault(a => a.AssetId.HasValue && a.AssetId == assetEntry.AssetId);
        if (previouslyEnteredAsset != null)
        {
            previouslyEnteredAsset.IsInContainer = true;
        }
        else if (addToHead)
        {
            AddAssetToHead(assetEntry);
        }
        else
        {
            AddAsset(assetEntry);
        }
    }

    /// <summary>
    /// Not-scanned entries are matched by UniqueId, not AssetId.
    /// </summary>
    private bool NotScannedAlreadyAdded(NotScannedAssetEntry assetEntry)
    {
        return NotScannedAssets.Any(ns => ns.UniqueId == assetEntry.UniqueId);
    }

    private bool HardGoodAlreadyAdded(HardGoodEntry assetEntry)
    {
        return HardGoods.Any(hg => hg.UniqueId == assetEntry.UniqueId);
    }

    /// <summary>
    /// Leaves the container entries that are also held in Assets untouched.
    /// </summary>
    public void ClearContainers()
    {
        State.Containers.Clear();
    }

    /// <summary>
    /// Stamps a missing geolocation, then places the hard good with Head.
    /// </summary>
    public void AddHardGood(HardGoodEntry hardGood)
    {
        SetGeolocation(hardGood);
        State.HardGoods.Head(hardGood);
    }

    public void AddHardGoodToHead(HardGoodEntry hardGood)
    {
        SetGeolocation(hardGood);
        State.HardGoods.Head(hardGood);
    }

    /// <summary>
    /// Relies on the entry's equality. It is not looked up by UniqueId.
    /// </summary>
    public void RemoveHardGood(HardGoodEntry hardGood)
    {
        State.HardGoods.Remove(hardGood);
    }

    public void ClearHardGoods()
    {
        State.HardGoods.Clear();
    }

    /// <summary>
    /// Replaces the list first, so a null argument leaves it empty. Each entry still passes through
    /// AddHardGood for geolocation stamping.
    /// </summary>
    public void SetHardGoods(IEnumerable<HardGoodEntry> hardGoods)
    {
        State.HardGoods = new List<HardGoodEntry>();

        if (hardGoods != null)
        {
            hardGoods.Each(AddHardGood);
        }
    }

    /// <summary>
    /// Stamps a missing geolocation, then places the service item with Head.
    /// </summary>
    public void AddServiceItem(ServiceItemEntry serviceItem)
    {
        SetGeolocation(serviceItem);
        State.ServiceItems.Head(serviceItem);
    }

    public void AddServiceItemToHead(ServiceItemEntry serviceItem)
    {
        SetGeolocation(serviceItem);
        State.ServiceItems.Head(serviceItem);
    }

    public void RemoveServiceItem(ServiceItemEntry serviceItem)
    {
        State.ServiceItems.Remove(serviceItem);
    }

    public void ClearServiceItems()
    {
        State.ServiceItems.Clear();
    }

    /// <summary>
    /// Replaces the list, and a null argument leaves it empty. Each entry is added through
    /// AddServiceItem.
    /// </summary>
    public void SetServiceItems(IEnumerable<ServiceItemEntry> serviceItems)
    {
        State.ServiceItems = new List<ServiceItemEntry>();

        if (serviceItems != null)
        {
            serviceItems.Each(AddServiceItem);
        }
    }

    public void RemoveAsset(AssetEntry asset)
    {
        State.Assets.Remove(asset);
    }

    /// <summary>
    /// Removes every asset, container entries included, that matches the predicate.
    /// </summary>
    public void RemoveAssetsMatching(Predicate<AssetEntry> matches)
    {
        State.Assets.RemoveAll(matches);
    }

    public void RemoveReturnedAssets()
    {
        // Keeps only entries whose IsShip is true, which drops return entries.
        State.Assets.RemoveAll(a => a.IsShip == false);
    }

    public void RemoveReturnedContainers()
    {
        // Same IsShip rule applied to the Containers list.
        State.Containers.RemoveAll(a => a.IsShip == false);
    }

    /// <summary>
    /// Removes each contained asset, not-scanned entry and hard good by equality, then drops the
    /// container from Containers.
    /// </summary>
    public void RemoveContainer(ContainerEntry container)
    {
        foreach (var asset in container.AssetsInContainer)
        {
            RemoveAsset(asset);
        }

        foreach (var ns in container.NotScannedAssetsInContainer)
        {
            RemoveNotScannedAsset(ns);
        }

        foreach (var hg in container.HardGoodsInContainer)
        {
            RemoveHardGood(hg);
        }

        State.Containers.Remove(container);
    }

    public bool HasNoBulkTanksAt(string holderStr)
    {
        // Matches HolderStr ignoring case under the current culture. An action with no bulk tank
        // entries always returns true.
        return State.Assets.OfType<BulkTankEntry>().None(bte => string.Equals(holderStr, bte.HolderStr, StringComparison.CurrentCultureIgnoreCase));
    }

    /// <summary>
    /// A null ProductCode fails the property pattern, so such assets never count.
    /// </summary>
    public bool HasBulkTankReturns => State.Assets.Any(bte => bte.ProductCode is { IsBulkTank: true } && bte.IsReturn);

    public void RemoveBulkTankAssets()
    {
        State.Assets.RemoveAll(a => a.ProductCode is { IsBulkTank: true });
    }

    /// <summary>
    /// Bulk tank entries that are shipments only.
    /// </summary>
    public IEnumerable<BulkTankEntry> BulkDeliveryEntries => Assets.OfType<BulkTankEntry>().Where(bte => bte.IsShip);

    public bool HasNoBulkDeliveries => BulkDeliveryEntries.None();

    /// <summary>
    /// Assets and Containers are both reset because AddAsset can fill both lists.
    /// </summary>
    public void SetAssets(IEnumerable<AssetEntry> assets)
    {
        State.Assets = new List<AssetEntry>();
        State.Containers = new List<ContainerEntry>();

        // Non-container entries are added first. When containers follow, AddContainerAsset finds
        // their contents already present and only flags them IsInContainer. For example, tag A
        // then a container holding A gives one A marked in-container.
        if (this is DeliveryAction)
        {
            assets.Where(a => a is not ContainerEntry).Each(AddAsset);
            assets.Where(a => a is ContainerEntry).Each(AddAsset);
        }
        else if (assets != null)
        {
            assets.Each(AddAsset);
        }
    }

    public void ClearAssets()
    {
        State.Assets.Clear();
    }

    /// <summary>
    /// Stamps a missing geolocation and appends. There is no duplicate check here, unlike the
    /// container path.
    /// </summary>
    public void AddNotScannedAsset(NotScannedAssetEntry asset)
    {
        SetGeolocation(asset);
        State.NotScannedAssets.Add(asset);
    }

    public void AddNotScannedAssetToHead(NotScannedAssetEntry asset)
    {
        SetGeolocation(asset);
        State.NotScannedAssets.Head(asset);
    }

    public void RemoveNotScannedAsset(NotScannedAssetEntry asset)
    {
        State.NotScannedAssets.Remove(asset);
    }

    public void RemoveReturnedNotScannedAssets()
    {
        State.NotScannedAssets.RemoveAll(ns => ns.IsShip == false);
    }

    /// <summary>
    /// Null input leaves an empty list.
    /// </summary>
    public void SetNotScannedAssets(IEnumerable<NotScannedAssetEntry> assets)
    {
        State.NotScannedAssets = new List<NotScannedAssetEntry>();

        if (assets != null)
        {
            assets.Each(AddNotScannedAsset);
        }
    }

    public void ClearNotScannedAssets()
    {
        State.NotScannedAssets.Clear();
    }

    /// <summary>
    /// Kept in a separate list from NotScannedAssets and excluded from AllAssets.
    /// </summary>
    public void AddNonHolderNotScannedAsset(NotScannedAssetEntry asset)
    {
        SetGeolocation(asset);
        State.NonHolderNotScannedAssets.Add(asset);
    }

    /// <summary>
    /// Resets only Containers. Each AddContainer call can still add to Assets, not-scanned and hard
    /// good lists.
    /// </summary>
    public void SetContainers(IEnumerable<ContainerEntry> containers)
    {
        State.Containers = new List<ContainerEntry>();
        if (containers != null)
        {
            containers.Each(AddContainer);
        }
    }

    /// <summary>
    /// Not-scanned entries and hard goods are set before assets and containers. Container contents
    /// added afterwards are then checked by UniqueId against those lists and are not repeated.
    /// </summary>
    public void SetEnteredItems(IEnumerable<IEnteredItem> items)
    {
        SetNotScannedAssets(items.OfType<NotScannedAssetEntry>());
        SetHardGoods(items.OfType<HardGoodEntry>());
        SetServiceItems(items.OfType<ServiceItemEntry>());
        SetAssets(items.OfType<AssetEntry>());
        SetContainers(items.OfType<ContainerEntry>());
    }

    /// <summary>
    /// The last known fix is appended to the action's geolocations, if there is one, before truck
    /// and trip are saved.
    /// </summary>
    public void OnSaveLocally()
    {
        var geolocation = GeolocationService.GetLast();

        if (geolocation != null)
        {
            State.Geolocations.Add(geolocation);
        }

        SetDefaultTruckAndTrip();
    }

    /// <summary>
    /// Only a truck or trip flagged as added this session is copied into the session, stamped with
    /// the current UTC time. The session is written back only when at least one was copied.
    /// </summary>
    private void SetDefaultTruckAndTrip()
    {
        // Resolves its own preferences manager rather than using the field.
        var preferencesManager = IoC.Resolve<IPreferencesManager>();
        var authenticationSession = preferencesManager.AuthenticationSession;

        var truck = GetActionData<Truck>(ActionDataType.Truck);
        var wasTruckAddedThisSession = truck is not null && GetActionData<bool?>(ActionDataType.TruckAddedThisSession) is true;
        if (wasTruckAddedThisSession)
        {
            truck.DateSelected = DateTime.UtcNow;
            authenticationSession.Truck = truck;
        }
        var orderTrip = GetActionData<OrderTrip>(ActionDataType.OrderTrip);
        var wasTripAddedThisSession = orderTrip is not null && GetActionData<bool?>(ActionDataType.TripAddedThisSession) is true;
        if (wasTripAddedThisSession)
        {
            orderTrip.DateSelected = DateTime.UtcNow;
            authenticationSession.OrderTrip = orderTrip;
        }

        if (wasTruckAddedThisSession || wasTripAddedThisSession)
        {
            preferencesManager.AuthenticationSession = authenticationSession;
        }
    }

    /// <summary>
    /// Walks the steps from the end, so inserting forms at or after index i never shifts steps
    /// still to be visited.
    /// </summary>
    private void AddDynamicForms(List<WorkflowStep> steps, int actionId)
    {
        for (var i = steps.Count - 1; i >= 0; i--)
        {
            // Both lists are computed from the step's view before any insertion changes steps[i].
            var dynamicFormsToAddAfter = DynamicWorkflow.GetFormsToAddAfter(steps[i].View, actionId).ToList();
            var dynamicFormsToAddBefore = DynamicWorkflow.GetFormsToAddBefore(steps[i].View, actionId).ToList();
            var referenceView = steps[i].View;
            // Every form is inserted at the same index, so the last one inserted ends up first.
            // For example, with forms sorted descending as 3, 2, 1, the result after the view
            // reads 1, 2, 3.
            foreach (var dynamicForm in SortForms(dynamicFormsToAddAfter))
            {
                steps.Insert(i + 1, new WorkflowStep
                {
                    View = MobileViews.DynamicForm,
                    ReferenceView = referenceView,
                    DynamicForm = dynamicForm,
                    PossibleDynamicForms = dynamicFormsToAddAfter
                });
            }

            // Inserting at i pushes the reference view forward each time. The forms end up before
            // it in ascending order, for the same reason as above.
            foreach (var dynamicForm in SortForms(dynamicFormsToAddBefore))
            {
                steps.Insert(i, new WorkflowStep
                {
                    View = MobileViews.DynamicForm,
                    ReferenceView = referenceView,
                    DynamicForm = dynamicForm,
                    PossibleDynamicForms = dynamicFormsToAddBefore
                });
            }
        }

        // Numbers dynamic forms 0, 1, 2 and so on, in final step order across the whole workflow.
        var displayIndex = 0;
        steps.Each(s =>
        {
            if (s.DynamicForm != null)
            {
                s.DynamicForm.DisplayIndex = displayIndex++;
            }
        });
    }

    /// <summary>
    /// Appends the transfer confirmation step. It runs after the generic screens are inserted at
    /// the front, so the step always comes last before dynamic forms are placed.
    /// </summary>
    private void AddTransferActionStep(List<WorkflowStep> steps, MobileAction action)
    {
        // For action 84 under this truck-load setup, a transfer to load truck is added even when
        // none is configured. This also writes TransferActionId on the passed action before the
        // constructor copies it.
        if (action.TId == 84 && deviceConfig.LoadTruckAfterSortTripLoad && deviceConfig.TruckLoadType == TruckLoadTypes.OnlineWithTripNumber)
        {
            // inject into deliver action
            steps.Add(new WorkflowStep { View = MobileViews.ConfirmActionTransfer });
            // Setting this on the action matters because the constructor copies TransferActionId
            // from it right after step building.
            action.TransferActionId = (int)ActionType.LoadTruck;
            return;
        }

        // Without a configured transfer action, no confirmation step is added.
        if (action.TransferActionId.DoesNotHaveValue())
        {
            return;
        }

        steps.Add(new WorkflowStep { View = MobileViews.ConfirmActionTransfer });
    }

    /// <summary>
    /// Only actions in the generic id range that have additional screens get extra steps.
    /// </summary>
    private void AddAdditionalGenericActionSteps(List<WorkflowStep> steps, MobileAction action)
    {
        if (!MobileActionId.IsGenericActionRange(action.TId) || action.AdditionalScreens.DoesNotHaveValue())
        {
            return;
        }

        // A missing preferences manager is treated as not a follow-on tracker.
        var currentUserIsFollowOnTracker = preferencesManager?.CurrentUserIsFollowOnTracker ?? false;
        var additionalScreenEntries = GenericAction.GetAdditionalScreens(action.AdditionalScreens, currentUserIsFollowOnTracker);

        var index = 0;
        foreach (var screenOption in additionalScreenEntries)
        {
            // The index rises with each screen, so the screens keep their listed order ahead of
            // the configured views.
            steps.Insert(index, new WorkflowStep { View = screenOption.MobileView });

            // Each screen may carry one option key and value. These are written into Options so
            // that GetOption can read them later.
            var (option, additionalScreenValue) = screenOption.ActionOption;
            if (option is not null)
            {
                Options.Add(option, additionalScreenValue);
            }

            index++;
        }
    }

    /// <summary>
    /// Orders descending by sub-action position, then by Sequence. Combined with the repeated
    /// same-index inserts in AddDynamicForms, the workflow ends up in ascending order.
    /// </summary>
    private IEnumerable<DynamicForm> SortForms(IEnumerable<DynamicForm> forms)
    {
        return forms.OrderByDescending(f => SortBySubAction(f.SubActionIdFilter)).ThenByDescending(f => f.Sequence);
    }

    public List<SubAction> SelectedSubActions
    {
        get => GetActionData<List<SubAction>>(ActionDataType.SelectedSubActions);
        set => SetActionData(ActionDataType.SelectedSubActions, value);
    }

    /// <summary>
    /// Looks up one SubAction for each applicable rule, by its SubActionId.
    /// </summary>
    public List<SubAction> GetSubActionsForFlaggedAssets()
    {
        return CustomAssetInfoTypeSubActionRulesThatApplyToAssetsOnAction.Select(rule => subActionRepository.Get(rule.SubActionId)).ToList();
    }

    /// <summary>
    /// A rule applies only if every asset has a true value for its info type. With no assets, All
    /// is true, so every rule for the action applies.
    /// </summary>
    protected virtual IEnumerable<CustomAssetInfoTypeSubAction> CustomAssetInfoTypeSubActionRulesThatApplyToAssetsOnAction
    {
        get
        {
            return CustomAssetInfoTypeSubActionRulesForAction
                .Where(rule => Assets.All(asset => asset.HasTrueValueFor(rule.CustomAssetInfoTypeId)));
        }
    }

    /// <summary>
    /// Read from action data seeded in the constructor, not from the repository.
    /// </summary>
    private IEnumerable<CustomAssetInfoTypeSubAction> CustomAssetInfoTypeSubActions => GetActionData<List<CustomAssetInfoTypeSubAction>>(ActionDataType.CustomAssetInfoTypeSubActions);

    public List<CustomAssetInfoTypeSubAction> CustomAssetInfoTypeSubActionRulesForAction
    {
        get
        {
            // Filters on ComputedActionId, so subclasses that override it see a different rule
            // set.
            return CustomAssetInfoTypeSubActions.Where(rule => rule.ActionId == ComputedActionId).ToList();
        }
    }

    /// <summary>
    /// A null selection gives an empty sequence rather than null.
    /// </summary>
    public virtual IEnumerable<int> ComputedSubActionIds => SelectedSubActions?.Select(sa => sa.Id) ?? [];

    /// <summary>
    /// Loaded once per instance, ordered by SortOrder and then by name ignoring case.
    /// </summary>
    private List<SubAction> AllSubActions => allSubActions ??= IoC.Resolve<SubActionRepository>().GetAll().OrderBy(s => s.SortOrder).ThenBy(s => s.Name.ToLower()).ToList();
    
    public bool IsGeolocationDisabled => GetOption<bool>("DisableGeolocation");

    /// <summary>
    /// Gives the position in AllSubActions of the first listed sub-action, or 0. For example, if
    /// the filter lists 7 and 9 and AllSubActions is ordered 5, 9, 7, the first match in that order
    /// is 9, at index 1.
    /// </summary>
    private int SortBySubAction(string subActionIdFilter)
    {
        // An empty filter, "-1", or no sub-actions at all sorts as position 0.
        if (subActionIdFilter.DoesNotHaveValue() || subActionIdFilter == "-1" || AllSubActions.None())
        {
            return 0;
        }

        var subActionIds = subActionIdFilter.ToIntegerList();

        var subActionToSortFirstBy = AllSubActions.Where(sa => subActionIds.Any(id => id == sa.Id)).ToList();
        // A filter whose ids match no known sub-action also gives 0.
        if (subActionToSortFirstBy.None())
        {
            return 0;
        }

        return AllSubActions.IndexOf(subActionToSortFirstBy.First());
    }

    /// <summary>
    /// Scans from the end for the last step the user can reach. If none is reachable, no step is
    /// last.
    /// </summary>
    public bool IsLastView(WorkflowStep step)
    {
        for (var i = WorkflowSteps.Count - 1; i >= 0; i--)
        {
            var s = WorkflowSteps[i];
            if (CanNavigateTo(s))
            {
                return step.Equals(s);
            }
        }
        
        return false;
    }

    public bool IsFirstView(WorkflowStep step)
    {
        // First throws when no step is navigable, so at least one reachable step is assumed.
        return step.Equals(WorkflowSteps.First(CanNavigateTo));
    }

    public bool IsNotFirstView(WorkflowStep step)
    {
        return !IsFirstView(step);
    }

    /// <summary>
    /// The transfer step needs a transfer id that exists in lookup data. Dynamic form steps defer
    /// to DynamicWorkflow, and the photo gallery needs photo capture on. Every other view is
    /// reachable.
    /// </summary>
    public virtual bool CanNavigateTo(WorkflowStep step)
    {
        if (step.View == MobileViews.ConfirmActionTransfer)
        {
            return TransferActionId.HasValue && lookupRepository.ActionExists(TransferActionId.Value);
        }

        if (step.IsDynamicForm)
        {
            return DynamicWorkflow.IsDynamicFormStepValid(step, this);
        }

        if (step.View == MobileViews.PhotoGallery)
        { 
            return deviceConfig.PhotoCaptureEnabled;
        }

        return true;
    }

    public virtual Task<bool> ValidateCancel(IActionAdapter adapter) => Task.FromResult(true);
    public virtual Task<bool> ValidateSave(IActionAdapter adapter) => Task.FromResult(true);

    /// <summary>
    /// Adds new results with their contained assets, the existing entries and the non-serialized
    /// count. For example, a max of 10 with 3 new, 6 existing and 1 non-serialized reaches 10 and
    /// dismisses. A null max never dismisses.
    /// </summary>
    public virtual bool ShouldDismissAssetScanOrKeyboardScreen(AssetsEntryOptions assetsEntryOptions, List<ItemEntryResult> assetEntryResults, List<AssetEntry> existingAssetEntries, decimal existingNonSerializedCount)
    {
        var allAssetsCount = assetEntryResults.Select(a=>a.Asset).AndContainedAssets().ItemCount(assetsEntryOptions.IncludeContainersWhenCountingAssets)
                             + existingAssetEntries.ItemCount(assetsEntryOptions.IncludeContainersWhenCountingAssets)
                             + existingNonSerializedCount;
        return assetsEntryOptions.MaxEntryQuantity != null && allAssetsCount >= assetsEntryOptions.MaxEntryQuantity;
    }

    public T GetOption<T>(string key)
    {
        // Options is set in every constructor path, so the default branch is a guard only.
        return Options != null ? Options.GetObject<T>(key) : default;
    }
    
    /// <summary>
    /// Delegates to the cache for the given key and returns its result.
    /// </summary>
    public bool SaveStateIfChanged(string key)
    {
        return stateCache.SaveStateIfChanged(key);
    }
    
    /// <summary>
    /// The typed index carries its key, so typed and string access reach the same entry.
    /// </summary>
    public T GetActionData<T>(ActionDataType.ActionDataIndex<T> dataType)
    {
        return GetActionData<T>(dataType.Key);
    }
    
    public T GetActionData<T>(string key)
    {
        return stateCache.GetData<T>(key);
    }
    
    public void SetActionData<T>(ActionDataType.ActionDataIndex<T> dataType, T value)
    {
        SetActionData(dataType.Key, value);
    }
    
    public void SetActionData(string key, object value)
    {
        stateCache.SetData(key, value);
    }
    
    public bool HasActionData(string key)
    {
        return stateCache.HasData(key);
    }
    
    public void RemoveActionData(string key)
    {
        stateCache.RemoveData(key);
    }

    /// <summary>
    /// Temporary data sits in a shared resolved store, not in State. OnCompleted and OnCancelled
    /// clear that store.
    /// </summary>
    public T GetTemporaryActionData<T>(string key)
    {
        return IoC.Resolve<TemporaryActionData>().Get<T>(key);
    }

    public void SetTemporaryActionData(string key, object value)
    {
        IoC.Resolve<TemporaryActionData>().Set(key, value);
    }
    
    /// <summary>
    /// An existing field value is updated in place. Otherwise a new one is built, marked ad hoc
    /// when requested.
    /// </summary>
    public void SetDynamicFormFieldValue(DynamicFormField field, bool shouldSetKeyFieldValue, bool isAdHocField = false)
    {
        if (State.DynamicFormFields.ContainsKey(field.Id))
        {
            State.DynamicFormFields[field.Id].Value = field.FieldValue;
            State.DynamicFormFields[field.Id].DisplayValue = field.DisplayValue;
            State.DynamicFormFields[field.Id].UnitOfMeasure = field.UnitOfMeasure;
            State.DynamicFormFields[field.Id].HasBeenSet = field.HasBeenSet;
        }
        else
        {
            State.DynamicFormFields.Add(field.Id, field.ToDynamicFormFieldValue(isAdHocField));
        }

        // On a key field action that still needs entry, the value is mirrored to the key field
        // when the field's info type id is in the AddNewKeyFields list. It is first converted from
        // an option id to the stored value.
        if (shouldSetKeyFieldValue && deviceConfig.AddNewKeyFields.HasValue())
        {
            if (this is KeyFieldAction { IsKeyFieldEntryNeeded: true } keyFieldAction && deviceConfig.AddNewKeyFields.ToIntegerList().Contains(field.CustomAssetInfoTypeId))
            {
                keyFieldAction.SetKeyFieldValue(field.CustomAssetInfoTypeId, ConvertDynamicFormToKeyFieldValue(field.CustomAssetInfoTypeId, field.FieldValue), false);
            }
        }
    }

    /// <summary>
    /// Only option-list types are converted. A numeric value is treated as an option id and
    /// replaced by that option's ValueToStore, or null if no such option exists. Non-numeric values
    /// pass through.
    /// </summary>
    protected string ConvertDynamicFormToKeyFieldValue(int customAssetInfoTypeId, string value)
    {
        string convertedValue = value;
        var customAssetInfoType = customAssetInfoTypeRepository.Get(customAssetInfoTypeId);
        if (customAssetInfoType != null)
        {
            if (customAssetInfoType.DataType == DataType.OptionList)
            {
                if (int.TryParse(value, out var optionId))
                {
                    convertedValue = customAssetInfoOptionsRepository.GetOptionsByTypeId(customAssetInfoType.Id)?.SingleOrDefault(o => o.Id == optionId)?.ValueToStore;
                }
            }
        }

        return convertedValue;
    }
    
    /// <summary>
    /// The reverse of the above. A stored option value becomes its option id as text, or null if no
    /// option matches. Non-option types pass through.
    /// </summary>
    protected string ConvertKeyFieldToDynamicFormValue(int customAssetInfoTypeId, string value)
    {
        string convertedValue = value;
        var customAssetInfoType = customAssetInfoTypeRepository.Get(customAssetInfoTypeId);
        if (customAssetInfoType != null)
        {
            if (customAssetInfoType.DataType == DataType.OptionList)
            {
                var options = customAssetInfoOptionsRepository.GetOptionsByTypeId(customAssetInfoTypeId);
                var option = options?.FirstOrDefault(o => o.ValueToStore.Equals(value));
                convertedValue = option?.Id.ToString();
            }
        }

        return convertedValue;
    }

    /// <summary>
    /// Empty values and non-option types are returned as given. Option values are matched ignoring
    /// case, and the stored value is the fallback when no display name is found.
    /// </summary>
    public string GetDisplayValueForKeyField(int customAssetInfoTypeId, string valueToStore)
    {
        if (valueToStore.DoesNotHaveValue())
        {
            return valueToStore;
        }

        var customAssetInfoType = customAssetInfoTypeRepository.Get(customAssetInfoTypeId);
        if (customAssetInfoType?.DataType != DataType.OptionList)
        {
            return valueToStore;
        }
        
        return customAssetInfoOptionsRepository.GetOptionsByTypeId(customAssetInfoTypeId)?.FirstOrDefault(o => o.ValueToStore.EqualsIgnoreCase(valueToStore))?.DisplayName ?? valueToStore;
    }
    
    /// <summary>
    /// A value saved for the form field wins. Otherwise a key field value is wrapped as set, and
    /// null means neither source has one.
    /// </summary>
    public DynamicFormFieldValue GetDynamicFormField(int formFieldId, int? customAssetInfoTypeId = null)
    {
        State.DynamicFormFields.TryGetValue(formFieldId, out var formFieldValue);
        if (formFieldValue != null)
        {
            return formFieldValue;
        }
        
        var keyFieldValue = GetKeyFieldValue(customAssetInfoTypeId);
        return keyFieldValue.HasValue() ? new DynamicFormFieldValue { Value = keyFieldValue, HasBeenSet = true } : null;
    }

    /// <summary>
    /// A stored field with a non-empty value wins. Otherwise the key field value for the info type
    /// is used.
    /// </summary>
    public string GetDynamicFormFieldValue(int formFieldId, int? customAssetInfoTypeId = null)
    {
        var dynamicFormField = GetDynamicFormField(formFieldId);
        if (dynamicFormField is not null && dynamicFormField.Value.HasValue())
        {
            return dynamicFormField.Value;
        }

        return GetKeyFieldValue(customAssetInfoTypeId);
    }

    /// <summary>
    /// Only key field actions with a type id can supply a value. It is converted to option id form
    /// for dynamic forms.
    /// </summary>
    private string GetKeyFieldValue(int? customAssetInfoTypeId)
    {
        if (customAssetInfoTypeId.HasValue && this is KeyFieldAction keyFieldAction)
        {
            var keyFieldValue = keyFieldAction.GetKeyFieldValue(customAssetInfoTypeId.Value);
            if (keyFieldValue.HasValue())
            {
                return ConvertKeyFieldToDynamicFormValue(customAssetInfoTypeId.Value, keyFieldValue);
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first field in dictionary order for the type that has been marked set, or null.
    /// </summary>
    public DynamicFormFieldValue GetFirstDynamicFormFieldThatHasBeenSetFor(int customAssetInfoTypeId)
    {
        return State.DynamicFormFields.FirstOrDefault(ff => ff.Value.CustomAssetInfoTypeId == customAssetInfoTypeId && ff.Value.HasBeenSet).Value;
    }

    /// <summary>
    /// Like the method above, but ignores HasBeenSet.
    /// </summary>
    public DynamicFormFieldValue GetFirstDynamicFormField(int customAssetInfoTypeId)
    {
        return State.DynamicFormFields.FirstOrDefault(ff => ff.Value.CustomAssetInfoTypeId == customAssetInfoTypeId).Value;
    }

    /// <summary>
    /// Returns the first matching field value converted to key field form, or null when the type
    /// has no field.
    /// </summary>
    public string GetCustomAssetInfoValueFromDynamicFormByType(int customAssetInfoTypeId)
    {
        var dynamicFormFieldValue = State.DynamicFormFields.StructFirstOrDefault(ff => ff.Value.CustomAssetInfoTypeId == customAssetInfoTypeId)?.Value;
        return dynamicFormFieldValue is not null ? ConvertDynamicFormToKeyFieldValue(customAssetInfoTypeId, dynamicFormFieldValue.Value) : null;
    }
    
    /// <summary>
    /// True only when the converted value is non-empty.
    /// </summary>
    public bool HasDynamicFormValueFor(int customAssetInfoTypeId)
    {
        return GetCustomAssetInfoValueFromDynamicFormByType(customAssetInfoTypeId).HasValue();
    }

    /// <summary>
    /// Only the first matching field is updated. When none exists, the value is dropped.
    /// </summary>
    public void SetDynamicFormFieldValueFromCustomAssetInfo(int customAssetInfoTypeId, string value)
    {
        var dynamicFormFieldValue = State.DynamicFormFields.StructFirstOrDefault(ff => ff.Value.CustomAssetInfoTypeId == customAssetInfoTypeId)?.Value;
        if (dynamicFormFieldValue is null)
        {
            return;
        }

        dynamicFormFieldValue.Value = ConvertKeyFieldToDynamicFormValue(customAssetInfoTypeId, value);
    }

    protected void InitializeIfNotSet<T>(ActionDataType.ActionDataIndex<T> dataType, object value) => InitializeIfNotSet(dataType.Key, value);

    /// <summary>
    /// Delegates to the state cache, so the value is stored alongside the rest of the action data.
    /// </summary>
    protected void InitializeIfNotSet(string key, object value)
    {
        stateCache.InitializeIfNotSet(key, value);
    }

    public void GetActionDataAndInitializeIfNotSet(string key, Func<object> getValue)
    {
        stateCache.GetValueAndInitializeIfNotSet(key, getValue);
    }

    /// <summary>
    /// Keeps fields belonging to forms on currently valid dynamic steps, plus ad hoc fields. Every
    /// other non-fixed field id is removed from State.
    /// </summary>
    public void RemoveUnusedDynamicFormData()
    {
        var dynamicFormSteps = WorkflowSteps.Where(s => DynamicWorkflow.IsDynamicFormStepValid(s, this)).Distinct().ToList();
        var validFields = dynamicFormSteps.SelectMany(s => formFieldRepo.GetFormFieldsFor(s.DynamicForm.Id)).ToList();
        // Ad hoc values not covered by a valid form are looked up individually and added to the
        // keep list.
        var adHocFormValues = State.DynamicFormFields
            .Where(kvp => kvp.Value.IsAdHocField && validFields.None(ff => ff.Id == kvp.Key))
            .Select(kvp => formFieldRepo.GetFormFieldFor(kvp.Key))
            .ToList();
        validFields.AddRange(adHocFormValues);

        // The list of ids is built first, so the dictionary is not changed while being enumerated.
        var invalidFormIds = State.DynamicFormFields.Keys.Where(k => validFields.All(v => v.Id != k) && k.IsNotAFixedFormField()).ToList();
        foreach (var invalidFormId in invalidFormIds)
        {
            if (State.DynamicFormFields.ContainsKey(invalidFormId))
            {
                State.DynamicFormFields.Remove(invalidFormId);
            }
        }
    }

    public void RemoveAdHocDynamicFormData()
    {
        // The ids are copied to an array before removal, for the same enumeration reason.
        var adHocFormIds = State.DynamicFormFields.Where(kvp => kvp.Value.IsAdHocField).Select(kvp => kvp.Key).ToArray();
        foreach (var adHocFormId in adHocFormIds)
        {
            if (State.DynamicFormFields.ContainsKey(adHocFormId))
            {
                State.DynamicFormFields.Remove(adHocFormId);
            }
        }
    }

    /// <summary>
    /// Matches either the step's own view or, for a dynamic form step, the view it was inserted
    /// around.
    /// </summary>
    protected bool ViewOrReferenceViewIs(WorkflowStep step, MobileViews view)
    {
        return step.View == view || DynamicFormReferenceViewIs(step, view);
    }

    private bool DynamicFormReferenceViewIs(WorkflowStep step, MobileViews view)
    {
        if (step.DynamicForm == null)
        {
            return false;
        }

        return step.ReferenceView == view;
    }

    /// <summary>
    /// DateTime.MinValue counts as never entered, so Effective then falls back to Finished.
    /// </summary>
    private DateTime? GetLastAssetEntryDate()
    {
        if (AllAssets.None())
        {
            return null;
        }

        var lastDatePopulated = AllAssets.Max(a => a.EnteredAt);
        return lastDatePopulated == DateTime.MinValue ? null : lastDatePopulated;
    }

    private void OnFirstGeolocationUpdate(Geolocation geolocation)
    {
        if (State.Geolocations.None())
        {
            State.Geolocations.Add(geolocation);
        }
    }

    /// <summary>
    /// Only fills a missing geolocation. An entry that already has one keeps it.
    /// </summary>
    private void SetGeolocation(IAssetEntry asset)
    {
        asset.Geolocation ??= GeolocationService.GetLast();
    }

    private void SetGeolocation(HardGoodEntry hardGood)
    {
        hardGood.Geolocation ??= GeolocationService.GetLast();
    }

    private void SetGeolocation(ServiceItemEntry serviceItem)
    {
        serviceItem.Geolocation ??= GeolocationService.GetLast();
    }

    /// <summary>
    /// Temporary data is cleared even when there are no media files. Media files are handed to a
    /// separate upload action that shares this state's list.
    /// </summary>
    public virtual async Task OnCompleted(AuthenticationSession authenticationSession, ServerConfiguration serverConfiguration)
    {
        IoC.Resolve<TemporaryActionData>().Clear();
        if (ActionMediaFiles.None())
        {
            return;
        }

        var uploadPhotosAction = new UploadPhotosAction(new ActionState
        {
            ActionMediaFiles = State.ActionMediaFiles,
            MobileAction = MobileAction.UploadDeliveryPhotosAction
        });

        await uploadPhotosAction.Store(authenticationSession, serverConfiguration);
    }

    /// <summary>
    /// Each file is deleted on its own. A failure is logged and the loop moves on to the next file.
    /// </summary>
    public virtual void OnCancelled()
    {
        IoC.Resolve<TemporaryActionData>().Clear();
        if (ActionMediaFiles.None())
        {
            return;
        }

        foreach (var mediaFile in ActionMediaFiles.Where(am => am.FullPath.HasValue()))
        {
            try
            {
                if (File.Exists(mediaFile.FullPath))
                {
                    File.Delete(mediaFile.FullPath);
                }
            }
            catch (Exception e)
            {
                logger.Error("Error while deleting media files", e);
            }
        }
    }

    public virtual Sound? CompletedSound => null;

    public virtual string CompletedMessage => null;

    public Guid MediaAssociationId => State.MediaAssociationId;

    public List<ActionMediaFile> ActionMediaFiles { get { return State.ActionMediaFiles; } set { State.ActionMediaFiles = value; } }

    public virtual int MinimumMediaCount => 0;

    /// <summary>
    /// A positive MaxPhotos from the generic config wins. Otherwise the default of 5 applies.
    /// </summary>
    public virtual int MaxMediaCount => genericConfig is { MaxPhotos: > 0 } ? genericConfig.MaxPhotos : MaxMediaCountDefault;

    /// <summary>
    /// True once the count reaches either the maximum or the minimum. With the default minimum of 0
    /// it is always true.
    /// </summary>
    public bool MeetsMinimumMediaRequirements => ActionMediaFiles.Count >= MaxMediaCount || ActionMediaFiles.Count >= MinimumMediaCount;
    public long TotalMediaSizeBytes => ActionMediaFiles.Sum(GetBytesSafe);

    /// <summary>
    /// A file missing from disk counts as 0 bytes.
    /// </summary>
    private static long GetBytesSafe(ActionMediaFile actionMediaFile)
    {
        return !File.Exists(actionMediaFile.FullPath) ? 0 : new FileInfo(actionMediaFile.FullPath).Length;
    }

    /// <summary>
    /// True when any form on the workflow contains a field for the given info type.
    /// </summary>
    public bool HasDynamicFormConfiguredFor(int customAssetInfoTypeId)
    {
        var dynamicFormIdsFromActionSteps = WorkflowSteps.Where(step => step.IsDynamicForm && step.DynamicForm != null).Select(step => step.DynamicForm.Id);
        var dynamicFormIdsWithCustomInfoType = formFieldRepo.GetFormFieldsForCustomAssetInfoType(customAssetInfoTypeId).Select(ff => ff.FormId);
        return dynamicFormIdsFromActionSteps.Intersect(dynamicFormIdsWithCustomInfoType).Any();
    }

    protected virtual IEnumerable<ISpecification<EnteredAssetData>> EnteredAssetSpecifications => [];

    /// <summary>
    /// Specifications run in order, and the first invalid result is returned. With none defined,
    /// every asset is valid.
    /// </summary>
    public virtual Task<ValidationResult> AssetEntryIsValidForAction(AssetEntry assetEntry, IEnumerable<AssetEntry> otherAssetsOnAction, IAdapter adapter)
    {
        var specificationData = new EnteredAssetData(assetEntry, otherAssetsOnAction);
        foreach (var specification in EnteredAssetSpecifications)
        {
            var validation = specification.IsSatisfiedBy(specificationData);
            if (validation.IsInvalid)
            {
                return Task.FromResult(validation);
            }
        }

        return Task.FromResult(ValidationResult.Valid());
    }

    public virtual Task<ValidationResult> ShouldResolveAsset(string tag, string serialNumber, IEnumerable<AssetEntry> otherPendingAssets, IAdapter adapter)
    {
        return Task.FromResult(ValidationResult.Valid());
    }

    public RecordCorrelation GetRecordCorrelationFor(RecordCorrelationType type)
    {
        var recordCorrelations = GetActionData<List<RecordCorrelation>>(ActionDataType.RecordCorrelations);
        // SingleOrDefault throws if two correlations share a type. AddOrUpdateRecordCorrelation
        // keeps at most one per type.
        return recordCorrelations?.SingleOrDefault(rc => rc.RecordCorrelationType == type);
    }

    public void AddOrUpdateRecordCorrelation(RecordCorrelation recordCorrelation)
    {
        if (recordCorrelation is null)
        {
            return;
        }
        // Any existing entry of the same type is replaced, then the list is written back to action
        // data.
        var currentValues = GetActionData<List<RecordCorrelation>>(ActionDataType.RecordCorrelations) ?? [];
        currentValues.RemoveAll(rc => rc.RecordCorrelationType == recordCorrelation.RecordCorrelationType);
        currentValues.Add(recordCorrelation);
        SetActionData(ActionDataType.RecordCorrelations, currentValues);
    }

    /// <summary>
    /// Only fields with a positive CustomInfoTypeId are checked. Matching values become null, but
    /// the fields stay in State.
    /// </summary>
    public void ClearDynamicFormFieldValuesForCustomInfoTypes(IEnumerable<int> customInfoTypeIds)
    {
        if (customInfoTypeIds.None())
        {
            return;
        }

        var customInfoTypeIdArr = customInfoTypeIds.ToArray();
        foreach (var dynamicFormField in State.DynamicFormFields
                     .Where(ff => ff.Value?.CustomInfoTypeId > 0)
                     .Select(ff => ff.Value))
        {
            if (dynamicFormField.CustomInfoTypeId.In(customInfoTypeIdArr))
            {
                dynamicFormField.Value = null;
            }
        }
    }

    public virtual Task OnChildActionResult(IAdapter adapter, ChildActionResult lastActionResult)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// There is one slot, so a second push before a pop overwrites the first result.
    /// </summary>
    public void PushChildActionResult(ChildActionResult result)
    {
        SetActionData(ChildActionResultKey, result);
    }

    /// <summary>
    /// Reading clears the slot, so a result is delivered once.
    /// </summary>
    public ChildActionResult PopChildActionResult()
    {
        var result = GetActionData<ChildActionResult>(ChildActionResultKey);
        if (result is not null)
        {
            RemoveActionData(ChildActionResultKey);
        }

        return result;
    }

    private const string ParentActionIdDataKey = nameof(BaseAction) + "_ParentActionIdDataKey";
    public int? ParentActionId
    {
        // Stored in action data, so it survives with State.
        get => GetActionData<int?>(ParentActionIdDataKey);
        set => SetActionData(ParentActionIdDataKey, value);
    }

    public bool IsChildAction => ParentActionId != null;

    public virtual void HandleTransferredAssets(IEnumerable<AssetEntry> assets)
    {
        // Primary use case is Equipment Management but may need to be expanded for others (ie. reclassifications)
        if (assets.HasItems())
        {
            SetAssets(assets);
        }
    }

    /// <summary>
    /// Empty unless the device config enables this. Otherwise it counts assets for each new product
    /// code that is set.
    /// </summary>
    public virtual Dictionary<ProductCode, int> ReclassificationCounts
    {
        get
        {
            if (!deviceConfig.GenerateEmptyProductCodeUsingAssetFamily)
            {
                return new Dictionary<ProductCode, int>();
            }

            return Assets.Where(ae => ae.NewProductCode != null)
                         .GroupBy(ae => ae.NewProductCode)
                         .ToDictionary(group => group.Key, group => group.Count());
        }
    }

    /// <summary>
    /// TransferActionId.Value throws when no transfer action is set.
    /// </summary>
    public virtual TransferActionRequest GetTransferActionRequest() => new()
    {
        ActionId = TransferActionId.Value,
        Assets = Assets.ToList()
    };

    private Core.Services.VoiceEntry.VoiceEntryMetrics actionVoiceEntryMetrics;
    /// <summary>
    /// Created on first read and kept for the life of the instance.
    /// </summary>
    public Core.Services.VoiceEntry.VoiceEntryMetrics ActionVoiceEntryMetrics => actionVoiceEntryMetrics ??= new();
}
