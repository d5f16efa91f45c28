/*
 * Maps custom asset info options to dropdown entries: the display name becomes the shown text, and
 * the stored value becomes the item value.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Widgets;
public static class EnumerableOfCustomAssetInfoOptionExtensions
{
    public static IEnumerable<DropdownItem> ToDropDownItems(this IEnumerable<CustomAssetInfoOption> options)
    {
        // Null input gives an empty sequence; mapping is lazy, rebuilding items on each
        // enumeration.
        return options?.Select(caio => new DropdownItem
        {
            DisplayText = caio.DisplayName,
            Value = caio.ValueToStore,
        }) ?? Enumerable.Empty<DropdownItem>();
    }
}
