/*
 * Preset settings for an IControllerOptions search/select picker: which SearchType to run (plus
 * ProductSearchTypes flags for product searches), the label, placeholder and empty-result texts,
 * validation flags, and optional filters or fixed item lists. Static factory methods and
 * expression-bodied properties build the presets. Because the properties use `=> new()`, each read
 * returns a fresh instance, so a caller can change one without affecting the others. Every product
 * preset goes through FromProductCodeSearchType, which picks its wording from the flag
 * combination. LocationsByFilter maps a free-form filter string onto the location presets, falling
 * back to a generic filtered search.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

using System.Collections.Generic;
using System.Linq;
using Localization;
using Models;
using Newtonsoft.Json;
using Extensions;
using Mobile.Core.Specifications;
using Mobile.UI.Constants;
using Search;

public class SearchOptions : IControllerOptions
{
    public SearchType SearchType { get; set; }
    public ProductSearchTypes ProductSearchTypes { get; set; }
    public OnlineLookupType OnlineLookupType { get; set; }
    /// <summary>
    /// Defaults to ScanItemType.None; no preset in this class sets it, so it changes only when a
    /// caller assigns it.
    /// </summary>
    public ScanItemType OverrideScanItemType { get; set; } = ScanItemType.None;
    public string Label { get; set; }
    public bool Required { get; set; }
    public string SearchPlaceholder { get; set; }
    /// <summary>
    /// Stays 0 unless a preset sets it: the holder and department presets use 50,
    /// RecordCorrelationId uses MaxLengths.RecordCorrelationId, and the product, location and list
    /// presets leave it at 0.
    /// </summary>
    public int MaxLength { get; set; }
    public string NoneItemText { get; set; }
    public string NoneItemSecondaryText { get; set; }
    /// <summary>
    /// Defaults to true; PaymentCurrencies is the only preset here that turns it off.
    /// </summary>
    public bool OnlyShowSelectedItem { get; set; } = true;
    public bool DisableAutoSelect { get; set; }
    public string NoDataMessage { get; set; }
    /// <summary>
    /// Never set by any preset in this class; FromProductCodeSearchType fills only the asset family
    /// and asset family collection filters.
    /// </summary>
    public int? EmptyProductCodeIdFilter { get; set; }
    public int? AssetFamilyIdFilter { get; set; }
    public int? AssetFamilyCollectionIdFilter { get; set; }
    /// <summary>
    /// Left null by every preset whose caller does not pass an id list.
    /// </summary>
    public IEnumerable<int> LimitToIds { get; set; }
    public OwnershipTypes? LimitToOwnershipType { get; set; }
    public string LocationSearchFilter { get; set; }
    public int? CurrentActionId { get; set; }
    public bool IncludeLimitedPermissionLocations { get; set; }
    public int? RackId { get; set; }
    /// <summary>
    /// Fixed items for SearchType.CustomList presets (RfidDeviceTypes, PaymentMethods,
    /// PaymentCurrencies), which supply their choices here instead of naming a search source.
    /// </summary>
    public List<ISelectableItem> Items { get; set; }
    public IEnumerable<ISelectableItem> DefaultResults { get; set; }
    public ISelectableItem SelectedItem { get; set; }
    public List<string> AllowableScanValues { get; set; }
    public bool HideSearch { get; set; }
    public List<(string id, string data)> Data { get; set; }
    public CollectMeasurementOptions MeasurementOptions { get; set; }
    public bool AllowAdHocOrderTrips { get; set; }
    public bool ShowLoadingIndicator { get; set; }
    public Holder ParentHolder { get; set; }
    public int? BranchLocationId { get; set; }
    /// <summary>
    /// Derived from HideSearch, so it is excluded from JSON; only HideSearch is written, and
    /// ShowSearch is recomputed on read.
    /// </summary>
    [JsonIgnore]
    public bool ShowSearch => !HideSearch;

    public RecordCorrelationType RecordCorrelationType { get; set; }
    public bool AllowRecordCorrelationCreation { get; set; }
    public bool ShowSecondaryText { get; set; }

    /// <summary>
    /// Both arguments are optional: a call with none gives a non-required holder search with
    /// LimitToIds left null.
    /// </summary>
    public static SearchOptions HoldersForNonDeliveryActions(bool required = false, IEnumerable<int> limitToIds = null)
    {
        return new SearchOptions
        {
            Label = LocalizableStrings.LabelCustomer,
            SearchPlaceholder = LocalizableStrings.PlaceholderSearchCustomer,
            SearchType = SearchType.HoldersForNonDelivery,
            Required = required,
            MaxLength = 50,
            NoDataMessage = LocalizableStrings.SearchHoldersNoDataMessage,
            LimitToIds = limitToIds
        };
    }

    /// <summary>
    /// Shares SearchType.HoldersOrLocationsForCreateOrder with HoldersForCreateOrder; the two
    /// presets differ only in their label and placeholder text.
    /// </summary>
    public static SearchOptions BranchLocationsOrHoldersForCreateOrder => new()
    {
        Label = LocalizableStrings.LocationOrCustomer,
        SearchPlaceholder = LocalizableStrings.SelectBranchLocationOrCustomer,
        SearchType = SearchType.HoldersOrLocationsForCreateOrder,
        Required = true,
        MaxLength = 50,
        NoDataMessage = LocalizableStrings.NoSearchDataMessage,
        ShowSecondaryText = true
    };

    public static SearchOptions HoldersForCreateOrder => new()
    {
        Label = LocalizableStrings.LabelCustomer,
        SearchPlaceholder = LocalizableStrings.SelectCustomer,
        SearchType = SearchType.HoldersOrLocationsForCreateOrder,
        Required = true,
        MaxLength = 50,
        NoDataMessage = LocalizableStrings.NoSearchDataMessage,
        ShowSecondaryText = true
    };

    /// <summary>
    /// Same SearchType and no-data message as HoldersForNonDeliveryActions, but with its own
    /// placeholder text and no LimitToIds parameter.
    /// </summary>
    public static SearchOptions OwnedByHoldersHolders(bool required)
    {
        return new SearchOptions
               {
                   Label = LocalizableStrings.LabelCustomer, SearchPlaceholder = LocalizableStrings.PlaceholderOwnedByHolder,
                   SearchType = SearchType.HoldersForNonDelivery, Required = required, MaxLength = 50,
                   NoDataMessage = LocalizableStrings.SearchHoldersNoDataMessage,
               };
    }

    public static SearchOptions HoldersForMaintenanceWorkOrder => new()
    {
        Label = LocalizableStrings.LabelCustomer,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchCustomer,
        SearchType = SearchType.HoldersForMaintenanceWorkOrder,
        Required = true,
        MaxLength = 50,
        NoDataMessage = LocalizableStrings.SearchHoldersNoDataMessage
    };

    /// <summary>
    /// Although named for holders, it searches SearchType.HoldersAndBranchesForTransfers, so
    /// results are not limited to the holder-only search types used by the other holder presets.
    /// </summary>
    public static SearchOptions HoldersForDelivery => new()
    {
        Label = LocalizableStrings.LabelCustomer,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchCustomer,
        SearchType = SearchType.HoldersAndBranchesForTransfers,
        Required = true,
        MaxLength = 50,
        NoDataMessage = LocalizableStrings.SearchHoldersNoDataMessage
    };

    /// <summary>
    /// The parentHolder argument is only stored in ParentHolder; the label reuses the customer
    /// label and the no-data text reuses the holders message.
    /// </summary>
    public static SearchOptions DepartmentsOf(Holder parentHolder)
    {
        return new SearchOptions
        {
            Label = LocalizableStrings.LabelCustomer,
            SearchPlaceholder = LocalizableStrings.PlaceholderSearchDepartments,
            SearchType = SearchType.Departments,
            Required = true,
            MaxLength = 50,
            NoDataMessage = LocalizableStrings.SearchHoldersNoDataMessage,
            ParentHolder = parentHolder
        };
    }

    /// <summary>
    /// NoneItemText is set only when showNoChange is true; with false it stays null, the same as in
    /// the presets that never offer a none item.
    /// </summary>
    public static SearchOptions HoldersForFotActions(bool showNoChange, IEnumerable<int> limitToIds) => new()
    {
        Label = LocalizableStrings.LabelFotLocation,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchLocation,
        SearchType = SearchType.HoldersForFotActions,
        Required = true,
        MaxLength = 50,
        NoDataMessage = LocalizableStrings.SearchLocationsNoDataMessage,
        NoneItemText = showNoChange ? LocalizableStrings.NoChangeHolder : null,
        LimitToIds = limitToIds
    };

    /// <summary>
    /// Builds every product preset in this class. Required stays false and MaxLength stays 0; the
    /// optional filters are copied through unchanged, and any left out stay null.
    /// </summary>
    public static SearchOptions FromProductCodeSearchType(ProductSearchTypes productSearchTypes, int? currentActionId = null, int? limitByAssetFamilyId = null, int? limitByAssetFamilyCollectionId = null, IEnumerable<int> limitToIds = null)
    {
        // Product wording wins if either HardGoods or ServiceProductCodes is present. For example,
        // ActiveProductCodes | HardGoods gives the product label, placeholder and no-data text.
        // FullProductCodes on its own gives the product-code wording.
        var searchesForProduct =
                productSearchTypes.HasFlag(ProductSearchTypes.HardGoods) ||
                productSearchTypes.HasFlag(ProductSearchTypes.ServiceProductCodes);

        var label = searchesForProduct ? LocalizableStrings.LabelProduct : LocalizableStrings.LabelProductCode;
        var searchPlaceholder = searchesForProduct ? LocalizableStrings.PlaceholderSearchProduct : LocalizableStrings.PlaceholderSearchProductCode;
        var noDataMessage = searchesForProduct ? LocalizableStrings.SearchProductsNoDataMessage : LocalizableStrings.SearchProductCodesNoDataMessage;
        return new SearchOptions
        {
            Label = label,
            SearchPlaceholder = searchPlaceholder,
            NoDataMessage = noDataMessage,
            SearchType = SearchType.Products,
            ProductSearchTypes = productSearchTypes,
            CurrentActionId = currentActionId,
            AssetFamilyIdFilter = limitByAssetFamilyId,
            AssetFamilyCollectionIdFilter = limitByAssetFamilyCollectionId,
            LimitToIds = limitToIds
        };
    }

    public static SearchOptions Ownerships(IEnumerable<int> limitToIds = null, OwnershipTypes? limitToType = null) => new()
    {
        Label = LocalizableStrings.LabelOwnership,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchOwnership,
        SearchType = SearchType.Ownerships,
        NoDataMessage = LocalizableStrings.SearchOwnershipsNoDataMessage,
        LimitToIds = limitToIds,
        LimitToOwnershipType = limitToType
    };

    public static SearchOptions ActiveProductCodes(int? currentActionId, bool limitToContainerProductCodes = false, IEnumerable<int> limitToIds = null)
    {
        // The container flag is added to ActiveProductCodes, never used alone. With the default
        // false the search is ActiveProductCodes only. This is the one wrapper here that also
        // passes limitToIds through.
        var productSearchType = limitToContainerProductCodes ? (ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.ContainerProductCodes) : ProductSearchTypes.ActiveProductCodes;
        return FromProductCodeSearchType(productSearchTypes: productSearchType, currentActionId: currentActionId, limitToIds: limitToIds);
    }

    /// <summary>
    /// This and the following one-line presets differ only in the flag combination passed to
    /// FromProductCodeSearchType. None of them passes the asset family filters.
    /// </summary>
    public static SearchOptions ActiveInitializableProductCodes(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.InitializableProductCodes, currentActionId);

    public static SearchOptions ActiveBulkProductCodes(int? currentActionId = null) => FromProductCodeSearchType(ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.BulkProductCodes, currentActionId);

    public static SearchOptions AllProductCodes(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.AllProductCodes, currentActionId);

    public static SearchOptions ActiveFullProductCodes(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.FullProductCodes, currentActionId);

    public static SearchOptions FullProductCodes(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.FullProductCodes, currentActionId);

    /// <summary>
    /// HardGoods and ServiceProductCodes are both included here, so this preset gets product
    /// wording, not product-code wording.
    /// </summary>
    public static SearchOptions FullProducts(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.FullProductCodes | ProductSearchTypes.HardGoods | ProductSearchTypes.ServiceProductCodes, currentActionId);

    public static SearchOptions FullProductCodesAndServiceProductCodes(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.FullProductCodes | ProductSearchTypes.ServiceProductCodes, currentActionId);

    public static SearchOptions ActiveProducts(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.HardGoods | ProductSearchTypes.ServiceProductCodes, currentActionId);

    public static SearchOptions AllProducts(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.AllProductCodes | ProductSearchTypes.HardGoods | ProductSearchTypes.ServiceProductCodes, currentActionId);

    public static SearchOptions AllProductCodesAndHardGoods(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.AllProductCodes | ProductSearchTypes.HardGoods, currentActionId);

    public static SearchOptions AllProductCodesAndServiceProductCodes(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.AllProductCodes | ProductSearchTypes.ServiceProductCodes, currentActionId);

    public static SearchOptions ActiveProductCodesAndHardGoods(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.HardGoods, currentActionId);

    /// <summary>
    /// Despite the name, the HardGoods flag makes FromProductCodeSearchType choose the product
    /// wording, not the product-code wording.
    /// </summary>
    public static SearchOptions HardGoodProductCodesOnly(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.HardGoods, currentActionId);

    public static SearchOptions HardGoodsAndServiceProductCodesOnly(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.HardGoods | ProductSearchTypes.ServiceProductCodes, currentActionId);

    public static SearchOptions ServiceProductCodesOnly(int? currentActionId) => FromProductCodeSearchType(ProductSearchTypes.ServiceProductCodes, currentActionId);

    /// <summary>
    /// AllLocations and BranchLocations differ only in SearchType; both pass the caller's
    /// includeLimitedPermissionLocations through.
    /// </summary>
    public static SearchOptions AllLocations(bool includeLimitedPermissionLocations) => new()
    {
        Label = LocalizableStrings.LabelLocation,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchLocation,
        SearchType = SearchType.AllLocations,
        NoDataMessage = LocalizableStrings.SearchLocationsNoDataMessage,
        IncludeLimitedPermissionLocations = includeLimitedPermissionLocations
    };

    public static SearchOptions BranchLocations(bool includeLimitedPermissionLocations) => new()
    {
        Label = LocalizableStrings.LabelLocation,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchLocation,
        SearchType = SearchType.BranchLocations,
        NoDataMessage = LocalizableStrings.SearchLocationsNoDataMessage,
        IncludeLimitedPermissionLocations = includeLimitedPermissionLocations
    };

    public static SearchOptions ResellerLocations => new()
    {
        Label = LocalizableStrings.LabelLocation,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchLocation,
        SearchType = SearchType.ResellerLocations,
        NoDataMessage = LocalizableStrings.SearchLocationsNoDataMessage
    };

    public static SearchOptions SupplierLocations => new()
    {
        Label = LocalizableStrings.LabelLocation,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchLocation,
        SearchType = SearchType.SupplierLocations,
        NoDataMessage = LocalizableStrings.SearchLocationsNoDataMessage
    };

    /// <summary>
    /// Matching ignores case; for example, "Branch" and "BRANCH" both give BranchLocations.
    /// "limited" always forces limited-permission locations on, whatever the argument. "truck"
    /// ignores the argument and returns Trucks() with its defaults: not required and no none item.
    /// </summary>
    public static SearchOptions LocationsByFilter(string filter, bool includeLimitedPermissionLocations)
    {
        if (filter.DoesNotHaveValue())
            filter = "all"; //to prevent api calls from 404ing

        // Only the switch key is lowercased. The fallback arm stores the filter as passed, so
        // "Depot" yields a LocationsByFilter search with LocationSearchFilter "Depot".
        return filter.ToLower() switch
        {
            "all" => AllLocations(includeLimitedPermissionLocations),
            "branch" => BranchLocations(includeLimitedPermissionLocations),
            "limited" => AllLocations(true),
            "reseller" => ResellerLocations,
            "supplier" => SupplierLocations,
            "truck" => Trucks(),
            
            _ => new SearchOptions
            {
                Label = LocalizableStrings.LabelLocation,
                SearchPlaceholder = LocalizableStrings.PlaceholderSearchLocation,
                SearchType = SearchType.LocationsByFilter,
                LocationSearchFilter = filter,
                NoDataMessage = LocalizableStrings.SearchLocationsNoDataMessage
            },
        };
    }

    /// <summary>
    /// NoneItemText is set only when showNoneItem is true; otherwise no none item text is supplied.
    /// </summary>
    public static SearchOptions Trucks(bool required = false, bool showNoneItem = false)
    {
        return new SearchOptions()
        {
            Label = LocalizableStrings.LabelTruck,
            SearchPlaceholder = LocalizableStrings.PlaceholderSearchTruck,
            SearchType = SearchType.Trucks,
            Required = required,
            NoDataMessage = LocalizableStrings.SearchTrucksNoDataMessage,
            NoneItemText = showNoneItem ? LocalizableStrings.NoTruck : null,
        };
    }

    /// <summary>
    /// OrderTrips defaults both flags to false. MaintenanceOrderTrips takes the same two flags with
    /// no defaults and differs only in SearchType.
    /// </summary>
    public static SearchOptions OrderTrips(bool allowAdHocTrips = false, bool required = false)
    {
        return new SearchOptions
               {
                   Label = LocalizableStrings.LabelTrip,
                   SearchPlaceholder = LocalizableStrings.PlaceholderSearchTrip,
                   SearchType = SearchType.OrderTrips,
                   NoDataMessage = LocalizableStrings.SearchTripsNoDataMessage,
                   AllowAdHocOrderTrips = allowAdHocTrips,
                   Required = required
               };
    }

    public static SearchOptions MaintenanceOrderTrips(bool allowAdHocTrips, bool required)
    {
        return new SearchOptions
        {
            Label = LocalizableStrings.LabelTrip,
            SearchPlaceholder = LocalizableStrings.PlaceholderSearchTrip,
            SearchType = SearchType.MaintenanceOrderTrips,
            NoDataMessage = LocalizableStrings.SearchTripsNoDataMessage,
            AllowAdHocOrderTrips = allowAdHocTrips,
            Required = required
        };
    }

    /// <summary>
    /// Labels this search as billing codes, while the SearchType is OwnerFlags.
    /// </summary>
    public static SearchOptions OwnerFlags => new()
    {
        Label = LocalizableStrings.LabelBillingCode,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchBillingCode,
        SearchType = SearchType.OwnerFlags,
        NoDataMessage = LocalizableStrings.SearchBillingCodesNoDataMessage
    };

    public static SearchOptions Materials => new()
    {
        Label = LocalizableStrings.LabelMaterial,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchMaterials,
        SearchType = SearchType.Materials,
        NoDataMessage = LocalizableStrings.SearchMaterialsNoDataMessage
    };

    //For managing bluetooth settings
    public static SearchOptions BluetoothPrinters => new()
    {
        Label = LocalizableStrings.LabelPrinter,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchPrinter,
        SearchType = SearchType.BluetoothPrinters,
        NoDataMessage = LocalizableStrings.NoPrintersFoundMessage
    };

    /// <summary>
    /// A fixed, non-searchable list of the valid RFID hardware types. Each read builds a new list
    /// via Cast and ToList. It has no placeholder or no-data text, and auto-select is disabled, so
    /// a choice must be made explicitly.
    /// </summary>
    public static SearchOptions RfidDeviceTypes =>
        new()
        {
            Label = LocalizableStrings.RfidDeviceType,
            SearchType = SearchType.CustomList,
            HideSearch = true,
            Items = SelectableRfidHardwareType.ValidTypes.Cast<ISelectableItem>().ToList(),
            Required = true,
            DisableAutoSelect = true
        };

    /// <summary>
    /// Here the no-data text is a "looking for devices" message and the loading indicator is on. No
    /// placeholder is set, and auto-select is disabled.
    /// </summary>
    public static SearchOptions TrovanLid710SearchOptions =>
        new()
        {
            Label = LocalizableStrings.PairedRfidDevice,
            SearchType = SearchType.TrovanLid710Devices,
            NoDataMessage = LocalizableStrings.LookingForDevicesMessage,
            Required = true,
            DisableAutoSelect = true,
            ShowLoadingIndicator = true
        };

    public static SearchOptions AssetFamilies => new()
    {
        Label = LocalizableStrings.LabelAssetFamily,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchAssetFamily,
        SearchType = SearchType.AssetFamilies,
        NoDataMessage = LocalizableStrings.SearchAssetFamiliesNoDataMessage
    };

    /// <summary>
    /// rackId is copied into RackId unchanged and may be null.
    /// </summary>
    public static SearchOptions AssetFamiliesForRack(int? rackId, bool isRequired) => new()
    {
        Label = LocalizableStrings.LabelAssetFamily,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchAssetFamily,
        SearchType = SearchType.AssetFamiliesByRack,
        NoDataMessage = LocalizableStrings.SearchAssetFamiliesNoDataMessage,
        Required = isRequired,
        RackId = rackId
    };

    public static SearchOptions AssetFamilyCollections => new()
    {
        Label = LocalizableStrings.LabelAssetFamilyCollection,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchAssetFamilyCollections,
        SearchType = SearchType.AssetFamilyCollections,
        NoDataMessage = LocalizableStrings.SearchAssetFamilyCollectionsNoDataMessage
    };

    /// <summary>
    /// Racks and AssetFamiliesForRack take a required flag; AssetFamilies and
    /// AssetFamilyCollections leave Required false.
    /// </summary>
    public static SearchOptions Racks(bool isRequired) => new()
    {
        Label = LocalizableStrings.LabelRack,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchRack,
        SearchType = SearchType.Racks,
        NoDataMessage = LocalizableStrings.SearchRacksNoDataMessage,
        Required = isRequired
    };

    /// <summary>
    /// The label, placeholder and no-data text all come from extension methods on
    /// recordCorrelationType. The length limit comes from MaxLengths rather than the literal 50
    /// used by the holder presets.
    /// </summary>
    public static SearchOptions RecordCorrelationId(RecordCorrelationType recordCorrelationType, bool allowRecordCorrelationCreation)
    {
        return new SearchOptions
        {
            Label = recordCorrelationType.LabelText(),
            SearchPlaceholder = recordCorrelationType.PlaceholderText(),
            SearchType = SearchType.RecordCorrelationId,
            RecordCorrelationType = recordCorrelationType,
            AllowRecordCorrelationCreation = allowRecordCorrelationCreation,
            Required = true,
            MaxLength = MaxLengths.RecordCorrelationId,
            NoDataMessage = recordCorrelationType.NoDataMessage()
        };
    }
    
    /// <summary>
    /// Required by default, unlike most presets here, which leave Required false unless asked.
    /// </summary>
    public static SearchOptions DeliveryServiceReasonCodes(bool isRequired = true) => new()
    {
        Label = LocalizableStrings.LabelResolutionCode,
        SearchPlaceholder = LocalizableStrings.PlaceholderSearchResolutionCode,
        SearchType = SearchType.DeliveryServiceReasonCodes,
        NoDataMessage = LocalizableStrings.SearchResolutionCodeNoDataMessage,
        Required = isRequired
    };

    /// <summary>
    /// Unlike the other CustomList presets, Items is assigned
    /// PaymentMethodSelection.SupportedSelections directly, without Cast or ToList. No no-data text
    /// is set, and the placeholder reuses the label text.
    /// </summary>
    public static SearchOptions PaymentMethods()
    {
        return new SearchOptions
               {
                   HideSearch = true, 
                   Items =  PaymentMethodSelection.SupportedSelections, 
                   Label = LocalizableStrings.LabelPaymentMethod, 
                   Required = true, 
                   SearchPlaceholder = LocalizableStrings.LabelPaymentMethod, 
                   SearchType = SearchType.CustomList
               };
    }

    public static SearchOptions PaymentCurrencies(List<CurrencyOption> currencyOptions, CurrencyOption selectedItem)
    {
        // A null currencyOptions throws a NullReferenceException here. With 10 options the search
        // box is hidden; with 11 or more it is shown.
        return new SearchOptions
               {
                   HideSearch = currencyOptions.Count < 11, // The number of results before an alpha becomes necessary
                   Items = currencyOptions.Cast<ISelectableItem>().ToList(),
                   Label = LocalizableStrings.ViewTitleSelectCurrency,
                   NoDataMessage = LocalizableStrings.SearchCurrenciesNoDataMessage,
                   OnlyShowSelectedItem = false,
                   Required = true,
                   SearchPlaceholder = LocalizableStrings.PlaceholderSearchCurrencies,
                   SearchType = SearchType.CustomList,
                   SelectedItem = selectedItem
               };
    }

    /// <summary>
    /// Whether the carrier choice is mandatory is left entirely to the caller's required argument.
    /// </summary>
    public static SearchOptions CommonCarriers(bool required)
    {
        return new SearchOptions
        {
            Label = LocalizableStrings.LabelCommonCarrier,
            SearchPlaceholder = LocalizableStrings.PlaceholderSearchCommonCarrier,
            SearchType = SearchType.CommonCarriers,
            Required = required,
            NoDataMessage = LocalizableStrings.SearchCommonCarrierNoDataMessage
        };
    }
}
