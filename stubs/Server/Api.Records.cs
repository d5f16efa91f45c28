// Stand-in of the app's server: the records that the app posts (deliveries, fills, asset records, audits ...). Each
// is kept as it came, and what it means is applied to the store: a delivered asset is then held by the customer, a
// returned one is back at the truck or branch, a filled one is full and its lot in use, an added one exists ...
// A tag (or serial number) that the store does not know stays on the record: where the record places its assets,
// it is a new asset there; elsewhere nothing else changes for it.
using System.Reflection;
using ServiceStack.Text;
using TelviNix.Mobile.Data.Tables;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.Server;

public sealed partial class Api
{
    private const byte Junk = 3;

    /// <summary>The action of each kind of record (the ids of the app's WorkflowConfig.json), for the asset history.</summary>
    private static readonly Dictionary<Type, int> RecordActions = new()
    {
        [typeof(Delivery)] = 6, [typeof(Fill)] = 24, [typeof(FillForCustomer)] = 10024, [typeof(AddNewAssets)] = 11,
        [typeof(CreateRegisterTemporaryAssetRecord)] = 145, [typeof(AddNewBulkTanks)] = 61, [typeof(MakeBundle)] = 101, [typeof(Pack)] = 63,
        [typeof(SetVolumeByFOTRequest)] = 10037, [typeof(SetAssetExpirationDateRequest)] = 10036, [typeof(CreateReclassifyRecord)] = 13,
        [typeof(CreateReplaceBarcodeRecord)] = 10033, [typeof(CreateRemoveLotRecord)] = 10032, [typeof(CreateReserveRecord)] = 10034,
        [typeof(CreateSortAssetsRecord)] = 10041, [typeof(CreateCondemnAssetsRecord)] = 10019, [typeof(CreateCustomerAuditRecord)] = 10021,
        [typeof(MoveAssetsByFOTRequest)] = 10027, [typeof(CreateLocateRecordByTId)] = 10025, [typeof(CreateComplaintRecord)] = 118,
        [typeof(CreateVendorReceiveRecord)] = 10044, [typeof(CreateSendMultipleAssetsToMaintenanceRecord)] = 102, [typeof(CreateAnalysisRecord)] = 10016,
        [typeof(TruckLoad)] = 55, [typeof(TruckUnload)] = 56
    };

    /// <summary>Ships to the customer, returns to the truck (or the branch the delivery left from); the order is delivered.</summary>
    public TAResponse Handle(Delivery request)
    {
        var record = Keep(request);
        var customer = Customer(request.Customer);
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            var asset = FindAsset(entered) ?? NewAsset(entered.Tag?.Value, entered.SerialNumber);
            SetProductCode(asset, entered.ProductCode?.TId);
            asset.LotNumber = entered.LotNumber ?? asset.LotNumber;
            Detail(asset).ReservedForOrderNumber = null;
            if (entered.Direction == AssetMovement.Ship)
            {
                Move(asset, record, request, locationId: 0, customer?.Id);
            }
            else
            {
                Move(asset, record, request, request.Truck?.TId > 0 ? request.Truck.TId : request.OriginLocation?.TId ?? 0, null);
            }
        }

        var orderNumber = request.OrderNumberScannable?.Value ?? request.OrderNumber;
        foreach (var order in Store.Orders.Where(o => orderNumber != null && o.OrderNumber == orderNumber))
        {
            order.IsOrderDelivered = true;
        }

        return new TAResponse();
    }

    /// <summary>The assets are full of the product code, at the location, with the lot (now in use) and volume.</summary>
    public RecordResponse Handle(Fill request)
    {
        var record = Keep(request);
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            var asset = FindAsset(entered) ?? NewAsset(entered.Tag?.Value, entered.SerialNumber);
            Filled(asset, entered.ProductCode?.TId, entered.LotNumber, entered.Volume?.Value, entered.ExpirationDate);
            Move(asset, record, request, request.Location?.TId ?? asset.LocationId, null);
        }

        foreach (var container in request.Containers)
        {
            Detail(Asset(container.AssetId)).HasBeenFilled = true;
        }

        foreach (var filled in request.WorkOrders)
        {
            var workOrder = Store.WorkOrders.FirstOrDefault(w => w.OrderNumber == filled.WorkOrderNumber) ?? throw NotFound("work order", filled.WorkOrderNumber);
            workOrder.FilledQuantity += (request.Assets?.Tagged ?? []).Select(FindAsset).Count(a => filled.ProductCodeTId == null || a.ProductCodeId == filled.ProductCodeTId);
        }

        return Response<RecordResponse>(record);
    }

    /// <summary>Filled and handed to the customer at once.</summary>
    public RecordSyncResponse Handle(FillForCustomer request)
    {
        var record = Keep(request);
        var customer = Customer(request.Customer);
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            var asset = FindAsset(entered) ?? NewAsset(entered.Tag?.Value, entered.SerialNumber);
            Filled(asset, entered.ProductCode?.TId, entered.LotNumber, entered.Volume > 0 ? entered.Volume : null, null);
            Move(asset, record, request, 0, customer?.Id);
        }

        return Response<RecordSyncResponse>(record);
    }

    /// <summary>
    /// A record of a generic or simple action: the assets take the product code, use state and ownership that it
    /// collected, and go to the customer (shipped) or the location.
    /// </summary>
    public RecordSyncResponse Handle(CreateRecordSync request)
    {
        var record = Keep(request);
        var customer = request.Customer == null ? null : Customer(new CustomerRequest { TId = request.Customer.TId, MId = request.Customer.MId?.Value });
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            var asset = FindAsset(entered.TId, entered.Tag?.Value, entered.SerialNumber) ?? NewAsset(entered.Tag?.Value, entered.SerialNumber);
            SetProductCode(asset, request.ProductCodeTId);
            asset.UseStateId = request.UseStateTId > 0 ? request.UseStateTId : asset.UseStateId;
            asset.OwnershipId = request.OwnershipTId > 0 ? request.OwnershipTId : asset.OwnershipId;
            asset.LotNumber = entered.LotNumber ?? asset.LotNumber;
            asset.Volume = entered.Volume == null ? asset.Volume : (decimal)entered.Volume.Value;
            asset.ExpDate = entered.ExpirationDate ?? asset.ExpDate;
            var shipped = customer != null && entered.Direction == AssetMovement.Ship;
            Move(asset, record, request, shipped ? 0 : request.LocationTId, shipped ? customer.Id : null, request.ActionTId);
        }

        return Response<RecordSyncResponse>(record);
    }

    public AddNewRecordSyncResponse Handle(AddNewAssets request) => AddNew(request, request.Assets, request.SkipSettingAssetLocation, null);

    public AddNewRecordSyncResponse Handle(CreateRegisterTemporaryAssetRecord request) => AddNew(request, request.Assets, request.SkipSettingAssetLocation, null);

    /// <summary>
    /// Bulk tanks are installed at the customer, and are the customer's bulk tanks from then on (with the capacity
    /// entered, property type 13, and its unit).
    /// </summary>
    public object Handle(AddNewBulkTanks request)
    {
        var customer = Customer(request.Customer);
        AddNew(request, request.Assets, false, customer);
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            var asset = FindAsset(entered);
            var capacity = entered.CustomProperties?.FirstOrDefault(p => p.TId == 13);
            Store.BulkTanks.RemoveAll(t => t.AssetId == asset.Id);
            Store.BulkTanks.Add(new BulkTanksTable
            {
                Id = Store.NewId(),
                AssetId = asset.Id,
                TrackNum = asset.TrackNum,
                CrossRef = asset.CrossRef,
                MaxCapacity = int.TryParse(capacity?.Value, out var maxCapacity) ? maxCapacity : 0,
                MaxCapacityUnitOfMeasure = Store.UnitOfMeasures.FirstOrDefault(u => u.Code == capacity?.UnitOfMeasure)?.Id,
                HolderStr = customer?.HolderStr,
                AssetTypeId = ProductCode(asset.ProductCodeId)?.AssetTypeId,
                ProductCodeId = asset.ProductCodeId
            });
        }

        return null;
    }

    /// <summary>A bundle or a pack is a new container asset; a bundle keeps the properties of its form entries (its quantity).</summary>
    public object Handle(MakeBundle request)
    {
        foreach (var bundle in AddNew(request, request.Assets, false, null, container: true).Assets.Rows)
        {
            SetProperties(FindAsset(bundle.TId, null, null), FormProperties(request.DynamicFormEntries));
        }

        return null;
    }

    /// <summary>A pack is a container asset (the one with a pack quantity) that holds the assets packed with it.</summary>
    public object Handle(Pack request)
    {
        AddNew(request, request.Assets, false, null);
        var entered = request.Assets?.Tagged ?? [];
        var pack = entered.FirstOrDefault(a => a.CustomProperties?.Any(p => p.TId == 9) == true);
        if (pack != null)
        {
            var packAsset = FindAsset(pack);
            var container = Container(packAsset) ?? new ContainerTable { Id = Store.NewId(), AssetId = packAsset.Id };
            if (!Store.Containers.Contains(container))
            {
                Store.Containers.Add(container);
            }

            foreach (var packed in entered.Where(a => a != pack))
            {
                PutInContainer(container, FindAsset(packed));
            }
        }

        return null;
    }

    public object Handle(SetVolumeByFOTRequest request) => Each(request, request.Assets?.Tagged, (asset, entered, _) => asset.Volume = (decimal)entered.Volume);

    public object Handle(SetAssetExpirationDateRequest request) =>
        Each(request, request.Assets?.Tagged, (asset, entered, _) => asset.ExpDate = entered.ExpirationDate?.ToString("yyyy-MM-dd"));

    public object Handle(CreateReclassifyRecord request) => Each(request, request.Assets?.Tagged, (asset, entered, record) =>
    {
        SetProductCode(asset, entered.ProductCode?.TId);
        if (request.SetAssetLocations && request.Location != null)
        {
            Move(asset, record, request, request.Location.TId, null);
        }
    }, place: request.SetAssetLocations && request.Location != null);

    public object Handle(CreateReplaceBarcodeRecord request)
    {
        Keep(request);
        var asset = (request.Asset == null ? null : FindAsset(request.Asset)) ?? FindAsset(null, request.OldTag, null);
        if (asset != null)
        {
            asset.TrackNum = request.NewTag;
        }

        return null;
    }

    public object Handle(CreateRemoveLotRecord request) => Each(request, request.Assets?.Tagged, (asset, _, _) => asset.LotNumber = null);

    public object Handle(CreateReserveRecord request) => Each(request, request.Assets?.Tagged, (asset, _, _) => Detail(asset).ReservedForOrderNumber = request.OrderNumber);

    public object Handle(CreateSortAssetsRecord request) =>
        Each(request, request.Assets?.Tagged, (asset, _, record) => Move(asset, record, request, request.Location?.TId ?? asset.LocationId, null), place: true);

    public object Handle(CreateCondemnAssetsRecord request) => Each(request, request.Assets?.Tagged, (asset, _, _) => asset.Status = Junk);

    /// <summary>The assets found in the audit are held by the audited customer.</summary>
    public RecordSyncResponse Handle(CreateCustomerAuditRecord request)
    {
        var holderId = request.AuditHolderIds?.Count == 1 ? request.AuditHolderIds[0] : request.ParentHolderId;
        Each(request, request.Assets?.Tagged, (asset, _, record) => Move(asset, record, request, 0, holderId), place: true);
        return Response<RecordSyncResponse>(Store.Records[^1].Id);
    }

    public RecordSyncResponse Handle(MoveAssetsByFOTRequest request)
    {
        Each(request, request.Assets?.Tagged, (asset, _, record) => Move(asset, record, request, 0, request.CustomerTId), place: true);
        return Response<RecordSyncResponse>(Store.Records[^1].Id);
    }

    /// <summary>The assets are at the location, in the use state that it collected.</summary>
    public RecordSyncResponse Handle(CreateLocateRecordByTId request)
    {
        Each(request, request.Assets?.Tagged, (asset, _, record) =>
        {
            asset.UseStateId = request.UseState != LocateUseState.NoChange ? (int)request.UseState : asset.UseStateId;
            Move(asset, record, request, request.LocationTId, null);
        }, place: true);
        return Response<RecordSyncResponse>(Store.Records[^1].Id);
    }

    /// <summary>A complaint stops the asset: it gets an alert until the complaint is cleared.</summary>
    public RecordSyncResponse Handle(CreateComplaintRecord request)
    {
        Each(request, request.Assets?.Tagged, (asset, _, _) => Detail(asset).Alerts.Add($"Complaint ({Action(request.ComplaintType?.TId ?? 118)})"));
        return Response<RecordSyncResponse>(Store.Records[^1].Id);
    }

    /// <summary>New assets from the vendor, at the location, with the lot and ownership received.</summary>
    public RecordSyncResponse Handle(CreateVendorReceiveRecord request)
    {
        var record = Keep(request);
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            var asset = FindAsset(null, entered.Tag?.Value, entered.SerialNumber) ?? NewAsset(entered.Tag?.Value, entered.SerialNumber);
            SetProductCode(asset, entered.ProductCode?.TId);
            asset.OwnershipId = request.Ownership?.TId ?? asset.OwnershipId;
            asset.OwnerHolderId = entered.OwnerHolderId;
            asset.LotNumber = request.LotNumber ?? asset.LotNumber;
            asset.ExpDate = entered.ExpirationDate ?? asset.ExpDate;
            asset.Volume = entered.Volume == null ? asset.Volume : (decimal)entered.Volume.Value;
            SetProperties(asset, entered.CustomProperties);
            Move(asset, record, request, request.Location?.TId ?? User.DefaultLocationId ?? 0, null);
        }

        return Response<RecordSyncResponse>(record);
    }

    /// <summary>The assets go to the location for maintenance.</summary>
    public RecordSyncResponse Handle(CreateSendMultipleAssetsToMaintenanceRecord request)
    {
        Each(request, request.Assets?.Tagged, (asset, _, record) => Move(asset, record, request, request.Location?.TId ?? asset.LocationId, null), place: true);
        return Response<RecordSyncResponse>(Store.Records[^1].Id);
    }

    /// <summary>An analysis that failed puts an alert on the asset.</summary>
    public RecordSyncResponse Handle(CreateAnalysisRecord request)
    {
        var record = Keep(request);
        var asset = FindAsset(request.AssetId, request.AssetTrackNum, null);
        if (asset != null && request.RecordAnalytes?.Any(a => !a.Passed) == true)
        {
            Detail(asset).Alerts.Add("Failed analysis");
        }

        return Response<RecordSyncResponse>(record);
    }

    public RecordSyncResponse Handle(CreateRecentPaymentsRecord request) => Response<RecordSyncResponse>(Keep(request));

    /// <summary>Keeps the request as a record of the signed-in user; returns its id.</summary>
    internal int Keep(object request)
    {
        var id = Store.NewId();
        Store.Records.Add(new Record
        {
            Id = id,
            Type = request.GetType().Name,
            UserId = User?.Id ?? 0,
            Received = DateTime.UtcNow,
            Json = JsonSerializer.SerializeToString(request, request.GetType())
        });
        return id;
    }

    /// <summary>Moves the asset to the location or the customer, adding the record to its history.</summary>
    internal void Move(AssetTable asset, int record, object request, int locationId, int? holderId, int? actionId = null)
    {
        var holder = Holder(holderId ?? 0);
        var action = actionId ?? RecordActions.GetValueOrDefault(request.GetType());
        Store.History.Add(new AssetEvent
        {
            AssetId = asset.Id,
            RecordId = record,
            ActionId = action,
            ActionName = Action(action),
            Date = (request as IRecordCreationRequest)?.UserEntryEndDate is { } end && end != default ? end : DateTime.UtcNow,
            LocationId = holder == null ? locationId : null,
            HolderId = holder?.Id,
            OriginLocationId = asset.HolderId > 0 ? null : asset.LocationId,
            OriginHolderId = asset.HolderId > 0 ? asset.HolderId : null,
            Invoice = (request as Delivery)?.OrderNumberScannable?.Value
        });
        if (asset.LocationId != (holder == null ? locationId : 0) || asset.HolderId != (holder?.Id ?? 0))
        {
            Detail(asset).Since = DateTime.UtcNow;
        }

        asset.LocationId = holder == null ? locationId : 0;
        asset.HolderId = holder?.Id ?? 0;
        asset.HolderStr = holder?.HolderStr;
    }

    /// <summary>Keeps the record and applies the change to each of its assets (an unknown one is new, where the record places it).</summary>
    private object Each<TEntered>(object request, IEnumerable<TEntered> entered, Action<AssetTable, TEntered, int> change, bool place = false)
    {
        var record = Keep(request);
        foreach (var item in entered ?? [])
        {
            var (id, tag, serial) = Identity(item);
            if ((FindAsset(id, tag, serial) ?? (place ? NewAsset(tag, serial) : null)) is { } asset)
            {
                change(asset, item, record);
            }
        }

        return null;
    }

    /// <summary>The id, tag and serial number of an entered asset, whichever of them its type has.</summary>
    private static (int? Id, string Tag, string Serial) Identity(object entered)
    {
        var type = entered.GetType();
        var tag = type.GetProperty("Tag")?.GetValue(entered);
        return (type.GetProperty("TId")?.GetValue(entered) as int?, tag as string ?? (tag as ScannableValue)?.Value, type.GetProperty("SerialNumber")?.GetValue(entered) as string);
    }

    /// <summary>Creates the entered assets that are new and sets the product code, ownership, owner and properties of all.</summary>
    private AddNewRecordSyncResponse AddNew(object request, AddAssetEnteredAssetCollection assets, bool skipLocation, HolderTable customer, bool container = false)
    {
        var record = Keep(request);
        var locationId = (request as IAddNewRecordRequest)?.Location?.TId ?? User.DefaultLocationId ?? 0;
        var added = new List<AssetTable>();
        foreach (var entered in assets?.Tagged ?? [])
        {
            var asset = FindAsset(entered) ?? NewAsset(entered.Tag?.Value, entered.SerialNumber);
            SetProductCode(asset, entered.ProductCode?.TId);
            asset.OwnershipId = entered.Ownership?.TId ?? asset.OwnershipId;
            asset.OwnerHolderId = entered.OwnerHolderId ?? asset.OwnerHolderId;
            SetProperties(asset, entered.CustomProperties);
            if (container && Container(asset) == null)
            {
                Store.Containers.Add(new ContainerTable { Id = Store.NewId(), AssetId = asset.Id });
            }
            if (entered.OldAssetTIdToMerge is { } old && old != asset.Id)
            {
                Store.Assets.RemoveAll(a => a.Id == old);
            }

            if (!skipLocation)
            {
                Move(asset, record, request, customer == null ? locationId : 0, customer?.Id);
            }

            added.Add(asset);
        }

        var response = Response<AddNewRecordSyncResponse>(record);
        response.Assets = Rows<AssetQueryResult, AssetResult>(added.Select(a => AssetResult(a)));
        return response;
    }

    private AssetTable NewAsset(string tag, string serial)
    {
        var asset = new AssetTable { Id = Store.NewId(), TrackNum = tag, CrossRef = serial, OwnershipId = Store.Ownerships.FirstOrDefault(o => o.IsDefault)?.Id ?? 0 };
        Store.Assets.Add(asset);
        return asset;
    }

    /// <summary>The asset takes the full product code, the lot (which is then in use), the volume and expiration date.</summary>
    private void Filled(AssetTable asset, int? productCodeId, string lotNumber, decimal? volume, string expirationDate)
    {
        var productCode = ProductCode(productCodeId ?? asset.ProductCodeId);
        SetProductCode(asset, productCode?.IsEmpty == true ? Store.ProductCodes.FirstOrDefault(p => p.EmptyProductCodeId == productCode.Id)?.Id : productCode?.Id);
        asset.UseStateId = Store.UseStates.FirstOrDefault(u => u.Id > 0 && !u.IsEmpty)?.Id ?? asset.UseStateId;
        asset.LotNumber = lotNumber ?? asset.LotNumber;
        asset.Volume = volume ?? asset.Volume;
        asset.ExpDate = expirationDate ?? asset.ExpDate;
        Detail(asset).HasBeenFilled = true;
        if (lotNumber != null)
        {
            var lot = Store.Lots.FirstOrDefault(l => l.LotNumber == lotNumber);
            if (lot == null)
            {
                lot = new Lot { LotNumber = lotNumber, LocationId = asset.LocationId, ProductCodeId = asset.ProductCodeId };
                Store.Lots.Add(lot);
            }

            lot.InUse = true;
        }
    }

    private void SetProductCode(AssetTable asset, int? productCodeId)
    {
        if (productCodeId > 0 && ProductCode(productCodeId.Value) != null)
        {
            asset.ProductCodeId = productCodeId.Value;
        }
    }

    private void SetProperties(AssetTable asset, IEnumerable<CustomAssetProperty> properties)
    {
        foreach (var property in properties ?? [])
        {
            Detail(asset).Properties[property.TId] = property.Value;
        }
    }

    /// <summary>The asset properties that the form entries collected.</summary>
    private static IEnumerable<CustomAssetProperty> FormProperties(IEnumerable<DynamicFormEntry> entries) =>
        (entries ?? []).Where(e => e.FieldInfo?.CustomAssetInfoTypeTId > 0).Select(e => new CustomAssetProperty { TId = e.FieldInfo.CustomAssetInfoTypeTId.Value, Value = e.Value?.Text });

    /// <summary>The customer of the request: by id, else by number (a number keyed in that is new makes a new customer).</summary>
    private HolderTable Customer(IResourceIdAlternatives customer)
    {
        if (customer == null || (customer.TId <= 0 && string.IsNullOrEmpty(customer.MId)))
        {
            return null;
        }

        var holder = Store.Holders.FirstOrDefault(h => customer.TId > 0 ? h.Id == customer.TId : customer.MId.Equals(h.HolderStr, StringComparison.OrdinalIgnoreCase));
        if (holder == null && customer.TId <= 0)
        {
            holder = new HolderTable { Id = Store.NewId(), HolderStr = customer.MId, HolderName = (customer as CustomerRequest)?.Name ?? customer.MId, IsLeaf = true };
            Store.Holders.Add(holder);
        }

        return holder ?? throw NotFound("customer", customer.TId);
    }

    private static T Response<T>(int record) where T : RecordResponse, new()
    {
        var response = new T();
        response.Records.Add(new RecordInfo { TId = record });
        return response;
    }
}
