/*
 * Sends customer audits and field-of-truck asset moves to the API, and reads back product
 * balances, audit status and audit metadata for customer holders. The write methods turn an
 * action's assets, geolocations, dynamic form entries and holder selections into request objects
 * and post them with PostAndThrowIfError. Most read methods run their GET inside
 * ExecuteApiAndWrapErrors and map the result into an ApiResponse. Audit status also checks each
 * returned product code against the local product code repository. Rows whose code is not found
 * there get a placeholder product code and are kept apart from the reconciled rows.
 */
using System.Net;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.Request;
using ServiceStack;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Actions.FOT;
using static TelviNix.Mobile.Extensions.Domain.GeolocationExtensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Core.Services;

public class CustomersService : BaseService, ICustomersService
{
    /// <summary>
    /// Both dependencies are resolved from IoC when the service is constructed and are shared by
    /// every call on this instance.
    /// </summary>
    private readonly IEventTracker eventTracker = IoC.Resolve<IEventTracker>();
    private readonly ProductCodeRepository productCodeRepository = IoC.Resolve<ProductCodeRepository>();
    /// <summary>
    /// Text searched for in a WebException message to tell a timeout apart from other web failures
    /// in GetCustomerAuditMetaDataForSelections.
    /// </summary>
    private const string TimeoutExceptionMessage = "timed out";


    #region Create Customer Audit

    public async Task CreateCustomerAudit(CustomerAuditAction action)
    {
        // Holder selections may be null; then both holder fields are sent as null and
        // AuditAllDepartments as false. A tagged asset's TId is sent only when AssetId is
        // positive, so an AssetId of 0 goes out as null.
        var holderSelections = action.HolderSelections;
        var request = new CreateCustomerAuditRecord
        {
            AuditName = action.GetActionData<string>(ActionDataType.CustomerAuditName),
            UserEntryStartDate = action.Started,
            UserEntryEndDate = action.Effective,
            Assets = new()
            {
                Tagged = action.Assets.Select(ae => new CustomerAuditEnteredAsset
                {
                    TId = ae.AssetId > 0 ? ae.AssetId : null,
                    Tag = ConvertToTag(ae.Tag),
                    SerialNumber = ae.SerialNumber,
                    TimeEntered = ae.EnteredAt,
                    Geolocation = ae.Geolocation.ConvertForApi(),
                    ProductCode = GetProductCode(ae.ProductCode)
                }).ToList(),

                NotScanned = action.NotScannedAssets.Select(notScanned => new CustomerAuditEnteredNotScannedAsset
                {
                    ProductCode = GetProductCode(notScanned.ProductCode),
                    Quantity = notScanned.Quantity,
                    Geolocation = notScanned.Geolocation.ConvertForApi()
                }).ToList()
            },
            DynamicFormEntries = GetDynamicFormEntries(action),
            Geolocations = action.Geolocations.ConvertForApi(),
            ParentHolderId = holderSelections?.ParentHolderId,
            AuditHolderIds = holderSelections?.AuditHolderIds,
            AuditAllDepartments = holderSelections?.IncludeAllDepartments ?? false,
            Signature = action.GetSignatureInformation(),
            FormattedPrintContent = GetFormattedPrintContent(action),
            ReceiptEmailAddress = action.ReceiptEmail
        };
        await PostAndThrowIfError(request);
    }

    /// <summary>
    /// A failure while building the text receipt is logged to the event tracker and yields null, so
    /// the audit is still posted, just without print content.
    /// </summary>
    private string GetFormattedPrintContent(CustomerAuditAction action)
    {
        try
        {
            return action.GetTextOnlyReceipt();
        }
        catch (Exception ex)
        {
            eventTracker.TrackException(ex);
            return null;
        }
    }

    /// <summary>
    /// Returns null when the product code or its Id is missing; otherwise the request carries only
    /// the id.
    /// </summary>
    private static ProductCodeCreateRequest GetProductCode(ProductCode productCode)
    {
        return productCode?.Id == null ? null : new ProductCodeCreateRequest
        {
            TId = productCode.Id
        };
    }
    #endregion

    /// <summary>
    /// The customer id is read from the Holder in the action data, so that entry must be present.
    /// Unlike audits, only tagged assets are sent, with no product codes and no not-scanned list.
    /// </summary>
    public async Task CreateAssetsMovedByFot(MoveAssetsAction action)
    {
        var request = new MoveAssetsByFOTRequest
        {
            CustomerTId = action.GetActionData<Holder>(ActionDataType.Holder).TId,
            UserEntryStartDate = action.Started,
            UserEntryEndDate = action.Effective,
            Assets = new()
            {
                Tagged = action.Assets.Select(ae => new MoveAssetsByFOTAsset
                {
                    Tag = ConvertToTag(ae.Tag),
                    SerialNumber = ae.SerialNumber,
                    TimeEntered = ae.EnteredAt,
                    Geolocation = ae.Geolocation.ConvertForApi()
                }).ToList()
            },
            DynamicFormEntries = GetDynamicFormEntries(action),
            Geolocations = action.Geolocations.ConvertForApi()
        };
        await PostAndThrowIfError(request);
    }

    public async Task<ApiResponse<List<ProductAtCustomerResult>>> GetProductsAtCustomer(string customerMId, bool getChildAssets)
    {
        return await ExecuteApiAndWrapErrors(async () =>
        {
            var request = new ProductBalancesByCustomer { CustomerMId = customerMId, IncludeChildAssets = getChildAssets };
            var result = await GetAndThrowIfError<ProductBalances>(request);
            return MapProductBalances(result);
        });
    }

    /// <summary>
    /// When the result or its Rows is null, Data is null rather than an empty list.
    /// </summary>
    private static ApiResponse<List<ProductAtCustomerResult>> MapProductBalances(ProductBalances result)
    {
        return new ApiResponse<List<ProductAtCustomerResult>>
        {
            Data = result?.Rows?.Select(r => new ProductAtCustomerResult
            {
                ProductCode = MapProduct(r.ProductCode),
                Quantity = r.Quantity
            }).ToList()
        };
    }

    /// <summary>
    /// The reference's fields are mapped crosswise: TId becomes Id, MId becomes Name, and the
    /// reference's Name becomes Description.
    /// </summary>
    private static ProductCode MapProduct(TelviNix.RestApi.Interface.Models.References.ProductCodeReference product)
    {
        return product.NullOr(p => new ProductCode
        {
            Id = p.TId,
            Name = p.MId,
            Description = p.Name
        });
    }

    #region Audit Status

    public async Task<ApiResponse<CustomerAuditStatusInfo>> GetAuditStatusFor(CustomerAuditHolderSelections holderSelections)
    {
        // Without a parent holder the request cannot be built, so an invalid response with a
        // localized message is returned and no API call is made.
        if (!holderSelections.ParentHolderId.HasValue)
        {
            return new ApiResponse<CustomerAuditStatusInfo>
            {
                IsInvalid = true,
                ErrorMsg = LocalizableStrings.GetAuditStatusNoParentHolderErrorMessage
            };
        }

        return await ExecuteApiAndWrapErrors(async () =>
        {
            // IncludeAllDepartments picks the all-departments endpoint, which needs only the
            // parent id; otherwise the selected audit holder ids are sent too.
            var queryResult = holderSelections.IncludeAllDepartments 
                ? await GetAuditStatusForAllDepartments(holderSelections.ParentHolderId.Value)
                : await GetAuditStatusForSelections(holderSelections);

            // A null Rows is treated as an empty list, so the result then holds two empty lists.
            var auditAssets = queryResult.Rows ?? [];
            var reconciledAssets = new List<AuditAssetInfo>();
            var notOnPickListAssets = new List<AuditAssetInfo>();

            // Rows are grouped by product code TId, and each distinct code is looked up locally
            // once. For rows with codes 5, 5 and 9, there are two lookups; if only 5 is known,
            // both of its rows are reconciled and the row with 9 goes to the not-on-pick-list
            // list. Output order follows each code's first appearance.
            foreach (var productCodeReference in auditAssets.Select(aa => aa.ProductCode).DistinctBy(pc => pc.TId))
            {
                var productCodeId = productCodeReference.TId;
                var productCodeAuditAssets = auditAssets.Where(aa => aa.ProductCode.TId == productCodeId);
                var productCode = productCodeRepository.Get(productCodeId);
                if (productCode != null)
                {
                    reconciledAssets.AddRange(productCodeAuditAssets.Select(aa => MapOne(aa, productCode)));
                }
                else
                {
                    // The placeholder keeps the server's id and MId and uses a localized
                    // description that marks the code as not valid for customer audits.
                    var invalidProductCode = new ProductCode
                    {
                        Id = productCodeId,
                        Name = productCodeReference.MId,
                        Description = LocalizableStrings.NotValidForCustomerAudits
                    };
                    notOnPickListAssets.AddRange(productCodeAuditAssets.Select(aa => MapOne(aa, invalidProductCode, true)));
                }
            }

            var data = new CustomerAuditStatusInfo(holderSelections, reconciledAssets, notOnPickListAssets, queryResult.AuditRecordIds);
            return new ApiResponse<CustomerAuditStatusInfo>
            {
                Data = data
            };
        });
    }

    private async Task<CustomerAuditQueryResult> GetAuditStatusForAllDepartments(int parentHolderId)
    {
        return await GetAndThrowIfError(new CustomerAuditForAllDepartmentsRequest
        {
            ParentCustomerTId = parentHolderId
        }, requestType: RequestType.Files);
    }

    /// <summary>
    /// Needs ParentHolderId to have a value; GetAuditStatusFor checks this before it gets here.
    /// </summary>
    private async Task<CustomerAuditQueryResult> GetAuditStatusForSelections(CustomerAuditHolderSelections holderSelections)
    {
        var request = new CustomerAuditRequest
        {
            ParentCustomerTId = holderSelections.ParentHolderId.Value,
            AuditCustomerTIds = holderSelections.AuditHolderIds
        };
        return await GetAndThrowIfError(request, requestType: RequestType.Files);
    }

    /// <summary>
    /// The server's Quantity becomes the expected quantity, and FoundQuantity is copied as is.
    /// </summary>
    private static AuditAssetInfo MapOne(CustomerAuditAsset auditAsset, ProductCode productCode, bool hasInvalidProductCode = false)
    {
        return new AuditAssetInfo
        {
            AssetId = auditAsset.AssetId,
            CrossRef = auditAsset.CrossRef,
            HasInvalidProductCode = hasInvalidProductCode,
            ProductCode = productCode,
            FoundQuantity = auditAsset.FoundQuantity,
            ExpectedQuantity = auditAsset.Quantity,
            TrackNum = auditAsset.TrackNum
        };
    }
    #endregion

    #region GetCustomerAuditMetadata

    /// <summary>
    /// ParentHolderId must have a value, or .Value throws InvalidOperationException, which the
    /// WebException catch does not handle.
    /// </summary>
    public async Task<CustomerAuditMetadata> GetCustomerAuditMetaDataForSelections(CustomerAuditHolderSelections holderSelections)
    {
        try
        {
            var request = new CustomerAuditMetadataRequest
            {
                ParentCustomerTId = holderSelections.ParentHolderId.Value,
                AuditCustomerTIds = holderSelections.AuditHolderIds
            };
            return await GetAndThrowIfError<CustomerAuditMetadata>(request, requestType: RequestType.Files);
        }
        catch (WebException ex)
        {
            // A timeout yields null so the caller can go on without metadata; any other
            // WebException is rethrown unchanged.
            if (ex.Message.Contains(TimeoutExceptionMessage))
            {
                return null;
            }

            throw;
        }
    }

    public async Task<CustomerAuditMetadata> GetCustomerAuditMetaDataForAllDepartments(CustomerAuditHolderSelections holderSelections)
    {
        var request = new CustomerAuditMetadataForAllDepartmentsRequest
        {
            ParentCustomerTId = holderSelections.ParentHolderId.Value
        };
        var response = await ExecuteApiAndWrapErrors(async () =>
        {
            return new ApiResponse<CustomerAuditMetadata>
            {
                Data = await GetAndThrowIfError<CustomerAuditMetadata>(request, requestType: RequestType.Files)
            };
        });

        // Any failure reported as an invalid response becomes null here, so callers cannot tell an
        // error from missing metadata.
        return response.IsInvalid ? null : response.Data;
    }
    #endregion

}
