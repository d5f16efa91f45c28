/*
 * Builds an ISearchController for a requested SearchType and binds it to a searchable list
 * adapter. Create first stores the options and adapter-bound delegates in fields, then chooses a
 * controller. Several Setup methods also assign preprocessResults, which appends the typed-in
 * entry when the search finds no exact match. Create then attaches a results handler and a
 * BeforeSearch hook and awaits Initialize. The results handler fills the list, adding an optional
 * none row, a default selection and auto-selection of a lone result, or else shows an empty-state
 * row. The handler reads the fields when it runs, so a factory instance serves the controller from
 * its latest Create call.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Search
{
    public class SearchControllerFactory
    {
        /// <summary>
        /// Read once, when the factory is built. SetupHolderSearch and the maintenance variant
        /// resolve the current config again instead.
        /// </summary>
        readonly DeviceConfig deviceConfig;
        SearchOptions searchOptions;
        /// <summary>
        /// Adapter-bound delegates set by Create. SetItems and the results handler call them, so
        /// Create must run before any results are handled.
        /// </summary>
        Action<bool> showItems;
        Action scrollToTop;
        Action<SearchItem> setSelectedItem;
        Action<SearchItem> itemSelected;
        Action<List<SearchItem>> setItems;
        /// <summary>
        /// Optional hook set by the Setup methods below; it may add an entry to the results before
        /// they are shown.
        /// </summary>
        Action<string, SearchResult> preprocessResults;

        public SearchControllerFactory()
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        public async Task<ISearchController> Create(SearchOptions options, ISearchableListComponentAdapter adapter, IAdapter parentAdapter, Action<SearchItem> onItemSelected)
        {
            searchOptions = options;
            // Wrapping adapter members in delegates lets the helpers below update the list without
            // holding the adapter.
            showItems = b => adapter.ShowItems = b;
            scrollToTop = adapter.ScrollItemsToTop;
            setSelectedItem = i => adapter.SelectedItem = i;
            setItems = i => adapter.Items = i;
            itemSelected = onItemSelected;

            // Maps each search type to a controller; an unlisted type throws ArgumentException.
            // The hard-good and service product code types build fresh Products options, so no
            // other caller options reach them. Types handled by a Setup helper also get
            // preprocessing.
            ISearchController searchController = options.SearchType switch
            {
                SearchType.AllLocations => new LocationSearchController(SearchLocationType.All, LocalizableStrings.ViewTitleScanLocation, ScanItemType.LocationStr, includeLimitedPermissionLocations: options.IncludeLimitedPermissionLocations),
                SearchType.BranchLocations => new LocationSearchController(SearchLocationType.Branch, LocalizableStrings.ViewTitleScanLocation, ScanItemType.LocationStr, includeLimitedPermissionLocations: options.IncludeLimitedPermissionLocations),
                SearchType.ResellerLocations => new LocationSearchController(SearchLocationType.Reseller, LocalizableStrings.ViewTitleScanLocation, ScanItemType.LocationStr),
                SearchType.SupplierLocations => new LocationSearchController(SearchLocationType.Supplier, LocalizableStrings.ViewTitleScanLocation, ScanItemType.LocationStr),
                SearchType.LocationsByFilter => new LocationSearchController(SearchLocationType.All, LocalizableStrings.ViewTitleScanLocation, ScanItemType.LocationStr, locationFilter: searchOptions.LocationSearchFilter),
                SearchType.Trucks => new LocationSearchController(SearchLocationType.Truck, LocalizableStrings.ViewTitleScanTruck, ScanItemType.TruckLocationStr),
                SearchType.BranchLocationsAndTrucks => new LocationSearchController(SearchLocationType.BranchAndTruck, LocalizableStrings.ViewTitleScanLocationOrTruck, ScanItemType.BranchOrTruckLocationStr),
                SearchType.HoldersOrLocationsForCreateOrder => new LocationOrHolderSearchController(IoC.Resolve<ValidCustomerIdSpecification>(), IoC.Resolve<ValidLocationStringSpecification>(), options.ShowSecondaryText, new LocationOrHolderSearchDataSource(options.IncludeLimitedPermissionLocations)),
                SearchType.HoldersForNonDelivery => SetupHolderSearch(false, false, new HolderSearchDataSource(searchOptions.LimitToIds, false)),
                SearchType.Departments => SetupHolderSearch(false, false, new DepartmentsSearchDataSource(options.ParentHolder, deviceConfig.CanAuditHoldersWithDepartments)),
                SearchType.HardGoodProductCodes => CreateProductSearchController(new SearchOptions { SearchType = SearchType.Products, ProductSearchTypes = ProductSearchTypes.HardGoods }),
                SearchType.HoldersForDelivery => SetupHolderSearch(true, false, new HolderSearchDataSource(false)),
                SearchType.HoldersAndBranchesForTransfers => SetupHolderSearch(true, false, new HolderSearchDataSource(true)),
                SearchType.HoldersForMaintenanceWorkOrder => SetupHolderSearchForMaintenanceWorkOrder(),
                SearchType.HoldersForFotActions => SetupFotHolderSearch(searchOptions.LimitToIds, false),
                SearchType.Products => CreateProductSearchController(searchOptions),
                SearchType.OnlineLookup => new OnlineLookupSearchController(searchOptions.OnlineLookupType, searchOptions.OverrideScanItemType),
                SearchType.OrderTrips => SetupOrderTripSearch(deviceConfig.IncludeCancelledAndDeliveredOrdersOnDevice, searchOptions.AllowAdHocOrderTrips),
                SearchType.MaintenanceOrderTrips => SetupMaintenanceOrderTripSearch(),
                SearchType.Ownerships => new OwnershipSearchController(searchOptions.LimitToIds, searchOptions.LimitToOwnershipType),
                SearchType.OwnerFlags => IoC.Resolve<OwnerFlagSearchController>(),
                SearchType.BluetoothPrinters => new BluetoothPrinterSearchController(),
                SearchType.TrovanLid710Devices => new TrovanLid710DevicesSearchController(),
                SearchType.AssetFamilies => IoC.Resolve<AssetFamilySearchController>(),
                SearchType.AssetFamiliesByRack => new RackAssetFamilySearchController(searchOptions.RackId),
                SearchType.AssetFamilyCollections => IoC.Resolve<AssetFamilyCollectionSearchController>(),
                SearchType.Racks => IoC.Resolve<RackSearchController>(),
                SearchType.CustomList => new CustomListSearchController(options),
                SearchType.Materials => IoC.Resolve<MaterialsSearchController>(),
                SearchType.DeliveryRoutes => new DeliveryRouteSearchController(searchOptions.BranchLocationId),
                SearchType.RecordCorrelationId => SetupRecordCorrelationSearch(),
                SearchType.ServiceProductCodes => CreateProductSearchController(new SearchOptions { SearchType = SearchType.Products, ProductSearchTypes = ProductSearchTypes.ServiceProductCodes }),
                SearchType.DeliveryServiceReasonCodes => IoC.Resolve<DeliveryServiceReasonCodeSearchController>(),
                SearchType.CommonCarriers => SetupCommonCarrierSearch(),
                _ => throw new ArgumentException(@"searchType")
            };

            // Runs for each result set. Preprocessing comes first, so any appended typed-in entry
            // counts toward the checks below.
            searchController.HandleSearchResults = (currentFilter, results) =>
            {
                preprocessResults?.Invoke(currentFilter, results);

                // A list is shown when there are results or a none row is configured; with zero
                // results and a none row, the list holds only the none row.
                if (results.Items.Any() || searchOptions.NoneItemText.HasValue())
                {
                    showItems(true);
                    var items = searchController.ConvertToSearchItems(results.Items);

                    // The none row is inserted at index 0, so it stays at the top whatever the
                    // result order.
                    if (searchOptions.NoneItemText.HasValue())
                    {
                        items.Insert(0, new SearchItem {
                            TId = SearchItem.NoneItemId,
                            DisplayText = searchOptions.NoneItemText,
                            SecondaryText = searchOptions.NullOr<SearchOptions, List<string>>(so => new List<string> { so.NoneItemSecondaryText })
                        });
                    }

                    // With an empty filter and a default selection, a list of up to
                    // MaxItemsToDisplayFullList items is shown with the default selected. A longer
                    // list is replaced by the default alone, selected.
                    if (currentFilter.DoesNotHaveValue() && searchController.DefaultSelection != null)
                    {
                        if (items.Count <= SearchConstants.MaxItemsToDisplayFullList)
                        {
                            SetItems(items, searchController.DefaultSelection);
                        }
                        else
                        {
                            SetItem(searchController.DefaultSelection, true);
                        }
                    }
                    else
                    {
                        SetItems(items);
                    }

                    // Counted after the none row is added, so when a none row is configured
                    // nothing is auto-selected. The none and unknown placeholders are never picked
                    // automatically.
                    if (!searchOptions.DisableAutoSelect && items.HasSingleItem() && !items.Single().IsNoneItem && !items.Single().IsUnknownItem)
                    {
                        var item = items.Single();
                        SetItem(item, true);
                    }
                }
                else if (currentFilter.HasValue())
                {
                    // A filter that matched nothing shows the single no-result row, unselected.
                    showItems(true);
                    SetItem(SearchItem.NoResultItem);
                }
                else if (!results.Suppressed && results.Count == 0)
                {
                    // Nothing found, the filter is empty and the results are not suppressed: show
                    // a no-data row with the caller's message, or the default text when that is
                    // null.
                    showItems(true);
                    SetItem(new SearchItem
                    {
                        TId = SearchItem.NoResultsItemId,
                        DisplayText = options.NoDataMessage ?? LocalizableStrings.NoSearchDataMessage
                    });
                }
                else
                {
                    // The remaining cases hide the list: an empty filter with suppressed results,
                    // or a nonzero Count with no items.
                    showItems(false);
                }
            };

            // Clears the caller's selection before every search, so a pick from earlier results is
            // not kept.
            searchController.BeforeSearch = () => itemSelected(null);

            // The handlers are attached first, so they are in place while Initialize runs.
            await searchController.Initialize(parentAdapter);
            return searchController;
        }

        static ProductSearchController CreateProductSearchController(SearchOptions searchOptions)
        {
            // Resolved through the container, with constructor arguments built from the given
            // options.
            return IoC.Resolve<ProductSearchController>(ProductSearchController.CreateConstructorArgumentsDictionary(searchOptions));
        }

        /// <summary>
        /// Builds a holder search whose specification flag and scan type depend on delivery vs
        /// non-delivery, and installs preprocessing that may append an unknown holder typed in by
        /// the user.
        /// </summary>
        ISearchController SetupHolderSearch(bool isForDelivery, bool showShipToAddress, ISearchDataSource<Holder> dataSource)
        {
            var specification = IoC.Resolve<ValidCustomerIdSpecification>();
            specification.IsForDelivery = isForDelivery;
            var scanItemType = isForDelivery ? ScanItemType.CustomerIdForDelivery : ScanItemType.CustomerIdForNonDelivery;

            var controller = new HolderSearchController(specification, scanItemType, showShipToAddress, dataSource);

            // Unknown holders are allowed only for delivery searches, and only when the current
            // device config does not require existing recipients.
            var allowUnknownHolders = isForDelivery && !IoC.Resolve<IDeviceConfigManager>().Current.RequireExistingRecipientsForDeliveries;

            preprocessResults = (currentFilter, results) =>
            {
                PreprocessHolderResults(currentFilter, results, allowUnknownHolders);
            };

            return controller;
        }

        /// <summary>
        /// Same pattern for maintenance work orders, with its own specification, scan type and
        /// config flag.
        /// </summary>
        ISearchController SetupHolderSearchForMaintenanceWorkOrder()
        {
            var controller = new HolderSearchController(IoC.Resolve<ValidCustomerIdSpecificationForMaintenanceWorkOrder>(),
                ScanItemType.CustomerIdForMaintenance, false, new HolderSearchDataSource(false));

            var allowUnknownHolders = !IoC.Resolve<IDeviceConfigManager>().Current.RequireExistingRecipientsForMaintenanceWorkOrders;

            preprocessResults = (currentFilter, results) =>
            {
                PreprocessHolderResults(currentFilter, results, allowUnknownHolders);
            };

            return controller;
        }

        /// <summary>
        /// When allowed, appends a placeholder holder if the trimmed filter matches no holder MId,
        /// ignoring case, and increments Count to keep it in step with Items. Example: the filter "
        /// ab12 " with no AB12 holder adds a holder with UnknownItemId and MId "AB12". A filter
        /// longer than MaxLengths.CustomerMId is cut to that length after upper-casing.
        /// </summary>
        void PreprocessHolderResults(string currentFilter, SearchResult results, bool allowUnknownHolders)
        {
            var holderStr = currentFilter?.Trim();

            if (allowUnknownHolders && holderStr.HasValue() && results.Items.None(r => r.CastAs<Holder>().MId.Equals(holderStr, StringComparison.CurrentCultureIgnoreCase)))
            {
                results.Count++;
                results.Items.Add(new Holder
                {
                    TId = SearchItem.UnknownItemId,
                    MId = holderStr.Length <= MaxLengths.CustomerMId ? holderStr.ToUpper() : holderStr.ToUpper().Substring(0, MaxLengths.CustomerMId)
                });
            }
        }

        /// <summary>
        /// FOT holder search limited to the given ids. When allowNoChangeOption is true, an
        /// unmatched filter adds a holder row with NoneItemId, built the same way as an unknown
        /// holder.
        /// </summary>
        ISearchController SetupFotHolderSearch(IEnumerable<int> limitToIds, bool allowNoChangeOption)
        {
            var controller = new FotHolderSearchController(limitToIds);

            preprocessResults = (currentFilter, results) =>
            {
                var holderStr = currentFilter?.Trim();

                if (allowNoChangeOption && holderStr.HasValue() && results.Items.None(r => r.CastAs<Holder>().MId.Equals(holderStr, StringComparison.CurrentCultureIgnoreCase)))
                {
                    results.Count++;
                    results.Items.Add(new Holder
                    {
                        TId = SearchItem.NoneItemId,
                        MId = holderStr.Length <= MaxLengths.CustomerMId ? holderStr.ToUpper() : holderStr.ToUpper().Substring(0, MaxLengths.CustomerMId)
                    });
                }
            };

            return controller;
        }

        /// <summary>
        /// The maintenance trip search always offers an unmatched typed trip number as an ad hoc
        /// trip, cut to MaxLengths.TripNumber but not upper-cased.
        /// </summary>
        ISearchController SetupMaintenanceOrderTripSearch()
        {
            var controller = IoC.Resolve<MaintenanceOrderTripSearchController>();

            preprocessResults = (currentFilter, results) =>
            {
                var enteredTripNumber = currentFilter?.Trim();

                if (enteredTripNumber.HasValue() && results.Items.None(r => r.CastAs<OrderTrip>().TripNumber.Equals(enteredTripNumber, StringComparison.CurrentCultureIgnoreCase)))
                {
                    results.Count++;
                    results.Items.Add(new OrderTrip
                    {
                        TripNumber = enteredTripNumber.Length <= MaxLengths.TripNumber ? enteredTripNumber : enteredTripNumber.Substring(0, MaxLengths.TripNumber),
                        IsAdHocTrip = true
                    });
                }
            };

            return controller;
        }

        /// <summary>
        /// Picks the all-statuses controller when the flag is set. Ad hoc trips are enabled on the
        /// controller, and appended to the results, only when allowAdHocTrips is true.
        /// </summary>
        ISearchController SetupOrderTripSearch(bool includeDeletedAndCancelledOrdersOnDevice, bool allowAdHocTrips)
        {
            var controller = includeDeletedAndCancelledOrdersOnDevice ? IoC.Resolve<OrderAllStatusesTripSearchController>() : IoC.Resolve<OrderTripSearchController>();
            controller.AllowAdHocTrips = allowAdHocTrips;

            preprocessResults = (currentFilter, results) =>
            {
                var enteredTripNumber = currentFilter?.Trim();

                if (allowAdHocTrips && enteredTripNumber.HasValue() && results.Items.None(r => r.CastAs<OrderTrip>().TripNumber.Equals(enteredTripNumber, StringComparison.CurrentCultureIgnoreCase)))
                {
                    results.Count++;
                    results.Items.Add(new OrderTrip
                    {
                        TripNumber = enteredTripNumber.Length <= MaxLengths.TripNumber ? enteredTripNumber : enteredTripNumber.Substring(0, MaxLengths.TripNumber),
                        IsAdHocTrip = true
                    });
                }
            };

            return controller;
        }

        /// <summary>
        /// Record correlation search: when creation is allowed, an unmatched typed id becomes a new
        /// correlation of the searched type. The option is read from the field each time results
        /// arrive, and the id is not truncated.
        /// </summary>
        ISearchController SetupRecordCorrelationSearch()
        {
            var controller = new RecordCorrelationIdSearchController(searchOptions.RecordCorrelationType);

            preprocessResults = (currentFilter, results) =>
            {
                string enteredCorrelationId = currentFilter?.Trim();

                if (searchOptions.AllowRecordCorrelationCreation && enteredCorrelationId.HasValue() && results.Items.None(r => r.CastAs<RecordCorrelation>().CorrelationId.Equals(enteredCorrelationId, StringComparison.CurrentCultureIgnoreCase)))
                {
                    results.Count++;
                    results.Items.Add(new RecordCorrelation
                    {
                        Id = SearchItem.UnknownItemId,
                        CorrelationId = enteredCorrelationId,
                        RecordCorrelationType = searchOptions.RecordCorrelationType
                    });
                }
            };

            return controller;
        }

        /// <summary>
        /// The common carrier search always appends an unmatched typed name as an unknown carrier,
        /// cut to MaxLengths.CarrierName.
        /// </summary>
        ISearchController SetupCommonCarrierSearch()
        {
            var controller = new CommonCarrierSearchController();

            preprocessResults = (currentFilter, results) =>
            {
                var carrierName = currentFilter?.Trim();

                if (carrierName.HasValue() && results.Items.None(r => r.CastAs<CommonCarrier>().CarrierName.Equals(carrierName, StringComparison.CurrentCultureIgnoreCase)))
                {
                    results.Count++;
                    results.Items.Add(new CommonCarrier
                    {
                        Id = SearchItem.UnknownItemId,
                        CarrierName = carrierName.Length <= MaxLengths.CarrierName ? carrierName : carrierName.Substring(0, MaxLengths.CarrierName)
                    });
                }
            };

            return controller;
        }

        /// <summary>
        /// Replaces the list, then reports the selection to the caller before marking it in the
        /// adapter; a null selection is reported as cleared. With no selection the list scrolls to
        /// the top.
        /// </summary>
        void SetItems(List<SearchItem> items, SearchItem selectedItem = null)
        {
            setItems(items);
            itemSelected(selectedItem);
            setSelectedItem(selectedItem);

            if (selectedItem == null)
                scrollToTop();
        }

        /// <summary>
        /// Shows a one-item list, selected only when selectItem is true.
        /// </summary>
        void SetItem(SearchItem item, bool selectItem = false)
        {
            SetItems(new List<SearchItem> { item }, selectItem ? item : null);
        }
    }
}
