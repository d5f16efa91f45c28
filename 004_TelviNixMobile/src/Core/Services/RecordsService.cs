/*
 * Turns completed mobile actions into record-creation requests and posts them through the
 * BaseService helpers, and fetches a single record correlation by its id and type. Both action
 * paths read optional data the same way: a value is taken from the action's collected data only
 * when the action's matching Collects flag is set, and any ID left unset is sent as 0. The generic
 * path also carries the customer, containers, hard goods, not-scanned assets, lot number,
 * expiration date, print content and correlations, using the private Map helpers. Failed posts and
 * fetches surface as exceptions from PostAndThrowIfError and GetAndThrowIfError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using RecordCorrelation = TelviNix.Mobile.Models.RecordCorrelation;

namespace TelviNix.Mobile.Core.Services
{
    /// <summary>
    /// Inherits the post and get helpers, ConvertToTag and GetDynamicFormEntries from BaseService.
    /// </summary>
    public class RecordsService : BaseService
    {
        /// <summary>
        /// Builds one CreateRecordSync covering everything a generic action gathered and posts it;
        /// nothing is returned, so failure reaches the caller only as the exception thrown by the
        /// post.
        /// </summary>
        public async Task CreateGenericActionRecord(GenericAction action, int workingLocationId)
        {
            int? productCodeId = action.CollectsProductCode ? action.GetActionData<ProductCode>(ActionDataType.ProductCode)?.Id : null;
            int? ownershipId = action.CollectsOwnership ? action.GetActionData<Ownership>(ActionDataType.Ownership)?.Id : null;
            // The location has two fallbacks to workingLocationId: when the action does not
            // collect a location, and when it does but no Location was stored. For example, a
            // collected location with TId 12 gives 12, while a missing one gives the working
            // location.
            int locationId = action.CollectsLocation ? action.GetActionData<Location>(ActionDataType.Location)?.TId ?? workingLocationId : workingLocationId;
            int? useState = action.CollectsUseState ? action.GetActionData<UseState>(ActionDataType.UseState)?.Id : null;
            var holder = action.CollectsHolder ? action.GetActionData<Holder>(ActionDataType.Holder) : null;
            // A single lot number is read once here and copied onto every tagged asset below.
            var lotNumber = action.CollectsLotNumber ? action.GetActionData<ScannedItem>(ActionDataType.LotNumber).TagValueOrDefault() : null;
            // Correlations stay null unless the action collects them; they are converted to the
            // API type at the end of the initializer.
            List<RecordCorrelation> recordCorrelations = action.CollectsRecordCorrelationId ? action.GetActionData<List<RecordCorrelation>>(ActionDataType.RecordCorrelations) : null;
            // The expiration date is read whatever the Collects flags say. It is formatted with
            // the invariant culture as year-month-day, so the device locale does not change the
            // text, and it stays null when no date was stored.
            var expirationDate = action.GetActionData<DateTime?>(ActionDataType.ExpirationDate)?.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            // AssetsTreatedAsShips selects enum value 0, otherwise 1. This one direction is
            // applied to tagged assets, not-scanned assets and every container.
            var direction = (AssetMovement)(action.GenericConfig.AssetsTreatedAsShips ? 0 : 1);

            // A media association is sent only when the action has media files. A missing product
            // code, use state or ownership goes out as 0, not null.
            var record = new CreateRecordSync
            {
                ActionTId = action.ActionId,
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                LocationTId = locationId,
                ProductCodeTId = productCodeId ?? 0,
                UseStateTId = useState ?? 0,
                OwnershipTId = ownershipId ?? 0,
                Customer = MapCustomer(holder),

                Assets = new CreateRecordAssetCollection
                {
                    Tagged = action.Assets.Select(ae => new CreateRecordAsset
                    {
                        TId = ae.AssetId > 0 ? ae.AssetId : null,
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.SerialNumber,
                        TimeEntered = ae.EnteredAt,
                        Geolocation = ae.Geolocation.ConvertForApi(),
                        LotNumber = lotNumber,
                        Volume = ae.Volume.NullOr(v => new CreateRecordVolumeEntry
                        {
                            Value = decimal.ToDouble(v.Value)
                        }),
                        Direction = direction,
                        ExpirationDate = expirationDate
                    }).ToList(),

                    NotScanned = action.NotScannedAssets.Select(ns => new CreateRecordNotScannedAsset
                    {
                        ProductCodeTId = ns.ProductCode.Id,
                        Quantity = ns.Quantity,
                        Direction = direction,
                        Geolocation = ns.Geolocation.ConvertForApi()
                    }).ToList()
                },

                HardGoods = action.HardGoods.Select(hg => new CreateRecordHardGood
                {
                    OrderItemOwnerFlagTId = hg.OrderItemOwnerFlagId,
                    ProductCodeTId = hg.HardGoodProductCodeId,
                    Quantity = hg.Quantity,
                    Geolocation = hg.Geolocation.ConvertForApi()
                }).ToList(),

                Containers = action.Containers.Select(c => MapContainer(c, direction)).ToList(),

                DynamicFormEntries = GetDynamicFormEntries(action),
                
                Geolocations = action.Geolocations.ConvertForApi(),
                FormattedPrintContent = action.GetFormattedPrintDocument(),
                MediaAssociationId = action.ActionMediaFiles.Any() ? action.MediaAssociationId : null,
                RecordCorrelations = recordCorrelations != null ? recordCorrelations.Select(rc => new TelviNix.RestApi.Interface.Common.RecordCorrelation
                {
                    CorrelationId = rc.CorrelationId,
                    CorrelationTypeId = (int)rc.RecordCorrelationType
                }).ToArray() : null
            };
            
            await PostAndThrowIfError(record);
        }

        /// <summary>
        /// Posts a simple action's tagged assets with the product code, ownership, use state and
        /// location that the action collects; throws when the post fails.
        /// </summary>
        public async Task CreateSimpleActionRecord(SimpleAction action, int workingLocationId)
        {
            // These values are resolved exactly as on the generic path. This request carries no
            // customer, containers, hard goods, not-scanned assets or correlations.
            int? productCodeId = action.CollectsProductCode ? action.GetActionData<ProductCode>(ActionDataType.ProductCode)?.Id : null;
            int? ownershipId = action.CollectsOwnership ? action.GetActionData<Ownership>(ActionDataType.Ownership)?.Id : null;
            int locationId = action.CollectsLocation ? action.GetActionData<Location>(ActionDataType.Location)?.TId ?? workingLocationId : workingLocationId;
            int? useState = action.CollectsUseState ? action.GetActionData<UseState>(ActionDataType.UseState)?.Id : null;

            var record = new CreateRecordSync
            {
                ActionTId = action.ActionId,
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                LocationTId = locationId,
                ProductCodeTId = productCodeId ?? 0,
                UseStateTId = useState ?? 0,
                OwnershipTId = ownershipId ?? 0,
                Assets = new CreateRecordAssetCollection
                {
                    Tagged = action.Assets.Select(ae => new CreateRecordAsset
                    {
                        TId = ae.AssetId > 0 ? ae.AssetId : null,
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.SerialNumber,
                        TimeEntered = ae.EnteredAt,
                        Geolocation = ae.Geolocation.ConvertForApi()
                    }).ToList()
                },
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi()
            };

            await PostAndThrowIfError(record);
        }

        /// <summary>
        /// Chooses one way to identify the customer, in priority order: a positive TId wins, even
        /// if an MId is also set. Otherwise a non-empty MId is sent as a scannable value. Otherwise
        /// no customer is sent, which is also the result for a null holder.
        /// </summary>
        private CreateRecordScannableCustomer MapCustomer(Holder holder)
        {
            if (holder == null)
            {
                return null;
            }

            if (holder.TId > 0)
            {
                return new CreateRecordScannableCustomer { TId = holder.TId };
            }

            if (holder.MId.HasValue())
            {
                return new CreateRecordScannableCustomer { MId = new ScannableValue { Value = holder.MId } };
            }

            return null;
        }

        /// <summary>
        /// Every part of the container gets the record's single direction. Contained assets without
        /// an id are sent with TId 0.
        /// </summary>
        private CreateRecordContainer MapContainer(ContainerEntry containerEntry, AssetMovement direction)
        {
            return new CreateRecordContainer
            {
                TId = containerEntry.Container.Id,
                AssetId = containerEntry.AssetId ?? 0,
                Direction = direction,
                ContainerAssets = containerEntry.AssetsInContainer.Select(ast => new CreateRecordContainerAsset
                {
                    TId = ast.AssetId ?? 0
                }).ToList(),
                ContainerNotScannedAssets = containerEntry.NotScannedAssetsInContainer.Select(ns => new CreateRecordContainerNotScannedAsset
                {
                    ProductCodeTId = ns.ProductCode.Id,
                    Quantity = ns.Quantity
                }).ToList(),
                ContainerHardGoods = containerEntry.HardGoodsInContainer.Select(hg => new CreateRecordContainerHardGood
                {
                    ProductCodeTId = hg.HardGoodProductCodeId,
                    Quantity = hg.Quantity
                }).ToList()
            };
        }

        /// <summary>
        /// Builds the details request and fetches it inside the lambda, so an error thrown by
        /// GetAndThrowIfError is handled by ExecuteApiAndWrapErrors rather than reaching the caller
        /// directly.
        /// </summary>
        public async Task<ApiResponse<RecordCorrelation>> GetRecordCorrelationId(string correlationId, int recordCorrelationTypeId)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new RecordCorrelationDetailsRequest
                {
                    CorrelationMId = correlationId,
                    CorrelationTypeTId = recordCorrelationTypeId
                };
                var response = await GetAndThrowIfError(request);

                // The numeric type id is cast straight to RecordCorrelationType, so an id with no
                // matching enum member keeps its raw number.
                return new ApiResponse<RecordCorrelation>
                {
                    Data = new RecordCorrelation
                    {
                        CorrelationId = response.CorrelationMId,
                        RecordCorrelationType = (RecordCorrelationType)response.CorrelationTypeTId,
                        CustomInfo = MapCustomInfo(response.CustomInfo)
                    }
                };
            });
        }

        /// <summary>
        /// A null list stays null rather than becoming an empty list. An empty list maps to an
        /// empty list.
        /// </summary>
        private List<CustomInfo> MapCustomInfo(List<RestApi.Interface.Models.CustomInfoProperty> customInfo)
        {
            if (customInfo == null)
            {
                return null;
			}

			return customInfo.Select(ci => new CustomInfo
			{
				TypeId = ci.PropertyTypeId,
				Value = ci.Value
			}).ToList();
		}
	}
}
