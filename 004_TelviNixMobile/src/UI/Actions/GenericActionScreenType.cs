/*
 * Kinds of field a generic action screen works with, from product code to record correlation id.
 */
namespace TelviNix.Mobile.UI.Actions;

public enum GenericActionScreenType
{
    ProductCode,
    Ownership,
    UseState,
    Location,
    Holder,
    LotNumber,
    FotHolder,
    RecordCorrelationId
}
