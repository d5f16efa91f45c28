using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// One extra screen configured for a generic action, with an optional filter for its choices.
/// </summary>
public class GenericActionAdditionalScreen
{
    private static readonly Dictionary<GenericActionScreenType, MobileViews> Views = new()
    {
        { GenericActionScreenType.ProductCode, MobileViews.SelectProductCode },
        { GenericActionScreenType.Ownership, MobileViews.SelectOwnership },
        { GenericActionScreenType.UseState, MobileViews.SelectUseState },
        { GenericActionScreenType.Location, MobileViews.SelectLocation },
        { GenericActionScreenType.Holder, MobileViews.SelectHolder },
        { GenericActionScreenType.LotNumber, MobileViews.EnterLotNumber },
        { GenericActionScreenType.FotHolder, MobileViews.SelectFotHolder },
        { GenericActionScreenType.RecordCorrelationId, MobileViews.EnterRecordCorrelationId }
    };

    public GenericActionScreenType Type { get; set; }

    public string FilterString { get; set; }

    public MobileViews MobileView => Views[Type];

    /// <summary>
    /// The option key is the type name plus "Filter", e.g. "OwnershipFilter"; with no filter both
    /// parts are null.
    /// </summary>
    public (string, string) ActionOption => FilterString.HasValue() ? ($"{Type}Filter", FilterString) : (null, null);
}
