/*
 * Builds REST requests for fill records and ramp-fill operations from a FillAction, and sends them
 * through helpers inherited from BaseService. CreateFillRecordRequest turns the action into one
 * Fill request, using small mappers for assets, containers, measurements, product codes and work
 * orders. The unit-of-measure repository is the only instance state, and it is used only to turn
 * unit ids into codes for custom asset properties. Each ramp operation builds one request inside a
 * lambda passed to ExecuteApiAndWrapErrors and wraps the reply in an ApiResponse. Only
 * ValidateFillRampLot and OpenFillRampLotFor check the asset family and rack before calling, and
 * several other methods send -1 when a rack or asset family is missing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ServiceStack;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using AssetFamilyReference = TelviNix.RestApi.Interface.Models.References.AssetFamilyReference;
using LocationReference = TelviNix.RestApi.Interface.Models.References.LocationReference;
using ProductCodeReference = TelviNix.RestApi.Interface.Models.References.ProductCodeReference;

namespace TelviNix.Mobile.Core.Services
{
    public class FillsService : BaseService
    {
        /// <summary>
        /// Read only by GetUnitOfMeasureCode, which resolves the unit ids of custom asset
        /// properties into unit codes while a fill request is being built.
        /// </summary>
        private UnitOfMeasureRepository _unitOfMeasureRepository;

        public FillsService(UnitOfMeasureRepository unitOfMeasureRepository) : base()
        {
            _unitOfMeasureRepository = unitOfMeasureRepository;
        }

        #region Ordinary Fill
        /// <summary>
        /// Builds the request with CreateFillRecordRequest and posts it. The RecordResponse is
        /// discarded, so callers learn only that the awaited post finished without throwing.
        /// </summary>
        public async Task CreateFillRecord(FillAction action, int? locationTId, bool useProductCodeOnAsset, bool saveProductCodeReadings)
        {
            var request = CreateFillRecordRequest(action, locationTId, useProductCodeOnAsset, saveProductCodeReadings);
            _ = await PostAndThrowIfError<RecordResponse>(request);
        }

        /// <summary>
        /// Public so a request can be built without being sent. useProductCodeOnAsset picks between
        /// each asset's own product code and the action-wide one (see GetProductCode).
        /// saveProductCodeReadings decides whether ProductCodeReadings is a list or null.
        /// </summary>
        public Fill CreateFillRecordRequest(FillAction action, int? locationTId, bool useProductCodeOnAsset, bool saveProductCodeReadings)
        {
            // Read once and copied onto every tagged and not-scanned asset, so all assets in one
            // fill share the action's lot number.
            var lotNumber = action.LotNumber.TagValueOrDefault();
            // Captured as a nullable id so AssetFamily in the request can be left out when the
            // action has no asset family.
            int? assetFamilyId = action.AssetFamily?.Id;

            // For tagged assets, TId is null unless AssetId is positive, so AssetId 0 becomes
            // null. ExpirationDate takes the asset's own ExpDate and otherwise falls back to the
            // action's ExpirationDate data. Both are formatted with the invariant culture as
            // "yyyy-MM-ddTHH:mm:ss", with no time-zone suffix. Containers is null when
            // action.Containers is null, and ProductCodeReadings is null when
            // saveProductCodeReadings is false. Readings come from
            // MappedProductCodesInUseOnAction, and each capacity is sent as an option id that may
            // be null.
            var request = new Fill
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Location = locationTId.NullOr(id => new FillLocation { TId = id }),
                Assets = new FillAssetCollection
                {
                    Tagged = action.Assets.Select(ae => new FillTaggedAsset
                    {
                        TId = ae.AssetId > 0 ? ae.AssetId : null,
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.SerialNumber,
                        TimeEntered = ae.EnteredAt,
                        LotNumber = lotNumber,
                        ProductCode = GetProductCode(useProductCodeOnAsset, action, ae),
                        Volume = ConvertToFillMeasurement(ae.Volume),
                        Weight = ConvertToFillMeasurement(ae.Weight),
                        ExpirationDate = ae.ExpDate?.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)
                            ?? action.GetActionData<DateTime?>(ActionDataType.ExpirationDate)?.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                        Geolocation = ae.Geolocation.ConvertForApi(),
                        CustomAssetInfo = GetCustomAssetInfo(ae, action)
                    }).ToList(),
                    NotScanned = action.NotScannedAssets.Select(ns => new FillNotScannedAsset
                    {
                        ProductCode = new ProductCodeReference { TId = ns.ProductCode.Id },
                        Quantity = ns.Quantity,
                        LotNumber = lotNumber,
                        Geolocation = ns.Geolocation.ConvertForApi()
                    }).ToList()
                },
                Containers = action.Containers?.Select(MapContainer).ToList(),
                Pressure = ConvertToFillMeasurement(action.Pressure),
                Rack = action.Rack.NullOr(r => new FillRack { TId = r.Id }),
                AssetFamily = assetFamilyId.NullOr(id => new FillAssetFamily { TId = id }),
                ProductCodeReadings = saveProductCodeReadings ? action.MappedProductCodesInUseOnAction.Select(m => new FillProductCodeReading
                {
                    ProductCode = new FillProductCodeExistsRequest { TId = m.FullProductCode.Id },
                    Capacity = new FillCapacity { OptionTId = m.Capacity?.Id },
                    InitialPressure = ConvertToFillMeasurement(m.Pressure),
                    FinalPressure = ConvertToFillMeasurement(m.FinalPressure),
                    FinalTemperature = ConvertToFillMeasurement(m.FillTemperature)
                }).ToList() : null,
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi(),
                WorkOrders = action.AssetWorkOrders.Select(MapFillWorkOrder).ToList()
            };

            return request;
        }

        /// <summary>
        /// Finds the first custom-info pair whose first item equals this asset entry.
        /// </summary>
        private List<CustomAssetProperty> GetCustomAssetInfo(AssetEntry ae, FillAction action)
        {
            var customInfo = action.NewCustomAssetInfos.FirstOrDefault(a => a.Item1.Equals(ae));
            // A pair whose items are both null counts as "no custom info". Null is returned, so
            // the tagged asset gets no CustomAssetInfo list.
            if (customInfo.Item1 is null && customInfo.Item2 is null)
            {
                return null;
            }
            // Each custom property keeps its type id and value. Its unit id is replaced by the
            // unit code looked up in the repository.
            return customInfo.Item2.Select(cai => new CustomAssetProperty
            {
                TId = cai.TypeId,
                Value = cai.Value,
                UnitOfMeasure = GetUnitOfMeasureCode(cai.UnitOfMeasureId),
            }).ToList();
        }

        /// <summary>
        /// A null id returns null without touching the repository. Otherwise the stored model's
        /// Code is returned, or null when the repository returns no model.
        /// </summary>
        private string GetUnitOfMeasureCode(int? unitOfMeasureId)
        {
            if (unitOfMeasureId is null)
            {
                return null;
            }
            var unitOfMeasureModel = _unitOfMeasureRepository.Get(unitOfMeasureId.Value);
            return unitOfMeasureModel?.Code;
        }

        /// <summary>
        /// Copies only the work order number and product code id. One FillWorkOrder is produced per
        /// entry in action.AssetWorkOrders.
        /// </summary>
        private static FillWorkOrder MapFillWorkOrder(WorkOrderInfo workOrderInfo)
        {
            var fillWorkOrder = new FillWorkOrder
            {
                WorkOrderNumber = workOrderInfo.WorkOrderNumber,
                ProductCodeTId = workOrderInfo.ProductCodeId
            };
            return fillWorkOrder;
        }

        /// <summary>
        /// Missing asset ids become 0 here, both for the container's own AssetId and for each
        /// contained asset. Tagged assets in CreateFillRecordRequest use null instead. A contained
        /// asset with no AssetId is therefore sent as TId 0.
        /// </summary>
        private FillContainer MapContainer(ContainerEntry containerEntry)
        {
            return new FillContainer
            {
                TId = containerEntry.Container.Id,
                AssetId = containerEntry.AssetId ?? 0,
                ContainerAssets = containerEntry.AssetsInContainer.Select(ast => new FillContainerAsset
                {
                    TId = ast.AssetId ?? 0
                }).ToList(),
                ContainerNotScannedAssets = containerEntry.NotScannedAssetsInContainer.Select(ns => new FillContainerNotScannedAsset
                {
                    ProductCodeTId = ns.ProductCode.Id,
                    Quantity = ns.Quantity
                }).ToList()
            };
        }

        /// <summary>
        /// With useProductCodeOnAsset true, the asset's own product code is used, and the
        /// action-level value is ignored even when the asset has none. With it false, the
        /// ProductCode stored in the action data is used for every asset.
        /// </summary>
        private FillProductCodeExistsRequest GetProductCode(bool useProductCodeOnAsset, FillAction action, AssetEntry ae)
        {
            if (useProductCodeOnAsset)
            {
                return ae.ProductCode.NullOr(pc => new FillProductCodeExistsRequest { TId = pc.Id });
            }

            var dataId = action.GetActionData<ProductCode>(ActionDataType.ProductCode)?.Id;
            // No action-level product code, or one without an id, leaves the asset without a
            // product code rather than failing.
            if (dataId is null)
            {
                return null;
            }

            // The cast cannot fail here because the null case returned above.
            return new FillProductCodeExistsRequest { TId = (int)dataId };
        }

        /// <summary>
        /// Used for asset volume and weight, action pressure, and product-code readings. The unit
        /// is referenced only by its id.
        /// </summary>
        private FillMeasurement ConvertToFillMeasurement(Measurement measurement)
        {
            return measurement.NullOr(m => new FillMeasurement
            {
                Value = m.Value,
                UnitOfMeasure = m.UnitOfMeasure.NullOr(uom => new FillUnitOfMeasure { TId = uom.Id })
            });
        }

        #endregion

        #region Ramp Fill Operations

        /// <summary>
        /// Checks to see if we can have any new lots on this rack with this asset family.
        /// </summary>
        /// <param name="action">FillAction</param>
        /// <returns></returns>
        public async Task<ApiResponse<SuccessFailureResult>> ValidateFillRampLot(FillAction action)
        {
            // The request is built in a delegate so that action.AssetFamily.Id and action.Rack.Id
            // are read only after ExecuteRackFillRequest has checked both.
            return await ExecuteRackFillRequest(action,
                () => new ValidateFillRampLot
                {
                    AssetFamily = new AssetFamilyReference { TId = action.AssetFamily.Id },
                    RackTId = action.Rack.Id
                });
        }

        /// <summary>
        /// Opens up a new ramp lot for the rack and assetfamily combination.
        /// </summary>
        /// <param name="action">FillAction</param>
        /// <param name="lotNumber">Lot Number to be opened</param>
        /// <returns>An object indicating success or failure with an error message</returns>
        public async Task<ApiResponse<SuccessFailureResult>> OpenFillRampLotFor(FillAction action, string lotNumber)
        {
            // Same checks as ValidateFillRampLot. The lot number is passed through unchanged, with
            // no local check on it.
            return await ExecuteRackFillRequest(action,
                () => new OpenFillRampLot
                {
                    AssetFamily = new AssetFamilyReference { TId = action.AssetFamily.Id },
                    RackTId = action.Rack.Id,
                    LotNumber = lotNumber
                });
        }

        /// <summary>
        /// Requires an asset family and a rack on the action, then posts the request built by createRequest.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="createRequest"></param>
        /// <returns></returns>
        private async Task<ApiResponse<SuccessFailureResult>> ExecuteRackFillRequest(FillAction action, Func<IReturn<SuccessFailureResult>> createRequest)
        {
            // The asset family is checked before the rack, so when both are missing only the
            // asset-family message is returned. Either failure returns immediately without any API
            // call.
            if (action.AssetFamily?.Id is null)
            {
                return CreateFailureResult(LocalizableStrings.ValidAssetFamilyRequired);
            }

            if (action.Rack?.Id is null)
            {
                return CreateFailureResult(LocalizableStrings.ValidRackRequired);
            }

            // Built only after both checks pass, since the delegates dereference AssetFamily and
            // Rack without null checks.
            var request = createRequest();
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var response = await PostAndThrowIfError<SuccessFailureResult>(request);
                return new ApiResponse<SuccessFailureResult> { Data = response };
            });
        }

        /// <summary>
        /// Builds a local failure with IsValid false in the same ApiResponse shape as a server
        /// reply, so callers can handle local and remote failures the same way.
        /// </summary>
        private static ApiResponse<SuccessFailureResult> CreateFailureResult(string errorMessage)
        {
            return new ApiResponse<SuccessFailureResult>
            {
                Data = new SuccessFailureResult
                {
                    ErrorMessage = errorMessage,
                    IsValid = false
                }
            };
        }

        /// <summary>
        /// Validates whether ramp can be closed or not
        /// </summary>
        /// <param name="action">FillAction</param>
        /// <returns></returns>
        public async Task<ApiResponse<CloseFillRampLotResult>> ValidateCloseFillRampLot(FillAction action)
        {
            // The asset family comes from the action data, not action.AssetFamily as in the
            // rack-fill checks. When it is missing, TId -1 is sent instead of failing locally.
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new ValidateCloseFillRampLot
                {
                    AssetFamily = new AssetFamilyReference { TId = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily)?.Id ?? -1 },
                    LotNumber = action.LotNumber.TagValueOrDefault()
                };

                // No type argument is given. The response type follows from the request type, as
                // with the other calls below.
                var response = await PostAndThrowIfError(request);
                return new ApiResponse<CloseFillRampLotResult> { Data = response };
            });
        }

        /// <summary>
        /// Generates a new lot number and returns it for use in the fill action.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public async Task<ApiResponse<GenerateLotNumbersResult>> GenerateLotNumbers(FillAction action)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                // Read inside the lambda, so the action data is read when ExecuteApiAndWrapErrors
                // runs it.
                int? assetFamilyId = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily)?.Id;
                // Missing asset family or rack is sent as -1 instead of being rejected locally,
                // leaving the server to refuse it.
                var request = new GenerateLotNumbers
                {
                    AssetFamily = new AssetFamilyReference { TId = assetFamilyId ?? -1 },
                    RackTId = action.Rack?.Id ?? -1
                };

                var response = await PostAndThrowIfError(request);
                return new ApiResponse<GenerateLotNumbersResult> { Data = response };
            });
        }

        /// <summary>
        /// Reserves a rack for the desired assetfamily (for ramp fills)
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public async Task<ApiResponse<ReserveRackResult>> ReserveRack(FillAction action)
        {
            // Read before the lambda. Unlike GenerateLotNumbers, a missing asset family is sent as
            // a null reference rather than TId -1, while a missing rack still becomes -1.
            int? assetFamilyId = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily)?.Id;

            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new ReserveRack
                {
                    AssetFamily = assetFamilyId.NullOr(id => new AssetFamilyReference { TId = id }),
                    RackTId = action.Rack?.Id ?? -1
                };

                var response = await PostAndThrowIfError(request);
                return new ApiResponse<ReserveRackResult>() { Data = response };
            });
        }

        /// <summary>
        /// This call is for when a fill is incomplete and the tech wishes to serialize the fill action and save.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public async Task<ApiResponse<SuccessFailureResult>> PauseRack(FillAction action)
        {
            // The state is serialized to JSON before the API call. The saved snapshot is what the
            // action held when PauseRack was entered.
            var serializedFillData = action.State.ToJson();

            return await ExecuteApiAndWrapErrors(async () =>
            {
                // NumberOfAssets is the sum of DisplayQuantity over AllAssets rather than the
                // count of entries. For example, quantities 1, 1 and 3 give 5.
                var request = new PauseRack()
                {
                    RackTId = action.Rack?.Id ?? -1,
                    NumberOfAssets = action.AllAssets.Sum(a => a.DisplayQuantity),
                    SerializedFillData = serializedFillData
                };

                var response = await PostAndThrowIfError(request);
                return new ApiResponse<SuccessFailureResult>() { Data = response };
            });
        }

        /// <summary>
        /// This will request resuming of a "PausedExistingOrder" or just pausing an empty rack
        /// If its for a PausedExisting with an order then it will return that order and you can rehydrate the empty fillstate
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public async Task<ApiResponse<ResumeRackResult>> ResumeRack(FillAction action)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                // A missing rack is sent as -1. Rehydrating fill state from the returned result is
                // left to the caller.
                var request = new ResumeRack { RackTId = action.Rack?.Id ?? -1 };
                var response = await PostAndThrowIfError(request);
                return new ApiResponse<ResumeRackResult>() { Data = response };
            });
        }

        /// <summary>
        /// Releases the rack from being in use.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public async Task<ApiResponse<SuccessFailureResult>> ReleaseRack(FillAction action)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                // Unlike the other rack calls, action.Rack is dereferenced without a null check,
                // so a rack must be set before calling.
                var request = new ReleaseRack { RackTId = action.Rack.Id };
                var response = await PostAndThrowIfError(request);
                return new ApiResponse<SuccessFailureResult>() { Data = response };
            });
        }

        /// <summary>
        /// Closes out the ramp lot.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public async Task<ApiResponse<SuccessFailureResult>> CloseRampLot(FillAction action)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                // Only the lot number from the action's LotNumber tag is sent. The rack and asset
                // family are not included.
                var lotNumber = action.LotNumber.TagValueOrDefault();
                var request = new CloseFillRampLot { LotNumber = lotNumber };

                var response = await PostAndThrowIfError(request);
                return new ApiResponse<SuccessFailureResult>() { Data = response };
            });
        }

        /// <summary>
        /// This returns a value which indicates if we can/cant reuse the current Lot number when 
        /// a rack changes.
        /// </summary>
        /// <param name="assetFamilyId">Id of the Asset Family</param>
        /// <param name="lastRackId">Previous Lot number was on this rack prior to reservation of the new one (this one was released)</param>
        /// <param name="newRackId">The new rack reserved</param>
        /// <returns>Boolean indicating if we can reuse the lot or not prior to its closure</returns>
        public async Task<ApiResponse<RampLotReuseResult>> CanReuseLotForNewRack(int assetFamilyId, int lastRackId, int newRackId)
        {
            // The three ids are passed straight through, with no local checks.
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new ValidateRampLotReuse
                {
                    AssetFamily = new AssetFamilyReference { TId = assetFamilyId },
                    PreviousRackId = lastRackId,
                    NewRackId = newRackId
                };

                var response = await PostAndThrowIfError(request);
                return new ApiResponse<RampLotReuseResult>() { Data = response };
            });
        }

        /// <summary>
        /// Returns a list of lot numbers associated with this location, including the assoicated 
        /// ramps and their open/closed status
        /// </summary>
        /// <param name="locationId"></param>
        /// <returns></returns>
        public async Task<ApiResponse<List<ProductLotInfo>>> GetOpenProductLots(int locationId)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new OpenProductLots { LocationTId = locationId };
                // Uses GET, unlike the other operations here, which all POST.
                var response = await GetAndThrowIfError(request);

                // Each returned row is mapped to a ProductLotInfo, together with its ramp lots.
                var openProductLots = response.Rows
                    .Select(MapProductLotInfoFrom)
                    .Where(productLot => productLot != null)
                    .ToList();

                return new ApiResponse<List<ProductLotInfo>> { Data = openProductLots };
            });
        }

        /// <summary>
        /// Copies the lot fields one to one, except that the server's CreateDate becomes
        /// DateOpened. Each ramp lot is mapped with MapRampLotFrom.
        /// </summary>
        private static ProductLotInfo MapProductLotInfoFrom(ProductLotResult productLot)
        {
            return new ProductLotInfo
            {
                AssetFamilyName = productLot.AssetFamilyName,
                CanBeClosed = productLot.CanBeClosed,
                CreatedByUser = productLot.CreatedByUser,
                DateOpened = productLot.CreateDate,
                Id = productLot.Id,
                LotNumber = productLot.LotNumber,
                RampLots = productLot.RampLots.Select(MapRampLotFrom).ToList()
            };
        }

        /// <summary>
        /// Copies only the closed flag, lot number and creating user of a ramp lot.
        /// </summary>
        private static RampLotInfo MapRampLotFrom(RampLotResult rampLot)
        {
            return new RampLotInfo
            {
                IsClosed = rampLot.IsClosed,
                LotNumber = rampLot.LotNumber,
                CreatedByUser = rampLot.CreatedByUser
            };
        }

        /// <summary>
        /// Closes the product lot with the given lot number. Error response contains user friendly message.
        /// </summary>
        /// <param name="lotNumber"></param>
        /// <returns>A success if the lot is closed</returns>
        public async Task<ApiResponse<SuccessFailureResult>> CloseProductLot(string lotNumber)
        {
            // The lot number is sent as given, with no local check for null or empty values. The
            // server's reply is wrapped unchanged.
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new CloseProductLot { LotNumber = lotNumber };
                var response = await PostAndThrowIfError(request);
                return new ApiResponse<SuccessFailureResult>() { Data = response };
            });
        }
        #endregion

    }
}
