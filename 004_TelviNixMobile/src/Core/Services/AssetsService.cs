/*
 * Turns mobile asset actions into REST request objects, posts them, and wraps asset queries into
 * ApiResponse results for the UI. Each record-creating method either builds its request inline or
 * calls a public builder that returns the request unsent, then passes it to PostAndThrowIfError.
 * Query methods do their building, fetching and mapping inside the delegate given to
 * ExecuteApiAndWrapErrors and map the returned rows into mobile model types. Most per-asset
 * entries follow one pattern: a non-positive AssetId is sent as no id, the tag goes through
 * ConvertToTag, and geolocations pass through ConvertForApi.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ServiceStack;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Actions.FOT;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.RestApi.Interface.Assets;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;
using InventoryDetailResult = TelviNix.Mobile.Models.InventoryDetailResult;
using InventorySummaryResult = TelviNix.Mobile.Models.InventorySummaryResult;
using ReservedAssetResult = TelviNix.Mobile.Models.ReservedAssetResult;

namespace TelviNix.Mobile.Core.Services
{
    /// <summary>
    /// Holds no state beyond the two mappers resolved at construction. Helpers not declared here,
    /// such as GetKeyFieldsFor, GetDynamicFormEntries and the Get/Post calls, come from the base
    /// class or from extension methods.
    /// </summary>
    public class AssetsService : KeyFieldService
    {
        /// <summary>
        /// Only CreateAddNewRecord uses both mappers. The first turns the response's Assets block
        /// into rows, and the second turns each row into an ItemEntryResult.
        /// </summary>
        private readonly AssetQueryResultMapper assetQueryResultMapper;
        private readonly AssetSearchResultMapper assetSearchResultMapper;

        public AssetsService()
        {
            // The mappers are resolved from the IoC container rather than passed in, so both
            // mapper types must be registered before an AssetsService is constructed.
            assetQueryResultMapper = IoC.Resolve<AssetQueryResultMapper>();
            assetSearchResultMapper = IoC.Resolve<AssetSearchResultMapper>();
        }

        /// <summary>
        /// Sends an add-new record and returns the assets carried back in the response as item
        /// entries. Only the request type depends on the action subtype; the reply is read the same
        /// way in both branches.
        /// </summary>
        public async Task<List<ItemEntryResult>> CreateAddNewRecord(AddNewAction action, int locationId)
        {
            AddNewRecordSyncResponse response;

            // Register temporary asset is currently the only AddNewActionSubType that utilizes anything functionally different between the APIs
            if (action.SubType == ActionSubType.RegisterTemporaryAsset)
            {
                var request = CreateRegisterTemporaryAssetRequest(action, locationId);
                response = await PostAndThrowIfError(request);
            }
            else
            {
                var request = CreateAddNewRequest(action, locationId);
                response = await PostAndThrowIfError(request);
            }

            // A null response, a null Assets block or a TotalRows of 0 all give an empty list
            // rather than an exception. The mappers below run only when at least one row is
            // reported.
            if ((response?.Assets?.TotalRows ?? 0) < 1)
            {
                return new List<ItemEntryResult>();
            }

            // Select is lazy, so each row goes through MapOne only when ToList runs on the return
            // line. Any mapping exception therefore surfaces there.
            var assetSearchResults = assetQueryResultMapper.MapAssetQueryResult(response.Assets).Data
                .Select(result => assetSearchResultMapper.MapOne(result));

            return assetSearchResults.ToList();
        }

        /// <summary>
        /// Builds the ordinary add-new request first and copies each field across, so the two
        /// requests differ only by type. A field added to AddNewAssets must also be copied here, or
        /// temporary-asset requests silently lose it.
        /// </summary>
        public CreateRegisterTemporaryAssetRecord CreateRegisterTemporaryAssetRequest(AddNewAction action, int locationId)
        {
            var addNewAssets = CreateAddNewRequest(action, locationId);

            return new CreateRegisterTemporaryAssetRecord
            {
                UserEntryStartDate = addNewAssets.UserEntryStartDate,
                UserEntryEndDate = addNewAssets.UserEntryEndDate,
                SkipSettingAssetLocation = addNewAssets.SkipSettingAssetLocation,
                Assets = addNewAssets.Assets,
                Location = addNewAssets.Location,
                DynamicFormEntries = addNewAssets.DynamicFormEntries,
                Geolocations = addNewAssets.Geolocations,
            };
        }

        /// <summary>
        /// Ownership and owner holder are optional action data here. Missing ownership leaves
        /// Ownership null through NullOr, and a missing holder leaves OwnerHolderId null. Every
        /// entered asset must carry a ProductCode, because its Id and AssetTypeId are read without
        /// a null check.
        /// </summary>
        public AddNewAssets CreateAddNewRequest(AddNewAction action, int locationId)
        {
            var ownership = action.GetActionData<Ownership>(ActionDataType.Ownership);
            var ownerHolderId = action.GetActionData<Holder>(ActionDataType.OwnerHolder)?.TId;

            // Key fields come first and the action's additional custom fields are appended after
            // them. This single list instance is then attached to every asset in the request, so
            // all assets carry the same custom properties.
            var customProperties = GetKeyFieldsFor(action);

            if (action.AdditionalCustomAssetInfoFields != null)
            {
                // Each key/value entry becomes one property, with the key as TId and the value as
                // Value. AddRange does not de-duplicate, so an id that also appears among the key
                // fields is sent twice.
                customProperties.AddRange(from kf in action.AdditionalCustomAssetInfoFields
                                          select new CustomAssetProperty
                                          {
                                              TId = kf.Key,
                                              Value = kf.Value,
                                          }
                                  );
            }

            // A null action.Assets leaves Tagged null instead of an empty list. Within each asset,
            // an AssetId of 0 or below is sent as null. For example, AssetId 42 goes out as 42,
            // while 0 or -1 goes out as no id, so only the tag, serial and other fields describe
            // the asset.
            var addNewAssets = new AddNewAssets
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                SkipSettingAssetLocation = action.IsSecondaryAddNew,
                Assets = new AddAssetEnteredAssetCollection
                {
                    Tagged = action.Assets?.Select(ae => new AddNewEnteredAsset
                    {
                        TId = ae.AssetId <= 0 ? null : ae.AssetId,
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.SerialNumber,
                        ProductCode = new ProductCodeExistsRequest { TId = ae.ProductCode.Id },
                        OwnerHolderId = ownerHolderId,
                        Ownership = ownership.NullOr(o => new OwnershipExistsRequest { TId = o.Id }),
                        AssetType = new AssetTypeExistsRequest { TId = ae.ProductCode.AssetTypeId },
                        TimeEntered = ae.EnteredAt,
                        CustomProperties = customProperties,
                        Geolocation = ae.Geolocation.ConvertForApi(),
                        OldAssetTIdToMerge = action.SelectedOldAssetForMerge?.TId,
                    }).ToList()
                },
                Location = new ExistingLocationIdentity { TId = locationId },
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi(),
            };
            return addNewAssets;
        }

        /// <summary>
        /// Nothing is returned to the caller, and any exception from building or posting
        /// propagates.
        /// </summary>
        public async Task CreateAddBulkTankAction(AddBulkTankAction action, int locationId)
        {
            var request = CreateAddBulkTankActionRequest(action, locationId);
            await PostAndThrowIfError(request);
        }

        /// <summary>
        /// Unlike the add-new builder, this reads ownership.Id directly. Ownership action data must
        /// therefore be present, or building throws a NullReferenceException; the owner holder
        /// stays optional. The customer comes from ConvertHolder, which may produce no customer at
        /// all.
        /// </summary>
        public AddNewBulkTanks CreateAddBulkTankActionRequest(AddBulkTankAction action, int locationId)
        {
            var ownerHolderId = action.GetActionData<Holder>(ActionDataType.OwnerHolder)?.TId;
            var ownership = action.GetActionData<Ownership>(ActionDataType.Ownership);

            // Bulk tanks use their own property list of capacity, install date and key fields
            // instead of GetKeyFieldsFor. As with add-new, the same list instance is attached to
            // every asset.
            var customProperties = GetCustomAssetInfoPropertiesFor(action);

            var addNewBulkTanks = new AddNewBulkTanks
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Assets = new AddAssetEnteredAssetCollection
                {
                    Tagged = action.Assets?.Select(ae => new AddNewEnteredAsset
                    {
                        TId = ae.AssetId <= 0 ? null : ae.AssetId,
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.SerialNumber,
                        ProductCode = new ProductCodeExistsRequest { TId = ae.ProductCode.Id },
                        OwnerHolderId = ownerHolderId,
                        Ownership = new OwnershipExistsRequest { TId = ownership.Id },
                        AssetType = new AssetTypeExistsRequest { TId = ae.ProductCode.AssetTypeId},
                        TimeEntered = ae.EnteredAt,
                        CustomProperties = customProperties,
                        Geolocation = ae.Geolocation.ConvertForApi(),
                    }).ToList(),
                },
                Location = new ExistingLocationIdentity { TId = locationId },
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi(),
                Customer = ConvertHolder(action.Holder, action.KeyedInHolder),
            };
            return addNewBulkTanks;
        }

        public async Task CreateMakeBundleAction(MakeBundleAction action, int locationId)
        {
            var request = CreateMakeBundleActionRequest(action, locationId);
            await PostAndThrowIfError(request);
        }

        /// <summary>
        /// The asset entries have the same shape as add-new but carry no custom properties.
        /// Ownership must be present because its Id is read directly. The action's valve entries
        /// are appended after the regular dynamic form entries, and ToArray materializes the
        /// combined sequence.
        /// </summary>
        public MakeBundle CreateMakeBundleActionRequest(MakeBundleAction action, int locationId)
        {
            var ownerHolderId = action.GetActionData<Holder>(ActionDataType.OwnerHolder)?.TId;
            var ownership = action.GetActionData<Ownership>(ActionDataType.Ownership);

            var makeBundle = new MakeBundle
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Assets = new AddAssetEnteredAssetCollection
                {
                    Tagged = action.Assets?.Select(ae => new AddNewEnteredAsset
                    {
                        TId = ae.AssetId <= 0 ? null : ae.AssetId,
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.SerialNumber,
                        ProductCode = new ProductCodeExistsRequest { TId = ae.ProductCode.Id },
                        OwnerHolderId = ownerHolderId,
                        Ownership = new OwnershipExistsRequest { TId = ownership.Id },
                        AssetType = new AssetTypeExistsRequest { TId = ae.ProductCode.AssetTypeId },
                        TimeEntered = ae.EnteredAt,
                        Geolocation = ae.Geolocation.ConvertForApi(),
                        OldAssetTIdToMerge = action?.SelectedOldAssetForMerge?.TId
                    }).ToList()
                },
                Location = new ExistingLocationIdentity { TId = locationId },
                DynamicFormEntries = GetDynamicFormEntries(action)
                                            .Concat(action.CreateValveDynamicFormEntries())
                                            .ToArray(),
                Geolocations = action.Geolocations.ConvertForApi(),
            };
            return makeBundle;
        }

        public async Task CreatePackAction(PackAction action, int locationId)
        {
            var request = CreatePackActionRequest(action, locationId);
            await PostAndThrowIfError(request);
        }

        /// <summary>
        /// Builds the request like the bundle builder, with the same required ownership and
        /// appended valve entries. Each asset also sends a filtered subset of its own custom info
        /// properties.
        /// </summary>
        public Pack CreatePackActionRequest(PackAction action, int locationId)
        {
            var ownerHolderId = action.GetActionData<Holder>(ActionDataType.OwnerHolder)?.TId;
            var ownership = action.GetActionData<Ownership>(ActionDataType.Ownership);

            // Of each asset's CustomAssetInfoProperties, only those whose TypeId is PackQuantity,
            // BundleQuantity, PackNumber or LastRetestDate are sent, and all others are dropped.
            // The collection is read without a null check, so every asset must have one.
            var pack = new Pack
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Assets = new AddAssetEnteredAssetCollection
                {
                    Tagged = action.Assets?.Select(ae => new AddNewEnteredAsset
                    {
                        TId = ae.AssetId <= 0 ? null : ae.AssetId,
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.SerialNumber,
                        ProductCode = new ProductCodeExistsRequest { TId = ae.ProductCode.Id },
                        OwnerHolderId = ownerHolderId,
                        Ownership = new OwnershipExistsRequest { TId = ownership.Id },
                        AssetType = new AssetTypeExistsRequest { TId = ae.ProductCode.AssetTypeId },
                        TimeEntered = ae.EnteredAt,
                        Geolocation = ae.Geolocation.ConvertForApi(),
                        OldAssetTIdToMerge = action?.SelectedOldAssetForMerge?.TId,
                        CustomProperties = ae.CustomAssetInfoProperties
                                             .Where(cai => cai.TypeId.In(CustomAssetInfoTypeIds.PackQuantity, CustomAssetInfoTypeIds.BundleQuantity, CustomAssetInfoTypeIds.PackNumber, CustomAssetInfoTypeIds.LastRetestDate))
                                             .Select(property => new CustomAssetProperty
                                             {
                                                 TId = property.TypeId,
                                                 Value = property.Value,
                                             }).ToList()
                    }).ToList()
                },
                Location = new ExistingLocationIdentity { TId = locationId },
                DynamicFormEntries = GetDynamicFormEntries(action)
                                            .Concat(action.CreateValveDynamicFormEntries())
                                            .ToArray(),
                Geolocations = action.Geolocations.ConvertForApi(),
            };
            return pack;
        }

        /// <summary>
        /// The result order is fixed: the capacity property if present, then the install date if
        /// present, then any key fields. With none of them set, the result is an empty list, never
        /// null.
        /// </summary>
        private static List<CustomAssetProperty> GetCustomAssetInfoPropertiesFor(AddBulkTankAction action)
        {
            var customAssetInfoProperties = new List<CustomAssetProperty>();
            if (action.MaxCapacity != null)
            {
                // decimal.ToInt32 truncates toward zero, so a capacity of 1250.9 is sent as
                // "1250". A value outside the Int32 range throws OverflowException. A missing unit
                // leaves UnitOfMeasure null.
                customAssetInfoProperties.Add(new CustomAssetProperty
                {
                    TId = 13,
                    Value = decimal.ToInt32(action.MaxCapacity.Value).ToString(CultureInfo.InvariantCulture),
                    UnitOfMeasure = action.MaxCapacity.UnitOfMeasure?.Code
                });
            }

            if (action.InstallDate != null)
            {
                // The invariant culture keeps the text independent of the device's regional
                // settings.
                customAssetInfoProperties.Add(new CustomAssetProperty
                {
                    TId = 14,
                    Value = action.InstallDate.Value.ToString(CultureInfo.InvariantCulture)
                });
            }

            // The null-conditional chain yields null when KeyFields is null. Both that case and an
            // empty array add nothing.
            var additionalCustomProperties = action.KeyFields?.Select(kf => new CustomAssetProperty
            {
                TId = kf.Key,
                Value = kf.Value,
            })?.ToArray();

            if (additionalCustomProperties != null && additionalCustomProperties.Any())
            {
                customAssetInfoProperties.AddRange(additionalCustomProperties);
            }

            return customAssetInfoProperties;
        }

        /// <summary>
        /// A positive TId wins; otherwise an MId that passes HasValue is sent with the keyed-in
        /// flag; otherwise there is no customer. For example, TId 7 gives { TId = 7 } and ignores
        /// MId, TId 0 with MId "A1" gives { MId = "A1", MIdKeyedIn = keyedIn }, and TId 0 with no
        /// MId value gives null.
        /// </summary>
        private static EnteredCustomerRequest ConvertHolder(Holder holder, bool keyedIn)
        {
            if (holder == null)
            {
                return null;
            }

            if (holder.TId > 0)
            {
                return new EnteredCustomerRequest
                { TId = holder.TId };
            }

            // The keyedIn flag is sent only on this MId path. A holder matched by TId never
            // carries it.
            if (!holder.MId.HasValue())
            {
                return null;
            }

            return new EnteredCustomerRequest
            {
                MId = holder.MId,
                MIdKeyedIn = keyedIn,
            };
        }

        /// <summary>
        /// Holder data is optional: a missing holder, or one whose TId is 0 or below, sends no
        /// CustomerTId. Unlike the add-new builders, action.Assets is enumerated without a null
        /// check, so it must not be null.
        /// </summary>
        public async Task CreateVolumeSetByFot(SetVolumeAction action)
        {
            var holder = action.GetActionData<Holder>(ActionDataType.Holder);

            // A missing volume is sent as 0 through NullOr's default rather than left out. A
            // present volume has its Value cast to double.
            var request = new SetVolumeByFOTRequest
            {
                CustomerTId = holder?.TId > 0 ? holder.TId : (int?)null,
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Assets = new AssetWithVolumeCollection
                {
                    Tagged = action.Assets.Select(ae => new AssetWithVolume
                    {
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.SerialNumber,
                        TimeEntered = ae.EnteredAt,
                        Volume = ae.Volume.NullOr(v => (double)ae.Volume.Value, 0),
                        Geolocation = ae.Geolocation.ConvertForApi(),
                    }).ToList()
                },
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi(),
            };

            await PostAndThrowIfError(request);
        }

        /// <summary>
        /// Requests only the first page of at most 100 rows, and rows beyond that are not fetched.
        /// Either filter may be null, which leaves it unset in the request.
        /// </summary>
        public async Task<ApiResponse<List<InventorySummaryResult>>> GetInventorySummary(int? productCodeId, int? locationId)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new InventorySummary
                {
                    LocationTId = locationId,
                    ProductCodeTId = productCodeId,
                    Paging = true,
                    Page = 1,
                    PageSize = 100,
                };
                var response = await GetAndThrowIfError(request);

                return new ApiResponse<List<InventorySummaryResult>>
                {
                    Data = response.Rows.Select(r => new InventorySummaryResult
                    {
                        DaysAtLocation = r.DaysAtLocation,
                        LocationId = r.LocationTId,
                        ProductCodeId = r.ProductCodeTId,
                        Quantity = r.Quantity,
                        LocationStr = r.LocationMId,
                        LocationName = r.LocationName,
                        ProductCodeName = r.ProductCodeMId,
                        HolderId = r.HolderId,
                        DisplayName = r.DisplayName,
                    }).ToList()
                };
            });
        }

        /// <summary>
        /// Uses the same single-page limit of 100 rows as the summary, but both ids are required.
        /// In the mapping, TrackNum is exposed as Barcode and CrossRef as Serial.
        /// </summary>
        public async Task<ApiResponse<List<InventoryDetailResult>>> GetInventoryDetail(int productCodeId, int locationId)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new InventoryDetail
                {
                    LocationTId = locationId,
                    ProductCodeTId = productCodeId,
                    Paging = true,
                    Page = 1,
                    PageSize = 100
                };
                var response = await GetAndThrowIfError(request);

                return new ApiResponse<List<InventoryDetailResult>>
                {
                    Data = response.Rows.Select(r => new InventoryDetailResult
                    {
                        AssetId = r.AssetId,
                        DaysAtLocation = r.DaysAtLocation,
                        LocationId = r.LocationTId,
                        ProductCodeId = r.ProductCodeTId,
                        Barcode = r.TrackNum,
                        Serial = r.CrossRef,
                        UseState = r.UseState,
                    }).ToList(),
                };
            });
        }

        /// <summary>
        /// Asks for at most 8 history rows and returns them newest first. The sort runs on the
        /// client after mapping, so it cannot change which 8 rows the server returned.
        /// </summary>
        public async Task<ApiResponse<List<AssetHistoryItem>>> GetAssetHistory(int tId)
        {
            var request = new AssetHistoryRequest
            {
                TId = tId,
                MaxRows = 8
            };

            // The local function captures request and runs only when ExecuteApiAndWrapErrors
            // invokes it below.
            async Task<ApiResponse<List<AssetHistoryItem>>> AssetHistory()
            {
                var response = await GetAndThrowIfError(request);

                // An action that is null, or whose name fails HasValue, shows the localized
                // unknown-action text with ActionId 0. Location always gets display text, while
                // Origin can be null when the row has none.
                return new ApiResponse<List<AssetHistoryItem>>()
                {
                    Data = response.Rows.Select(d => new AssetHistoryItem
                    {
                        Action = d.Action != null && d.Action.Name.HasValue()
                                                               ? d.Action.Name
                                                               : LocalizableStrings.UnknownAction,
                        ActionId = d.Action?.TId ?? 0,
                        Date = d.EffectiveDate,
                        Location = GetLocationNameFor(d.ResultingLocation),
                        Origin = GetOriginNameFor(d.Origin),
                        Invoice = d.Invoice,
                        HolderStr = d.HolderStr,
                    }).OrderByDescending(d => d.Date).ToList()
                };
            }

            return await ExecuteApiAndWrapErrors(AssetHistory);
        }

        /// <summary>
        /// The order and trip lookups differ only in their request type. Both hand off to
        /// GetReservedAssets for execution and mapping.
        /// </summary>
        public async Task<ApiResponse<List<ReservedAssetResult>>> GetReservedAssetsForOrder(string orderNumber)
        {
            return await GetReservedAssets(new AssetsReservedForOrderRequest
            {
                OrderNumber = orderNumber,
            });
        }

        public async Task<ApiResponse<List<ReservedAssetResult>>> GetReservedAssetsForTrip(string tripNumber)
        {
            return await GetReservedAssets(new AssetsReservedForTripRequest
            {
                TripNumber = tripNumber,
            });
        }

        /// <summary>
        /// Accepts any request that returns ReservedAssetsQueryResult. It maps each row through
        /// MapFrom and keeps the server's row order.
        /// </summary>
        private async Task<ApiResponse<List<ReservedAssetResult>>> GetReservedAssets(IReturn<ReservedAssetsQueryResult> request)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var response = await GetAndThrowIfError(request);

                return new ApiResponse<List<ReservedAssetResult>> { Data = response.Rows.Select(MapFrom).ToList() };
            });
        }

        /// <summary>
        /// The alert query is built and materialized by ToList before ExecuteApiAndWrapErrors is
        /// entered. A null assets sequence, or a failure while projecting it, therefore throws
        /// straight to the caller instead of going through the wrapper.
        /// </summary>
        public async Task<ApiResponse<List<AssetAlert>>> GetAssetAlertsForRecord(int actionId, IEnumerable<AssetEntry> assets)
        {
            var assetAlertInput = new AssetAlertSearch
            {
                ActionId = actionId,
                Assets = (from asset in assets
                          select new AssetAlertSearchAsset
                          {
                              // AssetId is sent as-is, including 0 or negative values, unlike the
                              // record builders that turn non-positive ids into null. A missing
                              // tag or product code sends null for Tag or NewAssetTypeId.
                              TId = asset.AssetId,
                              Tag = asset.Tag?.Value,
                              SerialNumber = asset.SerialNumber,
                              IsDeliver = asset.IsShip,
                              NewAssetTypeId = asset.ProductCode?.AssetTypeId,
                              IncludeAssetNotes = asset.WasAssetNoteAlertSkipped,
                          }).ToList()
            };

            return await ExecuteApiAndWrapErrors(async () =>
            {
                // Each returned row maps to exactly one AssetAlert, in server order.
                var response = await PostAndThrowIfError(assetAlertInput);

                return new ApiResponse<List<AssetAlert>>
                {
                    Data = response.Rows.Select(alert => new AssetAlert
                    {
                        AssetId = alert.AssetTId,
                        Tag = alert.Tag,
                        SerialNumber = alert.SerialNumber,
                        AlertText = alert.AlertText,
                    }).ToList(),
                };
            });
        }

        /// <summary>
        /// Converts the API's reserved-asset row into the mobile model of the same name; the fully
        /// qualified parameter type tells the two apart. A missing product code gives ProductCodeId
        /// 0 with null name and description.
        /// </summary>
        private ReservedAssetResult MapFrom(TelviNix.RestApi.Interface.Models.ReservedAssetResult reservedAsset)
        {
            return new ReservedAssetResult
            {
                AssetId = reservedAsset.AssetId,
                TrackNum = reservedAsset.TrackNum,
                CrossRef = reservedAsset.CrossRef,
                ProductCodeId = reservedAsset.ProductCode?.TId ?? 0,
                ProductCodeName = reservedAsset.ProductCode?.MId,
                ProductCodeDescription = reservedAsset.ProductCode?.Name,
            };
        }

        public async Task CreateReclassifyAssetsRecord(ReclassifyAssetsAction action)
        {
            // The device configuration is read on each call, so a change of mode applies to the
            // next record built.
            var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            int? productCodeId = null;
            // Only in the modes where one product code is chosen for the action is it applied to
            // all assets; in any other mode productCodeId stays null and each asset's own product
            // code is used.
            if (deviceConfig.ReclassifyAssetActionMode is ReclassifyAssetActionModes.Offline or ReclassifyAssetActionModes.ConnectedEnterInitializableProductCodes)
            {
                // In these modes the action is expected to hold ProductCode data; a missing entry
                // throws here before any request is built.
                productCodeId = action.GetActionData<ProductCode>(ActionDataType.ProductCode).Id;
            }

            // Dynamic form entries are collected from the action here, because the overload below
            // only takes raw values.
            var entries = GetDynamicFormEntries(action);

            // ToList takes a snapshot of the action's assets, which the overload then checks with
            // Any and projects into entries.
            await CreateReclassifyAssetsRecord(action.Started, action.Effective, action.Assets.ToList(), productCodeId,
                entries, action.Geolocations);
        }

        /// <summary>
        /// Can be called directly with raw values. A non-null productCodeId overrides every asset's
        /// own product code. When it is null, each asset must carry a ProductCode, and a single
        /// asset without one throws before any request is built.
        /// </summary>
        public async Task CreateReclassifyAssetsRecord(DateTime startedDate, DateTime effectiveDate,
            List<AssetEntry> assets, int? productCodeId, DynamicFormEntry[] dynamicFormEntries,
            IEnumerable<Models.Geolocation> geolocations)
        {
            if (productCodeId == null)
            {
                // we aren't assuming a productId, so ProductCode must be set on all the assets in assets.
                var firstAssetWithProductNotSet = assets.Any(a => a.ProductCode == null);
                if (firstAssetWithProductNotSet)
                {
                    throw new Exception("Attempt to create reclassify asset record when asset has no product code assigned");
                }
            }

            // The location comes from the session's default location, not from a parameter. With
            // no session, or no default, the request carries no Location.
            var currentLocationTid = PreferencesManager.AuthenticationSession?.DefaultLocationTId;
            // Each asset's serial number is dropped when the asset has a positive AssetId and a
            // tag value. For example, AssetId 12 with a tag sends only the tag, while AssetId 0 or
            // a missing tag value keeps the serial. The remove-from-lot, reserve, sort and condemn
            // records apply the same rule.
            var request = new CreateReclassifyRecord
            {
                UserEntryStartDate = startedDate,
                UserEntryEndDate = effectiveDate,
                Location = currentLocationTid.NullOr(locId => new ExistingLocationIdentity { TId = locId }),
                SetAssetLocations = false,
                Assets = new ReclassifyEnteredAssetCollection
                {
                    Tagged = assets.Select(ae => new ReclassifyEnteredAsset
                    {
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.AssetId > 0 && ae.TagValueOrDefault().HasValue() ? null : ae.SerialNumber,
                        TimeEntered = ae.EnteredAt,
                        ProductCode = new ProductCodeExistsRequest
                        {
                            TId = productCodeId ?? ae.ProductCode.Id,
                        },
                        Geolocation = ae.Geolocation.ConvertForApi(),
                    }).ToList(),
                },
                DynamicFormEntries = dynamicFormEntries,
                Geolocations = geolocations.ConvertForApi(),
            };

            await PostAndThrowIfError(request);
        }

        public async Task CreateReplaceBarcodeRecord(ReplaceBarcodeAction action, Location location)
        {
            var request = CreateReplaceBarcodeRecordRequest(action, location);
            await PostAndThrowIfError(request);
        }

        /// <summary>
        /// Works on a single asset. SingleOrDefault gives a null Asset when the action has none and
        /// throws InvalidOperationException when it has more than one. The entered tag is sent only
        /// when it has a value. NewTag is reduced to its tag value, while OldTag is passed through
        /// unchanged.
        /// </summary>
        public CreateReplaceBarcodeRecord CreateReplaceBarcodeRecordRequest(ReplaceBarcodeAction action, Location location)
        {
            var request = new CreateReplaceBarcodeRecord
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Location = location.ConvertTo<ExistingLocationIdentity>(),
                NewTag = action.NewTag.TagValueOrDefault(),
                OldTag = action.OldTag,
                Asset = action.Assets.Select(ae => new ReplaceBarcodeEnteredAsset
                {
                    Tag = ae.TagValueOrDefault().HasValue() ? ConvertToTag(ae.Tag) : null,
                    SerialNumber = ae.SerialNumber,
                    TimeEntered = ae.EnteredAt,
                    Geolocation = ae.Geolocation.ConvertForApi(),
                }).SingleOrDefault(),
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi(),
            };

            return request;
        }

        /// <summary>
        /// A null locationIId sends no Location. This request sends only each asset's own
        /// geolocation and sets no record-level Geolocations.
        /// </summary>
        public async Task CreateRemoveFromLotRecord(RemoveFromLotAction action, int? locationIId)
        {
            var request = new CreateRemoveLotRecord
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Location = locationIId.NullOr(id => new ExistingLocationIdentity { TId = id }),
                Assets = new RemoveFromLotAssetCollection
                {
                    Tagged = action.Assets.Select(ae => new RemoveFromLotAsset
                    {
                        TId = ae.AssetId <= 0 ? null : ae.AssetId,
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.AssetId > 0 && ae.TagValueOrDefault().HasValue() ? null : ae.SerialNumber,
                        TimeEntered = ae.EnteredAt,
                        Geolocation = ae.Geolocation.ConvertForApi(),
                    }).ToList()
                },
                DynamicFormEntries = GetDynamicFormEntries(action)
            };

            await PostAndThrowIfError(request);
        }

        /// <summary>
        /// Uses the same per-asset rules as the sort and condemn records. The order number is
        /// passed through unchanged.
        /// </summary>
        public async Task CreateReserveRecord(ReserveAssetsAction action, Location location)
        {
            var request = new CreateReserveRecord
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Location = location.ConvertTo<ExistingLocationIdentity>(),
                OrderNumber = action.OrderNumber,
                Assets = new ReserveEnteredAssetCollection
                {
                    Tagged = action.Assets.Select(ae => new ReserveEnteredAsset
                    {
                        TId = ae.AssetId <= 0 ? null : ae.AssetId,
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.AssetId > 0 && ae.TagValueOrDefault().HasValue() ? null : ae.SerialNumber,
                        TimeEntered = ae.EnteredAt,
                        Geolocation = ae.Geolocation.ConvertForApi(),
                    }).ToList()
                },
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi()
            };

            await PostAndThrowIfError(request);
        }

        /// <summary>
        /// Built like the reserve and condemn records. Custom properties are attached afterwards,
        /// and only when the device configuration enables lot collection during sort.
        /// </summary>
        public async Task CreateSortAssetsRecord(SortAssetsAction action, Location location)
        {
            var request = new CreateSortAssetsRecord
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Location = location.ConvertTo<ExistingLocationIdentity>(),
                Assets = new SortEnteredAssetCollection
                {
                    Tagged = action.Assets.Select(ae => new SortEnteredAsset
                    {
                        TId = ae.AssetId <= 0 ? null : ae.AssetId,
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.AssetId > 0 && ae.TagValueOrDefault().HasValue() ? null : ae.SerialNumber,
                        TimeEntered = ae.EnteredAt,
                        Geolocation = ae.Geolocation.ConvertForApi(),
                    }).ToList()
                },
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi()
            };

            // When the flag is off, CustomProperties stays unset and the action's next lot and
            // product code numbers are not sent. When it is on, both are sent without any check
            // for null or empty values.
            if (IoC.Resolve<IDeviceConfigManager>().Current.LotCollectedDuringSort)
            {
                request.CustomProperties = new List<CustomAssetProperty>
                {
                    new CustomAssetProperty
                    {
                        Value = action.NextLotNumber,
                        TId = CustomAssetInfoTypeIds.NextLotNumber,
                    },
                    new CustomAssetProperty
                    {
                        Value = action.NextProductCodeNumber,
                        TId = CustomAssetInfoTypeIds.NextProductCode,
                    },
                };
            }

            await PostAndThrowIfError(request);
        }

        /// <summary>
        /// Follows the same per-asset rules as the other record builders. A null locationTId sends
        /// no Location.
        /// </summary>
        public async Task CreateCondemnAssetsRecord(CondemnAssetsAction action, int? locationTId)
        {
            var request = new CreateCondemnAssetsRecord
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Location = locationTId.NullOr(id => new ExistingLocationIdentity { TId = id }),
                Assets = new CondemnEnteredAssetCollection
                {
                    Tagged = action.Assets.Select(ae => new CondemnEnteredAsset
                    {
                        TId = ae.AssetId <= 0 ? null : ae.AssetId,
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.AssetId > 0 && ae.TagValueOrDefault().HasValue() ? null : ae.SerialNumber,
                        TimeEntered = ae.EnteredAt,
                        Geolocation = ae.Geolocation.ConvertForApi(),
                    }).ToList()
                },
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi()
            };

            await PostAndThrowIfError(request);
        }

        /// <summary>
        /// A forbidden location always shows the restricted-data text and hides both name and MId.
        /// Otherwise Coalesce picks, in order of preference, the name, then the MId, then the
        /// not-available text.
        /// </summary>
        private static string GetGenericLocationDisplay(AssetHistoryResultGenericLocation location)
        {
            return location.IsForbidden
                ? LocalizableStrings.RestrictedData
                : new[] { location.Name, location.MId, LocalizableStrings.LocationNotAvailable }.Coalesce();
        }

        /// <summary>
        /// A null location shows the not-available text. Follow-on tracker users see the plain
        /// display for every location type. Other users see customer locations wrapped in the
        /// LocationCustomer format, except when the TId is 0: a customer location with TId 5 is
        /// wrapped, while one with TId 0 is shown plain.
        /// </summary>
        private string GetLocationNameFor(AssetHistoryResultGenericLocation location)
        {
            if (location == null)
            {
                return LocalizableStrings.LocationNotAvailable;
            }

            var locationDisplay = GetGenericLocationDisplay(location);

            if (PreferencesManager.CurrentUserIsFollowOnTracker)
            {
                return locationDisplay;
            }

            if (location.Type == AssetHistoryResultLocationType.Customer)
            {
                return location.TId == 0 ? locationDisplay
                                         : LocalizableStrings.LocationCustomer.FormatUsing(locationDisplay);
            }

            return locationDisplay;
        }

        /// <summary>
        /// Unlike GetLocationNameFor, a null origin gives null rather than text. Every customer
        /// origin is also wrapped in the LocationCustomer format, whatever its TId and whatever the
        /// follow-on tracker setting.
        /// </summary>
        private static string GetOriginNameFor(AssetHistoryResultGenericLocation origin)
        {
            if (origin == null)
            {
                return null;
            }

            var originDisplay = GetGenericLocationDisplay(origin);

            return origin.Type == AssetHistoryResultLocationType.Customer
                   ? LocalizableStrings.LocationCustomer.FormatUsing(originDisplay)
                   : originDisplay;
        }

        /// <summary>
        /// As with the volume action, the holder supplies CustomerTId only when its TId is above 0.
        /// Each asset sends its ExpDate as given, with no per-asset geolocation.
        /// </summary>
        public async Task CreateSetExpiration(SetExpirationDateAction action)
        {
            var holder = action.GetActionData<Holder>(ActionDataType.Holder);

            var request = new SetAssetExpirationDateRequest
            {
                CustomerTId = holder?.TId > 0 ? holder.TId : (int?)null,
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Assets = new AssetWithExpirationDateCollection
                {
                    Tagged = action.Assets.Select(ae => new AssetWithExpirationDate
                    {
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.SerialNumber,
                        TimeEntered = ae.EnteredAt,
                        ExpirationDate = ae.ExpDate,
                    }).ToList()
                },
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi(),
            };

            await PostAndThrowIfError(request);
        }
    }
}
