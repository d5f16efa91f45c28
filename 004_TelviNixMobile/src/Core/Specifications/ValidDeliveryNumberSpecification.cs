using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// Validates that data scanned is a valid DeliveryNumber
/// </summary>
public class ValidDeliveryNumberSpecification : BaseValidComplexScanSpecification
{
    private readonly DeviceConfig deviceConfig;
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="prefixSpecification">Specification used to determine if a value has the correct prefix.</param>
    /// <param name="mod43ChecksumSpecification">Specification used to determine if the provided checksum is correct.</param>
    /// <param name="deviceConfigManager">The device config containing prefix.</param>
    public ValidDeliveryNumberSpecification(
        PrefixValidationSpecification prefixSpecification,
        Mod43ChecksumSpecification mod43ChecksumSpecification,
        IDeviceConfigManager deviceConfigManager)
        : base(prefixSpecification, mod43ChecksumSpecification)
    {
        // The config is read once here, so a later change to the current device config is not seen
        // by this instance.
        deviceConfig = deviceConfigManager.Current;
    }

    /// <inheritdoc />
    protected override string ComplexValidationPatterns => deviceConfig.ControlStrValidationPatterns;

    /// <inheritdoc />
    protected override string? PrefixConstant
    {
        get
        {
            var prefix = PatternMatching.GetOrderNumberPrefix(deviceConfig.AccountingSystemAbbrev);
            // A null result tells the base class there is no prefix to check for this accounting
            // system.
            return prefix.HasValue() 
                ? "\\" + prefix // build internal prefix value of \{prefix}
                : null;
        }
    }

    /// <inheritdoc />
    protected override bool SkipStripPrefixOnManualEntry => false;

    /// <inheritdoc />
    public override string LocalizedErrorMessageFor(ScannedItem scanned) =>
        LocalizableStrings.InvalidDeliveryNumberErrorMessage;
}
