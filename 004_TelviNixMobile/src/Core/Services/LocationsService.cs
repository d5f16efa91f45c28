/*
 * Turns app actions (locate, truck unload, sort trip) into REST request models and sends them, and
 * wraps the trip queries and trip-pick calls a sort workflow uses. The record methods
 * (CreateLocateRecord, UnloadTruck, CreateSortTripRecord) call PostAndThrowIfError directly, so
 * their exceptions reach the caller. The query and pick methods run their work in a lambda passed
 * to ExecuteApiAndWrapErrors and hand back an ApiResponse. The locate and unload request builders
 * are public, so a request can be built without sending it. The pick, validate and cancel calls
 * take the location from the session's DefaultLocationTId; the other calls take it as a parameter.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Models;
using LocateAction = TelviNix.Mobile.UI.Actions.LocateAction;
using LocateAsset = TelviNix.RestApi.Interface.Models.LocateContainerAsset;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Services
{
	public class LocationsService : BaseService
	{

		#region synchronous services
	
		/// <summary>
		/// Builds the request first, then posts it; nothing here catches a failure from the post.
		/// </summary>
		public async Task CreateLocateRecord(LocateAction action)
		{
			var request = CreateLocateRecordRequest(action);
			await PostAndThrowIfError<RecordSyncResponse>(request);
		}

		/// <summary>
		/// Requires the action to hold Location data, because destinationLocation.TId is read
		/// without a null check. Assets, NotScannedAssets and HardGoods use ?., so a null
		/// collection is sent as a null list rather than an empty one. Containers and Geolocations
		/// are not guarded.
		/// </summary>
		public CreateLocateRecordByTId CreateLocateRecordRequest(LocateAction action)
		{
			var destinationLocation = action.GetActionData<Location>(ActionDataType.Location);
			var useState = action.GetActionData<UseState>(ActionDataType.UseState);

			// A tagged entry with AssetId 0 or below is sent with TId null, leaving only Tag and
			// SerialNumber to identify it; AssetId 15 is sent as 15. A not-scanned entry with no
			// ProductCode is sent with ProductCodeTId 0.
			var request = new CreateLocateRecordByTId
			{
				UserEntryStartDate = action.Started,
				UserEntryEndDate = action.Effective,
				Assets = new LocateEnteredAssetCollection()
				{
					Tagged = action.Assets?.Select(ae => new LocateEnteredAsset
					{
						TId = ae.AssetId > 0 ? ae.AssetId : null,
						Tag = ConvertToTag(ae.Tag),
						SerialNumber = ae.SerialNumber,
						TimeEntered = ae.EnteredAt,
						Geolocation = ae.Geolocation.ConvertForApi()
					}).ToList(),
					NotScanned = action.NotScannedAssets?.Select(ns => new LocateNotScannedAsset
					{
						Quantity = ns.Quantity,
						ProductCodeTId = ns.ProductCode?.Id ?? 0,
						Geolocation = ns.Geolocation.ConvertForApi()
					}).ToList()
				},
				HardGoods = action.HardGoods?.Select(hg => new LocateHardGood
				{
					OrderItemOwnerFlagTId = hg.OrderItemOwnerFlagId,
					ProductCodeTId = hg.HardGoodProductCodeId,
					Quantity = hg.Quantity,
					Geolocation = hg.Geolocation.ConvertForApi()
				}).ToList(),
				Containers = action.Containers.Select(MapContainer).ToList(),
				LocationTId = destinationLocation.TId,
				UseState = GetUseState(useState),
				DynamicFormEntries = GetDynamicFormEntries(action),
				Geolocations = action.Geolocations.ConvertForApi()
			};

			return request;
		}

		/// <summary>
		/// Missing asset ids become 0 through GetValueOrDefault, for the container itself and for
		/// each asset inside it. The three inner collections are enumerated without null checks, so
		/// each must be non-null.
		/// </summary>
		private LocateContainer MapContainer(ContainerEntry containerEntry)
		{
			return new LocateContainer()
			{
				TId = containerEntry.Container.Id,
				AssetId = containerEntry.AssetId.GetValueOrDefault(),
				ContainerAssets = containerEntry.AssetsInContainer.Select(ast => new LocateAsset()
				{
					TId = ast.AssetId.GetValueOrDefault()
				}).ToList(),
				ContainerNotScannedAssets = containerEntry.NotScannedAssetsInContainer.Select(ns =>
					new LocateContainerNotScannedAsset()
					{
						ProductCodeTId = ns.ProductCode?.Id ?? 0,
						Quantity = ns.Quantity
					}).ToList(),
				ContainerHardGoods = containerEntry.HardGoodsInContainer.Select(hg =>
					new LocateContainerHardGood()
					{
						ProductCodeTId = hg.HardGoodProductCodeId,
						Quantity = hg.Quantity
					}).ToList()
			};
		}

		private LocateUseState GetUseState(UseState useState)
		{
			// With no use state the request says NoChange. Otherwise the Id is cast straight to
			// LocateUseState, so Id 2 becomes (LocateUseState)2. The local ids must match the API
			// enum's numeric values.
			return useState == null ? LocateUseState.NoChange : (LocateUseState)useState.Id;
		}

		public async Task UnloadTruck(UnloadTruckAction action)
		{
			var request = CreateUnloadTruckRequest(action);
			await PostAndThrowIfError<TAResponse>(request);
		}

		/// <summary>
		/// Unlike the locate request, action.Assets is not null-guarded here. Not-scanned and
		/// hard-good entries are sent only after ConsolidateNotScanneds and ConsolidateHardGoods
		/// combine them with the action's LotNumberQuantities data. Each mapped entry carries the
		/// LotNumber from those results.
		/// </summary>
		public TruckUnload CreateUnloadTruckRequest(UnloadTruckAction action)
		{
			var location = action.GetActionData<Location>(ActionDataType.Location);
			// This value is read without a null check and passed to both consolidation calls as it
			// is.
			var lotNumberQuantities = action.GetActionData<List<ActionLotQuantities>>(ActionDataType.LotNumberQuantities);

			var notScannedAssets = ConsolidateNotScanneds(lotNumberQuantities, action.NotScannedAssets);
			var hardGoodAssets = ConsolidateHardGoods(lotNumberQuantities, action.HardGoods);

			var request = new TruckUnload
			{
				UserEntryStartDate = action.Started,
				UserEntryEndDate = action.Effective,
				LocationTId = location.TId,
				TruckTId = action.Truck.TId,
				Assets = new TruckEnteredAssetCollection()
				{
					Tagged = action.Assets.Select(ae => new TruckEnteredAsset
					{
						TId = ae.AssetId > 0 ? ae.AssetId : null,
						Tag = ConvertToTag(ae.Tag),
						SerialNumber = ae.SerialNumber,
						TimeEntered = ae.EnteredAt,
						Geolocation = ae.Geolocation.ConvertForApi()
					}).ToList(),
					NotScanned = notScannedAssets.Select(ns => new TruckEnteredNotScannedAsset
					{
						Quantity = ns.Quantity,
						ProductCodeTId = ns.ProductCode?.Id ?? 0,
						Geolocation = ns.Geolocation.ConvertForApi(),
						LotNumber = ns.LotNumber
					}).ToList(),
				},
				HardGoods = hardGoodAssets.Select(hg =>
					new TruckHardGood
					{
						Quantity = hg.Quantity,
						ProductCodeTId = hg.HardGoodProductCodeId,
						Geolocation = hg.Geolocation.ConvertForApi(),
						LotNumber = hg.LotNumber
					}).ToList(),
							DynamicFormEntries = GetDynamicFormEntries(action),
							Geolocations = action.Geolocations.ConvertForApi()
			};

			return request;
		}

		/// <summary>
		/// Data is a deferred LINQ Select over response.Rows. MapTripResult runs each time a caller
		/// enumerates it, not when this method returns.
		/// </summary>
		public async Task<ApiResponse<IEnumerable<Trip>>> GetTripsForLocation(int locationId, bool includeLoadTruckInfo)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var tripsForLocation = new TripsForLocation
				{
					LocationTId = locationId,
					IncludeLoadTruckInfo = includeLoadTruckInfo
				};

				var response = await GetAndThrowIfError(tripsForLocation);

				return new ApiResponse<IEnumerable<Trip>>
				{
					Data = response.Rows.Select(MapTripResult)
				};
			});
		}

		/// <summary>
		/// Same shape as GetTripsForLocation, but the request takes only a location and uses a
		/// different request type.
		/// </summary>
		public async Task<ApiResponse<IEnumerable<Trip>>> GetTripsForBranchTransferSend(int locationId)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var tripsForBranchTransferSend = new TripsForBranchTransferSend
				{
					LocationTId = locationId
				};

				var response = await GetAndThrowIfError(tripsForBranchTransferSend);

				return new ApiResponse<IEnumerable<Trip>>
				{
					Data = response.Rows.Select(MapTripResult)
				};
			});
		}

		public async Task<ApiResponse<IEnumerable<Trip>>> GetTripsForBranchTransferReceive(int locationId)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var tripsForBranchTransferReceive = new TripsForBranchTransferReceive
				{
					LocationTId = locationId
				};

				var response = await GetAndThrowIfError(tripsForBranchTransferReceive);

				return new ApiResponse<IEnumerable<Trip>>
				{
					Data = response.Rows.Select(MapTripResult)
				};
			});
		}

		/// <summary>
		/// Copies only trip number, truck id, truck name and loaded flag; any other response fields
		/// are dropped.
		/// </summary>
		private Trip MapTripResult(TripResponse tripResponse)
		{
			return new Trip
			{
				TripNumber = tripResponse.TripNumber,
				TruckId = tripResponse.TruckTId,
				TruckName = tripResponse.TruckName,
				IsTripLoaded = tripResponse.IsTripLoaded
			};
		}

		public async Task<ApiResponse<TripDetails>> GetTripDetails(int locationId, string tripNumber, SortTripGroupingMode groupingMode)
		{
			// The device config is resolved before ExecuteApiAndWrapErrors is entered. A failure
			// here therefore throws from this method instead of coming back in the ApiResponse.
			var config = IoC.Resolve<IDeviceConfigManager>().Current;

			return await ExecuteApiAndWrapErrors(async () =>
			{
				// Invoice information for future deliveries is never requested. GroupByOrder is
				// true only for SortTripGroupingMode.ByOrder, and every other mode sends false.
				var request = new TripDetailsRequest
				{
					LocationTId = locationId,
					TripNumber = tripNumber,
					CheckForFutureDelivery = config.CheckForFutureDeliveriesForSortTrip,
					IncludeInvoiceInformationForFutureDelivery = false,
					GroupByOrder = groupingMode == SortTripGroupingMode.ByOrder
				};

				var response = await GetAndThrowIfError(request);

				return new ApiResponse<TripDetails>
				{
					Data = response
				};
			});
		}

		public async Task<ApiResponse<List<AssetSearchResult>>> ValidateAssetForTrip(SortTripAction action, string tag)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				// DefaultLocationTId.Value throws InvalidOperationException when the session has
				// no default location. That happens inside the wrapped lambda.
				var request = new ValidateAssetForTrip
				{
					LocationTId = PreferencesManager.AuthenticationSession.DefaultLocationTId.Value,
					TripNumber = action.TripNumber,
					Tag = tag
				};

				var result = await GetAndThrowIfError(request);

				// result.ProductCode is dereferenced directly, so the response must include it.
				// Null alerts become an empty list, so callers can always iterate AssetAlerts.
				var assetSearchResult = new AssetSearchResult
				{
					TId = result.AssetTId,
					IsContainer = result.IsContainer,
					ProductCodeId = result.ProductCode.TId,
					SerialNumber = result.SerialNumber,
					Tag = result.Tag,
					AssetAlerts = result.Alerts?.Select(MapAlertFrom).ToList() ??
					              new List<AssetAlert>()
				};

				// The single validated asset is returned in a one-element list to match the result
				// type of the other asset calls.
				return new ApiResponse<List<AssetSearchResult>>()
				{
					Data = new List<AssetSearchResult>() { assetSearchResult }
				};
			});
		}

		public async Task<ApiResponse<List<AssetSearchResult>>> PickAssetForTrip(SortTripAction action, string tag)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				// This pick call is a POST and asks for alerts, whereas validation is a GET. Only
				// this path fills ReservedForTripNumbers from the response.
				var request = new PickAssetForTripRequest
				{
					LocationTId = PreferencesManager.AuthenticationSession.DefaultLocationTId.Value,
					TripNumber = action.TripNumber,
					Tag = tag,
					IncludeAssetAlerts = true
				};

				var result = await PostAndThrowIfError(request);

				var assetSearchResult = new AssetSearchResult
				{
					TId = result.AssetTId,
					ProductCodeId = result.ProductCode.TId,
					IsContainer = result.IsContainer,
					SerialNumber = result.SerialNumber,
					Tag = result.Tag,
					AssetAlerts = result.Alerts?.Select(MapAlertFrom).ToList() ??
					              new List<AssetAlert>(),
					ReservedForTripNumbers = result.ReservedOnTrips
				};

				return new ApiResponse<List<AssetSearchResult>>()
				{
					Data = new List<AssetSearchResult>() { assetSearchResult }
				};
			});
		}

		/// <summary>
		/// Static mapping shared by validate and pick, used for each alert in the response.
		/// </summary>
		private static AssetAlert MapAlertFrom(TripAssetAlert assetAlert)
		{
			return new AssetAlert
			{
				AssetId = assetAlert.AssetTId,
				Tag = assetAlert.Tag,
				SerialNumber = assetAlert.SerialNumber,
				AlertText = assetAlert.AlertText
			};
		}

		public async Task<ApiResponse> DeleteAssetFromTrip(string tripNumber, string tag)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				// Identifies the picked asset by tag, trip number and the session's default
				// location. On success the caller gets an empty ApiResponse.
				var request = new PickAssetForTripCancelRequest
				{
					LocationTId = PreferencesManager.AuthenticationSession.DefaultLocationTId.Value,
					TripNumber = tripNumber,
					Tag = tag
				};

				await DeleteAndThrowIfError(request);
				return new ApiResponse();
			});
		}

		public async Task<ApiResponse> PickNotScannedForTrip(string tripNumber, int productCodeId, int quantity, List<LotNumberWithQuantity> lotNumbers)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				// The product code is sent as a bare reference holding only its id. lotNumbers
				// passes through LotNumberWithQuantity.MapToApi before sending.
				var request = new PickNotScannedForTripRequest
				{
					LocationTId = PreferencesManager.AuthenticationSession.DefaultLocationTId.Value,
					TripNumber = tripNumber,
					ProductCode = new ProductCodeReference { TId = productCodeId },
					Quantity = quantity,
					LotNumbers = LotNumberWithQuantity.MapToApi(lotNumbers)
				};

				await PostAndThrowIfError(request);
				return new ApiResponse();
			});
		}

		public async Task<ApiResponse> PickHardGoodForTrip(string tripNumber, int hardGoodProductCodeId, decimal quantity, List<LotNumberWithDecimalQuantity> lotNumbers)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				// Mirrors PickNotScannedForTrip, but the quantity is a decimal and lot numbers use
				// the decimal-quantity mapping.
				var request = new PickHardGoodForTripRequest()
				{
					LocationTId = PreferencesManager.AuthenticationSession.DefaultLocationTId.Value,
					TripNumber = tripNumber,
					ProductCode = new HardGoodProductCodeReference { TId = hardGoodProductCodeId },
					Quantity = quantity,
					LotNumbers = LotNumberWithDecimalQuantity.MapToApi(lotNumbers),
				};

				await PostAndThrowIfError(request);
				return new ApiResponse();
			});
		}

		public async Task<ApiResponse> SetNextDeliveryCounter(int locationId)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var getRequest = new GetNextDeliveryCounterRequest
				{
					LocationTId = locationId
				};

				// The fetched counter is not returned to the caller. Its ToString() text is stored
				// in the custom info repository, keyed by location and
				// CustomInfo.KnownTypes.DeliveryCounter.
				var nextDeliveryCounter = await GetAndThrowIfError(getRequest);

				var repo = IoC.Resolve<ICustomInfoRepository>();
				repo.SetValue(locationId, CustomInfo.KnownTypes.DeliveryCounter, nextDeliveryCounter.ToString());

				return new ApiResponse();
			});
		}

		public async Task<ApiResponse<SortedTripDetails>> GetSortedTripDetails(int locationId, string tripNumber)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				// Asset alerts are always requested for sorted trip details.
				var request = new SortedTripDetailsRequest
				{
					LocationTId = locationId,
					TripNumber = tripNumber,
					IncludeAssetAlerts = true
				};

				var response = await GetAndThrowIfError(request);

				return new ApiResponse<SortedTripDetails>
				{
					Data = response
				};
			});
		}

		public async Task CreateSortTripRecord(SortTripAction action, int locationId)
		{
			// The action's Effective time is sent as the close date. Product-code and hard-good
			// reason codes are merged into one list by MapReasonCodes.
			var request = new CreateSortTripRecord
			{
				CloseDate = action.Effective,
				TripNumber = action.TripNumber,
				LocationTId = locationId,
				DifferenceReasonCodes = MapReasonCodes(action.ProductCodeReasonCodes, action.HardGoodReasonCodes),
				Geolocations = action.Geolocations.ConvertForApi()
			};

			// Not wrapped, so a failed post throws to the caller as in the other record methods.
			await PostAndThrowIfError<TAResponse>(request);
		}

		public async Task<ApiResponse> UpdateTripAssets(List<TripDetailsAsset> assets, int locationId, string tripNumber)
		{
			// The request is built before ExecuteApiAndWrapErrors is entered, so a null assets
			// list throws from this method. Only ProductCodeStatus and Tag are sent for each
			// asset.
			var request = new UpdateTripLoadAssetsRequest
			{
				TripNumber = tripNumber,
				LocationTId = locationId,
				TripLoadAssets = assets
					.Select(a =>
					new TripLoadAsset
					{
						ProductCodeStatus = a.ProductCodeStatus,
						Tag = a.Tag
					}).ToList()
			};
			// Returns an empty ApiResponse once the post completes without throwing.
			return await ExecuteApiAndWrapErrors(async () =>
			{
				await PostAndThrowIfError(request);
				return new ApiResponse();
			});
		}
		#endregion
	}
}
