// Stand-in of the app's server: containers (bundles, packs, pallets): what a container holds (the app's
// Containers, ContainerAssets and ContainerNonHolderNSAssets rows, and its hard goods), sorting assets into it
// online, closing it with its materials, emptying it.
using TelviNix.Mobile.Data.Tables;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.Server;

public sealed partial class Api
{
    public ContainerResult Handle(ContainerRequest request) => ContainerResult<ContainerResult>(ContainerByTag(request.ContainerTag), request.IncludeChildren, request.IncludeAssetAlerts);

    /// <summary>The container to sort for the action; it says when it was last sorted for another action.</summary>
    public SortContainerResult Handle(SortContainerRequest request)
    {
        var container = ContainerByTag(request.ContainerTag);
        var state = ContainerState(container);
        var result = ContainerResult<SortContainerResult>(container, request.IncludeChildren, request.IncludeAssetAlerts);
        result.IsContainerUseChanging = state.SortActionId.HasValue && state.SortActionId != request.ActionTId;
        if (!request.SkipStoringStateOnServer)
        {
            state.SortActionId = request.ActionTId;
        }

        return result;
    }

    public ContainerMaterialsResult Handle(MaterialsForContainerRequest request) => new()
    {
        Materials = ContainerState(Store.Containers.FirstOrDefault(c => c.Id == request.ContainerTId) ?? throw NotFound("container", request.ContainerTId)).Materials
            .Select(m => new ContainerMaterial { ActionId = m.ActionId, MaterialCodeId = m.MaterialCodeId, Name = Store.MaterialCodes.FirstOrDefault(c => c.Id == m.MaterialCodeId)?.Name, LotNumber = m.LotNumber })
            .ToList()
    };

    /// <summary>
    /// Puts the asset in the container. An asset in another container moves only once the move is confirmed; a
    /// container scanned instead is the container the user switches to.
    /// </summary>
    public SortContainerAssetResult Handle(AddAssetToContainerSortRequest request)
    {
        var container = ContainerByTag(request.ContainerTag);
        var asset = AssetsByTag(request.AssetTag).FirstOrDefault() ?? throw new ApiException(404, "AssetNotFound", $"No asset has the tag {request.AssetTag}.");
        var parent = ParentContainer(asset);
        var switching = Container(asset) != null;
        var needsConfirmation = !switching && parent != null && parent.Id != container.AssetId && !request.ConfirmMove;
        if (!switching && !needsConfirmation)
        {
            PutInContainer(container, asset);
        }

        return new SortContainerAssetResult
        {
            AssetTId = asset.Id,
            Tag = asset.TrackNum,
            SerialNumber = asset.CrossRef,
            ProductCode = ProductCodeReference(asset.ProductCodeId),
            Ownership = Store.Ownerships.FirstOrDefault(o => o.Id == asset.OwnershipId) is { } o ? new OwnershipReference { TId = o.Id, MId = o.Name, Name = o.Name } : null,
            UseStateId = asset.UseStateId,
            AssetNeedsMoveConfirmation = needsConfirmation,
            IsSwitchingContainer = switching,
            Alerts = request.IncludeAssetAlerts
                ? Detail(asset).Alerts.Select(a => new SortContainerAssetAlert { AssetTId = asset.Id, Tag = asset.TrackNum, SerialNumber = asset.CrossRef, AlertText = a }).ToList()
                : []
        };
    }

    public object Handle(AddNotScannedToContainerSortRequest request)
    {
        var container = ContainerByTag(request.ContainerTag);
        Store.ContainerNonHolderNSAssets.RemoveAll(n => n.ContainerId == container.Id && n.ProductCodeId == request.ProductCode.TId);
        if (request.Quantity > 0)
        {
            Store.ContainerNonHolderNSAssets.Add(new ContainerNonHolderNSAssetTable { Id = Store.NewId(), ContainerId = container.Id, ProductCodeId = request.ProductCode.TId, OriginalQuantity = request.Quantity });
        }

        return null;
    }

    public object Handle(AddHardGoodToContainerSortRequest request)
    {
        Picked(ContainerState(ContainerByTag(request.ContainerTag)).HardGoods, request.ProductCode.TId, request.Quantity, null);
        return null;
    }

    public object Handle(RemoveAssetFromContainerSortRequest request)
    {
        var container = ContainerByTag(request.ContainerTag);
        var asset = AssetsByTag(request.AssetTag).FirstOrDefault() ?? throw NotFound("asset", request.AssetTag);
        foreach (var row in Store.ContainerAssets.Where(r => r.ContainerId == container.Id && r.AssetId == asset.Id))
        {
            row.IsRemoved = true;
        }

        return null;
    }

    /// <summary>Starts the container's sort again: it is emptied.</summary>
    public object Handle(RestartContainerRequest request)
    {
        Empty(ContainerByTag(request.ContainerTag));
        return null;
    }

    /// <summary>Closes the container's sort with the materials used and the properties its assets take.</summary>
    public object Handle(CloseContainerRequest request)
    {
        Keep(request);
        var container = ContainerByTag(request.ContainerTag);
        var state = ContainerState(container);
        state.Materials.RemoveAll(m => m.ActionId == request.ActionTId);
        state.Materials.AddRange((request.Materials ?? []).Select(m => new ContainerMaterialEntry { ActionId = request.ActionTId, MaterialCodeId = m.MaterialCodeId, LotNumber = m.LotNumber }));
        state.SortActionId = null;
        foreach (var asset in ContainedAssets(container))
        {
            SetProperties(asset, (request.CustomAssetInfoForContainedAssets ?? []).Select(p => new CustomAssetProperty { TId = p.TId, Value = p.Value }));
        }

        return null;
    }

    public object Handle(AddNewContainers request)
    {
        AddNew(request, request.Containers, false, null, container: true);
        return null;
    }

    /// <summary>A container sorted on the device: it then holds the assets, not scanned products and hard goods entered, at the location.</summary>
    public object Handle(SortContainerRecordSaveRequest request)
    {
        var record = Keep(request);
        var containerAsset = FindAsset(request.Container) ?? throw NotFound("container", request.Container.Tag?.Value);
        var container = Container(containerAsset) ?? throw NotFound("container", containerAsset.TrackNum);
        Empty(container);
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            var asset = FindAsset(entered) ?? NewAsset(entered.Tag?.Value, entered.SerialNumber);
            PutInContainer(container, asset);
            Move(asset, record, request, request.Location?.TId ?? asset.LocationId, null, SortActions.GetValueOrDefault(request.SortType));
        }

        Store.ContainerNonHolderNSAssets.AddRange((request.Assets?.NotScanned ?? []).Select(n => new ContainerNonHolderNSAssetTable
        {
            Id = Store.NewId(), ContainerId = container.Id, ProductCodeId = n.ProductCode.TId, OriginalQuantity = n.Quantity
        }));
        ContainerState(container).HardGoods.AddRange((request.HardGoods ?? []).Select(h => new PickedItem { ProductCodeId = h.ProductCode.TId, Quantity = h.Quantity }));
        Move(containerAsset, record, request, request.Location?.TId ?? containerAsset.LocationId, null, SortActions.GetValueOrDefault(request.SortType));
        return null;
    }

    public object Handle(CreateEmptyContainerRecord request)
    {
        Keep(request);
        foreach (var entered in request.Containers?.Tagged ?? [])
        {
            var asset = FindAsset(entered.AssetTId, entered.Tag?.Value, null) ?? throw NotFound("container", entered.Tag?.Value);
            Empty(Container(asset) ?? throw NotFound("container", asset.TrackNum));
        }

        return null;
    }

    public object Handle(CreateRecordMaterialsRecord request)
    {
        Keep(request);
        var asset = FindAsset(request.Container.AssetTId, request.Container.Tag?.Value, null) ?? throw NotFound("container", request.Container.Tag?.Value);
        var state = ContainerState(Container(asset) ?? throw NotFound("container", asset.TrackNum));
        const int RecordMaterials = 10031;
        state.Materials.RemoveAll(m => m.ActionId == RecordMaterials);
        state.Materials.AddRange((request.Materials ?? []).Select(m => new ContainerMaterialEntry { ActionId = RecordMaterials, MaterialCodeId = m.MaterialCodeId, LotNumber = m.LotNumber }));
        return null;
    }

    /// <summary>The sort actions by the kind of container sort (the ids of the app's WorkflowConfig.json).</summary>
    private static readonly Dictionary<SortContainerTypes, int> SortActions = new()
    {
        [SortContainerTypes.Fill] = 10042, [SortContainerTypes.Delivery] = 88, [SortContainerTypes.BranchTransfer] = 10043
    };

    internal ContainerTable Container(AssetTable asset) => Store.Containers.FirstOrDefault(c => c.AssetId == asset.Id);

    /// <summary>The container asset that holds the asset, if any.</summary>
    internal AssetTable ParentContainer(AssetTable asset)
    {
        var row = Store.ContainerAssets.FirstOrDefault(r => r.AssetId == asset.Id && !r.IsRemoved);
        var container = row == null ? null : Store.Containers.FirstOrDefault(c => c.Id == row.ContainerId);
        return container == null ? null : Store.Assets.FirstOrDefault(a => a.Id == container.AssetId);
    }

    internal List<AssetTable> ContainedAssets(ContainerTable container) =>
        Store.ContainerAssets.Where(r => r.ContainerId == container.Id && !r.IsRemoved).Select(r => Asset(r.AssetId)).ToList();

    internal ContainerState ContainerState(ContainerTable container)
    {
        var state = Store.ContainerStates.FirstOrDefault(s => s.ContainerId == container.Id);
        if (state == null)
        {
            state = new ContainerState { ContainerId = container.Id };
            Store.ContainerStates.Add(state);
        }

        return state;
    }

    private ContainerTable ContainerByTag(string tag) =>
        AssetsByTag(tag).Select(Container).FirstOrDefault(c => c != null) ?? throw new ApiException(404, "ContainerNotFound", $"No container has the tag {tag}.");

    private void PutInContainer(ContainerTable container, AssetTable asset)
    {
        foreach (var row in Store.ContainerAssets.Where(r => r.AssetId == asset.Id && !r.IsRemoved))
        {
            row.IsRemoved = true;
        }

        Store.ContainerAssets.Add(new ContainerAssetTable { Id = Store.NewId(), ContainerId = container.Id, AssetId = asset.Id });
    }

    private void Empty(ContainerTable container)
    {
        foreach (var row in Store.ContainerAssets.Where(r => r.ContainerId == container.Id))
        {
            row.IsRemoved = true;
        }

        Store.ContainerNonHolderNSAssets.RemoveAll(n => n.ContainerId == container.Id);
        ContainerState(container).HardGoods.Clear();
    }

    private T ContainerResult<T>(ContainerTable container, bool withChildren, bool withAlerts) where T : ContainerResult, new()
    {
        var asset = Asset(container.AssetId);
        var children = ContainedAssets(container);
        var notScanned = Store.ContainerNonHolderNSAssets.Where(n => n.ContainerId == container.Id).ToList();
        var hardGoods = ContainerState(container).HardGoods;
        return new T
        {
            AssetTId = asset.Id,
            ContainerTId = container.Id,
            Tag = asset.TrackNum,
            ProductCode = ProductCodeReference(asset.ProductCodeId),
            Ownership = Store.Ownerships.FirstOrDefault(o => o.Id == asset.OwnershipId) is { } o ? new OwnershipReference { TId = o.Id, MId = o.Name, Name = o.Name } : null,
            HasChildren = children.Count + notScanned.Count + hardGoods.Count > 0,
            Assets = withChildren ? children.Select(c => new ContainerResultAsset { AssetTId = c.Id, Tag = c.TrackNum, SerialNumber = c.CrossRef, ProductCodeTId = c.ProductCodeId, ProductCodeName = ProductCode(c.ProductCodeId)?.Name }).ToList() : null,
            NotScannedAssets = withChildren ? notScanned.Select(n => new ContainerResultItemWithQuantity { ProductCodeTId = n.ProductCodeId, ProductCodeName = ProductCode(n.ProductCodeId)?.Name, Quantity = n.OriginalQuantity - n.DeliveredQuantity }).ToList() : null,
            HardGoods = withChildren ? hardGoods.Select(h => new ContainerResultHardGoodItemWithQuantity { ProductCodeTId = h.ProductCodeId, ProductCodeName = HardGoodName(h.ProductCodeId), Quantity = h.Quantity }).ToList() : null,
            Alerts = withAlerts ? children.Prepend(asset).SelectMany(a => Detail(a).Alerts.Select(text => new ContainerResultAssetAlert { AssetTId = a.Id, Tag = a.TrackNum, SerialNumber = a.CrossRef, AlertText = text })).ToList() : null
        };
    }
}
