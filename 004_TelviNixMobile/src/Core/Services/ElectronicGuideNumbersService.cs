/*
 * Requests electronic guide numbers for assets returned on a trip order. One call submits the
 * request and the other fetches its outcome. Both build their request from the same criteria
 * fields and run inside ExecuteApiAndWrapErrors, which receives any exception thrown by
 * PostAndThrowIfError or GetAndThrowIfError. MapResponse reduces the fetched API response to one
 * of four outcomes.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models.ElectronicGuideNumbers;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Core.Services
{
	public class ElectronicGuideNumbersService : BaseService
	{
		public async Task<ApiResponse> RequestGuideNumberForReturnedAssets(GuideNumberCriteria criteria)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var request = new ElectronicGuideNumberForReturnsRequest
				{
					TripNumber = criteria.TripNumber,
					OrderNumber = criteria.OrderNumber,
					CompanyOwnedAssetCount = criteria.ExcessCompanyOwnedReturnedAssetCount,
					CustomerOwnedAssetCount = criteria.CustomerOwnedReturnedAssetCount
				};

				await PostAndThrowIfError(request);
				// An empty ApiResponse signals that the post completed without throwing.
				return new ApiResponse();
			});
		}

		public async Task<ApiResponse<GuideNumberRequestResponse>> GetGuideNumberRequestResponse(GuideNumberCriteria criteria)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var request = new GetElectronicGuideNumberForReturns
				{
					TripNumber = criteria.TripNumber,
					OrderNumber = criteria.OrderNumber,
					CompanyOwnedAssetCount = criteria.ExcessCompanyOwnedReturnedAssetCount,
					CustomerOwnedAssetCount = criteria.CustomerOwnedReturnedAssetCount
				};

				var response = MapResponse(await GetAndThrowIfError<ElectronicGuideNumberForReturnsResponse>(request));
				return new ApiResponse<GuideNumberRequestResponse>
				{
					Data = response
				};
			});
		}

		private static GuideNumberRequestResponse MapResponse(ElectronicGuideNumberForReturnsResponse response)
		{
			// Checks run in priority order, so a failed request wins over every other flag: a
			// response that has failed and also requires contingency maps to RequestHasFailed.
			if (response.RequestHasFailed)
				return GuideNumberRequestResponse.RequestHasFailed();

			if (response.IsRequestFulfilled.IsFalse())
				return GuideNumberRequestResponse.RequestIsNotFulfilled();

			if (response.IsContingencyRequired)
				return GuideNumberRequestResponse.ContingencyRequiredResponse();

			// Reached only when the request has not failed, is fulfilled and needs no contingency.
			return GuideNumberRequestResponse.GuideNumberReceivedResponse(response.ElectronicGuideNumber);
		}
	}
}
