/*
 * Looks up lot and fill-record data through REST API requests, posts print and reprint records for
 * lot labels, and checks whether a lot number is in use. Each request runs inside the inherited
 * ExecuteApiAndWrapErrors, which returns an ApiResponse holding either data or error fields. Asset
 * family and rack values in results are matched against local repositories, by description and
 * name or by id. The device configuration decides which label types are kept, and the preferences
 * session supplies the print location sent with each print record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.Request;
using TelviNix.RestApi.Interface.Models.References;
using ServiceStack;
using AssetFamily = TelviNix.Mobile.Models.AssetFamily;
using Rack = TelviNix.Mobile.Models.Rack;
using ExistingLocationIdentity = TelviNix.RestApi.Interface.Models.References.ExistingLocationIdentity;
using AssetReference = TelviNix.RestApi.Interface.Models.References.AssetReference;

namespace TelviNix.Mobile.Core.Services
{
	public class LotsService : BaseService
	{
		private readonly DeviceConfig deviceConfig;
		private readonly IPreferencesManager preferencesManager;
		private readonly AssetFamilyRepository assetFamilyRepository;
        private readonly RackRepository rackRepository;

		/// <summary>
		/// All four dependencies are resolved from the IoC container here, so it must be set up
		/// before the service is constructed.
		/// </summary>
		public LotsService()
		{
			assetFamilyRepository = IoC.Resolve<AssetFamilyRepository>();
			deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
			preferencesManager = IoC.Resolve<IPreferencesManager>();
			rackRepository = IoC.Resolve<RackRepository>();
		}

		/// <summary>
		/// Looks up the lot by asset tag and keeps the server's ramp-lot flag as returned.
		/// </summary>
		public async Task<ApiResponse<LotLabelDetails>> GetLotInformationFor(string tagValue)
		{
			return await GetLotInformationFor(new LotLabelsForAssetRequest { AssetTag = tagValue }, false);
		}

		/// <summary>
		/// Looks up by ramp lot number, so the shared overload is told to force IsRampLot to true
		/// on the result.
		/// </summary>
		public async Task<ApiResponse<LotLabelDetails>> GetLotLabelInformationForRampLot(string lotNumber)
		{
			return await GetLotInformationFor(new LotLabelsForRampLotRequest { LotNumber = lotNumber }, true);
		}

		/// <summary>
		/// Fetches the label result, drops label types the device has no ZPL template for, maps the
		/// rest to LotLabelDetails, and applies the ramp-lot override.
		/// </summary>
		private async Task<ApiResponse<LotLabelDetails>> GetLotInformationFor(IReturn<LotLabelsResult> request, bool isAlwaysRampLot)
		{
			var response = await ExecuteApiAndWrapErrors(async () =>
			{
				var lotLabelsResult = await GetAndThrowIfError(request);
				return new ApiResponse<LotLabelsResult>
				{
					Data = lotLabelsResult
				};
			}, true);
			// The wrapped response carries a different Data type, so its error fields are copied
			// one by one into a new LotLabelDetails response.
			if (response.IsInvalid)
			{
				return new ApiResponse<LotLabelDetails>
				{
					IsInvalid = true,
					ErrorMsg = response.ErrorMsg,
					ErrorCode = response.ErrorCode,
					HasSeverErrorMessage = response.HasSeverErrorMessage
				};
			}

			//remove rack/asset family labels that are not configured
			var results = response.Data;
			if (deviceConfig.RackLabelZPL.IsEmpty())
			{
				var toRemove = results.PrintableLabels.Where(l => l.LabelType == LabelType.Rack);
				// Except also yields distinct elements, so repeated entries among the remaining
				// labels that compare equal are collapsed as well.
				results.PrintableLabels = results.PrintableLabels.Except(toRemove).ToList();
			}
			if (deviceConfig.AssetFamilyLabelZPL.IsEmpty())
			{
				var toRemove = results.PrintableLabels.Where(l => l.LabelType == LabelType.AssetFamily);
				results.PrintableLabels = results.PrintableLabels.Except(toRemove).ToList();
			}
			
			var details = response.Map(ToPrintableLotDetails);
			if (isAlwaysRampLot)
			{
				details.Data.IsRampLot = true;
			}
			return details;
		}
		
		/// <summary>
		/// A null result maps to null; otherwise asset family and rack are resolved locally by
		/// description and name rather than by id.
		/// </summary>
		private LotLabelDetails ToPrintableLotDetails(LotLabelsResult result)
		{
			if (result == null)
			{
				return null;
			}

			var assetFamily = assetFamilyRepository.GetByDescription(result.AssetFamilyDescription);
			var rack = rackRepository.GetByName(result.RackName);
			var labelQuantities = result.PrintableLabels.ToPrintableLabelQuantities();

			return new LotLabelDetails
			{
				AssetFamily = assetFamily,
				CreatedDate = result.CreatedDate,
				IsRampLot = result.IsRampLot,
				LotNumber = result.LotNumber,
				PrintableLabelQuantities = labelQuantities,
				Rack = rack
			};
		}

		/// <summary>
		/// Only labels with a positive product code id and a positive print quantity are sent; for
		/// example print quantities 2, 0 and 3 produce two printed products.
		/// </summary>
		public async Task<ApiResponse> CreatePrintLotLabelsRecord(PrintLotLabelsAction action)
		{
			var printedProducts = action.PrintableLabelQuantities
				.Where(l => l.LabelData.ProductCodeId > 0 && l.PrintQuantity > 0)
				.Select(label => new RestApi.Interface.Models.PrintedLotProduct
				{
					PrintQuantity = label.PrintQuantity,
					ProductCode = new ProductCodeExistsRequest
					{
						TId = label.LabelData.ProductCodeId
					}
				})
				.ToList();

			return await CreatePrintLotLabelsRecord(action.SelectedLot?.LotNumber, printedProducts);
		}

		/// <summary>
		/// Every product in the fill record is sent unfiltered, with its asset count as the print
		/// quantity; a product holding 4 assets gives PrintQuantity 4.
		/// </summary>
		public async Task<ApiResponse> CreatePrintLotLabelsRecord(PrintAllLotLabelsAction action)
		{
            var printedProducts = action.SelectedFillRecord.Products
              .Select(product => new RestApi.Interface.Models.PrintedLotProduct
              {
                  PrintQuantity = product.Assets.Count,
                  ProductCode = new ProductCodeExistsRequest
                  {
                      TId = product.ProductCodeId
                  }
              })
              .ToList();

            return await CreatePrintLotLabelsRecord(action.SelectedFillRecord?.LotNumber, printedProducts);
        }

		/// <summary>
		/// An empty product list returns an empty ApiResponse without calling the API.
		/// </summary>
		private async Task<ApiResponse> CreatePrintLotLabelsRecord(string lotNumber, List<TelviNix.RestApi.Interface.Models.PrintedLotProduct> printedProducts)
		{
			if (printedProducts.None())
			{
				return new ApiResponse();
			}
			// Start and end dates both take the current UTC time, and the print location falls
			// back to TId 0 when there is no authentication session.
			var request = new LotPrintedRequest()
			{
				PrintedProducts = printedProducts,
				UserEntryStartDate = DateTime.UtcNow,
				UserEntryEndDate = DateTime.UtcNow,
				RampLot = lotNumber,
				PrintLocation = new ExistingLocationIdentity() { TId = preferencesManager?.AuthenticationSession?.DefaultLocationTId ?? 0 }
			};
			
			var response = await ExecuteApiAndWrapErrors(async () =>
			{
				await PostAndThrowIfError(request); //record response not used.
				return new ApiResponse();
			}, false);
			return response;
		}

		/// <summary>
		/// Posts a reprint record from ReprintQuantity rather than PrintQuantity, and carries each
		/// label's reprint reason and details when one is set.
		/// </summary>
		public async Task<ApiResponse> CreateReprintLotLabelsRecords(PrintLotLabelsAction action)
		{
			var quantities = action.PrintableLabelQuantities
				.Where(l => l.LabelData.ProductCodeId > 0 && l.ReprintQuantity > 0)
				.ToArray();
			// Filtering happens before this check, so labels with nothing to reprint never reach
			// the request and an all-zero selection makes no API call.
			if (quantities.None())
			{
				return new ApiResponse();
			}
			var printedProducts = quantities
				.Select(labelQuantity => new RestApi.Interface.Models.PrintedLotProduct
				{
					PrintQuantity = labelQuantity.ReprintQuantity,
					ProductCode = new ProductCodeExistsRequest
					{
						TId = labelQuantity.LabelData.ProductCodeId
					},
					Reason = labelQuantity.ReprintReason?.Reason,
					OtherReason = labelQuantity.ReprintReason?.Details
				})
				.ToList();
			var request = new LotReprintedRequest()
			{
				PrintedProducts = printedProducts,
				UserEntryStartDate = DateTime.UtcNow,
				UserEntryEndDate = DateTime.UtcNow,
				RampLot = action.SelectedLot?.LotNumber,
				PrintLocation = new ExistingLocationIdentity() { TId = preferencesManager?.AuthenticationSession?.DefaultLocationTId ?? 0 }
			};

			var response = await ExecuteApiAndWrapErrors(async () =>
			{
				await PostAndThrowIfError(request); //record response not used.
				return new ApiResponse();
			}, false);
			return response;
		}

		/// <summary>
		/// Lists lots available for label printing and resolves each row's asset family and rack
		/// ids against the local repositories.
		/// </summary>
		public async Task<ApiResponse<List<PrintableLot>>> GetPrintableLots()
		{
			var response = await ExecuteApiAndWrapErrors(async () =>
			{
				var queryResult = await GetAndThrowIfError(new LotsForLabelPrintingRequest());
				// A missing result or missing rows returns a response with no Data instead of an
				// empty list.
				if (queryResult?.Rows == null)
				{
					return new ApiResponse<List<PrintableLot>>();
				}
				return new ApiResponse<List<PrintableLot>>
				{
					Data = queryResult.Rows.Select(plr => new PrintableLot
					{
						AssetFamily = GetAssetFamilyFor(plr.AssetFamilyTId),
						CreatedDate = plr.CreatedDate,
						LotNumber = plr.LotNumber,
						Rack = GetRackFor(plr.RackTId),
						AssetQuantity = plr.AssetQuantity,
						PrintedLabelQuantity = plr.PrintedLabelQuantity
					}).ToList()
				};
			}, false);
			return response;
		}

		/// <summary>
		/// Asks the server whether the lot number is in use and wraps the raw result in an
		/// InUseResponse.
		/// </summary>
		public async Task<ApiResponse<InUseResponse>> IsLotInUse(string lotNumber)
		{
			var response = await ExecuteApiAndWrapErrors(async () =>
			{
				var request = new LotInUseRequest
				{
					LotNumber = lotNumber
				};
				var inUse = await GetAndThrowIfError(request);
				return new ApiResponse<InUseResponse>
				{
					Data = new InUseResponse(inUse)
				};
			}, false);
			return response;
		}

		/// <summary>
		/// A null id returns null without touching the repository; GetRackFor below follows the
		/// same rule.
		/// </summary>
		private AssetFamily GetAssetFamilyFor(int? assetFamilyId)
		{
			if (!assetFamilyId.HasValue)
			{
				return null;
			}
			return assetFamilyRepository.Get(assetFamilyId.Value);
		}

		private Rack GetRackFor(int? rackId)
		{
			if (!rackId.HasValue)
			{
				return null;
			}
			return rackRepository.Get(rackId.Value);
		}

		/// <summary>
		/// Fetches the fill record for an asset tag together with its products, assets and custom
		/// fill fields.
		/// </summary>
		public async Task<ApiResponse<LotLabelFillRecordDetails>> GetFillRecordFor(string tagValue)
		{
			var response = await ExecuteApiAndWrapErrors(async () =>
			{
				var request = new AllLotLabelsForFillRequest { AssetTag = tagValue };
				var result = await GetAndThrowIfError(request);
				// A result without a lot number is treated as no fill record, giving a response
				// whose Data is left unset.
				if (result.LotNumber.DoesNotHaveValue())
				{
					return new ApiResponse<LotLabelFillRecordDetails>();
				}

				return new ApiResponse<LotLabelFillRecordDetails>
				{
					Data = MapPrintableFillRecordFrom(result),
				};
			}, true);
			return response;
		}

		private static LotLabelFillRecordDetails MapPrintableFillRecordFrom(AllLotLabelsForFillResponse response)
		{
			var products = response
				.ProductCodeDetails
				.Select(MapProductDetails)
				.ToList();

			// Custom values are keyed by FormFieldTId, so two entries with the same field id make
			// ToDictionary throw an ArgumentException.
			var customData = response
				.CustomRecordData
				.ToDictionary(rd => rd.FormFieldTId, MapCustomRecordDataDisplayValue);

			return new LotLabelFillRecordDetails
			{
				AssetFamilyId = response.AssetFamilyTId,
				FillRecordUserName = response.FilledByUserName,
				LocationStr = response.LocationStr,
				LotCreationDate = response.LotCreationDate,
				LotNumber = response.LotNumber,
				ProductionDate = response.ProductionDate,
				CustomFillData = customData,
				Products = products
			};
		}

		private static LotLabelProductDetails MapProductDetails(LotLabelProductCodeDetails productCodeDetails)
		{
			var assetDetails = productCodeDetails.Assets
				.Select(MapAssetDetails)
				.ToList();

			return new LotLabelProductDetails
			{
				Assets = assetDetails,
				ExpirationDate = productCodeDetails.ExpirationDate,
				ProductCodeId = productCodeDetails.ProductCodeId,
				ProductCodeName = productCodeDetails.ProductCodeName,
				ProductCodeDescription = productCodeDetails.ProductDescription,
				Volume = productCodeDetails.Volume,
				VolumeUnitOfMeasure = productCodeDetails.VolumeUnitOfMeasure
			};
		}

		/// <summary>
		/// Appends the unit after a space when one is present, so Value "12" with unit "kg" becomes
		/// "12 kg"; otherwise the bare value is returned.
		/// </summary>
		private static string MapCustomRecordDataDisplayValue(CustomRecordData recordData)
		{
			if (recordData.UnitOfMeasureName.HasValue())
			{
				return recordData.Value + " " + recordData.UnitOfMeasureName;
			}
			return recordData.Value;
		}

		/// <summary>
		/// Only the tag and serial number of each asset reference are carried over into the label
		/// details.
		/// </summary>
		private static LotLabelAssetDetails MapAssetDetails(AssetReference asset)
		{
			return new LotLabelAssetDetails
			{
				TagValue = asset.Tag,
				SerialNumber = asset.SerialNumber
			};
		}
	}
}
