/*
 * Blocks a location-restricted client user from branch-transferring an asset to a destination
 * location with a Limited permission type. Each early check returns valid when its case does not
 * apply. Denial needs the BranchTransfer id, a delivery action flagged as a branch transfer, a
 * proposed asset that is not a ship, and a location-restricted session user. The destination is
 * found from the action's holder MId by delivery id, then loaded by its TId to read the permission
 * type.
 */
using TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Specifications
{
    public class BranchTransferLocationPermissionSpecification : ISpecification<EnteredAssetData>
    {
        private readonly BaseAction action;
        private readonly ILocationRepository locationRepository;
        private readonly IPreferencesManager preferencesManager;

        /// <summary>
        /// Each instance is bound to the one action passed here; the repositories come from the
        /// container.
        /// </summary>
        public BranchTransferLocationPermissionSpecification(BaseAction action)
        {
            this.action = action;
            locationRepository = IoC.Resolve<ILocationRepository>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
        }
        
        public ValidationResult IsSatisfiedBy(EnteredAssetData enteredAssetData)
        {
            if (action.ActionId != (int)ActionType.BranchTransfer)
                return ValidationResult.Valid();

            if (action is not BaseDeliveryAction deliveryAction)
                return ValidationResult.Valid();

            if (!deliveryAction.IsBranchTransfer)
                return ValidationResult.Valid();

            if (enteredAssetData.ProposedAsset.IsShip)
                return ValidationResult.Valid(); // A ship can be selected as a destination by a location restricted ClientUser.

            var authenticationSession = preferencesManager.AuthenticationSession;
            // The property pattern also matches a null session, which is treated as not
            // restricted.
            if (authenticationSession is not {UserType: UserType.LocationRestrictedClientUser})
                return ValidationResult.Valid(); // Not a location restricted ClientUser

            return HasSufficientBranchTransferPermissions(deliveryAction);
        }

        private ValidationResult HasSufficientBranchTransferPermissions(BaseDeliveryAction deliveryAction)
        {
            var destinationLocationId = GetDestinationLocationId(deliveryAction);
            // A missing holder, MId or location all count as valid, so permission is denied only
            // when a Limited location is actually found.
            if (destinationLocationId is null)
                return ValidationResult.Valid();

            var destinationLocation = locationRepository.GetLocation(destinationLocationId.Value);
            if (destinationLocation is null)
                return ValidationResult.Valid(); // Location should be in the repository.

            if (destinationLocation.PermissionType == LocationPermissionTypes.Limited)
                return ValidationResult.Invalid(LocalizableStrings
                    .BranchTransferLocPermissionDeniedErrorMessage);

            return ValidationResult.Valid();
        }

        private int? GetDestinationLocationId(BaseDeliveryAction deliveryAction)
        {
            var destinationHolder = deliveryAction.Holder;
            if (destinationHolder is null || destinationHolder.MId is null)
                return null;

            // The delivery-id lookup only yields the location's TId; GetLocation is then called
            // with it to get the record whose permission type is checked.
            var destinationLocation = locationRepository.GetByDeliveryId(destinationHolder.MId);
            return destinationLocation?.TId;
        }
    }
}
