using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// The tag of an asset entry, checked against the track number patterns. MatchedPattern tells the
/// caller which pattern matched, for dropping a checksum digit or prefix.
/// </summary>
public class ValidAssetTagSpecification
{
    private readonly DeviceConfig deviceConfig;

    public ValidAssetTagSpecification(IDeviceConfigManager deviceConfigManager)
    {
        deviceConfig = deviceConfigManager.Current;
    }

    public string MatchedPattern { get; private set; }

    public string ErrorMessage { get; private set; }

    public bool IsSatisfiedBy(AssetEntry asset)
    {
        var verifier = new ValidationPatternVerifier(deviceConfig.TrackNumValidationPatterns);
        var isSatisfied = verifier.IsSatisfiedBy(asset.TagValueOrDefault());

        MatchedPattern = verifier.MatchedPattern;
        ErrorMessage = isSatisfied ? null : LocalizableStrings.InvalidAssetTagErrorMessage;
        return isSatisfied;
    }
}
