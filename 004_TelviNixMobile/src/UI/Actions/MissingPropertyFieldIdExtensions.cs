namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// The server lists the properties an asset still lacks as form field ids; the serial number has
/// no form field of its own and is listed under the reserved id -140.
/// </summary>
public static class MissingPropertyFieldIdExtensions
{
    public const int SerialNumberFormFieldId = -140;

    /// <summary>
    /// True when the serial number is among the missing properties; false for a null list.
    /// </summary>
    public static bool IncludesSerialNumberFormFieldId(this IEnumerable<int> missingPropertyFieldIds)
    {
        return missingPropertyFieldIds?.Contains(SerialNumberFormFieldId) ?? false;
    }
}
