// Stand-in of the app's server: trips (sorting them at the branch, loading them), orders (those of trips and
// locations, pending orders the app creates), trucks (loads, unloads, amendments, what is on board) and branch
// transfers (loading at one branch, receiving at the other).
using TelviNix.Mobile.Data.Tables;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.Server;

public sealed partial class Api
{
    private const short Cancelled = 2;

    public QueryResult<TripResponse> Handle(TripsForLocation request) =>
        Trips(Store.Trips.Where(t => t.LocationId == request.LocationTId), request.IncludeLoadTruckInfo);

    public QueryResult<TripResponse> Handle(TripsForBranchTransferSend request) =>
        Trips(Store.Trips.Where(t => Store.BranchTransfers.Any(b => b.TripNumber == t.TripNumber && b.FromLocationId == request.LocationTId && !b.Sent)), false);

    public QueryResult<TripResponse> Handle(TripsForBranchTransferReceive request) =>
        Trips(Store.Trips.Where(t => Store.BranchTransfers.Any(b => b.TripNumber == t.TripNumber && b.ToLocationId == request.LocationTId && b.Sent && !b.Received)), false);

    /// <summary>What was picked for the trip.</summary>
    public TripDetails Handle(TripDetailsRequest request)
    {
        var trip = Trip(request.TripNumber);
        return new TripDetails
        {
            Assets = trip.PickedAssetIds.Select(Asset).Select(a => new TripDetailsAsset
            {
                Tag = a.TrackNum,
                SerialNumber = a.CrossRef,
                ProductCodeTId = a.ProductCodeId,
                ProductCodeName = ProductCode(a.ProductCodeId)?.Name,
                ProductCodeStatus = ProductCode(a.ProductCodeId)?.IsEmpty == true ? TripDetailAssetProductCodeStatuses.Empty : TripDetailAssetProductCodeStatuses.Full
            }).ToList(),
            NotScannedAssets = trip.PickedNotScanned.GroupBy(p => p.ProductCodeId).Select(g => new TripDetailsItemWithQuantity
            {
                ProductCodeTId = g.Key,
                ProductCodeName = ProductCode(g.Key)?.Name,
                Quantity = (int)g.Sum(p => p.Quantity),
                LotNumbers = g.Where(p => p.LotNumber != null).Select(p => new LotNumberQuantity { LotNumber = p.LotNumber, Quantity = (int)p.Quantity }).ToList()
            }).ToList(),
            HardGoods = trip.PickedHardGoods.GroupBy(p => p.ProductCodeId).Select(g => new TripDetailsHardGoodItemWithQuantity
            {
                ProductCodeTId = g.Key,
                ProductCodeName = HardGoodName(g.Key),
                Quantity = g.Sum(p => p.Quantity),
                LotNumbers = g.Where(p => p.LotNumber != null).Select(p => new LotNumberDecimalQuantity { LotNumber = p.LotNumber, Quantity = p.Quantity }).ToList()
            }).ToList()
        };
    }

    /// <summary>
    /// What was picked for the trip against what its orders ask for; the trip is closed once its orders are delivered
    /// (a closed sort is what a load of the trip follows).
    /// </summary>
    public SortedTripDetails Handle(SortedTripDetailsRequest request)
    {
        var trip = Trip(request.TripNumber);
        var orders = Store.Orders.Where(o => o.TripNumber == trip.TripNumber && o.Status != Cancelled).Select(o => o.Id).ToList();
        var picked = trip.PickedAssetIds.Select(Asset).ToList();
        return new SortedTripDetails
        {
            IsClosed = orders.Count > 0 && Store.Orders.Where(o => orders.Contains(o.Id)).All(o => o.IsOrderDelivered),
            Assets = picked.Select(a => new SortedTripAsset
            {
                TId = a.Id,
                Tag = a.TrackNum,
                ProductCodeTId = a.ProductCodeId,
                ProductCodeName = ProductCode(a.ProductCodeId)?.Name,
                IsEmptyProductCode = ProductCode(a.ProductCodeId)?.IsEmpty == true,
                EmptyProductCodeId = ProductCode(a.ProductCodeId)?.EmptyProductCodeId,
                PickedAsEmpty = a.PickedAsEmpty
            }).ToList(),
            NotScannedAssets = trip.PickedNotScanned.Select(p => new SortedTripItemWithQuantity { ProductCodeTId = p.ProductCodeId, ProductCodeName = ProductCode(p.ProductCodeId)?.Name, Quantity = (int)p.Quantity, LotNumber = p.LotNumber }).ToList(),
            HardGoods = trip.PickedHardGoods.Select(p => new SortedTripHardGoodItemWithQuantity { ProductCodeTId = p.ProductCodeId, ProductCodeName = HardGoodName(p.ProductCodeId), Quantity = p.Quantity, LotNumber = p.LotNumber }).ToList(),
            OrderedAssets = Store.OrderItems.Where(i => orders.Contains(i.OrderId)).GroupBy(i => i.ProductCodeId)
                .Select(g => new SortedTripItemWithQuantity { ProductCodeTId = g.Key, ProductCodeName = ProductCode(g.Key)?.Name, Quantity = g.Sum(i => i.OrderQuantity) }).ToList(),
            OrderedHardGoods = Store.OrderHardGoodItems.Where(i => orders.Contains(i.OrderId)).GroupBy(i => i.HardGoodProductCodeId)
                .Select(g => new SortedTripHardGoodItemWithQuantity { ProductCodeTId = g.Key, ProductCodeName = HardGoodName(g.Key), Quantity = g.Sum(i => i.OrderQuantity) }).ToList(),
            Alerts = request.IncludeAssetAlerts ? picked.SelectMany(TripAlerts).ToList() : []
        };
    }

    public TripAssetResult Handle(ValidateAssetForTrip request) => TripAsset(PickableAsset(request.Tag, request.LocationTId), Trip(request.TripNumber));

    /// <summary>Picks the asset for the trip: the asset at the branch is then staged for it.</summary>
    public TripAssetResult Handle(PickAssetForTripRequest request)
    {
        var trip = Trip(request.TripNumber);
        var asset = PickableAsset(request.Tag, request.LocationTId);
        if (!trip.PickedAssetIds.Contains(asset.Id))
        {
            trip.PickedAssetIds.Add(asset.Id);
        }

        return TripAsset(asset, trip);
    }

    public object Handle(PickAssetForTripCancelRequest request)
    {
        var asset = AssetsByTag(request.Tag).FirstOrDefault() ?? throw NotFound("asset", request.Tag);
        Trip(request.TripNumber).PickedAssetIds.Remove(asset.Id);
        return null;
    }

    public object Handle(PickNotScannedForTripRequest request)
    {
        Picked(Trip(request.TripNumber).PickedNotScanned, request.ProductCode.TId, request.Quantity, request.LotNumbers?.Select(l => (l.LotNumber, (decimal)l.Quantity)));
        return null;
    }

    public object Handle(PickHardGoodForTripRequest request)
    {
        Picked(Trip(request.TripNumber).PickedHardGoods, request.ProductCode.TId, request.Quantity, request.LotNumbers?.Select(l => (l.LotNumber, l.Quantity)));
        return null;
    }

    /// <summary>The trip's assets are loaded onto its truck; those picked as empty are noted so.</summary>
    public object Handle(UpdateTripLoadAssetsRequest request)
    {
        var trip = Trip(request.TripNumber);
        var record = Keep(request);
        foreach (var loaded in request.TripLoadAssets ?? [])
        {
            var asset = AssetsByTag(loaded.Tag).FirstOrDefault() ?? throw NotFound("asset", loaded.Tag);
            asset.PickedAsEmpty = loaded.ProductCodeStatus == TripDetailAssetProductCodeStatuses.Empty;
            Move(asset, record, request, trip.TruckId, null, 55);
        }

        trip.IsLoaded = true;
        return null;
    }

    /// <summary>Closes the trip's sort.</summary>
    public TAResponse Handle(CreateSortTripRecord request)
    {
        Keep(request);
        Trip(request.TripNumber).IsSortClosed = true;
        return new TAResponse();
    }

    /// <summary>The next number of the location's delivery counter (it is then taken).</summary>
    public int Handle(GetNextDeliveryCounterRequest request)
    {
        const int DeliveryCounter = 317;
        var counter = Store.CustomInfo.FirstOrDefault(c => c.TypeId == DeliveryCounter && c.ItemId == request.LocationTId);
        if (counter == null)
        {
            counter = new() { Id = Store.NewId(), TypeId = DeliveryCounter, ItemId = request.LocationTId, Value = "0" };
            Store.CustomInfo.Add(counter);
        }

        counter.Value = (int.Parse(counter.Value) + 1).ToString();
        return int.Parse(counter.Value);
    }

    public QueryResult<OrderBasicResult> Handle(OrdersForTrip request) =>
        Rows<QueryResult<OrderBasicResult>, OrderBasicResult>(Store.Orders.Where(o => o.TripNumber == request.TripNumber && o.Status != Cancelled)
            .Select(o => Order<OrderBasicResult>(o, request.IncludeAssetLineItems, request.IncludeHardGoods)));

    public QueryResult<OrderBasicResult> Handle(OrdersForLocation request) =>
        Rows<QueryResult<OrderBasicResult>, OrderBasicResult>(Store.Orders
            .Where(o => o.DeliverFromLocationId == request.LocationTId && o.Status != Cancelled && !o.IsOrderDelivered
                        && (request.FromDate == default || string.CompareOrdinal(o.PlannedDeliveryDate, request.FromDate.ToString("yyyy-MM-dd")) >= 0)
                        && (request.ToDate == default || string.CompareOrdinal(o.PlannedDeliveryDate, request.ToDate.ToString("yyyy-MM-dd")) <= 0))
            .Select(o => Order<OrderBasicResult>(o, request.IncludeAssetLineItems, request.IncludeHardGoods)));

    public PendingOrderDeliveryDetailsResult Handle(PendingOrderDeliveryDetailsRequest request) =>
        Order<PendingOrderDeliveryDetailsResult>(PendingOrder(request.OrderNumber), true, true);

    /// <summary>
    /// A new order from the device: a delivery or pickup for the customer, or, with a destination, a transfer to
    /// another branch. It is pending until a trip takes it.
    /// </summary>
    public object Handle(NewPendingOrder request)
    {
        Keep(request);
        var number = $"P{Store.NewId()}";
        var origin = request.OriginLocation?.TId ?? User.DefaultLocationId ?? 0;
        if (request.DestinationLocation?.TId > 0 && request.Customer == null)
        {
            Store.BranchTransfers.Add(new BranchTransfer
            {
                OrderNumber = number,
                FromLocationId = origin,
                ToLocationId = request.DestinationLocation.TId,
                Items = (request.LineItems ?? []).Select(l => new PickedItem { ProductCodeId = l.ProductCode.TId, Quantity = l.QuantityToDeliver }).ToList(),
                HardGoods = (request.HardGoods ?? []).Select(l => new PickedItem { ProductCodeId = l.ProductCode.TId, Quantity = l.QuantityToDeliver }).ToList()
            });
            return null;
        }

        var customer = Customer(request.Customer);
        var order = new OrderTable
        {
            Id = Store.NewId(),
            OrderNumber = number,
            DocumentType = (int)request.OrderType,
            HolderId = customer?.Id,
            HolderStr = customer?.HolderStr,
            HolderName = customer?.HolderName,
            DeliverFromLocationId = origin,
            PurchaseOrderNumber = request.PurchaseOrderNumber,
            OrderedBy = request.OrderedBy,
            OrderedDate = request.OrderedDate,
            PlannedDeliveryDate = string.IsNullOrEmpty(request.PlannedDeliveryDate) || request.PlannedDeliveryDate.StartsWith("0001") ? DateTime.Today.ToString("yyyy-MM-dd") : request.PlannedDeliveryDate,
            OrderCommentsToDisplay = request.OrderCommentsForDriver,
            CustomerComments = request.CustomerCommentsToPrint,
            ShipToAddressId = customer?.ShipToAddressId,
            Priority = (int)request.OrderPriority
        };
        Store.Orders.Add(order);
        Store.PendingOrderNumbers.Add(number);
        foreach (var line in request.LineItems ?? [])
        {
            Store.OrderItems.Add(new OrderItemTable
            {
                Id = Store.NewId(), OrderId = order.Id, ProductCodeId = line.ProductCode.TId, AccountingLineNumber = line.AccountingLineNumber,
                OrderQuantity = line.QuantityToDeliver, ReturnQuantity = line.QuantityToReturn, OrderItemOwnerFlagId = OwnerFlag(line.BillingCode)
            });
        }

        foreach (var line in request.HardGoods ?? [])
        {
            Store.OrderHardGoodItems.Add(new OrderHardGoodItemTable
            {
                Id = Store.NewId(), OrderId = order.Id, HardGoodProductCodeId = line.ProductCode.TId, AccountingLineNumber = line.AccountingLineNumber,
                OrderQuantity = (int)line.QuantityToDeliver, OrderItemOwnerFlagId = OwnerFlag(line.BillingCode)
            });
        }

        return null;
    }

    /// <summary>Cancels the pending order (it stays, cancelled) or deletes it.</summary>
    public object Handle(PendingOrderCancelOrDeleteRequest request)
    {
        Keep(request);
        var order = PendingOrder(request.OrderNumber);
        if (request.CancelOrder)
        {
            order.Status = Cancelled;
        }
        else
        {
            DeleteOrder(order);
        }

        return null;
    }

    public object Handle(DeleteOrdersByTrip request) => DeletePendingOrders(o => o.TripNumber == request.TripNumber);

    public object Handle(DeleteOrdersByLocationAndTrip request) =>
        DeletePendingOrders(o => o.TripNumber == request.TripNumber && o.DeliverFromLocationId == request.LocationTId);

    /// <summary>The truck takes the assets (and the not scanned and hard goods counted in the load).</summary>
    public object Handle(TruckLoad request)
    {
        var record = Keep(request);
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            var asset = FindAsset(entered) ?? throw NotFound("asset", entered.Tag?.Value ?? entered.SerialNumber);
            asset.PickedAsEmpty = entered.PickedAsEmpty;
            Move(asset, record, request, request.TruckTId, null);
        }

        foreach (var container in request.Containers ?? [])
        {
            Move(Asset(container.AssetId), record, request, request.TruckTId, null);
        }

        Store.TruckLoads.Add(Load(record, request.TruckTId, request.LocationTId, request.Assets, request.HardGoods?.Select(h => (h.ProductCodeTId, h.Quantity, h.LotNumber))));
        return null;
    }

    /// <summary>The assets come off the truck at the location (an unknown one, which the app lets the driver unload, is new there).</summary>
    public TAResponse Handle(TruckUnload request)
    {
        var record = Keep(request);
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            Move(FindAsset(entered) ?? NewAsset(entered.Tag?.Value, entered.SerialNumber), record, request, request.LocationTId, null);
        }

        var unload = Load(record, request.TruckTId, request.LocationTId, request.Assets, request.HardGoods?.Select(h => (h.ProductCodeTId, h.Quantity, h.LotNumber)));
        unload.IsUnload = true;
        Store.TruckLoads.Add(unload);
        return new TAResponse();
    }

    /// <summary>The counts of not scanned products and hard goods on the truck, as amended.</summary>
    public object Handle(AmendTruckLoad request)
    {
        var record = Keep(request);
        Store.TruckLoads.Add(new TruckLoadEntry
        {
            RecordId = record,
            TruckId = request.TruckTId,
            UserId = User.Id,
            Date = request.UserEntryEndDate,
            IsAmend = true,
            NotScanned = (request.NotScannedAssets ?? []).Select(n => new PickedItem { ProductCodeId = n.ProductCodeTId, Quantity = n.Quantity, LotNumber = n.LotNumber }).ToList(),
            HardGoods = (request.HardGoods ?? []).Select(h => new PickedItem { ProductCodeId = h.ProductCodeTId, Quantity = h.Quantity, LotNumber = h.LotNumber }).ToList()
        });
        return null;
    }

    public object Handle(PrintTruckLoadManifest request)
    {
        Keep(request);
        return null;
    }

    /// <summary>The truck's trips, and the trip of its latest load.</summary>
    public TruckTripsResult Handle(TruckTripsRequest request)
    {
        var result = Rows<TruckTripsResult, TruckTrip>(Store.Trips.Where(t => t.TruckId == request.TruckTId).Select(t => new TruckTrip { TId = t.Id, TripNumber = t.TripNumber }));
        result.LastTripNumberUsed = Store.Trips.LastOrDefault(t => t.TruckId == request.TruckTId && t.IsLoaded)?.TripNumber ?? string.Empty;
        return result;
    }

    /// <summary>What should come off the truck: its assets by product code, and the hard goods loaded since the last unload.</summary>
    public TruckExpectedUnloadInventoryResult Handle(TruckExpectedUnloadInventory request)
    {
        var loads = LoadsSinceUnload(request.TruckTId);
        return new TruckExpectedUnloadInventoryResult
        {
            ExpectedAssets = Store.Assets.Where(a => a.LocationId == request.TruckTId && a.HolderId == 0).Select(a => (a.ProductCodeId, Quantity: 1m))
                .Concat(OnBoard(loads, l => l.NotScanned)).GroupBy(i => i.Item1)
                .Select(g => new TruckExpectedAsset { ProductCodeTId = g.Key, Quantity = (int)g.Sum(i => i.Item2) }).ToList(),
            ExpectedHardGoods = OnBoard(loads, l => l.HardGoods).GroupBy(i => i.Item1)
                .Select(g => new TruckExpectedHardGood { ProductCodeTId = g.Key, Quantity = g.Sum(i => i.Item2) }).ToList()
        };
    }

    /// <summary>The loads (and amendments) of the truck since it was last unloaded.</summary>
    public QueryResult<LatestTruckLoadRecordResult> Handle(LatestTruckLoads request) =>
        Rows<QueryResult<LatestTruckLoadRecordResult>, LatestTruckLoadRecordResult>(LoadsSinceUnload(request.TruckId).Select(l => new LatestTruckLoadRecordResult
        {
            TId = l.RecordId,
            EffectiveDate = l.Date,
            TripNumber = l.TripNumber,
            AmendedLineItem = l.IsAmend,
            Location = l.LocationId > 0 ? LocationReference(l.LocationId) : null,
            Truck = new TruckReference { TId = l.TruckId, MId = Location(l.TruckId)?.Str },
            CreatedByUser = new LatestTruckLoadUser { AccountingUserId = Store.Users.FirstOrDefault(u => u.Id == l.UserId)?.AccountingUserId },
            ProductCodeLineItems = l.AssetIds.Select(Asset).Select(a => new LatestLoadedProductCodeLineItem
                {
                    ProductCode = ProductCodeReference(a.ProductCodeId), Quantity = 1, LotNumber = a.LotNumber, TrackNum = a.TrackNum, CrossRef = a.CrossRef
                })
                .Concat(l.NotScanned.Select(n => new LatestLoadedProductCodeLineItem { ProductCode = ProductCodeReference(n.ProductCodeId), Quantity = (int)n.Quantity, LotNumber = n.LotNumber }))
                .ToList(),
            HardGoodItems = l.HardGoods.Select(h => new LatestLoadedHardGoodItem
            {
                ProductCode = new HardGoodProductCodeReference { TId = h.ProductCodeId, MId = HardGoodName(h.ProductCodeId) }, Quantity = h.Quantity, LotNumber = h.LotNumber
            }).ToList()
        }));

    public TripBranchTransferOrdersToSend Handle(BranchTransferOrdersToSendForTrip request) =>
        Rows<TripBranchTransferOrdersToSend, BranchTransferOrderToSendResult>(Store.BranchTransfers
            .Where(b => b.TripNumber == request.TripNumber && b.FromLocationId == request.LocationTId && !b.Sent)
            .Select(b => Transfer<BranchTransferOrderToSendResult>(b, request.IncludeAssetLineItems, request.IncludeHardGoods)));

    public TripBranchTransferOrdersToReceive Handle(BranchTransferOrdersToReceiveForTrip request) =>
        Rows<TripBranchTransferOrdersToReceive, BranchTransferOrderToReceiveResult>(Store.BranchTransfers
            .Where(b => b.TripNumber == request.TripNumber && b.ToLocationId == request.LocationTId && b.Sent && !b.Received)
            .Select(b => Transfer<BranchTransferOrderToReceiveResult>(b, request.IncludeAssetLineItems, request.IncludeHardGoods)));

    public BranchTransferOrderToSendResult Handle(BranchTransferOrderToSend request) =>
        Transfer<BranchTransferOrderToSendResult>(BranchTransfer(request.OrderNumber, sending: true), request.IncludeAssetLineItems, request.IncludeHardGoods);

    public BranchTransferOrderToReceiveResult Handle(BranchTransferOrderToReceive request) =>
        Transfer<BranchTransferOrderToReceiveResult>(BranchTransfer(request.OrderNumber, sending: false), request.IncludeAssetLineItems, request.IncludeHardGoods);

    public BranchTransferOrderDetails Handle(BranchTransferOrderToSendDetails request) => TransferDetails(BranchTransfer(request.OrderNumber, sending: true));

    public BranchTransferOrderDetails Handle(BranchTransferOrderToReceiveDetails request) => TransferDetails(BranchTransfer(request.OrderNumber, sending: false));

    /// <summary>Loads the asset for the transfer.</summary>
    public BranchTransferLoadAssetResult Handle(AddAssetToBranchTransferLoad request)
    {
        var transfer = BranchTransfer(request.OrderNumber, sending: true);
        var asset = PickableAsset(request.Tag, transfer.FromLocationId);
        if (!transfer.AssetIds.Contains(asset.Id))
        {
            transfer.AssetIds.Add(asset.Id);
        }

        return new BranchTransferLoadAssetResult
        {
            AssetTId = asset.Id,
            Tag = asset.TrackNum,
            SerialNumber = asset.CrossRef,
            ProductCode = ProductCodeReference(asset.ProductCodeId),
            Alerts = request.IncludeAssetAlerts
                ? Detail(asset).Alerts.Select(a => new BranchTransferAssetAlert { AssetTId = asset.Id, Tag = asset.TrackNum, SerialNumber = asset.CrossRef, AlertText = a }).ToList()
                : null
        };
    }

    public object Handle(RemoveAssetFromBranchTransferLoad request)
    {
        var asset = AssetsByTag(request.Tag).FirstOrDefault() ?? throw NotFound("asset", request.Tag);
        BranchTransfer(request.OrderNumber, sending: true).AssetIds.Remove(asset.Id);
        return null;
    }

    public object Handle(AddNotScannedToBranchTransferLoad request)
    {
        Picked(BranchTransfer(request.OrderNumber, sending: true).LoadedNotScanned, request.ProductCode.TId, request.Quantity, request.LotNumbers?.Select(l => (l.LotNumber, (decimal)l.Quantity)));
        return null;
    }

    public object Handle(AddHardGoodToBranchTransferLoad request)
    {
        Picked(BranchTransfer(request.OrderNumber, sending: true).LoadedHardGoods, request.ProductCode.TId, request.Quantity, request.LotNumbers?.Select(l => (l.LotNumber, l.Quantity)));
        return null;
    }

    /// <summary>Sends the transfer: its loaded assets leave the branch on the trip's truck.</summary>
    public object Handle(CreateBranchTransferSendRecord request)
    {
        var record = Keep(request);
        var transfer = BranchTransfer(request.OrderNumber, sending: true);
        var truck = Store.Trips.FirstOrDefault(t => t.TripNumber == transfer.TripNumber)?.TruckId ?? 0;
        foreach (var asset in transfer.AssetIds.Select(Asset))
        {
            Move(asset, record, request, truck, null, 121);
        }

        transfer.Sent = true;
        return null;
    }

    /// <summary>Receives the transfer: the assets are at the receiving branch.</summary>
    public object Handle(CreateBranchTransferReceiveRecord request)
    {
        var record = Keep(request);
        var transfer = BranchTransfer(request.OrderNumber, sending: false);
        foreach (var entered in request.Assets?.Tagged ?? [])
        {
            Move(FindAsset(entered) ?? throw NotFound("asset", entered.Tag?.Value ?? entered.SerialNumber), record, request, request.Location?.TId ?? transfer.ToLocationId, null, 10018);
        }

        // The assets loaded on the send arrive with the transfer.
        foreach (var asset in transfer.AssetIds.Select(Asset).Where(a => a.LocationId != (request.Location?.TId ?? transfer.ToLocationId)))
        {
            Move(asset, record, request, request.Location?.TId ?? transfer.ToLocationId, null, 10018);
        }

        transfer.Received = true;
        return null;
    }

    private QueryResult<TripResponse> Trips(IEnumerable<Trip> trips, bool withLoadInfo) =>
        Rows<QueryResult<TripResponse>, TripResponse>(trips.Select(t => new TripResponse
        {
            TripNumber = t.TripNumber,
            TruckTId = t.TruckId,
            TruckName = Location(t.TruckId)?.Name,
            IsTripLoaded = withLoadInfo ? t.IsLoaded : null
        }));

    private Trip Trip(string tripNumber) =>
        Store.Trips.FirstOrDefault(t => t.TripNumber.Equals(tripNumber, StringComparison.OrdinalIgnoreCase)) ?? throw NotFound("trip", tripNumber);

    /// <summary>An asset of the tag that may be picked at the location: at the location, active.</summary>
    private AssetTable PickableAsset(string tag, int locationId)
    {
        var asset = AssetsByTag(tag).FirstOrDefault() ?? throw new ApiException(404, "AssetNotFound", $"No asset has the tag {tag}.");
        if (asset.Status != 0)
        {
            throw new ApiException(422, "AssetNotActive", $"The asset {tag} is not active.");
        }

        if (asset.HolderId > 0 || asset.LocationId != locationId)
        {
            throw new ApiException(422, "AssetNotAtLocation", $"The asset {tag} is not at {Location(locationId)?.Name}.");
        }

        return asset;
    }

    private TripAssetResult TripAsset(AssetTable asset, Trip trip) => new()
    {
        AssetTId = asset.Id,
        Tag = asset.TrackNum,
        SerialNumber = asset.CrossRef,
        IsContainer = Container(asset) != null,
        ProductCode = ProductCodeReference(asset.ProductCodeId),
        Alerts = TripAlerts(asset).ToList(),
        ReservedOnTrips = Store.Trips.Where(t => t != trip && t.PickedAssetIds.Contains(asset.Id)).Select(t => t.TripNumber).ToList()
    };

    private IEnumerable<TripAssetAlert> TripAlerts(AssetTable asset) =>
        Detail(asset).Alerts.Select(a => new TripAssetAlert { AssetTId = asset.Id, Tag = asset.TrackNum, SerialNumber = asset.CrossRef, AlertText = a });

    private static void Picked(List<PickedItem> items, int productCodeId, decimal quantity, IEnumerable<(string LotNumber, decimal Quantity)> lots)
    {
        items.RemoveAll(i => i.ProductCodeId == productCodeId);
        var byLot = lots?.Where(l => l.Quantity > 0).ToList() ?? [];
        items.AddRange(byLot.Count > 0
            ? byLot.Select(l => new PickedItem { ProductCodeId = productCodeId, Quantity = l.Quantity, LotNumber = l.LotNumber })
            : quantity > 0 ? [new PickedItem { ProductCodeId = productCodeId, Quantity = quantity }] : []);
    }

    private string HardGoodName(int id) => Store.HardGoodProductCodes.FirstOrDefault(h => h.Id == id)?.Name;

    private int OwnerFlag(string billingCode) =>
        Store.OrderItemOwnerFlags.FirstOrDefault(f => f.AccountingCode == billingCode)?.Id ?? Store.OrderItemOwnerFlags.FirstOrDefault(f => f.IsDefault)?.Id ?? 0;

    private T Order<T>(OrderTable order, bool withLines, bool withHardGoods) where T : OrderBasicResult, new()
    {
        var holder = Holder(order.HolderId ?? 0);
        var lines = Store.OrderItems.Where(i => i.OrderId == order.Id).ToList();
        return new T
        {
            TId = order.Id,
            OrderNumber = order.OrderNumber,
            OrderAssetQuantity = lines.Sum(i => i.OrderQuantity),
            ReturnQuantity = lines.Sum(i => i.ReturnQuantity),
            Customer = holder == null ? null : new CustomerReference { TId = holder.Id, MId = holder.HolderStr, Name = holder.HolderName },
            LineItems = withLines ? lines.Select(i => new OrderResultLineItem
            {
                AccountingLineNumber = i.AccountingLineNumber ?? 0,
                Comments = i.Comments,
                ProductCode = ProductCodeReference(i.ProductCodeId),
                OrderItemOwnerFlag = OwnerFlagResult(i.OrderItemOwnerFlagId),
                OrderQuantity = i.OrderQuantity,
                ReturnQuantity = i.ReturnQuantity,
                ReservedQuantity = Store.Assets.Count(a => a.ProductCodeId == i.ProductCodeId && Detail(a).ReservedForOrderNumber == order.OrderNumber)
            }).ToList() : [],
            HardGoods = withHardGoods ? Store.OrderHardGoodItems.Where(i => i.OrderId == order.Id).Select(i => new OrderResultHardGoodItem
            {
                AccountingLineNumber = i.AccountingLineNumber ?? 0,
                Comments = i.LineLevelComments,
                ProductCode = new HardGoodProductCodeReference { TId = i.HardGoodProductCodeId, MId = HardGoodName(i.HardGoodProductCodeId) },
                OrderItemOwnerFlag = OwnerFlagResult(i.OrderItemOwnerFlagId),
                OrderQuantity = i.OrderQuantity
            }).ToList() : []
        };
    }

    private OrderResultOwnerFlag OwnerFlagResult(int id) =>
        Store.OrderItemOwnerFlags.FirstOrDefault(f => f.Id == id) is { } flag ? new OrderResultOwnerFlag { TId = flag.Id, MId = flag.AccountingCode, DisplayCode = flag.DisplayCode } : null;

    private OrderTable PendingOrder(string orderNumber) =>
        Store.Orders.FirstOrDefault(o => o.OrderNumber.Equals(orderNumber, StringComparison.OrdinalIgnoreCase)) ?? throw NotFound("order", orderNumber);

    private object DeletePendingOrders(Func<OrderTable, bool> which)
    {
        foreach (var order in Store.Orders.Where(o => which(o) && Store.PendingOrderNumbers.Contains(o.OrderNumber) && !o.IsOrderDelivered).ToList())
        {
            DeleteOrder(order);
        }

        return null;
    }

    private void DeleteOrder(OrderTable order)
    {
        Store.Orders.Remove(order);
        Store.OrderItems.RemoveAll(i => i.OrderId == order.Id);
        Store.OrderHardGoodItems.RemoveAll(i => i.OrderId == order.Id);
        Store.PendingOrderNumbers.Remove(order.OrderNumber);
    }

    private TruckLoadEntry Load(int record, int truckId, int locationId, TruckEnteredAssetCollection assets, IEnumerable<(int ProductCodeId, decimal Quantity, string LotNumber)> hardGoods) => new()
    {
        RecordId = record,
        TruckId = truckId,
        LocationId = locationId,
        UserId = User.Id,
        Date = DateTime.UtcNow,
        TripNumber = Store.Trips.FirstOrDefault(t => t.TruckId == truckId && !t.IsLoaded && t.LocationId == locationId)?.TripNumber,
        AssetIds = (assets?.Tagged ?? []).Select(FindAsset).Where(a => a != null).Select(a => a.Id).ToList(),
        NotScanned = (assets?.NotScanned ?? []).Select(n => new PickedItem { ProductCodeId = n.ProductCodeTId, Quantity = n.Quantity, LotNumber = n.LotNumber }).ToList(),
        HardGoods = (hardGoods ?? []).Select(h => new PickedItem { ProductCodeId = h.ProductCodeId, Quantity = h.Quantity, LotNumber = h.LotNumber }).ToList()
    };

    private List<TruckLoadEntry> LoadsSinceUnload(int truckId)
    {
        var loads = Store.TruckLoads.Where(l => l.TruckId == truckId).ToList();
        return loads.Skip(loads.FindLastIndex(l => l.IsUnload) + 1).ToList();
    }

    /// <summary>The quantities on board after the loads: an amendment replaces the counts before it.</summary>
    private static IEnumerable<(int, decimal)> OnBoard(List<TruckLoadEntry> loads, Func<TruckLoadEntry, List<PickedItem>> items)
    {
        var since = loads.FindLastIndex(l => l.IsAmend);
        return loads.Skip(Math.Max(since, 0)).SelectMany(items).Select(i => (i.ProductCodeId, i.Quantity));
    }

    private BranchTransfer BranchTransfer(string orderNumber, bool sending) =>
        Store.BranchTransfers.FirstOrDefault(b => b.OrderNumber.Equals(orderNumber, StringComparison.OrdinalIgnoreCase) && (sending ? !b.Sent : b.Sent && !b.Received))
        ?? throw NotFound(sending ? "branch transfer to send" : "branch transfer to receive", orderNumber);

    private T Transfer<T>(BranchTransfer transfer, bool withLines, bool withHardGoods) where T : BranchTransferOrderToSendResult, new()
    {
        var result = new T
        {
            TId = transfer.Id,
            OrderNumber = transfer.OrderNumber,
            TripNumber = transfer.TripNumber,
            OrderAssetQuantity = (int)transfer.Items.Sum(i => i.Quantity),
            DestinationLocation = LocationReference(transfer.ToLocationId),
            LineItems = withLines ? transfer.Items.Select(i => new OrderResultLineItem { ProductCode = ProductCodeReference(i.ProductCodeId), OrderQuantity = (int)i.Quantity }).ToList() : [],
            HardGoods = withHardGoods
                ? transfer.HardGoods.Select(i => new OrderResultHardGoodItem { ProductCode = new HardGoodProductCodeReference { TId = i.ProductCodeId, MId = HardGoodName(i.ProductCodeId) }, OrderQuantity = i.Quantity }).ToList()
                : []
        };
        if (result is BranchTransferOrderToReceiveResult received)
        {
            received.OriginLocation = LocationReference(transfer.FromLocationId);
        }

        return result;
    }

    private BranchTransferOrderDetails TransferDetails(BranchTransfer transfer) => new()
    {
        OrderedAssets = transfer.Items.Select(i => new BranchTransferOrderedItem { ProductCodeTId = i.ProductCodeId, ProductCodeName = ProductCode(i.ProductCodeId)?.Name, ShipQuantity = (int)i.Quantity }).ToList(),
        OrderedHardGoods = transfer.HardGoods.Select(i => new BranchTransferOrderedHardGood { ProductCodeTId = i.ProductCodeId, ProductCodeName = HardGoodName(i.ProductCodeId), ShipQuantity = i.Quantity }).ToList(),
        Assets = transfer.AssetIds.Select(Asset).Select(a => new BranchTransferLoadedAsset { Tag = a.TrackNum, ProductCodeTId = a.ProductCodeId, ProductCodeName = ProductCode(a.ProductCodeId)?.Name }).ToList(),
        NotScannedAssets = transfer.LoadedNotScanned.GroupBy(i => i.ProductCodeId).Select(g => new BranchTransferLoadedNotScannedAsset
        {
            ProductCodeTId = g.Key,
            ProductCodeName = ProductCode(g.Key)?.Name,
            Quantity = (int)g.Sum(i => i.Quantity),
            LotNumbers = g.Where(i => i.LotNumber != null).Select(i => new LotNumberQuantity { LotNumber = i.LotNumber, Quantity = (int)i.Quantity }).ToList()
        }).ToList(),
        HardGoods = transfer.LoadedHardGoods.GroupBy(i => i.ProductCodeId).Select(g => new BranchTransferLoadedHardGood
        {
            ProductCodeTId = g.Key,
            ProductCodeName = HardGoodName(g.Key),
            Quantity = g.Sum(i => i.Quantity),
            LotNumbers = g.Where(i => i.LotNumber != null).Select(i => new LotNumberDecimalQuantity { LotNumber = i.LotNumber, Quantity = i.Quantity }).ToList()
        }).ToList()
    };
}
