/*
 * Holds the picked item and, if one was collected, its measurement.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers;

public class SelectItemResult<TItem>
    where TItem : class, ISelectableItem
{
    public TItem Item { get; set; }
    public Measurement Measurement { get; set; }
}
