/*
 * Checks that a temporary tag of the TemporaryTagsForDotCylinders type is accepted by the ranged
 * track-number validator, given constraints built from the current action. Known assets, other
 * temporary tag types, and devices whose config disables range validation pass without any check.
 * The constraints pair an asset class chosen from the action id with the family ids allowed by the
 * action's chosen family, its product code or the asset's own product code. On failure the
 * validator's message is kept in ErrorMessage.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Specifications
{
    public class RangedTrackNumRuleSpecification
    {
        readonly IRangedTrackNumValidator rangedTrackNumValidator;
        readonly IAssetFamilyRepository assetFamilyRepository;
        readonly DeviceConfig deviceConfig;

        public RangedTrackNumRuleSpecification(IDeviceConfigManager deviceConfigManager, IRangedTrackNumValidator rangedTrackNumValidator, IAssetFamilyRepository assetFamilyRepository)
        {
            this.rangedTrackNumValidator = rangedTrackNumValidator;
            this.assetFamilyRepository = assetFamilyRepository;
            // The config is captured once at construction and read from this field afterwards.
            deviceConfig = deviceConfigManager.Current;
        }

        public bool IsSatisfiedBy(AssetEntry assetEntry)
        {
            if(RangeValidationIsDisabled || assetEntry.IsKnownAsset() || assetEntry.TemporaryTagType != TelviNix.Mobile.Models.TemporaryTagType.TemporaryTagsForDotCylinders)
            {
                return true;
            }

            var action = AppData.CurrentAction;
            var (isValid, errorMsg) = rangedTrackNumValidator.Validate(assetEntry.TagValueOrDefault(), GetConstraintsFor(action, assetEntry.ProductCode));

            if(isValid)
            {
                return true;
            }

            // Only written on failure; a passing call leaves the previous message in place.
            ErrorMessage = errorMsg;

            return false;
        }

        bool RangeValidationIsDisabled
        {
            get { return !deviceConfig.EnableTrackNumRangeValidation; }
        }

        RangedTrackNumConstraints GetConstraintsFor(BaseAction action, ProductCode? productCode)
        {
            // A null action makes the switch see null and fall to AssetClass.Any; AssetCylinder
            // requires Container, and both bundle actions require Bundle.
            var constraints = new RangedTrackNumConstraints
            {
                RequiredAssetClass = action?.ActionId switch
                {
                    ActionConstants.Asset or ActionConstants.AssetDot or ActionConstants.AssetSowGood => AssetClass.Cylinder,
                    ActionConstants.AssetCylinder => AssetClass.Container,
                    ActionConstants.AssetBundle or ActionConstants.AssetSwitchBundle => AssetClass.Bundle,
                    _ => AssetClass.Any
                },
                RequiredAssetFamilyIds = GetRequiredAssetFamilyIdsFor(action, productCode)
            };

            return constraints;
        }

        /// <summary>
        /// Family ids are limited only for the Asset and AssetSowGood actions. An empty array means
        /// no family constraint.
        /// </summary>
        int[] GetRequiredAssetFamilyIdsFor(BaseAction action, ProductCode assetProductCode)
        {
            if(action == null || action.ActionId.NotIn(new[] { ActionConstants.Asset, ActionConstants.AssetSowGood }))
            {
                return Array.Empty<int>();
            }

            // A family chosen in the action takes priority over any product code.
            var assetFamily = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily);

            if(assetFamily != null)
            {
                return new[] { assetFamily.Id };
            }

            // The action's product code takes priority over the asset's own; only when both are
            // null is no family constraint applied.
            var validProductCode = action.GetActionData<ProductCode>(ActionDataType.ProductCode) ?? assetProductCode;

            if(validProductCode == null)
            {
                return Array.Empty<int>();
            }

            var assetFamiliesForProductCode = assetFamilyRepository.GetByProductCode(validProductCode);

            // Null families are dropped, and a null repository result becomes an empty array,
            // meaning no family constraint.
            return assetFamiliesForProductCode?.Where(af => af != null).Select(af => af.Id).ToArray() ?? Array.Empty<int>();
        }

        public string ErrorMessage { get; private set; }
    }
}
