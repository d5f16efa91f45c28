/*
 * Blocks delivery or branch transfer of an existing, non-empty asset whose expiration date falls
 * before a cut-off built from the current time and a per-product tolerance in months. Non-delivery
 * actions, devices whose config disables this check, and assets that need no check all pass. The
 * tolerance comes from the product code's custom info, of the transfer or delivery kind depending
 * on the action.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Specifications
{
    public class SafeAssetSpecification : ISafeAssetSpecification
    {
        readonly ICustomInfoRepository customInfoRepository;
        readonly DeviceConfig deviceConfig;
        readonly IUseStateRepository useStateRepository;

        public SafeAssetSpecification(IDeviceConfigManager deviceConfigManager, IUseStateRepository useStateRepository, ICustomInfoRepository customInfoRepository)
        {
            deviceConfig = deviceConfigManager.Current;
            this.useStateRepository = useStateRepository;
            this.customInfoRepository = customInfoRepository;
        }
        public bool IsSatisfiedBy(AssetEntry assetEntry, bool isShip, BaseAction action)
        {
            if(action is not BaseDeliveryAction)
            {
                return true;
            }

            if(!deviceConfig.ValidateGasExpirationDatesDuringDeliveryAndBranchTransfer)
            {
                return true;
            }

            if(!ValidationRequired(assetEntry, isShip))
            {
                return true;
            }

            // The tolerance is added as months, so -2 moves the cut-off two months before now and
            // an asset that expired one month ago still passes; with 0 the expiry must be no
            // earlier than now.
            var negativeTolerance = DateTime.Now.AddMonths(GetTolerance(assetEntry, action));

            return assetEntry.ExpDate switch
            {
                null => false,
                _ => negativeTolerance <= assetEntry.ExpDate
            };
        }

        int GetTolerance(AssetEntry assetEntry, BaseAction action)
        {
            var deliveryAction = action as BaseDeliveryAction;

            var isBranchTransfer = deliveryAction is { IsBranchTransfer: true };

            // default tolerance is -0
            var defaultTolerance = 0;
            // The transfer tolerance applies when deliveryType = TP, the delivery tolerance when deliveryType = VOL.
            var toleranceTypeId = isBranchTransfer
                ? CustomInfo.KnownTypes.ExpirationToleranceForTransfer
                : CustomInfo.KnownTypes.ExpirationToleranceForDelivery;
            // Without a product code there is no custom info to read, so the tolerance stays 0.
            var userCustomInfoItems = assetEntry.ProductCode == null ? new CustomInfo[0] : customInfoRepository
                .GetByItemIdAndTypeId(assetEntry.ProductCode.Id, toleranceTypeId).ToArray();

            if(userCustomInfoItems.Any())
            {
                // Only the first matching entry is used, and its Value must parse as an integer or
                // int.Parse throws.
                defaultTolerance = int.Parse(userCustomInfoItems.First().Value);
            }

            return defaultTolerance;
        }

        bool ValidationRequired(AssetEntry? assetEntry, bool isShip)
        {
            // Requires an existing asset (AssetId above zero), an expiry date later than
            // DateTime.MinValue, shipping either for this call or on the entry, and a non-empty
            // use state; a null ExpDate makes the comparison false, so such assets are not
            // checked.
            return assetEntry != null && (isShip || assetEntry.IsShip) && assetEntry.AssetId > 0 && assetEntry.ExpDate > DateTime.MinValue && !IsEmpty(assetEntry);
        }

        bool IsEmpty(AssetEntry assetEntry)
        {
            // An unknown UseStateId finds no state and counts as not empty; SingleOrDefault throws
            // if two states share the id.
            var useState = this.useStateRepository.GetAll().SingleOrDefault(us => us.Id == assetEntry.UseStateId);

            return useState is { IsEmpty: true };
        }
    }
}
