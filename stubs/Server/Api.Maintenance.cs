// Stand-in of the app's server: maintenance (records, work orders and what they fulfilled, asset intake),
// physical inventory and customer audits (what is expected where, what was found), record correlations,
// electronic guide numbers, photos and the device's data dumps.
using TelviNix.Mobile.Data.Tables;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.Server;

public sealed partial class Api
{
    private const int Maintenance = 49;

    /// <summary>The sub-action of unmaking a pack: the pack's assets leave it.</summary>
    private const int UnmakePack = 20;

    /// <summary>
    /// Maintenance on the assets (a new product code, properties, also those of the form entries), at the location or the customer; on a work
    /// order, the service items and hard goods it fulfilled are counted; an unmade pack is emptied.
    /// </summary>
    public RecordSyncResponse Handle(CreateMaintenanceRecord request)
    {
        var record = Keep(request);
        var customer = request.Customer == null ? null : Customer(new CustomerRequest { TId = request.Customer.TId, MId = request.Customer.MId?.Value });
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            var asset = FindAsset(entered.TId, entered.Tag?.Value, entered.SerialNumber) ?? NewAsset(entered.Tag?.Value, entered.SerialNumber);
            SetProductCode(asset, entered.NewProductCodeTId);
            SetProperties(asset, entered.CustomProperties);
            SetProperties(asset, FormProperties(request.DynamicFormEntries));
            Move(asset, record, request, customer == null ? request.Location?.TId ?? asset.LocationId : 0, customer?.Id, Maintenance);
            if (request.SubActions?.Any(s => s.TId == UnmakePack) == true && Container(asset) is { } pack)
            {
                Empty(pack);
            }
        }

        var orderNumber = request.AutoAssignOrderNumber ? $"M{record}" : request.OrderNumberScannable?.Value;
        if (orderNumber != null)
        {
            Store.Fulfilled.AddRange((request.ServiceItems ?? []).Select(s => new FulfilledItem
            {
                OrderNumber = orderNumber, ServiceProductCodeId = s.ProductCode?.TId, LineNumber = s.LineNumber, Quantity = s.Quantity
            }));
            Store.Fulfilled.AddRange((request.HardGoods ?? []).Select(h => new FulfilledItem
            {
                OrderNumber = orderNumber, HardGoodProductCodeId = h.ProductCode?.TId, OwnerFlagId = h.OrderItemOwnerFlagId, LineNumber = h.LineNumber, Quantity = h.Quantity
            }));
            foreach (var order in Store.MaintenanceOrders.Where(o => o.OrderNumber == orderNumber))
            {
                order.IsInProgress = true;
            }
        }

        return Response<RecordSyncResponse>(record);
    }

    /// <summary>Completes the maintenance work order.</summary>
    public RecordSyncResponse Handle(CreateCompleteMaintenanceRecord request)
    {
        var record = Keep(request);
        var order = Store.MaintenanceOrders.FirstOrDefault(o => o.OrderNumber == request.OrderNumberScannable?.Value) ?? throw NotFound("work order", request.OrderNumberScannable?.Value);
        order.IsOrderCompleted = true;
        order.IsInProgress = false;
        return Response<RecordSyncResponse>(record);
    }

    /// <summary>The service items and hard goods that maintenance records fulfilled on the work order.</summary>
    public MaintenanceOrderStatusResult Handle(MaintenanceOrderStatusRequest request)
    {
        var fulfilled = Store.Fulfilled.Where(f => f.OrderNumber == request.OrderNumber).ToList();
        return new MaintenanceOrderStatusResult
        {
            ServiceItems = fulfilled.Where(f => f.ServiceProductCodeId.HasValue).GroupBy(f => (f.ServiceProductCodeId.Value, f.LineNumber)).Select(g => new MaintenanceOrderStatusServiceItem
            {
                ProductCode = new ServiceProductCodeReference { TId = g.Key.Value, MId = Store.ServiceProductCodes.FirstOrDefault(p => p.Id == g.Key.Value)?.Name },
                LineNumber = g.Key.LineNumber,
                FulfilledQuantity = request.IncludeFulfilledQuantities ? (int)g.Sum(f => f.Quantity) : 0
            }).ToList(),
            HardGoodItems = fulfilled.Where(f => f.HardGoodProductCodeId.HasValue).GroupBy(f => (f.HardGoodProductCodeId.Value, f.OwnerFlagId, f.LineNumber)).Select(g => new MaintenanceOrderStatusHardGoodItem
            {
                ProductCode = new HardGoodProductCodeReference { TId = g.Key.Value, MId = HardGoodName(g.Key.Value) },
                OrderItemOwnerFlag = g.Key.OwnerFlagId.HasValue ? new OrderItemOwnerFlagReference { TId = g.Key.OwnerFlagId.Value } : null,
                LineNumber = g.Key.LineNumber,
                FulfilledQuantity = request.IncludeFulfilledQuantities ? g.Sum(f => f.Quantity) : 0
            }).ToList()
        };
    }

    /// <summary>The assets are taken in for maintenance at the location.</summary>
    public RecordSyncResponse Handle(CreateAssetIntakeRecord request)
    {
        var record = Keep(request);
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            var asset = FindAsset(entered.TId, entered.Tag?.Value, entered.SerialNumber) ?? throw NotFound("asset", entered.Tag?.Value ?? entered.SerialNumber);
            Move(asset, record, request, request.Location?.TId ?? User.DefaultLocationId ?? 0, null, 10026);
        }

        return Response<RecordSyncResponse>(record);
    }

    /// <summary>The assets that the location should have (of the use state and family asked for), none found yet.</summary>
    public QueryResult<PhysicalInventoryAuditAsset> Handle(PhysicalInventoryAuditRequest request) =>
        Rows<QueryResult<PhysicalInventoryAuditAsset>, PhysicalInventoryAuditAsset>(Store.Assets
            .Where(a => a.HolderId == 0 && a.LocationId == request.LocationTId && (request.UseStateTId is null or 0 || a.UseStateId == request.UseStateTId))
            .Select(a => new PhysicalInventoryAuditAsset { AssetId = a.Id, TrackNum = a.TrackNum, CrossRef = a.CrossRef, ProductCode = ProductCodeReference(a.ProductCodeId), Expected = true, Quantity = 0 }));

    public AssetQueryResult Handle(ValidateAssetByTagForPhysicalInventory request) => Query(AssetsByTag(request.Tag), request.IncludeContainerChildren);

    public AssetQueryResult Handle(ValidateAssetBySerialForPhysicalInventory request) => Query(AssetsBySerial(request.SerialNumber), request.IncludeContainerChildren);

    /// <summary>The assets found are at the audited location; the ones not known before are added there.</summary>
    public RecordSyncResponse Handle(CreatePhysicalInventoryAuditRecord request)
    {
        var record = Keep(request);
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            var asset = FindAsset(entered.TId, entered.Tag?.Value, entered.SerialNumber) ?? NewAsset(entered.Tag?.Value, entered.SerialNumber);
            SetProductCode(asset, entered.ProductCode?.TId);
            Move(asset, record, request, request.LocationTId, null, 10028);
        }

        return Response<RecordSyncResponse>(record);
    }

    public CustomerAuditQueryResult Handle(CustomerAuditRequest request) => CustomerAudit(request.ParentCustomerTId, request.AuditCustomerTIds);

    public CustomerAuditQueryResult Handle(CustomerAuditForAllDepartmentsRequest request) => CustomerAudit(request.ParentCustomerTId, null);

    public CustomerAuditMetadata Handle(CustomerAuditMetadataRequest request) => new() { AuditRecordIds = CustomerAudit(request.ParentCustomerTId, request.AuditCustomerTIds).AuditRecordIds };

    public CustomerAuditMetadata Handle(CustomerAuditMetadataForAllDepartmentsRequest request) => new() { AuditRecordIds = CustomerAudit(request.ParentCustomerTId, null).AuditRecordIds };

    /// <summary>The record correlation (the app's RecordCorrelations rows) with its custom info.</summary>
    public RecordCorrelationDetails Handle(RecordCorrelationDetailsRequest request)
    {
        var correlation = Store.RecordCorrelations.FirstOrDefault(c => c.RecordCorrelationTypeId == request.CorrelationTypeTId && c.CorrelationId == request.CorrelationMId)
            ?? throw NotFound("record correlation", request.CorrelationMId);
        return new RecordCorrelationDetails
        {
            CorrelationMId = correlation.CorrelationId,
            CorrelationTypeTId = correlation.RecordCorrelationTypeId,
            CustomInfo = Store.CustomInfo.Where(c => c.ItemId == correlation.Id).Select(c => new CustomInfoProperty
            {
                PropertyTypeId = c.TypeId, Name = Store.CustomInfoTypes.FirstOrDefault(t => t.Id == c.TypeId)?.Name, Value = c.Value
            }).ToList()
        };
    }

    /// <summary>Asks for the guide number of the returns of the order; it is then issued.</summary>
    public object Handle(ElectronicGuideNumberForReturnsRequest request)
    {
        Keep(request);
        Store.GuideNumbers.RemoveAll(g => g.TripNumber == request.TripNumber && g.OrderNumber == request.OrderNumber);
        Store.GuideNumbers.Add(new GuideNumber { TripNumber = request.TripNumber, OrderNumber = request.OrderNumber, Number = $"EGN{Store.NewId()}" });
        return null;
    }

    public ElectronicGuideNumberForReturnsResponse Handle(GetElectronicGuideNumberForReturns request)
    {
        var number = Store.GuideNumbers.FirstOrDefault(g => g.TripNumber == request.TripNumber && g.OrderNumber == request.OrderNumber);
        return new ElectronicGuideNumberForReturnsResponse { IsRequestFulfilled = number != null, ElectronicGuideNumber = number?.Number };
    }

    /// <summary>Keeps the photos in the data folder, under their media association.</summary>
    public UploadMediaFilesResponse Handle(UploadMediaFiles request)
    {
        var folder = Directory.CreateDirectory(Path.Combine(Store.DataDirectory, "media", request.MediaAssociationId.ToString())).FullName;
        foreach (var file in UploadedFiles)
        {
            using var target = File.Create(Path.Combine(folder, Path.GetFileName(file.FileName)));
            file.CopyTo(target);
        }

        return new UploadMediaFilesResponse { ProcessingComplete = true };
    }

    public object Handle(CaptureDeviceDataDump request)
    {
        Keep(request);
        return null;
    }

    /// <summary>
    /// What the audited customers (all departments of the parent when none are named) hold, and what the audits
    /// of the parent so far found of it.
    /// </summary>
    private CustomerAuditQueryResult CustomerAudit(int parentId, List<int> holderIds)
    {
        holderIds = holderIds?.Count > 0 ? holderIds : Store.Holders.Where(h => h.Id == parentId || h.ParentId == parentId).Select(h => h.Id).ToList();
        var audits = Store.Records.Where(r => r.Type == nameof(CreateCustomerAuditRecord)).Select(r => (r.Id, Audit: ServiceStack.Text.JsonSerializer.DeserializeFromString<CreateCustomerAuditRecord>(r.Json)))
            .Where(r => r.Audit.ParentHolderId == parentId).ToList();
        var found = audits.SelectMany(a => a.Audit.Assets?.Tagged ?? []).Select(FindAsset).Where(a => a != null).Select(a => a.Id).ToHashSet();
        var result = Rows<CustomerAuditQueryResult, CustomerAuditAsset>(Store.Assets.Where(a => holderIds.Contains(a.HolderId)).Select(a => new CustomerAuditAsset
        {
            AssetId = a.Id, TrackNum = a.TrackNum, CrossRef = a.CrossRef, ProductCode = ProductCodeReference(a.ProductCodeId), Quantity = 1, FoundQuantity = found.Contains(a.Id) ? 1 : 0
        }));
        result.AuditRecordIds = audits.Select(a => a.Id).ToList();
        return result;
    }
}
