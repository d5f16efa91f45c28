using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// The number of a maintenance work order, checked like an order number.
/// </summary>
public class ValidMaintenanceWorkOrderNumberSpecification : BaseOrderNumberSpecification
{
    public ValidMaintenanceWorkOrderNumberSpecification(PrefixValidationSpecification prefixSpecification,
        Mod43ChecksumSpecification mod43ChecksumSpecification, IDeviceConfigManager deviceConfigManager)
        : base(prefixSpecification, mod43ChecksumSpecification, deviceConfigManager)
    {
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidMaintenanceWorkOrderNumberErrorMessage;
    }
}
