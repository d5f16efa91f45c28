/*
 * Reads maintenance orders from the live database and turns each table row into a MaintenanceOrder
 * model, loading its addresses and service-item count through extra queries. Trip queries group
 * open orders by trip number and keep the smallest stored priority value per trip. Trip search
 * adds an optional fuzzy filter and ordering, then caps the result at 200 rows. Line items combine
 * hard-good and service rows, and their product codes and owner flags come through per-instance
 * caches that are filled on first use and never cleared, so an instance keeps the first value it
 * loaded for each id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
  public class MaintenanceOrderRepository : BaseRepository<MaintenanceOrderTable, MaintenanceOrder>, IMaintenanceOrderRepository
  {
    private readonly AddressRepository addressRepository;
    private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
    private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;
    private readonly ServiceProductCodeRepository serviceProductCodeRepository;
    /// <summary>
    /// Whatever the product code repository returns for an id is stored here, so each id is fetched
    /// at most once for the life of this instance; the service cache below works the same way.
    /// </summary>
    private readonly Dictionary<int, HardGoodProductCode> hardGoodProductCodeCache = new Dictionary<int, HardGoodProductCode>();
    private readonly Dictionary<int, ServiceProductCode> serviceProductCodeCache = new Dictionary<int, ServiceProductCode>();
    /// <summary>
    /// Stays null until the first owner flag lookup, which then loads every owner flag in one call.
    /// </summary>
    private List<OrderItemOwnerFlag> orderItemCache;

    public MaintenanceOrderRepository(IDatabaseManager databaseManager, AddressRepository addressRepository, HardGoodProductCodeRepository hardGoodProductCodeRepository, OrderItemOwnerFlagRepository orderItemOwnerFlagRepository, ServiceProductCodeRepository serviceProductCodeRepository)
      : base(DatabaseType.Live, databaseManager)
    {
      this.addressRepository = addressRepository;
      this.hardGoodProductCodeRepository = hardGoodProductCodeRepository;
      this.orderItemOwnerFlagRepository = orderItemOwnerFlagRepository;
      this.serviceProductCodeRepository = serviceProductCodeRepository;
    }

    /// <summary>
    /// Returns open, active orders of one trip. Each OrderByDescending on a bool puts matches
    /// first, so the order is Urgent, then High, Standard, Low, then any other priority, and ties
    /// break by OrderSequence and then OrderNumber. For example, Low/seq 1, Urgent/seq 5 and
    /// Urgent/seq 2 come back as Urgent/seq 2, Urgent/seq 5, Low/seq 1.
    /// </summary>
    public List<MaintenanceOrder> GetMaintenanceOrdersByTripNumber(string tripNumber)
    {
      return GetListAsModels(o => o.TripNumber == tripNumber && !o.IsOrderCompleted && o.Status == (byte)OrderStatus.Active)
        .OrderByDescending(o => o.Priority == OrderPriority.Urgent)
        .ThenByDescending(o => o.Priority == OrderPriority.High)
        .ThenByDescending(o => o.Priority == OrderPriority.Standard)
        .ThenByDescending(o => o.Priority == OrderPriority.Low)
        .ThenBy(o => o.OrderSequence)
        .ThenBy(o => o.OrderNumber)
        .ToList();
    }

    public MaintenanceOrder GetOrderByOrderNumber(string orderNumber)
    {
      // Uses the same open-and-active filter as the trip list, so an order that is completed or
      // not active is not found by its number.
      return GetFirstItemAsModel(o => o.OrderNumber == orderNumber && !o.IsOrderCompleted && o.Status == (byte)OrderStatus.Active);
    }

    public IEnumerable<OrderTrip> GetAllTrips()
    {
      // Rows without a trip number are dropped, and each trip gets the numerically smallest
      // Priority among its open orders; Status is not checked here, unlike the per-trip order
      // list.
      string query = @"select o.TripNumber, min(o.Priority) as Priority
                                   from MaintenanceOrders o
                                   where IsOrderCompleted = 0 and o.TripNumber IS NOT NULL
                                   group by o.TripNumber";

      // The method group resolves to one of the two CreateOrderTripFor overloads, depending on the
      // delegate type that QueryItemsUsingModel expects.
      return QueryItemsUsingModel(query, CreateOrderTripFor);
    }

    public IEnumerable<OrderTrip> SearchTrips(string input)
    {
      // This query has no grouping or limit yet; SearchTripsFromQuery appends the filter, the
      // group by, the ordering and the limit.
      string innerQuery = @"select distinct
                          o.TripNumber,
                          min(o.Priority) as Priority
                          from MaintenanceOrders o
                          where IsOrderCompleted = 0";

      return SearchTripsFromQuery(innerQuery, input);
    }

    public int CountTrips()
    {
      // In SQL, count(distinct) skips NULL, so orders without a trip number add nothing to the
      // count.
      string query = "select count(distinct TripNumber) from MaintenanceOrders where IsOrderCompleted = 0";
      return ExecuteScalar<int>(query);
    }

    public OrderTrip GetTripByTripNumber(string tripNumber)
    {
      // This lookup has no completion or status filter, so a trip whose orders are all completed
      // is still returned, and it takes the priority of the first matching order rather than the
      // minimum used by GetAllTrips.
      MaintenanceOrder order = GetFirstItemAsModel(o => o.TripNumber == tripNumber);
      if (order == null)
        return null;

      return CreateOrderTripFor(order);
    }

    /// <summary>
    /// Hard-good lines come first, then service lines, and each group keeps the order the query
    /// returns.
    /// </summary>
    public IEnumerable<OrderLineItem> GetLineItemsFor(int orderId)
    {
      List<OrderLineItem> lineItems = new List<OrderLineItem>();
      List<OrderHardGoodItemTable> hardGoodItems = GetList<OrderHardGoodItemTable>(hg => hg.OrderId == orderId);
      lineItems.AddRange(hardGoodItems.Select(CreateOrderLineItem));

      List<OrderServiceItemTable> serviceItems = GetList<OrderServiceItemTable>(si => si.OrderId == orderId);
      lineItems.AddRange(serviceItems.Select(CreateOrderLineItem));

      return lineItems;
    }

    public void MarkOrderAsCompleted(int orderId)
    {
      // Only the completion flag changes; because both order lookups above filter on
      // IsOrderCompleted, the order drops out of them afterwards.
      string query = @"update MaintenanceOrders
                                   set IsOrderCompleted = 1
                                   where Id = ?";
      Execute(query, orderId);
    }

    /// <summary>
    /// Each conversion runs one count query and up to four address lookups, so loading a list of
    /// orders costs several queries per order. An empty HolderName or HolderStr is replaced with
    /// the localized in-house text, and IsPricingRequired is always false.
    /// </summary>
    protected override MaintenanceOrder ConvertToModel(MaintenanceOrderTable table)
    {
      MaintenanceOrder maintenanceOrder = new MaintenanceOrder
      {
        Id = table.Id,
        BillFromFax = table.BillFromFax,
        BillFromPhone = table.BillFromPhone,
        BillToPhone = table.BillToPhone,
        BranchLocationId = table.BranchLocationId,
        CustomerComments = table.CustomerComments,
        DocumentType = (DocumentTypes)table.DocumentType,
        EnteredBy = table.EnteredBy,
        HolderId = table.HolderId,
        HolderName = table.HolderName.HasValue() ? table.HolderName : LocalizableStrings.HolderNameInHouse,
        HolderStr = table.HolderStr.HasValue() ? table.HolderStr : LocalizableStrings.HolderStrInHouse,
        IsCashOrder = table.IsCashOrder,
        IsInProgress = table.IsInProgress,
        IsOrderCompleted = table.IsOrderCompleted,
        IsPricingRequired = false,
        LocationName = table.LocationName,
        MaintenanceTimeWindow = table.MaintenanceTimeWindow,
        DeliveryNotes = table.OrderCommentsToDisplay,
        InvoiceNotes = table.OrderCommentsToPrint,
        OrderNumber = table.OrderNumber,
        OrderSequence = table.OrderSequence,
        OrderedBy = table.OrderedBy,
        OrderedDate = table.OrderedDate,
        PurchaseOrderNumber = table.PONumber,
        PaymentCollectionComments = table.PaymentCollectionComments,
        PlannedMaintenanceDate = table.PlannedMaintenanceDate,
        Priority = (OrderPriority)table.Priority,
        SalesInvoiceNumber = table.SalesInvoiceNumber,
        SalesOrderNumber = table.SalesOrderNumber,
        SalesLocationCommentsToPrint = table.SalesLocationCommentsToPrint,
        ShipToPhone = table.ShipToPhone,
        OrderedServiceQuantity = GetOrderedServiceQuantity(table.Id),
        Status = table.Status,
        TripNumber = table.TripNumber,
        ProductCodeId = table.ProductCodeId,
      };

      // An address is loaded only when its id is present; otherwise the property keeps its
      // default.
      if (table.BillToAddressId.HasValue)
        maintenanceOrder.BillToAddress = addressRepository.Get(table.BillToAddressId.Value);

      if (table.BillFromAddressId.HasValue)
        maintenanceOrder.BillFromAddress = addressRepository.Get(table.BillFromAddressId.Value);

      if (table.ShipToAddressId.HasValue)
        maintenanceOrder.ShipToAddress = addressRepository.Get(table.ShipToAddressId.Value);

      if (table.ShipFromAddressId.HasValue)
        maintenanceOrder.ShipFromAddress = addressRepository.Get(table.ShipFromAddressId.Value);

      return maintenanceOrder;
    }

    /// <summary>
    /// Service and hard-good lines share OrderLineItem, and only the fields for their own kind are
    /// set; a missing accounting line number becomes 0.
    /// </summary>
    private OrderLineItem CreateOrderLineItem(OrderServiceItemTable si)
    {
      return new OrderLineItem
      {
        ServiceProductCode = GetServiceProductCode(si.ServiceProductCodeId),
        LineNumber = si.AccountingLineNumber.GetValueOrDefault(),
        OrderedServiceItemQuantity = si.OrderQuantity,
        UnitPrice = si.UnitPrice,
        TaxRate = si.TaxRate,
        Currency = si.Currency,
        Comments = si.Comments,
      };
    }

    private OrderLineItem CreateOrderLineItem(OrderHardGoodItemTable hg)
    {
      return new OrderLineItem
      {
        HardGoodProductCode = GetHardGoodProductCode(hg.HardGoodProductCodeId),
        LineNumber = hg.AccountingLineNumber.GetValueOrDefault(),
        OrderedHardGoodShipQuantity = hg.OrderQuantity,
        OrderItemOwnerFlag = GetOrderItemOwnerFlag(hg.OrderItemOwnerFlagId),
        UnitPrice = hg.UnitPrice,
        TaxRate = hg.TaxRate,
        Currency = hg.Currency,
        HardGoodUnitOfMeasure = hg.LineLevelUnitOfMeasure,
        Comments = hg.LineLevelComments,
      };
    }

    /// <summary>
    /// SingleOrDefault returns the default when no flag has this id and throws if two cached flags
    /// share it.
    /// </summary>
    private OrderItemOwnerFlag GetOrderItemOwnerFlag(int orderItemOwnerFlagId)
    {
      if (orderItemCache == null)
        orderItemCache = orderItemOwnerFlagRepository.GetAll().ToList();

      return orderItemCache.SingleOrDefault(oi => oi.Id == orderItemOwnerFlagId);
    }

    private HardGoodProductCode GetHardGoodProductCode(int hardGoodProductCodeId)
    {
      if (hardGoodProductCodeCache.ContainsKey(hardGoodProductCodeId))
        return hardGoodProductCodeCache[hardGoodProductCodeId];

      HardGoodProductCode model = hardGoodProductCodeRepository.Get(hardGoodProductCodeId);
      hardGoodProductCodeCache.Add(hardGoodProductCodeId, model);
      return model;
    }

    private ServiceProductCode GetServiceProductCode(int serviceProductCodeId)
    {
      if (serviceProductCodeCache.ContainsKey(serviceProductCodeId))
        return serviceProductCodeCache[serviceProductCodeId];

      ServiceProductCode model = serviceProductCodeRepository.Get(serviceProductCodeId);
      serviceProductCodeCache.Add(serviceProductCodeId, model);
      return model;
    }

    private OrderTrip CreateOrderTripFor(MaintenanceOrder o)
    {
      return new OrderTrip
      {
        TripNumber = o.TripNumber,
        Priority = o.Priority,
      };
    }

    /// <summary>
    /// With input such as "ab", the query gets " and Upper(o.TripNumber) like ? escape ?" (because
    /// it already contains "where") plus two arguments, the pattern and a backslash as the escape
    /// character, and then the group by, the ordering and " limit 200". With empty input, only the
    /// group by and the limit are added. The "where" check is a case-insensitive substring test on
    /// the whole query text.
    /// </summary>
    private IEnumerable<OrderTrip> SearchTripsFromQuery(string query, string input)
    {
      List<object> args = new List<object>();

      if (input.HasValue())
      {
        string searchExpression = new SearchString(input).ToFuzzyMatchExpression(true);
        args.AddRange(new[] { searchExpression, @"\" });

        if (query.IndexOf("where", StringComparison.OrdinalIgnoreCase) >= 0)
          query += " and Upper(o.TripNumber) like ? escape ?";
        else
          query += " where Upper(o.TripNumber) like ? escape ?";
      }

      // The group by must come before the ORDER BY that AddOrdering may add, and both must come
      // before LIMIT, for the SQL to be valid.
      query += " group by o.TripNumber";

      if (input.HasValue())
        (query, args) = BaseRepository.AddOrdering(query, args, input, "o.TripNumber");

      query += " limit 200";
      return QueryItemsUsingModel(query, CreateOrderTripFor, args.ToArray());
    }

    private int GetOrderedServiceQuantity(int orderId)
    {
      // count(*) gives 0 when there are no rows, and the ?? 0 also covers a null scalar result.
      return ExecuteScalar<int?>("select count(*) from OrderServiceItems where OrderId = ?", orderId) ?? 0;
    }

    /// <summary>
    /// Used for raw table rows; the stored priority byte is cast straight to OrderPriority.
    /// </summary>
    private OrderTrip CreateOrderTripFor(MaintenanceOrderTable o)
    {
      return new OrderTrip
      {
        TripNumber = o.TripNumber,
        Priority = (OrderPriority)o.Priority,
      };
    }
  }
}
