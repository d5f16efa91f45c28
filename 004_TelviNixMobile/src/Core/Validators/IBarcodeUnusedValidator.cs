/*
 * Asynchronously checks a tag string and returns a validity flag together with a message.
 */
namespace TelviNix.Mobile.Core.Validators;

public interface IBarcodeUnusedValidator
{
    Task<(bool isValid, string message)> ValidateTagAndSerialNumber(string tag);
}
