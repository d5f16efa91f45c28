/*
 * Applies the same mapping test as IsProductCodeMappedSpecification, but skips it when
 * UnmappedProductCodesAllowedForNsDelivery is set in the device config. In that case every product
 * code passes.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Core.Specifications;

public class IsProductCodeUnmappedAndAllowedSpecification
{
    private const int NotMappedAssetTypeId = 5000000;

    private readonly DeviceConfig deviceConfig;
    private readonly ProductCodeRepository productCodeRepository;

    public IsProductCodeUnmappedAndAllowedSpecification()
    {
        // The config is taken once at construction, so a later config change does not affect this
        // instance.
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        productCodeRepository = IoC.Resolve<ProductCodeRepository>();
    }

    public ValidationResult IsSatisfiedBy(ProductCode productCode)
    {
        // The repository lookup runs even when the config flag leaves its result unused.
        var productCodeFromDatabase = productCodeRepository.Get(productCode.Id);
        if (!deviceConfig.UnmappedProductCodesAllowedForNsDelivery)
        {
            if (productCodeFromDatabase == null || productCodeFromDatabase.AssetTypeId == NotMappedAssetTypeId)
            {
                return ValidationResult.Invalid(ProductX0IsUnmapped.FormatUsing(productCode.Name));
            }
        }

        return ValidationResult.Valid();
    }
}
