using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Validators;

/// <summary>
/// Checks a tag and serial number together for an asset that is about to be created. On failure,
/// errorMessage carries the message.
/// </summary>
public interface INewAssetValidator
{
    (bool isValid, string errorMessage) ValidateTagAndSerialNumber(Tag tag, string serialNumber);
}
