/*
 * Builds maintenance and asset-intake requests from user actions and posts them, throwing if the
 * post reports an error. The public entry points for keyed-field, standard and unmake-pack actions
 * all lead to one private builder. That builder fills a CreateMaintenanceRecord from a location,
 * an optional customer, sub-action identities and the action's asset entries. The intake path
 * builds a CreateAssetIntakeRecord separately and takes its location from the signed-in user's
 * default location. For keyed-field actions the selected asset is added to the action before the
 * assets are mapped, so that entry is included in the posted request.
 */
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Extensions.Domain;
using System.Threading.Tasks;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using System.Collections.Generic;using System;using TelviNix.RestApi.Interface.Common;
using System.Linq;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Data.Repositories.Reference;
using ServiceStack;

namespace TelviNix.Mobile.Core.Services
{
    public class MaintenanceService : KeyFieldService
    {
	    private readonly ConfigRepository configRepository;
	    private readonly IPreferencesManager preferencesManager;
        private readonly LocationRepository locationRepository;

	    /// <summary>
	    /// Dependencies are resolved from the IoC container at construction, so the container must
	    /// be configured before this service is created.
	    /// </summary>
	    public MaintenanceService() {
		    configRepository = IoC.Resolve<ConfigRepository>();
		    preferencesManager = IoC.Resolve<IPreferencesManager>();
            locationRepository = IoC.Resolve<LocationRepository>();
        }

        public async Task CreateMaintenanceRecord(MaintenanceWithKeyFieldsAction action)
        {
            await CreateMaintenanceRecord(action,
                a =>
                {
                    // The transform runs after location, customer and sub-actions are read but
                    // before assets are mapped, so this entry ends up in the request's Tagged
                    // list. Its tag is scrubbed and marked as Scanned.
                    action.AddAsset(new AssetEntry
                    {
                        AssetId = action.SelectedAsset.TId,
                        Tag = new Tag
                        {
                            EntryMethod = EntryMethod.Scanned,
                            Value = action.SelectedAsset.Tag.ScrubAsTagNumber()
                        },
                        SerialNumber = action.SelectedAsset.SerialNumber,
                        EnteredAt = DateTime.UtcNow,
                        IsShip = true,
                        NewProductCode = action.SelectedAsset.NewProductCode
                    });
                });
        }

        public async Task CreateMaintenanceRecord(StandardMaintenanceAction action)
        {
            // The transform does nothing, so only the assets already on the action are sent.
            await CreateMaintenanceRecord(action, a => { });
        }

        public async Task CreateMaintenanceIntakeRecord(MaintenanceIntakeAction action)
        {
	        // Builds the request first, then posts it with PostAndThrowIfError, which raises on
	        // failure instead of returning a result.
	        var rq = CreateMaintenanceIntakeRequest(action);
	        await PostAndThrowIfError(rq);
        }

        public CreateAssetIntakeRecord CreateMaintenanceIntakeRequest(MaintenanceIntakeAction action) {
	        // Get current user's location for intake records
	        var locationId = preferencesManager.AuthenticationSession.DefaultLocationTId.GetValueOrDefault();
	        var location = locationRepository.GetLocation(locationId);

	        return new CreateAssetIntakeRecord {
		        UserEntryStartDate = action.Started,
		        UserEntryEndDate = action.Effective,
		        Location = new ExistingLocationIdentity {
			        TId = locationId,
			        MId = location?.MId
		        },
		        Customer = MapCustomer(action),
		        Notes = action.Notes,
		        Assets = new AssetCollection {
			        Tagged = [
				        new TaggedAsset {
					        // The serial number falls back to CurrentSerialNumber when the
					        // selected asset's serial is empty. The geolocation is the first
					        // converted entry, or null if the conversion yields null.
					        TId = action.SelectedAsset.TId,
					        Tag = GetTag(action),
					        TimeEntered = DateTime.UtcNow,
					        SerialNumber = action.SelectedAsset.SerialNumber.ToNullIfEmpty() ?? action.CurrentSerialNumber,
					        Geolocation = action.Geolocations.ConvertForApi()?.FirstOrDefault(),
				        }
			        ]
		        },
		        ServiceItems = GetServiceItems(action),
		        DynamicFormEntries = GetDynamicFormEntries(action),
		        MediaAssociationId = action.MediaAssociationId,
		        Geolocations = action.Geolocations.ConvertForApi()
	        };
        }

        /// <summary>
        /// Uses the selected asset's scrubbed tag, or CurrentTag's value if that tag is empty. If
        /// both are null or empty, it returns null so no tag is sent. A found tag is always marked
        /// Manual, whatever its source.
        /// </summary>
        private static ScannableValue GetTag(MaintenanceIntakeAction action) {
	        return (action.SelectedAsset.Tag.ScrubAsTagNumber().ToNullIfEmpty() ??
	                action.CurrentTag?.TagValueOrDefault()).ToNullIfEmpty() is { } tag
			        ? new ScannableValue
			        {
				        EntryMethod = ValueEntryMethod.Manual,
				        Value = tag
			        }
			        : null;
        }

        /// <summary>
        /// A positive TId takes precedence over MId. For example, a holder with TId 5 gives
        /// CustomerRequest{TId=5} even if it has an MId. It returns null when there is no holder,
        /// or when there is neither a positive TId nor an MId.
        /// </summary>
        private static CustomerRequest MapCustomer(IMaintenanceIntakeAction action) {
	        return action.Holder is not { } h ? null
		        : (h.TId > 0
			        ? new CustomerRequest {TId = h.TId}
			        : (h.MId.HasValue()
				        ? new CustomerRequest {MId = h.MId}
				        : null));
        }

        private List<AssetIntakeServiceItem> GetServiceItems(IMaintenanceIntakeAction action) {
	        // A null code list is treated as empty, so the result is an empty list, never null.
	        var serviceProductCodes = action.ServiceProductCodes ?? [];

	        // Create a list of AssetIntakeServiceItems from the selected service product codes
	        var serviceItems = new List<AssetIntakeServiceItem>();
	        foreach (var serviceProductCode in serviceProductCodes) {
		        // Each code becomes one item with quantity 1, so duplicate codes produce duplicate
		        // items. The geolocation is converted again on every pass.
		        var serviceItem = new AssetIntakeServiceItem {
			        ServiceProductCode = new ServiceProductCodeCreateRequest {
				        TId = serviceProductCode.Id
			        },
			        Quantity = 1, // Default quantity for service items is 1
			        ServiceNotes = string.Empty, // No service notes here, 'cause they're only available on the asset,
			        Geolocation = action.Geolocations.ConvertForApi()?.FirstOrDefault()
		        };
		        serviceItems.Add(serviceItem);
	        }

	        return serviceItems;
        }

        private async Task CreateMaintenanceRecord(BaseAction action, Action<BaseAction> transform)
        {
            // The decorator supplies the location, maintenance type and holder details read below.
            var decoratedAction = new MaintenanceActionDecorator(action);

            var location = decoratedAction.Location;

            // A customer is sent only for AtCustomer maintenance; every other type posts with no
            // customer.
            var customer = decoratedAction.MaintenanceType == MaintenanceActionType.AtCustomer
                ? ConvertHolder(decoratedAction.Holder, decoratedAction.KeyedInHolder)
                : null;

            var subActions = MapSubActions(action.SelectedSubActions);

            // Mutates the action in place, for example by appending an asset, just before the
            // final request reads action.Assets.
            transform(action);

            await CreateMaintenanceRecord(location, customer, subActions, action);
        }
        
        public async Task CreateMaintenanceRecord(UnmakePackAction action)
        {
	        // The user's working location takes precedence; the session's default location is used
	        // only when it is null.
	        var locationId = configRepository.GetUserDetails().WorkingLocationId ?? preferencesManager.AuthenticationSession.DefaultLocationTId;
			var location = locationRepository.GetLocation(locationId);

			// A single fixed sub-action identity is sent instead of the user's selected
			// sub-actions.
			var subActions = new[]
			{
				new SubActionIdentity { TId = 20 }
			};

            await CreateMaintenanceRecord(location, null, subActions, action);
		}

        private async Task CreateMaintenanceRecord(Location location,
            ScannableCustomerEntry customer,
            SubActionIdentity[] subActions,
            BaseAction action)
        {
	        // Key fields are computed once, and the same collection is attached to every asset
	        // entry below.
	        var customProperties = GetKeyFieldsFor(action);
            // A null location yields a null Location. An AssetId of 0 or less is sent as a null
            // TId, so the asset is identified by tag or serial instead.
            var request = new CreateMaintenanceRecord
            {
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Location = location.NullOr(l => new ExistingLocationIdentity {TId = l.TId}),
                Customer = customer,
                SubActions = subActions,
                Assets = new MaintenanceEnteredAssetCollection
                {
                    Tagged = action.Assets.Select(ae => new MaintenanceEnteredAsset
                    {
                        TId = ae.AssetId > 0 ? ae.AssetId : (int?) null,
                        Tag = ConvertToTag(ae.Tag),
                        SerialNumber = ae.SerialNumber,
                        TimeEntered = ae.EnteredAt,
                        Geolocation = ae.Geolocation.ConvertForApi(),
                        NewProductCodeTId = ae.NewProductCode?.Id,
                         CustomProperties = customProperties
                     }).ToList()
                },
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi()
            };

            await PostAndThrowIfError(request);
        }

		/// <summary>
		/// Uses the same TId-then-MId precedence as MapCustomer. The MId is wrapped in a
		/// ScannableValue whose entry method follows keyedIn: true gives Manual, false gives
		/// Scanned.
		/// </summary>
		private static ScannableCustomerEntry ConvertHolder(Holder holder, bool keyedIn)
        {
            if (holder == null)
                return null;

            if (holder.TId > 0)
                return new ScannableCustomerEntry { TId = holder.TId };

            // The double negation means this branch runs only when MId has a value.
            if (!holder.MId.DoesNotHaveValue())
                return new ScannableCustomerEntry
                {
					MId = new ScannableValue {
						Value = holder.MId,
						EntryMethod = keyedIn ? ValueEntryMethod.Manual : ValueEntryMethod.Scanned
					}
                };

            return null;
        }

        private static SubActionIdentity[] MapSubActions(List<SubAction> subActions)
        {
            // A null selection maps to an empty array, so SubActions is never null on this path.
            if (subActions == null)
            {
                return new SubActionIdentity[] { };
            }

            return subActions
                .Select(sa => new SubActionIdentity {TId = sa.Id})
                .ToArray();
        }

    }
}
