using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// An asset tag scan, checked against the track number patterns; a checksum digit and the pattern
/// prefix are dropped from the tag as the matched pattern calls for.
/// </summary>
public class ValidScannedItemTagSpecification : BaseValidComplexScanSpecification
{
    private readonly DeviceConfig deviceConfig;

    public ValidScannedItemTagSpecification(PrefixValidationSpecification prefixSpecification,
        Mod43ChecksumSpecification mod43ChecksumSpecification,
        IDeviceConfigManager deviceConfigManager)
        : base(prefixSpecification, mod43ChecksumSpecification)
    {
        deviceConfig = deviceConfigManager.Current;
    }

    protected override string ComplexValidationPatterns => deviceConfig.TrackNumValidationPatterns;

    protected override string PrefixConstant => null;

    protected override bool SkipStripPrefixOnManualEntry => false;

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidAssetTagErrorMessage;
    }
}
