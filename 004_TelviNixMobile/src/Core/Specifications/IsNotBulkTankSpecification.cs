/*
 * Refuses a product code that is a bulk tank, but only while the device config tracks bulk tanks;
 * a null product code always passes.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Core.Specifications;

public class IsNotBulkTankSpecification
{
    private readonly IDeviceConfigManager deviceConfigManager;

    public IsNotBulkTankSpecification(IDeviceConfigManager deviceConfigManager)
    {
        this.deviceConfigManager = deviceConfigManager;
    }

    public ValidationResult IsSatisfiedBy(ProductCode productCode)
    {
        // The config is read on each call rather than kept from construction, so a change to the
        // current config takes effect at once.
        if (productCode == null || !deviceConfigManager.Current.IsTrackingBulkTanks)
        {
            return ValidationResult.Valid();
        }

        return !productCode.IsBulkTank ? ValidationResult.Valid() :
            ValidationResult.Invalid(ProductX0IsABulkTank.FormatUsing(productCode.Name));
    }
}
