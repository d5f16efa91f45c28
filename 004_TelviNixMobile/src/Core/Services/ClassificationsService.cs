/*
 * Fetches product code data from the API for a given product code, location or holder. Each method
 * builds a request object from its arguments, sends it through GetAndThrowIfError inside a lambda
 * passed to ExecuteApiAndWrapErrors, and returns the result as the Data of an ApiResponse.
 */
using System;
using System.Threading.Tasks;
using DynamicExpresso;
using Newtonsoft.Json;
using ServiceStack;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.Mobile.Core.Services
{
    public class ClassificationsService : BaseService
    {
        public async Task<ApiResponse<ProductCodeExpirationResult>> GetProductCodeExpiration(int productCodeId, int locationId)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                // The location id is nested inside its own ProductCodeExpirationLocation object,
                // not set as a flat field beside the product code id.
                var request = new ProductCodeExpiration { TId = productCodeId, Location = new ProductCodeExpirationLocation { TId = locationId } };
                var response =  await GetAndThrowIfError(request);
                return new ApiResponse<ProductCodeExpirationResult> { Data = response };
            });
        }
        
        public async Task<ApiResponse<AllTypeProductCodesResult>> GetUsedProductCodesByHolder(int holderId, bool excludeEmptyProductCodes)
        {
            return await ExecuteApiAndWrapErrors(async () =>
            {
                var request = new UsedProductCodesByHolder { HolderId = holderId, ExcludeEmptyProductCodes = excludeEmptyProductCodes };
                // Unlike the expiration lookup, this call passes an explicit flag and
                // RequestType.ShortGet instead of the defaults.
                var response =  await GetAndThrowIfError(request, true, RequestType.ShortGet);
                return new ApiResponse<AllTypeProductCodesResult> { Data = response };
            });
        }
    }
}
