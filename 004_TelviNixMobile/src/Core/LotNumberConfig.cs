/*
 * Builds the lot number settings for an action. A GenericAction takes its formats and message from
 * its own configuration, and its requirement from the "LotNumberFilter" option. Other actions take
 * validation patterns from the device config and the invalid-lot message for the user's locale,
 * then set IsRequired according to the action type. The IsRequiredByConfig helpers require a lot
 * number when the device feature is set to Required, or when the product's asset type or category
 * name contains one of the configured substrings.
 */
using System;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core;

public class LotNumberConfig
{
    /// <summary>
    /// Setters are private, so CreateFromAction is the only place these values are assigned.
    /// </summary>
    public bool IsRequired { get; private set; }
    public string DefaultLotNumberFormat { get; private set; }
    public string LotNumberFormats { get; private set; }
    public string InvalidLotNumberMessage { get; private set; }

    public static LotNumberConfig CreateFromAction(BaseAction action)
    {
        if (action is GenericAction genericAction)
        {
            var lotRequiredOption = action.GetOption<string>("LotNumberFilter");
            // Only the value "required", in any letter case, makes the lot number required; a
            // missing or different option leaves it optional.
            var isRequired = lotRequiredOption.HasValue() && lotRequiredOption.Equals("required", StringComparison.InvariantCultureIgnoreCase);

            return new LotNumberConfig
            {
                IsRequired = isRequired,
                DefaultLotNumberFormat = genericAction.GenericConfig?.DefaultLotNumberFormat,
                LotNumberFormats = genericAction.GenericConfig?.LotNumberFormat,
                InvalidLotNumberMessage = genericAction.GenericConfig?.InvalidLotNumberMessage
            };
        }

        var lookupRepository = IoC.Resolve<LookupRepository>();
        var preferencesManager = IoC.Resolve<IPreferencesManager>();
        var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        // When no message is found, InvalidLotNumberMessage stays null.
        var message = lookupRepository.GetValidationMessageForLocaleOrDefault(MessageTypes.LotNumberInvalid, preferencesManager.LocaleId);

        var lotNumberConfig = new LotNumberConfig
        {
            LotNumberFormats = deviceConfig.LotNumberValidationPatterns,
            InvalidLotNumberMessage = message?.Message
        };

        if (action is VendorReceiveAction vendorReceiveAction)
        {
            // With DoNotCollect, IsRequired keeps its default value of false.
            if (deviceConfig.ReceiveFromVendorCollectLotNumber != CollectionRulesEnum.DoNotCollect)
            {
                var found = false;
                // The normal receive types check the single product code stored on the action;
                // other receive types check the product codes of the received assets.
                if (deviceConfig.VendorReceiveType == VendorReceiveTypes.Normal || deviceConfig.VendorReceiveType == VendorReceiveTypes.NormalWithOnlineLookup)
                {
                    found = IsRequiredByConfig(action.GetActionData<ProductCode>(ActionDataType.ProductCode), deviceConfig);
                }
                else if (vendorReceiveAction.Assets.HasItems())
                {
                    // Each distinct product id is checked (an unknown asset has no product code yet),
                    // and the loop stops at the first product that requires a lot number.
                    foreach (var product in vendorReceiveAction.Assets.Select(a => a.ProductCode).DistinctBy(p => p?.Id))
                    {
                        found = IsRequiredByConfig(product, deviceConfig);
                        if (found)
                        {
                            break;
                        }
                    }
                }

                lotNumberConfig.IsRequired = found;
            }
        }
        else if (action is DeliveryAction)
        {
            // Delivery actions always require a lot number, whatever the device config says.
            lotNumberConfig.IsRequired = true;
        }
        else
        {
            // Only this branch takes the default lot format from the device config; vendor receive
            // and delivery actions leave it null.
            lotNumberConfig.DefaultLotNumberFormat = deviceConfig.DefaultLotFormat_v2;
            lotNumberConfig.IsRequired =
                IsRequiredByConfig(action.GetActionData<ProductCode>(ActionDataType.ProductCode), deviceConfig) ||
                deviceConfig.LotNumberFeature == FeatureTristateOptions.Required;
        }

        return lotNumberConfig;
    }

    /// <summary>
    /// A null product code can make a lot number required only through the device-wide feature
    /// setting.
    /// </summary>
    internal static bool IsRequiredByConfig(ProductCode currentProductCode, DeviceConfig deviceConfig)
    {
        return deviceConfig.LotNumberFeature == FeatureTristateOptions.Required ||
               IsRequiredByConfigByProductCode(currentProductCode, deviceConfig);
    }

    private static bool IsRequiredByConfigByProductCode(ProductCode currentProductCode, DeviceConfig deviceConfig)
    {
        var currentProductAssetTypeName = currentProductCode?.AssetTypeName;
        var currentProductCategoryName = currentProductCode?.AssetCategoryName;

        return IsRequiredByConfig(deviceConfig.FillRequireLotNumberForAssetTypeSubstrings, currentProductAssetTypeName) ||
               IsRequiredByConfig(deviceConfig.FillRequireLotNumberForCategorySubstrings, currentProductCategoryName);
    }

    /// <summary>
    /// Splits the configured list on "||" and drops empty parts, then compares without regard to
    /// case. With "Oxygen||co2" and the type name "Medical OXYGEN", "oxygen" is found, so the
    /// result is true. An empty name always gives false.
    /// </summary>
    private static bool IsRequiredByConfig(string substringsToMatch, string valueToMatch)
    {
        if (valueToMatch.DoesNotHaveValue())
        {
            return false;
        }

        return substringsToMatch.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries)
            .Any(s => valueToMatch.ToLower().Contains(s.ToLower()));
    }
}
