/*
 * Wraps the physical inventory audit API for one set of audit selections: a location, a use state,
 * and optionally an asset family or asset family collection. GetAuditStatusFor fetches the audit
 * rows and groups them by product code. It resolves each code against the local product code
 * repository and splits the assets into valid and invalid lists. The two Validate methods send a
 * tag or serial lookup with the same selection filters and pass the reply to the resolved mapper.
 * CreatePhysicalInventoryAudit builds one record from the action's entered assets, form entries
 * and geolocations and posts it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.Request;
using RequestType = TelviNix.Mobile.Core.Services.RequestType;

namespace TelviNix.Mobile.Core.Services
{
    public class PhysicalInventoryService : BaseService
    {
        private readonly ProductCodeRepository productCodeRepository;
        private readonly AssetQueryResultMapper assetQueryResultMapper;

        public PhysicalInventoryService()
        {
            // Both dependencies come from the container when the service is constructed, so their
            // registrations must exist before any instance is created.
            productCodeRepository = IoC.Resolve<ProductCodeRepository>();
            assetQueryResultMapper = IoC.Resolve<AssetQueryResultMapper>();
        }

        public async Task<ApiResponse<PhysicalInventoryAuditStatusInfo>> GetAuditStatusFor(PhysicalInventoryAuditSelections selections)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new PhysicalInventoryAuditRequest
                {
                    LocationTId = selections.LocationId,
                    UseStateTId = selections.InventoryUseStateId,
                    AssetFamilyTId = selections.AssetFamilyId,
                    AssetFamilyCollectionTId = selections.AssetFamilyCollectionId,
                };

                var queryResult = await GetAndThrowIfError(request, requestType: RequestType.Files);

                // A null Rows becomes an empty list, so the loop below does not run and the status
                // is built with two empty lists.
                var allUnexpectedAssets = queryResult.Rows ?? new List<PhysicalInventoryAuditAsset>();
                var validAssets = new List<AuditAssetInfo>();
                var invalidAssets = new List<AuditAssetInfo>();

                // Rows with no product code, or with a null TId, all collapse into one group with
                // id 0. For rows with codes 5, 5, 7 and null, the loop runs three times, for 5, 7
                // and 0.
                foreach (var assetProductCodeReference in allUnexpectedAssets.Select(aa => aa.ProductCode).DistinctBy(pc => pc?.TId ?? 0))
                {
                    var productCodeId = assetProductCodeReference?.TId ?? 0;
                    // Every row is scanned again for each distinct code, so the cost grows as rows
                    // times distinct codes. The lazy sequence is enumerated once, by the AddRange
                    // below.
                    var assetsForProductCode = allUnexpectedAssets.Where(aa => (aa.ProductCode?.TId ?? 0) == productCodeId);
                    // Id 0 is looked up like any other id, and a null result sends that group to
                    // the invalid list.
                    var productCode = productCodeRepository.Get(productCodeId);

                    if (productCode != null)
                    {
                        validAssets.AddRange(assetsForProductCode.Select(aa => MapOne(aa, productCode)));
                    }
                    else
                    {
                        // The placeholder keeps the server's id, uses MId as its name and carries
                        // a localized description explaining why it is invalid. Its assets are
                        // mapped with HasInvalidProductCode set.
                        var invalidProductCode = new ProductCode
                        {
                            Id = productCodeId,
                            Name = assetProductCodeReference?.MId,
                            Description = Localization.LocalizableStrings.NotValidForPhysicalInventoryAudits
                        };

                        invalidAssets.AddRange(assetsForProductCode.Select(aa => MapOne(aa, invalidProductCode, true)));
                    }
                }

                var response = new ApiResponse<PhysicalInventoryAuditStatusInfo>
                {
                    Data = new PhysicalInventoryAuditStatusInfo(selections, validAssets, invalidAssets)
                };

                return response;
            });
        }

        /// <summary>
        /// ExpectedQuantity is 1 when Expected is true or null, and 0 only when it is explicitly
        /// false. FoundQuantity is copied unchanged from the row's Quantity.
        /// </summary>
        private static AuditAssetInfo MapOne(PhysicalInventoryAuditAsset auditAsset, ProductCode productCode, bool hasInvalidProductCode = false)
        {
            return new AuditAssetInfo
            {
                AssetId = auditAsset.AssetId,
                CrossRef = auditAsset.CrossRef,
                HasInvalidProductCode = hasInvalidProductCode,
                ProductCode = productCode,
                ExpectedQuantity = auditAsset.Expected != false ? 1 : 0,
                FoundQuantity = auditAsset.Quantity,
                TrackNum = auditAsset.TrackNum,
            };
        }

        /// <summary>
        /// fetchContainerChildren is forwarded as IncludeContainerChildren. Any error from the call
        /// is turned into an ApiResponse by ExecuteApiAndWrapErrors rather than thrown to the
        /// caller.
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> ValidateAssetByTag(PhysicalInventoryAuditSelections selections, string tag, bool fetchContainerChildren)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var validateAssetRequest = new ValidateAssetByTagForPhysicalInventory
                {
                    UseStateTId = selections.InventoryUseStateId,
                    AssetFamilyCollectionTId = selections.AssetFamilyCollectionId,
                    AssetFamilyTId = selections.AssetFamilyId,
                    LocationTId = selections.LocationId,
                    Tag = tag,
                    IncludeContainerChildren = fetchContainerChildren,
                };

                var queryResult = await GetAndThrowIfError<AssetQueryResult>(validateAssetRequest);

                return assetQueryResultMapper.MapAssetQueryResult(queryResult, false);
            });
        }

        /// <summary>
        /// Differs from ValidateAssetByTag only in the request type and in sending the serial
        /// number instead of the tag.
        /// </summary>
        public async Task<ApiResponse<List<AssetSearchResult>>> ValidateAssetBySerial(PhysicalInventoryAuditSelections selections, string serialNumber, bool fetchContainerChildren)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var validateAssetRequest = new ValidateAssetBySerialForPhysicalInventory
                {
                    UseStateTId = selections.InventoryUseStateId,
                    AssetFamilyCollectionTId = selections.AssetFamilyCollectionId,
                    AssetFamilyTId = selections.AssetFamilyId,
                    LocationTId = selections.LocationId,
                    SerialNumber = serialNumber,
                    IncludeContainerChildren = fetchContainerChildren,
                };

                var queryResult = await GetAndThrowIfError<AssetQueryResult>(validateAssetRequest);

                return assetQueryResultMapper.MapAssetQueryResult(queryResult, false);
            });
        }

        /// <summary>
        /// Unlike the other public methods, this one is not wrapped in ExecuteApiAndWrapErrors, so
        /// whatever PostAndThrowIfError raises reaches the caller.
        /// </summary>
        public async Task CreatePhysicalInventoryAudit(PhysicalInventoryAction action, int locationId)
        {
            int? assetFamilyId = null;
            int? assetFamilyCollectionId = null;

            // The family id is sent only for CycleByAssetFamily and the collection id only for
            // CycleByAssetFamilyCollection. Any other audit type, or missing action data, leaves
            // both null.
            if (action.PhysicalInventoryAuditType == PhysicalInventoryAuditType.CycleByAssetFamily)
            {
                assetFamilyId = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily)?.Id;
            }

            if (action.PhysicalInventoryAuditType == PhysicalInventoryAuditType.CycleByAssetFamilyCollection)
            {
                assetFamilyCollectionId = action.GetActionData<AssetFamilyCollection>(ActionDataType.AssetFamilyCollection)?.Id;
            }

            // The action must carry an inventory use state whose ItemId has a value. Each entered
            // asset sends its AssetId only when it is positive, otherwise null, and
            // IsProductCodeSystemAssigned is true under the same condition.
            var createPhysicalInventoryAuditRecord = new CreatePhysicalInventoryAuditRecord
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                LocationTId = locationId,
                UseStateTId = action.InventoryUseState.ItemId.Value,
                AssetFamilyTId = assetFamilyId,
                AssetFamilyCollectionTId = assetFamilyCollectionId,
                Assets = new PhysicalInventoryAuditEnteredAssetCollection
                {
                    Tagged = action.Assets
                        .Select(ae => new PhysicalInventoryAuditEnteredAsset
                        {
                            TId = ae.AssetId > 0 ? ae.AssetId : null,
                            Tag = ConvertToTag(ae.Tag),
                            SerialNumber = ae.SerialNumber,
                            TimeEntered = ae.EnteredAt,
                            Geolocation = ae.Geolocation.ConvertForApi(),
                            ProductCode = GetProductCode(ae),
                            IsProductCodeSystemAssigned = ae?.AssetId > 0,
                        })
                        .ToList()
                },
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi(),
            };

            await PostAndThrowIfError(createPhysicalInventoryAuditRecord, true, true);
        }

        /// <summary>
        /// Returns null when the entry, its product code or that code's Id is null; otherwise it
        /// returns a request carrying only the product code's id.
        /// </summary>
        private static ProductCodeCreateRequest GetProductCode(AssetEntry ae)
        {
            return ae?.ProductCode?.Id is not { } id
                ? null
                : new ProductCodeCreateRequest { TId = ae.ProductCode.Id };
        }
    }
}
