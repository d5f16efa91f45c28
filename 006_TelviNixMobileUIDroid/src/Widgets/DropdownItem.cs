/*
 * Dropdown entry pairing a stored value with display text; a sentinel value marks the placeholder
 * entry.
 */
namespace TelviNix.Mobile.UI.Droid.Widgets;

public class DropdownItem
{
    private const string NoneValue = "~NONE_ITEM_VALUE~";

    public string? Value { get; set; }

    public string? DisplayText { get; set; }

    public static DropdownItem None(string displayText)
    {
        return new DropdownItem { Value = NoneValue, DisplayText = displayText };
    }

    /// <summary>
    /// Also true for items whose value was set to the sentinel directly.
    /// </summary>
    public bool IsNoneItem => Value == NoneValue;
}
