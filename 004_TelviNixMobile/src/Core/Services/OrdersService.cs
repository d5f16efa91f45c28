/*
 * Turns order actions recorded on the device into REST API requests, and maps the API's order
 * results back into the app's trip, line item and owner flag models. Creating a pending order
 * builds one request from the action, its holder, its truck data, a stored ship-to address and
 * numbered line items, then posts it. Branch transfer send and receive records are assembled the
 * same way from their own actions. Queries, cancellation and branch transfer load edits run inside
 * ExecuteApiAndWrapErrors and hand back an ApiResponse, while CreatePendingOrder and the two
 * record creators post directly and return a plain Task. Accounting line numbers are threaded by
 * reference through the three line item mappers, so asset, hard good and service lines share one
 * running sequence.
 */
using ServiceStack;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;
using OrderLineItem = TelviNix.RestApi.Interface.Models.PendingOrderLineItem;
using OrderPriority = TelviNix.RestApi.Interface.Common.OrderPriority;
using OrderType = TelviNix.RestApi.Interface.Models.PendingOrderType;

// ReSharper disable TooManyArguments

namespace TelviNix.Mobile.Core.Services
{
    /// <summary>
    /// Its own fields are only the two repositories injected through the constructor, and every
    /// public method builds its request object fresh for each call.
    /// </summary>
    public class OrdersService : BaseService
    {
        /// <summary>
        /// Read only by MapAddress, which turns the holder's ship-to address id into the full
        /// address sent with a new pending order.
        /// </summary>
        private readonly AddressRepository addressRepository;
        /// <summary>
        /// Supplies the default owner flag whose accounting code becomes the billing code on every
        /// asset and hard good line of a new order; service lines carry no billing code.
        /// </summary>
        private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;

        /// <summary>
        /// Paired with the invariant culture at each use, this gives a four-digit year and
        /// two-digit month and day whose digits and separators do not depend on the device's
        /// locale.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd";

        public OrdersService(AddressRepository addressRepository, OrderItemOwnerFlagRepository orderItemOwnerFlagRepository)
        {
            this.addressRepository = addressRepository;
            this.orderItemOwnerFlagRepository = orderItemOwnerFlagRepository;
        }

        #region Create and Submit

        /// <summary>
        /// Fills a NewPendingOrder from the action and posts it. The order type picks delivery or
        /// pickup, a customer is sent only for deliveries and a destination location only for
        /// branch transfers, and the truck and ship-to address are added whenever the action
        /// supplies them.
        /// </summary>
        public async Task CreatePendingOrder(ICreateOrderAction action)
        {
            // An explicit origin on the action wins; otherwise the session's default location is
            // used, and if the session has none either, GetValueOrDefault yields 0.
            var originLocationId = action.OriginLocationId ?? PreferencesManager.AuthenticationSession.DefaultLocationTId.GetValueOrDefault();
            // Numbering starts at 1 and is passed by reference into each line item mapper, which
            // advances it past the lines it creates so the next list continues the sequence.
            var lineNumber = decimal.One;

            // Object initializer members are evaluated in the order written, so LineItems are
            // numbered first, then HardGoods, then ServiceItems. For two asset items, one hard
            // good and one service item the numbers come out as 1 and 2, then 3, then 4;
            // reordering these lines reorders the numbering.
            var createRequest = new NewPendingOrder
            {
                OrderType = action.OrderType.IsDelivery ? OrderType.Delivery : OrderType.Pickup,
                Customer = MapCustomer(action),              // for deliveries
                Truck = MapTruck(action),
                OrderPriority = Enum.TryParse(action.Priority, out OrderPriority orderPriority) ? orderPriority : OrderPriority.Normal,
                DestinationLocation = MapDestination(action),// for location transfers
                LineItems = MapOrderAssetLineItems(action, ref lineNumber),
                HardGoods = MapOrderHardGoodLineItems(action, ref lineNumber),
                ServiceItems = MapOrderServiceLineItems(action, ref lineNumber)
            };

            createRequest.OrderedDate = action.Effective.ToString(DateFormat, System.Globalization.CultureInfo.InvariantCulture);
            // With no planned delivery date, GetValueOrDefault formats DateTime.MinValue rather
            // than leaving the field empty, unlike the requested deliver-by date on the next line.
            createRequest.PlannedDeliveryDate = action.PlannedDeliveryDate.GetValueOrDefault().ToString(DateFormat, System.Globalization.CultureInfo.InvariantCulture);
            // The null-conditional leaves RequestedDeliverByDate null when the action has no date,
            // so the field is simply omitted.
            createRequest.RequestedDeliverByDate = action.RequestedDeliverByDate?.ToString(DateFormat, System.Globalization.CultureInfo.InvariantCulture);
            createRequest.PurchaseOrderNumber = action.PurchaseOrderNumber;

            createRequest.OriginLocation = new OrderLocation { TId = originLocationId }; // for anything going out
            // A missing holder or a holder without a ship-to address id both reach MapAddress as
            // null, which then returns null.
            createRequest.ShipToAddress = MapAddress(action.Holder?.ShipToAddressId);

            // Follow-on tracking actions route the notes into the customer-printed comments and
            // also record the signed-in user's display name and the notification email; every
            // other action sends the same notes only as comments for the driver.
            if (action.IsFollowOnTrackingAction)
            {
                createRequest.CustomerCommentsToPrint = action.Notes;
                createRequest.OrderedBy = PreferencesManager.AuthenticationSession.UserDisplayName;
                createRequest.CustomerPortalNotificationEmailTo = action.NotificationEmailTo;
            }
            else
            {
                createRequest.OrderCommentsForDriver = action.Notes;
            }

            // There is no ExecuteApiAndWrapErrors wrapper or try/catch here, so anything thrown
            // while posting propagates to the caller.
            await PostAndThrowIfError(createRequest);
        }

        /// <summary>
        /// Returns null when no id is given; otherwise the repository's address is copied field by
        /// field, with Zip mapped to PostalCode and State to Region, and the repository result is
        /// passed through NullOr.
        /// </summary>
        private AddressWithGeolocation MapAddress(int? addressId)
        {
            if (NullableExtensions.DoesNotHaveValue(addressId))
                return null;

            return addressRepository.Get(addressId.Value)
                .NullOr(a => new AddressWithGeolocation
                {
                    Address1 = a.Address1,
                    Address2 = a.Address2,
                    Address3 = a.Address3,
                    City = a.City,
                    Country = a.Country,
                    PostalCode = a.Zip,
                    Region = a.State
                });
        }

        /// <summary>
        /// The three include flags are passed straight into the OrdersForTrip request, so they
        /// decide which parts of each order the API returns before the rows are mapped into
        /// TripOrderInfo.
        /// </summary>
        public async Task<ApiResponse<IEnumerable<TripOrderInfo>>> GetOrdersForTrip(string tripNumber, bool includeAssetLineItems, bool includeHardGoods, bool includeReservations)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new OrdersForTrip
                {
                    TripNumber = tripNumber,
                    IncludeAssetLineItems = includeAssetLineItems,
                    IncludeHardGoods = includeHardGoods,
                    IncludeReservations = includeReservations
                };

                var tripOrders = await GetAndThrowIfError(request);

                // Data is a deferred Select, so MapTripOrderInfoFrom runs only when the caller
                // enumerates the result, after this lambda has already returned; any mapping
                // exception appears at that later point.
                return new ApiResponse<IEnumerable<TripOrderInfo>>
                {
                    Data = tripOrders.Rows.Select(MapTripOrderInfoFrom)
                };
            });
        }

        /// <summary>
        /// Same shape as GetOrdersForTrip, but orders are selected by location and a planned
        /// delivery date range, and reservations cannot be requested.
        /// </summary>
        public async Task<ApiResponse<IEnumerable<TripOrderInfo>>> GetOrdersForLocation(int locationId, DateTime plannedDeliveryStartDate, DateTime plannedDeliveryEndDate, bool includeAssetLineItems, bool includeHardGoods)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new OrdersForLocation
                {
                    LocationTId = locationId,
                    FromDate = plannedDeliveryStartDate,
                    ToDate = plannedDeliveryEndDate,
                    IncludeAssetLineItems = includeAssetLineItems,
                    IncludeHardGoods = includeHardGoods
                };

                var locationOrders = await GetAndThrowIfError(request);

                return new ApiResponse<IEnumerable<TripOrderInfo>>
                {
                    Data = locationOrders.Rows.Select(MapTripOrderInfoFrom)
                };
            });
        }

        /// <summary>
        /// The request is built before entering the wrapper, so CancelledDate is the UTC time at
        /// which this method was called. The same request type carries a CancelOrder flag, which is
        /// set to true here.
        /// </summary>
        public async Task<ApiResponse> CancelOrder(string orderNumber, int reasonCode, Guid? mediaAssociationId)
        {
            var request = new PendingOrderCancelOrDeleteRequest
            {
                OrderNumber = orderNumber,
                OrderCancellationReasonCodeId = reasonCode,
                CancelOrder = true,
                CancelledDate = DateTime.UtcNow,
                MediaAssociationId = mediaAssociationId
            };

            return await ExecuteApiAndWrapErrors(async () =>
            {
                await DeleteAndThrowIfError(request);
                return new ApiResponse();
            });
        }
        
        /// <summary>
        /// Copies the order id, number and quantities, then fills either the holder fields or the
        /// destination location fields, and finally builds one combined line item list.
        /// </summary>
        private TripOrderInfo MapTripOrderInfoFrom(OrderBasicResult order)
        {
            var tripOrderInfo = new TripOrderInfo
            {
                Id = order.TId,
                OrderNumber = order.OrderNumber,
                OrderQuantity = order.OrderAssetQuantity,
                ReturnQuantity = order.ReturnQuantity
            };

            // A customer takes precedence: when both a customer and a destination location are
            // present, only the holder fields are filled, and when neither is present both sets
            // stay unset.
            if (order.Customer != null)
            {
                tripOrderInfo.HolderId = order.Customer.TId;
                tripOrderInfo.HolderStr = order.Customer.MId;
                tripOrderInfo.HolderName = order.Customer.Name;
            }
            else if (order.DestinationLocation != null)
            {
                tripOrderInfo.DestLocationId = order.DestinationLocation.TId;
                tripOrderInfo.DestLocationStr = order.DestinationLocation.MId;
                tripOrderInfo.DestLocationName = order.DestinationLocation.Name;
            }

            // Asset lines come first, followed by hard good lines. Both collections must be
            // non-null, because Select on a null source throws ArgumentNullException.
            tripOrderInfo.LineItems = order.LineItems.Select(MapTripOrderAssetLineItemFrom)
                .Concat(order.HardGoods.Select(MapTripOrderHardGoodLineItemFrom))
                .ToList();

            return tripOrderInfo;
        }

        /// <summary>
        /// The API's product code TId, MId and Name become the app model's Id, Name and
        /// Description; ordered ship and return quantities, the reserved quantity and the
        /// reserve-from-order flag are copied unchanged.
        /// </summary>
        private TripOrderLineItem MapTripOrderAssetLineItemFrom(OrderResultLineItem orderAssetLineItem)
        {
            return new TripOrderLineItem
            {
                ProductCode = new ProductCode
                {
                    Id = orderAssetLineItem.ProductCode.TId,
                    Name = orderAssetLineItem.ProductCode.MId,
                    Description = orderAssetLineItem.ProductCode.Name
                },
                OrderItemOwnerFlag = MapTripOrderOwnerFlagFrom(orderAssetLineItem.OrderItemOwnerFlag),
                OrderedAssetShipQuantity = orderAssetLineItem.OrderQuantity,
                OrderedReturnQuantity = orderAssetLineItem.ReturnQuantity,
                ReservedQuantity = orderAssetLineItem.ReservedQuantity,
                IsFromReserveFromOrder = orderAssetLineItem.IsFromReserveFromOrder
            };
        }

        /// <summary>
        /// Hard good lines carry only the code's TId and MId plus the ship quantity. No
        /// description, return quantity or reservation data is set, so those stay at their defaults
        /// in the combined list.
        /// </summary>
        private TripOrderLineItem MapTripOrderHardGoodLineItemFrom(OrderResultHardGoodItem orderHardGoodLineItem)
        {
            return new TripOrderLineItem
            {
                HardGoodProductCode = new HardGoodProductCode
                {
                    Id = orderHardGoodLineItem.ProductCode.TId,
                    Name = orderHardGoodLineItem.ProductCode.MId
                },
                OrderItemOwnerFlag = MapTripOrderOwnerFlagFrom(orderHardGoodLineItem.OrderItemOwnerFlag),
                OrderedHardGoodShipQuantity = orderHardGoodLineItem.OrderQuantity
            };
        }

        /// <summary>
        /// Shared by the asset and hard good mappers. It renames the API's TId to Id and MId to
        /// AccountingCode, and passes the flag through NullOr.
        /// </summary>
        private static OrderItemOwnerFlag MapTripOrderOwnerFlagFrom(OrderResultOwnerFlag orderItemOwnerFlag)
        {
            return orderItemOwnerFlag.NullOr(of => new OrderItemOwnerFlag
            {
                Id = of.TId,
                AccountingCode = of.MId,
                DisplayCode = of.DisplayCode
            });
        }

        /// <summary>
        /// Pickups and branch transfers get no customer, so the holder is consulted only for
        /// delivery orders.
        /// </summary>
        private static CustomerRequest MapCustomer(ICreateOrderAction action)
        {
            if (!action.OrderType.IsDelivery)
                return null;

            return ConvertHolder(action.Holder);
        }

        /// <summary>
        /// The truck is read from the action's Truck data, and only its TId is sent as an
        /// OrderLocation.
        /// </summary>
        private static OrderLocation MapTruck(ICreateOrderAction action)
        {
            return action
                .GetActionData<Truck>(ActionDataType.Truck)
                .NullOr(t => new OrderLocation { TId = t.TId });
        }

        /// <summary>
        /// The holder's numeric id is preferred. When that id is not positive, its MId is sent
        /// instead, and a holder with neither yields null, so the request then carries no customer.
        /// </summary>
        private static CustomerRequest ConvertHolder(Holder holder)
        {
            if (holder == null)
                return null;

            // For example, a holder with TId 0 and a populated MId skips this branch and is sent
            // by MId alone.
            if (holder.TId > 0)
                return new CustomerRequest { TId = holder.TId };

            if (holder.MId.HasValue())
                return new CustomerRequest { MId = holder.MId };

            return null;
        }

        /// <summary>
        /// Only branch orders get a destination, namely the Location stored in the action data
        /// under ActionDataType.Location.
        /// </summary>
        private static OrderLocation MapDestination(ICreateOrderAction action)
        {
            if (!action.OrderType.IsBranch)
                return null;

            return new OrderLocation
            {
                TId = action.GetActionData<Location>(ActionDataType.Location).TId
            };
        }

        /// <summary>
        /// A ref parameter cannot be captured inside a lambda, so the running number is copied into
        /// a local that the Select lambda increments, and the result is written back after the list
        /// has been built.
        /// </summary>
        private List<OrderLineItem> MapOrderAssetLineItems(ICreateOrderAction action, ref decimal lineNumber)
        {
            var currentLineNumber = lineNumber;

            // Items that are null, have no product, or whose product has no asset product code are
            // dropped before numbering, so they consume no line number.
            var lineItems = action.OrderItems
                .Where(item => item?.Product?.ProductCode != null)
                .Select(item => new OrderLineItem
                {
                    AccountingLineNumber = currentLineNumber++,
                    ProductCode = new PendingOrderProductCodeCreateRequest
                    {
                        TId = item.Product.ProductCode.Id
                    },
                    QuantityToDeliver = (int)item.ShipQuantity,
                    QuantityToReturn = item.ReturnQuantity,
                    BillingCode = orderItemOwnerFlagRepository.GetDefaultOwnerFlag()?.AccountingCode
                })
                .ToList();

            // This write-back is correct only because ToList has already forced every increment;
            // with a lazy sequence the number would be copied back before any line had been
            // numbered.
            lineNumber = currentLineNumber;
            return lineItems;
        }

        /// <summary>
        /// Follows the same pattern as the asset mapper, but filters on the hard good product code
        /// and sets no return quantity.
        /// </summary>
        private List<OrderHardGoodItem> MapOrderHardGoodLineItems(ICreateOrderAction action, ref decimal lineNumber)
        {
            var currentLineNumber = lineNumber;

            var hardGoodItems = action.OrderItems
                .Where(item => item?.Product?.HardGoodProductCode != null)
                .Select(item => new OrderHardGoodItem
                {
                    AccountingLineNumber = currentLineNumber++,
                    ProductCode = new HardGoodProductCodeCreateRequest
                    {
                        TId = item.Product.HardGoodProductCode.Id
                    },
                    QuantityToDeliver = item.ShipQuantity,
                    BillingCode = orderItemOwnerFlagRepository.GetDefaultOwnerFlag()?.AccountingCode
                })
                .ToList();

            lineNumber = currentLineNumber;
            return hardGoodItems;
        }

        /// <summary>
        /// Static because it never touches the owner flag repository, so service lines carry no
        /// billing code; the quantity is cast to int like asset lines.
        /// </summary>
        private static List<OrderServiceItem> MapOrderServiceLineItems(ICreateOrderAction action, ref decimal lineNumber)
        {
            var currentLineNumber = lineNumber;

            var serviceItems = action.OrderItems
                .Where(item => item?.Product?.ServiceProductCode != null)
                .Select(item => new OrderServiceItem
                {
                    AccountingLineNumber = currentLineNumber++,
                    ProductCode = new ServiceProductCodeCreateRequest
                    {
                        TId = item.Product.ServiceProductCode.Id,
                    },
                    OrderQuantity = (int)item.ShipQuantity
                })
                .ToList();

            lineNumber = currentLineNumber;
            return serviceItems;
        }

        #endregion Create and Submit

        #region Branch Transfers

        /// <summary>
        /// Looks up the send-side details of a single branch transfer order by its number and
        /// returns the API result unchanged as Data.
        /// </summary>
        public async Task<ApiResponse<BranchTransferOrderDetails>> GetBranchTransferToSendOrderDetails(string orderNumber)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var branchTransferOrderToSendDetails = new BranchTransferOrderToSendDetails
                {
                    OrderNumber = orderNumber
                };

                var branchTransferOrderDetailsResponse = await GetAndThrowIfError(branchTransferOrderToSendDetails);
                return new ApiResponse<BranchTransferOrderDetails>
                {
                    Data = branchTransferOrderDetailsResponse
                };
            });
        }

        /// <summary>
        /// Receive-side counterpart of the method above, using the
        /// BranchTransferOrderToReceiveDetails request.
        /// </summary>
        public async Task<ApiResponse<BranchTransferOrderDetails>> GetBranchTransferToReceiveOrderDetails(string orderNumber)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var branchTransferOrderToReceiveDetails = new BranchTransferOrderToReceiveDetails
                {
                    OrderNumber = orderNumber
                };

                var branchTransferOrderDetailsResponse = await GetAndThrowIfError(branchTransferOrderToReceiveDetails);
                return new ApiResponse<BranchTransferOrderDetails>
                {
                    Data = branchTransferOrderDetailsResponse
                };
            });
        }

        /// <summary>
        /// Lists the branch transfer orders to send for one location and trip, always asking for
        /// asset lines and hard goods.
        /// </summary>
        public async Task<ApiResponse<TripBranchTransferOrdersToSend>> GetBranchTransferSendOrders(int locationId, string tripNumber)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var branchTransferOrdersToSendForTrip = new BranchTransferOrdersToSendForTrip
                {
                    LocationTId = locationId,
                    TripNumber = tripNumber,
                    IncludeAssetLineItems = true,
                    IncludeHardGoods = true
                };

                var branchTransferOrdersResponse = await GetAndThrowIfError(branchTransferOrdersToSendForTrip);
                return new ApiResponse<TripBranchTransferOrdersToSend>
                {
                    Data = branchTransferOrdersResponse
                };
            });
        }


        /// <summary>
        /// Receive-side counterpart, likewise always including asset lines and hard goods.
        /// </summary>
        public async Task<ApiResponse<TripBranchTransferOrdersToReceive>> GetBranchTransferReceiveOrders(int locationId, string tripNumber)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var branchTransferOrdersToReceiveForTrip = new BranchTransferOrdersToReceiveForTrip
                {
                    LocationTId = locationId,
                    TripNumber = tripNumber,
                    IncludeAssetLineItems = true,
                    IncludeHardGoods = true
                };

                var branchTransferOrdersResponse = await GetAndThrowIfError(branchTransferOrdersToReceiveForTrip);
                return new ApiResponse<TripBranchTransferOrdersToReceive>
                {
                    Data = branchTransferOrdersResponse
                };
            });
        }

        /// <summary>
        /// Posts a scanned tag against the order's load with asset alerts requested, then reshapes
        /// the single result into a one-element list of AssetSearchResult. A missing alert list
        /// becomes an empty list, so callers can enumerate AssetAlerts without a null check.
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> AddAssetToBranchTransferLoad(string orderNumber, string tag)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var addAsset = new AddAssetToBranchTransferLoad
                {
                    OrderNumber = orderNumber,
                    Tag = tag,
                    IncludeAssetAlerts = true
                };

                var branchTransferLoadAssetResult = await PostAndThrowIfError(addAsset);

                var assetSearchResult = new AssetSearchResult
                {
                    TId = branchTransferLoadAssetResult.AssetTId,
                    ProductCodeId = branchTransferLoadAssetResult.ProductCode.TId,
                    SerialNumber = branchTransferLoadAssetResult.SerialNumber,
                    Tag = branchTransferLoadAssetResult.Tag,
                    AssetAlerts = branchTransferLoadAssetResult.Alerts?.Select(MapAlertFrom).ToList() ?? new List<AssetAlert>()
                };

                return new ApiResponse<List<AssetSearchResult>>
                {
                    Data = new List<AssetSearchResult>
                    {
                        assetSearchResult
                    }
                };
            }, true);
        }

        /// <summary>
        /// Removes a scanned tag from the order's load; on success it returns an empty ApiResponse.
        /// </summary>
        public async Task<ApiResponse> RemoveAssetFromBranchTransferLoad(string orderNumber, string tag)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var removeAsset = new RemoveAssetFromBranchTransferLoad
                {
                    OrderNumber = orderNumber,
                    Tag = tag
                };

                await DeleteAndThrowIfError(removeAsset);

                return new ApiResponse();
            }, true);
        }

        /// <summary>
        /// Adds a whole-number quantity of an untagged product code to the load, with any per-lot
        /// quantities converted by LotNumberWithQuantity.MapToApi.
        /// </summary>
        public async Task<ApiResponse> AddNotScannedAssetToBranchTransferLoad(string orderNumber, int productCodeId, int quantity, List<LotNumberWithQuantity> lotNumbers)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var addNotScanned = new AddNotScannedToBranchTransferLoad
                {
                    OrderNumber = orderNumber,
                    ProductCode = new ProductCodeReference
                    {
                        TId = productCodeId
                    },
                    Quantity = quantity,
                    LotNumbers = LotNumberWithQuantity.MapToApi(lotNumbers)
                };

                await PostAndThrowIfError(addNotScanned);

                return new ApiResponse();
            }, true);
        }

        /// <summary>
        /// Hard good counterpart of the not-scanned method. The quantity is a decimal, and the lot
        /// numbers carry decimal quantities too.
        /// </summary>
        public async Task<ApiResponse> AddHardGoodToBranchTransferLoad(string orderNumber, int productCodeId, decimal quantity, List<LotNumberWithDecimalQuantity> lotNumbers)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var addHardGood = new AddHardGoodToBranchTransferLoad
                {
                    OrderNumber = orderNumber,
                    ProductCode = new HardGoodProductCodeReference
                    {
                        TId = productCodeId
                    },
                    Quantity = quantity,
                    LotNumbers = LotNumberWithQuantity.MapToApi(lotNumbers)
                };

                await PostAndThrowIfError(addHardGood);

                return new ApiResponse();
            }, true);
        }

        /// <summary>
        /// Closes the send side of a transfer using the action's effective time. The product code
        /// and hard good reason codes are merged by MapReasonCodes, and if the action has no order
        /// the order number is sent as null.
        /// </summary>
        public async Task CreateBranchTransferSendRecord(BranchTransferSendAction action)
        {
            var createBranchTransferSendRecord = new CreateBranchTransferSendRecord
            {
                CloseDate = action.Effective,
                OrderNumber = action.Order?.OrderNumber,
                DifferenceReasonCodes = MapReasonCodes(action.ProductCodeReasonCodes, action.HardGoodReasonCodes),
                Geolocations = action.Geolocations.ConvertForApi()
            };

            await PostAndThrowIfError(createBranchTransferSendRecord);
        }

        /// <summary>
        /// Builds the receive record from the action: tagged assets, consolidated not-scanned
        /// assets and hard goods, containers, reason codes and geolocations, stamped with the
        /// working location and the action's start and effective times.
        /// </summary>
        public async Task CreateBranchTransferReceiveRecord(BranchTransferReceiveAction action, int workingLocationId)
        {
            // Both consolidations read the same LotNumberQuantities action data, each combined
            // with its own list, not-scanned assets here and hard goods below.
            var consolidatedNotScanneds = ConsolidateNotScanneds(
                action.GetActionData<List<ActionLotQuantities>>(ActionDataType.LotNumberQuantities),
                action.NotScannedAssets);
            var consolidatedHardGoods = ConsolidateHardGoods(
                action.GetActionData<List<ActionLotQuantities>>(ActionDataType.LotNumberQuantities),
                action.HardGoods);

            // For tagged assets, an AssetId that is not positive is sent as a null TId, a missing
            // product code stays null through NullOr, and a present one is sent with both its id
            // and name.
            var createBranchTransferReceiveRecord = new CreateBranchTransferReceiveRecord
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                OrderNumber = action.Order?.OrderNumber,
                Location = new LocationReference
                {
                    TId = workingLocationId
                },
                Assets = new BranchTransferReceiveAssetCollection
                {
                    Tagged = action.Assets
                        .Select(ae => new HandoffTaggedAsset
                        {
                            Tag = ConvertToTag(ae.Tag),
                            SerialNumber = ae.SerialNumber,
                            TimeEntered = ae.EnteredAt,
                            Geolocation = ae.Geolocation.ConvertForApi(),
                            TId = ae.AssetId > 0 ? ae.AssetId : null,
                            ProductCode = ae.ProductCode.NullOr(pc => new ProductCodeCreateRequest { TId = pc.Id, MId = pc.Name }),
                            LotNumber = ae.LotNumber
                        })
                        .ToList(),
                    NotScanned = consolidatedNotScanneds
                        .Select(ns => new BranchTransferReceiveNotScannedAsset
                        {
                            Geolocation = ns.Geolocation.ConvertForApi(),
                            LotNumber = ns.LotNumber,
                            BillingCode = ns.OrderItemOwnerFlag?.AccountingCode,
                            ProductCode = new ProductCodeExistsRequest { TId = ns.ProductCode.Id },
                            Quantity = ns.Quantity
                        })
                        .ToList()
                },
                HardGoods = consolidatedHardGoods
                    .Select(hg => new BranchTransferReceiveHardGood
                    {
                        Geolocation = hg.Geolocation.ConvertForApi(),
                        LotNumber = hg.LotNumber,
                        OrderItemOwnerFlagId = hg.OrderItemOwnerFlagId,
                        ProductCodeId = hg.HardGoodProductCodeId,
                        Quantity = hg.Quantity
                    })
                    .ToList(),
                Containers = action.Containers
                    .Select(MapContainer)
                    .ToList(),
                DifferenceReasonCodes = MapReasonCodes(action.ProductCodeReasonCodes, action.HardGoodReasonCodes),
                Geolocations = action.Geolocations.ConvertForApi()
            };

            await PostAndThrowIfError(createBranchTransferReceiveRecord);
        }

        /// <summary>
        /// A missing container asset id becomes 0 through GetValueOrDefault, as does each nested
        /// asset id. Not-scanned assets and hard goods inside the container are sent only as a
        /// product code id and a quantity.
        /// </summary>
        private BranchTransferReceiveContainer MapContainer(ContainerEntry containerEntry)
        {
            return new BranchTransferReceiveContainer
            {
                TId = containerEntry.Container.Id,
                AssetId = containerEntry.AssetId.GetValueOrDefault(),
                ContainerAssets = containerEntry
                    .AssetsInContainer
                    .Select(ast => new BranchTransferReceiveContainerAsset
                    {
                        TId = ast.AssetId.GetValueOrDefault()
                    })
                    .ToList(),
                ContainerNotScannedAssets = containerEntry
                    .NotScannedAssetsInContainer
                    .Select(ns => new BranchTransferReceiveContainerNotScannedAsset
                    {
                        ProductCodeTId = ns.ProductCode.Id,
                        Quantity = ns.Quantity
                    })
                    .ToList(),
                ContainerHardGoods = containerEntry
                    .HardGoodsInContainer
                    .Select(hg => new BranchTransferReceiveContainerHardGood
                    {
                        ProductCodeTId = hg.HardGoodProductCodeId,
                        Quantity = hg.Quantity
                    })
                    .ToList()
            };
        }

        /// <summary>
        /// Copies a branch transfer alert's asset id, tag, serial number and text into the app's
        /// AssetAlert, one for one.
        /// </summary>
        private AssetAlert MapAlertFrom(BranchTransferAssetAlert assetAlert)
        {
            return new AssetAlert
            {
                AssetId = assetAlert.AssetTId,
                Tag = assetAlert.Tag,
                SerialNumber = assetAlert.SerialNumber,
                AlertText = assetAlert.AlertText
            };
        }

        /// <summary>
        /// Fetches a single order to send by its number, with asset lines and hard goods always
        /// included.
        /// </summary>
        public async Task<ApiResponse<BranchTransferOrderToSendResult>> GetBranchTransferOrderToSend(string orderNumber)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var branchTransferOrderToSend = new BranchTransferOrderToSend
                {
                    OrderNumber = orderNumber,
                    IncludeAssetLineItems = true,
                    IncludeHardGoods = true
                };

                var branchTransferOrderResponse = await GetAndThrowIfError(branchTransferOrderToSend);
                return new ApiResponse<BranchTransferOrderToSendResult>
                {
                    Data = branchTransferOrderResponse
                };
            });
        }

        /// <summary>
        /// Receive-side counterpart, likewise always including asset lines and hard goods.
        /// </summary>
        public async Task<ApiResponse<BranchTransferOrderToReceiveResult>> GetBranchTransferOrderToReceive(string orderNumber)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var branchTransferOrderToReceive = new BranchTransferOrderToReceive
                {
                    OrderNumber = orderNumber,
                    IncludeAssetLineItems = true,
                    IncludeHardGoods = true
                };

                var branchTransferOrderResponse = await GetAndThrowIfError(branchTransferOrderToReceive);
                return new ApiResponse<BranchTransferOrderToReceiveResult>
                {
                    Data = branchTransferOrderResponse
                };
            });
        }

        #endregion Branch Transfers
    }
}
