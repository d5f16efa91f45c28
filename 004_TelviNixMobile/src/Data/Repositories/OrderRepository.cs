/*
 * Reads delivery orders and their line items from the local SQLite database and builds Order,
 * OrderLineItem and OrderTrip models from the table rows. Each public query opens its own
 * connection through IDatabaseManager, materializes the rows, then maps them. CreateOrder runs
 * three aggregate queries and up to four address lookups for every row, so loading many orders
 * costs many extra round trips. Product codes, hard-good product codes and owner flags come from
 * other repositories and are kept in instance fields for the life of this object. Most trip
 * queries see only undelivered orders, and MarkOrderAsDelivered sets the flag that removes an
 * order from them.
 */
using ServiceStack;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class OrderRepository
    {
        private readonly IDatabaseManager databaseManager;
        /// <summary>
        /// Product codes keyed by id. GetProductCode fills this lazily and nothing clears it, so
        /// later changes to a code are not seen by this instance.
        /// </summary>
        private readonly Dictionary<int, ProductCode> productCodeCache = new Dictionary<int, ProductCode>();
        private readonly ProductCodeRepository productCodeRepository;
        private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;
        private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
        private readonly AddressRepository addressRepository;
        /// <summary>
        /// The whole owner-flag list, loaded on first use by GetOrderItemOwnerFlag; null means it
        /// has not been loaded yet.
        /// </summary>
        private List<OrderItemOwnerFlag> orderItemCache;
        /// <summary>
        /// Works like productCodeCache, but for hard-good product codes.
        /// </summary>
        private readonly Dictionary<int, HardGoodProductCode> hardGoodProductCodeCache = new Dictionary<int, HardGoodProductCode>();

        public OrderRepository(IDatabaseManager databaseManager, ProductCodeRepository productCodeRepository, OrderItemOwnerFlagRepository orderItemOwnerFlagRepository, HardGoodProductCodeRepository hardGoodProductCodeRepository, AddressRepository addressRepository)
        {
            this.databaseManager = databaseManager;
            this.productCodeRepository = productCodeRepository;
            this.orderItemOwnerFlagRepository = orderItemOwnerFlagRepository;
            this.hardGoodProductCodeRepository = hardGoodProductCodeRepository;
            this.addressRepository = addressRepository;
        }
        /// <summary>
        /// Returns only the undelivered orders on the trip, sorted by DeliverySequence with
        /// OrderNumber breaking ties. The first ToList ends the SQLite query so CreateOrder runs in
        /// memory instead of being translated to SQL.
        /// </summary>
        public List<Order> GetOrdersByTripNumber(string tripNumber)
        {
            using (var dbConnection = databaseManager.ConnectionFor<OrderTable>())
            {
                return dbConnection.Table<OrderTable>().Where(o => o.TripNumber == tripNumber && !o.IsOrderDelivered)
                                                       .OrderBy(o => o.DeliverySequence)
                                                       .ThenBy(o => o.OrderNumber)
                                                       .ToList()
                                                       .Select(CreateOrder)
                                                       .ToList();
            }
        }
        /// <summary>
        /// SingleOrDefault yields null when no row has the number and throws if more than one does.
        /// Unlike the trip queries, this includes delivered orders.
        /// </summary>
        public Order GetOrderByOrderNumber(string orderNumber)
        {
            using (var dbConnection = databaseManager.ConnectionFor<OrderTable>())
            {
                return dbConnection.Table<OrderTable>().Where(o => o.OrderNumber == orderNumber)
                                                       .ToList()
                                                       .Select(CreateOrder)
                                                       .SingleOrDefault();
            }
        }

        public OrderTrip GetOrderTripByOrderNumber(string orderNumber)
        {
            // A null or empty number returns null without opening a connection.
            if (orderNumber.IsNullOrEmpty())
            {
                return null;
            }
            // Only TripNumber from the matched row is used, through CreateOrderTrip.
            using (var dbConnection = databaseManager.ConnectionFor<OrderTable>())
            {
                return dbConnection.Table<OrderTable>().Where(o => o.OrderNumber == orderNumber)
                                                       .ToList()
                                                       .Select(CreateOrderTrip)
                                                       .SingleOrDefault();
            }
        }

        /// <summary>
        /// Looks up an order by Id and returns it whether or not it has been delivered.
        /// </summary>
        public Order Get(int orderId)
        {
            using (var dbConnection = databaseManager.ConnectionFor<OrderTable>())
            {
                return dbConnection.Table<OrderTable>().Where(o => o.Id == orderId)
                                                       .ToList()
                                                       .Select(CreateOrder)
                                                       .SingleOrDefault();
            }
        }
        /// <summary>
        /// Builds the full model. The ship and return totals come from separate aggregate queries
        /// over the item tables. Each of the four addresses is loaded only when its id is set and
        /// is otherwise left unset.
        /// </summary>
        private Order CreateOrder(OrderTable orderTable)
        {
            var orderedShipQty = GetOrderedShipQuantity(orderTable.Id);
            var orderedReturnQty = GetOrderedReturnQuantity(orderTable.Id);

            var order = new Order
            {
                Id = orderTable.Id,
                DocumentType = (DocumentTypes)orderTable.DocumentType,
                DeliveryNotes = orderTable.OrderCommentsToDisplay,
                OrderNumber = orderTable.OrderNumber,
                HolderStr = orderTable.HolderStr,
                HolderName = orderTable.HolderName,
                TripNumber = orderTable.TripNumber,
                ShipQuantity = orderedShipQty,
                ReturnQuantity = orderedReturnQty,
                DeliverySequence = orderTable.DeliverySequence,
                DeliverFromLocationId = orderTable.DeliverFromLocationId,
                IsOrderDelivered = orderTable.IsOrderDelivered,
                DocumentTypeDescription = orderTable.DocumentTypeDescription,
                ReleaseNumber = orderTable.ReleaseNumber,
                SalesOrderNumber = orderTable.SalesOrderNumber,
                BillFromPhone = orderTable.BillFromPhone,
                BillFromFax = orderTable.BillFromFax,
                ShipToPhone = orderTable.ShipToPhone,
                BillToPhone = orderTable.BillToPhone,
                OrderedBy = orderTable.OrderedBy,
                OrderedDate = orderTable.OrderedDateTime,
                EnteredBy = orderTable.EnteredBy,
                PaymentTerms = orderTable.PaymentTerms,
                PlannedDeliveryDate = orderTable.PlannedDeliveryDateTime,
                DeliveryTimeWindow = orderTable.DeliveryTimeWindow,
                DeliveryMethod = orderTable.DeliveryMethod,
                InvoiceNotes = orderTable.PrintComments,
                CustomerComments = orderTable.CustomerComments,
                LocationComments = orderTable.LocationComments,
                PurchaseOrderNumber = orderTable.PurchaseOrderNumber
            };

            if (orderTable.BillToAddressId.HasValue)
            {
                order.BillToAddress = addressRepository.Get(orderTable.BillToAddressId.Value);
            }

            if (orderTable.BillFromAddressId.HasValue)
            {
                order.BillFromAddress = addressRepository.Get(orderTable.BillFromAddressId.Value);
            }
            if (orderTable.ShipToAddressId.HasValue)
            {
                order.ShipToAddress = addressRepository.Get(orderTable.ShipToAddressId.Value);
            }

            if (orderTable.ShipFromAddressId.HasValue)
            {
                order.ShipFromAddress = addressRepository.Get(orderTable.ShipFromAddressId.Value);
            }

            return order;
        }
        /// <summary>
        /// Adds the ordered quantities from regular items and hard-good items. SQL sum over no rows
        /// gives NULL, so each part is read as int? and falls back to 0. Example: items ordering 5
        /// and 2 plus one hard-good line of 4 give 11, and an order with no lines gives 0.
        /// </summary>
        private int GetOrderedShipQuantity(int orderId)
        {
            using (var dbConnection = databaseManager.ConnectionFor<OrderItemTable>())
            {
                int orderedShipQty =
                    (dbConnection.ExecuteScalar<int?>(
                        "select sum(OrderQuantity) from OrderItems where OrderId = ?",
                        orderId) ?? 0)
                 +
                    (dbConnection.ExecuteScalar<int?>(
                        "select sum(OrderQuantity) from OrderHardGoodItems where OrderId = ?",
                        orderId) ?? 0);

                return orderedShipQty;
            }
        }
        /// <summary>
        /// Only regular items are summed here; hard-good rows add nothing to the return total. An
        /// order with no rows gives 0.
        /// </summary>
        private int GetOrderedReturnQuantity(int orderId)
        {
            using (var dbConnection = databaseManager.ConnectionFor<OrderItemTable>())
            {
                int orderedShipQty =
                    (int?)
                    dbConnection.ExecuteScalar<int?>(
                        "select sum(ReturnQuantity) from OrderItems where OrderId = ?",
                        orderId) ?? 0;
                return orderedShipQty;
            }
        }
        /// <summary>
        /// Concatenates regular items, then hard-good items, then charges, each read through its
        /// own connection. The list keeps that order and is not sorted by line number. Overload
        /// resolution picks the CreateOrderLineItem that matches each row type.
        /// </summary>
        public List<OrderLineItem> GetLineItemsFor(int orderId)
        {
            var lineItems = new List<OrderLineItem>();
            using (var dbConnection = databaseManager.ConnectionFor<OrderItemTable>())
            {
                var orderItems = dbConnection.Table<OrderItemTable>().Where(oi => oi.OrderId == orderId).ToList();
                lineItems.AddRange(orderItems.Select(this.CreateOrderLineItem).ToList());
            }
            using (var dbConnection = databaseManager.ConnectionFor<OrderHardGoodItemTable>())
            {
                var orderHardGoodItems = dbConnection.Table<OrderHardGoodItemTable>().Where(hg => hg.OrderId == orderId).ToList();
                lineItems.AddRange(orderHardGoodItems.Select(this.CreateOrderLineItem).ToList());
            }
            using (var dbConnection = databaseManager.ConnectionFor<OrderChargesTable>())
            {
                var orderCharges = dbConnection.Table<OrderChargesTable>().Where(c => c.OrderId == orderId).ToList();
                lineItems.AddRange(orderCharges.Select(OrderRepository.CreateOrderLineItem).ToList());
            }

            return lineItems;
        }
        /// <summary>
        /// For a regular item, resolves the product code and owner flag through the caches and
        /// copies both quantities and the comments.
        /// </summary>
        private OrderLineItem CreateOrderLineItem(OrderItemTable oi)
        {
            return new OrderLineItem
            {
                ProductCode = GetProductCode(oi.ProductCodeId),
                LineNumber = oi.AccountingLineNumber,
                OrderedShipQuantity = oi.OrderQuantity,
                OrderedReturnQuantity = oi.ReturnQuantity,
                OrderItemOwnerFlag = GetOrderItemOwnerFlag(oi.OrderItemOwnerFlagId),
                Comments = oi.Comments
            };
        }

        /// <summary>
        /// SingleOrDefault returns null for an unknown id and throws if the loaded list holds the
        /// same id twice.
        /// </summary>
        private OrderItemOwnerFlag GetOrderItemOwnerFlag(int orderItemOwnerFlagId)
        {
            if (orderItemCache == null)
            {
                orderItemCache = orderItemOwnerFlagRepository.GetAll();
            }

            return orderItemCache.SingleOrDefault(oi => oi.Id == orderItemOwnerFlagId);
        }

        /// <summary>
        /// Hard-good lines set no return quantity or comments, so those stay at their defaults.
        /// </summary>
        private OrderLineItem CreateOrderLineItem(OrderHardGoodItemTable hg)
        {
            return new OrderLineItem
            {
                HardGoodProductCode = GetHardGoodProductCode(hg.HardGoodProductCodeId),
                LineNumber = hg.AccountingLineNumber,
                OrderedShipQuantity = hg.OrderQuantity,
                OrderItemOwnerFlag = GetOrderItemOwnerFlag(hg.OrderItemOwnerFlagId),
            };
        }
        /// <summary>
        /// A cache hit returns the stored value. On a miss, the repository result is stored even if
        /// it is null, so the same id is never fetched twice.
        /// </summary>
        private HardGoodProductCode GetHardGoodProductCode(int hardGoodProductCodeId)
        {
            if (this.hardGoodProductCodeCache.ContainsKey(hardGoodProductCodeId))
            {
                return this.hardGoodProductCodeCache[hardGoodProductCodeId];
            }

            var hardGoodProductCode = this.hardGoodProductCodeRepository.Get(hardGoodProductCodeId);
            this.hardGoodProductCodeCache.Add(hardGoodProductCodeId, hardGoodProductCode);
            return hardGoodProductCode;
        }

        /// <summary>
        /// Charge lines have no product code or owner flag. The method is static because it reads
        /// nothing from the instance.
        /// </summary>
        private static OrderLineItem CreateOrderLineItem(OrderChargesTable charge)
        {
            return new OrderLineItem
            {
                LineNumber = charge.LineNumber,
                Amount = charge.Amount,
                ChargeCode = charge.Code,
                ChargeDescription = charge.Description
            };
        }
        /// <summary>
        /// Works like GetHardGoodProductCode, keyed by product code id.
        /// </summary>
        private ProductCode GetProductCode(int id)
        {
            if (this.productCodeCache.ContainsKey(id))
            {
                return this.productCodeCache[id];
            }

            var productCode = this.productCodeRepository.Get(id);
            this.productCodeCache.Add(id, productCode);
            return productCode;
        }
        /// <summary>
        /// Selects only TripNumber, so each OrderTable object is only partly filled. That is enough
        /// because CreateOrderTrip reads nothing else. Distinct gives one trip per number among
        /// undelivered orders.
        /// </summary>
        public List<OrderTrip> GetTrips()
        {
            using (var con = databaseManager.ConnectionFor<OrderTable>())
            {
                var sql = $@"select distinct 
                            o.TripNumber
                            from Orders o
                            where IsOrderDelivered = 0";

                return con.Query<OrderTable>(sql)
                          .Select(CreateOrderTrip)
                          .ToList();
            }
        }

        /// <summary>
        /// Uses the same undelivered filter as GetTrips, so the count matches the size of its
        /// result.
        /// </summary>
        public int CountTrips()
        {
            using (var con = databaseManager.ConnectionFor<OrderTable>())
            {
                return con.ExecuteScalar<int>("select count(distinct TripNumber) from Orders where IsOrderDelivered = 0");
            }
        }

        /// <summary>
        /// With empty input, returns up to 200 undelivered trips with no filter. Otherwise, the
        /// fuzzy expression and a backslash escape character are bound as parameters and matched
        /// against the upper-cased trip number. RepositoryUtilities.AddOrdering returns the
        /// extended SQL and the parameter list together, which keeps placeholders and values
        /// aligned.
        /// </summary>
        public List<OrderTrip> SearchTrips(string input)
        {
            var sql = $@"select distinct
                          o.TripNumber
                          from Orders o
                          where IsOrderDelivered = 0";
            var parameters = new List<object>();

            if (input.HasValue())
            {
                var fuzzyMatch = new SearchString(input).ToFuzzyMatchExpression();
                parameters.AddRange(new[] {fuzzyMatch, "\\"});

                sql += " and Upper(o.TripNumber) like ? escape ?";

                (sql, parameters) = RepositoryUtilities.AddOrdering(sql, parameters, input, $"o.{nameof(OrderTable.TripNumber)}");
            }

            // The limit is appended last, after whatever AddOrdering adds, because SQLite requires
            // LIMIT at the end of the statement.
            sql += " limit 200";

            using (var con = databaseManager.ConnectionFor<OrderTable>())
            {
                return con.Query<OrderTable>(sql, parameters.ToArray())
                          .Select(CreateOrderTrip)
                          .ToList();
            }
        }

        /// <summary>
        /// Returns a trip if any order row has the number, delivered or not, and null when none
        /// does.
        /// </summary>
        public OrderTrip GetTripByTripNumber(string tripNumber)
        {
            using (var con = databaseManager.ConnectionFor<OrderTable>())
            {
                var order = con.Table<OrderTable>()
                    .FirstOrDefault(o => o.TripNumber == tripNumber);

                return order == null ? null : this.CreateOrderTrip(order);
            }
        }
        /// <summary>
        /// Once marked, the order drops out of GetOrdersByTripNumber and the trip queries, and a
        /// trip disappears from them once all its orders are marked. Get and GetOrderByOrderNumber
        /// still return the order.
        /// </summary>
        public void MarkOrderAsDelivered(int orderId)
        {
            using (var db = databaseManager.ConnectionFor<OrderTable>())
            {
                db.Execute(@"update Orders
                                   set IsOrderDelivered = 1
                                   where Id = ?", orderId);
            }
        }

        private OrderTrip CreateOrderTrip(OrderTable o)
        {
            return new OrderTrip
            {
                TripNumber = o.TripNumber
            };
        }
    }
}
