/*
 * Reads and updates orders in the live database, turning OrderTable rows into Order models and
 * grouping orders into trips. Building each Order runs two sum queries for its quantities and up
 * to four address lookups, so listing many orders costs several queries per order. Line items are
 * gathered from up to four item tables into one OrderLineItem list; product, hard-good and service
 * codes are cached per instance in dictionaries, and owner flags are loaded once on first need.
 * Trip queries are raw SQL returning TripNumber and the lowest Priority per trip, mapped through
 * CreateOrderTripFor, while the two Mark methods each update one column of one order by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ServiceStack;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public class OrderRepository : BaseRepository<OrderTable, Order>, IOrderRepository
{
    /// <summary>
    /// Id-keyed caches filled on first lookup; this class never removes entries, so a code is read
    /// from its repository at most once per instance and later database changes to it are not seen
    /// here.
    /// </summary>
    private readonly Dictionary<int, ProductCode> productCodeCache = new();
    private readonly Dictionary<int, HardGoodProductCode> hardGoodProductCodeCache = new();
    private readonly Dictionary<int, ServiceProductCode> serviceProductCodeCache = new();

    /// <summary>
    /// All owner flags, loaded in one call the first time any line item needs one; null means not
    /// loaded yet.
    /// </summary>
    private List<OrderItemOwnerFlag> orderItemCache;

    private readonly ProductCodeRepository productCodeRepository;
    private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;
    private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
    private readonly AddressRepository addressRepository;
    private readonly ServiceProductCodeRepository serviceProductCodeRepository;

    /// <summary>
    /// The base repository is bound to the Live database, so every query in this class runs there.
    /// </summary>
    public OrderRepository(
        IDatabaseManager databaseManager,
        ProductCodeRepository productCodeRepository,
        OrderItemOwnerFlagRepository orderItemOwnerFlagRepository,
        HardGoodProductCodeRepository hardGoodProductCodeRepository,
        AddressRepository addressRepository,
        ServiceProductCodeRepository serviceProductCodeRepository)
        : base(DatabaseType.Live, databaseManager)
    {
        this.productCodeRepository = productCodeRepository;
        this.orderItemOwnerFlagRepository = orderItemOwnerFlagRepository;
        this.hardGoodProductCodeRepository = hardGoodProductCodeRepository;
        this.serviceProductCodeRepository = serviceProductCodeRepository;
        this.addressRepository = addressRepository;
    }

    public List<Order> GetOrdersByTripNumber(string tripNumber)
    {
        // Only active orders not yet delivered. Sorting happens in memory after conversion:
        // OrderByDescending on a bool puts true first, so an urgent order with sequence 5 comes
        // before a normal one with sequence 1, and ties on sequence fall back to order number.
        return GetListAsModels(o => o.TripNumber == tripNumber && o.IsOrderDelivered == false && o.Status == (int)OrderStatus.Active)
            .OrderByDescending(o => o.Priority == OrderPriority.Urgent)
            .ThenBy(o => o.DeliverySequence)
            .ThenBy(o => o.OrderNumber)
            .ToList();
    }

    public List<Order> GetDeliveredOrdersByTripNumber(string tripNumber)
    {
        // Status is not checked here, so an order both delivered and cancelled appears in this
        // list and in the cancelled list.
        return GetListAsModels(o => o.TripNumber == tripNumber && o.IsOrderDelivered == true)
            .OrderByDescending(o => o.Priority == OrderPriority.Urgent)
            .ThenBy(o => o.DeliverySequence)
            .ThenBy(o => o.OrderNumber)
            .ToList();
    }

    public List<Order> GetCancelledOrdersByTripNumber(string tripNumber)
    {
        // Delivery state is not checked, so cancelled orders show here whether or not they were
        // delivered.
        return GetListAsModels(o => o.TripNumber == tripNumber && o.Status == (int)OrderStatus.Cancelled)
            .OrderByDescending(o => o.Priority == OrderPriority.Urgent)
            .ThenBy(o => o.DeliverySequence)
            .ThenBy(o => o.OrderNumber)
            .ToList();
    }

    public Order GetOrderByOrderNumber(string orderNumber)
    {
        if (orderNumber.DoesNotHaveValue())
            return null;

        return GetSingleItemAsModel(o => o.OrderNumber == orderNumber);
    }

    public OrderTrip GetOrderTripByOrderNumber(string orderNumber)
    {
        if (orderNumber.IsNullOrEmpty())
            return null;

        var order = GetOrderByOrderNumber(orderNumber);

        // The trip carries only this one order's trip number and priority.
        return order != null ? CreateOrderTripFor(order) : null;
    }

    /// <summary>
    /// Builds an Order from one row; beyond copying columns it issues two quantity queries and up
    /// to four address lookups. Enum casts are unchecked, so an integer outside the enum still
    /// converts to that raw value.
    /// </summary>
    protected override Order ConvertToModel(OrderTable table)
    {
        // Quantities are not stored on the order row but summed from its item tables each time an
        // order is converted.
        var shipQty = GetOrderedShipQuantity(table.Id);
        var returnQty = GetOrderedReturnQuantity(table.Id);

        var order = new Order
        {
            Id = table.Id,
            DocumentType = (DocumentTypes)table.DocumentType,
            DeliveryNotes = table.OrderCommentsToDisplay,
            OrderNumber = table.OrderNumber,
            HolderId = table.HolderId,
            HolderStr = table.HolderStr,
            HolderName = table.HolderName,
            TripNumber = table.TripNumber,

            ShipQuantity = shipQty,
            ReturnQuantity = returnQty,
            DeliverySequence = table.DeliverySequence,
            DeliverFromLocationId = table.DeliverFromLocationId,
            IsOrderDelivered = table.IsOrderDelivered,

            DocumentTypeDescription = table.DocumentTypeDescription,
            ReleaseNumber = table.ReleaseNumber,
            SalesOrderNumber = table.SalesOrderNumber,
            BillFromPhone = table.BillFromPhone,
            BillFromFax = table.BillFromFax,
            ShipToPhone = table.ShipToPhone,
            BillToPhone = table.BillToPhone,
            OrderedBy = table.OrderedBy,
            OrderedDate = table.OrderedDateTime,
            EnteredBy = table.EnteredBy,
            PaymentTerms = table.PaymentTerms,
            PlannedDeliveryDate = table.PlannedDeliveryDateTime,
            DeliveryTimeWindow = table.DeliveryTimeWindow,
            DeliveryMethod = table.DeliveryMethod,
            InvoiceNotes = table.PrintComments,
            CustomerComments = table.CustomerComments,
            LocationComments = table.LocationComments,
            PurchaseOrderNumber = table.PurchaseOrderNumber,
            SalesInvoiceNumber = table.SalesInvoiceNumber,
            IsPricingRequired = table.IsPricingRequired,
            IsCashOrder = table.IsCashOrder,
            Priority = (OrderPriority)table.Priority,
            IsOrderForAssetsNotReadyForSale = table.IsOrderForAssetsNotReadyForSale,
            PaymentCollectionComments = table.PaymentCollectionComments,
            CarrierName = table.CarrierName,
            CarrierTaxId = table.CarrierTaxId,
            CompanyTaxId = table.CompanyTaxId,
            Status = table.Status,
            IsPriceAdjustmentAllowed = table.IsPriceAdjustmentAllowed
        };

        // A null address id leaves that address property at whatever value Order gives it by
        // default; no lookup is made.
        if (table.BillToAddressId != null)
            order.BillToAddress = addressRepository.Get(table.BillToAddressId.Value);

        if (table.BillFromAddressId != null)
            order.BillFromAddress = addressRepository.Get(table.BillFromAddressId.Value);

        if (table.ShipToAddressId != null)
            order.ShipToAddress = addressRepository.Get(table.ShipToAddressId.Value);

        if (table.ShipFromAddressId != null)
            order.ShipFromAddress = addressRepository.Get(table.ShipFromAddressId.Value);

        return order;
    }

    private int GetOrderedShipQuantity(int orderId)
    {
        // SQL sum over zero rows yields NULL, hence int? and the fallback to 0. Example: asset
        // lines of 3 and 2 plus a hard-good line of 4 give a ship quantity of 9.
        var lineItemQty =
            ExecuteScalar<int?>("select sum(OrderQuantity) from OrderItems where OrderId = ?", orderId) ?? 0;

        var hardGoodQty =
            ExecuteScalar<int?>("select sum(OrderQuantity) from OrderHardGoodItems where OrderId = ?", orderId) ?? 0;

        return lineItemQty + hardGoodQty;
    }

    private int GetOrderedReturnQuantity(int orderId)
    {
        // Return quantity comes from OrderItems only; hard-good lines add nothing here.
        return ExecuteScalar<int?>("select sum(ReturnQuantity) from OrderItems where OrderId = ?", orderId) ?? 0;
    }

    /// <summary>
    /// Asset lines from OrderItems are always included; the three flags add hard goods, charges and
    /// service lines in that order after them. With every flag false the result holds asset lines
    /// only, and an order with no rows gives an empty list.
    /// </summary>
    public List<OrderLineItem> GetLineItemsFor(int orderId, bool getHardGoods, bool getOrderCharges, bool getServiceItems)
    {
        var orderLineItems = new List<OrderLineItem>();

        var items = GetList<OrderItemTable>(oi => oi.OrderId == orderId);
        // The method group resolves to the CreateOrderLineItem overload matching each row type.
        orderLineItems.AddRange(items.Select(CreateOrderLineItem));

        if (getHardGoods)
        {
            var hardGoodItems = GetList<OrderHardGoodItemTable>(hg => hg.OrderId == orderId);
            orderLineItems.AddRange(hardGoodItems.Select(CreateOrderLineItem));
        }

        if (getOrderCharges)
        {
            var orderCharges = GetList<OrderChargesTable>(c => c.OrderId == orderId);
            orderLineItems.AddRange(orderCharges.Select(CreateOrderLineItem));
        }

        if (getServiceItems)
        {
            var serviceItems = GetList<OrderServiceItemTable>(si => si.OrderId == orderId);
            orderLineItems.AddRange(serviceItems.Select(CreateOrderLineItem));
        }

        return orderLineItems;
    }

    /// <summary>
    /// Only asset lines set ProductCode, OrderedAssetShipQuantity and OrderedReturnQuantity; each
    /// kind of line fills its own code and quantity properties.
    /// </summary>
    private OrderLineItem CreateOrderLineItem(OrderItemTable oi)
    {
        // A missing accounting line number becomes 0, so several lines of one order can share line
        // number 0.
        return new OrderLineItem
        {
            ProductCode = GetProductCode(oi.ProductCodeId),
            LineNumber = oi.AccountingLineNumber ?? 0,
            OrderedAssetShipQuantity = oi.OrderQuantity,
            OrderedReturnQuantity = oi.ReturnQuantity,
            OrderItemOwnerFlag = GetOrderItemOwnerFlag(oi.OrderItemOwnerFlagId),
            Comments = oi.Comments,
            UnitPrice = oi.UnitPrice,
            TaxRate = oi.TaxRate,
            Currency = oi.Currency,
            IsVolumeRequiredForDelivery = oi.IsVolumeRequiredForDelivery,
            DeliveryVolume = oi.DeliveryVolume,
            UnitOfMeasureId = oi.UnitOfMeasureId
        };
    }

    /// <summary>
    /// SingleOrDefault gives null when no flag has the id and throws if two flags share it.
    /// </summary>
    private OrderItemOwnerFlag GetOrderItemOwnerFlag(int orderItemOwnerFlagId)
    {
        if (orderItemCache == null)
            orderItemCache = orderItemOwnerFlagRepository.GetAll().ToList();

        return orderItemCache.SingleOrDefault(oi => oi.Id == orderItemOwnerFlagId);
    }

    private OrderLineItem CreateOrderLineItem(OrderHardGoodItemTable hg)
    {
        return new OrderLineItem
        {
            HardGoodProductCode = GetHardGoodProductCode(hg.HardGoodProductCodeId),
            LineNumber = hg.AccountingLineNumber ?? 0,

            OrderedHardGoodShipQuantity = hg.OrderQuantity,
            OrderItemOwnerFlag = GetOrderItemOwnerFlag(hg.OrderItemOwnerFlagId),
            UnitPrice = hg.UnitPrice,
            TaxRate = hg.TaxRate,
            Currency = hg.Currency,
            HardGoodUnitOfMeasure = hg.LineLevelUnitOfMeasure,
            Comments = hg.LineLevelComments
        };
    }

    /// <summary>
    /// Whatever the repository returns for the id, including null, is cached and returned on later
    /// calls.
    /// </summary>
    private HardGoodProductCode GetHardGoodProductCode(int hardGoodProductCodeId)
    {
        if (hardGoodProductCodeCache.ContainsKey(hardGoodProductCodeId))
            return hardGoodProductCodeCache[hardGoodProductCodeId];

        var items = hardGoodProductCodeRepository.Get(hardGoodProductCodeId);
        hardGoodProductCodeCache.Add(hardGoodProductCodeId, items);
        return items;
    }

    /// <summary>
    /// Service lines carry no owner flag, unlike asset and hard-good lines.
    /// </summary>
    private OrderLineItem CreateOrderLineItem(OrderServiceItemTable si)
    {
        return new OrderLineItem
        {
            ServiceProductCode = GetServiceProductCode(si.ServiceProductCodeId),
            LineNumber = si.AccountingLineNumber ?? 0,
            OrderedServiceItemQuantity = si.OrderQuantity,
            UnitPrice = si.UnitPrice,
            TaxRate = si.TaxRate,
            Currency = si.Currency,
            Comments = si.Comments
        };
    }

    private ServiceProductCode GetServiceProductCode(int serviceProductCodeId)
    {
        if (serviceProductCodeCache.ContainsKey(serviceProductCodeId))
            return serviceProductCodeCache[serviceProductCodeId];

        var items = serviceProductCodeRepository.Get(serviceProductCodeId);
        serviceProductCodeCache.Add(serviceProductCodeId, items);
        return items;
    }

    /// <summary>
    /// Static because charges need no code or flag lookup; a charge line has an amount and charge
    /// code but no product code or quantity.
    /// </summary>
    private static OrderLineItem CreateOrderLineItem(OrderChargesTable charge)
    {
        return new OrderLineItem
        {
            LineNumber = charge.LineNumber ?? 0,
            Amount = charge.Amount,
            ChargeCode = charge.Code,
            ChargeDescription = charge.Description
        };
    }

    /// <summary>
    /// Same cache-then-load pattern as the hard-good and service lookups.
    /// </summary>
    private ProductCode GetProductCode(int id)
    {
        if (productCodeCache.ContainsKey(id))
            return productCodeCache[id];

        var items = productCodeRepository.Get(id);
        productCodeCache.Add(id, items);
        return items;
    }

    public IEnumerable<OrderTrip> GetAllTrips()
    {
        // One trip per trip number having any undelivered order, cancelled ones included. The trip
        // takes the smallest Priority value among those orders: orders with priorities 2 and 0
        // give a trip priority of 0.
        return QueryItemsUsingModel("select o.TripNumber, min(o.Priority) as Priority" +
                                    " from Orders o" +
                                    " where IsOrderDelivered = 0" +
                                    " group by o.TripNumber", CreateOrderTripFor);
    }

    public IEnumerable<OrderTrip> GetTripsWithAnyActiveUndeliveredOrder()
    {
        // A trip qualifies if at least one of its orders is active and undelivered, but
        // min(Priority) is taken over every order of that trip, delivered or cancelled ones too.
        return QueryItemsUsingModel("select o.TripNumber, min(o.Priority) as Priority" +
                                    " from Orders o" +
                                    " where exists (select 1 " +
                                    "       from Orders o2 " +
                                    $"      where o.TripNumber = o2.TripNumber " +
                                    $"      and (o2.Status = {(int)OrderStatus.Active} AND o2.IsOrderDelivered = 0))" +
                                    " group by o.TripNumber", CreateOrderTripFor);
    }

    /// <summary>
    /// The flag drops the undelivered filter; despite its name, the query applies no status filter
    /// in either case. Priority is not selected here, only trip numbers.
    /// </summary>
    public IEnumerable<OrderTrip> GetRecentTrips(bool includeDeletedAndCancelledOrdersOnDevice)
    {
        var query = includeDeletedAndCancelledOrdersOnDevice
            ? "select distinct o.TripNumber" +
              " from Orders o" +
              " where PlannedDeliveryDate between '{0}' and '{1}'"
            : "select distinct o.TripNumber" +
              " from Orders o" +
              " where IsOrderDelivered = 0" +
              " and PlannedDeliveryDate between '{0}' and '{1}'";

        // The window runs from four business days before now to seven calendar days after; both
        // bounds are formatted into the quoted placeholders and compared with PlannedDeliveryDate
        // in SQL.
        var start = DateTime.Now.SubtractBusinessDays(4).ToSqliteDateString();
        var end = DateTime.Now.AddDays(7).ToSqliteDateString();

        query = query.FormatUsing(start, end);

        return QueryItemsUsingModel(query, CreateOrderTripFor);
    }

    public int CountTripsAllOrderStatuses()
    {
        // Counts trips over every order regardless of status or delivery.
        return ExecuteScalar<int>("select count(distinct TripNumber) from Orders");
    }

    public int CountTrips()
    {
        // Counts trips that still have an undelivered order, cancelled orders included.
        return ExecuteScalar<int>("select count(distinct TripNumber) from Orders where IsOrderDelivered = 0");
    }

    public IEnumerable<OrderTrip> SearchTripsAllOrderStatuses(string input)
    {
        // No where clause, so SearchTripsFromQuery adds the search filter with where.
        var query = "select distinct" +
                    " o.TripNumber," +
                    " min(o.Priority) as Priority" +
                    " from Orders o";

        return SearchTripsFromQuery(query, input);
    }

    public IEnumerable<OrderTrip> SearchTrips(string input)
    {
        // Already has a where clause, so SearchTripsFromQuery joins the search filter with and.
        var query = "select distinct" +
                    " o.TripNumber," +
                    " min(o.Priority) as Priority" +
                    " from Orders o" +
                    " where IsOrderDelivered = 0";

        return SearchTripsFromQuery(query, input);
    }

    public OrderTrip GetTripByTripNumber(string tripNumber)
    {
        // Priority comes from the first matching order alone, not the minimum over the trip as in
        // the SQL trip queries.
        var order = GetFirstItemAsModel(o => o.TripNumber == tripNumber);
        if (order == null)
            return null;

        return CreateOrderTripFor(order);
    }

    public void MarkOrderAsCancelled(int orderId)
    {
        // The status value is formatted into the SQL text while the id is bound as a parameter.
        var sql = ("update Orders" +
                  " set Status = {0}" +
                  " where Id = ?").FormatUsing((int)OrderStatus.Cancelled);

        Execute(sql, orderId);
    }

    public void MarkOrderAsDelivered(int orderId)
    {
        // Only the delivered flag changes; Status is left as it was.
        Execute("update Orders" +
                " set IsOrderDelivered = 1" +
                " where Id = ?", orderId);
    }

    private OrderTrip CreateOrderTripFor(Order o)
    {
        return new OrderTrip {
            TripNumber = o.TripNumber,
            Priority = o.Priority
        };
    }

    /// <summary>
    /// Used for raw SQL rows whose TripNumber and Priority columns fill this table type.
    /// </summary>
    private OrderTrip CreateOrderTripFor(OrderTable o)
    {
        return new OrderTrip {
            TripNumber = o.TripNumber,
            Priority = (OrderPriority)o.Priority
        };
    }

    /// <summary>
    /// Builds the final SQL in a fixed order: optional search filter, group by, optional ordering,
    /// then limit 200. Parameters must stay in the same order as their placeholders. Empty input
    /// gives up to 200 trips with no filter and no ordering clause.
    /// </summary>
    private IEnumerable<OrderTrip> SearchTripsFromQuery(string query, string input)
    {
        var parms = new List<object>();

        if (input.HasValue())
        {
            // The fuzzy expression fills the like placeholder and the backslash fills the escape
            // placeholder, so backslashes in the expression escape wildcard characters.
            var search = new SearchString(input).ToFuzzyMatchExpression(true);
            parms.AddRange(new[] { search, "\\" });

            // Any occurrence of "where" in the text, in any case, picks and over where, so a base
            // query with a where clause must keep it visible here.
            if (query.IndexOf("where", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                query += $" and Upper(o.TripNumber) like ? escape ?";
            }
            else
            {
                query += $" where Upper(o.TripNumber) like ? escape ?";
            }
        }

        query += $" group by o.TripNumber";

        // AddOrdering returns a new query and parameter list; both are replaced together to keep
        // placeholders and values aligned.
        if (input.HasValue())
            (query, parms) = BaseRepository.AddOrdering(query, parms, input, "o.TripNumber");

        query += " limit 200";

        return QueryItemsUsingModel(query, CreateOrderTripFor, parms.ToArray());
    }

    /// <summary>
    /// Looks up by primary key with the same conversion as every other Order, so addresses and
    /// quantities are loaded too.
    /// </summary>
    public Order Get(int orderId)
    {
        return GetFirstItemAsModel(o => o.Id == orderId);
    }
}
