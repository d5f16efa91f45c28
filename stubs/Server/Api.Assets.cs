// Stand-in of the app's server: the asset lookups (by tag, serial number or id, for an action, for packs), the
// asset's history, alerts and reservations, inventory counts, and the product codes and balances at customers.
using TelviNix.Mobile.Data.Tables;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using ReservedAssetResult = TelviNix.RestApi.Interface.Models.ReservedAssetResult;

namespace TelviNix.Server;

public sealed partial class Api
{
    public AssetQueryResult Handle(AssetsByTag request) => Query(AssetsByTag(request.Tag), request.IncludeContainerChildren);

    public AssetQueryResult Handle(AssetsBySerial request) => Query(AssetsBySerial(request.SerialNumber), request.IncludeContainerChildren);

    public AssetQueryResult Handle(AssetRequest request) => Query(Store.Assets.Where(a => a.Id == request.TId), request.IncludeContainerChildren);

    /// <summary>
    /// The assets of the tag for the action; the key fields, product code and asset family narrow the match when
    /// the tag is shared. The asset's own record says whether it may take part (its status, holder ...).
    /// </summary>
    public AssetQueryResult Handle(AssetsByTagForAction request) =>
        Query(Narrow(AssetsByTag(request.Tag), request.CustomProperties, request.ProductCode, request.AssetFamily), request.IncludeContainerChildren);

    public AssetQueryResult Handle(AssetsBySerialForAction request) =>
        Query(Narrow(AssetsBySerial(request.SerialNumber), request.CustomProperties, request.ProductCode, request.AssetFamily), request.IncludeContainerChildren);

    /// <summary>A pack's assets are those its container holds.</summary>
    public AssetQueryResult Handle(AssetsByTagForUnmakePack request) =>
        Query(AssetsByTag(request.Tag).Where(a => Container(a) != null), true);

    /// <summary>An asset may join a pack of the product code when it is not in a container already.</summary>
    public AssetQueryResult Handle(AssetsByTagForAddToPack request) =>
        Query(AssetsByTag(request.Tag).Where(a => ParentContainer(a) == null && a.ProductCodeId != request.PackProductCodeId), false);

    public AssetsByTagPreviouslyUsedValidationResult Handle(AssetsByTagPreviouslyUsedValidation request) =>
        new() { PreviouslyUsed = AssetsByTag(request.Tag).Any() };

    public CustomPropertyTypeQueryResult Handle(CustomAssetPropertiesRequest request) =>
        Rows<CustomPropertyTypeQueryResult, CustomPropertyTypeResult>(Store.CustomAssetInfoTypes.Select(t => new CustomPropertyTypeResult { TId = t.Id, Name = t.Name }));

    public CustomPropertyTypeQueryResult Handle(CustomerCustomInfoRequest request) =>
        Rows<CustomPropertyTypeQueryResult, CustomPropertyTypeResult>(Store.CustomInfoTypes.Select(t => new CustomPropertyTypeResult { TId = t.Id, Name = t.Name }));

    /// <summary>The options of the property type, those of the action where it has its own.</summary>
    public CustomAssetOptionFilterResult Handle(CustomAssetOptionFilterRequest request)
    {
        var options = Store.CustomAssetInfoOptions.Where(o => o.TypeId == request.TId).Select(o => o.Id).ToList();
        var forAction = Store.ActionToCustomAssetInfoOptions.Where(o => o.ActionId == request.ActionTId && o.CustomAssetInfoTypeId == request.TId).Select(o => o.CustomAssetInfoOptionId).ToList();
        return new() { Options = options.Where(o => forAction.Count == 0 || forAction.Contains(o)).Select(o => new CustomAssetOptionIdentity { TId = o }).ToList() };
    }

    public QueryResult<AssetHistoryResult> Handle(AssetHistoryRequest request) =>
        Rows<QueryResult<AssetHistoryResult>, AssetHistoryResult>(Store.History.Where(h => h.AssetId == request.TId)
            .OrderByDescending(h => h.Date).Take(request.MaxRows > 0 ? request.MaxRows : int.MaxValue)
            .Select(h => new AssetHistoryResult
            {
                Action = new ActionReference { TId = h.ActionId, Name = h.ActionName },
                EffectiveDate = h.Date,
                ResultingLocation = Place(h.LocationId, h.HolderId),
                Origin = Place(h.OriginLocationId, h.OriginHolderId),
                Invoice = h.Invoice,
                HolderStr = Holder(h.HolderId ?? 0)?.HolderStr
            }));

    /// <summary>The count of assets by location (or customer) and product code.</summary>
    public QueryResult<InventorySummaryResult> Handle(InventorySummary request) =>
        Rows<QueryResult<InventorySummaryResult>, InventorySummaryResult>(Store.Assets
            .Where(a => (request.LocationTId == null || a.LocationId == request.LocationTId) && (request.ProductCodeTId == null || a.ProductCodeId == request.ProductCodeTId))
            .GroupBy(a => (a.LocationId, a.HolderId, a.ProductCodeId))
            .Select(g => new InventorySummaryResult
            {
                LocationTId = g.Key.LocationId,
                LocationMId = Location(g.Key.LocationId)?.Str,
                LocationName = Location(g.Key.LocationId)?.Name,
                HolderId = g.Key.HolderId > 0 ? g.Key.HolderId : null,
                DisplayName = Holder(g.Key.HolderId)?.HolderName ?? Location(g.Key.LocationId)?.Name,
                ProductCodeTId = g.Key.ProductCodeId,
                ProductCodeMId = ProductCode(g.Key.ProductCodeId)?.Name,
                Quantity = g.Count(),
                DaysAtLocation = g.Max(a => (DateTime.UtcNow - Detail(a).Since).Days)
            }));

    public QueryResult<InventoryDetailResult> Handle(InventoryDetail request) =>
        Rows<QueryResult<InventoryDetailResult>, InventoryDetailResult>(Store.Assets
            .Where(a => a.LocationId == request.LocationTId && a.ProductCodeId == request.ProductCodeTId)
            .Select(a => new InventoryDetailResult
            {
                AssetId = a.Id,
                LocationTId = a.LocationId,
                ProductCodeTId = a.ProductCodeId,
                TrackNum = a.TrackNum,
                CrossRef = a.CrossRef,
                UseState = Store.UseStates.FirstOrDefault(u => u.Id == a.UseStateId)?.ClientGivenName,
                DaysAtLocation = (DateTime.UtcNow - Detail(a).Since).Days
            }));

    public ReservedAssetsQueryResult Handle(AssetsReservedForOrderRequest request) => Reserved([request.OrderNumber]);

    public ReservedAssetsQueryResult Handle(AssetsReservedForTripRequest request) =>
        Reserved(Store.Orders.Where(o => o.TripNumber == request.TripNumber).Select(o => o.OrderNumber).ToList());

    /// <summary>The alerts of the assets (and their notes when asked).</summary>
    public QueryResult<AssetAlertResult> Handle(AssetAlertSearch request) =>
        Rows<QueryResult<AssetAlertResult>, AssetAlertResult>(request.Assets.SelectMany(entered =>
        {
            var asset = FindAsset(entered.TId, entered.Tag, entered.SerialNumber);
            if (asset == null)
            {
                return [];
            }

            var detail = Detail(asset);
            return detail.Alerts.Concat(entered.IncludeAssetNotes ? detail.Notes : [])
                .Select(text => new AssetAlertResult { AssetTId = asset.Id, Tag = asset.TrackNum, SerialNumber = asset.CrossRef, AlertText = text });
        }));

    /// <summary>An asset may take a product code (or family) of its own asset type.</summary>
    public bool Handle(ValidateReclassification request)
    {
        var asset = Store.Assets.FirstOrDefault(a => a.Id == request.AssetId) ?? throw NotFound("asset", request.AssetId);
        var productCode = request.NewProductCodeId == null ? null : ProductCode(request.NewProductCodeId.Value);
        return productCode == null || productCode.AssetTypeId == ProductCode(asset.ProductCodeId)?.AssetTypeId;
    }

    /// <summary>What a customer holds, by product code.</summary>
    public ProductBalances Handle(ProductBalancesByCustomer request)
    {
        var holder = Store.Holders.FirstOrDefault(h => h.HolderStr.Equals(request.CustomerMId, StringComparison.OrdinalIgnoreCase))
            ?? throw NotFound("customer", request.CustomerMId);
        var holders = request.IncludeChildAssets ? Store.Holders.Where(h => h.Id == holder.Id || h.ParentId == holder.Id).Select(h => h.Id).ToList() : [holder.Id];
        return Rows<ProductBalances, ProductBalance>(Store.Assets.Where(a => holders.Contains(a.HolderId)).GroupBy(a => a.ProductCodeId)
            .Select(g => new ProductBalance { ProductCode = ProductCodeReference(g.Key), Quantity = g.Count() }));
    }

    /// <summary>The product codes, hard goods and services that the customer's orders and assets have used.</summary>
    public AllTypeProductCodesResult Handle(UsedProductCodesByHolder request)
    {
        var orders = Store.Orders.Where(o => o.HolderId == request.HolderId).Select(o => o.Id).ToList();
        var productCodes = Store.Assets.Where(a => a.HolderId == request.HolderId).Select(a => a.ProductCodeId)
            .Concat(Store.OrderItems.Where(i => orders.Contains(i.OrderId)).Select(i => i.ProductCodeId)).Distinct()
            .Where(id => !request.ExcludeEmptyProductCodes || ProductCode(id)?.IsEmpty != true);
        return new()
        {
            ProductCodes = productCodes.Select(ProductCodeReference).ToList(),
            HardGoodProductCodes = Store.OrderHardGoodItems.Where(i => orders.Contains(i.OrderId)).Select(i => i.HardGoodProductCodeId).Distinct()
                .Select(id => new HardGoodProductCodeReference { TId = id, MId = Store.HardGoodProductCodes.FirstOrDefault(h => h.Id == id)?.Name }).ToList()
        };
    }

    /// <summary>How long a fill of the product code keeps (no expiry when the store gives none).</summary>
    public ProductCodeExpirationResult Handle(ProductCodeExpiration request) =>
        new() { Success = true, DaysToExpire = Store.ShelfLifeDays.TryGetValue(request.TId, out var days) ? days : null };

    private IEnumerable<AssetTable> AssetsByTag(string tag) =>
        Store.Assets.Where(a => tag != null && tag.Equals(a.TrackNum, StringComparison.OrdinalIgnoreCase));

    /// <summary>The app strips "-" from the serial numbers that it sends (ScrubAsSerialNumber); the store's keep theirs.</summary>
    private IEnumerable<AssetTable> AssetsBySerial(string serial) =>
        Store.Assets.Where(a => serial != null && serial.Replace("-", "").Equals(a.CrossRef?.Replace("-", ""), StringComparison.OrdinalIgnoreCase));

    private IEnumerable<AssetTable> Narrow(IEnumerable<AssetTable> assets, List<CustomProperty> keyFields, ProductCodeReference productCode, AssetFamilyReference family)
    {
        var found = assets.Where(a => (productCode == null || a.ProductCodeId == productCode.TId)
            && (keyFields ?? []).All(k => !Detail(a).Properties.TryGetValue(k.TId, out var value) || value == k.Value)).ToList();
        return found.Count > 0 ? found : assets;
    }

    /// <summary>The asset of the id, else of the tag, else of the serial number; null when none matches.</summary>
    internal AssetTable FindAsset(int? id, string tag, string serial) =>
        (id > 0 ? Store.Assets.FirstOrDefault(a => a.Id == id) : null)
        ?? (string.IsNullOrEmpty(tag) ? null : AssetsByTag(tag).FirstOrDefault())
        ?? (string.IsNullOrEmpty(serial) ? null : AssetsBySerial(serial).FirstOrDefault());

    internal AssetTable FindAsset(IRecordCreationAsset entered) =>
        FindAsset((entered as IRecordCreationAssetWithTId)?.TId, entered.Tag?.Value, entered.SerialNumber);

    internal AssetDetail Detail(AssetTable asset)
    {
        var detail = Store.AssetDetails.FirstOrDefault(d => d.AssetId == asset.Id);
        if (detail == null)
        {
            detail = new AssetDetail { AssetId = asset.Id };
            Store.AssetDetails.Add(detail);
        }

        return detail;
    }

    private AssetQueryResult Query(IEnumerable<AssetTable> assets, bool withChildren) =>
        Rows<AssetQueryResult, AssetResult>(assets.ToList().Select(a => AssetResult(a, withChildren)));

    /// <summary>The asset as the lookups return it: where it is (a location, or the customer who holds it) and what it is.</summary>
    internal AssetResult AssetResult(AssetTable asset, bool withChildren = true)
    {
        var detail = Detail(asset);
        var productCode = ProductCode(asset.ProductCodeId);
        var assetType = Store.AssetTypes.FirstOrDefault(t => t.Id == productCode?.AssetTypeId);
        var group = Store.AssetGroups.FirstOrDefault(g => g.Id == assetType?.AssetGroupId);
        var category = Store.AssetCategories.FirstOrDefault(c => c.Id == group?.AssetCategoryId);
        var holder = Holder(asset.HolderId);
        var owner = Holder(asset.OwnerHolderId ?? 0);
        var ownership = Store.Ownerships.FirstOrDefault(o => o.Id == asset.OwnershipId);
        var containerRow = Container(asset);
        var parent = ParentContainer(asset);
        return new AssetResult
        {
            TId = asset.Id,
            Tag = asset.TrackNum,
            SerialNumber = asset.CrossRef,
            Status = asset.Status,
            UseStateTId = asset.UseStateId,
            UseState = Store.UseStates.FirstOrDefault(u => u.Id == asset.UseStateId)?.ClientGivenName,
            HasNeverBeenFilled = !detail.HasBeenFilled,
            IsContainer = containerRow != null,
            ContainerTId = containerRow?.Id,
            ProductCode = ProductCodeReference(asset.ProductCodeId),
            AssetType = assetType == null ? null : new AssetTypeReference { TId = assetType.Id, MId = assetType.Name, Name = assetType.Name },
            AssetGroup = group == null ? null : new AssetGroupReference { TId = group.Id, MId = group.Name },
            AssetCategory = category == null ? null : new AssetCategoryReference { TId = category.Id, MId = category.Name },
            ExpirationDate = DateTime.TryParse(asset.ExpDate, out var expiration) ? expiration : null,
            Ownership = ownership == null ? null : new OwnershipReference { TId = ownership.Id, MId = ownership.Name, Name = ownership.Name },
            OwnerHolderId = owner?.Id,
            OwnerHolderStr = owner?.HolderStr,
            OwnerHolderName = owner?.HolderName,
            OrderItemOwnerFlag = asset.OrderItemOwnerFlagId.HasValue ? new OrderItemOwnerFlagReference { TId = asset.OrderItemOwnerFlagId.Value } : null,
            ReservedForOrderNumber = detail.ReservedForOrderNumber,
            LotNumber = asset.LotNumber,
            Volume = asset.Volume.HasValue
                ? new AssetVolumeReference { Value = asset.Volume.Value, UnitOfMeasure = new UnitOfMeasureReference { Code = Store.UnitOfMeasures.FirstOrDefault(u => u.Id == asset.VolumeUnitOfMeasureId)?.Code } }
                : null,
            Location = holder == null && asset.LocationId > 0
                ? new AssetLocationReference { TId = asset.LocationId, MId = Location(asset.LocationId)?.Str, Name = Location(asset.LocationId)?.Name }
                : null,
            Customer = holder == null ? null : new CustomerReference { TId = holder.Id, MId = holder.HolderStr, Name = holder.HolderName },
            Notes = detail.Notes.Select(n => new TelviNix.RestApi.Interface.Models.AssetNote { Text = n }).ToList(),
            Alerts = detail.Alerts.Select(text => new AssetResultAlert { AssetTId = asset.Id, Tag = asset.TrackNum, SerialNumber = asset.CrossRef, AlertText = text }).ToList(),
            CustomAssetProperties = detail.Properties.Select(p => new CustomAssetPropertyResponse
            {
                PropertyTypeTId = p.Key,
                Name = Store.CustomAssetInfoTypes.FirstOrDefault(t => t.Id == p.Key)?.Name,
                Value = p.Value
            }).ToList(),
            ChildItems = withChildren && containerRow != null
                ? new AssetResultChildItems
                {
                    Assets = ContainedAssets(containerRow).Select(c => AssetResult(c, false)).ToList(),
                    NotScannedAssets = Store.ContainerNonHolderNSAssets.Where(n => n.ContainerId == containerRow.Id)
                        .Select(n => new AssetResultChildItemWithQuantity { ProductCodeTId = n.ProductCodeId, ProductCodeName = ProductCode(n.ProductCodeId)?.Name, Quantity = n.OriginalQuantity - n.DeliveredQuantity }).ToList(),
                    HardGoods = ContainerState(containerRow).HardGoods
                        .Select(h => new AssetResultChildHardGood { ProductCodeTId = h.ProductCodeId, ProductCodeName = HardGoodName(h.ProductCodeId), Quantity = h.Quantity }).ToList()
                }
                : null,
            ParentContainerAsset = parent == null ? null : new AssetResultParentContainer { TId = parent.Id, Tag = parent.TrackNum, SerialNumber = parent.CrossRef },
            MissingPropertyFieldIds = Store.RequiredAssetProperties.Where(r => r.ProductCodeId == asset.ProductCodeId)
                .Select(r => Store.FormFields.First(f => f.Id == r.FormFieldId))
                .Where(f => !detail.Properties.ContainsKey(ServiceStack.Text.JsonSerializer.DeserializeFromString<TelviNix.Mobile.Models.FormFieldConfig>(f.Configuration).CustomAssetInfoTypeId))
                .Select(f => f.Id).ToList()
        };
    }

    private ReservedAssetsQueryResult Reserved(ICollection<string> orderNumbers) =>
        Rows<ReservedAssetsQueryResult, ReservedAssetResult>(Store.Assets.Where(a => orderNumbers.Contains(Detail(a).ReservedForOrderNumber))
            .Select(a => new ReservedAssetResult { AssetId = a.Id, TrackNum = a.TrackNum, CrossRef = a.CrossRef, ProductCode = ProductCodeReference(a.ProductCodeId) }));

    private AssetHistoryResultGenericLocation Place(int? locationId, int? holderId)
    {
        if (Holder(holderId ?? 0) is { } holder)
        {
            return new() { TId = holder.Id, MId = holder.HolderStr, Name = holder.HolderName, Type = AssetHistoryResultLocationType.Customer };
        }

        var location = Location(locationId ?? 0);
        return location == null ? null : new()
        {
            TId = location.Id,
            MId = location.Str,
            Name = location.Name,
            Type = location.Type == "Truck" ? AssetHistoryResultLocationType.Truck : AssetHistoryResultLocationType.Location
        };
    }

    /// <summary>A query result of all the rows.</summary>
    internal static TResult Rows<TResult, TRow>(IEnumerable<TRow> rows) where TResult : QueryResult<TRow>, new()
    {
        var result = new TResult { Rows = rows.ToList() };
        result.TotalRows = result.Rows.Count;
        return result;
    }
}
