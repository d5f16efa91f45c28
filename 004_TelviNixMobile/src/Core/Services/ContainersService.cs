/*
 * Turns completed container actions into server API requests and sends them, and also runs the
 * live calls made while a container is being sorted. The record methods build an add-container,
 * simple-sort-for-delivery, close-container, empty-container or record-materials request and post
 * it; an API error surfaces as an exception from the inherited post helper. The sort-time methods
 * wrap each request in ExecuteApiAndWrapErrors and return an ApiResponse to the caller.
 * Throughout, an asset id of zero or less is sent as null so the server assigns the identity, and
 * most requests take their location from the session's default location.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

using TelviNix.RestApi.Interface.Models;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;


namespace TelviNix.Mobile.Core.Services
{
	/// <summary>
	/// Request helpers, GetDynamicFormEntries, GetKeyFieldsFor, ConvertToTag and PreferencesManager
	/// are called unqualified and none is declared here, so they come through the KeyFieldService
	/// base chain.
	/// </summary>
	public class ContainersService : KeyFieldService
	{
		/// <summary>
		/// Passes null for custom properties, so every asset in the posted request has a null
		/// CustomProperties.
		/// </summary>
		public async Task CreateAddContainerRecord(AddContainerAction action, int locationId)
		{
			var request = CreateAddContainerRequest(action, locationId, null);

			await PostAndThrowIfError(request);
		}

		/// <summary>
		/// The key-field values from GetKeyFieldsFor become one list, and that same list instance
		/// is assigned to every asset in the request.
		/// </summary>
		public async Task CreateAddContainerRecord(AddContainerWithKeyFieldsAction action, int locationId)
		{
			var keyFieldValues = GetKeyFieldsFor(action);
			var request = CreateAddContainerRequest(action, locationId, keyFieldValues);

			await PostAndThrowIfError(request);
		}

		/// <summary>
		/// Builds one AddNewEnteredAsset per entry in action.Assets. All of them share the action's
		/// owner holder, ownership, product code, and the asset type taken from that product code.
		/// Ownership and product code are dereferenced without a null check, so the action must
		/// carry both; the owner holder is optional.
		/// </summary>
		private AddNewContainers CreateAddContainerRequest(PersistedAction action, int locationId, List<CustomAssetProperty> customProperties)
		{
			// The null-conditional makes a missing owner holder a null OwnerHolderId rather than
			// an error.
			int? ownerHolderId = action.GetActionData<Holder>(ActionDataType.OwnerHolder)?.TId;
			var ownership = action.GetActionData<Ownership>(ActionDataType.Ownership);
			var productCode = action.GetActionData<ProductCode>(ActionDataType.ProductCode);

			var fields = GetDynamicFormEntries(action);

			// For example, an entry with AssetId 57 is sent with TId 57, while an entry with
			// AssetId 0 is sent with TId null.
			var request = new AddNewContainers
			{
				UserEntryStartDate = action.Started,
				UserEntryEndDate = action.Effective,
				Containers = new AddAssetEnteredAssetCollection
				{
					Tagged = action.Assets.Select(ae => new AddNewEnteredAsset
					{
						// 0 is a NULL before usage of server identity when creating records
						TId = ae.AssetId > 0 ? ae.AssetId : null,
						Tag = ConvertToTag(ae.Tag),
						SerialNumber = ae.SerialNumber,
						OwnerHolderId = ownerHolderId,
						Ownership = new OwnershipExistsRequest { TId = ownership.Id },
						ProductCode = new ProductCodeExistsRequest { TId = productCode.Id },
						AssetType = new AssetTypeExistsRequest { TId = productCode.AssetTypeId },
						TimeEntered = ae.EnteredAt,
						Geolocation = ae.Geolocation.ConvertForApi(),
                        CustomProperties = customProperties
					}).ToList()
				},
				Location = new ExistingLocationIdentity { TId = locationId },
				DynamicFormEntries = fields,
				Geolocations = action.Geolocations.ConvertForApi()
			};

			return request;
		}

		/// <summary>
		/// Builds the delivery sort request with the public builder below and posts it.
		/// </summary>
		public async Task CreateSimpleSortContainerForDeliveryRecord(SimpleSortContainerForDeliveryAction action)
		{
			var request = CreateSimpleSortContainerForDeliveryRequest(action);

			await PostAndThrowIfError(request);
		}

		/// <summary>
		/// The container is reported once, in Container. It is kept out of Assets.Tagged by
		/// skipping ContainerEntry items, so it is not also listed as its own content.
		/// DefaultLocationTId is an int? read with .Value, so this throws InvalidOperationException
		/// when the session has no default location.
		/// </summary>
		public SortContainerRecordSaveRequest CreateSimpleSortContainerForDeliveryRequest(SimpleSortContainerForDeliveryAction action)
		{
			var fields = GetDynamicFormEntries(action);

			var request = new SortContainerRecordSaveRequest
			{
				SortType = SortContainerTypes.Delivery,
				UserEntryStartDate = action.Started,
				UserEntryEndDate = action.Effective,
				Location = new ExistingLocationIdentity { TId = PreferencesManager.AuthenticationSession.DefaultLocationTId.Value },
				Container = new SortContainerEnteredContainer
				{
					TId = action.Container.AssetId > 0 ? action.Container.AssetId : null,
					ContainerId = action.Container.Container.Id,
					Tag = ConvertToTag(action.Container.Tag),
					SerialNumber = action.Container.SerialNumber,
					TimeEntered = action.Container.EnteredAt,
					Geolocation = action.Container.Geolocation.ConvertForApi()
				},
				Assets = new SortContainerEnteredAssetCollection
				{
					Tagged = action.Assets.Where(ae => !(ae is ContainerEntry)).Select(ae => new SortContainerEnteredAsset
					{
						// 0 is a NULL before usage of server identity when creating records
						TId = ae.AssetId > 0 ? ae.AssetId : null,
						Tag = ConvertToTag(ae.Tag),
						SerialNumber = ae.SerialNumber,
						TimeEntered = ae.EnteredAt,
						Geolocation = ae.Geolocation.ConvertForApi()
					}).ToList(),
					NotScanned = action.NotScannedAssets.Select(ns => new SortContainerNotScannedAsset
					{
						ProductCode = new ProductCodeExistsRequest { TId = ns.ProductCode.Id },
						Quantity = ns.Quantity,
						Geolocation = ns.Geolocation.ConvertForApi()
					}).ToList()
				},
				HardGoods = action.HardGoods.Select(hg => new SortContainerHardGood
				{
					ProductCode = new HardGoodProductCodeExistsRequest { TId = hg.HardGoodProductCodeId },
					Quantity = hg.Quantity,
					Geolocation = hg.Geolocation.ConvertForApi()
				}).ToList(),
				DynamicFormEntries = fields,
				Geolocations = action.Geolocations.ConvertForApi()
			};

			return request;
		}

		/// <summary>
		/// customAssetInfo is copied with ToList, so a null array throws ArgumentNullException
		/// before anything is posted. Apart from that, this is the generic close request plus the
		/// contained-asset custom info.
		/// </summary>
		internal async Task CreateSortContainerRecord(SortContainerForFillingAction sortContainerForFillingAction, CustomProperty[] customAssetInfo)
		{
			var request = BuildSaveRequest(sortContainerForFillingAction);
			request.CustomAssetInfoForContainedAssets = customAssetInfo.ToList();
			await PostAndThrowIfError(request);
		}

		/// <summary>
		/// Shares BuildSaveRequest with the filling overload but attaches no custom asset info.
		/// </summary>
		public async Task CreateSortContainerRecord(BaseSortContainerAction action)
		{
			await PostAndThrowIfError(BuildSaveRequest(action));
		}

		/// <summary>
		/// The container is identified to the server by its tag value and the action id. When
		/// RecordMaterials is null, the null-conditional leaves Materials null instead of sending
		/// an empty array.
		/// </summary>
		public CloseContainerRequest BuildSaveRequest(BaseSortContainerAction action)
		{
			var request = new CloseContainerRequest
			{
				CloseDate = action.Effective,
				ActionTId = action.ActionId,
				ContainerTag = action.Container.TagValueOrDefault(),
				DynamicFormEntries = GetDynamicFormEntries(action),
				Geolocations = action.Geolocations.ConvertForApi(),
				Materials = action.RecordMaterials?.Select(r => new Material
				{
					LotNumber = r.LotNumber,
					MaterialCodeId = r.MaterialCodeId,
					QuantityDelivered = r.DeliveredQuantity,
					QuantityRequested = r.RequestedQuantity,
					QuantityAdditional = r.AdditionalQuantity,
					QuantityReturned = r.ReturnedQuantity,
					QuantityUsed = r.UsedQuantity,
					QuantityDestroyed = r.DestroyedQuantity
				}).ToArray()
			};

			return request;
		}

		/// <summary>
		/// Asset alerts are always requested. The two optional flags default to false and are
		/// passed through unchanged.
		/// </summary>
		public async Task<ApiResponse<SortContainerResult>> GetContainerForSort(int actionId, string tag, int locationId, bool includeChildren = false, bool skipStoringStateOnServer = false)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var request = new SortContainerRequest { ActionTId = actionId, LocationTId = locationId, ContainerTag = tag, IncludeChildren = includeChildren, IncludeAssetAlerts = true, SkipStoringStateOnServer = skipStoringStateOnServer };
				var result = await GetAndThrowIfError(request);

				return new ApiResponse<SortContainerResult>
				{
					Data = result
				};
			});
		}

		/// <summary>
		/// This is the only call in this class that passes false as the second argument to
		/// ExecuteApiAndWrapErrors; every other wrapped call uses that parameter's default.
		/// </summary>
		public async Task<ApiResponse<ContainerMaterialsResult>> GetMaterialsForContainer(int containerTId)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var request = new MaterialsForContainerRequest { ContainerTId = containerTId };
				var result = await GetAndThrowIfError(request);

				return new ApiResponse<ContainerMaterialsResult>
				{
					Data = result
				};
			}, false);
		}

		/// <summary>
		/// Like GetContainerForSort, but it sends no location and has no skip-state flag; alerts
		/// are still always requested.
		/// </summary>
		public async Task<ApiResponse<ContainerResult>> GetContainerForAction(int actionId, string tag, bool includeChildren)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var request = new ContainerRequest { ActionTId = actionId, ContainerTag = tag, IncludeChildren = includeChildren, IncludeAssetAlerts = true };
				var result = await GetAndThrowIfError(request);

				return new ApiResponse<ContainerResult>
				{
					Data = result
				};
			});
		}

		/// <summary>
		/// Posts a single asset tag against the action and the container's tag, using the default
		/// location, so DefaultLocationTId must have a value. The single result is returned as a
		/// one-element list.
		/// </summary>
		public async Task<ApiResponse<List<AssetSearchResult>>> AddAssetToContainerSort(BaseSortContainerAction action, string assetTag, bool confirmMove = false)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var request = new AddAssetToContainerSortRequest
				{
					ActionTId = action.ActionId,
					LocationTId = PreferencesManager.AuthenticationSession.DefaultLocationTId.Value,
					AssetTag = assetTag,
					ContainerTag = action.Container.TagValueOrDefault(),
					ConfirmMove = confirmMove,
					IncludeAssetAlerts = true
				};

				var result = await PostAndThrowIfError(request);

				// ProductCode and Alerts are dereferenced directly and must be present in the
				// result; Ownership may be null, giving a null OwnershipId.
				var assetResult = new AssetSearchResult
				{
					TId = result.AssetTId,
					ProductCodeId = result.ProductCode.TId,
					OwnershipId = result.Ownership?.TId,
					SerialNumber = result.SerialNumber,
					Tag = result.Tag,
					ServerFlag = GetServerFlag(result),
					IsContainer = result.IsSwitchingContainer,
					AssetAlerts = result.Alerts.Select(MapAlertFrom).ToList(),
                    UseStateId = result.UseStateId
				};

				var response = new List<AssetSearchResult>
				{
					assetResult
				};

				return new ApiResponse<List<AssetSearchResult>>
				{
					Data = response
				};
			});
		}

		/// <summary>
		/// Copies the identifying fields and text of a server alert into the mobile AssetAlert
		/// model.
		/// </summary>
		private AssetAlert MapAlertFrom(SortContainerAssetAlert assetAlert)
		{
			return new AssetAlert
			{
				AssetId = assetAlert.AssetTId,
				Tag = assetAlert.Tag,
				SerialNumber = assetAlert.SerialNumber,
				AlertText = assetAlert.AlertText
			};
		}

		/// <summary>
		/// Move confirmation is checked first. A result with both AssetNeedsMoveConfirmation and
		/// IsSwitchingContainer set therefore yields SortContainerAssetConfirmMove, and None is
		/// returned only when neither is set.
		/// </summary>
		private ServerFlag GetServerFlag(SortContainerAssetResult result)
		{
			if (result.AssetNeedsMoveConfirmation)
			{
				return ServerFlag.SortContainerAssetConfirmMove;
			}
			else if (result.IsSwitchingContainer)
			{
				return ServerFlag.SortContainerConfirmContainerSwitch;
			}
			else
				return ServerFlag.None;
		}

		/// <summary>
		/// Untagged assets are added by product code and count against the container tag. Unlike
		/// the add-asset request, no action id is sent.
		/// </summary>
		public async Task<ApiResponse> AddNotScannedAssetToContainerSort(BaseSortContainerAction action, int productCodeId, int quantity)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var request = new AddNotScannedToContainerSortRequest
				{
					LocationTId = PreferencesManager.AuthenticationSession.DefaultLocationTId.Value,
					ProductCode = new ProductCodeReference { TId = productCodeId },
					ContainerTag = action.Container.TagValueOrDefault(),
					Quantity = quantity
				};

				await PostAndThrowIfError(request);

				return new ApiResponse();
			});
		}

		/// <summary>
		/// Same shape as the not-scanned call, but it uses a hard-good product code and a decimal
		/// quantity, so fractional amounts pass through.
		/// </summary>
		public async Task<ApiResponse> AddHardGoodToContainerSort(BaseSortContainerAction action, int hardGoodProductCodeId, decimal quantity)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var request = new AddHardGoodToContainerSortRequest
				{
					LocationTId = PreferencesManager.AuthenticationSession.DefaultLocationTId.Value,
					ProductCode = new HardGoodProductCodeReference { TId = hardGoodProductCodeId },
					ContainerTag = action.Container.TagValueOrDefault(),
					Quantity = quantity
				};

				await PostAndThrowIfError(request);

				return new ApiResponse();
			});
		}

		/// <summary>
		/// Uses the delete helper rather than a post. The asset is matched by its tag within the
		/// container identified by the action's container tag.
		/// </summary>
		public async Task<ApiResponse> RemoveAssetFromContainerSort(BaseSortContainerAction action, string assetTag)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var request = new RemoveAssetFromContainerSortRequest
				{
					LocationTId = PreferencesManager.AuthenticationSession.DefaultLocationTId.Value,
					AssetTag = assetTag,
					ContainerTag = action.Container.TagValueOrDefault(),
				};

				await DeleteAndThrowIfError(request);

				return new ApiResponse();
			});
		}

		/// <summary>
		/// Only the action id and the container tag are sent. It accepts any IEnterContainerAction,
		/// not only sort actions.
		/// </summary>
		public async Task<ApiResponse> RestartContainer(IEnterContainerAction action)
		{
			return await ExecuteApiAndWrapErrors(async () =>
			{
				var request = new RestartContainerRequest
				{
					ActionTId = action.ActionId,
					ContainerTag = action.Container.TagValueOrDefault(),
				};

				await PostAndThrowIfError(request);

				return new ApiResponse();
			});
		}

		/// <summary>
		/// Each emptied container is sent with both its asset id (null when zero or less) and its
		/// container id. Unlike the other methods, the location falls back to 0 when preferences,
		/// the session or the default location is missing, instead of throwing.
		/// </summary>
		public async Task EmptyContainer(EmptyContainerAction action)
		{
			var request = new CreateEmptyContainerRecord
			{
				UserEntryStartDate = action.Started,
				UserEntryEndDate = action.Effective,
				Containers = new ContainerCollection
				{
					Tagged = action.Containers.Select(c => new EnteredContainer
					{
						Tag = ConvertToTag(c.Tag),
						TimeEntered = c.EnteredAt,
						Geolocation = c.Geolocation.ConvertForApi(),
						AssetTId = c.AssetId > 0 ? c.AssetId : null,
						ContainerTId = c.ContainerId
					}).ToList()
				},
				DynamicFormEntries = GetDynamicFormEntries(action),
				Geolocations = action.Geolocations.ConvertForApi(),
				Location = new ExistingLocationIdentity { TId = PreferencesManager?.AuthenticationSession?.DefaultLocationTId ?? 0 }
			};

			await PostAndThrowIfError(request);
		}

		/// <summary>
		/// RecordMaterials is projected without a null check here, so the action must carry a
		/// materials list. This differs from BuildSaveRequest, which tolerates a null list.
		/// </summary>
		public async Task CreateRecordMaterialRecord(RecordMaterialsAction action)
		{
			var request = new CreateRecordMaterialsRecord
			{
				UserEntryStartDate = action.Started,
				UserEntryEndDate = action.Effective,
				Container = new EnteredContainer
				{
					Tag = ConvertToTag(action.Container.Tag),
					TimeEntered = action.Container.EnteredAt,
					Geolocation = action.Container.Geolocation.ConvertForApi(),
                    AssetTId = action.Container.AssetId > 0 ? action.Container.AssetId : null,
                    ContainerTId = action.Container.ContainerId
                },
				Materials = action.RecordMaterials.Select(r => new Material
				{
					LotNumber = r.LotNumber,
					MaterialCodeId = r.MaterialCodeId,
					QuantityDelivered = r.DeliveredQuantity,
					QuantityRequested = r.RequestedQuantity,
					QuantityAdditional = r.AdditionalQuantity,
					QuantityReturned = r.ReturnedQuantity,
					QuantityUsed = r.UsedQuantity,
					QuantityDestroyed = r.DestroyedQuantity
				}).ToArray(),
				DynamicFormEntries = GetDynamicFormEntries(action),
				Geolocations = action.Geolocations.ConvertForApi()
			};

			await PostAndThrowIfError(request);
		}
	}
}
